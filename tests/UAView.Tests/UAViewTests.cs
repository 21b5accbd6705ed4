using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using common_cs;
using common_cs.Reporter;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.Viewer.Controls.SearchDialogCtrl;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using Infragistics.Win.UltraWinToolbars;
using Tests.Shared;
using UAView;
using Xunit;

namespace UAView.Tests
{
    // The ribbon jobs of the archive viewer (UAView's MainView and the windows it opens), behind the
    // licence gate (tests/Shared), under Xvfb: SU with a licence that grants the viewer's
    // controls, on documents archived here into the shipped folder Archiv:Belege:Rechnungen.
    public class UAViewTests : IDisposable
    {
        static readonly LicenseModel[] Grants =
        {
            LicenseModel.Search, LicenseModel.SearchAro, LicenseModel.UV, LicenseModel.Professional,
            LicenseModel.Olymp, LicenseModel.Modul_Finanzbuchhaltung, LicenseModel.STANDARD, LicenseModel.UniDMS
        };
        const string Aro = "ARCHIV:BELEGE:RECHNUNGEN";

        internal readonly CSystemContext _sc;
        internal readonly CUserContext _uc;
        readonly string _dir = Path.Combine(Path.GetTempPath(), "uaview-tests-" + Guid.NewGuid().ToString("N"));
        internal readonly List<Exception> _errors = new List<Exception>();
        readonly List<string> _dialogs = new List<string>();
        readonly System.Windows.Forms.Timer _closer = new System.Windows.Forms.Timer { Interval = 300 };
        internal readonly MainView _mv;

        public UAViewTests()
        {
            _sc = BehindTheGate.SystemContext(desktop: true);
            BehindTheGate.SystemUser(_sc);
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Concurrent, grants: Grants);
            CReport.LogfileFullName = _uc.Data.DEF_TMP + "\\View.trace";
            Directory.CreateDirectory(_dir);
            Application.ThreadException += OnError;
            _closer.Tick += CloseDialogs;
            _closer.Start();
            _mv = new MainView(_sc, _uc);
            _mv.Show();
            Pump();
        }

        public void Dispose()
        {
            _closer.Stop();
            foreach (Form child in _mv.MdiChildren)
                child.Dispose();
            _mv.Close();
            _mv.Dispose();
            Application.ThreadException -= OnError;
            Directory.Delete(_dir, true);
        }

        void OnError(object sender, ThreadExceptionEventArgs e)
        {
            _errors.Add(e.Exception);
        }

