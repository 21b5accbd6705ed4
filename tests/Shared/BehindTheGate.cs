using System;
using System.Reflection;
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
        public static CSystemContext SystemContext(bool desktop = false)
        {
            return desktop ? new CSystemContext() : new CSystemContext(false);
        }

        public static CUserContext UserContext(CSystemContext sc, LicenseModel model,
            string user = "SU", string password = "unides")
        {
            var refused = new CUserContext();
            CUserContext.Result res = refused.Build(sc, Producer, user, password, model);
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

            ucType.GetField("_HerstellerID", Any).SetValue(uc, Producer);
            ucType.GetField("_Data", Any).SetValue(uc, data);
            ucType.GetMethod("RegisterEvents", Any).Invoke(uc, null);
            object err = typeof(CUserContextData).GetMethod("CreateIfNotExistUserViews", Any).Invoke(data, null);
            if (err != null)
                throw new InvalidOperationException("user views: " + err);
            ucType.GetMethod("SetGlbUserKuerzel", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { data.StrKuerzel });
            ucType.GetMethod("Set_DEF_TMP", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { data.DEF_TMP });
            ucType.GetField("License", Any).SetValue(uc, lic);
            return uc;
        }
    }
}
