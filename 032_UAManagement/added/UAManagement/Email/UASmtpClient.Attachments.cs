// Added for the build: attaching files to a mail of UAManagement.Email.UASmtpClient, which
// StandardSMTPMail.Send needs for the callers that send documents.
using System.Net.Mail;

namespace UAManagement.Email
{
    public partial class UASmtpClient
    {
        /// <summary>Attaches the files (full paths) to the mail; call after AddBody.</summary>
        public void AddAttachments(string[] files)
        {
            ThrowIfNotInitialized();
            foreach (string file in files)
            {
                if (IsMailKitSmtp())
                {
                    _builder.Attachments.Add(file);
                    _messageSmtpMailKit.Body = _builder.ToMessageBody();
                }
                else
                {
                    _messageSmtpClient.Attachments.Add(new Attachment(file));
                }
            }
        }
    }
}
