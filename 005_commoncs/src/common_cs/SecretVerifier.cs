namespace common_cs
{
    /// <summary>Checks the secret (password or one-time value) of a user at login.</summary>
    public class SecretVerifier
    {
        /// <summary>user, secret, connection string of the archive database.</summary>
        public delegate bool VerifyDelegate(string sUser, string sSecret, string sConn);

        private readonly VerifyDelegate _verify;

        public SecretVerifier(VerifyDelegate verify)
        {
            _verify = verify;
        }

        public bool Verify(string sUser, string sSecret, string sConn)
        {
            return _verify != null && _verify(sUser, sSecret, sConn);
        }
    }
}
