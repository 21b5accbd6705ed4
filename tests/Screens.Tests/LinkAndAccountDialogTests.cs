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
    // ID or typed by hand, and the choice among accounts that share a number.
    public class LinkAndAccountDialogTests
    {
        // Opened for an archived document's ID with the database: the name box shows its name.
        [Fact]
        public void LinkDialogForAGivenDocumentShowsItsName()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Professional);
            string aro;
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                aro = (string)new OdbcCommand("SELECT o.ARO FROM ORDNER o INNER JOIN V_BENUTZERRECHTE r ON (r.ARO = o.ARO AND r.KUERZEL = 'SU' AND r.SCHREIBEN = 'J')" +
                                              " WHERE o.ANAME <> 'SYSTEM' ORDER BY o.ARO", con).ExecuteScalar();
            }
            string dir = Path.Combine(Path.GetTempPath(), "link-dialog-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(dir);
                string page = Path.Combine(dir, "Seite1.tif");
                using (var bmp = new Bitmap(100, 100))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.Clear(Color.White);
                    bmp.Save(page, ImageFormat.Tiff);
                }
                var idx = new UADocIndex { FolderNameIntern = aro };
                idx.SetNewDocUID();
                idx.SetIndexField("A_NAME", "Mietvertrag");
                var doc = new UADocument();
                doc.SetDocIndex(idx);
                Assert.True(doc.AddPage(page, "", "", "", ""));
                Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, new Dralalio.Common.Archive(sc, uc).ArchiveNewDocument(doc));

                using (var dlg = new DlgAddChainStdLink("SU", idx.DocUID, sc.Data.DBContext.ConnStrUD))
                    Assert.Equal("Mietvertrag", Screen.Field<TextBox>(dlg, "tbName").Text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // An ID typed by hand with the database: the first characters bring up no warning.
        [Fact]
        public void LinkDialogTypedIdWarnsOfNothingWhileIncomplete()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            using (var dlg = new DlgAddChainStdLink("SU", "", sc.Data.DBContext.ConnStrUD))
            {
                dlg.Show();
                Screen.Pump();
                var shown = Screen.Do(() => Screen.Field<TextBox>(dlg, "tbID").Text = "4f2a");
                Assert.Empty(shown);
            }
        }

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
