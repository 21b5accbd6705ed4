/*
 * Checks user name and password credentials against database records. One fixed user name is
 * checked against the password stored for the configured server, and every other name is checked
 * against its profile record. Both paths open an ODBC connection from a newly initialised
 * connection context, Blowfish-decrypt the stored password and return on a match. Any other
 * outcome ends in a SecurityException, which rejects the credentials.
 */
using System.IdentityModel.Selectors;
using System.Security;
using System.Data.Odbc;

using UAManagement;
using UAManagement.Helpers;
using UAManagement.WorkflowManagment;
using UAManagement.Server;

namespace UAServiceLib
{
    class UserAuthenticator : UserNamePasswordValidator
    {
        /// <summary>
        /// Server id given to the constructor; it picks whose stored password the fixed user name
        /// is checked against.
        /// </summary>
        string _sServerID = string.Empty;

        public UserAuthenticator(string sServerID)
        {
            _sServerID = sServerID;
        
        }
        public override void Validate(string userName, string password)
        {
            if (userName == "dralalio")
            {
                CConnectionContext cConnectionContext = new CConnectionContext();
                cConnectionContext.Init();

                string passwd = "";
                using (OdbcConnection adadmsConn = new OdbcConnection(cConnectionContext.ConnStrUD))
                {
                    adadmsConn.Open();
                    // The connection is disposed as soon as the stored password is read, before
                    // any comparison.
                    passwd = Server.GetById(_sServerID, adadmsConn).PASSWD;

                    

                }

                //fill the blowfish algorithm with the custom key
                Blowfish encryptionAlgorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");


                string username = userName;
                string entryPassword = password;
                string decodedPassword = encryptionAlgorithm.Decrypt(passwd);
                // In this branch the supplied password is compared as given against the decrypted
                // stored one.
                if (username == "dralalio" && entryPassword == decodedPassword)
                    return;

            }
            else
            {
                CConnectionContext cConnectionContext = new CConnectionContext();
                cConnectionContext.Init();

                using (OdbcConnection _adaACD = new OdbcConnection(cConnectionContext.UADMSConnectionString))
                {
                    _adaACD.Open();
                    UAKDataInfo _uakinfo = UAKProfiles.GetById(userName, _adaACD);

                    if (_uakinfo != null)
                    {
                        // A deactivated profile is rejected before any password check, with its
                        // own message.
                        if (!_uakinfo.IsActivated)
                            throw new SecurityException("Profil wurde deaktiviert");


                        Blowfish encryptionAlgorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");

                        // Unlike the first branch, the supplied password is itself decrypted, so
                        // the client must send it encrypted with the same key.
                        string entryPassword = encryptionAlgorithm.Decrypt(password);
                        string decodedPassword = encryptionAlgorithm.Decrypt(_uakinfo.UAK_PASSWD);


                        if (string.IsNullOrWhiteSpace(entryPassword))
                        {
                            throw new SecurityException("Access denied");
                        }

                        // The name must also equal the profile's stored user field exactly, with
                        // case counted.
                        if (userName == _uakinfo.UAK_USR && entryPassword == decodedPassword)
                            return;

                    }


                }

            }

            
            // Reached when no profile is found or when a comparison fails in either branch.
            throw new SecurityException("Access denied");
        }
    }
}
