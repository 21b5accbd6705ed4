// Added for the build: one mail recipient of a workflow e-mail or a notify escalation, with how it
// was reached (directly, redirected to the deputy, or as a copy to the deputy). Written from its
// callers (ActivityLib SendMailExt, Types.Escalation.NotifyEscalationAction). The deputy is the
// user's active deputy of type user from SYS_BENUTZER_STELLVERTRETER (CStellvertreter).
using System.Data.Odbc;
using System.Linq;
using System.Runtime.Serialization;
using UAManagement.FENSAREX;

namespace Types
{
    /// <summary>Who a redirected or copied mail was meant for and who receives it.</summary>
    public class RedirectInfos
    {
        /// <summary>Kuerzel of the addressed user.</summary>
        public string Source { get; set; }
        public string SourceFullname { get; set; }
        /// <summary>Kuerzel of the deputy who receives the mail.</summary>
        public string Destination { get; set; }
        public string DestinationFullname { get; set; }

        public RedirectInfos()
        {
            SourceFullname = string.Empty;
            DestinationFullname = string.Empty;
        }
    }

    public class EmailAdressingFormat
    {
        /// <summary>The numbers are stored (MAIL_TO_ADRESSINGTYPE, Sammelmail entries).</summary>
        [DataContract(Name = "EmailAdressingFormat.AdressingTypes")]
        public enum AdressingTypes
        {
            [EnumMember] Normal = 0,
            [EnumMember] Redirected = 1,
            [EnumMember] Copy = 2,
        }

        public string Email { get; set; }
        public AdressingTypes AdressingType { get; set; }
        public RedirectInfos RedirectInfo { get; set; }

        /// <summary>Text appended to the subject so the deputy sees for whom the mail was meant.</summary>
        public string SubjectExtension
        {
            get
            {
                if (AdressingType == AdressingTypes.Normal || RedirectInfo == null)
                    return string.Empty;
                string sFor = string.IsNullOrEmpty(RedirectInfo.SourceFullname) ? RedirectInfo.Source : RedirectInfo.SourceFullname;
                return AdressingType == AdressingTypes.Redirected
                    ? string.Format(" (weitergeleitet, Vertretung für {0})", sFor)
                    : string.Format(" (Kopie, Vertretung für {0})", sFor);
            }
        }

        public EmailAdressingFormat()
        {
            Email = string.Empty;
            AdressingType = AdressingTypes.Normal;
        }

        /// <summary>
        /// The entry for the deputy of user when the mail is to be redirected (bRedirect) or copied
        /// (bCopy) to the deputy; null when neither is asked. Without an active deputy a redirect
        /// goes to the user himself (AdressingType Normal, DestinationFullname empty) and a copy is
        /// dropped (null). Email is empty when the receiver has no address.
        /// </summary>
        public static EmailAdressingFormat GetEmailAdressingFormat(UserInfo user, bool bRedirect, bool bCopy, OdbcConnection con)
        {
            if (user == null || (!bRedirect && !bCopy))
                return null;

            RedirectInfos info = new RedirectInfos() { Source = user.KUERZEL, SourceFullname = user.NAME ?? string.Empty };

            CStellvertreterInfo deputy = null;
            CStellvertreterInfos deputies = CStellvertreter.GetActivById(user.KUERZEL, con);
            if (deputies != null && deputies.Error == null && deputies.StellvertreterInfo != null)
                deputy = deputies.StellvertreterInfo.FirstOrDefault(d => d.StellvertreterTyp == UAManagement.FENSAREX.StellvertreterTypes.BENUTZER);

            if (deputy == null)
            {
                if (!bRedirect)
                    return null;
                return new EmailAdressingFormat() { Email = user.EMAIL ?? string.Empty, AdressingType = AdressingTypes.Normal, RedirectInfo = info };
            }

            UserInfo deputyUser = User.GetById(deputy.StellvertreterIdentifier, con);
            info.Destination = deputy.StellvertreterIdentifier;
            info.DestinationFullname = deputyUser != null && deputyUser.Error == null ? (deputyUser.NAME ?? string.Empty) : string.Empty;
            return new EmailAdressingFormat()
            {
                Email = deputyUser != null && deputyUser.Error == null ? (deputyUser.EMAIL ?? string.Empty) : string.Empty,
                AdressingType = bRedirect ? AdressingTypes.Redirected : AdressingTypes.Copy,
                RedirectInfo = info
            };
        }
    }
}
