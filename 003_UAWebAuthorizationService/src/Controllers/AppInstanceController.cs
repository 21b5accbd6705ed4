/*
 * Relays messages through the message context that InstanceService resolves from the caller's
 * identity. Put pushes a TransportMessageData into it, while Get and GetQuery hand the last UID
 * the client saw to WaitForNewMessage so that a later message comes back. Each action looks the
 * context up again and returns null when none exists.
 */
using System.Net.Http;
using System.Web.Http;
using UAWebAuthorizationService.Models;
using UAWebCommon.Models;
using UAWebAuthorizationService.Entities;
using UAWebCommon;
using System.Security.Claims;
using AuthorizationService.Models;

namespace UAWebAuthorizationService.Controllers
{
    [Authorize(Roles = "members, deep_link_wf_view, deep_link_arc_view")]
    [RoutePrefix("api/auth/AppInstance")]
    public class AppInstanceController : ApiController
    {
        [HttpGet]
        [Route("ListenMessages")]
        public TransportMessageData Get(string lastMsgUID)
        {
            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(User.Identity);
            if (context == null)
                return null;

            // -1 fills the slot that GetQuery fills with the client's messageType; 40000 is the
            // same wait value that GetQuery and the file-transfer GetMessage pass.
            return context.WaitForNewMessage(lastMsgUID, 40000, -1);
        }

        [HttpGet]
        [Route("ListenMessagesQuery")]
        public TransportMessageData GetQuery(string lastMsgUID, int messageType)
        {
            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(User.Identity);
            if (context == null)
                return null;

            return context.WaitForNewMessage(lastMsgUID, 40000, messageType);
        }

        [HttpPut]
        [Route("SendMessage")]
        public string Put(TransportMessageData message)
        {
            MessageInstanceContext context = InstanceService.GetMessageInstanceContext(User.Identity);
            if (context == null)
                return null;

            context.PushMessage(message);

            // An empty string marks a completed push; null is returned only when no context was
            // found.
            return "";
        }
    }
}
