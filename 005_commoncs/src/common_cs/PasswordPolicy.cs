using UAManagement.Context;

namespace common_cs
{
    /// <summary>
    /// Password rules at login and at a password change. The rule set the snapshot knows is the
    /// character check of UAManagement.FENSAREX.User.IsPwdCharsValid; settings for a minimum length
    /// or a maximum password age are not part of the snapshot (no table holds the date of the last
    /// change), so passwords do not expire: CheckPasswordAge returns -1.
    /// </summary>
    public class PasswordPolicy
    {
        private readonly CBaseSystemContext _context;

        public PasswordPolicy(CBaseSystemContext context)
        {
            _context = context;
        }

        public bool ValidatePassword(string sKuerzel, string sPassword, out string sErrorMessage)
        {
            sErrorMessage = "";
            if (!UAManagement.FENSAREX.User.IsPwdCharsValid(sPassword ?? ""))
            {
                sErrorMessage = "Das Passwort enthält unzulässige Zeichen.";
                return false;
            }
            return true;
        }

        /// <summary>Days until the password expires; 0 = expired, -1 = it does not expire.</summary>
        public int CheckPasswordAge(string sKuerzel)
        {
            return -1;
        }

        /// <summary>From how many days left on the user is reminded to change the password.</summary>
        public int GetDaysForPasswordLeftHint()
        {
            return 0;
        }
    }
}
