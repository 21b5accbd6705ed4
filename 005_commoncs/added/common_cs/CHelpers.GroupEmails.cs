// Added for the build: the e-mail addresses of a group's members, as the workflow e-mail
// activities and the notify escalation send to a group. Written from those callers: they split
// the result on ';' and skip empty parts.
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.FENSAREX;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>
        /// The addresses of the members of group sGroup (GRPBEN), joined with ';'; members without
        /// an address are left out. Empty when the group has no such member or cannot be read.
        /// </summary>
        public static string GetCombinedUserEmailsFromGroup(string sGroup, OdbcConnection con)
        {
            UserInfos members = User.GetInGroup(sGroup, con);
            if (members == null || members.Error != null || members.Result == null)
                return string.Empty;

            List<string> emails = new List<string>();
            foreach (UserInfo user in members.Result)
            {
                if (!string.IsNullOrWhiteSpace(user.EMAIL) && !emails.Contains(user.EMAIL.Trim()))
                    emails.Add(user.EMAIL.Trim());
            }
            return string.Join(";", emails);
        }
    }
}
