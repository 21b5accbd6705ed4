using System;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    #region Klassen

    public class MandatBasisInfo : IManageInfo
    {
        public int MANDANTENNR { get; set; }			// Mandanten-Nr
        public int KANZLEI { get; set; }				// Im Control ist es KanzleiNr
        public int FIBU { get; set; }					// Fibu 0=UA 1=DKR 2=DATEV .... (siehe enum in FIBU)
        public string BESCHR { get; set; }              // Bezeichnung in der Mandantenliste
        public string STRASSE { get; set; }				// Strasse und Hausnummer
        public int PLZ { get; set; }					// Postleitzahl
        public string ORT { get; set; }					// Ort des Mandanten/ Firma/ KSP

        /// <summary>
        /// The number is padded to five digits. Example: 42 and "Ford" give "00042 - Ford".
        /// </summary>
        public string VolleBezeichnung
        {
            // z.B. 00001 - Ford
            get { return string.Format("{0} - {1}", MANDANTENNR.ToString("00000"), BESCHR); }
        }

        public CManageError Error { get; set; }
    }

    public class MandatBasisInfos
    {
        public MandatBasisInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }

    public class MandantInfos : IManageInfo
    {
        /// <summary>
        /// Zugreifen auf den Array: Mandanten[0], Mandanten[1], usw.
        /// </summary>
        public MandantInfo[] Mandanten { get; set; }
        /// <summary>
        /// Im Fehlerfall
        /// Wenn null, dann war der Aufruf korrekt.
        /// </summary>
        public CManageError Error { get; set; }
    }

    /// <summary>
    /// Full client record. The DMS_* fields at the end back MandantenDmsSettingsInfo.
    /// </summary>
    public class MandantInfo : MandatBasisInfo
    {
        /// <summary>
        /// Sets strings to "" and numbers to 0, so a new record has no null text fields and all DMS
        /// permissions off. JOBSRV_ALLOWED is not set here and keeps the int default of 0.
        /// </summary>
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
            PLZ = 0;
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
        }

        public string ASSFRM { get; set; }		// Assistent-Formularname aktuell angemeldeter Mandantenassistent
        public int SKTOLEN { get; set; }		// Sachkontonummernlänge 4-stellig / 8 stellig
        public int WIRT_JAHR { get; set; }		// Wirtschaftsjahr 1. Monat des Geschäftsjahres
        public int BUCHUNGSMONAT { get; set; }	// für den Mandaten wird nur das Buchungsmonat gespeichert
        public string DSN { get; set; }			// DataSourceName
        public string PWD { get; set; }			// Passwort wird verschlüsselt gespeichert
        public int DEBIVON { get; set; }        // Debitorennr von
        public int DEBIBIS { get; set; }        // Debitorennr bis
        public int KREDIVON { get; set; }       // Kreditorennr von
        public int KREDIBIS { get; set; }       // Kreditorennr bis
        public string STEUERNR { get; set; }	// Steuernummer
        public string USTID { get; set; }		// Umsatzsteuerid-Nummer
        public string BANKKONTO { get; set; }	// Bankkonto
        public string BANKKONTO2 { get; set; }	// Bankkonto2
        public string BLZ { get; set; }			// Blz
        public string BLZ2 { get; set; }		// Blz2
        public string IBAN { get; set; }		// IBAN
        public string IBAN2 { get; set; }		// IBAN2
        public string FIRMENBEZ { get; set; }   // Firma
        public string LAND { get; set; }		// Land
        public string TEL1 { get; set; }		// Tel1
        public string TEL2 { get; set; }		// Tel2
        public string FAX { get; set; }			// Fax
        public string EMAIL { get; set; }       // eMail
        public string WEB { get; set; }         // Webseite
        public string POSTFACH { get; set; }	// Postfach
        public string FTPSERV { get; set; }		// FTP-Server
        public string FTPPASSWD { get; set; }	// FTP-Passwort wird verschlüsselt gespeichert
        public string FTPUSER { get; set; }		// FTP-UserName
        public int JOBSRV_ALLOWED { get; set; }	// Mandant darf JobServer durchsehen
        public int DMS_OVERWRITEGLOBAL_ALLOWED { get; set; }            // Mandant kann u.a. GDPdU-Export-Speicherverz. änder
        public int DMS_EXPORT_ALLOWED { get; set; }                     // Mandant kann Export durchführen (GDPdU,...)
        public string DMS_EXPORT_FOLDER { get; set; }                   // Speicherverzeichnis für Export-Ergebnisdatei
        /// <summary>
        /// MandantenDmsSettings passes this value through without checking it against the listed
        /// formats.
        /// </summary>
        public int DMS_EXPORT_OUTFILEFORMAT { get; set; }               // DMS-Export: PDF(0), Tiff(1), jpeg(2), bmp(3) 
        public int DMS_POSTEXECUTING_ALLOW { get; set; }                // Nachfolgende Anwendung starten ja/nein
        public string DMS_POSTEXECUTINGAPP_PATH { get; set; }           // Pfad zu Anwendung, die nach erfolgreichem DMS-Export aufgerufen wird
    }

    #endregion Klassen
}
