// Added for the build: the DATEV Rechnungswesen pro booking export (ExportBewegungsdatenDatevPro in
// 031, the thumbnail export in 037, the system job ExportBuchungenDatevPro), not in the snapshot.
// It collects the booking rows of the exported documents the way the CSV booking export does
// (CExportBWTab: only green documents not yet FIBU-exported, one row per split line) and writes
// them on Close as one DATEV Buchungsstapel file (CDatevPro.WriteBW) into the target directory;
// after a written file the documents are marked FIBU-exported and locked. Advisor, DATEV mandant,
// business year, period and batch name come from the job parameters or, with the short
// constructor, from the user's DATEV advisor, the mandant's DATEV number (else its own number)
// and the booking dates.
using System;
using System.Linq;
using System.Text;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CSVConnector.Exporter;

namespace Dralalio.UACommonUD.FileConnectors.Datev
{
    public partial class CExportDatevProBW : CExport
    {
        private readonly CSystemContext _SystemContext;
        private readonly CUserContext _UserContext;
        private readonly CMandantContext _MandantContext;
        private readonly string _sTargetDir;
        private readonly int _nBerater;
        private readonly int _nMandantDatev;
        private readonly int _nJahr;
        private readonly DateTime _dtVon;
        private readonly DateTime _dtBis;
        private readonly string _sStapelName;
        private readonly StringBuilder _sbMessages = new StringBuilder();
        private CExportBWTab _Tab;
        private dSBewegungsDaten.SYS_BU_MAINDataTable _BWTable;

        public CExportDatevProBW(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext, string sTargetDir)
            : this(systemContext, userContext, mandantContext, sTargetDir, userContext.Data.DTV_Berater,
                   mandantContext.Data.DATEV_INTERN_MANDNR > 0 ? mandantContext.Data.DATEV_INTERN_MANDNR : mandantContext.Data.MandantNr,
                   0, DateTime.MinValue, DateTime.MinValue, null)
        {
        }

        public CExportDatevProBW(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext, string sTargetDir,
            int nBerater, int nMandantDatev, int nWirtschaftsjahr, DateTime dtBuchungenVon, DateTime dtBuchungenBis, string sStapelName)
        {
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantContext = mandantContext;
            _sTargetDir = sTargetDir;
            _nBerater = nBerater;
            _nMandantDatev = nMandantDatev;
            _nJahr = nWirtschaftsjahr;
            _dtVon = dtBuchungenVon;
            _dtBis = dtBuchungenBis;
            _sStapelName = string.IsNullOrEmpty(sStapelName) ? "Buchungsstapel" : sStapelName;
        }

        /// <summary>Documents left out and write errors of this export, one per line; empty when all went through.</summary>
        public string GetLastErrorMsg()
        {
            string s = _sbMessages.ToString();
            if (!string.IsNullOrEmpty(_sLastErrorMessage) && s.IndexOf(_sLastErrorMessage, StringComparison.Ordinal) < 0)
                s += _sLastErrorMessage;
            return s.TrimEnd();
        }

        protected override bool Open()
        {
            if (string.IsNullOrEmpty(_sTargetDir))
            {
                _sbMessages.AppendLine("Es ist kein Exportverzeichnis eingestellt.");
                return false;
            }
            _Tab = new CExportBWTab(_MandantContext);
            _BWTable = _Tab.BeginExport(_SystemContext, false);
            bIsClosed = false;
            return true;
        }

        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            if (!bIsOpen)
                bIsOpen = Open();
            if (!bIsOpen)
                return false;

            int nRowsBefore = _BWTable.Rows.Count;
            if (!_Tab.ExpDocument(Heftung))
            {
                _sbMessages.AppendLine(string.Format("{0}: konnte nicht exportiert werden.", Heftung.Name));
                return false;
            }
            if (_BWTable.Rows.Count > nRowsBefore)
                nExportedDocCounter++;
            else
                _sbMessages.AppendLine(string.Format("{0}: nicht exportiert (bereits exportiert oder nicht freigegeben).", Heftung.Name));
            return true;
        }

        protected override bool Close()
        {
            bIsOpen = false;
            if (_Tab == null || _BWTable == null || _BWTable.Rows.Count == 0)
                return true;
            try
            {
                var dates = _BWTable.Rows.Cast<dSBewegungsDaten.SYS_BU_MAINRow>()
                    .Where(r => !r.IsBELEGDATUMNull()).Select(r => r.BELEGDATUM).ToList();
                DateTime dtVon = _dtVon != DateTime.MinValue ? _dtVon : (dates.Count > 0 ? dates.Min() : DateTime.Today);
                DateTime dtBis = _dtBis != DateTime.MinValue ? _dtBis : (dates.Count > 0 ? dates.Max() : DateTime.Today);
                int nJahr = _nJahr > 0 ? _nJahr : dtVon.Year;

                CDatevPro dat = new CDatevPro(_MandantContext.Data, Guid.NewGuid().ToString("N").ToUpper());
                dat.TblBW = _BWTable;
                string sFile = dat.WriteBW(_sTargetDir, _nBerater.ToString(), _nMandantDatev, nJahr, _MandantContext.Data.SKTOLEN,
                    _UserContext.Data.StrKuerzel, _sStapelName, dtVon, dtBis, _MandantContext.Data.DTVBD_EXP_PRO_FESTSCHREIBUNG);
                if (sFile == null)
                    return false;
                _Tab.EndExport();
                return true;
            }
            catch (Exception ex)
            {
                nExportedDocCounter = 0;
                _sLastErrorMessage = "Der Buchungsstapel konnte nicht geschrieben werden: " + ex.Message;
                return false;
            }
            finally
            {
                _Tab = null;
                _BWTable = null;
            }
        }
    }
}
