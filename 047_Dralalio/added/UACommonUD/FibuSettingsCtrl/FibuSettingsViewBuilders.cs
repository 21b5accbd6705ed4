// Added for the build: the settings of the bookkeeping connectors (namespace
// Dralalio.UACommonUD.FibuSettingsCtrl) whose declarations are not in the snapshot. Each connector
// holds one of them as IExternFibu.SettingsProvider; they are edited in the settings dialog
// (DlgAppSettings, a property view) and stored per mandant through CPropertiesViewBuilder.
// Members are the ones the callers use; values that the contexts hold are read from and written to
// them, so the dialog and the connectors see the same settings.
using System.ComponentModel;
using System.Xml.Serialization;
using common_cs.AppSettings;
using Dralalio.Context;

namespace Dralalio.UACommonUD.FibuSettingsCtrl
{
    /// <summary>Which stored CSV profile an import or export uses, or whether the user is asked.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CProfileSelection
    {
        [DisplayName("Profil abfragen"), Description("Vor dem Import/Export wird das Profil abgefragt.")]
        public bool Ask { get; set; } = true;

        [DisplayName("Standardprofil"), Description("Name des Profils, das ohne Abfrage verwendet wird.")]
        public string StdProfileName { get; set; } = "";

        public override string ToString()
        {
            return Ask ? "abfragen" : StdProfileName;
        }
    }

