using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Xunit;

namespace Instances.Tests
{
    // The thumbnail tree (037): the tree of the invoice instance
    // (UADocManager, as in the job-start test) over the stack of the instance's own client, its
    // menu actions run as their click runs them, the dialogs they open answered as a user would.
    public class ThumbnailTreeTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The instance of InstanceTests (its client, its files, its dialog answers).
        class Instance : InstanceTests
        {
            public UDInstance Ud { get { return _ud; } }
            public Form Window { get { return _form; } }
            public string Page(string name) { return DrawPage(name); }
            public List<CCapUDDocument> TwoDocuments() { return AddTwoDocuments(); }
            public static T Answering<T>(Func<T> call, Func<Form, bool> answer) { return Answer(call, answer); }
            public static bool No(Form f) { return Close(f); }
        }

        readonly Instance _i = new Instance();
        readonly Dralalio.Thmb.UAThmbCtrl _tree;

        public ThumbnailTreeTests()
        {
            var manager = new UADocManagerCtrl.UADocManager { Dock = DockStyle.Left };
            _i.Window.Controls.Add(manager);
            Instance.Answering(() => _i.Ud.UADocManager = manager, Instance.No);
            _tree = (Dralalio.Thmb.UAThmbCtrl)typeof(UADocManagerCtrl.UADocManager).GetField("_TreeCtrl", Any).GetValue(manager);
        }

        // The tree is taken from the instance again (as the instance's own ending does), so that no
        // later change of the stack manager reaches it.
        public void Dispose()
        {
            Instance.Answering(() => { _i.Ud.UADocManager = null; return 0; }, Instance.No);
            // and the instance's server polling stopped, as its Dispose stops it: a tick starts an
            // asynchronous operation that the running test would wait for
            typeof(UAInstance).GetMethod("StopServerAccessTimer", Any).Invoke(_i.Ud, null);
            _i.Dispose();
        }

        void Run(string method, params object[] args)
        {
            typeof(Dralalio.Thmb.UAThmbCtrl).GetMethod(method, Any).Invoke(_tree, args);
        }

        // "Drehen und speichern" (rotate left) on one page of each of two documents: each document
        // turns its own page (the drawn pages are upright, 800 wide).
        [Fact]
        public void RotateLeft_OnePageOfEachOfTwoDocuments_TurnsBothPages()
        {
            List<CPage> pages = _i.TwoDocuments().Select(d => (CPage)d.ItemCollection[0]).ToList();
            // the tree was built from the stack without a failure (a failed build leaves it updating)
            Assert.False(((Infragistics.Win.UltraWinTree.UltraTree)typeof(Dralalio.Thmb.UAThmbCtrl).GetField("ThmbTree", Any).GetValue(_tree)).IsUpdating);
            Assert.True(_tree.SetSelectedPages(pages.Select(p => p.Data.SYS_ID).ToList(), false));
            Run("tsmi_DrehenUndSpeichern_Click", null, EventArgs.Empty);
            foreach (CPage p in pages)
                using (var img = Image.FromFile(p.DocFile.DirectAccess().FullName))
                    Assert.Equal(1100, img.Width);
        }

        // "Als PDF-Portfolio speichern" of two selected documents, the second an e-invoice (its
        // container type as the e-invoice reader stores it): refused before the save dialog opens,
        // as the folder and stack exports refuse it.
        [Fact]
        public void PdfPortfolio_SecondSelectedDocumentIsAnEInvoice_IsRefused()
        {
            List<CCapUDDocument> docs = _i.TwoDocuments();
            using (var con = new System.Data.Odbc.OdbcConnection(_i.Ud.SystemContext.Data.DBContext.ConnStrUD))
                Assert.True(UAManagement.Capture.Document.SetDocContainerArt(docs[1].Guid, (int)UAManagement.Capture.DocContainerArt.XRECHNUNG, con).Result);
            docs[1].Reload();
            Assert.True(_tree.SetSelectedDocs(docs.Select(d => d.Guid).ToList(), false));
            string seen = "";
            Instance.Answering(() => { Run("tsmi_SaveAsPDFPortfolioDoc_Alone_Click", null, EventArgs.Empty); return 0; }, f => { seen += f.GetType().GetField("msgbox_text", Any)?.GetValue(f) ?? f.GetType().Name; return Instance.No(f); });
            Assert.StartsWith("E-Rechnungen können nicht in ein PDF-Portfolio konvertiert werden.", seen);
        }

