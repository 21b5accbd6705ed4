// Added for the build: DocViewer (008) reads the user's flag BLDEXTERN from the user context
// (Context.UserContext.Data.BLDEXTERN), which has no such member in the tree. The flag is read
// here as the user context keeps its other flags: the user setting of that name in SYS_USER_PREF,
// "1" for set (UAManagement.FENSAREX.User.LoadUserSetting). A setting that cannot be read counts
// as not set, as a missing entry does in the user context.
using System;
using System.Data.Odbc;
using UAManagement.FENSAREX;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public partial class DocViewerBase
    {
        protected bool UserSettingBLDEXTERN
        {
            get
            {
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        string sValue, textValue;
                        User.LoadUserSetting(Context.UserContext.Data.StrKuerzel, "BLDEXTERN", out sValue, out textValue, conn);
                        return sValue == "1";
                    }
                }
                catch (OdbcException)
                {
                    return false;
                }
            }
        }
    }
}
