/*
 * Completed-instance view that adds the folder, invited users, document index pairs and an
 * optional earliest expiry date to the shared base fields.
 */
using System;
using UAManagement.Helpers;

namespace Dralalio
{
    public class CWFCompletedInfo : CWFInstanceInfoBase
    {
        public string FolderID { get; set; }

        public CWFInvitedUser[] InvitedUsers { get; set; }

        public string InvitedUserString { get; set; }

        public StringKeyValuePaarInfo[] DocIndex { get; set; }

        public DateTime? dtMinExpireDate { get; set; }
    }
}
