// Added: AuthorizationService.Models.MessageInstanceContext was missing. Written from its callers
// (003 AppInstanceController, FileTransfAuthController): the message channel of one sign-in
// session, through which the desktop and the mobile scan app pass TransportMessageData.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UAWebCommon.Models;

namespace AuthorizationService.Models
{
    public class MessageInstanceContext
    {
        private const int MaxMessages = 100;
        private readonly List<TransportMessageData> _messages = new List<TransportMessageData>();

        public void PushMessage(TransportMessageData message)
        {
            lock (_messages)
            {
                _messages.Add(message);
                if (_messages.Count > MaxMessages)
                    _messages.RemoveAt(0);
                Monitor.PulseAll(_messages);
            }
        }

        /// <summary>The newest message, or null.</summary>
        public TransportMessageData GetMessage()
        {
            lock (_messages)
                return _messages.LastOrDefault();
        }

        /// <summary>
        /// The first message after the one with <paramref name="lastMsgUID"/> (all of them when that
        /// one is not known) of <paramref name="messageType"/> (-1: any type); waits for it up to
        /// <paramref name="timeoutMs"/> milliseconds, else null.
        /// </summary>
        public TransportMessageData WaitForNewMessage(string lastMsgUID, int timeoutMs, int messageType)
        {
            var clock = Stopwatch.StartNew();
            lock (_messages)
            {
                while (true)
                {
                    int last = _messages.FindIndex(m => m.messageInfo != null && m.messageInfo.messageUID == lastMsgUID);
                    TransportMessageData found = _messages.Skip(last + 1)
                        .FirstOrDefault(m => messageType == -1 || (m.messageInfo != null && m.messageInfo.messageType == messageType));
                    if (found != null)
                        return found;
                    int left = timeoutMs - (int)clock.ElapsedMilliseconds;
                    if (left <= 0)
                        return null;
                    Monitor.Wait(_messages, left);
                }
            }
        }
    }
}
