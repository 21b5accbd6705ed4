// Added for the build: the user name/password check of the product's WCF servers, where the
// approval server (ApproveServer, ApproveServCon) looks for it: common_cs.UserAuthenticator with a
// parameterless constructor. It is the same check as UAServiceLib's internal
// UserAuthenticator(serverId) of the job server (011), joined here so both kinds of server can use
// one class: the service user "dralalio" must give the password stored (Blowfish-encrypted) with
// the server's row in SYS_SERVER; any other user must be an activated UAK profile whose stored
// password matches the given one (both Blowfish-encrypted). Everything else is refused with a
// SecurityException. Without a server id the row is the approval server's (SYS_SERVER row of
// type WCFApproveServer, as UAWCF.GetServerInfo finds it for the workflow service).
using System.Data.Odbc;
using System.IdentityModel.Selectors;
using System.Security;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Server;
using UAManagement.WorkflowManagment;

namespace common_cs
{
    public class UserAuthenticator : UserNamePasswordValidator
    {
        private readonly string _sServerID;

        public UserAuthenticator()
        {
            _sServerID = null;
        }

        public UserAuthenticator(string sServerID)
        {
            _sServerID = sServerID;
        }

        public override void Validate(string userName, string password)
        {
            CConnectionContext cConnectionContext = new CConnectionContext();
            cConnectionContext.Init(null, null);

            if (userName == "dralalio")
            {
                string passwd;
                using (OdbcConnection adadmsConn = new OdbcConnection(cConnectionContext.ConnStrUD))
                {
                    adadmsConn.Open();
                    ServerInfo server = _sServerID == null
                        ? Server.GetByType(WCFServerType.WCFApproveServer, adadmsConn)
                        : Server.GetById(_sServerID, adadmsConn);
                    passwd = server.PASSWD;
                }

                Blowfish encryptionAlgorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                if (password == encryptionAlgorithm.Decrypt(passwd))
                    return;
            }
            else
            {
                using (OdbcConnection adaACD = new OdbcConnection(cConnectionContext.UADMSConnectionString))
                {
                    adaACD.Open();
                    UAKDataInfo uakinfo = UAKProfiles.GetById(userName, adaACD);
                    if (uakinfo != null)
                    {
                        if (!uakinfo.IsActivated)
                            throw new SecurityException("Profil wurde deaktiviert");

                        Blowfish encryptionAlgorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                        string entryPassword = encryptionAlgorithm.Decrypt(password);
                        string decodedPassword = encryptionAlgorithm.Decrypt(uakinfo.UAK_PASSWD);
                        if (string.IsNullOrWhiteSpace(entryPassword))
                            throw new SecurityException("Access denied");

                        if (userName == uakinfo.UAK_USR && entryPassword == decodedPassword)
                            return;
                    }
                }
            }

            throw new SecurityException("Access denied");
        }
    }
}
