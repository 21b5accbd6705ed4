using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using common_cs;
using UAManagement;
using Dralalio;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;
using Tests.Shared;
using Xunit;

namespace Instances.Tests
{
    // The invoice-processing instance (031 UDInstance) as an embedding program uses it, behind the
    // licence gate: built with the system context and the user context the sign-in would have
    // built, started as LoginAsExtUser starts it after its licence
    // step (registered, OnStart), its viewer in a window, then a new client chosen (SetMandant).
    // (The thumbnail tree and the data UI name other licence models than the instance's, so they
    // stay unregistered here and are left out.) The dialogs the jobs open are answered as a user
    // would (Answer).
    public class InstanceTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        protected readonly CSystemContext _sc;
        protected readonly CUserContext _uc;
        protected readonly UDInstance _ud;
        protected readonly Form _form;
        protected readonly string _dir = Path.Combine(Path.GetTempPath(), "inst-tests-" + Guid.NewGuid().ToString("N"));

        public InstanceTests()
        {
            Directory.CreateDirectory(_dir);
            _sc = BehindTheGate.SystemContext(true);
            // a licence model the archive (047 Archive) allows: the names of the instance's model
            // (LM_DocsOfWork) and of the archive's are not joined, so with the instance's own the
            // archiving ends at "Nicht erfolgreich registriert"
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Professional, grants: LicenseModel.TormelinPortal);
            _ud = new UDInstance(_sc, _uc);
            _form = new Form { Size = new Size(1200, 800) };
            _ud.UAAnnDocViewer = new UAAnnDocViewer { Dock = DockStyle.Fill };
            _form.Controls.Add(_ud.UAAnnDocViewer);
            Start(_ud);
            _form.Show();
            Application.DoEvents();
            // a client of its own (created by the switch, as the login's client sync does), so that
            // its standard stack starts empty
            Answer(() => { _ud.SetMandant(Mandant); return 0; }, Close);
        }

        protected readonly int Mandant = new Random().Next(10000, 99999999);
        protected static readonly DateTime Datum = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        // What Login does once the user context is built: the instance is registered and started.
        internal static void Start(UAInstance inst)
        {
            typeof(UAInstance).GetField("_bSuccessfullRegistered", Any).SetValue(inst, true);
            inst.GetType().GetMethod("OnStart", Any).Invoke(inst, null);
        }

        public void Dispose()
        {
            _form.Close();
            _form.Dispose();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        // An invoice page drawn here: a white TIFF with its number in black.
        protected string DrawPage(string name)
        {
            string path = Path.Combine(_dir, name + ".tif");
            using (var bmp = new Bitmap(800, 1100))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 40))
            {
                g.Clear(Color.White);
                g.DrawString("Rechnung " + name, font, Brushes.Black, 50, 100);
                bmp.Save(path, ImageFormat.Tiff);
            }
            return path;
        }

        // Answers the dialogs the call opens (modal forms of WinForms' file dialogs, message boxes,
        // the product's dialogs) with the given handler, while the call runs.
        protected static T Answer<T>(Func<T> call, Func<Form, bool> answer)
        {
            var timer = new Timer { Interval = 200 };
            var seen = new HashSet<Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    try
                    {
                        if (f.Modal && f.Visible && !seen.Contains(f) && answer(f))
                            seen.Add(f);
                    }
                    catch (Exception ex) { Console.WriteLine("answer: " + ex); seen.Add(f); }
                }
            };
            timer.Start();
            try { return call(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        // The file dialog (Mono's CommonDialog form) answered with the given files of its folder,
        // once it has read the folder (an answer before that blocks Mono's dialog).
        protected static bool ChooseFiles(Form f, params string[] files)
        {
            object owner = f.GetType().GetField("owner", Any)?.GetValue(f);
            if (!(owner is FileDialog))
                return false;
            var t = new Timer { Interval = 2500 };
            t.Tick += (s, e) =>
            {
                t.Stop();
                f.BeginInvoke((System.Action)(() =>
                {
                    var names = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(owner);
                    names.Text = string.Join(" ", files.Select(x => "\"" + Path.GetFileName(x) + "\""));
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(owner, new object[] { null, EventArgs.Empty });
                }));
            };
            t.Start();
            return true;
        }

        protected List<CCapUDDocument> Documents()
        {
            CStack stack = _ud.StapelManager.GetCurrentStack();
            return stack.ItemCollection.OfType<CFolder>().SelectMany(f => f.ItemCollection.OfType<CCapUDDocument>()).ToList();
        }

        protected object Scalar(string sql, params object[] values)
        {
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            using (var cmd = new OdbcCommand(sql, con))
            {
                con.Open();
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        // The stack of this client with the two documents of AddFiles.
        protected List<CCapUDDocument> AddTwoDocuments()
        {
            string a = DrawPage("A-1001"), b = DrawPage("B-1002");
            _uc.Data.Dir_FileAdd = _dir;
            _ud.StapelManager.GetCurrentStack().AutoOCR = true;
            Answer(() => _ud.AddFiles(), f => ChooseFiles(f, a, b) || Close(f));
            return Documents();
        }

        // The booking of a document as the entry mask saves it (its UDDocIndex: invoice number,
        // date, gross amount, creditor and expense account), then the stack's mandatory-field check
        // (PruefePflichtfelderCurrentStack) that sets the documents' signal lights.
        protected void Enter(CCapUDDocument doc, string belegNr, DateTime datum, double brutto)
        {
            var idx = new UDDocIndex(_sc);
            idx.LoadFromDB(_sc, doc.Guid);
            idx.DocUID = doc.Guid;
            // the fields of the DATEV mask under their tags, as its save writes them (SetIndexValues)
            idx.SetIndexField("Belegfeld 1", belegNr);
            idx.SetIndexField("Datum", datum.ToString("dd.MM.yyyy"));
            idx.SetIndexField("Umsatz", brutto.ToString("0.00", new System.Globalization.CultureInfo("de-DE")));
            idx.SetIndexField("Konto", "70001");
            idx.SetIndexField("Gegenkonto", "4930");
            idx.SetIndexField("BU", "9");
            idx.SetIndexField("Buchungstext", "Büromaterial");
            // and its booking row (SYS_BU_MAIN), which the exports and the duplicate check read
            var row = idx.Sys_bu_MainRow;
            row.BELEGFELD1 = belegNr;
            row.BELEGDATUM = datum;
            row.BRUTTO = brutto;
            row.KONTO = 70001;
            row.GKONTO = 4930;
            row.SL_BU = "9";
            row.BUTEXT = "Büromaterial";
            idx.SetIndexField("HEFTNAME", "Beleg");
            Assert.True(idx.SaveToDB(_sc));
            // the page text the mandatory-field check asks for (the tree's OCR)
            doc.CreateOCR();
        }

        // Both documents booked, with the mandatory-field check switched on (the system setting of
        // the mandatory-field settings) and run over the stack.
        protected List<CCapUDDocument> BookBoth()
        {
            List<CCapUDDocument> docs = AddTwoDocuments();
            // dated in the stack's booking period (the current month)
            Enter(docs[0], "RE-1001", Datum, 119.0);
            Enter(docs[1], "RE-1002", Datum, 238.0);
            _sc.Data.SaveFieldValidationMode(true);
            _ud.PruefePflichtfelderCurrentStack();
            return docs;
        }

        [Fact]
        public void Entry_BookingOfBothDocuments_MakesThemGreen()
        {
            List<CCapUDDocument> docs = BookBoth();
            Assert.Equal("RE-1001", Scalar("SELECT BELEGFELD1 FROM SYS_BU_MAIN WHERE HEFT_ID = ?", docs[0].Guid));
            Assert.All(docs, d => Assert.Equal(ThumbSLightState.GREEN, d.DocumentState.SignalLightState));
        }

        // The duplicate check (Check4Doublette) finds the archived document booked with the same
        // number, date and amount, and none for another amount.
        [Fact]
        public void DuplicateCheck_SameNumberDateAndAmount_FindsTheBookedDocument()
        {
            List<CCapUDDocument> docs = BookBoth();
            Answer(() => { _ud.Archive(); return 0; }, Close);
            DOUBLETTE[] found = _ud.Check4Doublette("RE-1001", Datum, 119.0);
            Assert.Contains(found, d => d.id == docs[0].ArchivID);
            Assert.Empty(_ud.Check4Doublette("RE-1001", Datum, 120.0));
        }

        // Archiving the stack (Archive: the archive store of libcommonVALLERA).
        [Fact]
        public void Archive_TheStack_ArchivesItsDocuments()
        {
            List<CCapUDDocument> docs = BookBoth();
            Answer(() => { _ud.Archive(); return 0; }, Close);
            Assert.All(docs, d => Assert.Equal(ArchivingState.ARCHIVED, d.DocumentState.ArchivingState));
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM SYS_SUCHTAB WHERE UID_THIS IN (?, ?)", docs[0].ArchivID, docs[1].ArchivID)));
        }

        // DATEV XML export of the booked stack (ExportDatevXML: the export folder asked in its
        // dialog): a zip with document.xml, an XML of each booking and the page images.
        [Fact]
        public void DatevXmlExport_TheBookedStack_WritesTheExportFiles()
        {
            BookBoth();
            string outDir = Path.Combine(_dir, "datev");
            Directory.CreateDirectory(outDir);
            Answer(() => { _ud.ExportDatevXML(); return 0; }, f => f is global::UACommonDlg.DlgExportAsDatevXml ? Fill(f, outDir) : Close(f));
            string zip = Directory.GetFiles(outDir, "*.zip").Single();
            using (var z = System.IO.Compression.ZipFile.OpenRead(zip))
            {
                string xml = string.Concat(z.Entries.Where(e => e.FullName.EndsWith(".xml")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
                Assert.Contains("RE-1001", xml);
                Assert.Contains("RE-1002", xml);
            }
        }

        // CSV export of the booked stack (ExportCSV): the client's Fibu settings (the connector's
        // SettingsProvider, saved as the Fibu settings dialog saves them) name the user's stored
        // bookings export profile; its dialog writes the file entered there.
        [Fact]
        public void CsvExport_TheBookedStack_WritesItsBookings()
        {
            List<CCapUDDocument> docs = BookBoth();
            var fibu = (Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ud.ExternFibu.SettingsProvider;
            fibu.ProfileExp.ProfileBW.Ask = false;
            fibu.ProfileExp.ProfileBW.StdProfileName = "Buchungen";
            fibu.SaveToDB();
            Assert.Contains("<StdProfileName>Buchungen</StdProfileName>", (string)Scalar("SELECT XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND SCHLUESSEL = ?", Mandant, fibu.CompoundName));
            var profile = new Dralalio.UACommonUD.CSVConnector.Exporter.CSVExpBWSettings(_sc.Data, _uc.Data, _ud.MandantenContext.Data, "Buchungen") { SeparateChar = ";" };
            foreach (string col in "BELEGFELD1 BRUTTO KONTO GKONTO".Split(' '))
                profile.ColumnSettings.Add(new Dralalio.UACommonUD.CSVConnector.ColumnSetting { SystemColumnName = col, CSVColumnName = col });
            Assert.True(profile.SaveAsProfile(_uc.Data.StrKuerzel, Mandant, 0));
            string csv = Path.Combine(_dir, "buchungen.csv");
            Answer(() => { _ud.ExportCSV(); return 0; }, f =>
            {
                if (!(f is Dralalio.UACommonUD.CSVConnector.CDlgCSVExport))
                    return Close(f);
                All<TextBox>(f).First().Text = csv;
                Button export = All<Button>(f).First(b => b.Text == "Exportieren");
                f.BeginInvoke((System.Action)export.PerformClick);
                return true;
            });
            Assert.Equal(new[] { "BELEGFELD1;BRUTTO;KONTO;GKONTO", "\"RE-1001\";\"119,00\";\"70001\";\"4930\"", "\"RE-1002\";\"238,00\";\"70001\";\"4930\"" }, File.ReadAllLines(csv));
            Assert.All(docs, d => Assert.True(d.ExportStatus.HasFlag(ExportingState.FIBU_EXPORTED)));
        }

        // Personal-account CSV import (ImportPerskontenCSV: the import dialog with a file of two
        // creditors, in the columns of the standard profile).
        [Fact]
        public void PersonalAccountCsvImport_TwoCreditors_AreStoredForTheClient()
        {
            string csv = Path.Combine(_dir, "konten.csv");
            File.WriteAllText(csv, "Kontenkreis\tKontoNr\tFirmenbez\tKurzbez\tOrt\r\n" +
                "2\t70001\tSchreibwaren Müller GmbH\tMüller\tKöln\r\n2\t70002\tBürobedarf Schmidt KG\tSchmidt\tBonn\r\n", System.Text.Encoding.Default);
            // the import profile as the account-import settings keep it: the file's columns assigned
            // to the account columns (ColumnSettings), stored for the user
            var ef = _ud.ExternFibu;
            var profile = Answer(() => (Dralalio.UACommonUD.CSVConnector.CSVImportSettings)Dralalio.UACommonUD.CSVConnector.CSVSettingsMan.GetProfile(_sc, _uc, _ud.MandantenContext,
                false, ef.SettingsProvider.ProfileImp.ProfilePK.StdProfileName, Dralalio.UACommonUD.CSVConnector.SettingsProfile.ProfileType.PK_IMPORT,
                typeof(Dralalio.UACommonUD.CSVConnector.CSVImportSettings)), ChooseProfile);
            profile.ColumnSettings.Clear();
            foreach (var col in new Dralalio.UACommonUD.CSVConnector.CSVImportPK(profile, ef.Konten.BuildPersonenkontenOldPkDataTable(), _ud.MandantenContext).GetSourceColDescription().Where(c => "Kontenkreis KontoNr Firmenbez Kurzbez Ort".Split(' ').Contains(c.ColCaption)))
                profile.ColumnSettings.Add(new Dralalio.UACommonUD.CSVConnector.ColumnSetting { SystemColumnName = col.ColName, SystemColumnCaption = col.ColCaption, CSVColumnName = col.ColCaption });
            Assert.True(profile.SaveAsProfile(_uc.Data.StrKuerzel, Mandant, 0));
            Answer(() => { _ud.ImportPerskontenCSV(); return 0; }, f =>
            {
                if (ChooseProfile(f))
                    return true;
                if (!(f is Dralalio.UACommonUD.CSVConnector.CDlgCSVImport))
                    return Close(f);
                All<TextBox>(f).First().Text = csv;
                Button import = All<Button>(f).First(b => b.Text == "Importieren");
                f.BeginInvoke((System.Action)(() => { import.PerformClick(); f.Close(); }));
                return true;
            });
            Assert.Equal("Schreibwaren Müller GmbH", Scalar("SELECT FIRMENBEZ FROM LIEFERANTEN WHERE MANDNR = ? AND NR = 70001", Mandant));
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM LIEFERANTEN WHERE MANDNR = ?", Mandant)));
        }

        // The profile choice (CSVSettingsMan): the preselected standard profile.
        static bool ChooseProfile(Form f)
        {
            if (!f.Text.StartsWith("Profil wählen"))
                return false;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        protected static IEnumerable<T> All<T>(Control c) where T : Control
        {
            return c.Controls.Cast<Control>().SelectMany(x => (x is T ? new[] { (T)x } : new T[0]).Concat(All<T>(x)));
        }

        // A dialog with one text box: the text entered, then OK.
        protected static bool Fill(Form f, string text)
        {
            All<TextBox>(f).First().Text = text;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        // Two documents from image files into the user's stack of new client (the thumbnail tree's
        // "Hinzuladen": AddFiles, the file dialog answered with two TIFF files).
        [Fact]
        public void AddFiles_TwoImageFiles_BecomeTwoDocumentsOfTheStack()
        {
            string a = DrawPage("A-1001"), b = DrawPage("B-1002");
            _uc.Data.Dir_FileAdd = _dir;
            FileOperationResult res = Answer(() => _ud.AddFiles(), f => ChooseFiles(f, a, b) || Close(f));
            Assert.Equal(FileOperationResult.Addingfiles, res);
            Assert.Equal(2, Documents().Count);
        }

        protected static string Texts(Control c)
        {
            return string.Join("|", c.Controls.Cast<Control>().Select(x => (x is Label || x is TextBox ? x.Text : "") + Texts(x)).Where(t => t != ""));
        }

        protected static bool Close(Form f)
        {
            Console.WriteLine("dialog: " + f.GetType().FullName + " '" + f.Text + "' " + Texts(f) + f.GetType().GetField("msgbox_text", Any)?.GetValue(f));
            f.DialogResult = DialogResult.No;
            return true;
        }

        // SEPA transfer (SEPATransfer) of a SEPA stack of the client (its row as Stapel.Create
        // writes it; nothing in the tree creates one) with two documents from image files and their
        // payment records (SYS_ZV): the folder asked in its dialog gets one pain.001 file paying both.
        [Fact]
        public void SepaTransfer_PaymentRecordsOfTheStack_WritesTheTransferFile()
        {
            string stack = Guid.NewGuid().ToString("N").ToUpper();
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
                Assert.Null(UAManagement.Capture.Stapel.Create(stack, _uc.Data.StrKuerzel, "SEPA", "", (int)UniarchModul.UD, 0, Mandant,
                    UAManagement.Capture.Stapel.StackTypes.SEPA, Datum.Month.ToString() + Datum.Year, 0, 0, "", "", 0, con).Error);
            _ud.StapelManager.ReloadStack(stack);
            _ud.StapelManager.ActiveStackUid = stack;
            List<CCapUDDocument> docs = AddTwoDocuments();
            for (int i = 0; i < 2; i++)
                Scalar("INSERT INTO SYS_ZV (ID, MANDNR, HEFT_ID, ZAHLBAR_AM, ZAHLER_IBAN, ZAHLER_BIC, BELEGNR1, ZAHLUNGSBETRAG, TEXT, ZAHLER_KONTOINHABER, EMPFAENGER_NAME, EMPFAENGER_BIC, EMPFAENGER_IBAN) " +
                    "VALUES (?, ?, ?, ?, 'DE02120300000000202051', 'GENODEF1XYZ', ?, ?, 'Rechnung', 'Muster GmbH', 'Lieferant', 'COBADEFFXXX', 'DE89370400440532013000')",
                    Guid.NewGuid().ToString("N"), Mandant, docs[i].Guid, DateTime.Today.AddDays(5), "RE-100" + i, 100m + i);
            string outDir = Path.Combine(_dir, "sepa");
            Directory.CreateDirectory(outDir);
            bool res = Answer(() => _ud.SEPATransfer(), f =>
            {
                var fbd = f.GetType().GetField("owner", Any)?.GetValue(f) as FolderBrowserDialog;
                if (fbd == null)
                    return Close(f);
                fbd.SelectedPath = outDir;
                f.DialogResult = DialogResult.OK;
                return true;
            });
            Assert.True(res);
            string xml = File.ReadAllText(Directory.GetFiles(outDir, "SEPA_*.xml").Single());
            Assert.Contains("<NbOfTxs>2</NbOfTxs>", xml);
            Assert.Contains("<CtrlSum>201.00</CtrlSum>", xml);
            Assert.All(docs, d => Assert.Equal(SEPA_State.EXPORTED, d.SepaStatus));
        }

        // The check whether a document id is an archive id (IsArchivID, as the viewer's document
        // selection asks it), for an id the search table holds: each call gives its connection back.
        [Fact]
        public void IsArchivID_AnArchivedId_LeavesNoConnectionOpen()
        {
            string uid = Guid.NewGuid().ToString("N");
            Scalar("INSERT INTO SYS_SUCHTAB (UID_THIS) VALUES (?)", uid);
            try
            {
                const string connections = "SELECT COUNT(*) FROM information_schema.PROCESSLIST";
                long before = Convert.ToInt64(Scalar(connections));
                for (int i = 0; i < 5; i++)
                    Assert.True((bool)typeof(UDInstance).GetMethod("IsArchivID", Any).Invoke(_ud, new object[] { uid }));
                Assert.Equal(before, Convert.ToInt64(Scalar(connections)));
            }
            finally
            {
                Scalar("DELETE FROM SYS_SUCHTAB WHERE UID_THIS = ?", uid);
            }
        }

        // Job start (JobStarten) of a document of the stack through the thumbnail tree (037, its
        // model granted by the licence) up to the job server's answer (JobServerFixture): the
        // per-client job-server licence check (CanMandantSendJobs) refuses.
        [Fact]
        public void JobStart_ADocumentOfTheStack_JobServerRefusesWithoutClientLicence()
        {
            using (new Services.Tests.JobServerFixture())
            {
                var tree = new UADocManagerCtrl.UADocManager { Dock = DockStyle.Left };
                _form.Controls.Add(tree);
                Answer(() => _ud.UADocManager = tree, Close);
                List<CCapUDDocument> docs = AddTwoDocuments();
                _ud.StapelManager.ActiveDocumentUid = docs[0].Guid;
                // the tree lets the job through when the server gives no answer: wait for its first one
                var srv = UAWCF.GetServerInfo(_sc.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFJobServer, _sc.Data.DBContext.DbType);
                for (int i = 0; i < 20 && new UAWCF(srv).CanMandantSendJobs(0, 0)?.Error != null; i++)
                    System.Threading.Thread.Sleep(500);
                string seen = "";
                Answer(() => { _ud.JobStarten(); return 0; }, f => { seen += f.Text + ": " + f.GetType().GetField("msgbox_text", Any)?.GetValue(f); return Close(f); });
                Assert.Equal("Job starten: Für diesen Mandanten ist keine JobServer Lizenz zugeordnet.", seen);
            }
        }
    }
}