        // "Wareneingang-CSV" of the stack into a fixed export folder that does not exist: the file
        // cannot be written, and the report tells the user why.
        [Fact]
        public void GoodsReceiptCsvOfTheStack_ExportFolderMissing_ReportsTheError()
        {
            _i.TwoDocuments();
            var data = _i.Ud.SystemContext.Data;
            string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Assert.True(data.SetExportSavingSettingType(Dralalio.Context.CSystemContextData.ExportSavingSettingsType.AlwaysRelativeToKath40, Dralalio.Context.CSystemContextData.ExportType.WARENEINGANG_CSV_EXPORT, missing));
            try
            {
                string seen = "";
                Instance.Answering(() => { Run("tsmiWareneingangCSV_Stack_Click", null, EventArgs.Empty); return 0; }, f => { seen += f.GetType().GetField("msgbox_text", Any)?.GetValue(f) ?? f.GetType().Name; return Instance.No(f); });
                Assert.Contains("konnte nicht geschrieben werden", seen);
            }
            finally
            {
                data.SetExportSavingSettingType(Dralalio.Context.CSystemContextData.ExportSavingSettingsType.AlwaysAsk, Dralalio.Context.CSystemContextData.ExportType.WARENEINGANG_CSV_EXPORT);
            }
        }

        // The progress steps a run shows (their titles).
        class Steps : common_cs.IdleProgressBar, common_cs.IUAProgressInfo
        {
            public readonly List<string> Titles = new List<string>();
            public new void Step(int step = -1, string title = null, bool refresh = true) { Titles.Add(title); }
        }

        // The PDF portfolio of one document (BuildUCPDFPortfolioFromDocID) whose page is a BMP
        // picture: the page goes into the portfolio's folder under its own name (the portfolio
        // program PFCtr.exe is not here, so the portfolio itself is not written).
        [Fact]
        public void PdfPortfolioOfADocument_PageIsABmpPicture_PassesThePageOnUnderItsName()
        {
            string tif = _i.Page("C-1003"), bmp = System.IO.Path.ChangeExtension(tif, "bmp");
            using (var img = Image.FromFile(tif))
                img.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
            CStack stack = _i.Ud.StapelManager.GetCurrentStack();
            Assert.True(Instance.Answering(() => stack.AddFile(new List<string> { bmp }), Instance.No));
            CCapUDDocument doc = stack.ItemCollection.OfType<CFolder>().Single().ItemCollection.OfType<CCapUDDocument>().Single();
            var steps = new Steps();
            _i.Ud.SystemContext.Resources.ProgressInfo = steps;
            Run("BuildUCPDFPortfolioFromDocID", System.IO.Path.GetDirectoryName(tif), false, doc, true);
            Assert.Equal(new[] { "C-1003.bmp" }, steps.Titles.Select(System.IO.Path.GetFileName));
        }

        // Deleting three folders of which the middle one holds a fixed document: that one stays,
        // the first and the last are deleted.
        [Fact]
        public void DeleteFolders_TheMiddleOneHoldsAFixedDocument_DeletesTheOtherTwo()
        {
            // each file loaded into the stack makes a folder of its own
            CStack stack = _i.Ud.StapelManager.GetCurrentStack();
            foreach (string name in new[] { "M-1", "M-2", "M-3" })
            {
                string file = _i.Page(name);
                Assert.True(Instance.Answering(() => stack.AddFile(new List<string> { file }), Instance.No));
            }
            List<CFolder> folders = stack.ItemCollection.OfType<CFolder>().ToList();
            Assert.Equal(3, folders.Count);
            Assert.True(((CCapUDDocument)folders[1].ItemCollection[0]).SetDocFix(true));
            Assert.True(_tree.SetSelectedFolder(folders.Select(f => f.Guid).ToList(), false));
            Instance.Answering(() => { Run("DeleteElementsFromSelected", UAContainerType.Folder); return 0; }, f =>
            {
                if (f.Text != "Mappen löschen")
                    return Instance.No(f);
                f.DialogResult = DialogResult.Yes;
                return true;
            });
            Assert.Null(_i.Ud.StapelManager.GetFolderFromID(folders[0].Guid));
            Assert.NotNull(_i.Ud.StapelManager.GetFolderFromID(folders[1].Guid));
            Assert.Null(_i.Ud.StapelManager.GetFolderFromID(folders[2].Guid));
        }
    }
}
