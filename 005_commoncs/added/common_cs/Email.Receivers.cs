// Added for the build: Email.AddReceiver, used by DlgPublishDeepLink (047) to preset the receiver
// of the mail; Send writes the receivers into the draft (To, or Cc when bCopy is set).
using System.Collections.Generic;
using MimeKit;

namespace common_cs
{
    public partial class Email
    {
        private readonly List<KeyValuePair<MailboxAddress, bool>> _receivers = new List<KeyValuePair<MailboxAddress, bool>>();

        /// <summary>
        /// Adds a receiver (display name and address) to the mail; bCopy puts it under Cc instead
        /// of To. An empty address is ignored.
        /// </summary>
        public void AddReceiver(string sName, string sAddress, bool bCopy)
        {
            if (string.IsNullOrWhiteSpace(sAddress))
                return;
            _receivers.Add(new KeyValuePair<MailboxAddress, bool>(new MailboxAddress(sName ?? string.Empty, sAddress.Trim()), bCopy));
        }

        private void AddReceiversTo(MimeMessage msg)
        {
            foreach (KeyValuePair<MailboxAddress, bool> r in _receivers)
            {
                if (r.Value)
                    msg.Cc.Add(r.Key);
                else
                    msg.To.Add(r.Key);
            }
        }
    }
}
