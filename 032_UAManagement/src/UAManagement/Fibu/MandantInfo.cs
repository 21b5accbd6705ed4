using Dralalio.Context;
using System.Data.Odbc;
using UAManagement.SystemClasses;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Full MANDANTEN row. The constructor sets every string to "" so that fields written back by
    /// Update are not null unless a caller sets them.
    /// </summary>
    public class MandantInfo : MandatBasisInfo
    {
        public MandantInfo()
        {
            MANDANTENNR = 0;
            KANZLEI = 0;
            FIBU = 0;
            BESCHR = "";
            ASSFRM = "";
            SKTOLEN = 0;
            WIRT_JAHR = 0;
            BUCHUNGSMONAT = 0;
            DSN = "";
            PWD = "";
            DEBIVON = 0;
            DEBIBIS = 0;
            KREDIVON = 0;
            KREDIBIS = 0;
            STEUERNR = "";
            USTID = "";
            BANKKONTO = "";
            BANKKONTO2 = "";
            BLZ = "";
            BLZ2 = "";
            IBAN = "";
            IBAN2 = "";
            FIRMENBEZ = "";
            STRASSE = "";
            // PLZ starts as "0", not "" like the other strings.
            PLZ = "0";
            ORT = "";
            LAND = "";
            TEL1 = "";
            TEL2 = "";
            FAX = "";
            EMAIL = "";
            WEB = "";
            POSTFACH = "";
            FTPSERV = "";
            FTPPASSWD = "";
            FTPUSER = "";
            DMS_OVERWRITEGLOBAL_ALLOWED = 0;
            DMS_EXPORT_ALLOWED = 0;
            DMS_EXPORT_FOLDER = "";
            DMS_EXPORT_OUTFILEFORMAT = 0;
            DMS_POSTEXECUTING_ALLOW = 0;
            DMS_POSTEXECUTINGAPP_PATH = "";
            LFR_NR_EQ_KTO_NR = 0;
            DMS_WITHANNOBRANDING = 0;
            DMS_WITHORIGINS = 0;
            DMS_XML_ONLY = 0;
            LKZ = "";
            DATEV_CLIENT_ID = "";
        }

        // Basisdaten
        public string ASSFRM { get; set; }

        public int SKTOLEN { get; set; } = 0;

        public int WIRT_JAHR { get; set; } = 0;

        public int BUCHUNGSMONAT { get; set; } = 0;

        /// <summary>
        /// Datenbankverbindungszeichenfolge zu den FIBU-Daten des Mandantens
        /// </summary>
        public string DSN { get; set; }

        /// <summary>
        /// Passwort zum Öffnen des Mandanten. Kodiert! Kann mit der Klasse Fibu.Security.DataProtector dekodiert werden.
        /// </summary>
        public string PWD { get; set; }

        // DWindows

        // ### LoginAuth (n.a.) ### 

        /// <summary>
        /// Debitoren von?
        /// </summary>
        public long DEBIVON { get; set; } = 0;

        /// <summary>
        /// Debitoren bis?
        /// </summary>
        public long DEBIBIS { get; set; } = 0;

        /// <summary>
        /// Kreditoren Von?
        /// </summary>
        public long KREDIVON { get; set; } = 0;

        /// <summary>
        /// Kreditoren bis?
        /// </summary>
        public long KREDIBIS { get; set; } = 0;

        // BankDaten

        public string STEUERNR { get; set; }

        public string USTID { get; set; }

        public string W_IDNR { get; set; }

        public string BANKKONTO { get; set; }

        public string BANKKONTO2 { get; set; }

        public string BLZ { get; set; }

        public string BLZ2 { get; set; }

        public string IBAN { get; set; }

        public string IBAN2 { get; set; }

        // KontaktDaten
        public string FIRMENBEZ { get; set; }

        public string LAND { get; set; }

        public string TEL1 { get; set; }

        public string TEL2 { get; set; }

        public string FAX { get; set; }

        public string EMAIL { get; set; }

        public string WEB { get; set; }

        public string POSTFACH { get; set; }

        //OnlineDaten
        public string FTPSERV { get; set; }

        public string FTPPASSWD { get; set; }

        public string FTPUSER { get; set; }

        /// <summary>
        /// Not set in the constructor, so this, W_IDNR, BELEGNUMMER and the DATEV/KI/GMI fields
        /// keep their own defaults, and the strings among them start as null.
        /// </summary>
        public int JOBSRV_ALLOWED { get; set; } = 0;

        /// <summary>
        /// Erlaubnis zum Überschreiben der FIBU-DMS - Einstellungen aus den globalen Einstellungen? (0: nein, 1: ja)
        /// </summary>
        public int DMS_OVERWRITEGLOBAL_ALLOWED { get; set; } = 0;

        /// <summary>
        /// DMS-Export - Erlaubt ? (0: nein, 1: ja)
        /// </summary>
        public int DMS_EXPORT_ALLOWED { get; set; } = 0;

        public string DMS_EXPORT_FOLDER { get; set; }

        /// <summary>
        /// Exportierte DMS-Dateien im XML-Format mit pdf ohne Originaldateien? (0: nein, 1: ja)
        /// </summary>
        public int DMS_EXPORT_OUTFILEFORMAT { get; set; } = 0;

        /// <summary>
        /// Programmstart - Erlaubnis nach DMS_Export? (0: nein, 1: ja)
        /// </summary>
        public int DMS_POSTEXECUTING_ALLOW { get; set; } = 0;

        /// <summary>
        /// Programmstart - Pfad nach DMS_Export ?
        /// </summary>
        public string DMS_POSTEXECUTINGAPP_PATH { get; set; }

        /// <summary>
        /// Anno-Dateien im expnorttierten Format mit Branding ?  (0: nein, 1: ja)
        /// </summary>
        public int DMS_WITHANNOBRANDING { get; set; } = 0;

        /// <summary>
        /// Im DMS-Export soll das Orgiginal mitgeliefert werden ?  (0: nein, 1: ja)
        /// </summary>
        public int DMS_WITHORIGINS { get; set; } = 0;

        /// <summary>
        /// Soll nur die XML-Datei im Export exportiert werden ?  (0: nein, 1: ja)
        /// </summary>
        public int DMS_XML_ONLY { get; set; } = 0;

        /// <summary>
        /// Letzte intern vergebene Belegnummer
        /// </summary>
        public int BELEGNUMMER { get; set; } = 0;

        /// <summary>
        /// Lieferanten - Nr. = Debitoren - Nr. ?  (0: nein, 1: ja)
        /// </summary>
        public int LFR_NR_EQ_KTO_NR { get; set; } = 0;

        /// <summary>
        /// Landkennzeichen zb. DE
        /// </summary>
        public string LKZ { get; set; }


        /// <summary>
        /// Client GUID (56 Zeichen) 
        /// </summary>
        public string DATEV_CLIENT_ID { get; set; }

        ///<summary>
        /// DATEV Rechnungseingang  Mandant : Intern
        /// </summary>
        public int DATEV_INTERN_MANDNR { get; set; }

        // KI & GMI global
        public bool KI_DISABLED { get; set; }

        /// <summary>
        /// DATEV Rechnungseingang  Mandant : Unternehmen Online
        /// </summary>
        public int DATEV_UO_INTERN_MANDNR { get; set; }

        // GMI Mandant
        public string GMI_API_KEY { get; set; }
        public string GMI_WORKFLOW { get; set; }
    }

    /// <summary>
    /// Adds two flags to a full client row; their meaning is not set here.
    /// </summary>
    public class MandantInfoFibuCompare : MandantInfo
    {
        public bool IS_EXTERN { get; set; }
        public bool IS_INTERN { get; set; }
    }

    public class MandantInfos : IManageInfo
    {
        // Basic Mandanteninformationen (X)

        public MandantInfo[] Mandanten { get; set; }

        public CManageError Error { get; set; } = null;
    }
}
