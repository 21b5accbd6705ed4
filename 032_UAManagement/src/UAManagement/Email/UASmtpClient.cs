/*
 * Builds one email message and sends it over SMTP through one of two libraries, chosen by the
 * authentication type in the settings. System.Net.Mail handles no authentication and
 * username/password login, and MailKit handles OAuth2. Init must run first: it creates the client,
 * sets the sender and decides which message object the other methods fill, since each later method
 * branches on whether the MailKit client exists. The recipient setters replace their list on each
 * call, the body methods build plain or HTML content, and Send delivers the result. Dispose
 * releases whichever client Init created.
 */
using System;
using System.Linq;
using System.Net;
using MailKit.Security;
using MimeKit;
using System.Net.Mail;
using System.Collections.Generic;
using UAManagement.Server;

namespace UAManagement.Email
{
    public partial class UASmtpClient : IDisposable
    {

        /// <summary>
        /// Set only by Init for OAUTH2, and its presence alone selects the MailKit path in every
        /// method.
        /// </summary>
        MailKit.Net.Smtp.SmtpClient _clientMailKit;
        MimeMessage _messageSmtpMailKit;
        /// <summary>
        /// Holds the text and HTML parts for the MailKit message; the message body is a snapshot,
        /// so it is rebuilt from this builder after each change.
        /// </summary>
        MimeKit.BodyBuilder _builder = new MimeKit.BodyBuilder();

        SMTPSettingsInfo _smtpSettingsInfo;

        /// <summary>
        /// Created by Init for NONE and AUTH_LOGIN.
        /// </summary>
        SmtpClient _client;
        /// <summary>
        /// Created with the object, so it exists even on the MailKit path, where nothing fills it.
        /// </summary>
        MailMessage _messageSmtpClient = new MailMessage();

        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool _disposed;

        private bool IsMailKitSmtp()
        {
            if (_clientMailKit != null)
                return true;

            return false;
        }

        /// <summary>
        /// An AuthType other than the three handled in Init leaves both clients null, so every
        /// guarded method then throws.
        /// </summary>
        private bool IsInitialized() { return _client != null || _clientMailKit != null; }

        private void ThrowIfNotInitialized()
        {
            if (!IsInitialized())
                throw new Exception("Es wurde kein Client initialisiert. Bitte rufen Sie vorher die Init(...) Methode auf.");
        }

        public void Init(SMTPSettingsInfo info, string sEmailFrom)
        {
            _smtpSettingsInfo = info;

            switch (info.AuthType)
            {
                case AUTH_TYPE.NONE:
                    {
                        _client = new SmtpClient();
                        _client.EnableSsl = info.SSLEnabled;
                        _client.Host = info.SMTPHOST;
                        _client.Port = info.SMTPPORT;

                        // MailAddress throws for a null or empty sender, so these branches reject
                        // a missing sender through the constructor rather than an explicit check.
                        _messageSmtpClient.From = new MailAddress(sEmailFrom);

                    }
                    break;
                case AUTH_TYPE.AUTH_LOGIN:
                    {
                        _client = new SmtpClient();

                        NetworkCredential Credentials = new NetworkCredential();
                        // _client is already assigned at this point, so after this exception
                        // IsInitialized reports true even though host and port are unset.
                        if (string.IsNullOrWhiteSpace(info.SMTPUSERNAME) || string.IsNullOrWhiteSpace(info.SMTPPASSWD))
                            throw new Exception("SMTP-Benutzerdaten Username/Passwort nicht gesetzt!");

                        Credentials.UserName = info.SMTPUSERNAME;
                        Credentials.Password = info.SMTPPASSWD;

                        _client.Credentials = Credentials;
                        _client.EnableSsl = info.SSLEnabled;
                        _client.Host = info.SMTPHOST;
                        _client.Port = info.SMTPPORT;

                        _messageSmtpClient.From = new MailAddress(sEmailFrom);
                    }
                    break;
                case AUTH_TYPE.OAUTH2:
                    {
                        _clientMailKit = new MailKit.Net.Smtp.SmtpClient();
                        _messageSmtpMailKit = new MimeMessage();
                        // The OAuth2 path connects and authenticates inside Init, so Send later
                        // reuses this open connection; SecureSocketOptions.Auto lets MailKit
                        // choose the TLS mode from the port and server.
                        _clientMailKit.Connect(info.SMTPHOST, info.SMTPPORT, SecureSocketOptions.Auto);
                        // The OAuth2 SASL mechanism comes from CheckOAuth with these settings and
                        // goes straight to Authenticate.
                        SaslMechanismOAuth2 oauth2 = PoppyLib.MailOAuth.CheckOAuth(null, info, true);

                        _clientMailKit.Authenticate(oauth2);

                        if (string.IsNullOrWhiteSpace(sEmailFrom))
                            throw new Exception("Absender E-Mail nicht gesetzt!");

                        // The sender address also serves as its display name.
                        _messageSmtpMailKit.From.Add(new MailboxAddress(sEmailFrom, sEmailFrom));
                    }
                    break;
            }
        }

