using System;
using Dralalio.Context;

namespace common_cs
{
    public partial class Email
    {
        /// <summary>
        /// Mail about archived Heftungen: their IDs go into the text (the documents themselves are
        /// fetched from the archive by the viewer, which attaches them with SendDocuments).
        /// </summary>
        public bool SendStapling(string[] heftIds, CUserContext userContext)
        {
            string text = "Heftungen:" + Environment.NewLine + string.Join(Environment.NewLine, heftIds ?? new string[0]);
            return Send(text, "Heftungen aus dem Archiv", MailFlag.NONE);
        }
    }
}
