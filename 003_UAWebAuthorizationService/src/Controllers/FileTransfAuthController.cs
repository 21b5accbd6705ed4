/*
 * Lets a scanning app exchange messages with an instance context found by removing ".webscan."
 * from the caller's audience ID and pairing the result with the user name. RegisterSession pushes
 * a step-1 request carrying the pin and waits for a step-2 reply for the same client session.
 * PutMessage pushes step-10 text. GetMessage waits for step-10 text addressed to the client
 * session. Confirmed callers receive any such text, and unconfirmed ones only text starting with
 * "new_token:".
 */
using AuthorizationService.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using UAWebAuthorizationService.Models;
using UAWebCommon.Models;

namespace UAWebAuthorizationService.Controllers
{
    [Authorize(Roles = "web_scan_app_unconfirmed, web_scan_app_confirmed")]
    [RoutePrefix("api/auth/FileTransfer")]
    public class FileTransfAuthController : ApiController
    {
        [HttpPost]
        [Route("RegisterSession")]
        public IHttpActionResult RegisterSession(string ticket, string clientSession, string pin)
        {
            const int localMessageType = 101;
            const int localMessageTimeout = 100;

            FileTransferMobileArgs args = new FileTransferMobileArgs();
            args.mobileClientSession = clientSession;
            args.transferTicket = ticket;
            args.transferTaskStep = 1;
            args.transferInfo = pin;

            TransportMessageData message = new TransportMessageData();
            message.sessionUID = Guid.NewGuid().ToString();
            message.messageInfo = new MessageInfo();
            message.messageInfo.instanceType = 3;
            message.messageInfo.messageType = localMessageType;
            message.messageInfo.messageUID = Guid.NewGuid().ToString();
            message.messageInfo.senderUID = Guid.NewGuid().ToString();
            message.customData = args;

            // The Replace turns an ID such as "a.webscan.b" into "a.b". The instance UID is built
            // from that and the user name, the same pairing RefreshTokensController builds from an
            // audience's ClientId.
            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(InstanceService.GetInstanceUID(InstanceService.GetAudienceID(User.Identity).Value.Replace(".webscan.", "."), User.Identity.Name));
            if (context == null)
                return null;

            context.PushMessage(message);

            // Waiting after the pushed message's UID means the reply must come after this request;
            // 100 here is the value GetMessage also passes, while the request itself went out with
            // messageType 101.
            TransportMessageData answer = context.WaitForNewMessage(message.messageInfo.messageUID, 15000, localMessageTimeout);
            if (answer != null)
            {
                // Success needs the reply to name this clientSession and to move the step on by
                // exactly one, from 1 to 2. A reply for another session or step yields 505, and no
                // reply yields 300.
                if (answer.customData.mobileClientSession == clientSession && answer.customData.transferTaskStep == args.transferTaskStep + 1)
                {
                    return Ok();
                }
                else
                {
                    return StatusCode(HttpStatusCode.HttpVersionNotSupported);
                }
            }
            else
            {
                return StatusCode(HttpStatusCode.MultipleChoices);
            }
        }

        /// <summary>
        /// Combined with the class-level roles, this leaves only confirmed apps able to push
        /// messages.
        /// </summary>
        [Authorize(Roles = "web_scan_app_confirmed")]
        [HttpGet]
        [Route("PutMessage")]
        public IHttpActionResult PutMessage(string clientSession, string message)
        {
            const int localMessageType = 101;

            FileTransferMobileArgs args = new FileTransferMobileArgs();
            args.mobileClientSession = clientSession;
            // Step 10 is the value GetMessage filters on, so text pushed here is what its readers
            // receive.
            args.transferTaskStep = 10;
            args.transferInfo = message;

            TransportMessageData tMessage = new TransportMessageData();
            tMessage.sessionUID = Guid.NewGuid().ToString();
            tMessage.messageInfo = new MessageInfo();
            tMessage.messageInfo.instanceType = 3;
            tMessage.messageInfo.messageType = localMessageType;
            tMessage.messageInfo.messageUID = Guid.NewGuid().ToString();
            tMessage.messageInfo.senderUID = Guid.NewGuid().ToString();
            tMessage.customData = args;

            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(InstanceService.GetInstanceUID(InstanceService.GetAudienceID(User.Identity).Value.Replace(".webscan.", "."), User.Identity.Name));
            if (context == null)
                return null;

            context.PushMessage(tMessage);

            return Ok();
        }

        [HttpGet]
        [Route("GetMessage")]
        public IHttpActionResult GetMessage(string clientSession, string lastMsgUID)
        {
            const int localMessageType = 100;

            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(InstanceService.GetInstanceUID(InstanceService.GetAudienceID(User.Identity).Value.Replace(".webscan.", "."), User.Identity.Name));
            if (context == null)
                return null;

            // ONLY_NEW starts the wait after the context's current message, so a message already
            // there is not returned; with no message the UID falls back to an empty string.
            if (lastMsgUID == "ONLY_NEW")
                lastMsgUID = context.GetMessage()?.messageInfo.messageUID ?? "";

            TransportMessageData tMessage = context.WaitForNewMessage(lastMsgUID, 40000, localMessageType);

            if (tMessage != null)
            {
                MobileFileTransferMessage mMessage = new MobileFileTransferMessage();
                mMessage.messageGUID = tMessage.messageInfo.messageUID;
                // Any other session or step ends in an empty 200 response, the same as a wait that
                // returned nothing.
                if (tMessage.customData.mobileClientSession == clientSession && (tMessage.customData.transferTaskStep == 10))
                {
                    mMessage.message = tMessage.customData.transferInfo;

                    if (User.IsInRole("web_scan_app_confirmed"))
                    {
                        return Ok(mMessage);
                    }
                    else
                    {
                        // An unconfirmed caller receives only token messages: "new_token:x" is
                        // returned, while "hello" gives an empty 200.
                        if (mMessage.message.StartsWith("new_token:"))
                        {
                            return Ok(mMessage);
                        }
                    }
                }
            }

            return Ok();
        }
    }
}