    /// <summary>How account numbers with characters other than digits are converted on import.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CFieldConvertSettings
    {
        [DisplayName("Kontonummern"), Description("Behandlung von Kontonummern mit Sonderzeichen.")]
        public INT_CONVERT_OPTIONS_IMP_NR KontoNrConvertMode_EN { get; set; } = INT_CONVERT_OPTIONS_IMP_NR.ASK_USER;

        [DisplayName("Andere Zahlenfelder"), Description("Behandlung anderer Zahlenfelder mit ungültigem Inhalt.")]
        public INT_CONVERT_OPTIONS_IMP_OTHERS OthersConvertMode_EN { get; set; } = INT_CONVERT_OPTIONS_IMP_OTHERS.ASK_USER;

        public override string ToString()
        {
            return "";
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CImportProfiles
    {
        [DisplayName("Sachkonten")]
        public CProfileSelection ProfileSk { get; set; } = new CProfileSelection();

        [DisplayName("Personenkonten")]
        public CProfileSelection ProfilePK { get; set; } = new CProfileSelection();

        [DisplayName("Feldkonvertierung")]
        public CFieldConvertSettings FieldConvertSettings { get; set; } = new CFieldConvertSettings();

        public override string ToString()
        {
            return "";
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CExportProfiles
    {
        [DisplayName("Buchungen")]
        public CProfileSelection ProfileBW { get; set; } = new CProfileSelection();

        [DisplayName("Personenkonten")]
        public CProfileSelection ProfilePK { get; set; } = new CProfileSelection();

        [DisplayName("Sachkonten")]
        public CProfileSelection ProfileSk { get; set; } = new CProfileSelection();

        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// Settings every bookkeeping connector has: which master data are imported automatically and
    /// the CSV import profiles. Stored per mandant under the name of the concrete class.
    /// </summary>
    public class CFibuSettingsViewBuilder : CPropertiesViewBuilder
    {
        public CFibuSettingsViewBuilder()
        {
        }

        public CFibuSettingsViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext)
            : base(systemContext, userContext, mandantenContext, mandantenContext != null ? StorageType.MAND_BASED : StorageType.USER_BASED, null)
        {
            CompoundName = GetType().Name;
        }

        [Category("Automatischer Kontenimport"), DisplayName("Sachkonten"), Description("Sachkonten werden automatisch importiert.")]
        public bool Sachkonten { get; set; }

        [Category("Automatischer Kontenimport"), DisplayName("Debitoren"), Description("Debitoren werden automatisch importiert.")]
        public bool Debitoren { get; set; }

        [Category("Automatischer Kontenimport"), DisplayName("Kreditoren"), Description("Kreditoren werden automatisch importiert.")]
        public bool Kreditoren { get; set; }

        /// <summary>The dialog shows only the account import settings.</summary>
        [Browsable(false), XmlIgnore]
        public bool OnlyKontenimportSettingsVisible { get; set; }

        [Category("CSV-Import"), DisplayName("Importprofile"), Description("Profile für den Import von Konten aus CSV-Dateien.")]
        public CImportProfiles ProfileImp { get; set; } = new CImportProfiles();
    }

    /// <summary>
    /// Besides the import profiles the CSV export profiles: the settings every connector's
    /// SettingsProvider is read as (UDInstance's Fibu settings dialog and CSV exports cast to it).
    /// </summary>
    public class CSVProfileSettingsViewBuilder : CFibuSettingsViewBuilder
    {
        public CSVProfileSettingsViewBuilder()
        {
        }

        public CSVProfileSettingsViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantenContext)
            : base(systemContext, userContext, mandantenContext)
        {
        }

        [Category("CSV-Export"), DisplayName("Exportprofile"), Description("Profile für den Export von Buchungen und Konten in CSV-Dateien.")]
        public CExportProfiles ProfileExp { get; set; } = new CExportProfiles();
    }

    /// <summary>Settings of the Dorrinex/WAC bookkeeping; it has no settings beyond the common ones.</summary>
    public class CDorrinexSettingsViewBuilder : CSVProfileSettingsViewBuilder
    {
        public CDorrinexSettingsViewBuilder()
        {
        }

        public CDorrinexSettingsViewBuilder(CSystemContextData systemContext, CUserContextData userContext)
            : base(systemContext, userContext, null)
        {
        }
    }

    /// <summary>
    /// Settings of the DATEV connector: the path of the DATEV export program (krexport), the
    /// advisor number and whether accounts are imported directly. Path, advisor and direct import
    /// are the user's settings in the user context.
    /// </summary>
    public class CDatevSettingsViewBuilder : CSVProfileSettingsViewBuilder
    {
        public CDatevSettingsViewBuilder()
        {
        }

        public CDatevSettingsViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContext mandantenContext)
            : base(systemContext, userContext, mandantenContext != null ? mandantenContext.Data : null)
        {
            // stored for the client chosen now: a client switch builds a new data object of it
            if (mandantenContext != null)
                mandantenContext.MandantChanged += (s, e) => _MandantenContext = mandantenContext.Data;
        }

        [Category("DATEV"), DisplayName("Pfad krexport"), Description("Pfad des DATEV-Programms für den Export der Konten (krexport.exe).")]
        [TypeCastContainer(typeof(OpenFilePathEditor))]
        public string KRExportPath
        {
            get { return _UserContext != null ? _UserContext.KRExportPath : _krExportPath; }
            set { if (_UserContext != null) _UserContext.KRExportPath = value; else _krExportPath = value; }
        }
        private string _krExportPath = "";

        [Category("DATEV"), DisplayName("Beraternummer"), Description("DATEV-Beraternummer (1001 - 9999999).")]
        public int DTV_Berater
        {
            get { return _UserContext != null ? _UserContext.DTV_Berater : _berater; }
            set { if (_UserContext != null) _UserContext.DTV_Berater = value; else _berater = value; }
        }
        private int _berater;

        [Category("DATEV"), DisplayName("Direktimport"), Description("Konten werden beim Mandantenwechsel direkt aus DATEV importiert.")]
        public bool DirektImport { get; set; }

        /// <summary>
        /// Without direct import nothing is imported automatically: the flags are cleared; with it
        /// they stay as given.
        /// </summary>
        public void SetImportFlags(ref bool bSachkonten, ref bool bDebitoren, ref bool bKreditoren)
        {
            if (!DirektImport)
            {
                bSachkonten = false;
                bDebitoren = false;
                bKreditoren = false;
            }
        }
    }

    /// <summary>Settings of the DATEV pro connector: additionally the mandant number inside DATEV.</summary>
    public class CDatevProSettingsViewBuilder : CDatevSettingsViewBuilder
    {
        public CDatevProSettingsViewBuilder()
        {
        }

        public CDatevProSettingsViewBuilder(CSystemContextData systemContext, CUserContextData userContext, CMandantContext mandantenContext)
            : base(systemContext, userContext, mandantenContext)
        {
        }

        [Category("DATEV"), DisplayName("Interne DATEV-Mandantennummer"), Description("Nummer des Mandanten in DATEV.")]
        public int DTV_InternalDatevMandNr
        {
            get { return _MandantenContext != null ? _MandantenContext.DATEV_INTERN_MANDNR : _mandNr; }
            set { if (_MandantenContext != null) _MandantenContext.DATEV_INTERN_MANDNR = value; else _mandNr = value; }
        }
        private int _mandNr;
    }
}
