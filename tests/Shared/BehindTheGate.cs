using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using common_cs;
using Dralalio.Context;

namespace Tests.Shared
{
    // The contexts a successful sign-in would have built. The real sign-in ends at the code's own
    // licence refusal (no licence ships); this helper first checks that refusal, then leaves the
    // user context as CUserContext.Build leaves it after its licence step: the user data of the
    // signed-in user, the events registered, the user views created, the native user settings and
    // a licence object of the model the program asks for. Nothing here passes the licence check
    // itself; it starts behind it.
    public static class BehindTheGate
    {
        public const string Producer = "0000000000000000";
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The system context as the programs build it: the desktop programs with the dialog
        // resources (new CSystemContext()), the services and web parts without them.
        // The windows of a desktop test keep the test's synchronization context: under Mono, the
        // HTTP transport of WCF posts its completions there, and with WinForms' context a server
        // call made on the window's thread waits for a completion queued behind itself (timeout).
        public static CSystemContext SystemContext(bool desktop = false)
        {
            if (desktop)
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            return desktop ? new CSystemContext() : new CSystemContext(false);
        }

        // The licence's key data grants the model and the given editions, modules and functions
        // (grants), which the controls' licence gate compares with its lists.
        public static CUserContext UserContext(CSystemContext sc, LicenseModel model,
            string user = "SU", string password = "unides", string producer = Producer, params LicenseModel[] grants)
        {
            var refused = new CUserContext();
            CUserContext.Result res = refused.Build(sc, producer, user, password, model);
            if (res == CUserContext.Result.SUCCESSFUL)
                throw new InvalidOperationException("the sign-in passed the licence check: a licence is in the database");

            var uc = new CUserContext();
            var data = (CUserContextData)Activator.CreateInstance(typeof(CUserContextData), Any, null,
                new object[] { sc, user, password }, null);
            Type ucType = typeof(CUserContext);
            Type licType = ucType.Assembly.GetType("Dralalio.Context.CLicense", true);
            object lic = Activator.CreateInstance(licType, true);
            licType.GetProperty("LicModel").SetValue(lic, model);
            licType.GetField("_UserKuerzel", Any).SetValue(lic, data.StrKuerzel);
            licType.GetField("_sConnStr", Any).SetValue(lic, sc.Data.DBContext.ConnStrUD);
            licType.GetField("_KeyData", Any).SetValue(lic, new LicKeyData { LicModel = model, GrantedModels = new List<LicenseModel>(grants) });

            ucType.GetField("_HerstellerID", Any).SetValue(uc, producer);
            ucType.GetField("_Data", Any).SetValue(uc, data);
            ucType.GetMethod("RegisterEvents", Any).Invoke(uc, null);
            object err = typeof(CUserContextData).GetMethod("CreateIfNotExistUserViews", Any).Invoke(data, null);
            if (err != null)
                throw new InvalidOperationException("user views: " + ((UAManagement.CManageError)err).ErrorMsg);
            ucType.GetMethod("SetGlbUserKuerzel", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { data.StrKuerzel });
            ucType.GetMethod("Set_DEF_TMP", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { data.DEF_TMP });
            ucType.GetField("License", Any).SetValue(uc, lic);
            return uc;
        }

        // The system user the servers' stack managers sign in (CSystemStackManager: "SU" with the
        // producer ID 5973916284575656 and an empty password): that sign-in ends at the licence
        // refusal, so the run behind the gate gives the managers the context it would have built.
        public static CUserContext SystemUser(CSystemContext sc)
        {
            CUserContext uc = UserContext(sc, LicenseModel.Model1, "SU", string.Empty, "5973916284575656");
            Type.GetType("Dralalio.UACommonUD.CSystemStackManager, Dralalio", true)
                .GetField("_systemUserBehindTheGate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, uc);
            return uc;
        }

        // The approval server's service object (ApproveService.ApproveService) as its constructor
        // leaves it after the licence step: with the shipped data the constructor ends at its own
        // licence refusal, which this checks first; then the fields the field initializers and the
        // constructor set are given their values: the system context, the server settings of
        // UAService.config and the persistence store's connection string built from them. (The
        // module version, the conversion of stored workflows, the wait tasks for external users
        // and the hold timer are left out.) Found by name, so that test projects without the
        // approval server build this file too.
        public static object ApprovalService(CSystemContext sc)
        {
            Type t = Type.GetType("ApproveService.ApproveService, ApproveService", true);
            try
            {
                Activator.CreateInstance(t);
                throw new InvalidOperationException("the approval server passed the licence check: a licence is in the database");
            }
            catch (TargetInvocationException e)
            {
                string refusal = e.InnerException == null ? null : e.InnerException.Message;
                if (refusal != "Keine Lizenz vorhanden." && refusal != "Es ein Fehler bei der Lizenzprüfung aufgetreten.")
                    throw;
            }
            object service = FormatterServices.GetUninitializedObject(t);
            var config = new DBWCFJobServerData(UAManagement.Server.WCFServerType.WCFApproveServer);
            string connectionString = (string)Type.GetType("Types.CWFDataHelper, Types", true).GetMethod("GetPersistenceConnStr").Invoke(null, new object[] { config });
            t.GetField("_timerLock", Any).SetValue(service, new object());
            t.GetField("_writerLock", Any).SetValue(service, new object());
            t.GetField("_waitForEventsTasks", Any).SetValue(service, new Dictionary<string, System.Threading.Tasks.Task>());
            t.GetField("_sysContext", Any).SetValue(service, sc);
            t.GetField("_serverConfig", Any).SetValue(service, config);
            t.GetField("connectionString", Any).SetValue(service, connectionString);
            t.GetField("dataContext", Any).SetValue(service, new System.Data.Linq.DataContext(connectionString));
            return service;
        }
    }
}