        // A modal dialog (message box, settings dialog) is noted with its texts and closed, with
        // the result Next gives it (null: cancel).
        DialogResult? Next;
        Action<Form> Fill;
        void CloseDialogs(object sender, EventArgs e)
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!f.Modal || !f.Visible)
                    continue;
                _dialogs.Add(f.GetType().Name + ": " + f.Text + " | " + Texts(f));
                Console.WriteLine("dialog " + _dialogs[_dialogs.Count - 1]);
                if (Fill != null)
                    Fill(f);
                Button ok = Next == DialogResult.OK ? Buttons(f).FirstOrDefault(b => b.Text == "Save" || b.Text == "OK") : null;
                if (ok != null)
                {
                    ok.PerformClick();
                    continue;
                }
                f.DialogResult = Next ?? DialogResult.Cancel;
                f.Close();
            }
        }

        static IEnumerable<Button> Buttons(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is Button)
                    yield return (Button)child;
                foreach (Button b in Buttons(child))
                    yield return b;
            }
        }

        static string Texts(Control c)
        {
            FieldInfo msg = c.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            string t = msg == null ? "" : msg.GetValue(c) + " ";
            foreach (Control child in c.Controls)
                t += (string.IsNullOrEmpty(child.Text) ? "" : child.Text + " ") + Texts(child);
            return t;
        }

        internal static void Pump()
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
        }

        internal static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        // A ribbon tool clicked: a state tool is switched on, for a button the toolbars manager
        // raises its ToolClick.
        internal void Click(string key)
        {
            var tbm = Get<UltraToolbarsManager>(_mv, "ultraToolbarsManager1");
            var state = tbm.Tools[key] as StateButtonTool;
            if (state != null)
                state.Checked = true;
            else
                typeof(UltraToolbarsManager).GetMethod("RaiseToolClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tbm, new object[] { tbm.Tools[key], null });
            Pump();
        }

        // A document of two drawn pages archived into the folder with Belegnummer = value.
        string ArchiveDocument(string value)
        {
            var pages = new List<string>();
            for (int p = 1; p <= 2; p++)
            {
                string path = Path.Combine(_dir, "in", value + "-" + p + ".tif");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var bmp = new Bitmap(400, 300))
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font(FontFamily.GenericSansSerif, 30))
                {
                    g.Clear(Color.White);
                    g.DrawString(value + " Seite " + p, font, Brushes.Black, 10, 100);
                    bmp.Save(path, ImageFormat.Tiff);
                }
                File.WriteAllText(Path.ChangeExtension(path, ".txt"), value + " Seite " + p + "\n");
                using (var img = Image.FromFile(path))
                using (var thumb = new Bitmap(img, 40, 56))
                    thumb.Save(Path.ChangeExtension(path, ".bmp"), ImageFormat.Bmp);
                pages.Add(path);
            }
            var idx = new UADocIndex { FolderNameIntern = Aro };
            idx.SetNewDocUID();
            idx.SetIndexField("A_NAME", "Rechnung " + value);
            idx.SetIndexField("Belegnummer", value);
            idx.SetIndexField("Lieferant", "Testlieferant");
            idx.SetIndexField("Betrag", "119,00");
            var doc = new UADocument();
            doc.SetDocIndex(idx);
            foreach (string p in pages)
                Assert.True(doc.AddPage(p, Path.ChangeExtension(p, ".txt"), "", Path.ChangeExtension(p, ".bmp"), ""));
            var arc = new Dralalio.Common.Archive(_sc, _uc);
            Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, arc.ArchiveNewDocument(doc));
            return idx.DocUID;
        }

        // The search area filled with the folder and the Belegnummer, then the ribbon's "Suchen".
        SearchReport Search(string value)
        {
            var dlg = Get<UaSearchClassicAndMaskCtrl>(_mv, "searchDialogCtrl");
            dlg.SetSearchedIndexFromExtern(new SearchCreatedEventArgs(new List<string> { Aro }, new List<string> { "Belegnummer" }, new List<string> { value }));
            Click("Suchen");
            return Get<SearchReportWnd>(_mv, "searchReportWnd").searchReport;
        }

        [Fact]
        public void MainWindowOpensWithRibbonAndPanels()
        {
            _mv.WindowState = FormWindowState.Maximized;
            Pump();
            var tbm = Get<UltraToolbarsManager>(_mv, "ultraToolbarsManager1");
            Assert.True(_mv.Visible);
            Assert.True(tbm.Ribbon.Tabs.Exists("Datei") && tbm.Ribbon.Tabs.Exists("Ansicht_") && tbm.Ribbon.Tabs.Exists("Einstellungen"));
            Assert.True(Get<UaSearchClassicAndMaskCtrl>(_mv, "searchDialogCtrl").SuccessfullRegistered);
            Assert.True(Get<SearchReportWnd>(_mv, "searchReportWnd").searchReport.SuccessfullRegistered);
            Directory.CreateDirectory("/tmp/uaview");
            using (var bmp = new Bitmap(_mv.Width, _mv.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(_mv.Location, Point.Empty, _mv.Size);
                bmp.Save("/tmp/uaview/mainview.png", ImageFormat.Png);
            }
            Assert.Empty(_errors);
        }

        [Fact]
        public void ArchiveSearchByIndexValueFillsTheHitList()
        {
            string value = "R-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ArchiveDocument(value);
            ArchiveDocument(value);
            ArchiveDocument(value + "X");

            SearchReport report = Search(value);

            Assert.Equal(2, report.GetSearchResultCount());
            Assert.Empty(_errors);
        }

        // A hit opened as the hit list opens it (its DocSelected handler): the binder's window.
        Dralalio.Viewer.Controls.DocViewerCtrl.DocViewer Open(string uid)
        {
            typeof(MainView).GetMethod("GlobalEventHandler", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_mv, new object[] { this, new DocSelectedEventArgs(uid, false) });
            Pump();
            var wnd = _mv.MdiChildren.OfType<HeftViewWnd>().Single();
            return wnd.ucHeftungsViewer1;
        }

        [Fact]
        public void HitOpensInTheViewerPagesAndRotates()
        {
            string value = "V-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string uid = ArchiveDocument(value);
            Search(value);

            var viewer = Open(uid);
            Assert.Equal(2, viewer.GetPageList().Count);
            var bar = Get<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(viewer, "HeftungsBar");
            var view = Get<DocumentViewer.DocumentControl>(viewer, "documentControl1");
            Assert.EndsWith(value + "-1.tif", view.CurrentFilename);
            bar.ActiveItem = bar.Groups[0].Items[1];
            Pump();
            Assert.EndsWith(value + "-2.tif", view.CurrentFilename);
            Assert.False(view.IsDirty);
            Click("Drehen 90° rechts");
            Assert.True(view.IsDirty);
            Assert.Empty(_errors);
        }

        // The open hit moved to a window of its own (the tab menu's "Heftung frei schwebend"), then
        // opened from the hit list again: the outside window shows it, so no second tab opens.
        [Fact]
        public void HitMovedToItsOwnWindowIsNotOpenedAgain()
        {
            string value = "F-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string uid = ArchiveDocument(value);
            Search(value);
            Open(uid);

            typeof(MainView).GetMethod("FreeFloatingMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_mv, new object[] { this, EventArgs.Empty });
            Pump();
            HeftViewWnd outside = Application.OpenForms.OfType<HeftViewWnd>().Single(f => f.MdiParent == null);
            typeof(MainView).GetMethod("GlobalEventHandler", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_mv, new object[] { this, new DocSelectedEventArgs(uid, false) });
            Pump();
            List<HeftViewWnd> tabs = _mv.MdiChildren.OfType<HeftViewWnd>().ToList();
            outside.Dispose();

            Assert.Empty(tabs);
            Assert.Empty(_errors);
        }

        // The hit list's "Excel > alle" (its context menu) writes the hits into the file chosen.
        [Fact]
        public void HitListExportsToExcel()
        {
            string value = "X-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ArchiveDocument(value);
            ArchiveDocument(value);
            SearchReport report = Search(value);
            typeof(SearchReport).GetField("m_PopupOwner", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(report, Get<Infragistics.Win.UltraWinGrid.UltraGrid>(report, "TrefferListe"));
            string file = Path.Combine(_dir, "treffer.xls");
            Get<SaveFileDialog>(report, "saveFileDialog1").FileName = file;
            Next = DialogResult.OK;

            typeof(SearchReport).GetMethod("excelAlleToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(report, new object[] { this, EventArgs.Empty });
            Pump();

            Assert.True(File.Exists(file));
            Assert.True(new FileInfo(file).Length > 0);
            Assert.Empty(_errors);
        }

        // The ribbon's "Versenden" with a hit selected, DlgExportAs confirmed (mail mode): the hit's
        // pages exported and handed to the mail program as a .eml draft (its file-backed outbox).
        [Fact]
        public void HitIsSentAsMail()
        {
            string value = "M-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ArchiveDocument(value);
            SearchReport report = Search(value);
            var grid = Get<Infragistics.Win.UltraWinGrid.UltraGrid>(report, "TrefferListe");
            grid.Selected.Rows.Add(grid.Rows[0]);
            DateTime start = DateTime.Now.AddSeconds(-1);
            Next = DialogResult.OK;

            Click("Versenden");

            Assert.Contains(_dialogs, d => d.StartsWith("DlgExportAs"));
            var eml = new DirectoryInfo(Path.GetTempPath()).GetFiles("Mail_*.eml").Where(f => f.LastWriteTime >= start).Single();
            var msg = MimeKit.MimeMessage.Load(eml.FullName);
            Console.WriteLine(eml.FullName + ": " + string.Join(", ", msg.Attachments.Select(a => ((MimeKit.MimePart)a).FileName)));
            Assert.NotEmpty(msg.Attachments);
            Assert.Empty(_errors);
        }

        // The ribbon's "Unides Austauschdatei" with a hit selected: DlgExportUD with a target folder
        // and a profile stored as its profile dialog stores a new one; the exchange file written with
        // the hit's index, its report counting the hit as exported.
        [Fact]
        public void HitIsExportedAsExchangeFile()
        {
            string value = "U-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ArchiveDocument(value);
            SearchReport report = Search(value);
            var grid = Get<Infragistics.Win.UltraWinGrid.UltraGrid>(report, "TrefferListe");
            grid.Selected.Rows.Add(grid.Rows[0]);
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Dralalio.UACommonDlg.XMLExport_Setting_Profile.Delete(value, con);
                Assert.Null(Dralalio.UACommonDlg.XMLExport_Setting_Profile.Create(value, new Dralalio.UACommonUD.ArcExportUDD2.ArcExportUDSettings(), con));
            }
            string dir = Path.Combine(_dir, "udd");
            Directory.CreateDirectory(dir);
            Fill = f => { if (f is Dralalio.Common.DlgExportUD) Get<TextBox>(f, "_txtDir").Text = dir; };
            Next = DialogResult.OK;

            Click("Unides Austauschdatei");

            Assert.Contains(_dialogs, d => d.StartsWith("DlgExportUD"));
            string udd = Directory.GetFiles(dir, "*.UDD3").Single();
            Console.WriteLine(udd + " " + new FileInfo(udd).Length);
            using (var zip = System.IO.Compression.ZipFile.OpenRead(udd))
            using (var xml = new StreamReader(zip.Entries.Single(e => e.Name == "Export.xml").Open()))
                Assert.Contains("<WERT>" + value + "</WERT>", xml.ReadToEnd());
            Assert.Contains(_dialogs, d => d.StartsWith("DlgExportReport") && d.Contains("Es wurden 1 von 1 Heftungen exportiert."));
            Assert.Empty(_errors);
        }
        // The viewer's "Dokumentprint" of the open hit, its print dialog confirmed with the default
        // printer: a CUPS printer whose device is a file (README); the page printed into that file.
        [Fact]
        public void HitIsPrintedToAFile()
        {
            string value = "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string uid = ArchiveDocument(value);
            Search(value);
            Open(uid);
            var lpstat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lpstat", "-v " + new System.Drawing.Printing.PrinterSettings().PrinterName) { RedirectStandardOutput = true, UseShellExecute = false });
            string file = lpstat.StandardOutput.ReadToEnd().Trim().Split(':').Last().Trim().TrimStart('/').Insert(0, "/");
            File.Delete(file);
            Next = DialogResult.OK;

            Click("Dokumentprint");

            for (int i = 0; i < 60 && !(File.Exists(file) && File.ReadAllText(file).Contains("%%EOF")); i++)
                Thread.Sleep(500);
            Assert.Contains(_dialogs, d => d.StartsWith("DialogForm: Print"));
            Assert.Contains("/Image", File.ReadAllText(file));
            Assert.Empty(_errors);
        }
        // The viewer's annotation toolbar: "Hervorheben" pressed, a frame drawn on the page with the
        // mouse, the ribbon's "Speichern": the page's annotation file holds the highlight.
        [Fact]
        public void PageIsAnnotatedAndSaved()
        {
            string value = "A-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string uid = ArchiveDocument(value);
            Search(value);
            var viewer = Open(uid);
            var bar = Get<ToolStrip>(viewer, "AnnoToolBar");
            var layers = viewer.AnnoManagement.Manager;
            Control view = Get<DocumentViewer.DocumentControl>(viewer, "documentControl1").Viewer;
            // a tool of the annotation toolbar drawn on the page from (20, top) to (170, top + 60)
            Action<string, int> draw = (tool, top) =>
            {
                ToolStripItem item = bar.Items.Cast<ToolStripItem>().Single(i => i.ToolTipText == tool);
                typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                int x = layers.DocumentPosX + (int)(20 * layers.Zoom), y = layers.DocumentPosY + (int)(top * layers.Zoom);
                int x2 = x + (int)(150 * layers.Zoom), y2 = y + (int)(60 * layers.Zoom);
                layers.Control_MouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                typeof(Dralalio.UAAnnotations.LayerManager).GetMethod("Control_MouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(layers, new object[] { view, new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0) });
                layers.Control_MouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
            };
            draw("Hervorheben", 20);
            draw("Text", 120);
            Assert.Equal(2, layers.Notes.Count);

            Click("Speichern");

            string ann = Path.Combine(viewer.StrAnnPath, Path.ChangeExtension(Path.GetFileName(viewer.CurrentFilename), ".ann"));
            Assert.Contains("AnnObjectHilite", File.ReadAllText(ann));
            Assert.Contains("AnnObjectText", File.ReadAllText(ann));
            Assert.Empty(_errors);
        }
    }
}
