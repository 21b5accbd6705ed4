using System;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD.Konten;
using Tests.Shared;
using Xunit;

namespace Screens.Tests
{
    // Two common dialogs (047 UACommonDlg): a standard link to an archived document given by its
    // ID, and the choice among accounts that share a number.
    public class LinkAndAccountDialogTests
    {

        // A click on the shown ledger account closes the dialog with OK and that account.
        [Fact]
        public void ClickedAccountClosesTheDialogAndIsTheChoice()
        {
            var konto = new CSachkonto { Nr = 4210, StrBeschreibung = "Miete" };
            using (var dlg = new DlgKontoBezAbfrage(konto, null, null))
            {
                dlg.Show();
                Screen.Pump();
                Screen.Click(Screen.Field<Button>(dlg, "ubtnSachkontoBez"));

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Same(konto, dlg.SelectedKonto);
            }
        }
    }
}
