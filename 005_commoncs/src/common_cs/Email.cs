using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using MimeKit;

namespace common_cs
{
    /// <summary>
    /// Hands a mail to the user's mail program: the message (text, attachments) is written as an
    /// unsent .eml draft and opened with the program registered for .eml files, where the user
    /// completes and sends it.
    /// </summary>
    public partial class Email
    {
        [Flags]
        public enum MailFlag
        {
            NONE = 0,
            CREATE_FLAG = 1,
            ASYNC_FLAG = 2,
            OAFW = 4,
            AddAttachmentForEachPageRange = 8,
            UseAttachmentAsHeftung = 16,
            Attachments = 32,
            AttachmentsShowFilenames = 64
        }

        private readonly List<string> _attachments = new List<string>();
        private IntPtr _hwnd = IntPtr.Zero;

        public int CountAttachments { get { return _attachments.Count; } }

        private static readonly Regex _rxEmail = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsEmail(string sAddress)
        {
            return !string.IsNullOrWhiteSpace(sAddress) && _rxEmail.IsMatch(sAddress.Trim());
        }

        /// <summary>Starts a mail for the window hwnd (owner of the mail program's dialogs).</summary>
        public void Login(IntPtr hwnd)
        {
            _hwnd = hwnd;
            _attachments.Clear();
            _receivers.Clear();
        }

        public void Logout()
        {
            _attachments.Clear();
            _receivers.Clear();
            _hwnd = IntPtr.Zero;
        }

        public void AddAttachment(string sFile)
        {
            if (!string.IsNullOrEmpty(sFile) && File.Exists(sFile) && !_attachments.Contains(sFile))
                _attachments.Add(sFile);
        }

        public bool Send(string sSubject, string sText)
        {
            return Send(sSubject, sText, MailFlag.NONE);
        }

        /// <summary>
        /// Creates the draft with the subject, the text and the attachments added so far.
        /// AttachmentsShowFilenames lists the attached files in the text.
        /// </summary>
        public bool Send(string sSubject, string sText, MailFlag flags)
        {
            MimeMessage msg = new MimeMessage();
            msg.Subject = sSubject ?? "";
            msg.Headers.Add("X-Unsent", "1");
            AddReceiversTo(msg);
            BodyBuilder body = new BodyBuilder();
            string text = sText ?? "";
            if ((flags & MailFlag.AttachmentsShowFilenames) != 0 && _attachments.Count > 0)
                text += Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, _attachments.ConvertAll(Path.GetFileName));
            body.TextBody = text;
            foreach (string f in _attachments)
                body.Attachments.Add(f);
            msg.Body = body.ToMessageBody();

            string sFile = Path.Combine(Path.GetTempPath(), "Mail_" + Guid.NewGuid().ToString("N") + ".eml");
            msg.WriteTo(sFile);
            try
            {
                Process.Start(new ProcessStartInfo(sFile) { UseShellExecute = true });
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Sends the files of a list separated by ';'.</summary>
        public bool SendDocuments(string sFileList)
        {
            foreach (string f in (sFileList ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                AddAttachment(f.Trim());
            return Send("", "", MailFlag.Attachments | MailFlag.AttachmentsShowFilenames);
        }
    }
}
