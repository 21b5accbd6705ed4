// Missing own code: the common part of the ADDON and ADATA connectors (CAddConnect,
// CAdataConnect), written from their callers (SystemJobExecuteActions.CreateExternFibu,
// IExternalFibuHelper, the entry masks of 046, Dlg_SYS_BU_VorschlagEdit) and the connectors beside
// them (CWACConnect, CDatevConnect, CCustomConnect). The tree holds no exchange format of these Fibus
// for master data, so the accounts are the ones in the product's own tables (CKonten, as every
// connector reads them) and every import or export of accounts, cost centres and mandants answers
// "not supported" the way the other connectors do for what they lack. Booking export (ExportBW) does
// nothing here; a connector whose Fibu has an export overrides it.
using System.Collections.Generic;
using Dralalio.Context;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.Konten;
using UAManagement;

namespace Dralalio.UACommonUD.ExternalFibu
{
    public abstract class CLocalKontenConnect : IExternFibu
    {
        protected readonly CSystemContext _SystemContext;
        protected readonly CUserContext _UserContext;
        protected readonly CMandantContext _MandantenContext;
        private string _strBuPeriode = string.Empty;

        protected CLocalKontenConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext)
        {
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantenContext = mandantenContext;
            Konten = new CKonten(systemContext, mandantenContext);
            ValidatorManager = new CFibuValidatorManager(this);
            // No settings of its own beyond the common ones, as with the WAC and custom connectors.
            SettingsProvider = new CDorrinexSettingsViewBuilder(systemContext.Data, userContext.Data);
        }

        public CKonten Konten { get; set; }

        public CFibuValidatorManager ValidatorManager { get; set; }

        public CFibuSettingsViewBuilder SettingsProvider { get; set; }

        /// <summary>No account can be written into the Fibu, so none is exported automatically; assignments are ignored.</summary>
        public bool AutoExport
        {
            get { return false; }
            set { }
        }

        /// <summary>Only stores the period; nMandNr is not used.</summary>
        public bool SetBuPeriode(int nMandNr, string strBuPeriode)
        {
            _strBuPeriode = strBuPeriode;
            return true;
        }

        public string BUPeriode
        {
            get { return _strBuPeriode; }
        }

        // Account, cost-centre and mandant exchange: no format of the Fibu exists for it.
        public bool CanExportSinglePK { get { return false; } }
        public bool CanExportSingleSK { get { return false; } }
        public bool CanExportAllSK { get { return false; } }
        public bool CanExportAllPK { get { return false; } }
        public bool CanExportKostenstellen { get { return false; } }
        public bool CanImportKostenstellen { get { return false; } }
        public bool SupportStammImportV3 { get { return false; } }
        public bool SupportStammExportV3 { get { return false; } }

        public bool ExportSingle(CSachkonto sk) { return false; }
        public bool ExportSingle(CPersonenkonto pk) { return false; }
        public bool ExportSingle(UDKostenStelleInfo kostenstelle) { return false; }
        public bool ImportPK(string strBuPeriode, CAbgleich.KontoTyp kontotyp) { return false; }
        public bool ImportSK(string strBUPeriode) { return false; }
        public bool ImportKostenstellen() { return false; }
        /// <summary>-1: no mandant was imported.</summary>
        public int ImportMandant() { return -1; }

        /// <summary>No rule of the Fibu on the tax key is known: every value is accepted, as with WAC and custom connectors.</summary>
        public int ValidateBUField(int bu) { return 1; }

        /// <summary>No checks of the Fibu beyond the index field validators.</summary>
        public bool ValidateAllFields(Dictionary<string, string> PruefData) { return true; }

        public bool Close() { return true; }

        public void OnMandantChanged() { }

        public virtual void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
        public virtual void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
        public virtual void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir) { }
    }
}
