using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using Tests.Shared;
using Xunit;

namespace Screens.Tests
{
    // The options of external editing (026 DlgExternEditOptions, the "Optionen" of the check-out
    // overview), behind the licence gate (tests/Shared).
    public class ExternEditOptionsTests
    {
        // The row "Bearbeitungsmodus prüfen" switched and OK pressed: the check of the file types
        // before an external edit is stored, and the working-folder query stays as it was.
        [Fact]
        public void EditModeCheckIsStoredApartFromTheWorkingFolderQuery()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Professional);
            bool ask = uc.Data.ExternEditAskByCheckedOut, check = !uc.Data.ShowDlgExternEditOffer;
            try
            {
                using (var dlg = new DlgExternEditOptions(uc))
                {
                    dlg.Show();
                    Screen.Pump();
                    object view = Screen.Field<AppSettingsCtrl>(dlg, "appSettingsCtrl1").MainSettingView;
                    TypeDescriptor.GetProperties(view).Cast<PropertyDescriptor>().First(p => p.DisplayName == "Bearbeitungsmodus prüfen").SetValue(view, check);
                    Screen.Click(Screen.Field<Button>(dlg, "btnOK"));
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                }
                Assert.Equal(check, uc.Data.ShowDlgExternEditOffer);
                Assert.Equal(ask, uc.Data.ExternEditAskByCheckedOut);
            }
            finally
            {
                uc.Data.ShowDlgExternEditOffer = !check;
                uc.Data.ExternEditAskByCheckedOut = ask;
            }
        }
    }
}
