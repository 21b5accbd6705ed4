using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Infragistics.Win.UltraWinToolbars;
using Tests.Shared;
using UAMaskSearch;
using Xunit;

namespace UAView.Tests
{
    // UAView's ribbon and its search mask editor (UAMaskSearch), behind the licence gate
    // (tests/Shared): the versions button with no hit list open, and a stored mask saved again.
    public class RibbonAndSearchMaskTests
    {
        // "Versionen anzeigen" pressed after the hit list was closed: the setting is stored.
        [Fact]
        public void VersionsButtonWithoutHitListKeepsTheSetting()
        {
            using (var view = new UAViewTests())
            {
                bool old = view._uc.Data.VIEW_SHOWVERSIONS;
                try
                {
                    UAViewTests.Get<SearchReportWnd>(view._mv, "searchReportWnd").Close();
                    UAViewTests.Pump();
                    Assert.Null(UAViewTests.Get<SearchReportWnd>(view._mv, "searchReportWnd"));
                    var tbm = UAViewTests.Get<UltraToolbarsManager>(view._mv, "ultraToolbarsManager1");
                    ((StateButtonTool)tbm.Tools["Versionen anzeigen"]).InitializeChecked(false);

                    view.Click("Versionen anzeigen");

                    Assert.True(view._uc.Data.VIEW_SHOWVERSIONS);
                    Assert.Empty(view._errors);
                }
                finally
                {
                    view._uc.Data.VIEW_SHOWVERSIONS = old;
                }
            }
        }

        // A stored mask with a folder and an amount range, opened in the editor and saved: the
        // folder keeps its value.
        [Fact]
        public void SavedMaskKeepsItsFolderBesideARange()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            BehindTheGate.UserContext(sc, LicenseModel.Professional);
            string con = sc.Data.DBContext.ConnStrUD;
            string mask = "MaskTest-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new OdbcConnection(con))
            {
                db.Open();
                try
                {
                    foreach (object[] row in new[] { new object[] { "Archivordner", 0, "ARCHIV:BELEGE:RECHNUNGEN", 1 }, new object[] { "Betrag", 1, "10|20", 0 } })
                    {
                        var ins = new OdbcCommand("INSERT INTO SYS_SUCHMASKE (MASKNAME, KUERZEL, FELDNAME, POS, VALUE, IST_DATUM, IST_COMBOBOX, IST_BAUM) VALUES (?, 'SU', ?, ?, ?, 0, ?, 0)", db);
                        ins.Parameters.AddWithValue("", mask);
                        foreach (object v in row)
                            ins.Parameters.AddWithValue("", v);
                        ins.ExecuteNonQuery();
                    }
                    using (var dlg = new DlgSearchMaskEdit(new CUASearchMaskHeaderInfo { Name = mask, Owner = "SU" }, new List<string>(), "SU", con, FIBU.DATEV, null))
                    {
                        dlg.Show();
                        UAViewTests.Pump();
                        typeof(DlgSearchMaskEdit).GetMethod("DoSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, null);
                        Assert.Equal(DialogResult.OK, dlg.DialogResult);
                    }
                    var read = new OdbcCommand("SELECT VALUE FROM SYS_SUCHMASKE WHERE MASKNAME = ? AND KUERZEL = 'SU' AND FELDNAME = 'Archivordner'", db);
                    read.Parameters.AddWithValue("", mask);
                    Assert.Equal("ARCHIV:BELEGE:RECHNUNGEN", read.ExecuteScalar());
                }
                finally
                {
                    var del = new OdbcCommand("DELETE FROM SYS_SUCHMASKE WHERE MASKNAME = ?", db);
                    del.Parameters.AddWithValue("", mask);
                    del.ExecuteNonQuery();
                }
            }
        }
    }
}
