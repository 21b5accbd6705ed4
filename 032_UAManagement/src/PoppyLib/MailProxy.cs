/*
 * Wraps one POP3 or IMAP mail session behind a single set of methods. The protocol is chosen once
 * in the constructor, and each call branches on it. ConnectAndAuthenticate must run first: it
 * connects, logs in with a decrypted password or an OAuth2 mechanism, and for IMAP opens the
 * working folder that later IMAP calls act on. Messages can be counted, read, found by Message-ID
 * and deleted. For IMAP they can also be copied into another folder with an error text attached
 * before the original is removed. Each message returned has an opaque S/MIME signature stripped,
 * and Dispose logs out and releases the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Search;
using MailKit.Security;
using MimeKit;
using MimeKit.Cryptography;
using UAManagement.Helpers;

namespace PoppyLib
{
    public class MailProxy : IDisposable
    {
        private string serverAdress;
        private int serverPort;
        private bool useSSL;
        /// <summary>
        /// When non-null, this OAuth2 mechanism is used to log in and userPwd is ignored.
        /// </summary>
        private SaslMechanismOAuth2 saslMechanismOAuth2;
        private string userName;
        /// <summary>
        /// Holds the password in Blowfish-encrypted form; it is decrypted only at login time.
        /// </summary>
        private string userPwd;
        private bool isImap;
        private string imapFolder;

        private IMailService mailService;
        /// <summary>
        /// Null until ConnectAndAuthenticate has run for an IMAP session, so every IMAP call before
        /// that fails.
        /// </summary>
        private IMailFolder imapWorkFolder;

        public MailProxy(string serverAdress, int serverPort, bool useSSL, SaslMechanismOAuth2 saslMechanismOAuth2, string userName, string userPwd, bool isImap = false, string imapFolder = null)
        {
            this.serverAdress = serverAdress;
            this.serverPort = serverPort;
            this.useSSL = useSSL;
            this.saslMechanismOAuth2 = saslMechanismOAuth2;
            this.userName = userName;
            this.userPwd = userPwd;
            this.isImap = isImap;
            this.imapFolder = imapFolder;
            // Registers the S/MIME context that the Verify call in RemoveSignatureFromMessage
            // relies on; this happens on every construction.
            CryptographyContext.Register(typeof(TemporarySecureMimeContext));

            if (isImap)
                this.mailService = new ImapClient();
            else
                this.mailService = new Pop3Client();
        }

        public void ConnectAndAuthenticate()
        {
            try
            {
                // The value is in milliseconds, so 50000 gives 50 seconds per network operation.
                mailService.Timeout = 50000;
                // SSL is implicit TLS; with useSSL false STARTTLS is used where the server offers
                // it, else the session is plain text.
                mailService.Connect(serverAdress, serverPort, useSSL ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.StartTlsWhenAvailable);

                if (saslMechanismOAuth2 == null)
                {
                    // The stored password is decrypted just before it is handed to the server.
                    var blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                    mailService.Authenticate(userName, blowfish.Decrypt(userPwd));
                }
                else
                    mailService.Authenticate(saslMechanismOAuth2);

                if (isImap)
                {
                    IImapClient imapClient = mailService as IImapClient;
                    // With no folder configured, the inbox becomes the working folder.
                    if (string.IsNullOrEmpty(imapFolder))
                        imapWorkFolder = imapClient.Inbox;
                    else
                        imapWorkFolder = imapClient.GetFolder(imapFolder);
                    // Read-write access is needed because the delete methods set flags and expunge
                    // in this folder.
                    imapWorkFolder.Open(FolderAccess.ReadWrite);
                }
            }
            catch (Exception ex)
            {
                // Any connect, login or folder failure is rethrown as one general exception, with
                // the cause kept as the inner exception.
                throw new Exception("Es konnte keine Verbindung mit dem Mail-Server hergestellt werden.", ex);
            }
        }

        /// <summary>
        /// For IMAP this is the working folder's count, not the server's total across all folders.
        /// </summary>
        public int GetMessageCount()
        {
            if (isImap)
                return imapWorkFolder.Count;
            else
                return (mailService as Pop3Client).GetMessageCount();
        }

        public MimeMessage GetMessage(int index)
        {
            MimeMessage message;
            if (isImap)
                message = this.imapWorkFolder.GetMessage(index);
            else
                message = (this.mailService as Pop3Client).GetMessage(index);

            // Callers get the signed content instead of the pkcs7 wrapper.
            this.RemoveSignatureFromMessage(message);
            return message;
        }

        public void DeleteMessage(int index)
        {
            if (isImap)
            {
                // Flagging and then expunging removes the message at once, so the indexes of later
                // messages shift down by one.
                imapWorkFolder.AddFlags(index, MessageFlags.Deleted, true);
                imapWorkFolder.Expunge();
            }
            else
                (mailService as Pop3Client).DeleteMessage(index);
        }

        public void DeleteMessage(string messageId)
        {
            int count = GetMessageCount();

            if (isImap)
            {
                // HeaderContains is a substring match, so a short id can match several messages.
                var uids = imapWorkFolder.Search(SearchQuery.HeaderContains("Message-ID", messageId));
                // With no match nothing is deleted and no error is raised.
                if (uids.Count == 1)
                {
                    imapWorkFolder.AddFlags(uids[0], MessageFlags.Deleted, true);
                    imapWorkFolder.Expunge();
                }
                if (uids.Count > 1)
                    throw new Exception(string.Format("Es wurden mehrere E-Mails mit der gleichen Message-ID gefunden, eine eindeutige Zuordnung ist nicht möglich. Message-ID: {0}", messageId));
            }
            else
            {
                var client = mailService as Pop3Client;
                for (int i = 0; i < count; i++)
                {
                    // Fetches headers one message at a time and deletes only the first message
                    // whose Message-ID contains the given text.
                    if (client.GetMessageHeaders(i)[HeaderId.MessageId]?.Contains(messageId) == true)
                    {
                        client.DeleteMessage(i);
                        break;
                    }
                }
            }
        }

        public void DeleteAllMessages()
        {
            if (isImap)
            {
                // Every message in the working folder is flagged, and a single Expunge then
                // removes them together.
                var uids = imapWorkFolder.Search(SearchQuery.All);
                if (uids != null)
                {
                    foreach (var uid in uids)
                        imapWorkFolder.AddFlags(uid, MessageFlags.Deleted, true);

                    imapWorkFolder.Expunge();
                }
            }
            else
                (mailService as Pop3Client).DeleteAllMessages();
        }

        /// <summary>
        /// Returns null when nothing matches. For IMAP it throws if more than one message matches,
        /// while POP3 returns the first match.
        /// </summary>
        public MimeMessage GetMessage(string messageId)
        {
            if (isImap)
            {
                var uids = imapWorkFolder.Search(SearchQuery.HeaderContains("Message-ID", messageId));
                if (uids.Count == 1)
                {
                    MimeMessage message = this.imapWorkFolder.GetMessage(uids[0]);
                    this.RemoveSignatureFromMessage(message);
                    return message;
                }
                if (uids.Count > 1)
                    throw new Exception(string.Format("Es wurden mehrere E-Mails mit der gleichen Message-ID gefunden, eine eindeutige Zuordnung ist nicht möglich. Message-ID: {0}", messageId));
            }
            else
            {
                var client = this.mailService as Pop3Client;
                int count = GetMessageCount();
                for (int i = 0; i < count; i++)
                {
                    if (client.GetMessageHeaders(i)[HeaderId.MessageId]?.Contains(messageId) == true)
                    {
                        MimeMessage message = client.GetMessage(i);
                        this.RemoveSignatureFromMessage(message);
                        return message;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns only the direct subfolders of the first personal namespace, or null when the
        /// server reports none.
        /// </summary>
        public IList<IMailFolder> GetAllImapFolder()
        {
            IList<IMailFolder> folders = null;
            if (!this.isImap)
                throw new Exception("GetAllImapFolder: Es handelt sich nicht um eine Imap-Sitzung.");

            IImapClient imapClient = (this.mailService as IImapClient);
            if (imapClient.PersonalNamespaces != null && imapClient.PersonalNamespaces.Count > 0)
            {
                var personalRoot = imapClient.GetFolder(imapClient.PersonalNamespaces[0]);
                folders = personalRoot.GetSubfolders();
            }
            return folders;
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no folders.
        /// </summary>
        public IList<string> GetAllImapFolderNames()
        {
            IList<string> names = null;
            var folders = GetAllImapFolder();
            if (folders != null && folders.Count > 0)
                names = folders.Select(x => x.FullName).ToList();
            return names;
        }

        /// <summary>
        /// Adds errorMessage as a base64 text attachment and returns the stream behind it, which
        /// the caller owns and must dispose. It returns null and changes nothing when the text is
        /// empty or the body is not multipart.
        /// </summary>
        public MemoryStream IfErrAddAsAttachment(MimeMessage message, string errorMessage)
        {
            MemoryStream memoryStream = null;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                Multipart multiPart = message.Body as Multipart;
                if (multiPart != null)
                {
                    // Any other multipart is wrapped in a new multipart/mixed so the attachment
                    // sits beside it. For example, an alternative body becomes mixed[alternative,
                    // FEHLER_….txt].
                    if (multiPart.ContentType.MediaSubtype != "mixed")
                    {
                        Multipart mixedMultipart = new Multipart("mixed");
                        mixedMultipart.Add(multiPart);
                        message.Body = mixedMultipart;
                        multiPart = mixedMultipart; 
                    }

                    // The stream must stay open until the message has been written, which is why
                    // it is returned instead of disposed here.
                    memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(errorMessage));
                    var mimePart = new MimePart("text", "plain")
                    {
                        Content = new MimeContent(memoryStream),
                    };
                    mimePart.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
                    mimePart.ContentTransferEncoding = ContentEncoding.Base64;
                    mimePart.FileName = "FEHLER_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".txt";
                    multiPart.Add(mimePart);
                }
            }
            return memoryStream;
        }

        /// <summary>
        /// Copies the message from the working folder into destFolder, with any error text
        /// attached, and then deletes the original.
        /// </summary>
        public bool MoveImapMessageFromInboxToFolder(string messageId, string destFolder, string errorMessage)
        {
            if (!this.isImap)
                throw new Exception("MoveImapMessageFromInboxToFolder: Es handelt sich nicht um eine Imap-Sitzung.");

            if (string.IsNullOrEmpty(destFolder))
                throw new Exception("Der Imap-Zielordner darf nicht leer sein.");

            // The copy is built from the signature-stripped message, so the appended message has
            // lost its signature.
            MimeMessage message = this.GetMessage(messageId);

            // Disposing the returned stream only after Append keeps the attachment content
            // readable while it is uploaded; a null stream is allowed by using.
            using (this.IfErrAddAsAttachment(message, errorMessage))
            {
                IImapClient imapClient = (this.mailService as IImapClient);
                var trashIMapFolder = imapClient.GetFolder(destFolder);
                // Appending before deleting means that a failed append leaves the original in
                // place.
                trashIMapFolder.Append(message);

                DeleteMessage(messageId);
                return true;
            }
        }


        /// <summary>
        /// Disconnect(true) sends a clean logout, which for POP3 is what commits pending deletions.
        /// </summary>
        public void Dispose()
        {
            if (this.mailService != null)
            {
                if (this.mailService.IsConnected)
                {
                    this.mailService.Disconnect(true);
                }
                this.mailService.Dispose();
            }
        }

        public bool IsConnected()
        {
            return this.mailService != null && this.mailService.IsConnected;
        }

        /// <summary>
        /// Only opaque signed-data bodies are changed; detached multipart/signed bodies and
        /// encrypted bodies are left as they are.
        /// </summary>
        private void RemoveSignatureFromMessage(MimeMessage message)
        {
            if (message.Body is ApplicationPkcs7Mime)
            {
                ApplicationPkcs7Mime smimeMessage = message.Body as ApplicationPkcs7Mime;
                if (smimeMessage.SecureMimeType == SecureMimeType.SignedData)
                {
                    MimeEntity mimeEntity;

                    // Verify extracts the embedded content, which replaces the body. The returned
                    // signature list is not inspected, so an invalid signature does not stop the
                    // replacement.
                    smimeMessage.Verify(out mimeEntity);
                    message.Body = mimeEntity;
                }
            }
        }


    }
}
