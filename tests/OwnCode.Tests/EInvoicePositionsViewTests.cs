using System;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonDlg.XRechnung;
using Dralalio.UACommonUD;
using DocumentViewer;
using ImageViewerControl;
using Tests.Shared;
using UAManagement;
using UAManagement.Fibu;
using Xunit;

namespace OwnCode.Tests
{
    public class EInvoicePositionsViewTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The document view of an e-invoice shows its invoice lines in the positions tab, locks
        // them when the document gets locked, passes the splits made from them on, and hides the
        // tab for a document without e-invoice.
        [Fact]
        public void DocumentViewShowsTheInvoiceLinesOfTheEInvoice()
        {
            CSystemContext sc = BehindTheGate.SystemContext(true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            string doc = Guid.NewGuid().ToString("N").ToUpper();
            string png = Path.Combine(Path.GetTempPath(), doc + ".png"), xml = Path.Combine(Path.GetTempPath(), doc + ".xml");
            using (Bitmap page = new Bitmap(200, 300))
                page.Save(png, ImageFormat.Png);
            File.WriteAllText(xml, "<Invoice/>");
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            using (Form form = new Form())
            {
                con.Open();
                try
                {
                    // the invoice's core data and lines, stored when the e-invoice came in
                    Assert.True(SysXRechPositionHeader.SaveToDB(new SysXRechPositionHeaderInfo { InvoiceNumber = "RE-4711", InvoiceTypeCode = "380",
                        InvoiceCurrencyCode = "EUR", SellerName = "Elektro Blitz GmbH", InvoiceIssueDate = DateTime.Today, PaymentDueDate = DateTime.Today }, doc, con).Result);
                    InvoicePositionDataViewModelInfo line;
                    Assert.True(SysXRechPositions.Create(doc, "1", "A-100", "Kabel NYM 3x1,5", "100", "MTR", 0.8f, 80f, "S", "19", "", "", "", "", out line, con).Result);
                    Assert.True(SysXRechPositions.Create(doc, "2", "A-200", "Abzweigdose", "10", "H87", 2.5f, 25f, "S", "19", "", "", "", "", out line, con).Result);

                    DocumentControl view = new DocumentControl { Dock = DockStyle.Fill };
                    form.Controls.Add(view);
                    form.Show();
                    view.ViewFilter = new ViewerFilter(view, uc, UniarchModul.UD);
                    view.SetCtrlE_RechPositionsVisibility(true, false);
                    view.LoadFile(png, new XRechnungViewSetting(xml, 0, doc, "SU", 1, 0, 0, sc.Data.Fibu, false, false, true));

                    Ctrl_E_RechnungPositions positions = FindIn<Ctrl_E_RechnungPositions>(view);
                    Assert.NotNull(positions);
                    Assert.True(((Infragistics.Win.UltraWinTabControl.UltraTabPageControl)positions.Parent).Tab.Visible);
                    var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)typeof(Ctrl_E_RechnungPositions).GetField("ug_E_RechnungPositions", Any).GetValue(positions);
                    Assert.Equal(new[] { "Kabel NYM 3x1,5", "Abzweigdose" },
                        grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Select(r => ((InvoicePositionDataViewModelInfo)r.ListObject).ItemName));

                    // the document gets locked: so do its positions
                    view.OnDocStateChanged(this, new DocStateChangedEventArgs(new DocState(ArchivingState.NOT_ARCHIVED, ExportingState.NOT_EXPORTED,
                        EditingState.LOCKED, ThumbSLightState.NONE), doc, ""));
                    Assert.True((bool)typeof(Ctrl_E_RechnungPositions).GetField("_bIsLocked", Any).GetValue(positions));

                    // splits made from the lines reach the viewer's listeners
                    EInvoicePositionsExtractedArgs passedOn = null;
                    view.EInvoicePositionsExtracted += (s, e) => passedOn = e;
                    EInvoicePositionsExtractedArgs made = new EInvoicePositionsExtractedArgs(doc, null, new SplitInfo[0]);
                    ((EventHandler<EInvoicePositionsExtractedArgs>)typeof(Ctrl_E_RechnungPositions).GetField("EInvoicePositionsExtracted", Any).GetValue(positions))(positions, made);
                    Assert.Same(made, passedOn);

                    // a document without e-invoice: no positions tab
                    view.LoadFile(png, null);
                    Assert.False(((Infragistics.Win.UltraWinTabControl.UltraTabPageControl)positions.Parent).Tab.Visible);
                }
                finally
                {
                    foreach (string sql in new[] { "DELETE FROM SYS_XRECH_POSITIONS WHERE UID = ?", "DELETE FROM SYS_XRECH_POSITIONHEADER WHERE ID = ?" })
                        using (OdbcCommand cmd = new OdbcCommand(sql, con))
                        {
                            cmd.Parameters.AddWithValue("", doc);
                            cmd.ExecuteNonQuery();
                        }
                    File.Delete(png);
                    File.Delete(xml);
                }
            }
        }

        static T FindIn<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t)
                    return t;
                T inner = FindIn<T>(c);
                if (inner != null)
                    return inner;
            }
            return null;
        }
    }
}

