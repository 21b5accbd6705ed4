namespace Dralalio
{
    using System;
    using UAManagement;

    /// <summary>
    /// One invited user with the invite date and optional expiry data. It is a struct, so copies
    /// are independent.
    /// </summary>
    public struct CWFInvitedUser
    {
        public DateTime Invite_Date { get; set; }

        public string User { get; set; }

        public string Fullname { get; set; }

        public ActivityExpireInfo ExpireInfo { get; set; }
    }
}
