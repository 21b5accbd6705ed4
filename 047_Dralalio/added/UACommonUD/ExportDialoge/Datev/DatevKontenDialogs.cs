// Added for the build: the DATEV account dialogs that UDInstance.DialogsPrintAndDatev opens (CDlgExpDatevPK,
// CDlgExpDatevSK, CDlgExpDatevProSK, CDlgImpDatevProSK), not in the snapshot. They are shells
// around the existing property pages CExpDatevPK / CExpDatevSK / CExpDatevProSK / CImpDatevProSK,
// in the manner of CDlgExpDatevProPK and CDlgImpDatevSK: settings on the left, a preview grid on the
// right, "Vorschau" builds the preview, "OK" writes it. The common part is CDlgDatevKontenBase; each
// dialog only fills its page and says how the preview is built and written.
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using common_cs;
using common_cs.AppSettings;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.DB.DsKontenTableAdapters;
using Dralalio.UACommon;
using Dralalio.UACommonUD.ImportDialoge.Datev;

namespace Dralalio.UACommonUD.ExportDialoge.Datev
{
    /// <summary>Common frame of the DATEV account export/import dialogs.</summary>
    public abstract class CDlgDatevKontenBase : Form
    {
        protected readonly IExternFibu _ExternFibu;
        protected readonly CMandantContext _MandantenContext;
        protected readonly CUserContext _UserContext;
        protected readonly CSystemContext _SystemContext;

        protected readonly AppSettingsCtrl _appSettingsCtrl = new AppSettingsCtrl { Dock = DockStyle.Fill };
        protected readonly DataGridView _gridPreview = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };
        private readonly Button _btnApply = new Button { Text = "Vorschau", Width = 80 };
        private readonly Button _btnAccept = new Button { Text = "OK", Width = 80 };
        private readonly Button _btnCancel = new Button { Text = "Abbrechen", Width = 80, DialogResult = DialogResult.Cancel };

        /// <summary>The rows shown in the preview, null until "Vorschau" ran.</summary>
        protected DataTable _tPreview;