        public void AddCC(string[] CC)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                // Each call replaces the whole CC list. Null or whitespace entries are skipped,
                // and a null array makes Array.ForEach throw ArgumentNullException.
                _messageSmtpMailKit.Cc.Clear();

                Array.ForEach(CC, sCC =>
                {
                    if (string.IsNullOrWhiteSpace(sCC))
                        return;

                    // InternetAddress.Parse accepts a full mailbox string such as a name with an
                    // address in angle brackets, and throws if the text cannot be parsed.
                    _messageSmtpMailKit.Cc.Add(InternetAddress.Parse(sCC));
                });
            }
            else
            {
                _messageSmtpClient.CC.Clear();
                Array.ForEach(CC, sCC =>
                {
                    if (!string.IsNullOrWhiteSpace(sCC))
                        _messageSmtpClient.CC.Add(sCC);
                });
            }
        }

        public void AddReplyTo(string[] sReplyTo)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                _messageSmtpMailKit.ReplyTo.Clear();

                // Unlike CC, BCC and To, blank entries are not skipped here, so every entry goes
                // straight to the parser or collection.
                Array.ForEach(sReplyTo, sCC =>
                {
                    _messageSmtpMailKit.ReplyTo.Add(InternetAddress.Parse(sCC));
                });
            }
            else
            {
                _messageSmtpClient.ReplyToList.Clear();
                Array.ForEach(sReplyTo, sTO =>
                {
                    _messageSmtpClient.ReplyToList.Add(sTO);
                });
            }
        }

        public void AddBCC(string[] BCC)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                // The BCC list is replaced, not extended, by each call, with blank entries skipped
                // as in AddCC.
                _messageSmtpMailKit.Bcc.Clear();

                Array.ForEach(BCC, sBCC =>
                {
                    if (string.IsNullOrWhiteSpace(sBCC))
                        return;

                    _messageSmtpMailKit.Bcc.Add(InternetAddress.Parse(sBCC));
                });
            }
            else
            {
                _messageSmtpClient.Bcc.Clear();

                Array.ForEach(BCC, sBCC =>
                {
                    if (!string.IsNullOrWhiteSpace(sBCC))
                        _messageSmtpClient.Bcc.Add(sBCC);
                });
            }
        }

        public void AddSubject(string sSubject)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                _messageSmtpMailKit.Subject = sSubject;
            }
            else
                _messageSmtpClient.Subject = sSubject;
        }

        public void AddBody(string sBody)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                _builder.TextBody = sBody;
                // Only the text part changes; an HTML part set earlier through AddToBody stays in
                // the builder and is rebuilt into the body alongside the new text.
                _messageSmtpMailKit.Body = _builder.ToMessageBody();
            }
            else
                _messageSmtpClient.Body = sBody;
        }

        public void AddToBody(string sStringToAdd, bool bAsHtml)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                if (bAsHtml)
                {
                    // The first piece starts the HTML from the plain text, later pieces extend it.
                    // With TextBody "Hi" and the pieces "<b>a</b>" then "<i>b</i>", HtmlBody ends
                    // as "Hi<b>a</b><i>b</i>".
                    _builder.HtmlBody = (_builder.HtmlBody ?? _builder.TextBody) + sStringToAdd;
                    _messageSmtpMailKit.Body = _builder.ToMessageBody();
                }
                else
                {
                    // Appending to a null TextBody yields just the new piece.
                    _builder.TextBody += sStringToAdd;
                    _messageSmtpMailKit.Body = _builder.ToMessageBody();
                }
            }
            else
            {
                if (bAsHtml)
                {
                    // Once any piece is added as HTML, the whole accumulated body, including
                    // earlier plain pieces, is sent as HTML, and later plain pieces do not reset
                    // the flag.
                    _messageSmtpClient.BodyEncoding = System.Text.Encoding.UTF8;
                    _messageSmtpClient.IsBodyHtml = true;
                }
                _messageSmtpClient.Body += sStringToAdd;
            }
        }

        public void AddTo(string[] sTO)
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                // Each call replaces the To list; blank entries are skipped and the remaining ones
                // are parsed as in AddCC.
                _messageSmtpMailKit.To.Clear();

                Array.ForEach(sTO, (TO) =>
                {
                    if (string.IsNullOrWhiteSpace(TO))
                        return;

                    _messageSmtpMailKit.To.Add(InternetAddress.Parse(TO));
                });

            }
            else
            {
                _messageSmtpClient.To.Clear();
                Array.ForEach(sTO, (TO) =>
                {
                    if (!string.IsNullOrWhiteSpace(TO))
                        _messageSmtpClient.To.Add(TO);
                });

            }
        }

        public string[] GetTo()
        {
            ThrowIfNotInitialized();

            // Only bare addresses are returned, without display names.
            List<string> lstTo = new List<string>();
            if (IsMailKitSmtp())
            {
                Array.ForEach(((MailAddressCollection)_messageSmtpMailKit.To).ToArray(), To =>
                {
                    lstTo.Add(To.Address);
                });
            }
            else
            {
                Array.ForEach(_messageSmtpClient.To.ToArray(), To =>
                {
                    lstTo.Add(To.Address);
                });
            }

            return lstTo.ToArray();
        }

        public string[] GetCC()
        {
            ThrowIfNotInitialized();

            List<string> lstCC = new List<string>();
            if (IsMailKitSmtp())
            {
                Array.ForEach(((MailAddressCollection)_messageSmtpMailKit.Cc).ToArray(), Cc =>
                {
                    lstCC.Add(Cc.Address);
                });
            }
            else
            {
                Array.ForEach(_messageSmtpClient.CC.ToArray(), CC =>
                {
                    lstCC.Add(CC.Address);
                });
            }

            return lstCC.ToArray();
        }

        /// <summary>
        /// Unlike the setters, GetSubject, GetBody and GetHost skip the initialization check.
        /// </summary>
        public string GetSubject()
        {
            if (IsMailKitSmtp())
                return _messageSmtpMailKit.Subject;
            else
                return _messageSmtpClient.Subject;
        }

        public string GetHost()
        {
            return _smtpSettingsInfo.SMTPHOST;
        }

        public string GetBody()
        {
            if (IsMailKitSmtp())
            {
                // HTML wins whenever it holds non-blank text: with TextBody "Hi" and HtmlBody
                // "Hi<b>a</b>", the HTML string is returned.
                if (!string.IsNullOrWhiteSpace(_builder.HtmlBody))
                    return _builder.HtmlBody;
                else
                    return _builder.TextBody;
            }
            else
                return _messageSmtpClient.Body;
        }

        public void Send()
        {
            ThrowIfNotInitialized();

            if (IsMailKitSmtp())
            {
                // Sends over the connection opened and authenticated in Init, with no cancellation
                // and no progress callback; the connection stays open afterwards.
                _clientMailKit.Send(_messageSmtpMailKit, default(System.Threading.CancellationToken), null);
            }
            else
                _client.Send(_messageSmtpClient);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only the client of the chosen path exists, so exactly one of them is
                    // disposed, or none if Init never created a client.
                    if (IsMailKitSmtp())
                    {
                        _clientMailKit.Dispose();
                    }
                    else if (_client != null)
                    {
                        _client.Dispose();
                    }
                }
                // Set even when disposing is false, so a later Dispose(true) releases nothing.
                _disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the garbage collector that no finalization is needed, since the managed
            // clients are already released.
            System.GC.SuppressFinalize(this);
        }
    }
}