        protected CDlgDatevKontenBase(IExternFibu externFibu, CMandantContext mandantContext, CUserContext userContext,
                                      CSystemContext systemContext, CPropertiesViewBuilder page, string sTitle)
        {
            if (externFibu == null) throw new NullReferenceException("An " + GetType().Name + " wird null im Parameter übergeben");
            _ExternFibu = externFibu;
            _MandantenContext = mandantContext;
            _UserContext = userContext;
            _SystemContext = systemContext;

            Text = sTitle;
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            StartPosition = FormStartPosition.CenterScreen;
            MinimumSize = new Size(676, 548);
            Size = MinimumSize;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 270 };
            split.Panel1.Controls.Add(_appSettingsCtrl);
            split.Panel2.Controls.Add(_gridPreview);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { _btnCancel, _btnAccept, _btnApply });
            Controls.Add(split);
            Controls.Add(buttons);
            CancelButton = _btnCancel;

            _appSettingsCtrl.PropertyViewBuilder = page;
            _appSettingsCtrl.PropertyViewBuilder.BeforePropertyChanged += (s, e) => ShowPreview(null);

            Load += (s, e) =>
            {
                if (DesignMode)
                    return;
                FillPage();
                _appSettingsCtrl.LoadPropertyViewBuilder();
                _appSettingsCtrl.Refresh();
            };
            _btnApply.Click += (s, e) => { ApplyPage(); BuildPreview(); };
            _btnAccept.Click += (s, e) => Accept();
        }

        /// <summary>Fills the page from the Mandant, user and system settings when the dialog opens.</summary>
        protected abstract void FillPage();

        /// <summary>Reads the rows to show; null (after a message) when no preview is possible.</summary>
        protected abstract DataTable ReadPreview();

        /// <summary>Writes the preview rows; false when nothing was written.</summary>
        protected abstract bool Write(DataTable preview);

        /// <summary>Message shown after a successful write.</summary>
        protected virtual string DoneMessage { get { return "Der Exportvorgang ist abgeschlossen."; } }

        protected void ApplyPage()
        {
            if (_appSettingsCtrl.MainSettingView != null)
                _appSettingsCtrl.MainSettingView.ApplyChanges();
        }

        private void BuildPreview()
        {
            ShowPreview(ReadPreview());
        }

        private void ShowPreview(DataTable preview)
        {
            _tPreview = preview;
            _gridPreview.DataSource = preview;
        }

        private void Accept()
        {
            ApplyPage();
            if (_tPreview == null || _tPreview.Rows.Count == 0)
            {
                MessageBox.Show(this, "Es liegen keine Daten vor. Bitte zuerst die Vorschau erstellen.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Write(_tPreview))
                return;
            MessageBox.Show(this, DoneMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Export folder: the Mandant's DATEV folder, else the user's, else "Documents\DATEV\Export"
        /// (created when missing; empty when it cannot be created).
        /// </summary>
        protected string DefaultExportDir()
        {
            string sMand = _MandantenContext.Data.DTV_TARGETDIR;
            string sUser = _UserContext.Data.DTV_TARGETDIR;
            if (!string.IsNullOrEmpty(sMand) && Directory.Exists(sMand))
                return sMand;
            if (!string.IsNullOrEmpty(sUser) && Directory.Exists(sUser))
                return sUser;
            string sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DATEV", "Export");
            try { Directory.CreateDirectory(sDir); }
            catch (Exception) { return ""; }
            return sDir;
        }

        /// <summary>The user's advisor number; 1001 (the lowest allowed) when none is stored.</summary>
        protected int DefaultBerater()
        {
            return _UserContext.Data.DTV_Berater == 0 ? 1001 : _UserContext.Data.DTV_Berater;
        }

        /// <summary>The year of the business year of the booking period (four digits).</summary>
        protected static int PeriodYear(string sBuPeriode)
        {
            return CHelpers.GetFormatedWJ(sBuPeriode).Year;
        }

        /// <summary>True when the advisor number lies in 1001..9999999, else false after a message.</summary>
        protected bool CheckBerater(int nBerater)
        {
            if (nBerater >= 1001 && nBerater <= 9999999)
                return true;
            MessageBox.Show(this, "Exportvoraussetzung nicht erfüllt!\n\nDie Beraternummer darf nur zwischen 1001 und 9999999 sein!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>Stores the export folder and advisor number after a successful export.</summary>
        protected void RememberExport(string sExportDir, int nBerater)
        {
            _MandantenContext.Data.DTV_TARGETDIR = sExportDir;
            _UserContext.Data.DTV_Berater = nBerater;
        }

        protected DataTable Personenkonten()
        {
            DsLieferanten.LIEFERANTENDataTable t = new DsLieferanten.LIEFERANTENDataTable();
            DsLieferanten.LIEFERANTENDataTable src = _ExternFibu.Konten.BuildPersonenkontenDataTable();
            if (src != null)
                t.Merge(src);
            return t;
        }

        protected DataTable Sachkonten()
        {
            DsKonten.KONTENDataTable t = new DsKonten.KONTENDataTable();
            DsKonten.KONTENDataTable src = _ExternFibu.Konten.BuildSachkontenDataTable();
            if (src != null)
                t.Merge(src);
            return t;
        }
    }

    /// <summary>Export of the personal accounts in the DATEV (KNE) format.</summary>
    public class CDlgExpDatevPK : CDlgDatevKontenBase
    {
        private readonly CExpDatevPK _page;
        private readonly string _sBuPeriode;

        public CDlgExpDatevPK(IExternFibu ExternFibu, string sBuPeriode, CMandantContext mandantContext, CUserContext userContext, CSystemContext systemContext)
            : this(ExternFibu, sBuPeriode, mandantContext, userContext, systemContext, new CExpDatevPK(mandantContext, systemContext)) { }

        private CDlgExpDatevPK(IExternFibu fibu, string sBuPeriode, CMandantContext m, CUserContext u, CSystemContext s, CExpDatevPK page)
            : base(fibu, m, u, s, page, "DATEV-Export Personenkonten")
        {
            _page = page;
            _sBuPeriode = sBuPeriode;
        }

        protected override void FillPage()
        {
            _page.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            _page.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            MandKontenKreise kk = MandKontenKreise.GetKontenKreise(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _SystemContext.Data.Fibu,
                                                                   _MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            if (kk != null)
            {
                _page.KontenkreiseCurrent.Debitor.Von = kk.DebiVon;
                _page.KontenkreiseCurrent.Debitor.Bis = kk.DebiBis;
                _page.KontenkreiseCurrent.Kreditor.Von = kk.KrediVon;
                _page.KontenkreiseCurrent.Kreditor.Bis = kk.KrediBis;
            }
            _page.DatevExportDir = DefaultExportDir();
            _page.Berater = DefaultBerater();
            _page.BenKurz = _UserContext.Data.StrKuerzel;
            _page.Year2DigitMax = PeriodYear(_sBuPeriode) % 100;
            _page.SachKontoLenDatev = _page.SachKontoLenCurrent;
            _page.MandantNrDatev = _MandantenContext.Data.MandantNr;
        }

        protected override DataTable ReadPreview() { return Personenkonten(); }

        protected override bool Write(DataTable preview)
        {
            if (!CheckBerater(_page.Berater) || !_page.WriteExp((DsLieferanten.LIEFERANTENDataTable)preview))
                return false;
            RememberExport(_page.DatevExportDir, _page.Berater);
            return true;
        }
    }

    /// <summary>Export of the ledger accounts in the DATEV (KNE) format.</summary>
    public class CDlgExpDatevSK : CDlgDatevKontenBase
    {
        private readonly CExpDatevSK _page;
        private readonly string _sBuPeriode;

        public CDlgExpDatevSK(IExternFibu ExternFibu, string sBuPeriode, CMandantContext mandantContext, CUserContext userContext, CSystemContext systemContext)
            : this(ExternFibu, sBuPeriode, mandantContext, userContext, systemContext, new CExpDatevSK(systemContext, mandantContext)) { }

        private CDlgExpDatevSK(IExternFibu fibu, string sBuPeriode, CMandantContext m, CUserContext u, CSystemContext s, CExpDatevSK page)
            : base(fibu, m, u, s, page, "DATEV-Export Sachkonten")
        {
            _page = page;
            _sBuPeriode = sBuPeriode;
        }

        protected override void FillPage()
        {
            _page.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            _page.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            _page.DatevExportDir = DefaultExportDir();
            _page.Berater = DefaultBerater();
            _page.BenKurz = _UserContext.Data.StrKuerzel;
            _page.Year2DigitMax = PeriodYear(_sBuPeriode) % 100;
            _page.SachKontoLenDatev = _page.SachKontoLenCurrent;
            _page.MandantNrDatev = _MandantenContext.Data.MandantNr;
        }

        protected override DataTable ReadPreview() { return Sachkonten(); }

        protected override bool Write(DataTable preview)
        {
            if (!CheckBerater(_page.Berater) || !_page.WriteExp((DsKonten.KONTENDataTable)preview))
                return false;
            RememberExport(_page.DatevExportDir, _page.Berater);
            return true;
        }
    }

    /// <summary>Export of the ledger accounts for DATEV Rechnungswesen pro (DATEV format file).</summary>
    public class CDlgExpDatevProSK : CDlgDatevKontenBase
    {
        private readonly CExpDatevProSK _page;
        private readonly string _sBuPeriode;

        public CDlgExpDatevProSK(IExternFibu ExternFibu, string sBuPeriode, CMandantContext mandantContext, CUserContext userContext, CSystemContext systemContext)
            : this(ExternFibu, sBuPeriode, mandantContext, userContext, systemContext, new CExpDatevProSK(systemContext, mandantContext)) { }

        private CDlgExpDatevProSK(IExternFibu fibu, string sBuPeriode, CMandantContext m, CUserContext u, CSystemContext s, CExpDatevProSK page)
            : base(fibu, m, u, s, page, "DATEV pro-Export Sachkonten")
        {
            _page = page;
            _sBuPeriode = sBuPeriode;
        }

        protected override void FillPage()
        {
            _page.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            _page.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            _page.DatevExportDir = DefaultExportDir();
            _page.Berater = DefaultBerater();
            _page.BenKurz = _UserContext.Data.StrKuerzel;
            _page.Year2DigitMax = PeriodYear(_sBuPeriode);
            _page.SachKontoLenDatev = _page.SachKontoLenCurrent;
            _page.MandantNrDatev = _MandantenContext.Data.MandantNr;
        }

        protected override DataTable ReadPreview() { return Sachkonten(); }

        protected override bool Write(DataTable preview)
        {
            if (!CheckBerater(_page.Berater) || !_page.WriteExp((DsKonten.KONTENDataTable)preview))
                return false;
            RememberExport(_page.DatevExportDir, _page.Berater);
            return true;
        }
    }
}

namespace Dralalio.UACommonUD.ImportDialoge.Datev
{
    /// <summary>
    /// Import of the ledger accounts from a DATEV Rechnungswesen pro file: the page names the file,
    /// "Vorschau" reads it and assigns the rows to the current Mandant, "OK" merges them into the
    /// chart of accounts (KONTEN).
    /// </summary>
    public class CDlgImpDatevProSK : ExportDialoge.Datev.CDlgDatevKontenBase
    {
        private readonly CImpDatevProSK _page;

        public CDlgImpDatevProSK(IExternFibu ExternFibu, CUserContext userContext, CMandantContext mandantenContext, CSystemContext systemContext)
            : this(ExternFibu, userContext, mandantenContext, systemContext, new CImpDatevProSK(mandantenContext.Data)) { }

        private CDlgImpDatevProSK(IExternFibu fibu, CUserContext u, CMandantContext m, CSystemContext s, CImpDatevProSK page)
            : base(fibu, m, u, s, page, "DATEV pro-Import Sachkonten")
        {
            _page = page;
        }

        protected override string DoneMessage { get { return "Der Importvorgang ist abgeschlossen."; } }

        protected override void FillPage()
        {
            _page.MandantNrCurrent = _MandantenContext.Data.MandantNr;
            _page.SachKontoLenCurrent = _MandantenContext.Data.SKTOLEN;
            _page.DatevFileName = _MandantenContext.Data.DTV_IMPORTFILE_SK;
        }

        protected override DataTable ReadPreview()
        {
            DsKonten.KONTENDataTable source = _page.Load(_page.DatevFileName);
            if (source == null || source.Rows.Count == 0)
            {
                MessageBox.Show(this, "Die Vorschau ist nicht möglich!\n\nEs liegen keine Importdaten vor.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            if (_page.SachKontoLen != _page.SachKontoLenCurrent)
            {
                MessageBox.Show(this, "Die Vorschau ist nicht möglich!\n\nDie Sachkontonummerlänge stimmt nicht überein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            DsKonten.KONTENDataTable dest = new DsKonten.KONTENDataTable();
            foreach (DsKonten.KONTENRow r in source)
            {
                DsKonten.KONTENRow d = dest.NewKONTENRow();
                d.ItemArray = r.ItemArray.Clone() as object[];
                d.FIBU = (int)_SystemContext.Data.Fibu;
                d.KANZLEI = _MandantenContext.Data.Kanzlei;
                d.BETRIEBNR = _MandantenContext.Data.GlbBetriebNr;
                d.MANDNR = _MandantenContext.Data.MandantNr;
                dest.AddKONTENRow(d);
            }
            return dest;
        }

        protected override bool Write(DataTable preview)
        {
            if (_page.MandantNr != _MandantenContext.Data.MandantNr
                && MessageBox.Show(this, "Die Mandantennummern stimmen nicht überein.\nWollen Sie die Daten trotzdem importieren?", Text,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            DsKonten.KONTENDataTable accounts = _ExternFibu.Konten.BuildSachkontenDataTable();
            if (accounts != null)
            {
                accounts.Merge(preview);
                KONTENTableAdapter adapter = new KONTENTableAdapter();
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    adapter.Connection = conn;
                    adapter.Update(accounts);
                }
                if (File.Exists(_page.DatevFileName))
                    _MandantenContext.Data.DTV_IMPORTFILE_SK = _page.DatevFileName;
            }
            return true;
        }
    }
}
