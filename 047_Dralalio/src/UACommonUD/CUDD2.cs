using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;


//Eigene Ref
using common_cs;

using Ionic.Zip;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.CAbgleich;
using static UAManagement.Capture.Stapel;
using UAManagement.Fibu;
using UAManagement.Helpers;

using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommon;
using Dralalio.UACommonUD.ArcExportUDD2;
using Dralalio.UACommonUD.Konten;
using System.Windows.Forms.VisualStyles;


namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Exportieren von UD-Dokumenten
    /// </summary>
    public class CUDD2 : IMapping2Mandant
        {
        #region MemberND

        /// <summary>
        /// Shared exporter for the stack, folder and document export methods; ExportedDocCounter
        /// and ToExportedDocCounter read straight from it, so they describe whatever run it made
        /// last. Each export method assigns its ExportDir to a fresh work folder before calling it,
        /// because ZippXMLExport removes an earlier run's folder after zipping. ExpDocumentsUA does
        /// not use it and builds its own exporter per package in ExportFolder.
        /// </summary>
        private CExportXMLAll_VALLERA _XMLExporter;

        private string _sExportDir = String.Empty;
        private string _sImportDir = String.Empty;
        /// <summary>
        /// Base directory for every GUID-named work folder created by the export and import
        /// methods; set once in the constructor after CHelpers.CleanPath. The dataset overloads of
        /// ImportUDD2_UD and ImportUDD3_UD also resolve page file paths against this directory.
        /// </summary>
        protected string _sTempDir = String.Empty;
        private string _sOutXmlExpDir = String.Empty;
        /// <summary>
        /// Activierung der Dokumentstatus-Fortschreibung
        /// </summary>
        protected bool _bSetDocState ;
        /// <summary>
        /// Export-Modul
        /// </summary>
        protected UniarchModul _eModul;
        /// <summary>
        /// Archiv-Uid
        /// True für IsRechnung-Check
        /// </summary>
        protected string _sSystemArchivID;
        /// <summary>
        ///  Archiv-Uid
        /// False für IsRechnung-Check
        /// </summary>
        protected string _sSystemArchivIDPublic;
        /// <summary>
        /// System context carrying the UD connection string, the database type, the Fibu type and
        /// the optional ExportInfo and ProgressInfo display hooks used throughout; the constructor
        /// dereferences it, so it must not be null.
        /// </summary>
        protected CSystemContext _SystemContext = null;
        /// <summary>
        /// User context supplying the user's short code (used for the log file and temp table
        /// names), the temp folder, the user name and the AROs the user may write to.
        /// </summary>
        protected CUserContext _UserContext = null;
        /// <summary>
        /// Fibu handed over by the caller; ExportStapelUD, ExportFoldersUD and ExpDocumentsUD
        /// refuse to run while it is null, whereas the UC stack and folder exports and the archive
        /// export do not test it.
        /// </summary>
        protected IExternFibu _ExternFibu = null;
        /// <summary>
        /// Maximum number of documents per package in ExpDocumentsUA. An ARO with 2500 documents
        /// yields 2500 / 1000 = 2 full packages plus one package for the remainder of 500, so three
        /// output files.
        /// </summary>
        protected int _nSplitingSize = 1000;
        /// <summary>
        /// Mandant mapping handed to every per-package exporter created in ExportFolder; it stays
        /// null until SetMapping2Mandant is called, so it has to be set before ExpDocumentsUA for
        /// the mapping to take effect.
        /// </summary>
        protected Mapped2MandantKeys _map2Mandant = null;

        /// <summary>
        /// Raised once per non-empty ID in GetUDDocuments2HeftIDs, carrying the percentage reached;
        /// a handler that sets Cancel makes the retrieval throw an exception carrying
        /// UserCancelMsg, which ends ExpDocumentsUA.
        /// </summary>
        public event EventHandler<ExportProgressArgs> ProgressChanged;
        /// <summary>
        /// Raised when a single document cannot be retrieved from the archive; setting Cancel turns
        /// that error into an exception that aborts the whole archive export, otherwise the
        /// document is logged and skipped.
        /// </summary>
        public event EventHandler<DocExportExceptionOccursArgs> DocExportExceptionOccurs;

        public const string NO_IMP4KANZLEI = "Das Importieren einer Austauschdatei ist im Kanzleimodus nicht möglich.";
        /// <summary>
        /// Prefix of the exception message thrown when a DocExportExceptionOccurs handler asks to
        /// cancel after a retrieval error; the document's own error text follows it.
        /// </summary>
        public const string CancelMsgByError = "Bedingter Abbruch im Fehlerfall.";
        /// <summary>
        /// Message of the exception thrown when a ProgressChanged handler cancels the document
        /// retrieval.
        /// </summary>
        public const string UserCancelMsg = "Abbruch durch Benutzer.";

        /// <summary>
        /// Messages returned through sMessage by ExpDocumentsUD for its separate early exits, so
        /// the caller can tell apart a missing Fibu, an unusable target path, a temp folder that
        /// cannot be created and a failed export.
        /// </summary>
        private static string _S_FIBU_IS_NULL = "Fibu ist null.";
        private static string _S_FILE_NOT_CREATABLE = "Datei nicht estellbar.";
        private static string _S_TMPDIR_NOT_CREATABLE = "Temp-Verzeichnis nicht erstellbar.";
        private static string _S_EXPORTFAULT = "Export fehlgeschlagen.";


        /// <summary>
        /// Number of documents the shared exporter wrote in its most recent run; the stack, folder
        /// and document exports test it to decide whether anything is zipped at all.
        /// </summary>
        public int ExportedDocCounter
            {
            get { return _XMLExporter.ExportedDocCounter; }
            }


        /// <summary>
        /// Second counter kept by the shared exporter, passed through unchanged.
        /// </summary>
        public int ToExportedDocCounter
            {
            get { return _XMLExporter.ToExportedDocCounter; }
            }

        #endregion MemberND

        #region Public Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="systemContext"></param>
        /// <param name="userContext"></param>
        /// <param name="mandantenContext"></param>
        /// <param name="sTempDir"></param>
        /// <param name="ExternFibu"></param>
        /// <param name="bSetDocState"></param>
        /// <param name="eModul"></param>

        public CUDD2(CSystemContext systemContext, CUserContext userContext,
            CMandantContext mandantenContext, string sTempDir,
            IExternFibu ExternFibu, bool bSetDocState, UniarchModul eModul)
            {
            // Stores the contexts and settings, then builds the shared exporter with the same temp
            // directory, Fibu and document-state flag. Both system IDs are obtained with the UD
            // connection string. Imports compare a document's SystemUID index field against both
            // to decide whether it came from this archive, and the archive export writes the
            // public one into every exported document.
            _SystemContext = systemContext;
            _UserContext = userContext;
            _bSetDocState = bSetDocState;
            _ExternFibu = ExternFibu;
            _sTempDir = CHelpers.CleanPath(sTempDir);
            _XMLExporter = 
                new CExportXMLAll_VALLERA(_SystemContext, mandantenContext, _UserContext, sTempDir, ExternFibu, false, bSetDocState);
            _eModul = eModul;
            _sSystemArchivID = CHelpers.GetSystemUID(_SystemContext.Data.DBContext.ConnStrUD);
            _sSystemArchivIDPublic = CHelpers.GetSecureSystemModulUID("CUDD2", _SystemContext.Data.DBContext.ConnStrUD);
            }

        /// <summary>
        /// Exportieren von UD-Stapeln und Restlosen Dokumenten
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sOutFileName"></param>
        /// <returns>Ergebniss</returns>
        public bool ExportStapelUD(CStack stack, string sOutFileName)
            {
            // The UD export needs a Fibu; without one nothing is written and false is returned.
            if( _ExternFibu == null )
            return false;

            // Validates the target file and may append the .UDD3 extension, updating sOutFileName
            // through ref, so the zip below is saved under the corrected name.
            if( (!UDD2PathOk( ref sOutFileName)))
                    return false;


            // Work folder named by a GUID in the compact N format (32 hex digits, no dashes) under
            // the temp directory, so repeated or parallel exports do not share files.
            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            // The name is new, so the folder normally does not exist yet; if it cannot be created
            // the export ends with false.
            if( !Directory.Exists( subDirName ) )
                {
                try {
                    Directory.CreateDirectory( subDirName );
                    }
                catch( Exception ) {
                    return false;
                    }
                }
            string sOutXmlExpDir = subDirName;
            _XMLExporter.ExportDir = sOutXmlExpDir;
            // The exporter writes Export.xml and the page files into the work folder; a false
            // result is passed on without zipping.
            if( !_XMLExporter.ExpStapel( stack ) )
                return false;

            // When no document was exported, no exchange file is produced and the method still
            // reports true.
            if( _XMLExporter.ExportedDocCounter > 0 ) {
            // Paths must be made relative before zipping, otherwise Export.xml inside the archive
            // would keep the absolute paths of this machine's temp folder.
            if ( !RelativizeFilePath( sOutXmlExpDir))
                return false;
            // Zipping also removes the work folder; a false result here means that deletion failed
            // after the file was saved.
            if (!ZippXMLExport( sOutFileName, sOutXmlExpDir))
                    return false;
                }
            return true;
            }

        /// <summary>
        /// Convenience wrapper that exports one folder through the multi-folder path.
        /// </summary>
        public bool ExportFolderUD(CFolder folder, string sOutFileName)
            {
            return ExportFoldersUD( new CFolder[] { folder}, sOutFileName);
           }

        /// <summary>
        /// Same sequence as ExportStapelUD, with a folder array handed to the exporter: Fibu check,
        /// target path check, fresh work folder, export, relativize, zip.
        /// </summary>
        public bool ExportFoldersUD(CFolder[] arrFolders, string sOutFileName)
            {
            if( _ExternFibu == null )
                return false;

            if( ( !UDD2PathOk( ref sOutFileName ) ) )
                return false;


            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            if( !Directory.Exists( subDirName ) )
                {
                try {
                    Directory.CreateDirectory( subDirName );
                    }
                catch( Exception ) {
                    return false;
                    }
                }
            string sOutXmlExpDir = subDirName;
            _XMLExporter.ExportDir = sOutXmlExpDir;
            // A failed folder export returns false before any relativizing or zipping happens.
            if( !_XMLExporter.ExpFolders( arrFolders ) )
                return false;

            // Only a run that exported at least one document produces an exchange file; otherwise
            // true is returned with no file written.
            if( _XMLExporter.ExportedDocCounter > 0 ) {
                if( !RelativizeFilePath( sOutXmlExpDir ) )
                    return false;

                if( !ZippXMLExport( sOutFileName, sOutXmlExpDir ) )
                    return false;
                }

            return true;
            }

        /// <summary>
        /// Exportieren von einem UD Dokument
        /// </summary>
        /// <param name="Heftungen"></param>
        /// <param name="sOutFileName"></param>
        /// <param name="sMessage"></param>
        /// <returns></returns>
        /// 
        public virtual int ExpDocumentsUD(CCapUDDocument[] Heftungen, string sOutFileName, out string sMessage)
            {

            // Cleared first so every exit leaves a defined message.
            sMessage = "";
            // An empty selection returns 0 at once, with the exporter's current report as the
            // message; the Fibu and path checks are not reached, and a null array would throw on
            // Length.
            if (Heftungen.Length == 0)
                {
                sMessage = _XMLExporter.GetReport();
                return 0;
                }

            // Each early exit returns 0 with one of the fixed messages so the caller can show the
            // reason.
            if( _ExternFibu == null ) {
                sMessage = _S_FIBU_IS_NULL;
                return 0;
                }

            if( ( !UDD2PathOk( ref sOutFileName ) ) ) {
                sMessage = _S_FILE_NOT_CREATABLE;
                return 0;
                }

            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            if( !Directory.Exists( subDirName ) )
                {
                try {
                    Directory.CreateDirectory( subDirName );
                    }
                catch( Exception ) {
                    sMessage = _S_TMPDIR_NOT_CREATABLE;
                    return 0;
                    }
                }

            string sOutXmlExpDir = subDirName;
            _XMLExporter.ExportDir = sOutXmlExpDir;
            // Pre-set to the generic failure text: every return of 0 from here on (export,
            // relativize or zip failure) leaves it in place, and only the success path below
            // clears it.
            sMessage = _S_EXPORTFAULT;
            if (!_XMLExporter.ExpDocuments(Heftungen))
                return 0;

            // With no exported document the zip step is skipped and the method returns 0 with an
            // empty message, which differs from the failure returns only in the message.
            if (_XMLExporter.ExportedDocCounter > 0)
                {
                if ( !RelativizeFilePath( sOutXmlExpDir))
                    return 0;
                if (!ZippXMLExport( sOutFileName, sOutXmlExpDir))
                    return 0;
                }

            sMessage = "";
            // Success returns the number of documents the exporter wrote, which may be smaller
            // than the array length.
            return _XMLExporter.ExportedDocCounter;
            }

        /// <summary>
        /// Single-document wrapper over ExpDocumentsUD.
        /// </summary>
        public int ExpDocumentUD(CCapUDDocument Heftung, string sOutFileName, out string sMessage)
            {
            return ExpDocumentsUD(new CCapUDDocument[] { Heftung }, sOutFileName, out sMessage);
            }


        /// <summary>
        /// Exportieren von updateten UC Stapeln in UD-Format
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sOutFileName"></param>
        /// <returns></returns>
        public bool ExportStapelUC(CStack stack, string sOutFileName)
            {
            // Unlike the UD exports, this path checks only for a null stack and does not require a
            // Fibu.
            if (stack == null)
                return false;

            if ((!UDD2PathOk(ref sOutFileName)))
                return false;


            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            if (!Directory.Exists(subDirName))
                {
                try
                    {
                    Directory.CreateDirectory(subDirName);
                    }
                catch (Exception)
                    {
                    return false;
                    }
                }

            string sOutXmlExpDir = subDirName;
            _XMLExporter.ExportDir = sOutXmlExpDir;

            // Groups every document in the stack's folders by its ZielARO, so each target ARO is
            // exported as its own batch.
            Dictionary<string, List<CCapUDDocument>> aroDict = GetAROSortedDictionaryFromStack(stack);

            // Each group runs a full export, relativize and zip cycle with the same work folder
            // and the same sOutFileName; a failure in any group returns false immediately.
            foreach (KeyValuePair<string, List<CCapUDDocument>> item in aroDict)
                {
                CCapUDDocument[] arrDocuments = item.Value.ToArray();
                if (!_XMLExporter.ExpDocuments(arrDocuments))
                    return false;
                // The exporter's counter is tested after each group, and a group is zipped only
                // when it is not zero.
                if (_XMLExporter.ExportedDocCounter != 0)
                {
                    if (!RelativizeFilePath(sOutXmlExpDir))
                        return false;

                    if (!ZippXMLExport(sOutFileName, sOutXmlExpDir))
                        return false;
                }
            }
            return true;
            }

        /// <summary>
        /// Single-folder wrapper over ExportFoldersUC.
        /// </summary>
        public bool ExportFolderUC(CFolder arrFolder, string sOutFileName)
            {
            return ExportFoldersUC( new CFolder[] { arrFolder}, sOutFileName);
          }

        /// <summary>
        /// Follows the same steps as ExportFoldersUD except that no Fibu is required.
        /// </summary>
        public bool ExportFoldersUC( CFolder[] arrFolders, string sOutFileName )
            {
            if( ( !UDD2PathOk( ref sOutFileName ) ) )
                return false;


            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            if( !Directory.Exists( subDirName ) )
                {
                try {
                    Directory.CreateDirectory( subDirName );
                    }
                catch( Exception ) {
                    return false;
                    }
                }
            string sOutXmlExpDir = subDirName;
            _XMLExporter.ExportDir = sOutXmlExpDir;
            if( !_XMLExporter.ExpFolders( arrFolders ) )
                return false;

            if( _XMLExporter.ExportedDocCounter > 0 ) {
                if( !RelativizeFilePath( sOutXmlExpDir ) )
                    return false;

                if( !ZippXMLExport( sOutFileName, sOutXmlExpDir ) )
                    return false;
                }

            return true;
            }

        /// <summary>
        /// Single-document UC export; it runs the UD document path, including its Fibu check.
        /// </summary>
        public int ExpDocumentUC(CCapUDDocument Heftung, string sOutFileName, out string sMessage)
            {

            return ExpDocumentsUD(new CCapUDDocument[] { Heftung }, sOutFileName, out sMessage);
            }

        /// <summary>
        /// Exportieren von UC gesperrten Dokumenten
        /// </summary>
        /// <param name="Heftungen"></param>
        /// <param name="sOutFileName"></param>
        /// <returns></returns>
        /// 
        public int ExpDocumentsUC(CCapUDDocument[] Heftungen, string sOutFileName, out string sMessage)
            {
            // The UC document export shares the UD implementation, so it also requires a Fibu and
            // returns the exporter's document count.
            return ExpDocumentsUD(Heftungen, sOutFileName, out sMessage);
            }

        #endregion

        #region UDD2-UA-Export
        /// <summary>
        /// Overload for callers that do not need the mapping from requested IDs to new document
        /// GUIDs; the map is produced and discarded.
        /// </summary>
        public virtual int  ExpDocumentsUA(string[] sUAHeftIDsArr, string sOutPutDir,
                                    int nMandNr, int nKanzleiNr, int nBetriebNr, out string sOutMessage, bool bCheckMarkAsDeleted, bool bAllowConvertPdfToTif = false)
            {
            Dictionary<string, string> sdummy = null;
            return ExpDocumentsUA(sUAHeftIDsArr, sOutPutDir, nMandNr, nKanzleiNr, nBetriebNr, out sOutMessage, bCheckMarkAsDeleted, out sdummy, bAllowConvertPdfToTif);
            }
        /// <summary>
        /// Exports archive documents by ID into one .UDD3 file per ARO package in sOutPutDir. The
        /// IDs are cleaned (optional deleted-in-Fibu filter, duplicates removed), stored in a
        /// per-user table and joined against SYS_SUCHTAB to learn each document's ARO. Every ARO is
        /// split into packages of at most _nSplitingSize, and each package is retrieved, placed in
        /// a temporary folder of a SYSTEM stack and written by ExportFolder. Returns the number of
        /// exported documents; resUDD2_IDs maps each requested ID to its new document GUID or to
        /// null.
        /// </summary>
        public int  ExpDocumentsUA(string[] sUAHeftIDsArr, string sOutPutDir, int nMandNr, int nKanzleiNr, int nBetriebNr, out string sOutMessage, bool bCheckMarkAsDeleted, out Dictionary<string, string> resUDD2_IDs, bool bAllowConvertPdfToTif = false)
            {
            // Case-insensitive, so IDs that differ only in letter case share one entry; each ID
            // returned by the query below first gets a null entry, which is replaced by a GUID
            // once the document lands in a package folder.
            resUDD2_IDs = new Dictionary<string , string>( StringComparer.OrdinalIgnoreCase );
            // The caller's numbers are kept because each package may override nMandNr and
            // nKanzleiNr from its ARO; they are restored before every package.
            int nMandNrParam = nMandNr;
            int nKanzleiNrParam = nKanzleiNr;
            sOutMessage = "";
            // Success flag threaded through all steps; once false, later steps are skipped or not
            // counted, and the finally block still cleans up.
            bool bRetValue = true;
            int nDocExportedCounter = 0;
            StreamWriter sw = null;
            // Work root for this run; the package retrieval folders are created beneath it, and
            // the finally block deletes it in every case.
            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";
            try
                {
                try
                    {
                    if( !Directory.Exists( sOutPutDir ) )
                        Directory.CreateDirectory( sOutPutDir );

                    // The log goes to the user's temp folder and is named after the user's short
                    // code; it is overwritten on each run because the StreamWriter is opened
                    // without append.
                    string sLogPath = string.Format(@"{0}\UAExport_{1}.log",
                                                    _UserContext.Data.DEF_TMP,
                                                    _UserContext.Data.StrKuerzel);

                    sw = new StreamWriter( sLogPath, false );
                    }
                catch( Exception ) {
                    sOutMessage =
                        $"Das Auslagerungsverzeichniss {sOutPutDir} existiert nicht und konnte nicht erstellt werden.";
                    bRetValue = false;
                    }
                if (bRetValue)
                    {
                    // If the work root cannot be created, the flag is cleared and sOutMessage
                    // stays empty.
                    if (!Directory.Exists(subDirName))
                        {
                        try
                            {
                            Directory.CreateDirectory(subDirName);
                            }
                        catch (Exception)
                            {
                            bRetValue = false;
                            }
                        }
                if ( bRetValue)
                    {
                    // Logs every requested ID between start and end markers before any filtering,
                    // so the log shows the request as received.
                    sw.WriteLine( "ArchivIds für Auslagern" );
                    foreach( string id in sUAHeftIDsArr ) {
                        sw.WriteLine( id );
                        }
                    sw.WriteLine( "ArchivIds für Auslagern ende" );
                    sw.Flush();

                    // A SYSTEM stack is created and registered as the active stack so the package
                    // folders built below have a container; each folder is deleted again after its
                    // package is written.
                    CSystemStackManager sysStackManager = new CSystemStackManager( _SystemContext, "5973916284575656", _eModul );
                    CStack sysStackForExport = new CStack( sysStackManager.GetSystemStackGuid(),
                                                           "SYSTEM",
                                                           "", _eModul, 200000, sysStackManager);
                    // Initial booking period as a two-digit month followed by a four-digit year,
                    // taken from the current date; each package replaces it with its first
                    // document's own period when one is found.
                    sysStackForExport.SetBUPeriode( $"{DateTime.Now.Month.ToString( "00" )}{DateTime.Now.Year.ToString()}", true );
                    sysStackForExport.StackType = StackTypes.SYSTEM;
                    sysStackManager.Add( sysStackForExport, true );
                    sysStackManager.ActiveStackUid = sysStackForExport.Guid;

                    // The table name includes the user's short code, so parallel exports by
                    // different users use different tables.
                    string tmpTableForExport = string.Format( "EXPORT_TMP_{0}", _UserContext.Data.StrKuerzel );
                    string sdropheftungIds =string.Empty;
                    // SQL Server needs the sys.objects lookup to drop the table conditionally;
                    // every other database type takes the MySQL-style DROP TABLE IF EXISTS.
                    if( _SystemContext.Data.DBContext.DbType == DBType.MSSQLServer ) {
                        sdropheftungIds = $@"
IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{tmpTableForExport}') AND type in (N'U'))
DROP TABLE {tmpTableForExport};";
                        }
                    else // MySql
                        {
                        sdropheftungIds = $@"
drop table IF EXISTS {tmpTableForExport};
";
                        }

                    // HEFT_ID is the primary key, so inserting the same ID twice would fail, which
                    // is why Check4DoubleKey removes duplicates first. The comma before PRIMARY
                    // KEY is emitted only for MySQL.
                    string screateheftungenIds = $@"
create table {tmpTableForExport}(
HEFT_ID varchar(64) NOT NULL{( _SystemContext.Data.DBContext.DbType == DBType.MySql ?  "," : "" )}
PRIMARY KEY (HEFT_ID))";

                    //Exported Doc uid => aro
                    Dictionary<string , string> dictExpDocAroIdentifier = new Dictionary<string , string>();
                    //aro, anzahl
                    Dictionary<string , int> dictArosOfExportedDocsIdentifier = new Dictionary<string , int>( StringComparer.OrdinalIgnoreCase );

                    // One ODBC connection serves the deleted-flag check, the table setup, the
                    // inserts and the join query; the finally block closes it together with the
                    // reader.
                    OdbcConnection con = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
                    OdbcCommand cmd = new OdbcCommand( sdropheftungIds, con );
                    OdbcDataReader odbcReader = null;
                    string[] strArrToExportError = null;
                    try {
                        con.Open();
                        string[] strArrCheck4MarkAsDeleted = null;
                        // With bCheckMarkAsDeleted, IDs listed in SYS_ARC_DOC_DELETED are removed
                        // and returned in strArrToExportError, which is used below to choose the
                        // log message for missing documents.
                        if( bCheckMarkAsDeleted ) {
                            strArrCheck4MarkAsDeleted = Check4DocMarkAsDeleted( sUAHeftIDsArr, con, out strArrToExportError );
                            }
                        else {
                            strArrCheck4MarkAsDeleted = sUAHeftIDsArr;
                            }

                        // Keeps the first occurrence of each ID in input order; repeated IDs are
                        // returned separately and only logged.
                        strArrCheck4MarkAsDeleted = Check4DoubleKey( strArrCheck4MarkAsDeleted, out string[] checkedUAHeftIDsArr );
                        if( checkedUAHeftIDsArr.Length > 0 ) {
                            sw.WriteLine( "ArchivIds Duplikate" );
                            foreach( string id in checkedUAHeftIDsArr ) {
                                sw.WriteLine( id );
                                }
                            sw.WriteLine( "ArchivIds Duplikate ende" );
                            sw.Flush();
                            }

                        // The drop, create and insert statements reuse one command object by
                        // swapping CommandText, so a leftover table from an earlier run is
                        // replaced before the new IDs go in.
                        cmd.ExecuteNonQuery();
                        //tab erstellen wenn notwenig
                        cmd.CommandText = screateheftungenIds;
                        cmd.ExecuteNonQuery();
                        //a tab leeren
                        cmd.CommandText = $"INSERT INTO {tmpTableForExport} (HEFT_ID) VALUES (?)";
                        foreach (string sHeftId in strArrCheck4MarkAsDeleted)
                            {
                            // Null or empty IDs are not inserted, so they never appear in the join
                            // result or in the ID map.
                            if (!string.IsNullOrEmpty(sHeftId))
                                {
                                cmd.Parameters.Clear();
                                // ODBC binds parameters by position, so an empty name is enough
                                // for the single placeholder.
                                cmd.Parameters.AddWithValue("", sHeftId);
                                cmd.ExecuteNonQuery();
                                }
                            }
                        cmd.Parameters.Clear();

                        // The right join keeps every inserted ID: UID_THIS and ARO are null for
                        // IDs missing from SYS_SUCHTAB, while TOEXPORT_ID carries the requested
                        // ID. Ordering by ARO puts the documents of one ARO together.
                        cmd.CommandText = $@"
select UID_THIS, ARO, {tmpTableForExport}.HEFT_ID as TOEXPORT_ID  from SYS_SUCHTAB right join {tmpTableForExport} on({tmpTableForExport}.HEFT_ID = SYS_SUCHTAB.UID_THIS)
order by ARO;";
                        odbcReader = cmd.ExecuteReader();
                        while( odbcReader.Read() ) {
                            // A null ARO becomes the empty string, so documents without an ARO
                            // form their own group.
                            string docAro = odbcReader.IsDBNull( 1 ) ? string.Empty : odbcReader["ARO"].ToString();
                            string docGuid = odbcReader["UID_THIS"].ToString();
                            string docGuid2Export = odbcReader["TOEXPORT_ID"].ToString();

                            // A non-empty UID_THIS means the document exists: it is remembered
                            // with its ARO and counted for that ARO. Add throws if the same
                            // UID_THIS arrives twice, and the catch below then ends the run.
                            if( !string.IsNullOrEmpty( docGuid ) ) {
                                dictExpDocAroIdentifier.Add( odbcReader["UID_THIS"].ToString() , docAro );
                                if( dictArosOfExportedDocsIdentifier.ContainsKey( docAro ) )
                                    dictArosOfExportedDocsIdentifier[docAro]++;
                                else dictArosOfExportedDocsIdentifier.Add( docAro , 1 );
                                }
                            else {
                                // For a missing document the log separates IDs that the deleted
                                // filter already reported from IDs that simply do not exist.
                                if( bCheckMarkAsDeleted && strArrToExportError != null && strArrToExportError.Contains( docGuid2Export ) ) {
                                    sw.WriteLine( $"Die übergebene DokumentID {docGuid2Export} ist in Fibu als gelöscht markiert." );
                                    }
                                else sw.WriteLine( $"Das Dokument mit UID: {docGuid2Export} wurde nicht gefunden." );

                                sw.Flush();
                                }

                            // Every requested ID, found or not, gets an entry with null, so
                            // callers can see which IDs produced no document.
                            if( !resUDD2_IDs.ContainsKey( docGuid2Export ) )
                                resUDD2_IDs.Add( docGuid2Export , null );
                            }
                        }
                    catch (Exception e) {
                        sOutMessage = $"Initialisierung von {tmpTableForExport} fehlgeschlagen. \n\n{e.Message}";
                        sw.WriteLine( sOutMessage );
                        sw.Flush();
                        bRetValue = false;
                        return 0;
                        }
                    finally {
                        if( con.State != ConnectionState.Closed )
                            con.Close();
                        if( odbcReader != null && !odbcReader.IsClosed )
                            odbcReader.Close();
                        // On failure the log is closed here; the outer finally closes it again
                        // inside its own try.
                        if( !bRetValue )
                            sw.Close();
                        }

                    //prüfen, ob es Dokumente vorhanden sind
                    int nCntPackages = 0;
                    foreach( KeyValuePair<string , int> kvpAroCounter in dictArosOfExportedDocsIdentifier ) {
                        int dl = kvpAroCounter.Value / _nSplitingSize;
                        int rl = kvpAroCounter.Value % _nSplitingSize; //rest
                        nCntPackages += dl + ( rl > 0 ? 1 : 0 );
                        }
                    // ExportInfo is an optional progress display; every call on it is
                    // null-conditional, so the export also runs without it.
                    _SystemContext.Resources.ExportInfo?.StartPackage( 0 , nCntPackages );
                    // Second pass over the same counts: each ARO is now split and exported package
                    // by package, with count computed as in the first pass.
                    foreach( KeyValuePair<string , int> kvpAroCounter in dictArosOfExportedDocsIdentifier ) {
                        int dl = kvpAroCounter.Value / _nSplitingSize;
                        int rl = kvpAroCounter.Value % _nSplitingSize; //rest
                        int count = dl + ( rl > 0 ? 1 : 0 );


                        //Ids nach Aro
                        List<string> listOdDocsInAro = dictExpDocAroIdentifier
                            .Where( c => kvpAroCounter.Key.Equals( c.Value , StringComparison.OrdinalIgnoreCase ) )
                            .Select( c => c.Key ).ToList();

                       

                        //wenn mehr so Teilen
                        for( int t = 0 ; t < count ; t++ ) {
                            List<string> lsplititedDoclist = new List<string>();

                            // Slicing only happens when the ARO exceeds the limit. For 2500 IDs: t
                            // = 0 copies items 0 to 999, t = 1 copies 1000 to 1999, and t = 2
                            // starts at 2000 where only 500 remain, so end = rl = 500. The array
                            // keeps its length of 1000, so the last slice carries 500 null
                            // entries, which GetUDDocuments2HeftIDs and ExportFolder skip.
                            if( listOdDocsInAro.Count > _nSplitingSize ) {
                                string[] splittedDocList = new string[_nSplitingSize];
                                int start = t * _nSplitingSize;
                                int end = listOdDocsInAro.Count - start >= _nSplitingSize ? _nSplitingSize : rl;
                                listOdDocsInAro.CopyTo( start , splittedDocList , 0 , end );
                                lsplititedDoclist.AddRange( splittedDocList );
                                }
                            else {
                                // An ARO within the limit forms a single package containing all
                                // its IDs.
                                lsplititedDoclist.AddRange( listOdDocsInAro );
                                }

                            // An empty package still advances the package progress so the total
                            // computed above is reached.
                            if( lsplititedDoclist.Count == 0 ) {
                                _SystemContext.Resources.ExportInfo?.StepPackage();
                                continue;
                                }

                            string sAro = kvpAroCounter.Key;
                            // Per-package retrieval folder such as package00 or package01 under
                            // the work root.
                            string subSubDirName = $@"{subDirName}\package{t.ToString( "00" )}";
                            if( !Directory.Exists( subSubDirName ) ) {
                                try {
                                    Directory.CreateDirectory( subDirName );
                                    }
                                catch( Exception ) {
                                    bRetValue = false;
                                    }
                                }
                            // Lets the Windows Forms message loop process pending events, keeping
                            // the UI responsive while a long export runs on the UI thread.
                            Application.DoEvents();

                            //Paket laden
                            List<UDDocument> UAHeftungenFromHeftidsList = GetUDDocuments2HeftIDs(lsplititedDoclist.ToArray(), subSubDirName, sw);
                            // A package where no document could be retrieved produces no folder
                            // and no output file.
                            if (UAHeftungenFromHeftidsList.Count > 0)
                            {
                                CultureInfo cultureInfo = CultureInfo.CurrentCulture;
                                // Default name with a timestamp of day, month, year, hour on the
                                // 12-hour clock and minute; one of the two names below replaces it
                                // in every case.
                                string sNewArchiveFolderName = $"UDDUA {DateTime.Now.ToString( "ddMMyyyyhhmm" , cultureInfo )}";
                                CFolder packageFolder = null;
                                 // Packages after the first get a two-digit suffix such as (01),
                                 // so the file names of one ARO stay distinct even within the same
                                 // minute.
                                 string strTempIdx1 = ( t == 0 ? "" : $"({t.ToString( "00" )})" );
                                int mndFromAro = -1;
                                int kanzFromAro = 0;
                                // Restores the caller's numbers before each package because a
                                // previous package may have replaced them.
                                nMandNr = nMandNrParam;
                                nKanzleiNr = nKanzleiNrParam;
                                // When CHelpers.IsRechnung accepts the ARO, the mandant and
                                // Kanzlei numbers it yields replace the caller's values for this
                                // package.
                                if( CHelpers.IsRechnung( sAro , out mndFromAro , out kanzFromAro ) ) {
                                    nMandNr = mndFromAro;
                                    nKanzleiNr = kanzFromAro;
                                    }

                                // With no mandant, Kanzlei or Betrieb, the name embeds the ARO
                                // itself with ':' replaced by '~', since ':' is not allowed in
                                // Windows file names; an ARO A:B:C becomes A~B~C. ExportFolder
                                // later uses the folder name as the output file name.
                                if( nMandNr == -1 && nKanzleiNr == 0 && nBetriebNr == 0 ) {
                                    sNewArchiveFolderName = $"UDD2UA {DateTime.Now.ToString( "ddMMyyyyhhmm" , cultureInfo )}°{sAro.Replace( ':' , '~' )}{strTempIdx1}";
                                    }
                                else {
                                    // Otherwise the name carries the mandant and Kanzlei numbers;
                                    // mandant 42 and Kanzlei 7 give a name ending in ~42~7.
                                    sNewArchiveFolderName = $"UDD2 {DateTime.Now.ToString( "ddMMyyyyhhmm" , cultureInfo )}~{nMandNr}~{nKanzleiNr}{strTempIdx1}";
                                    }

                                // The package folder lives in the SYSTEM stack only as a carrier
                                // for the export; it is deleted after ExportFolder returns.
                                packageFolder = new CFolder( null ,
                                                             sNewArchiveFolderName ,
                                                             sysStackForExport.Guid , 1 ,
                                                             sysStackForExport, _eModul) {
                                    FolderType = FolderTypes.NORMAL
                                    };
                                sysStackForExport.AddFolder( packageFolder , -1 );
                                // Logs the stack and folder GUIDs so a package can be traced in
                                // the log.
                                sw.WriteLine( $"Neue Mappe angelegt: {DateTime.Now.ToString( "HH:mm:ss" )} stId{packageFolder.StapelGuid}_mId{packageFolder.Guid}" ); sw.Flush();

                                // Booking period for the package, taken from the first document
                                // whose Datum index field parses; later documents do not change
                                // it.
                                string strBuPerod = string.Empty;

                                sw.WriteLine( "Aufnehmen in Mappe" );
                                sw.Flush();

                                //Info Klasse für Anzeige
                                _SystemContext.Resources.ExportInfo?.SetDocAction("Paketaufbereitung");
                                _SystemContext.Resources.ExportInfo?.StartDocument(0, UAHeftungenFromHeftidsList.Count);


                                //Paket füllen
                                foreach( UDDocument udDoc in UAHeftungenFromHeftidsList ) {
                                    _SystemContext.Resources.ExportInfo?.SetInfoText(udDoc.GetDocIndex().DocUID);

                                    // Stamps each document with the public archive ID so an import
                                    // into this archive can recognise its origin and mark it
                                    // archived.
                                    if (!string.IsNullOrEmpty( _sSystemArchivIDPublic))
                                        udDoc.GetDocIndex( ).SetIndexField( "SystemUID" , _sSystemArchivIDPublic );

                                    if( string.IsNullOrEmpty( strBuPerod ) ) {
                                        //Buchungszeitraum
                                        string sBuchDatum = udDoc.GetDocIndex().GetIndexField("Datum");
                                        if (!string.IsNullOrEmpty(sBuchDatum))
                                            {
                                            DateTimeStyles styles = DateTimeStyles.None;
                                            // Only the exact format yyyy-MM-dd is accepted; a
                                            // value whose month is 7 yields 07 followed by its
                                            // four-digit year. Any other format leaves the period
                                            // unset, and the next document is tried.
                                            if (DateTime.TryParseExact(sBuchDatum, "yyyy-MM-dd", cultureInfo, styles,
                                                                       out DateTime udBuDate))
                                                strBuPerod = $"{udBuDate.Month.ToString( "00" )}{udBuDate.Year.ToString()}";
                                            }
                                        }

                                    sw.WriteLine($"Dokument konvertieren: {udDoc.GetDocIndex().DocUID}");
                                    sw.Flush();
                                   
                                    // Documents without pages are logged and left out; they stay
                                    // mapped to null in resUDD2_IDs.
                                    if (udDoc.DocPages.Count > 0)
                                        {
                                        CCapUDDocument cDocument = null;
                                        try
                                            {
                                            string udDocName = "";

                                            // The display name comes from A_NAME, else from
                                            // HEFTNAME, else stays empty.
                                            if (udDoc.GetDocIndex().IndexFields.ContainsKey("A_NAME"))
                                                udDocName = udDoc.GetDocIndex().IndexFields["A_NAME"];
                                            else if (udDoc.GetDocIndex().IndexFields.ContainsKey("HEFTNAME"))
                                                udDocName = udDoc.GetDocIndex().IndexFields["HEFTNAME"];

                                            // A known mandant number selects the overload with the
                                            // extra true argument; the general case (-1) uses the
                                            // two-argument overload.
                                            if (nMandNr > -1)
                                                {
                                                cDocument = packageFolder.GetAsCCapUDDocument(udDoc, udDocName , true);
                                                }
                                            else
                                                {
                                                cDocument = packageFolder.GetAsCCapUDDocument(udDoc , udDocName);
                                                }

                                            // Progress advances only when the conversion
                                            // succeeded; failures go to the catch and are logged.
                                            _SystemContext.Resources.ExportInfo?.StepDocument();
                                            }
                                        catch (Exception)
                                            {
                                            sw.WriteLine($"Aufnehmen in Mappe ist fehlgeschlagen bei: {udDoc.GetDocIndex().DocUID}");
                                            sw.Flush();
                                            cDocument = null;
                                            }

                                        if (cDocument != null)
                                            {
                                            // A converted document is marked green, gets its
                                            // original archive ID as new archive ID and index ID,
                                            // is saved and is added to the package folder; the ID
                                            // map then points the original ID at the new document
                                            // GUID.
                                            cDocument.SignalLightState = ThumbSLightState.GREEN;
                                            cDocument.SetNewArchivID(udDoc.GetDocIndex().DocUID);
                                            cDocument.SetNewArchivIDIdx(udDoc.GetDocIndex().DocUID);
                                            cDocument.SaveToDB();

                                            packageFolder.AddDocument(cDocument , -1);
                                            resUDD2_IDs[udDoc.GetDocIndex().DocUID] = cDocument.Guid;
                                            }
                                        else 
                                            {
                                            sw.WriteLine($"Aufnehmen in Mappe ist fehlgeschlagen bei: {udDoc.GetDocIndex().DocUID}");
                                            sw.Flush();

                                            }
                                        }
                                    else
                                        {
                                        sw.WriteLine($"Aufnehmen in Mappe ist fehlgeschlagen bei: {udDoc.GetDocIndex().DocUID}. Dukument enthält keine Seiten.");
                                        sw.Flush();
                                        }
                                    }
                                sw.WriteLine( "Aufnehmen in Mappe Ende" ); sw.Flush();

                                // Removes the package's retrieval folder once all its documents
                                // are in the package folder, before the package is exported.
                                if ( Directory.Exists(subSubDirName)) //löchen temp  verzeichnis mit seiten
                                    Directory.Delete(subSubDirName, true);


                                // Applies the booking period found in the documents to the SYSTEM
                                // stack, so it carries that period instead of the current month.
                                if( !string.IsNullOrEmpty( strBuPerod ) )
                                    sysStackForExport.SetBUPeriode( strBuPerod, true );

                               
                                // Writes the package as <folder name>.UDD3 into the output folder;
                                // the call may clear bRetValue and reset map entries of IDs that
                                // were not exported back to null.
                                int nCntExported = ExportFolder(sOutPutDir, ref nMandNr, 
                                        ref nKanzleiNr, nBetriebNr, subDirName, sAro, packageFolder, 
                                        ref bRetValue, sw, resUDD2_IDs, lsplititedDoclist);
                                // The carrier folder is removed from the SYSTEM stack whether or
                                // not the export worked.
                                sysStackManager.DeleteFolderFromID(packageFolder.Guid);
                                // Exported documents are counted only while the run is still
                                // successful; once a package fails, later packages are still
                                // written but no longer counted.
                                if (bRetValue)
                                    {
                                    nDocExportedCounter += nCntExported;
                                    }
                                }
                            _SystemContext.Resources.ExportInfo?.StepPackage();
                            }
                        }
                    
                    _SystemContext.Resources.ExportInfo?.Stop();

                    if (bRetValue)
                        {
                        // The denominator is the length of the original request, including
                        // duplicates and IDs that were not found; a failed run leaves sOutMessage
                        // as the failing step set it, or empty.
                        sOutMessage = string.Format("Es wurden {0} von {1} Heftungen exportiert.",
                                                     nDocExportedCounter.ToString(),
                                                     sUAHeftIDsArr.Length.ToString() );
                            }
                    sw.Flush();
                        }
                    }

                 
                }
            catch (Exception )
                {
                throw;
                }
            finally {
                try
                    {
                    // Cleanup errors are swallowed so they cannot hide the result or an exception
                    // already in flight.
                    if( Directory.Exists( subDirName ) )
                        Directory.Delete( subDirName , true );
                    }
                catch (Exception) { }

                try {
                    if( sw != null )
                        sw.Close();
                    }
                catch( Exception ) { }
                }
           // Returns the number of documents exported; early failures return 0.
           return nDocExportedCounter ;
            }

        /// <summary>
        /// Removes repeated IDs, keeping the first occurrence in input order, and reports each
        /// repeated ID once in sorted order. Comparison is case-sensitive. Example: the input a, b,
        /// a, c, b, a returns a, b, c with duplicates a, b.
        /// </summary>
        protected string[] Check4DoubleKey( string[] sUAHeftIDsArr , out string[] retArrDoubleKey )
            {
            List<string> lListRetVal = new List<string>();
            HashSet<string> dictAlreadyInList = new HashSet<string>();
            retArrDoubleKey = new string[0];
            List<string> lListDoubleKeys = new List<string>();
            for( int i = 0 ; i < sUAHeftIDsArr.Length ; i++ ) {
                if( dictAlreadyInList.Contains( sUAHeftIDsArr[i] ) ) {
                    //Key ohne aro-Prüfung wird später von Odbc gegenchekkt (Primary Key) 
                    if( !lListDoubleKeys.Contains( sUAHeftIDsArr[i] ) )
                        lListDoubleKeys.Add( sUAHeftIDsArr[i] );

                    continue;
                    }

                lListRetVal.Add( sUAHeftIDsArr[i] );
                dictAlreadyInList.Add( sUAHeftIDsArr[i] );
                }

            lListDoubleKeys.Sort();
            retArrDoubleKey = lListDoubleKeys.ToArray();
            return lListRetVal.ToArray();
            }

        /// <summary>
        /// Splits the IDs into those without a row in SYS_ARC_DOC_DELETED (returned, order kept)
        /// and those with one (out array). The connection must already be open; one query runs per
        /// ID, reusing a single command whose parameter is replaced each time.
        /// </summary>
        protected string[] Check4DocMarkAsDeleted( string[] sUAHeftIDsArr , OdbcConnection con , out string[] sArrUAHeftIDsDeletedInFibu)
            {
            List<string> lListRetVal = new List<string>();
            List<string> lLstDeletedInFibu = new List<string>();
            string cmdStr = "select UID_THIS from SYS_ARC_DOC_DELETED where UID_THIS=?";
            OdbcCommand cmd = new OdbcCommand( cmdStr , con );

            foreach( string sHeftId in sUAHeftIDsArr ) {
                cmd.Parameters.Clear( );
                cmd.Parameters.AddWithValue( "" , sHeftId );
                using( OdbcDataReader odbcReader = cmd.ExecuteReader( ) ) {
                    if( !odbcReader.Read( ) ) {
                        lListRetVal.Add( sHeftId );
                        }
                    else {
                        lLstDeletedInFibu.Add( sHeftId );
                        }
                    }
                }

            sArrUAHeftIDsDeletedInFibu = lLstDeletedInFibu.ToArray( );
            return lListRetVal.ToArray();
            }

        /// <summary>
        /// Stores the mapping that each package exporter in ExportFolder receives; exports already
        /// started keep the mapping they were given.
        /// </summary>
        public void SetMapping2Mandant(Mapped2MandantKeys map2Mandant)
            {
            _map2Mandant = map2Mandant;
            }

        /// <summary>
        /// Exports one package folder with a fresh CExportXMLAllArc that receives the package's
        /// mandant, Kanzlei and Betrieb numbers, writes into the shared work root sLocalTmpDir and
        /// logs to the same writer. Afterwards it resets map entries of package IDs that are not
        /// among the exporter's ArchivID index values, and zips the result to &lt;folder
        /// name&gt;.UDD3. Returns the exporter's document count; failures set bRetValue to false.
        /// </summary>
        protected virtual int ExportFolder(string sOutPutDir, 
            ref int nMandNr, ref int nKanzleiNr, int nBetriebNr, string sLocalTmpDir, string sFolderAro, 
            CFolder cFolder, ref bool bRetValue , StreamWriter sw, Dictionary<string, string> resUDD2_IDs, List<string> lDocIDs2AroPackage)
            {
            sw.WriteLine( "Mappen Export" );
            sw.Flush();
            string sStapelId = cFolder.StapelGuid;
            string sFolderId = cFolder.Guid;
            sw.WriteLine( "Mappe wird exportiert: {0} stId{1}_mId{2}" , DateTime.Now.ToString( "HH:mm:ss" ) , sStapelId , sFolderId );
            sw.Flush();


            CExportXMLAllArc _XMLExporterLoc = new CExportXMLAllArc( _SystemContext , _UserContext , _sTempDir ,
                                                                  false , _bSetDocState , nMandNr , nKanzleiNr , nBetriebNr );
            _XMLExporterLoc.ExportDir = sLocalTmpDir;
            _XMLExporterLoc.SetMapping2Mandant( _map2Mandant );
            // The exporter logs into the same writer; it is detached again before returning so it
            // does not keep the writer after this package.
            _XMLExporterLoc.SetLogStreaWriter( sw );

            _SystemContext.Resources.ExportInfo?.SetDocAction("Paketaufbereitung");
            _SystemContext.Resources.ExportInfo?.StartDocument(0, cFolder.ItemCollection.Count);
            // A failed folder export clears the flag but processing goes on, so the ID map is
            // still corrected, while relativizing and zipping below are skipped.
            if( !_XMLExporterLoc.ExpFolder( cFolder ) )
                bRetValue = false;

            int retval;
            // The ArchivID values in the exported INDEX table list what actually went out; any
            // package ID not among them is set back to null in the map, and the null padding
            // entries of a last slice are skipped.
            if (_XMLExporterLoc.Data != null && (_XMLExporterLoc.Data as DsXMLExportVALLERA).DOCUMENTS != null)
                {
                DsXMLExportVALLERA ds = (_XMLExporterLoc.Data as DsXMLExportVALLERA);
                List<string> lExporteddocs = new List<string>(
                                        from c in ds.INDEX.Cast<DsXMLExportVALLERA.INDEXRow>( ) where c.NAME == "ArchivID"
                                        select c.WERT );

                foreach (string s in lDocIDs2AroPackage)
                    {
                    if (s != null && !lExporteddocs.Contains(s))
                        {
                        resUDD2_IDs[s] = null;
                        }
                    }
                }
                _SystemContext.Resources.ExportInfo?.SetInfoText("Dokumente werden verpackt.");
                // Zipping happens only for a package that exported at least one document and only
                // while the flag is still true. ZippXMLExport deletes sLocalTmpDir, the work root,
                // so the next package starts from an empty root; GetUDDocuments2HeftIDs recreates
                // the path through Directory.CreateDirectory.
                if (_XMLExporterLoc.ExportedDocCounter > 0)
                    {
                if (bRetValue && !RelativizeFilePath(sLocalTmpDir))
                            bRetValue = false;
                if (bRetValue && !ZippXMLExport(Path.Combine(sOutPutDir, cFolder.Name + ".UDD3"), sLocalTmpDir))
                        bRetValue = false;
                    }

            // The count is returned even when relativizing or zipping failed; the caller decides
            // by bRetValue whether to add it.
            retval = _XMLExporterLoc.ExportedDocCounter;
            _XMLExporterLoc.SetLogStreaWriter( null );

            sw.WriteLine( "Mappen Export Ende" );
            sw.Flush();
            return retval;
            }
        /// <summary>
        /// rekursivfähig wenn nicht immer Temo-Ordner weggeputzt wird
        /// </summary>
        /// <param name="sUAHeftIDsArr"></param>
        /// <param name="strTempDir"></param>
        /// <returns></returns>
        protected List<UDDocument> GetUDDocuments2HeftIDs(string[] sUAHeftIDsArr,  string strTempDir , StreamWriter sw)
            {
            // Retrieves each non-empty ID from the archive into its own folder under strTempDir
            // and returns the documents that could be retrieved, in request order. ProgressChanged
            // is raised before each ID and DocExportExceptionOccurs on a retrieval failure; either
            // handler can abort the whole run with an exception.
            Archive cArchive = new Archive(_SystemContext, _UserContext);
            List<UDDocument> arrUDDocuments = new List<UDDocument>();

            sw.WriteLine("Auslagerung");
            sw.Flush();
            _SystemContext.Resources.ExportInfo?.SetDocAction("Dokumentauslagerung");
            _SystemContext.Resources.ExportInfo?.StartDocument(0, sUAHeftIDsArr.Length);
            int nloopCoun = 0;
            foreach (string sHeftId in sUAHeftIDsArr)
                {
                // The percentage is computed before the null check, so skipped null slots still
                // advance it; with 4 IDs the values are 25, 50, 75 and 100.
                int percent = (int)(((float)++nloopCoun / (float)sUAHeftIDsArr.Length) * 100);
                if (string.IsNullOrEmpty(sHeftId))
                    {
                    continue;
                    }
                // A handler that sets Cancel stops the whole retrieval by exception, and the
                // documents retrieved so far are not returned.
                if (ProcessProgressChangedEvent("Auslagern: " + percent + " %").Cancel)
                    throw new Exception(UserCancelMsg);

                sw.WriteLine($"Dokument auslagern: {DateTime.Now.ToString("HH:mm:ss")} {sHeftId}");
                sw.Flush();
                UDDocument odoc = null;
                try
                {
                    _SystemContext.Resources.ExportInfo?.SetInfoText(sHeftId);
                    // Every document gets its own upper-case GUID folder, so page files with equal
                    // names from different documents do not overwrite each other.
                    string udDocOutDir = Path.Combine(strTempDir, Guid.NewGuid().ToString("N").ToUpper());
                    Directory.CreateDirectory(udDocOutDir);

                    odoc = cArchive.GetAsUDDocument(sHeftId, udDocOutDir);
                    _SystemContext.Resources.ExportInfo?.StepDocument();
                    // A null result is treated like a failure by throwing into the catch below, so
                    // it is reported through the same event.
                    if (odoc == null)
                        {
                            throw new Exception();
                        }
                }
                catch (Exception  e)
                {
                    ExportState expState = new ExportState();
                    expState.Result = ExportState.RESULT.ERROR;
                    expState.Message = $"Dokument {sHeftId} konnte nicht ausgelagert werden.{Environment.NewLine}{e.Message}";
                    // Cancel turns this document's error into a run-ending exception with
                    // CancelMsgByError in front of the message; otherwise the error is logged and
                    // the document is left out.
                    if (ProcessExportExceptionOccursEvent(sHeftId, expState).Cancel)
                    {
                        string cancelMsg = $"{CancelMsgByError} {expState.Message}";
                        throw new Exception(cancelMsg);
                    }
                    sw.WriteLine($"Fehler: {expState.Message}");
                    odoc = null;
                    }

                if (odoc != null)
                    {
                arrUDDocuments.Add( odoc );
                    }
                }

            sw.WriteLine( "Auslagerung Ende" );

                // Documents that failed are absent, so the result can be shorter than the request.
                return arrUDDocuments;
            }

        /// <summary>
        /// Overload without mandant data: -1, 0, 0 means no mandant, so package names embed the ARO
        /// unless CHelpers.IsRechnung yields numbers from it.
        /// </summary>
        public int ExpDocumentsUA(string[] strArr, string sOutPutDir,
            out string sOutMessage, bool bCheckMarkAsDeleted, bool bAllowConvertPdfToTif = false)
            {
            return ExpDocumentsUA(strArr, sOutPutDir,
                                    -1, 0, 0, out sOutMessage, bCheckMarkAsDeleted, bAllowConvertPdfToTif);
            }
        /// <summary>
        /// Same default mandant data, returning the ID map; the PDF-to-TIF flag is passed as false.
        /// </summary>
        public int ExpDocumentsUA(string[] strArr, string sOutPutDir, out string sOutMessage, bool bCheckMarkAsDeleted, 
            out Dictionary<string, string> resArchivIds)
            {
            return ExpDocumentsUA(strArr, sOutPutDir,
                                    -1, 0, 0, out sOutMessage, bCheckMarkAsDeleted,out resArchivIds, false);
            }

        #endregion

        #region Helper-Methods

        /// <summary>
        /// Convenience overload that zips without a segment limit and discards the segment count.
        /// </summary>
        protected bool ZippXMLExport(string sOutFileName, string _sOutXmlExpDir)
            {
            int trash;
            return ZippXMLExport(sOutFileName, _sOutXmlExpDir,out trash);
            }

        /// <summary>
        /// Zips the whole directory into sOutFileName, then deletes the directory. A positive
        /// iMaxSegmentSize is taken in megabytes and converted to bytes, so 5 gives 5 * 1024 * 1024
        /// = 5242880, and the number of segments written is reported; without a limit the count is
        /// 1. Save errors propagate as exceptions; false comes back only when the directory cannot
        /// be deleted.
        /// </summary>
        protected bool ZippXMLExport(string sOutFileName, string sOutXmlExpDir, out int iNumberOfSegments, int iMaxSegmentSize = 0)
            {
            Zipper myZip = new Zipper( );
            myZip.AddDirectory(sOutXmlExpDir);

            string sZipFilename = sOutFileName;
            // Save progress is routed to the overridable zip_SaveProgress hook, which does nothing
            // in this class.
            myZip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);

            if (iMaxSegmentSize > 0)
            myZip.MaxOutputSegmentSize = iMaxSegmentSize * 1024 * 1024;

            myZip.Save(sZipFilename);

            if (iMaxSegmentSize > 0)
                iNumberOfSegments = myZip.NumberOfSegmentsForMostRecentSave;
            else
                iNumberOfSegments = 1;

            if (Directory.Exists(sOutXmlExpDir))

                {
                try
                    {
                    Directory.Delete(sOutXmlExpDir, true);
                    }

                catch (Exception)
                    {
                    return false;
                    }

                }
            return true;
            }

        /// <summary>
        /// Checks the target of an exchange file and normalises its extension. A name that does not
        /// contain .UDD3 in any letter case gets it appended, so C:\out\x becomes C:\out\x.UDD3,
        /// and the change reaches the caller through ref. The path must be rooted, and a probe file
        /// with the .tmp extension must be writable; the probe is deleted again afterwards.
        /// </summary>
        private static bool UDD2PathOk(ref string sFileName)
            {
            bool retVal = true;
            if (string.IsNullOrEmpty(sFileName))
                retVal = false;

            if (!sFileName.ToUpper().Contains(".UDD3"))
                sFileName = string.Format("{0}.UDD3", sFileName);

            if (!Path.IsPathRooted(sFileName))
                retVal = false;

            // The probe shares the target's folder and base name, so a successful write there
            // shows that the folder accepts new files.
            string sRunningFilePath = Path.ChangeExtension(sFileName, ".tmp");
            try
                {
                File.WriteAllText(sRunningFilePath, "TestContens");
                }
            catch (Exception)
                {
                retVal = false;
                }
            if (File.Exists(sRunningFilePath))
                File.Delete(sRunningFilePath);

            return retVal;
            }

        /// <summary>
        /// Normalises both paths and tests, ignoring case, whether the full path starts with the
        /// base plus a trailing separator. The separator matters: with base C:\tmp\a, the path
        /// C:\tmp\ab\x is rejected while C:\tmp\a\x is accepted, and a relative name such as ..\x
        /// resolves outside and is rejected. An empty base means the current directory.
        /// </summary>
        private static bool IsPathInsideDir(string sBaseDir, string sPath)
            {
            string sBase = Path.GetFullPath(string.IsNullOrEmpty(sBaseDir) ? Directory.GetCurrentDirectory() : sBaseDir)
                               .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string sFull = Path.GetFullPath(sPath);
            return sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
            }


        /// <summary>
        /// Relatiert die Dateipfade im Exportxml zu pfad in der xmlout-Datei
        /// </summary>
        /// <param name="_sOutXmlExpDir"></param>
        /// <returns></returns>
        public static bool RelativizeFilePath(string _sOutXmlExpDir)
        {
            // Rewrites the file paths in the FILES table of <dir>\Export.xml so they point into
            // the archive's own Exportfiles folder. Returns false when the file is missing or
            // unreadable, when FILES has no rows, or when writing fails.
            string sInOutXMLPath = $@"{CHelpers.CleanPath(_sOutXmlExpDir)}\Export.xml";

            //Zu relaitierende File in Formen von xml-Dateien
            DsXMLExportVALLERA dsFilePathTOimport = null;

            if (File.Exists(sInOutXMLPath))
                {
                dsFilePathTOimport = new DsXMLExportVALLERA();
                try
                    {
                    dsFilePathTOimport.ReadXml(sInOutXMLPath);
                    }
                catch (Exception)
                    {
                    return false;
                    }
                }
            else
                return false;

            if (!(dsFilePathTOimport.FILES.Rows.Count > 0))
                return false;

            foreach (DsXMLExportVALLERA.FILESRow enumerable in dsFilePathTOimport.FILES.Rows)
                {
                // The files' full names here carry the separator of the platform ('/' under Mono).
                enumerable.DATEINAME = enumerable.DATEINAME.Replace('/', '\\');
                // Keeps the part from the last \Exportfiles\ onward and puts a dot in front, so
                // C:\tmp\x\Exportfiles\p1.tif becomes .\Exportfiles\p1.tif; the importers later
                // strip the leading .\ and resolve the rest against their extraction folder.
                int locIdx = enumerable.DATEINAME.LastIndexOf(@"\Exportfiles\",
                                                              StringComparison.CurrentCultureIgnoreCase);
                enumerable.DATEINAME = @"." + enumerable.DATEINAME.Substring(locIdx);
                }

            try
                {
                // XmlWriteMode.WriteSchema embeds the schema in the file ahead of the data.
                dsFilePathTOimport.WriteXml(sInOutXMLPath, XmlWriteMode.WriteSchema);
                }
            catch (Exception)
                {
                return false;
                }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
        }

        /// <summary>
        ///  Exportbericht
        /// </summary>
        /// <returns></returns>
        /// 

        public string GetExportReport()
        {
            // Returns the shared exporter's report, or an empty string when there is no exporter
            // or no report.
            return (_XMLExporter != null && !string.IsNullOrEmpty(_XMLExporter.GetReport())) 
                ? _XMLExporter.GetReport() : "";
        }

        /// <summary>
        /// Initialisiernug von UD Dokument mit der UDDD2-Datei
        /// </summary>
        /// <param name="sTmpDir"></param>
        /// <param name="ds"></param>
        /// <param name="docRow"></param>
        /// <param name="udDoc"></param>
        /// <param name="bPageBuildingOK"></param>
        private void InitUDDoccument(string sTmpDir, DsXMLExport ds, DsXMLExport.DOCUMENTSRow docRow,
                                     out UDDocument udDoc, out bool bPageBuildingOK)
            {
            // Rebuilds a document's pages from the FILES rows of its HEFT_ID, sorted by SEITENNR.
            // The rows of one page are collected by ART (0 sImgFile, 1 sStdFile, 2 sOCRFile, 3
            // sThmFile, 4 sAnnFile); when the page number changes, the collected set becomes a
            // page if it has an ART 0 file, so a page without one is dropped. bPageBuildingOK
            // turns false when a relative name resolves outside sTmpDir, and that row is skipped.
            udDoc = new UDDocument(_SystemContext);
            DsXMLExport.FILESRow[] fileRows =
                ds.FILES.Select($"HEFT_ID = '{docRow.HEFT_ID}'", "SEITENNR") as DsXMLExport.FILESRow[];
            int pageNr = -1;
            bPageBuildingOK = true;
            string sImgFile = null, sStdFile = null, sOCRFile = null, sThmFile = null, sAnnFile = null;

            foreach (DsXMLExport.FILESRow fileRow in fileRows)
                {
                // Example: the rows (page 1, ART 0), (page 1, ART 3), (page 2, ART 0) add page 1
                // with its sImgFile and sThmFile when the third row arrives, and page 2 after the
                // loop.
                if (pageNr != fileRow.SEITENNR)
                    {
                    pageNr = fileRow.SEITENNR;
                    if (!string.IsNullOrEmpty(sImgFile))
                        {
                        if (!udDoc.AddPage(sImgFile, sStdFile, sOCRFile, sThmFile, sAnnFile))
                            {
                            }
                        sAnnFile = null;
                        sThmFile = null;
                        sOCRFile = null;
                        sStdFile = null;
                        sImgFile = null;
                        }
                    }
                string sFileName = fileRow.DATEINAME.Substring(1);

                // Rooted names only contribute their file name, which is placed in sTmpDir when it
                // already ends with Exportfiles and in sTmpDir\Exportfiles otherwise.
                bool isPathRooted = Path.IsPathRooted(fileRow.DATEINAME);
                string sFilePath = "";
                if (isPathRooted)
                    {
                    string sLast11 = sTmpDir.Substring((sTmpDir.Length - 11), 11).ToUpper();
                    if (sTmpDir.Length < 11 || sTmpDir.Substring((sTmpDir.Length - 11), 11).ToUpper() ==
                        "Exportfiles".ToUpper())
                        {
                        sFilePath = Path.Combine(sTmpDir, Path.GetFileName(fileRow.DATEINAME.Substring(1)));
                        }
                    else
                        {
                        sFilePath = Path.Combine(sTmpDir, "Exportfiles", Path.GetFileName(fileRow.DATEINAME.Substring(1)));
                        }
                    }
                else
                    {
                    // Relative names look like .\Exportfiles\name; dropping the first two
                    // characters leaves Exportfiles\name, which is combined with sTmpDir and must
                    // stay inside it.
                    sFilePath = Path.Combine(sTmpDir, fileRow.DATEINAME.Substring(2));
                    if (!IsPathInsideDir(sTmpDir, sFilePath))
                        {
                        bPageBuildingOK = false;
                        continue;
                        }
                    }
                // ART values other than 0 to 4 are ignored.
                switch (fileRow.ART)
                    {
                    case 0:
                        sImgFile = sFilePath;
                        break;
                    case 1:
                        sStdFile = sFilePath;
                        break;
                    case 2:
                        sOCRFile = sFilePath;
                        break;
                    case 3:
                        sThmFile = sFilePath;
                        break;
                    case 4:
                        sAnnFile = sFilePath;
                        break;
                    }
                }
            // The last page is added after the loop, since no later change of page number triggers
            // it.
            if (!string.IsNullOrEmpty(sImgFile))
                {
                    udDoc.AddPage(sImgFile, sStdFile, sOCRFile, sThmFile, sAnnFile);
                    sAnnFile = null;
                    sThmFile = null;
                    sOCRFile = null;
                    sStdFile = null;
                    sImgFile = null;
                }

            }

        /// <summary>
        /// Same page reconstruction as InitUDDoccument, for the VALLERA dataset types used by .UDD3
        /// files.
        /// </summary>
        private void InitUDDoccumentVALLERA(string sTmpDir, DsXMLExportVALLERA ds, DsXMLExportVALLERA.DOCUMENTSRow docRow,
                                     out UDDocument udDoc, out bool bPageBuildingOK)
            {
            udDoc = new UDDocument(_SystemContext);
            DsXMLExportVALLERA.FILESRow[] fileRows =
                ds.FILES.Select($"HEFT_ID = '{docRow.HEFT_ID}'", "SEITENNR") as DsXMLExportVALLERA.FILESRow[];
            int pageNr = -1;
            bPageBuildingOK = true;
            string sImgFile = null, sStdFile = null, sOCRFile = null, sThmFile = null, sAnnFile = null;

            foreach (DsXMLExportVALLERA.FILESRow fileRow in fileRows)
                {
                if (pageNr != fileRow.SEITENNR)
                    {
                    pageNr = fileRow.SEITENNR;
                    if (!string.IsNullOrEmpty(sImgFile))
                        {
                        if (!udDoc.AddPage(sImgFile, sStdFile, sOCRFile, sThmFile, sAnnFile))
                            {
                            }
                        sAnnFile = null;
                        sThmFile = null;
                        sOCRFile = null;
                        sStdFile = null;
                        sImgFile = null;
                        }
                    }
                string sFileName = fileRow.DATEINAME.Substring(1);

                bool isPathRooted = Path.IsPathRooted(fileRow.DATEINAME);
                string sFilePath = "";
                if (isPathRooted)
                    {
                    string sLast11 = sTmpDir.Substring((sTmpDir.Length - 11), 11).ToUpper();
                    if (sTmpDir.Length < 11 || sTmpDir.Substring((sTmpDir.Length - 11), 11).ToUpper() ==
                        "Exportfiles".ToUpper())
                        {
                        sFilePath = Path.Combine(sTmpDir, Path.GetFileName(fileRow.DATEINAME.Substring(1)));
                        }
                    else
                        {
                        sFilePath = Path.Combine(sTmpDir, "Exportfiles", Path.GetFileName(fileRow.DATEINAME.Substring(1)));
                        }
                    }
                else
                    {
                    sFilePath = Path.Combine(sTmpDir, fileRow.DATEINAME.Substring(2));
                    if (!IsPathInsideDir(sTmpDir, sFilePath))
                        {
                        bPageBuildingOK = false;
                        continue;
                        }
                    }
                switch (fileRow.ART)
                    {
                    case 0:
                        sImgFile = sFilePath;
                        break;
                    case 1:
                        sStdFile = sFilePath;
                        break;
                    case 2:
                        sOCRFile = sFilePath;
                        break;
                    case 3:
                        sThmFile = sFilePath;
                        break;
                    case 4:
                        sAnnFile = sFilePath;
                        break;
                    }
                }
            if (!string.IsNullOrEmpty(sImgFile))
                {
                if (!udDoc.AddPage(sImgFile, sStdFile, sOCRFile, sThmFile, sAnnFile))
                    {
                    }
                sAnnFile = null;
                sThmFile = null;
                sOCRFile = null;
                sStdFile = null;
                sImgFile = null;
                }
            }

        /// <summary>
        /// Opens a UDD2 exchange source as a DsXMLExport. A file named Export.xml is read in place
        /// and sOutPutDir is set to its Exportfiles folder; any other file is unzipped into
        /// sOutPutDir. Either way Export.xml and an Exportfiles folder must exist. bReadXmlOk
        /// becomes true only at the end, and ds is null on every failure, with the reason in
        /// sMessage.
        /// </summary>
        public static DsXMLExport GetXMLExportDataSet(string sUDD2FileName, ref string sOutPutDir,
                                                      out string sMessage, out bool bReadXmlOk)
            {
            bReadXmlOk = false;
            sMessage = "";
            DsXMLExport ds = null;

            string sXMLExport = String.Empty;
            string sSubDir = String.Empty;
            bool bXmlDirectImport = false;

            string strError = @"Die Importdaten konnten nicht gelesen werden.";
            // The name test ignores case, so export.xml also selects the direct mode.
            if (Path.GetFileName(sUDD2FileName).ToUpper() == "EXPORT.XML")
                {
                bXmlDirectImport = true;
                sOutPutDir = Path.Combine(Path.GetDirectoryName(sUDD2FileName), "Exportfiles");
                sXMLExport = $@"{Path.GetDirectoryName(sUDD2FileName)}\Export.xml";
                sSubDir = $@"{Path.GetDirectoryName(sUDD2FileName)}\Exportfiles";
                }
            else
                {
                sXMLExport = $@"{sOutPutDir}\Export.xml";
                sSubDir = $@"{sOutPutDir}\Exportfiles";
                }

            string sXsdPath;
            if (!bXmlDirectImport)
                {
                if (!File.Exists(sUDD2FileName))
                    {
                    sMessage = $"Die UDD-Datei: {sUDD2FileName}\nexistiert nicht.";
                    return ds;
                    }

                // Created on demand; a failed extraction below deletes this folder entirely.
                if (!Directory.Exists(sOutPutDir))
                    Directory.CreateDirectory(sOutPutDir);

                using (ZipFile myzip = ZipFile.Read(sUDD2FileName))
                    {
                    try
                        {
                        foreach (ZipEntry entry in myzip)
                            {
                            // Every entry is checked before anything is extracted, so a single
                            // entry resolving outside the target, such as ..\x, aborts the whole
                            // extraction.
                            if (!IsPathInsideDir(sOutPutDir, Path.Combine(sOutPutDir, entry.FileName)))
                                throw new IOException("Ungültiger Eintrag in der Austauschdatei: " + entry.FileName);
                            }
                        // Existing files in the target are overwritten without asking.
                        myzip.ExtractAll(sOutPutDir, ExtractExistingFileAction.OverwriteSilently);
                        }
                    catch (Exception)
                        {
                        // On any extraction error the target folder is removed, so no partial
                        // extraction is left behind; errors during this cleanup are ignored.
                        try
                            {
                            if (Directory.Exists(sOutPutDir))
                                Directory.Delete(sOutPutDir, true);
                            }
                        catch (Exception) { }
                        sMessage = strError;
                        return ds;
                        }
                    }
                }
            // The schema file is looked up in sOutPutDir, which in direct mode is the Exportfiles
            // folder next to Export.xml.
            sXsdPath = Path.Combine(sOutPutDir, "Export.xsd");
            if (!File.Exists(sXMLExport) || !Directory.Exists(sSubDir))
                {
                sMessage = $"Die angegebene Datei enthält keine Importdaten.\n{sUDD2FileName}";
                return ds;
                }

            try
                {
                // With Export.xsd present the schema is loaded first and the data is read against
                // it; without it ReadXml relies on the typed dataset's own schema.
                if (File.Exists(sXsdPath))
                    {
                    ds = new DsXMLExport();
                    ds.ReadXmlSchema(sXsdPath);
                    ds.ReadXml(sXMLExport);
                    }
                else
                    {
                    ds = new DsXMLExport();
                    ds.ReadXml(sXMLExport);
                    }
                }
            catch (Exception e)
                {
                ds = null;
                sMessage = $"{strError}{Environment.NewLine}{e.Message}";
                return ds;
                }

            bReadXmlOk = true;
            return ds;
            }


        /// <summary>
        /// Same extraction and reading steps as GetXMLExportDataSet, producing the
        /// DsXMLExportVALLERA dataset used for .UDD3 files.
        /// </summary>
        public static DsXMLExportVALLERA GetXMLExportDataSetVALLERA( string sUDD2FileName , ref string sOutPutDir ,
                                                      out string sMessage , out bool bReadXmlOk )
            {
            bReadXmlOk = false;
            sMessage = "";
            DsXMLExportVALLERA ds = null;

            string sXMLExport = String.Empty;
            string sSubDir = String.Empty;
            bool bXmlDirectImport = false;

            string strError = @"Die Importdaten konnten nicht gelesen werden.";
            if( Path.GetFileName( sUDD2FileName ).ToUpper( ) == "EXPORT.XML" ) {
                bXmlDirectImport = true;
                sOutPutDir = Path.Combine( Path.GetDirectoryName( sUDD2FileName ) , "Exportfiles" );
                sXMLExport = $@"{Path.GetDirectoryName( sUDD2FileName )}\Export.xml";
                sSubDir = $@"{Path.GetDirectoryName( sUDD2FileName )}\Exportfiles";
                }
            else {
                sXMLExport = $@"{sOutPutDir}\Export.xml";
                sSubDir = $@"{sOutPutDir}\Exportfiles";
                }

            string sXsdPath;
            if( !bXmlDirectImport ) {
                if( !File.Exists( sUDD2FileName ) ) {
                    sMessage = $"Die UDD-Datei: {sUDD2FileName}\nexistiert nicht.";
                    return ds;
                    }

                if( !Directory.Exists( sOutPutDir ) )
                    Directory.CreateDirectory( sOutPutDir );

                using( ZipFile myzip = ZipFile.Read( sUDD2FileName ) ) {
                    try {
                        foreach( ZipEntry entry in myzip ) {
                            if( !IsPathInsideDir( sOutPutDir , Path.Combine( sOutPutDir , entry.FileName ) ) )
                                throw new IOException( "Ungültiger Eintrag in der Austauschdatei: " + entry.FileName );
                            }
                        myzip.ExtractAll( sOutPutDir , ExtractExistingFileAction.OverwriteSilently );
                        }
                    catch( Exception ) {
                        try {
                            if( Directory.Exists( sOutPutDir ) )
                                Directory.Delete( sOutPutDir , true );
                            }
                        catch( Exception ) { }
                        sMessage = strError;
                        return ds;
                        }
                    }
                }
            sXsdPath = Path.Combine( sOutPutDir , "Export.xsd" );
            if( !File.Exists( sXMLExport ) || !Directory.Exists( sSubDir ) ) {
                sMessage = $"Die angegebene Datei enthält keine Importdaten.\n{sUDD2FileName}";
                return ds;
                }

            try {
                if( File.Exists( sXsdPath ) ) {
                    ds = new DsXMLExportVALLERA( );
                    ds.ReadXmlSchema( sXsdPath );
                    ds.ReadXml( sXMLExport );
                    }
                else {
                    ds = new DsXMLExportVALLERA( );
                    ds.ReadXml( sXMLExport );
                    }
                }
            catch( Exception e ) {
                ds = null;
                sMessage = $"{strError}{Environment.NewLine}{e.Message}";
                return ds;
                }

            bReadXmlOk = true;
            return ds;
            }

        /// <summary>
        /// Reads the header data of an exchange file, defaulting the extraction folder to the user
        /// temp directory from CHelpers.GetUIDTempDir; any exception becomes a failed BoolResult
        /// carrying the full exception text.
        /// </summary>
        public BoolResult GetUDDVorlauf( string sUDD_DateiPfad , out UDD_Vorlauf vorlauf , string sTmpDir = null )
        {
            vorlauf = null;
            try {
                if( sTmpDir == null )
                    sTmpDir = CHelpers.GetUIDTempDir( _UserContext );

                return GetUDDVorlaufWithTmpDir( sUDD_DateiPfad , out vorlauf , sTmpDir );
                }
            catch( Exception ex ) {
                return new BoolResult{ Result = false ,Error = new CManageError( "Fehler im Vorlauf-Prozess für Datei '"+ sUDD_DateiPfad + "' " + Environment.NewLine + ex.ToString( ) ) };
                }
            }

        /// <summary>
        /// Reads an exchange file and fills vorlauf according to its extension, compared without
        /// case: .UDD3 through the VALLERA dataset, .UDD2 through DsXMLExport, and anything else as
        /// NO_UDDType with success. The file is extracted into sTmpDir, which becomes DataDir and
        /// later serves as the base for page files. Exceptions, including a missing BEARBEITER row
        /// or a failed read, end up as a failed result.
        /// </summary>
        public static BoolResult GetUDDVorlaufWithTmpDir( string sUDD_DateiPfad , out UDD_Vorlauf vorlauf , string sTmpDir )
        {
            vorlauf = null;
            try {
                if( !File.Exists( sUDD_DateiPfad ) ) {
                    return new BoolResult
                        {Result = false,Error = new CManageError( "Datei '" + sUDD_DateiPfad + "' existiert nicht." )};
                    }

                string strErrMsg = "";
                bool bReadXmlOk = false;
                // .XML input throws NotSupportedException, which the catch below turns into a
                // failed result.
                if( Path.GetExtension( sUDD_DateiPfad ).ToUpper( ) == ".XML" ) {
                    throw new NotSupportedException( "XML-Zweig implementieren" );

                    }
                else if( Path.GetExtension( sUDD_DateiPfad ).ToUpper( ) == ".UDD3" ) {
                    DsXMLExportVALLERA tmpDs = GetXMLExportDataSetVALLERA( sUDD_DateiPfad , ref sTmpDir , out strErrMsg ,
                                                              out bReadXmlOk );
                    if( !bReadXmlOk ) {
                        string strErrLog = string.IsNullOrEmpty( strErrMsg ) ? "" : Environment.NewLine + strErrMsg;
                        throw new Exception( "XML-Datei konnte nicht gelesen werden. " + strErrLog + " " );
                        }

                    // get uddvorlauf

                    var tmpBEARBEITERRow = (tmpDs.BEARBEITER.Rows[0] as DsXMLExportVALLERA.BEARBEITERRow);
                    // Exactly one MANDANTEN row supplies the mandant data; with none or several,
                    // the header becomes the general entry with mandant -1 and Kanzlei and Betrieb
                    // 0.
                    if( tmpDs.MANDANTEN.Rows.Count == 1 ) {
                        var tmpMANDANTENRow = (tmpDs.MANDANTEN.Rows [0] as DsXMLExportVALLERA.MANDANTENRow);
                        vorlauf = new UDD_Vorlauf {
                            Existed_UDD_DateiPfad = sUDD_DateiPfad ,
                            UDD_Type = UDDType.UDD3 ,
                            DataDir = sTmpDir ,
                            DsData = tmpDs ,
                            MandantNR = tmpMANDANTENRow.MANDANTENNR ,
                            MandantName = tmpMANDANTENRow.BESCHR ,
                            Kanzlei = tmpMANDANTENRow.KANZLEI ,
                            BetriebNr = tmpMANDANTENRow.BETRIEBNR ,
                            BookingPeriod = tmpBEARBEITERRow.BUCHUNGSZEITRAUM ,
                            ExportedOn = tmpBEARBEITERRow.EXPORTIERT_AM , DocCount = tmpDs.DOCUMENTS.Rows.Count ,
                            Benutzername = tmpBEARBEITERRow.NAME ,
                            Benutzerkürzel = tmpBEARBEITERRow.USER
                         };
                        }
                    else {
                        vorlauf = new UDD_Vorlauf {
                            Existed_UDD_DateiPfad = sUDD_DateiPfad ,
                            UDD_Type = UDDType.UDD3 ,
                            DataDir = sTmpDir ,
                            MandantNR = -1 ,
                            MandantName = "-------- Allgemein --------" , Kanzlei = 0 ,
                            BetriebNr = 0 ,
                            DsData = tmpDs ,
                            BookingPeriod = tmpBEARBEITERRow.BUCHUNGSZEITRAUM ,
                            ExportedOn = tmpBEARBEITERRow.EXPORTIERT_AM ,
                            DocCount = tmpDs.DOCUMENTS.Rows.Count ,
                            Benutzername = tmpBEARBEITERRow.NAME ,
                            Benutzerkürzel = tmpBEARBEITERRow.USER
                            };
                        }
                    // TargetARO is the first non-empty SYS_ARO value in the INDEX table, or empty
                    // when there is none.
                    vorlauf.TargetARO = string.Empty;
                    foreach( var row in tmpDs.INDEX.Rows ) {
                        if( String.Equals( ( row as DsXMLExportVALLERA.INDEXRow ).NAME , "SYS_ARO" ) &&
                            !string.IsNullOrEmpty(( row as DsXMLExportVALLERA.INDEXRow ).WERT)) {
                            vorlauf.TargetARO = ( row as DsXMLExportVALLERA.INDEXRow ).WERT;
                            break;
                            }
                        }

                    }
                else if( Path.GetExtension( sUDD_DateiPfad ).ToUpper( ) == ".UDD2" ) {
                    // The UDD2 branch reads the file into vorlauf.DsData and checks success, then
                    // reads it again into tmpDs and replaces vorlauf with a new object built from
                    // that second read.
                    vorlauf = new UDD_Vorlauf {Existed_UDD_DateiPfad = sUDD_DateiPfad , UDD_Type = UDDType.UDD2 };
                    vorlauf.DsData = GetXMLExportDataSet( sUDD_DateiPfad , ref sTmpDir , out strErrMsg ,
                                                          out bReadXmlOk );
                    if( !bReadXmlOk ) {
                        string strErrLog = string.IsNullOrEmpty( strErrMsg ) ? "" : Environment.NewLine + strErrMsg;
                        throw new Exception( "XML-Datei konnte nicht gelesen werden. " + strErrLog + " " );
                        }

                    // get uddvorlauf
                    DsXMLExport tmpDs = GetXMLExportDataSet( sUDD_DateiPfad , ref sTmpDir , out strErrMsg ,
                                                              out bReadXmlOk );
                    var tmpBEARBEITERRow = (tmpDs.BEARBEITER.Rows[0] as DsXMLExport.BEARBEITERRow);
                    if( tmpDs.MANDANTEN.Rows.Count == 1 ) {
                        var tmpMANDANTENRow = (tmpDs.MANDANTEN.Rows [0] as DsXMLExport.MANDANTENRow);
                        vorlauf = new UDD_Vorlauf {
                            Existed_UDD_DateiPfad = sUDD_DateiPfad ,
                            UDD_Type = UDDType.UDD2 ,
                            DataDir = sTmpDir ,
                            DsData = tmpDs ,
                            MandantNR = tmpMANDANTENRow.MANDANTENNR ,
                            MandantName = tmpMANDANTENRow.BESCHR ,
                            Kanzlei = tmpMANDANTENRow.KANZLEI ,
                            BetriebNr = tmpMANDANTENRow.BETRIEBNR ,
                            BookingPeriod = tmpBEARBEITERRow.BUCHUNGSZEITRAUM ,
                            ExportedOn = tmpBEARBEITERRow.EXPORTIERT_AM ,
                            DocCount = tmpDs.DOCUMENTS.Rows.Count ,
                            Benutzername = tmpBEARBEITERRow.NAME ,
                            Benutzerkürzel = tmpBEARBEITERRow.USER
                            };
                        }
                    else
                        {
                        vorlauf = new UDD_Vorlauf {
                            Existed_UDD_DateiPfad = sUDD_DateiPfad ,
                            UDD_Type = UDDType.UDD2 ,
                            DataDir = sTmpDir ,MandantNR = -1 ,
                            MandantName = "-------- Allgemein --------" ,
                            Kanzlei = 0 , BetriebNr = 0 ,
                            DsData = tmpDs ,
                            BookingPeriod = tmpBEARBEITERRow.BUCHUNGSZEITRAUM ,
                            ExportedOn = tmpBEARBEITERRow.EXPORTIERT_AM ,
                            DocCount = tmpDs.DOCUMENTS.Rows.Count ,
                            Benutzername = tmpBEARBEITERRow.NAME ,
                            Benutzerkürzel = tmpBEARBEITERRow.USER
                            };
                        }
                    vorlauf.TargetARO = string.Empty;
                    foreach( var row in tmpDs.INDEX.Rows ) {
                        if( String.Equals( ( row as DsXMLExport.INDEXRow ).NAME , "SYS_ARO" ) &&

                            !string.IsNullOrEmpty( ( row as DsXMLExport.INDEXRow ).WERT)) {
                            vorlauf.TargetARO = ( row as DsXMLExport.INDEXRow ).WERT;
                            break;
                            }
                        }


                    }
                else {
                    // Unknown extensions are not rejected here; callers see NO_UDDType, and the
                    // import switch does nothing for it.
                    vorlauf = new UDD_Vorlauf { Existed_UDD_DateiPfad = sUDD_DateiPfad , UDD_Type = UDDType.NO_UDDType };
                    }
                return new BoolResult { Result = true , Error = null };
                }
            catch( Exception ex ) {
                return new BoolResult { Result = false,Error = new CManageError( "Fehler im Vorlauf-Prozess für Datei '"+ sUDD_DateiPfad + "' " + Environment.NewLine + ex.ToString( ) ) };
                }
            }

        /// <summary>
        /// Imports an exchange file straight into the archive. It builds an importer without Fibu
        /// and with document-state updates, reads the header and lets the user confirm it in a
        /// dialog when dialog resources are enabled. It then runs the UDD2 or UDD3 archive import
        /// under a cancelable progress dialog or directly. Returns the number of imported
        /// documents, and the user temp directory is deleted in every case.
        /// </summary>
        public static int ImportExchangeFileInUa_Ext(CSystemContext systemContext, CUserContext userContext, string sImpFieleName,
            out string sMessage, out Dictionary<string, string> resArchivIDs, bool bRevision)
            {
            int nRetValue = 0;
            sMessage = "";
            resArchivIDs = new Dictionary<string, string>();
            CMandantContext mandantContext = CMandantContext.GetDefaultMandantObject(systemContext, userContext);
            string sTmpDir = CHelpers.GetUIDTempDir(userContext);
            CUDD2 uddImporter = new CUDD2(systemContext, userContext, mandantContext, sTmpDir, null, true, UniarchModul.UA);
            Dictionary<string, string> resArchivIDs_Local = new Dictionary<string, string>();
            try
                {
                try
                    {
                    string sOutMessage = "";
                    UDD_Vorlauf vorlauf = new UDD_Vorlauf();
                    // A failed header read returns 0, with the error text appended when one is
                    // available.
                    BoolResult vorlaufResult = uddImporter.GetUDDVorlauf(sImpFieleName, out vorlauf, sTmpDir);
                    if (!BoolResult.ToBool(vorlaufResult))
                        {
                        string sErrMsg = $"Fehler beim Initialisieren vom Import-Vorlauf aus der Datei: {sImpFieleName}.";
                        if (vorlaufResult.Error != null && !string.IsNullOrEmpty(vorlaufResult.Error.ErrorMsg))
                            sMessage = sErrMsg + Environment.NewLine + vorlaufResult.Error.ErrorMsg;
                        else
                            sMessage = sErrMsg;
                        resArchivIDs = new Dictionary<string, string>();
                        return 0;
                        }

                    if (systemContext.Resources.UseDialogResources)
                        {
                        DlgUddImportVorlauf dlgVorlauf = new DlgUddImportVorlauf(systemContext.Data.GetBaseSystemContext(), vorlauf,
                                                                                  userContext.Data.StrKuerzel, userContext.Data.StrUserName);
                        // Cancelling the dialog returns 0 with a cancel message.
                        if (dlgVorlauf.ShowDialog() == DialogResult.Cancel)
                            {
                            sMessage = "Der Vorgang wurde abgebrochen.";
                            resArchivIDs = new Dictionary<string, string>();
                            return 0;
                            }
                        }

                    // The import is wrapped as a DoWorkEventHandler so it can be handed to the
                    // progress dialog; results come back through variables captured by the lambda.
                    DoWorkEventHandler importWork = (sender, e) =>
                        {
                        // NO_UDDType leaves the count at 0, which produces the failure message
                        // below.
                        switch (vorlauf.UDD_Type)
                            {
                            case UDDType.NO_UDDType:
                                break;
                            case UDDType.UDD2:
                                nRetValue = uddImporter.ImportUDD2_UA_VL(vorlauf, bRevision, sender as BackgroundWorker, e, resArchivIDs_Local, ref sOutMessage);
                                break;
                            case UDDType.UDD3:
                                nRetValue = uddImporter.ImportUDD3_UA_VL(vorlauf, bRevision, sender as BackgroundWorker, e, resArchivIDs_Local, ref sOutMessage);
                                break;
                            }
                        };

                    // Without dialog resources the work runs synchronously with null sender and
                    // arguments; the archive import methods accept a null worker and then skip
                    // progress and cancellation.
                    if (systemContext.Resources.UseDialogResources)
                        BusyIndicator.ShowDlgProgressCancelable(importWork, 0, vorlauf.DocCount, 1, 250, (DlgProgressCancelable.ProgressChangedEventHandlerExt)null);
                    else
                        importWork(null, null);

                    resArchivIDs = resArchivIDs_Local;
                    // Any count above zero counts as success and passes the import's own messages
                    // on; zero puts a failure line in front of them.
                    if (nRetValue > 0)
                        sMessage = sOutMessage;
                    else
                        sMessage = $"Der Import ist fehlgeschlagen!\n\n{sOutMessage}\n";
                    }
                catch (Exception ex)
                    {
                    sMessage = sMessage + $"Der Import ist fehlgeschlagen!\n{ex.Message}\n";
                    }
                }
            finally
                {
                // Removes the whole user temp directory from CHelpers.GetUIDTempDir, including the
                // extracted exchange file; deletion errors are ignored.
                if (Directory.Exists(sTmpDir))
                    {
                    try
                        {
                        Directory.Delete(sTmpDir, true);
                        }
                    catch (Exception) { }
                    }
                }
            return nRetValue;
            }

        /// <summary>
        /// Casts every stack item to CFolder and groups all their documents by ZielARO.
        /// </summary>
        private static Dictionary<string, List<CCapUDDocument>> GetAROSortedDictionaryFromStack(CStack stack)
            {
            CFolder[] arrFolders = stack.ItemCollection.Cast<CFolder>().ToArray();
            return GetAROSortedDictionaryFromFolders(arrFolders);
            }

        /// <summary>
        /// Collects the documents of all folders in folder order before grouping them.
        /// </summary>
        private static Dictionary<string, List<CCapUDDocument>> GetAROSortedDictionaryFromFolders(CFolder[] arrFolders)
            {
            List<CCapUDDocument> lDocuments = new List<CCapUDDocument>();
            foreach (CFolder folder in arrFolders)
                {
                foreach (CCapUDDocument document in folder.ItemCollection)
                    {
                    lDocuments.Add(document);
                    }
                }
            return GetAROSortedDictionaryFromDocuments(lDocuments.ToArray());
            }

        /// <summary>
        /// Groups documents by ZielARO using an exact, case-sensitive key; documents keep their
        /// original order inside each group.
        /// </summary>
        private static Dictionary<string, List<CCapUDDocument>> GetAROSortedDictionaryFromDocuments(CCapUDDocument[] arrDocuments)
            {
            Dictionary<string, List<CCapUDDocument>> aroDict = new Dictionary<string, List<CCapUDDocument>>();
            foreach (CCapUDDocument document in arrDocuments)
                {
                if (!aroDict.ContainsKey(document.ZielARO))
                    {
                    List<CCapUDDocument> lAroDocuments = new List<CCapUDDocument>();
                    lAroDocuments.Add(document);
                    aroDict.Add(document.ZielARO, lAroDocuments);
                    }
                else
                    {
                    aroDict[document.ZielARO].Add(document);
                    }
                }
            return aroDict;
            }

        /// <summary>
        /// Header data of an exchange file, filled by GetUDDVorlaufWithTmpDir and shown for
        /// confirmation; the attributes control how a PropertyGrid displays each property (caption,
        /// description, category, read-only or hidden).
        /// </summary>
        public class UDD_Vorlauf
        {
            [DisplayName("Austauschdatei")]
            [Description("Pfad zur Austauschdatei")]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string Existed_UDD_DateiPfad { get; set; }

            [DisplayName( "Austauschdatei Typ" )]
            [Description( "Austauschdatei Typ" )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public UDDType UDD_Type { get; set; }
            /// <summary>
            /// Folder the exchange file was extracted into; the archive import resolves page file
            /// paths against it.
            /// </summary>
            [DisplayName("Datenauslagerung")]
            [Description( "Datenauslagerung" )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string DataDir { get; set; }
            /// <summary>
            /// -1 marks a file without exactly one MANDANTEN row.
            /// </summary>
            [DisplayName("Mandantennummer")]
            [Description( "Nummer des Mandanten" )]
            [Category( "Mandant" )]
            public int MandantNR { get; set; }

            [DisplayName( "Mandantenname" )]
            [Description( "Name des Mandanten" )]
            [Category( "Mandant" )]
            public string MandantName { get; set; }

            [DisplayName( "Kanzleinummer" )]
            [Description( "Kanzleinummer" )]
            [Category( "Mandant" )]
            public int Kanzlei { get; set; }

            [DisplayName( "Betriebnummer" )]
            [Description( "Betriebnummer" )]
            [Category( "Mandant" )]
            public int BetriebNr { get; set; }

            /// <summary>
            /// Holds a DsXMLExport for UDD2 or a DsXMLExportVALLERA for UDD3; the archive importers
            /// cast it to the type they expect.
            /// </summary>
            [Browsable( false )]
            public object DsData { get; set; }

            [DisplayName( "Anzahl der Dokumente" )]
            [Description( "Anzahl der Dokumente in der Austauschdatei." )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public int DocCount { get; set; }

            [DisplayName( "Benutzerkürzel" )]
            [Description( "Erstellerkürzel von Austauschdatei." )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string Benutzerkürzel { get; set; }

            [DisplayName( "Benutzername" )]
            [Description( "Erstellername von Austauschdatei." )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string Benutzername { get; set; }

            /// <summary>
            /// Expected as date and time separated by a space, since SaveForeRunInDb splits it
            /// there into two parts.
            /// </summary>
            [DisplayName( "Exportiert Am" )]
            [Description( "Erstellungsdatum von Austauschdatei." )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string ExportedOn { get; set; }

            [DisplayName( "Buchungszeitraum" )]
            [Description( "Buchungszeitraum" )]
            [Category( "Allgemein" )]
            [ReadOnly( true )]
            public string BookingPeriod { get; set; }

            /// <summary>
            /// When set, the archive import replaces the eight-digit mandant segment of every
            /// SYS_ARO value with this mandant number.
            /// </summary>
            [Browsable( false )]
            public Mnd4Imp MandantForImport { get; set; }

            /// <summary>
            /// First non-empty SYS_ARO value found in the file.
            /// </summary>
            [DisplayName("Ziel ARO")]
            [Description("Ziel (Archiv:Regal:Ordner)")]
            [Category("Allgemein")]
            [ReadOnly(true)]
            public string TargetARO { get; set; }
        }

            /// <summary>
            /// Mandant chosen for the archive import; the importers here read its MandantNR.
            /// </summary>
            public class Mnd4Imp
            {
                public int MandantNR { get; set; }
                public int KanzleiNr { get; set; }
            }

            /// <summary>
            /// Kind of exchange file; the numeric values match the digit in the name, and ToString
            /// yields UDD2 or UDD3 for the history text written by SaveForeRunInDb.
            /// </summary>
            public enum UDDType : int
            {
                NO_UDDType = 0,
                UDD2 = 2,
                UDD3 = 3,
            }
        #endregion

        #region IMPORT_UD

        /// <summary>
        /// Prüfung Mandantendaten
        /// </summary>
        /// <param name="smStapelManager"></param>
        /// <param name="ds"></param>
        /// <param name="sOutMsg"></param>
        /// <returns></returns>
        public static bool CheckMandantDaten(CStackManager smStapelManager, DsXMLExport ds, out string sOutMsg)
            {
            // Checks the file's mandant against the stack manager's mandant without producing the
            // detailed refusal text.
            sOutMsg = "";

           return CurrentMandInMandTableCheck(smStapelManager, out sOutMsg, ds.MANDANTEN, false);

            }

        /// <summary>
        /// VALLERA counterpart of CheckMandantDaten, also without the refusal text.
        /// </summary>
        public static bool CheckMandantDatenVALLERA( CStackManager smStapelManager , DsXMLExportVALLERA ds , out string sOutMsg )
        {
            sOutMsg = "";

            return CurrentMandInMandTableCheckVALLERA( smStapelManager , out sOutMsg , ds.MANDANTEN , false );
            }


            /// <summary>
            /// Compares the first MANDANTEN row with the current mandant: mandant number, Kanzlei
            /// and Betrieb number must all match. An empty table fails with its own message; a
            /// mismatch fails, with the refusal text only when bWhithMessage is set.
            /// </summary>
            private static bool CurrentMandInMandTableCheck(CStackManager smStapelManager, out string sMessage, 
                DsXMLExport.MANDANTENDataTable MandatenTab, bool bWhithMessage = true)
                {
                sMessage = "";
                bool retVal = true;

                if (!(MandatenTab.Rows.Count > 0))
                {
                    sMessage = "Fehler beim Ermitteln der UDD3 Mandantendaten.";
                    retVal = false;
                }
                else
                {
                    DsXMLExport.MANDANTENRow enumerable = MandatenTab.Rows[0] as DsXMLExport.MANDANTENRow;

                    if (!( smStapelManager.MandantContext.Data.MandantNr == enumerable.MANDANTENNR
                        && smStapelManager.MandantContext.Data.Kanzlei == enumerable.KANZLEI
                        && enumerable.BETRIEBNR == smStapelManager.MandantContext.Data.GlbBetriebNr))
                        {
                        if( bWhithMessage ) {
                            sMessage = GetMandImportNotAllowMsg( enumerable.MANDANTENNR , enumerable.KANZLEI ,
                                                                enumerable.BETRIEBNR );
                            }
                        retVal = false;
                        }
                    }
                return retVal;
                }

        /// <summary>
        /// VALLERA counterpart with the same three-way comparison and the same message rules.
        /// </summary>
        public static bool CurrentMandInMandTableCheckVALLERA( CStackManager smStapelManager , out string sMessage ,
    DsXMLExportVALLERA.MANDANTENDataTable MandatenTab , bool bWhithMessage = true )
        {
            sMessage = "";
            bool retVal = true;

            if( !( MandatenTab.Rows.Count > 0 ) ) {
                sMessage = "Fehler beim Ermitteln der UDD2 Mandantendaten.";
                retVal = false;
                }
            else {
                DsXMLExportVALLERA.MANDANTENRow enumerable = MandatenTab.Rows[0] as DsXMLExportVALLERA.MANDANTENRow;

                if( !( smStapelManager.MandantContext.Data.MandantNr == enumerable.MANDANTENNR
                    && smStapelManager.MandantContext.Data.Kanzlei == enumerable.KANZLEI
                    && enumerable.BETRIEBNR == smStapelManager.MandantContext.Data.GlbBetriebNr ) ) {
                    if( bWhithMessage ) {
                        sMessage = GetMandImportNotAllowMsg( enumerable.MANDANTENNR , enumerable.KANZLEI ,
                                                            enumerable.BETRIEBNR );
                        }
                    retVal = false;
                    }
                }
            return retVal;
            }

        /// <summary>
        /// Builds a refusal text in aligned columns: {0,-15} left-aligns the label in 15 characters
        /// and {1,8} right-aligns the number in 8, so mandant 42 gives UDD2 MandantNr  :      42.
        /// The Kanzlei and Betrieb lines appear only for values above zero.
        /// </summary>
        public static string GetMandImportNotAllowMsg(int nUDD2MandNr, int nUDD2Kanzlei, int nUDD2BetriebNr)
            {
            StringBuilder strB = new StringBuilder();
            strB.AppendLine("Import für aktuellen Mandant unzulässig.");
            strB.AppendFormat("{0,-15} :{1,8}\n", "UDD2 MandantNr", nUDD2MandNr);
            if (nUDD2Kanzlei > 0)
                strB.AppendFormat("{0,-15} :{1,8}\n", "UDD2 KanzleiNr", nUDD2Kanzlei);
            if (nUDD2BetriebNr > 0)
                strB.AppendFormat("{0,-15} :{1,8}\n", "UDD2 BetriebNr", nUDD2BetriebNr);

            return strB.ToString();
        }

        /// <summary>
        /// Builds a summary of a UDD2 dataset for display and returns its ARO through sUdd2ARO.
        /// Without a BEARBEITER row nothing is produced and sUdd2ARO keeps the value passed in.
        /// </summary>
        public static string GetUdd2Info( DsXMLExport ds , UniarchModul mod, ref string sUdd2ARO )
            {
            if (ds == null)
                return string.Empty;

            StringBuilder strb = new StringBuilder();
            if (ds.BEARBEITER.Rows.Count > 0)
                {
                strb.AppendLine($"Ersteller: {(ds.BEARBEITER.Rows[0] as DsXMLExport.BEARBEITERRow).NAME}");
                strb.AppendLine($"Erstellt am : {(ds.BEARBEITER.Rows[0] as DsXMLExport.BEARBEITERRow).EXPORTIERT_AM } ");
                strb.AppendLine($"Zeitraum : {(ds.BEARBEITER.Rows[0] as DsXMLExport.BEARBEITERRow).BUCHUNGSZEITRAUM } ");
                strb.AppendLine($"Anzahl der Dokumenten : {ds.DOCUMENTS.Rows.Count.ToString( ) } ");

                // The ARO shown is the first SYS_ARO value, or Undefiniert when none exists or
                // when any other SYS_ARO value differs from it, ignoring case.
                string sARO = "Undefiniert";
                DsXMLExport.INDEXRow dsARORow = (ds.INDEX).FirstOrDefault(f => f.NAME == "SYS_ARO");
                if (dsARORow != null)
                {
                    sARO = dsARORow.WERT;
                }

                var lstARO = ds.INDEX.Where(p => p.NAME == "SYS_ARO" && p.WERT.ToUpper() != sARO.ToUpper());
                if (lstARO.ToArray().Length > 0)
                    {
                    sARO = "Undefiniert";
                    }
                strb.AppendLine($"Archivordner : {sARO} ");
                sUdd2ARO = sARO;
                // The mandant line is added only in the DMS module, with the number padded to five
                // digits, so 42 shows as 00042.
                if ( mod == UniarchModul.DMS ) {
                    if (ds.MANDANTEN.Rows.Count > 0)
                        {
                        DsXMLExport.MANDANTENRow mand = ds.MANDANTEN.Rows[0] as DsXMLExport.MANDANTENRow;
                        strb.AppendLine(
                                $"Mandant : {mand.MANDANTENNR.ToString( "00000" ) } - {mand.BESCHR} ");
                        }
                    }

                }
            return strb.ToString( );
            }

        /// <summary>
        /// Builds a UDDocIndex for one document row. The file's HEFT_ID is first checked against
        /// the local index: ERROR or EXIST_LINKED make the build fail, EXIST_NO_LINKED deletes the
        /// leftover index and booking rows, NO_EXIST goes on. Split rows are copied with sNewHeftId
        /// as owner, the index fields are the dictionary passed in, and FolderNameIntern comes from
        /// SYS_ARO. Any exception yields a null docIndex and bIndexBuildingOk false.
        /// </summary>
        private void BuildUDDocIndex( DsXMLExport ds , DsXMLExport.DOCUMENTSRow docRow , string sFilterExpression ,
                                     Dictionary<string , string> dicUdIndex , string sNewHeftId, 
                                     out UDDocIndex docIndex ,
                                     out bool bIndexBuildingOk )
            {
            bIndexBuildingOk = true;
            OdbcConnection conn = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
            try {

                conn.Open( );
                var idxChekcRs = SysDocIndex.CheckIndex( docRow.HEFT_ID , conn );
                switch( idxChekcRs ) {
                    case SysDocIndex.IndexCheckRet.ERROR:
                    case SysDocIndex.IndexCheckRet.EXIST_LINKED:
                        throw new Exception( );

                    case SysDocIndex.IndexCheckRet.EXIST_NO_LINKED:
                        // DeleteDocIndexFromDB opens its own connection, separate from the one
                        // used for the check.
                        DeleteDocIndexFromDB( docRow.HEFT_ID );
                        break;
                    case SysDocIndex.IndexCheckRet.NO_EXIST:
                        break;
                    }

                docIndex = new UDDocIndex( _SystemContext );
                DsXMLExport.SplitRow[ ] Split =
                    ( ds.Split.Select( sFilterExpression )
                      as DsXMLExport.SplitRow[ ] );
                foreach( DsXMLExport.SplitRow row in Split ) {
                    dSBewegungsDaten.SYS_BU_SPLITRow spNewRow = docIndex.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow( );
                    spNewRow.HEFT_ID = sNewHeftId;
                    spNewRow.GKONTO = row.GKONTO;
                    spNewRow.SL_BU = row.SLBU;
                    spNewRow.BRUTTO = row.BRUTTO;
                    spNewRow.NETTO = row.NETTO;
                    spNewRow.MWST = row.MWST;
                    spNewRow.BUTEXT = !row.IsTEXTNull( ) ? row.TEXT : "";
                    spNewRow.KOST1 = row.KOST_1;
                    spNewRow.KOST2 = row.KOST_2;
                    spNewRow.KOSTMENGE = row.KOSTMENGE;
                    spNewRow.BELEGFELD2 = row.BELEGFELD_2;
                    spNewRow.SPLITNR = row.SPLITNR;
                    docIndex.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow( spNewRow );
                    }

                docIndex.IndexFields = dicUdIndex;
                docIndex.FolderNameIntern = dicUdIndex.ContainsKey( "SYS_ARO" ) ? dicUdIndex["SYS_ARO"] : "";
                }
            catch( Exception ) {
                bIndexBuildingOk = false;
                docIndex = null;
                }
            finally {
                if( conn.State == ConnectionState.Open )
                    conn.Close( );
                }
            }

        /// <summary>
        /// Importieren von den UDD2 Indexdaten für ein UDD2-Dokument in einem DsXml-Datenset
        /// </summary>
        /// <param name="docRow"></param>
        /// <param name="ds"></param>
        /// <param name="sFilterExpression"></param>
        /// <returns></returns>
        private void BuildUDDocIndexVALLERA( DsXMLExportVALLERA ds , DsXMLExportVALLERA.DOCUMENTSRow docRow , string sFilterExpression ,
                                     Dictionary<string , string> dicUdIndex , string sNewHeftId , 
                                     out UDDocIndex docIndex ,
                                     out bool bIndexBuildingOk
            )
            {
            // VALLERA counterpart of BuildUDDocIndex that also sets DocUID to sNewHeftId and
            // copies UKNR, the split GUID and the SYS_STRING and SYS_DATUM columns, each optional
            // column only when it is not null in the file.
            bIndexBuildingOk = true;

            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try {
                conn.Open( );
                var idxChekcRs = SysDocIndex.CheckIndex( docRow.HEFT_ID , conn );
                switch( idxChekcRs ) {
                    case SysDocIndex.IndexCheckRet.ERROR:
                    case SysDocIndex.IndexCheckRet.EXIST_LINKED:
                        throw new Exception( );

                    case SysDocIndex.IndexCheckRet.EXIST_NO_LINKED:
                        DeleteDocIndexFromDB( docRow.HEFT_ID );
                        break;
                    case SysDocIndex.IndexCheckRet.NO_EXIST:
                        break;
                    }
                docIndex = new UDDocIndex(_SystemContext);
                docIndex.DocUID = sNewHeftId;
                DsXMLExportVALLERA.SplitRow[ ] Split =
                    ( ds.Split.Select( sFilterExpression ) as DsXMLExportVALLERA.SplitRow[ ] );
                foreach( DsXMLExportVALLERA.SplitRow row in Split ) {
                    dSBewegungsDaten.SYS_BU_SPLITRow spNewRow = docIndex.Sys_bu_SplitDataTable.NewSYS_BU_SPLITRow( );
                    spNewRow.HEFT_ID = sNewHeftId;
                    spNewRow.GKONTO = row.GKONTO;
                    spNewRow.SL_BU = row.SLBU;
                    spNewRow.BRUTTO = row.BRUTTO;
                    spNewRow.NETTO = row.NETTO;
                    spNewRow.MWST = row.MWST;
                    spNewRow.BUTEXT = !row.IsTEXTNull( ) ? row.TEXT : "";
                    spNewRow.KOST1 = row.KOST_1;
                    spNewRow.KOST2 = row.KOST_2;
                    spNewRow.KOSTMENGE = row.KOSTMENGE;
                    spNewRow.BELEGFELD2 = row.BELEGFELD_2;
                    spNewRow.SPLITNR = row.SPLITNR;

                    spNewRow.UKNR = row.UKNR ;
                    if( !row.IsBU_SLPIT_GUIDNull( ) ) spNewRow.BU_SLPIT_GUID = row.BU_SLPIT_GUID;
                    if( !row.IsSYS_STRING_01Null( ) ) spNewRow.SYS_STRING_01 = row.SYS_STRING_01;
                    if( !row.IsSYS_STRING_02Null( ) ) spNewRow.SYS_STRING_02 = row.SYS_STRING_02;
                    if( !row.IsSYS_STRING_03Null( ) ) spNewRow.SYS_STRING_03 = row.SYS_STRING_03;
                    if( !row.IsSYS_STRING_04Null( ) ) spNewRow.SYS_STRING_04 = row.SYS_STRING_04;
                    if( !row.IsSYS_STRING_05Null( ) ) spNewRow.SYS_STRING_05 = row.SYS_STRING_05;
                    if( !row.IsSYS_STRING_06Null( ) ) spNewRow.SYS_STRING_06 = row.SYS_STRING_06;
                    if( !row.IsSYS_STRING_07Null( ) ) spNewRow.SYS_STRING_07 = row.SYS_STRING_07;
                    if( !row.IsSYS_STRING_08Null( ) ) spNewRow.SYS_STRING_08 = row.SYS_STRING_08;
                    if( !row.IsSYS_STRING_09Null( ) ) spNewRow.SYS_STRING_09 = row.SYS_STRING_09;
                    if( !row.IsSYS_STRING_10Null( ) ) spNewRow.SYS_STRING_10 = row.SYS_STRING_10;
                    if( !row.IsSYS_DATUM_01Null( ) ) spNewRow.SYS_DATUM_01 = row.SYS_DATUM_01;
                    if( !row.IsSYS_DATUM_02Null( ) ) spNewRow.SYS_DATUM_02 = row.SYS_DATUM_02;
                    if( !row.IsSYS_DATUM_03Null( ) ) spNewRow.SYS_DATUM_03 = row.SYS_DATUM_03;
                    if( !row.IsSYS_DATUM_04Null( ) ) spNewRow.SYS_DATUM_04 = row.SYS_DATUM_04;
                    if( !row.IsSYS_DATUM_05Null( ) ) spNewRow.SYS_DATUM_05 = row.SYS_DATUM_05;

                    docIndex.Sys_bu_SplitDataTable.AddSYS_BU_SPLITRow( spNewRow );
                    }

                docIndex.IndexFields = dicUdIndex;
                docIndex.FolderNameIntern = dicUdIndex.ContainsKey( "SYS_ARO" ) ? dicUdIndex["SYS_ARO"] : "";
                }
            catch( Exception ) {
                bIndexBuildingOk = false;
                docIndex = null;
                return;
                }
            finally {
                if( conn.State == ConnectionState.Open )
                    conn.Close( );
                }
            }

        /// <summary>
        /// Imports a UDD2 exchange file into a new folder of the current stack. After extraction
        /// and the module checks (mandant match for DMS, a single writable ARO for CAP), each
        /// document is skipped if already present, rebuilt from its pages, turned into a stack
        /// document, renamed, indexed, checked and locked. Returns the number of imported
        /// documents; problems per document are collected in sMessage, and any exception returns 0.
        /// </summary>
        public int ImportUDD2_UD(string sUDD2FileName, CStackManager smStapelManager, out string sMessage)
        {
            sMessage = "";
            string strError = "";
            int iDocImportCount = 0;
            int iDocNotImportCount = 0;
            if (smStapelManager == null)
            {
                sMessage = "Der StackManager nicht initialisiert!";
                return 0;
            }



            // Extraction folder for this import; the pages are resolved against it.
            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";

            if (!Directory.Exists(subDirName))
                Directory.CreateDirectory(subDirName);

            string strErrMsg = "";
            bool bReadXmlOk = false;
            // subDirName is passed by ref and is redirected to the Exportfiles folder when the
            // file is named Export.xml.
            DsXMLExport ds = GetXMLExportDataSet(sUDD2FileName, ref subDirName, out strErrMsg, out bReadXmlOk);

            if (!bReadXmlOk)
            {
                sMessage = strErrMsg;
                return 0;
            }

            try
            {
                iDocImportCount = ds.DOCUMENTS.Rows.Count;
                if (iDocImportCount > 0)
                {
                    string strChCurMandMsg;
                    // DMS requires the file's mandant to equal the current one; CAP instead
                    // requires a single writable target ARO that CHelpers.IsRechnung does not
                    // accept. Other modules skip both checks.
                    if( _eModul == UniarchModul.DMS ) {
                        if( !CurrentMandInMandTableCheck( smStapelManager , out strChCurMandMsg , ds.MANDANTEN , true ) ) {
                            sMessage = strChCurMandMsg;
                            return 0;
                            }
                        }
                    else if( _eModul == UniarchModul.CAP ) {
                        if( !AROAccessAllowed(ds , out strChCurMandMsg ) ) {
                            sMessage = strChCurMandMsg;
                            return 0;
                            }
                    }

                    CStack cCurrentStack = smStapelManager.GetCurrentStack();
                    if ( cCurrentStack == null )
                        {
                        sMessage = "Der aktuelle Stapel ist nicht initialisiert.";
                        return 0;
                        }

                    // Neuen Ordner erstellen im Aktuellen Stapel
                    string udOrdnerName = "Import der Austauschdatei";

                    // The folder is saved and added before any document so documents can be
                    // converted into it; it is removed again if nothing gets imported.
                    CFolder udImportOrdner = new  CFolder(null, udOrdnerName, smStapelManager.ActiveStackUid, 0, cCurrentStack, _eModul) {FolderType = FolderTypes.NORMAL};
                    udImportOrdner.SaveToDB( );
                    cCurrentStack.AddFolder(udImportOrdner, -1);

                    // Update bracket around the bulk changes; EndUpdate follows after the loop.
                    cCurrentStack.BeginUpdate();

                    List<string> lSSuccessIDs = new List<string>();

                    foreach (DsXMLExport.DOCUMENTSRow docRow in ds.DOCUMENTS.Rows)
                    {
                        // Documents whose HEFT_ID the stack manager already knows are reported and
                        // skipped.
                        CCapUDDocument docExisted = smStapelManager.GetDocumentFromID(docRow.HEFT_ID);
                        if (docExisted != null)
                        {
                            strError += $"Die Heftung mit UID: {docRow.HEFT_ID}{Environment.NewLine}existiert schon.{Environment.NewLine}";
                            continue;
                        }
                        string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                        DsXMLExport.INDEXRow[] indexRows =
                            (ds.INDEX.Select(sFilterExpression) as DsXMLExport.INDEXRow[]);
                        Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                        // Index rows become a name-to-value dictionary; a repeated NAME for one
                        // document throws, which ends the import through the outer catch.
                        foreach (DsXMLExport.INDEXRow indexRow in indexRows)
                        {
                            dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                        }

                        UDDocument udDoc;
                        bool bPageBuildingOK;
                        // Page files are resolved against the extraction folder.
                        InitUDDoccument(subDirName, ds, docRow, out udDoc, out bPageBuildingOK);

                        string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden";
                        if (!bPageBuildingOK)
                        {
                            strError += $"{sErrMsgTmp}.";
                            continue;
                        }
                        CCapUDDocument doccument = null;
                        try
                        {
                            // A failed conversion is reported with the exception text and the
                            // document is skipped.
                            doccument = udImportOrdner.GetAsCCapUDDocument( udDoc , true );
                        }
                        catch (Exception e)
                        {
                            strError += $"{sErrMsgTmp}.\n\n{e.Message}";
                            continue;
                        }

                        if ( _eModul == UniarchModul.DMS ) {
                            string strTempLoc = string.Empty;
                            bool bImportOk;

                            ConvertPDFMultyTiffPages( doccument , subDirName, out strTempLoc, out bImportOk );

                            if (!bImportOk)
                                {
                                strError += $"{sErrMsgTmp}.\n{strTempLoc}";
                                doccument.Delete();
                                continue;
                                }
                            }

                        // Name priority: A_NAME, then HEFTNAME, else a numbered default. The
                        // number is one more than the count of documents imported so far, so the
                        // third successful document without a name becomes Dokument_0003.
                        string sDocName = "";
                        if (dicUdIndex.ContainsKey("A_NAME"))
                            sDocName = dicUdIndex["A_NAME"];
                        else if (dicUdIndex.ContainsKey("HEFTNAME"))
                            sDocName = dicUdIndex["HEFTNAME"];
                        else
                            sDocName = $"Dokument_{iDocNotImportCount + 1:0000}";

                        // The document is saved and placed in the folder before its index exists,
                        // so an index failure below has to delete it again.
                        doccument.Rename(sDocName);
                        doccument.SaveToDB();
                        udImportOrdner.AddDocument(doccument, -1);

                        UDDocIndex docIndex;
                        bool bIndexBuildingOk;
                            BuildUDDocIndex(ds, docRow, sFilterExpression, dicUdIndex, doccument.Guid,
                                            out docIndex, out bIndexBuildingOk);
                        if (bIndexBuildingOk)
                        {
                            // A non-empty ArchivID index field becomes the document's archive ID.
                            if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"])) { doccument.SetNewArchivID(dicUdIndex["ArchivID"]); }
                            string strSysUID = "";
                            if (dicUdIndex.ContainsKey("SystemUID")) strSysUID = dicUdIndex["SystemUID"];

                            //Nure wenn Dokument aus diesem Archive kommt
                            if ( string.Equals(strSysUID.ToUpper(), _sSystemArchivID.ToUpper()) 
                                   || string.Equals(strSysUID.ToUpper(), _sSystemArchivIDPublic.ToUpper()) ) {
                                // A SystemUID equal, ignoring case, to either system ID of this
                                // archive marks the document as archived; others keep their state.
                                doccument.ArchivStatus = ArchivingState.ARCHIVED;
                                }
                            }
                        else
                        {
                            string strErr = $"{sErrMsgTmp},\nda die Indexdaten für die Heftung schon in Unides existieren.\n";
                            strError += strErr;

                            doccument.Delete();
                            continue;
                        }

                        // The index is stored under the new document GUID.
                        docIndex.SaveToDB(_SystemContext, doccument.Guid);
                        // SYS_ARO becomes the target ARO unless CHelpers.IsRechnung accepts it, in
                        // which case ZielARO is left unchanged.
                        if (docIndex.IndexFields.ContainsKey("SYS_ARO")&& !CHelpers.IsRechnung(docIndex.IndexFields["SYS_ARO"]))
                            doccument.ZielARO=docIndex.IndexFields["SYS_ARO"];

                        doccument.PruefePflichtfelderUD( );
                        // Imported documents are locked for editing after the mandatory-field
                        // check.
                        doccument.GesperrtStatus = EditingState.LOCKED;
                        doccument.SaveToDB();

                        lSSuccessIDs.Add(docRow.HEFT_ID);
                        iDocNotImportCount++;
                    }

                    // When no document was imported, the empty import folder is deleted and a
                    // short notice is returned.
                    if ( iDocImportCount == 0 || iDocNotImportCount == 0 )
                    {
                        sMessage = "Es wurden keine Heftungen importiert.\n";
                        smStapelManager.DeleteFolderFromID(udImportOrdner.Guid);

                    }
                    else if (_eModul == UniarchModul.DMS)
                        {
                        string sTmpOutMsg;
                        bool bImportOk;
                        // Account master data is imported only in DMS and only for the documents
                        // that were actually imported.
                        KontenImportFrom(lSSuccessIDs, ds, smStapelManager, out sTmpOutMsg, out bImportOk);

                        if( !bImportOk )
                            strError += $"<Kontenimport>\n {sTmpOutMsg}\n</Kontenimport>";
                        }

                    cCurrentStack.EndUpdate();
                    sMessage = sMessage + strError;


                    smStapelManager.ActiveFolderUid = udImportOrdner.Guid;

                    }
            }
            catch(Exception e)
            {
               // Exceptions return 0 with the full exception text appended.
               sMessage = sMessage + $"\n{e.ToString()}\n";
                return 0;
            }

            return iDocNotImportCount;
        }

        /// <summary>
        /// Imports an already-read UDD2 dataset into a folder with the given ID in the current
        /// stack, forcing every document's ZielARO and index folder to sNewAro. Unlike the file
        /// overload it makes no mandant or ARO access check, reports progress through ProgressInfo,
        /// renames page files and runs the mandatory-field check of the module. Page paths are
        /// resolved against _sTempDir, so the files referenced by the dataset have to be reachable
        /// there.
        /// </summary>
        public int ImportUDD2_UD( DsXMLExport ds , FIBU quelFibu, CStackManager smStapelManager, string sImpFolderId, string sNewAro, out string sMessage, bool bAllowKontenImport = true)
        {
            sMessage = "";
            string strError = "";
            int iDocImportCount = 0;
            int iDocNotImportCount = 0;
            if (string.IsNullOrEmpty( sImpFolderId ) )
            {
                sMessage = "Der Parameter sImpFolderId is ungültig.";
                return 0;
            }
            if (smStapelManager == null)
            {
                sMessage = "Der StackManager nicht initialisiert.";
                return 0;
            }

            if( ds == null ) {
                sMessage = "Dataset ist null.";
                return 0;
                }

            try
            {
                // With BarCount 2 the Start2, Step2 and Stop2 calls are used, otherwise Start,
                // Step and Stop; without ProgressInfo no progress is shown.
                if ( _SystemContext.Resources.ProgressInfo != null )
                {
                    if ( _SystemContext.Resources.ProgressInfo.BarCount == 2 )
                    {
                        _SystemContext.Resources.ProgressInfo.Start2 ( 0, ds.DOCUMENTS.Rows.Count, "Dokumente" ) ;
                    }
                    else
                    {
                        _SystemContext.Resources.ProgressInfo.Start( 0, ds.DOCUMENTS.Rows.Count, "Dokumente", true) ;
                    }
                }
                iDocImportCount = ds.DOCUMENTS.Rows.Count;
                if (iDocImportCount > 0)
                {
                    CStack cCurrentStack = smStapelManager.GetCurrentStack();
                    if (cCurrentStack == null)
                    {
                        sMessage = "Der aktuelle Stapel ist nicht initialisiert.";
                        return 0;
                    }

                    // Neuen Ordner erstellen im Aktuellen Stapel
                    string udOrdnerName = $"Import der Austauschdatei";

                    CFolder udImportOrdner = new CFolder(sImpFolderId , udOrdnerName,
                                                         smStapelManager.ActiveStackUid, 0, cCurrentStack, smStapelManager.Modul)
                                                        { FolderType = FolderTypes.NORMAL };
                    udImportOrdner.SaveToDB( );
                    cCurrentStack.AddFolder(udImportOrdner, -1);

                    cCurrentStack.BeginUpdate();

                    List<string> lSSuccessIDs = new List<string>();
                    int nCurrentCount = 0;
                    foreach ( DsXMLExport.DOCUMENTSRow docRow in ds.DOCUMENTS.Rows )
                    {
                        if ( _SystemContext.Resources.ProgressInfo != null )
                        {
                            nCurrentCount++ ;
                            string strProgress = string.Format("{0} von {1} ID: {2}", nCurrentCount, iDocImportCount, docRow.HEFT_ID);
                            if ( _SystemContext.Resources.ProgressInfo.BarCount == 2 )
                            {
                                _SystemContext.Resources.ProgressInfo.Step2( -1, strProgress);
                            }
                            else
                            {
                                _SystemContext.Resources.ProgressInfo.Step(-1, strProgress, true);
                            }
                        }
                        // Documents already known to the stack manager are reported and skipped.
                        CCapUDDocument docExisted = smStapelManager.GetDocumentFromID(docRow.HEFT_ID);
                        if (docExisted != null)
                        {
                            strError += $"Die Heftung mit UID: {docRow.HEFT_ID}\nexistiert schon in Unides.\n";
                            continue;
                        }
                        string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                        DsXMLExport.INDEXRow[] indexRows =
                            (ds.INDEX.Select(sFilterExpression) as DsXMLExport.INDEXRow[]);
                        Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                        foreach (DsXMLExport.INDEXRow indexRow in indexRows)
                        {
                            dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                        }

                        UDDocument udDoc;
                        bool bPageBuildingOK;
                        // Pages are resolved against _sTempDir rather than a per-import extraction
                        // folder.
                        InitUDDoccument(_sTempDir, ds, docRow, out udDoc, out bPageBuildingOK);

                        string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden";
                        if (!bPageBuildingOK)
                        {
                            strError += $"{sErrMsgTmp}.";
                            continue;
                        }
                        CCapUDDocument doccument = null;
                        try
                        {
                            doccument = udImportOrdner.GetAsCCapUDDocument(udDoc, true);
                            if (doccument != null)
                            {
                                OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                                using (con)
                                {

                                    con.Open();
                                    int nPageIndex = 1;
                                    // Page files are renamed in page order to Seite1, Seite2 and
                                    // so on, each keeping the extension stored for its file.
                                    foreach (CPage page in doccument.ItemCollection)
                                    {
                                        string newPageNmae = $"Seite{nPageIndex}.{page.DocFile.Data.EXTENSION}";
                                        page.DocFile.Rename(newPageNmae);
                                        nPageIndex++;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            strError += $"{sErrMsgTmp}.\n\n{e.Message}";
                            continue;
                        }

                        string sDocName = "";
                        if (dicUdIndex.ContainsKey("A_NAME"))
                            {
                            sDocName = dicUdIndex["A_NAME"];
                        }
                        else if (dicUdIndex.ContainsKey("HEFTNAME"))
                            sDocName = dicUdIndex["HEFTNAME"];
                        else
                            sDocName = $"Dokument_{iDocNotImportCount + 1:0000}";

                        doccument.Rename(sDocName);
                        doccument.SaveToDB();
                        udImportOrdner.AddDocument(doccument, -1);

                        UDDocIndex docIndex;
                        bool bIndexBuildingOk;
                        BuildUDDocIndex(ds, docRow, sFilterExpression, dicUdIndex, doccument.Guid,
                                         out docIndex, out bIndexBuildingOk);
                        if (!bIndexBuildingOk)
                        {
                            string strErr = $"{sErrMsgTmp},\nda die Indexdaten für die Heftung schon in Unides existieren.\n";
                            strError += strErr;

                            doccument.Delete();
                            continue;
                        }

                        // Both the stored index and the document get sNewAro, overriding whatever
                        // SYS_ARO the file carried.
                        docIndex.FolderNameIntern = sNewAro;
                        docIndex.SaveToDB( _SystemContext, doccument.Guid);
                        // DMS and CAP each run their own mandatory-field check; other modules skip
                        // it.
                        if( _eModul == UniarchModul.DMS )
                            doccument.PruefePflichtfelderUD( );
                        else if( _eModul == UniarchModul.CAP )
                            doccument.PruefePflichtfelderUC( );

                        doccument.ZielARO = sNewAro;
                        doccument.GesperrtStatus =  EditingState.LOCKED ;
                        doccument.SaveToDB();

                        lSSuccessIDs.Add(docRow.HEFT_ID);
                        iDocNotImportCount++;
                    }

                    // Reloads the folder after all documents have been added.
                    udImportOrdner.Reload();

                    if ( _SystemContext.Resources.ProgressInfo != null )
                    {
                        if ( _SystemContext.Resources.ProgressInfo.BarCount == 2 )
                        {
                            _SystemContext.Resources.ProgressInfo.Stop2();
                        }
                        else
                        {
                            _SystemContext.Resources.ProgressInfo.Stop();
                        }
                    }
                    // Same empty-result handling as the file overload; the account import
                    // additionally requires bAllowKontenImport.
                    if ( iDocImportCount == 0 || iDocNotImportCount == 0 )
                    {
                        sMessage = "Es wurden keine Heftungen importiert.\n";
                        smStapelManager.DeleteFolderFromID(udImportOrdner.Guid);
                    }
                    else if ( (smStapelManager.Modul == UniarchModul.DMS ) & bAllowKontenImport)
                        {
                        // KontenImport aus der ggf. entzippten Austauschdatei
                        string sTmpOutMsg;
                        bool bImportOk;
                        KontenImportFrom(lSSuccessIDs, ds, smStapelManager, out sTmpOutMsg, out bImportOk);

                        if( !bImportOk )
                            strError += $"<Kontenimport>\n {sTmpOutMsg}\n</Kontenimport>";
                        }

                    cCurrentStack.EndUpdate();
                    sMessage = sMessage + strError;
                    smStapelManager.ActiveFolderUid = udImportOrdner.Guid;
                }
            }
            catch (Exception e)
            {
                sMessage = sMessage + string.Format("\n{0}\n",e.ToString());
                return 0;
            }

            return iDocNotImportCount;
        }

        /// <summary>
        /// Importieren von der Kontenstamdaten aus der DsXMLEmport-Datenset in die lokale Kontendatenbank
        /// </summary>
        /// <param name="ds">Dsmit ImportDaten</param>
        private void KontenImportFrom(List<string> slExportedDocUids, DsXMLExport ds, CStackManager smStapelManager, out string sTmpOutMsg, out bool bImportOk)
            {
            // Copies account master data referenced by the imported documents into the Fibu.
            // Sachkonten (GKONTO of main and split rows) are added when the file has a KONTEN row
            // for the current Kanzlei and Betrieb and the account does not exist yet.
            // Personenkonten (KONTO of main rows) are added from matching PERSONENKONTEN rows when
            // they are missing.
            sTmpOutMsg = "Keine Daten vorhanden.";
            bImportOk = true;
            int nMandantenNr = smStapelManager.MandantContext.Data.MandantNr;
            int nMandantenKanzleiNr = smStapelManager.MandantContext.Data.Kanzlei;
            int nBetriebNr = smStapelManager.MandantContext.Data.GlbBetriebNr;
            int nCurrFibuId = (int) _SystemContext.Data.Fibu;

            // Nothing is done without imported documents or without Main rows.
            if (slExportedDocUids.Count == 0)
                return;

            if (ds.Main.Rows.Count == 0)
                return;

            bool hasSplitRows = ds.Split.Rows.Count > 0;
            List<long> lSachkontenIntIdents = new List<long>();
            List<long> lPersonenkontenIntIdents = new List<long>();

            // Liste mit Sachkonten Nummern bilden
            // Liste mit Personenkonten Nummern bilden
            foreach (string sDocUID in slExportedDocUids)
            {
                // Documents without a Main row contribute no accounts.
                DsXMLExport.MainRow mainRow = ds.Main.FindByHEFT_ID(sDocUID);
                if ( mainRow == null )
                {
                    continue;
                }

                // Sachkontenliste
                if (!mainRow.IsGKONTONull() && mainRow.GKONTO > 0 && !lSachkontenIntIdents.Contains(mainRow.GKONTO)) lSachkontenIntIdents.Add(mainRow.GKONTO);

                // Personenkontenliste
                if (!mainRow.IsKONTONull() && mainRow.KONTO > 0 && !lPersonenkontenIntIdents.Contains((long)mainRow.KONTO)) lPersonenkontenIntIdents.Add((long)mainRow.KONTO);

                // Split rows add their GKONTO numbers too; the lists stay free of duplicates and
                // of values zero or below.
                if (hasSplitRows)
                {
                    DsXMLExport.SplitRow[] SplitRow = ds.Split.Select($"HEFT_ID = '{sDocUID}'") as DsXMLExport.SplitRow[];
                    foreach (DsXMLExport.SplitRow sr in SplitRow)
                    {
                        if (sr.GKONTO > 0 && !lSachkontenIntIdents.Contains(sr.GKONTO)) lSachkontenIntIdents.Add(sr.GKONTO);
                    }
                }

            }
            // importieren der SCachkontenliste
            foreach (long lSkto in lSachkontenIntIdents)
            {
                // Account numbers are narrowed to int for the lookups and the new records.
                int nSachkto = (int) lSkto;

                // The KONTEN row must belong to the importing mandant's Kanzlei and Betrieb.
                DsXMLExport.KONTENRow kontenRow = ds.KONTEN.FindByKANZLEIBETRIEBNRNR(nMandantenKanzleiNr, nBetriebNr, nSachkto);
                    if ( kontenRow != null && !smStapelManager.ExternFibu.Konten.SachkontoExists( nSachkto ) ) {
                        CSachkonto cspkt = new CSachkonto() {
                            MandNr = nMandantenNr,
                            Fibu = nCurrFibuId,
                            Kanzlei = nMandantenKanzleiNr,
                            Nr = nSachkto
                        };
                        if( !kontenRow.IsBESCHREIBUNGNull( ) ) cspkt.StrBeschreibung = kontenRow.BESCHREIBUNG;
                        if (!kontenRow.IsKTRNull()) cspkt.KTR = kontenRow.KTR;
                        if (!kontenRow.IsKSTNull()) cspkt.KST = kontenRow.KST;
                        smStapelManager.ExternFibu.Konten.Add(cspkt);
                    }
            }

            // Importieren der Personenkontenliste
            // Defkontenkreise
            MandKontenKreise curMandKretn = new MandKontenKreise();
            // The mandant's Debitor and Kreditor ranges are read and completed by
            // MandKontenKreise.CompleteWithDefaultValues before they are used to classify
            // accounts.
            int curMandKrSklten = smStapelManager.MandantContext.Data.SKTOLEN;
            curMandKretn.DebiVon = (int)smStapelManager.MandantContext.Data.DEBIVON;
            curMandKretn.DebiBis = (int)smStapelManager.MandantContext.Data.DEBIBIS;
            curMandKretn.KrediVon = (int)smStapelManager.MandantContext.Data.KREDIVON;
            curMandKretn.KrediBis = (int)smStapelManager.MandantContext.Data.KREDIBIS;

            MandKontenKreise.CompleteWithDefaultValues(
                smStapelManager.SystemContext.Data.Fibu, curMandKrSklten, curMandKretn);

            foreach (long lIntIdent in lPersonenkontenIntIdents)
            {
                int nPstKto = (int) lIntIdent;
                // The filter combines Kanzlei, Betrieb and account number, all numeric, in the
                // expression text.
                DsXMLExport.PERSONENKONTENRow[] pkRows =
                    (ds.PERSONENKONTEN.
                    Select($"KANZLEI = {nMandantenKanzleiNr} and BETRIEBNR = {nBetriebNr} and NR = {nPstKto}") as DsXMLExport.PERSONENKONTENRow[]);

                if (pkRows != null)
                {
                    foreach (DsXMLExport.PERSONENKONTENRow pkRow in pkRows)
                    {
                    if ( !smStapelManager.ExternFibu.Konten.KontoExists( nPstKto ) )
                    {
                        // The SA column is cast to KontoTyp; SA 0 carries no type and needs
                        // classification.
                        KontoTyp kTyp = (KontoTyp) pkRow.SA;
                        if ( pkRow.SA == 0 )
                        {
                            // For the Fibu type tested here, SA 0 is resolved by range: n > von -
                            // 1 && n < bis + 1 is the inclusive test von <= n <= bis, so with
                            // DebiVon 10000 and DebiBis 69999 account 10000 is a Debitor. Numbers
                            // outside both ranges are skipped; any other Fibu type throws, which
                            // ends the import through its catch.
                            if (_SystemContext.Data.Fibu == FIBU.DATEV)
                            {
                                if (nPstKto > curMandKretn.DebiVon - 1 && nPstKto < curMandKretn.DebiBis + 1) kTyp = KontoTyp.Debitor;
                                else if (nPstKto > curMandKretn.KrediVon - 1 && nPstKto < curMandKretn.KrediBis + 1) kTyp = KontoTyp.Kreditor;
                                else { continue; }
                            }
                            else
                            {
                                throw new Exception( "Unzulässiger Wert in Personenkontodaten SA = 0");
                            }
                        }
                        // The new record gets the importing mandant's numbers, not those from the
                        // file.
                        CPersonenkonto cpkt = new CPersonenkonto((long) nPstKto, kTyp,
                            nMandantenNr, nMandantenKanzleiNr,nBetriebNr, _SystemContext.Data.Fibu);


                        // Optional columns are copied only when present, so values absent from the
                        // file leave the record's defaults untouched.
                        if (!pkRow.IsBEZEICHNUNGNull()) cpkt.Bezeichung = pkRow.BEZEICHNUNG;
                        if (!pkRow.IsU_ST_IDNull()) cpkt.U_ST_ID = pkRow.U_ST_ID;
                        if (!pkRow.IsSTEUERNRNull()) cpkt.STEUERNR = pkRow.STEUERNR;
                        if (!pkRow.IsKOSTMENGENull()) cpkt.KOST_WERT = pkRow.KOSTMENGE;
                        if (!pkRow.IsNZTNull()) cpkt.NZT = pkRow.NZT;
                        if (!pkRow.IsZKZNull()) cpkt.ZKZ = pkRow.ZKZ;
                        if (!pkRow.IsSPNull()) cpkt.SP = pkRow.SP;
                        if (!pkRow.IsSTNull()) cpkt.ST = pkRow.ST;
                        if (!pkRow.IsMKZNull()) cpkt.MKZ = pkRow.MKZ;
                        if (!pkRow.IsBANKKONTONull()) cpkt.BANKKONTO = pkRow.BANKKONTO;
                        if (!pkRow.IsBLZNull()) cpkt.BLZ = pkRow.BLZ;
                        if (!pkRow.IsBANKKONTO2Null()) cpkt.BANKKONTO2 = pkRow.BANKKONTO2;
                        if (!pkRow.IsBLZ2Null()) cpkt.BLZ2 = pkRow.BLZ2;
                        if (!pkRow.IsIBANNull()) cpkt.IBAN = pkRow.IBAN;
                        if (!pkRow.IsIBAN2Null()) cpkt.IBAN2 = pkRow.IBAN2;
                        if (!pkRow.IsSTRASSENull()) cpkt.Kontakt.Strasse = pkRow.STRASSE;
                        if (!pkRow.IsPLZNull()) cpkt.Kontakt.PLZ_AN = pkRow.PLZ.ToString();
                        if (!pkRow.IsORTNull()) cpkt.Kontakt.Ort = pkRow.ORT;
                        if (!pkRow.IsPOSTFACHNull()) cpkt.Kontakt.Postfach = pkRow.POSTFACH;
                        if (!pkRow.IsLANDNull()) cpkt.Kontakt.Land = pkRow.LAND;
                        if (!pkRow.IsTEL1Null()) cpkt.Kontakt.Tel1 = pkRow.TEL1;
                        if (!pkRow.IsTEL2Null()) cpkt.Kontakt.Tel2 = pkRow.TEL2;
                        if (!pkRow.IsFAXNull()) cpkt.Kontakt.Fax = pkRow.FAX;
                        if (!pkRow.IsEMAILNull()) cpkt.Kontakt.EMail = pkRow.EMAIL;
                        if (!pkRow.IsKUNDENNRNull()) cpkt.KundenNr = pkRow.KUNDENNR;
                        if (!pkRow.IsFIRMENBEZNull()) cpkt.FirmenBez = pkRow.FIRMENBEZ;

                        if (!pkRow.IsMND_NAMENull()) cpkt.MND_NAME = pkRow.MND_NAME;
                        if (!pkRow.IsMND_STRASSENull()) cpkt.MND_STRASSE = pkRow.MND_STRASSE;
                        if (!pkRow.IsMND_PLZNull()) cpkt.MND_PLZ = pkRow.MND_PLZ;
                        if (!pkRow.IsMND_ORTNull()) cpkt.MND_ORT = pkRow.MND_ORT;
                        if (!pkRow.IsMND_POSTFACHNull()) cpkt.MND_POSTFACH = pkRow.MND_POSTFACH;
                        if (!pkRow.IsMND_13BNull()) cpkt.MND_13B = pkRow.MND_13B;
                        if (!pkRow.IsMND_RNR_MUSTERNull()) cpkt.MND_RNR_MUSTER = pkRow.MND_RNR_MUSTER;
                        if (!pkRow.IsMND_EUNull()) cpkt.MND_EU = pkRow.MND_EU;

                        smStapelManager.ExternFibu.Konten.Add(cpkt);
                    }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the schema id from the first two lines of an Export.xml and maps it to a version
        /// number after removing the DsXMLExport prefix. An empty rest gives 0, VALLERA gives 3, a
        /// number n gives n - 1 (DsXMLExport2 gives 1), anything else throws FormatException.
        /// Returns -1 when no schema id appears in those lines; a missing file throws
        /// FileNotFoundException.
        /// </summary>
        public static int GetXMLExportVersionFromXML(string sXMLExportFile)
            {
            if (!File.Exists(sXMLExportFile))
                {
                throw new FileNotFoundException("Die Datei ist nicht vorhanden: " + sXMLExportFile);
                }

            StringBuilder sbHeader = new StringBuilder ();
            // Open the file for reading
            using (FileStream fileStream = new FileStream(sXMLExportFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Default encoding with byte-order-mark detection; FileShare.ReadWrite allows
                // reading while another process holds the file open.
                using (StreamReader sr = new StreamReader(fileStream, System.Text.Encoding.Default, true))
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        string line = sr.ReadLine();
                        if (line != null)
                            {
                            sbHeader.AppendLine(line);
                            }
                        }
                    }
            }

            // Captures everything after <xs:schema id=" up to the next quote.
            string sSchemeRegEx = @"(<xs:schema id="")(?<XML_VERSION>([^""]*))";
            Regex regex = new Regex (sSchemeRegEx);
            MatchCollection coll = regex.Matches(sbHeader.ToString());
            if (coll.Count > 0)
                {
                string sVersion = coll[0].Groups["XML_VERSION"].Value.ToString().Replace("DsXMLExport","");
                
                if (string.IsNullOrWhiteSpace(sVersion))
                {
                    return 0;
                }
                if (sVersion == "VALLERA")
                    {
                    return 3;
                    }
                int nVersion;
                if (int.TryParse(sVersion, out nVersion ))
                {
                    return nVersion - 1;
                }
                throw new FormatException("ExportVersion konnte nicht ermittelt werden: " + sVersion);
                }

            return -1;
            }

        /// <summary>
        /// UDD3 counterpart of the UDD2 file import, using the VALLERA dataset, page builder, index
        /// builder and account import; otherwise it follows the same steps.
        /// </summary>
        public int ImportUDD3_UD(string sUDD2FileName, CStackManager smStapelManager, out string sMessage)
            {
            sMessage = "";
            string strError = "";
            int iDocImportCount = 0;
            int iDocNotImportCount = 0;
            if (smStapelManager == null)
            {
                sMessage = "Der StackManager nicht initialisiert!";
                return 0;
            }



            string subDirName = $@"{_sTempDir}\{System.Guid.NewGuid().ToString("N")}";

            if (!Directory.Exists(subDirName))
                Directory.CreateDirectory(subDirName);

            string strErrMsg = "";
            bool bReadXmlOk = false;
            // subDirName is passed by ref and is redirected for a file named Export.xml.
            DsXMLExportVALLERA ds = GetXMLExportDataSetVALLERA(sUDD2FileName, ref subDirName, out strErrMsg, out bReadXmlOk);

            if (!bReadXmlOk)
            {
                sMessage = strErrMsg;
                return 0;
            }

            try
                {
                iDocImportCount = ds.DOCUMENTS.Rows.Count;
                if (iDocImportCount > 0)
                    {
                    string strChCurMandMsg;
                    if( _eModul == UniarchModul.DMS ) {
                        if( !CurrentMandInMandTableCheckVALLERA( smStapelManager , out strChCurMandMsg , ds.MANDANTEN , true ) ) {
                            sMessage = strChCurMandMsg;
                            return 0;
                            }
                        }
                    else if( _eModul == UniarchModul.CAP ) {
                        // CAP requires a single writable target ARO that CHelpers.IsRechnung does
                        // not accept.
                        if( !AROAccessAllowedVALLERA( ds , out strChCurMandMsg ) ) {
                            sMessage = strChCurMandMsg;
                            return 0;
                            }
                    }
                    CStack cCurrentStack = smStapelManager.GetCurrentStack();
                    if (cCurrentStack == null)
                        {
                        sMessage = "Der aktuelle Stapel ist nicht initialisiert.";
                        return 0;
                        }

                    // Neuen Ordner erstellen im Aktuellen Stapel
                    string udOrdnerName = "Import der Austauschdatei";

                    CFolder udImportOrdner = new CFolder(null, udOrdnerName, smStapelManager.ActiveStackUid, 0, cCurrentStack, _eModul) { FolderType = FolderTypes.NORMAL };
                    udImportOrdner.SaveToDB();
                    cCurrentStack.AddFolder(udImportOrdner, -1);

                    cCurrentStack.BeginUpdate();

                    List<string> lSSuccessIDs = new List<string>();

                    foreach (DsXMLExportVALLERA.DOCUMENTSRow docRow in ds.DOCUMENTS.Rows)
                        {
                        CCapUDDocument docExisted = smStapelManager.GetDocumentFromID(docRow.HEFT_ID);
                        if (docExisted != null)
                        {
                            strError += $"Die Heftung mit UID: {docRow.HEFT_ID}{Environment.NewLine}existiert schon.{Environment.NewLine}";
                            continue;
                        }
                        string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                        DsXMLExportVALLERA.INDEXRow[] indexRows =
                            (ds.INDEX.Select(sFilterExpression) as DsXMLExportVALLERA.INDEXRow[]);
                        Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                        foreach (DsXMLExportVALLERA.INDEXRow indexRow in indexRows)
                        {
                            dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                        }

                        UDDocument udDoc;
                        bool bPageBuildingOK;
                        // Page files are resolved against the extraction folder.
                        InitUDDoccumentVALLERA(subDirName, ds, docRow, out udDoc, out bPageBuildingOK);

                        string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden";
                        if (!bPageBuildingOK)
                        {
                            strError += $"{sErrMsgTmp}.";
                            continue;
                        }
                        CCapUDDocument doccument = null;
                        try
                            {
                            doccument = udImportOrdner.GetAsCCapUDDocument( udDoc , true );
                            }
                        catch (Exception e)
                        {
                            strError += $"{sErrMsgTmp}.\n\n{e.Message}";
                            continue;
                        }

                        if ( _eModul == UniarchModul.DMS ) {
                            string strTempLoc = string.Empty;
                            bool bImportOk;

                            ConvertPDFMultyTiffPages( doccument , subDirName, out strTempLoc, out bImportOk );

                            if (!bImportOk)
                                {
                                strError += $"{sErrMsgTmp}.\n{strTempLoc}";
                                doccument.Delete();
                                continue;
                                }
                            }

                        string sDocName = "";
                        if (dicUdIndex.ContainsKey("A_NAME"))
                            sDocName = dicUdIndex["A_NAME"];
                        else if (dicUdIndex.ContainsKey("HEFTNAME"))
                            sDocName = dicUdIndex["HEFTNAME"];
                        else
                            sDocName = $"Dokument_{iDocNotImportCount + 1:0000}";

                        doccument.Rename(sDocName);
                        doccument.SaveToDB();
                        udImportOrdner.AddDocument(doccument, -1);

                        UDDocIndex docIndex;
                        bool bIndexBuildingOk;
                        // BuildUDDocIndexVALLERA additionally sets the index DocUID to the new
                        // document GUID.
                        BuildUDDocIndexVALLERA(ds, docRow, sFilterExpression, dicUdIndex, doccument.Guid,
                                         out docIndex, out bIndexBuildingOk);
                        if (bIndexBuildingOk)
                        {
                            if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"])) { doccument.SetNewArchivID(dicUdIndex["ArchivID"]); }
                            string strSysUID = "";
                            if (dicUdIndex.ContainsKey("SystemUID")) strSysUID = dicUdIndex["SystemUID"];

                            //Nure wenn Dokument aus diesem Archive kommt
                            if (string.Equals(strSysUID.ToUpper(), _sSystemArchivID.ToUpper()) || string.Equals(strSysUID.ToUpper(), _sSystemArchivIDPublic.ToUpper()) ) {
                                doccument.ArchivStatus = ArchivingState.ARCHIVED;
                                }
                            }
                        else
                        {
                            string strErr = $"{sErrMsgTmp},\nda die Indexdaten für die Heftung schon in Unides existieren.\n";
                            strError += strErr;

                            doccument.Delete();
                            continue;
                        }

                        docIndex.SaveToDB(_SystemContext, doccument.Guid);

                        doccument.PruefePflichtfelderUD( );
                        doccument.GesperrtStatus = EditingState.LOCKED;
                        // SYS_ARO becomes the target ARO unless CHelpers.IsRechnung accepts it.
                        if (docIndex.IndexFields.ContainsKey("SYS_ARO") && !CHelpers.IsRechnung(docIndex.IndexFields["SYS_ARO"]))
                            doccument.ZielARO = docIndex.IndexFields["SYS_ARO"];

                        doccument.SaveToDB();

                        lSSuccessIDs.Add(docRow.HEFT_ID);
                        iDocNotImportCount++;
                        }

                    if ( iDocImportCount == 0 || iDocNotImportCount == 0 )
                        {
                        sMessage = "Es wurden keine Heftungen importiert.\n";
                        smStapelManager.DeleteFolderFromID(udImportOrdner.Guid);

                        }
                    else if (_eModul == UniarchModul.DMS)
                        {
                        string sTmpOutMsg;
                        bool bImportOk;
                        // UDD3 account import, run only in DMS and only for imported documents.
                        KontenImportFromVALLERA(lSSuccessIDs, ds, smStapelManager, out sTmpOutMsg, out bImportOk);
                        if( !bImportOk )
                            strError += $"<Kontenimport>\n {sTmpOutMsg}\n</Kontenimport>";
                        }

                    cCurrentStack.EndUpdate();
                    sMessage = sMessage + strError;


                    smStapelManager.ActiveFolderUid = udImportOrdner.Guid;

                    }
            }
            catch(Exception e)
                {
               sMessage = sMessage + $"\n{e.ToString()}\n";
                return 0;
            }

            return iDocNotImportCount;
        }

        /// <summary>
        /// Dataset overload for UDD3, mirroring the UDD2 dataset import: no mandant or ARO check,
        /// progress reporting, page renaming, forced sNewAro and an optional account import.
        /// </summary>
        public int ImportUDD3_UD(DsXMLExportVALLERA ds, FIBU quelFibu, CStackManager smStapelManager, string sImpFolderId, string sNewAro, out string sMessage, bool bAllowKontenImport = true)
            {
            sMessage = "";
            string strError = "";
            int iDocImportCount = 0;
            int iDocNotImportCount = 0;
            if (string.IsNullOrEmpty(sImpFolderId))
                {
                sMessage = "Der Parameter sImpFolderId is ungültig.";
                return 0;
                }
            if (smStapelManager == null)
            {
                sMessage = "Der StackManager nicht initialisiert.";
                return 0;
            }

            if (ds == null)
                {
                sMessage = "Dataset ist null.";
                return 0;
                }

            try
            {
                if (_SystemContext.Resources.ProgressInfo != null)
                {
                    if (_SystemContext.Resources.ProgressInfo.BarCount == 2)
                    {
                        _SystemContext.Resources.ProgressInfo.Start2(0, ds.DOCUMENTS.Rows.Count, "Dokumente");
                    }
                    else
                    {
                        _SystemContext.Resources.ProgressInfo.Start(0, ds.DOCUMENTS.Rows.Count, "Dokumente", true);
                    }
                }
                iDocImportCount = ds.DOCUMENTS.Rows.Count;
                if (iDocImportCount > 0)
                {
                    CStack cCurrentStack = smStapelManager.GetCurrentStack();
                    if (cCurrentStack == null)
                    {
                        sMessage = "Der aktuelle Stapel ist nicht initialisiert.";
                        return 0;
                    }

                    // Neuen Ordner erstellen im Aktuellen Stapel
                    string udOrdnerName = $"Import der Austauschdatei";

                    CFolder udImportOrdner = new CFolder(sImpFolderId, udOrdnerName,
                                                         smStapelManager.ActiveStackUid, 0, cCurrentStack, smStapelManager.Modul)
                    { FolderType = FolderTypes.NORMAL };
                    udImportOrdner.SaveToDB();
                    cCurrentStack.AddFolder(udImportOrdner, -1);

                    cCurrentStack.BeginUpdate();

                    List<string> lSSuccessIDs = new List<string>();
                    int nCurrentCount = 0;
                    foreach (DsXMLExportVALLERA.DOCUMENTSRow docRow in ds.DOCUMENTS.Rows)
                    {
                        if (_SystemContext.Resources.ProgressInfo != null)
                        {
                            nCurrentCount++;
                            string strProgress = string.Format("{0} von {1} ID: {2}", nCurrentCount, iDocImportCount, docRow.HEFT_ID);
                            if (_SystemContext.Resources.ProgressInfo.BarCount == 2)
                            {
                                _SystemContext.Resources.ProgressInfo.Step2(-1, strProgress);
                            }
                            else
                            {
                                _SystemContext.Resources.ProgressInfo.Step(-1, strProgress, true);
                            }
                        }
                        CCapUDDocument docExisted = smStapelManager.GetDocumentFromID(docRow.HEFT_ID);
                        if (docExisted != null)
                        {
                            strError += $"Die Heftung mit UID: {docRow.HEFT_ID}\nexistiert schon in Unides.\n";
                            continue;
                        }
                        string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                        DsXMLExportVALLERA.INDEXRow[] indexRows =
                            (ds.INDEX.Select(sFilterExpression) as DsXMLExportVALLERA.INDEXRow[]);
                        Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                        foreach (DsXMLExportVALLERA.INDEXRow indexRow in indexRows)
                        {
                            dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                        }

                        UDDocument udDoc;
                        bool bPageBuildingOK;
                        // Pages are resolved against _sTempDir, as in the UDD2 dataset overload.
                        InitUDDoccumentVALLERA(_sTempDir, ds, docRow, out udDoc, out bPageBuildingOK);

                        string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden";
                        if (!bPageBuildingOK)
                        {
                            strError += $"{sErrMsgTmp}.";
                            continue;
                        }
                        CCapUDDocument doccument = null;
                        try
                        {
                            doccument = udImportOrdner.GetAsCCapUDDocument(udDoc, true);
                            if (doccument != null)
                                {
                                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {

                                    con.Open();
                                    int nPageIndex = 1;
                                    // Page files are renamed in order to Seite1, Seite2 and so on,
                                    // each keeping its stored extension.
                                    foreach (CPage page in doccument.ItemCollection)
                                        {
                                        string newPageNmae = $"Seite{nPageIndex}.{page.DocFile.Data.EXTENSION}";
                                        page.DocFile.Rename(newPageNmae);
                                        nPageIndex++;
                                        }
                                    }
                                }
                        }
                        catch (Exception e)
                        {
                            strError += $"{sErrMsgTmp}.\n\n{e.Message}";
                            continue;
                        }

                        string sDocName = "";
                        if (dicUdIndex.ContainsKey("A_NAME"))
                            {
                            sDocName = dicUdIndex["A_NAME"];
                            }
                        else if (dicUdIndex.ContainsKey("HEFTNAME"))
                            sDocName = dicUdIndex["HEFTNAME"];
                        else
                            sDocName = $"Dokument_{iDocNotImportCount + 1:0000}";

                        doccument.Rename(sDocName);
                        doccument.SaveToDB();
                        udImportOrdner.AddDocument(doccument, -1);

                        UDDocIndex docIndex;
                        bool bIndexBuildingOk;
                        BuildUDDocIndexVALLERA(ds, docRow, sFilterExpression, dicUdIndex, doccument.Guid,
                                         out docIndex, out bIndexBuildingOk);
                        if (!bIndexBuildingOk)
                        {
                            string strErr = $"{sErrMsgTmp},\nda die Indexdaten für die Heftung schon in Unides existieren.\n";
                            strError += strErr;

                            doccument.Delete();
                            continue;
                        }
                        // sNewAro overrides the file's SYS_ARO in both the index and the document.
                        docIndex.FolderNameIntern = sNewAro;
                        docIndex.SaveToDB(_SystemContext, doccument.Guid);

                        if( _eModul == UniarchModul.DMS )
                            doccument.PruefePflichtfelderUD( );
                        else if( _eModul == UniarchModul.CAP )
                            doccument.PruefePflichtfelderUC( );

                        doccument.ZielARO = sNewAro;
                        doccument.GesperrtStatus = EditingState.LOCKED;
                        doccument.SaveToDB();

                        lSSuccessIDs.Add(docRow.HEFT_ID);
                        iDocNotImportCount++;
                    }

                    udImportOrdner.Reload();

                    if (_SystemContext.Resources.ProgressInfo != null)
                    {
                        if (_SystemContext.Resources.ProgressInfo.BarCount == 2)
                        {
                            _SystemContext.Resources.ProgressInfo.Stop2();
                        }
                        else
                        {
                            _SystemContext.Resources.ProgressInfo.Stop();
                        }
                    }
                    if (iDocImportCount == 0 || iDocNotImportCount == 0)
                    {
                        sMessage = "Es wurden keine Heftungen importiert.\n";
                        smStapelManager.DeleteFolderFromID(udImportOrdner.Guid);
                    }
                    else if (smStapelManager.Modul == UniarchModul.DMS & bAllowKontenImport)
                    {
                        // KontenImport aus der ggf. entzippten Austauschdatei
                        string sTmpOutMsg;
                        bool bImportOk;
                        KontenImportFromVALLERA(lSSuccessIDs, ds, smStapelManager, out sTmpOutMsg, out bImportOk);
                        if (!bImportOk)
                            strError += $"<Kontenimport>\n {sTmpOutMsg}\n</Kontenimport>";
                    }


                    cCurrentStack.EndUpdate();
                    sMessage = sMessage + strError;
                    smStapelManager.ActiveFolderUid = udImportOrdner.Guid;
                    }
            }
            catch (Exception e)
            {
                sMessage = sMessage + string.Format("\n{0}\n", e.ToString());
                return 0;
            }

            return iDocNotImportCount;
        }

        /// <summary>
        /// VALLERA counterpart of KontenImportFrom with the same selection and classification
        /// rules; KONTO is already a long here.
        /// </summary>
        private void KontenImportFromVALLERA(List<string> slExportedDocUids, DsXMLExportVALLERA ds, CStackManager smStapelManager, out string sTmpOutMsg, out bool bImportOk)
            {
            sTmpOutMsg = "Keine Daten vorhanden.";
            bImportOk = true;
            int nMandantenNr = smStapelManager.MandantContext.Data.MandantNr;
            int nMandantenKanzleiNr = smStapelManager.MandantContext.Data.Kanzlei;
            int nBetriebNr = smStapelManager.MandantContext.Data.GlbBetriebNr;
            int nCurrFibuId = (int)_SystemContext.Data.Fibu;

            if (slExportedDocUids.Count == 0)
                return;

            if (ds.Main.Rows.Count == 0)
                return;

            bool hasSplitRows = ds.Split.Rows.Count > 0;
            List<long> lSachkontenIntIdents = new List<long>();
            List<long> lPersonenkontenIntIdents = new List<long>();

            // Liste mit Sachkonten Nummern bilden
            // Liste mit Personenkonten Nummern bilden
            foreach (string sDocUID in slExportedDocUids)
            {
                DsXMLExportVALLERA.MainRow mainRow = ds.Main.FindByHEFT_ID(sDocUID);
                if (mainRow == null)
                {
                    continue;
                }

                // Sachkontenliste
                if (!mainRow.IsGKONTONull() && mainRow.GKONTO > 0 && !lSachkontenIntIdents.Contains(mainRow.GKONTO)) lSachkontenIntIdents.Add(mainRow.GKONTO);

                // Personenkontenliste
                if (!mainRow.IsKONTONull() && mainRow.KONTO > 0 && !lPersonenkontenIntIdents.Contains(mainRow.KONTO)) lPersonenkontenIntIdents.Add(mainRow.KONTO);

                if (hasSplitRows)
                {
                    DsXMLExportVALLERA.SplitRow[] SplitRow = ds.Split.Select($"HEFT_ID = '{sDocUID}'") as DsXMLExportVALLERA.SplitRow[];
                    foreach (DsXMLExportVALLERA.SplitRow sr in SplitRow)
                    {
                        if (sr.GKONTO > 0 && !lSachkontenIntIdents.Contains(sr.GKONTO)) lSachkontenIntIdents.Add(sr.GKONTO);
                    }
                }

            }
            // importieren der SCachkontenliste
            foreach (long lSkto in lSachkontenIntIdents)
            {
                int nSachkto = (int)lSkto;

                DsXMLExportVALLERA.KONTENRow kontenRow = ds.KONTEN.FindByKANZLEIBETRIEBNRNR(nMandantenKanzleiNr, nBetriebNr, nSachkto);
                if (kontenRow != null && !smStapelManager.ExternFibu.Konten.SachkontoExists(nSachkto))
                {
                    CSachkonto cspkt = new CSachkonto()
                    {
                        MandNr = nMandantenNr,
                        Fibu = nCurrFibuId,
                        Kanzlei = nMandantenKanzleiNr,
                        Nr = nSachkto
                    };
                    if (!kontenRow.IsBESCHREIBUNGNull()) cspkt.StrBeschreibung = kontenRow.BESCHREIBUNG;
                    if (!kontenRow.IsKTRNull()) cspkt.KTR = kontenRow.KTR;
                    if (!kontenRow.IsKSTNull()) cspkt.KST = kontenRow.KST;
                    smStapelManager.ExternFibu.Konten.Add(cspkt);
                }
            }

            // Importieren der Personenkontenliste
            // Defkontenkreise
            MandKontenKreise curMandKretn = new MandKontenKreise();
            int curMandKrSklten = smStapelManager.MandantContext.Data.SKTOLEN;
            curMandKretn.DebiVon = (int)smStapelManager.MandantContext.Data.DEBIVON;
            curMandKretn.DebiBis = (int)smStapelManager.MandantContext.Data.DEBIBIS;
            curMandKretn.KrediVon = (int)smStapelManager.MandantContext.Data.KREDIVON;
            curMandKretn.KrediBis = (int)smStapelManager.MandantContext.Data.KREDIBIS;

            MandKontenKreise.CompleteWithDefaultValues(
                smStapelManager.SystemContext.Data.Fibu, curMandKrSklten, curMandKretn);

            foreach (long lIntIdent in lPersonenkontenIntIdents)
            {
                int nPstKto = (int)lIntIdent;
                DsXMLExportVALLERA.PERSONENKONTENRow[] pkRows =
                    (ds.PERSONENKONTEN.
                    Select($"KANZLEI = {nMandantenKanzleiNr} and BETRIEBNR = {nBetriebNr} and NR = {nPstKto}") as DsXMLExportVALLERA.PERSONENKONTENRow[]);

                if (pkRows != null)
                {
                    foreach (DsXMLExportVALLERA.PERSONENKONTENRow pkRow in pkRows)
                    {
                    if (!smStapelManager.ExternFibu.Konten.KontoExists(nPstKto))
                    {
                        KontoTyp kTyp = (KontoTyp)pkRow.SA;
                        if (pkRow.SA == 0)
                        {
                            // Same inclusive range classification for SA 0; other Fibu types
                            // throw.
                            if (_SystemContext.Data.Fibu == FIBU.DATEV)
                            {
                                if (nPstKto > curMandKretn.DebiVon - 1 && nPstKto < curMandKretn.DebiBis + 1) kTyp = KontoTyp.Debitor;
                                else if (nPstKto > curMandKretn.KrediVon - 1 && nPstKto < curMandKretn.KrediBis + 1) kTyp = KontoTyp.Kreditor;
                                else { continue; }
                            }
                            else
                            {
                                throw new Exception("Unzulässiger Wert in Personenkontodaten SA = 0");
                            }
                        }
                        CPersonenkonto cpkt = new CPersonenkonto((long)nPstKto, kTyp,
                            nMandantenNr, nMandantenKanzleiNr, nBetriebNr, _SystemContext.Data.Fibu);


                        if (!pkRow.IsBEZEICHNUNGNull()) cpkt.Bezeichung = pkRow.BEZEICHNUNG;
                        if (!pkRow.IsU_ST_IDNull()) cpkt.U_ST_ID = pkRow.U_ST_ID;
                        if (!pkRow.IsSTEUERNRNull()) cpkt.STEUERNR = pkRow.STEUERNR;
                        if (!pkRow.IsKOSTMENGENull()) cpkt.KOST_WERT = pkRow.KOSTMENGE;
                        if (!pkRow.IsNZTNull()) cpkt.NZT = pkRow.NZT;
                        if (!pkRow.IsZKZNull()) cpkt.ZKZ = pkRow.ZKZ;
                        if (!pkRow.IsSPNull()) cpkt.SP = pkRow.SP;
                        if (!pkRow.IsSTNull()) cpkt.ST = pkRow.ST;
                        if (!pkRow.IsMKZNull()) cpkt.MKZ = pkRow.MKZ;
                        if (!pkRow.IsBANKKONTONull()) cpkt.BANKKONTO = pkRow.BANKKONTO;
                        if (!pkRow.IsBLZNull()) cpkt.BLZ = pkRow.BLZ;
                        if (!pkRow.IsBANKKONTO2Null()) cpkt.BANKKONTO2 = pkRow.BANKKONTO2;
                        if (!pkRow.IsBLZ2Null()) cpkt.BLZ2 = pkRow.BLZ2;
                        if (!pkRow.IsIBANNull()) cpkt.IBAN = pkRow.IBAN;
                        if (!pkRow.IsIBAN2Null()) cpkt.IBAN2 = pkRow.IBAN2;
                        if (!pkRow.IsSTRASSENull()) cpkt.Kontakt.Strasse = pkRow.STRASSE;
                        if (!pkRow.IsPLZNull()) cpkt.Kontakt.PLZ_AN = pkRow.PLZ.ToString();
                        if (!pkRow.IsORTNull()) cpkt.Kontakt.Ort = pkRow.ORT;
                        if (!pkRow.IsPOSTFACHNull()) cpkt.Kontakt.Postfach = pkRow.POSTFACH;
                        if (!pkRow.IsLANDNull()) cpkt.Kontakt.Land = pkRow.LAND;
                        if (!pkRow.IsTEL1Null()) cpkt.Kontakt.Tel1 = pkRow.TEL1;
                        if (!pkRow.IsTEL2Null()) cpkt.Kontakt.Tel2 = pkRow.TEL2;
                        if (!pkRow.IsFAXNull()) cpkt.Kontakt.Fax = pkRow.FAX;
                        if (!pkRow.IsEMAILNull()) cpkt.Kontakt.EMail = pkRow.EMAIL;
                        if (!pkRow.IsKUNDENNRNull()) cpkt.KundenNr = pkRow.KUNDENNR;
                        if (!pkRow.IsFIRMENBEZNull()) cpkt.FirmenBez = pkRow.FIRMENBEZ;

                        if (!pkRow.IsMND_NAMENull()) cpkt.MND_NAME = pkRow.MND_NAME;
                        if (!pkRow.IsMND_STRASSENull()) cpkt.MND_STRASSE = pkRow.MND_STRASSE;
                        if (!pkRow.IsMND_PLZNull()) cpkt.MND_PLZ = pkRow.MND_PLZ;
                        if (!pkRow.IsMND_ORTNull()) cpkt.MND_ORT = pkRow.MND_ORT;
                        if (!pkRow.IsMND_POSTFACHNull()) cpkt.MND_POSTFACH = pkRow.MND_POSTFACH;
                        if (!pkRow.IsMND_13BNull()) cpkt.MND_13B = pkRow.MND_13B;
                        if (!pkRow.IsMND_RNR_MUSTERNull()) cpkt.MND_RNR_MUSTER = pkRow.MND_RNR_MUSTER;
                        if (!pkRow.IsMND_EUNull()) cpkt.MND_EU = pkRow.MND_EU;

                        smStapelManager.ExternFibu.Konten.Add(cpkt);
                    }
                    }
                }
            }
        }


        /// <summary>
        /// CAP check for a UDD2 dataset: the number of SYS_ARO rows must equal the number of
        /// documents, all non-null values must equal the first one exactly, the first value must
        /// not be accepted by CHelpers.IsRechnung, and the user must have it among
        /// UserAccessibleCapAROs, compared ignoring case. Example: 3 documents with only 2 SYS_ARO
        /// rows fail with an empty message.
        /// </summary>
        private bool AROAccessAllowed(DsXMLExport ds, out string sOutMsg)
            {
            if (ds == null)
                {
                sOutMsg = "Das DataSet ist nicht initialisiert.";
                return false;
                }
            DsXMLExport.INDEXDataTable tabDsIndex = ds.INDEX;

            sOutMsg = "";
            bool retVal = false;
            if (tabDsIndex != null && tabDsIndex.Rows.Count > 0)
                {
                DsXMLExport.INDEXRow[] indRros = tabDsIndex.Select("NAME = 'SYS_ARO'") as DsXMLExport.INDEXRow[];
                if (indRros.Length > 0 && indRros.Length == ds.DOCUMENTS.Rows.Count)
                    {
                    if (indRros.Length > 1)
                        {
                        for (int i = 1; i < indRros.Length; i++)
                            {
                            if (!indRros[i].IsWERTNull())
                                {
                                if (!string.Equals(indRros[i].WERT, indRros[0].WERT))
                                    {
                                    sOutMsg = "Importdatei enthält mehrere Ziel-AROs.";
                                    return false;
                                    }
                                }
                            }
                        }
                    if (!CHelpers.IsRechnung(indRros[0].WERT))
                        {
                        if (CHelpFunctions.ContainsKeyNonCasesensitive(_UserContext.Data.UserAccessibleCapAROs, indRros[0].WERT))
                            {
                            return true;
                            }
                        else
                            sOutMsg = $"Keine Schreibrechte auf {indRros[0].WERT}";
                        }
                    else
                        {
                        sOutMsg = $"Achtung!\n\nRechnungsdokumente können in Unicapture nicht ordnungsgemäß verarbeitet werden.\nZur Verarbeitung der Rechnungsdokumente benutzen Sie bitte Unides.";
                        }
                    }

                }
            else
                {
                sOutMsg = "Importdatei enthält keine Daten zur Bestimmung des ARO.";
                }

            return retVal;
            }

        /// <summary>
        /// VALLERA counterpart with the same rules and messages.
        /// </summary>
        private bool AROAccessAllowedVALLERA( DsXMLExportVALLERA ds , out string sOutMsg ) {
            if( ds == null ) {
                sOutMsg = "Das DataSet ist nicht initialisiert.";
                return false;
                }
            DsXMLExportVALLERA.INDEXDataTable tabDsIndex = ds.INDEX;

            sOutMsg = "";
            bool retVal = false;
            if( tabDsIndex != null && tabDsIndex.Rows.Count > 0 ) {
                DsXMLExportVALLERA.INDEXRow[ ] indRros = tabDsIndex.Select( "NAME = 'SYS_ARO'" ) as DsXMLExportVALLERA.INDEXRow[ ];
                if( indRros.Length > 0 && indRros.Length == ds.DOCUMENTS.Rows.Count ) {
                    if( indRros.Length > 1 ) {
                        for( int i = 1; i < indRros.Length; i++ ) {
                            if( !indRros[i].IsWERTNull( ) ) {
                                if( !string.Equals( indRros[i].WERT , indRros[0].WERT ) ) {
                                    sOutMsg = "Importdatei enthält mehrere Ziel-AROs.";
                                    return false;
                                    }
                                }
                            }
                        }
                    if( !CHelpers.IsRechnung( indRros[0].WERT ) ) {
                        if( CHelpFunctions.ContainsKeyNonCasesensitive( _UserContext.Data.UserAccessibleCapAROs , indRros[0].WERT ) ) {
                            return true;
                            }
                        else
                            sOutMsg = $"Keine Schreibrechte auf {indRros[0].WERT}";
                        }
                    else {
                        sOutMsg =
                            $"Achtung!\n\nRechnungsdokumente können in Unicapture nicht ordnungsgemäß verarbeitet werden.\nZur Verarbeitung der Rechnungsdokumente benutzen Sie bitte Unides.";
                        }
                    }

                }
            else {
                sOutMsg = "Importdatei enthält keine Daten zur Bestimmung des ARO.";
                }

            return retVal;
            }

        private bool IsSameArchivId(DsXMLExport ds, out string sOutMsg)
            {
            if (ds == null)
            {
                sOutMsg = "Das DataSet ist nicht initialisiert.";
                return false;
            }
            DsXMLExport.INDEXDataTable tabDsIndex = ds.INDEX;

            sOutMsg = "";
            bool retVal = false;
            if (tabDsIndex != null && tabDsIndex.Rows.Count > 0)
            {
                DsXMLExport.INDEXRow[] indRros = tabDsIndex.Select("NAME = 'SystemUID'") as DsXMLExport.INDEXRow[];
                if (indRros.Length > 0 && indRros.Length == ds.DOCUMENTS.Rows.Count)
                {
                    if (indRros.Length > 1)
                    {
                        for (int i = 1; i < indRros.Length; i++)
                        {
                            if (!indRros[i].IsWERTNull())
                            {
                                if (!string.Equals(indRros[i].WERT, indRros[0].WERT))
                                {
                                    sOutMsg = "Importdatei enthält Dokumente aus unterschiedlichen Archiven";
                                    return false;
                                    }
                                }
                            }
                        }
                    if (string.Equals(_SystemContext.Data.SystemUID, indRros[0].WERT))
                        return  true;
                    else
                        sOutMsg = "Die Importdatei stamm nicht aus aktuellen Archiv.";
                    }
                    
                }

            return retVal;
            }

        private void ConvertPDFMultyTiffPages(CCapUDDocument heftung, string sTmpDir, out string sTmpMsg, out bool bConversionOk)
            {
            sTmpMsg = "";
            bConversionOk = true;
        }

        #endregion IMPORT_UD

        #region IMPORT_UA

        /// <summary>
        /// Overload without revision mode that discards the ID map.
        /// </summary>
        public int ImportUDD2_UA(string sUDD2FileName, out string sMessage)
            {
            Dictionary<string, string> resArchivIDs = new Dictionary<string, string>();
            return ImportUDD2_UA(sUDD2FileName, out sMessage, out resArchivIDs, false);
            }

        /// <summary>
        /// Runs the UDD2 archive import in a wait dialog when dialog resources are enabled,
        /// otherwise directly. Each run extracts into a new GUID folder under _sTempDir. When the
        /// header cannot be read, 0 is returned with an empty message; the ID map holds the
        /// original archive IDs mapped to the new ones.
        /// </summary>
        public int ImportUDD2_UA(string sUDD3FileName, out string sMessage, out Dictionary<string, string> resArchivIDs, bool bRevision)
            {
            Dictionary<string, string> resArchivIDs_Local = new Dictionary<string, string>();
            sMessage = "";
            string sMsgLocal = "";
            int nDocImportedCounter = 0;
            DoWorkEventHandler importWork = (sender, e) =>
                {
                string subDirName = $@"{_sTempDir}\{Guid.NewGuid().ToString("N")}";
                if (!Directory.Exists(subDirName))
                    Directory.CreateDirectory(subDirName);
                if (sender != null)
                    ((BackgroundWorker)sender).ReportProgress(0, "Einlesen von '" + sUDD3FileName + "'.");
                UDD_Vorlauf vorlauf = null;
                BoolResult vorlaufResult = GetUDDVorlauf(sUDD3FileName, out vorlauf, subDirName);
                if (BoolResult.ToBool(vorlaufResult))
                    {
                    nDocImportedCounter = ImportUDD2_UA_VL(vorlauf, bRevision, sender as BackgroundWorker, e, resArchivIDs_Local, ref sMsgLocal);
                    }
                };

            if (_SystemContext.Resources.UseDialogResources)
                BusyIndicator.ShowDlgFuzzyWait(importWork, 250);
            else
                importWork(null, null);

            sMessage = sMsgLocal;
            resArchivIDs = resArchivIDs_Local;
            return nDocImportedCounter;
            }

        public int ImportUDD2_UA_old(string sUDD2FileName, out string sMessage, out Dictionary<string, string> resArchivIDs, bool bRevision)
            {
            resArchivIDs = new Dictionary<string, string>();
            sMessage = "";
            int iDocImportCount = 0;
            int iDocImportedCount = 0;
            string sAbortMsg = "Der Importvorgang wurde abgebrochen.";
            string subDirName = $@"{_sTempDir}\{Guid.NewGuid().ToString("N")}";
            if (!Directory.Exists(subDirName))
                Directory.CreateDirectory(subDirName);

            string strErrMsg;
            bool bReadXmlOk;
            DsXMLExport ds = GetXMLExportDataSet(sUDD2FileName, ref subDirName, out strErrMsg, out bReadXmlOk);
            if (!bReadXmlOk)
                {
                sMessage = $"{sAbortMsg} {Environment.NewLine} {strErrMsg}";
                return 0;
                }

            if (iDocImportedCount != 0 && iDocImportedCount == iDocImportCount)
                sMessage = sMessage + "Der Import ist erfolgreich abgeschlossen.";
            return iDocImportedCount;
            }

        /// <summary>
        /// Archives every document of a prepared UDD2 header. It first aligns the mandant segment
        /// of the SYS_ARO values, checks that the target ARO exists and is writable, then rebuilds
        /// pages and index per document and archives it; without revision mode a document already
        /// stored under the same archive ID is moved aside first. Returns the number archived;
        /// per-document problems go to sMessage, and an exception or cancel stops the loop and
        /// marks bgwArgs cancelled.
        /// </summary>
        public int ImportUDD2_UA_VL(UDD_Vorlauf uddData, bool bRevision, BackgroundWorker bgWorker, DoWorkEventArgs bgwArgs,
            Dictionary<string, string> resArchivIDs, ref string sMessage)
            {
            int nImportedCount = 0;
            string sAbortMsg = "Der Importvorgang wurde abgebrochen.";
            string sDataDir = uddData.DataDir;
            string sErrors = "";
            DsXMLExport ds = uddData.DsData as DsXMLExport;
            bool bUserCancel = false;
            try
                {
                // An explicit mandant choice replaces the eight-digit segment between colons in
                // every SYS_ARO value: mandant 42 turns :00000017: into :00000042:.
                if (uddData.MandantForImport != null)
                    {
                    for (int nRow = 0; nRow < ds.INDEX.Rows.Count; nRow++)
                        {
                        DsXMLExport.INDEXRow indexRow = ds.INDEX.Rows[nRow] as DsXMLExport.INDEXRow;
                        if (indexRow.NAME == "SYS_ARO")
                            {
                            string sMandPart = ":" + uddData.MandantForImport.MandantNR.ToString("00000000") + ":";
                            indexRow.WERT = Regex.Replace(indexRow.WERT, ":[0-9]{8}:", sMandPart);
                            }
                        }
                    }
                else if (ds.MANDANTEN.Rows.Count == 1)
                    {
                    // Without a choice and with exactly one mandant row, a segment that differs
                    // from the file's mandant number is corrected to it; -1 leaves the values
                    // unchanged.
                    int nFileMandNr = (ds.MANDANTEN.Rows[0] as DsXMLExport.MANDANTENRow).MANDANTENNR;
                    if (nFileMandNr > -1)
                        {
                        for (int nRow = 0; nRow < ds.INDEX.Rows.Count; nRow++)
                            {
                            DsXMLExport.INDEXRow indexRow = ds.INDEX.Rows[nRow] as DsXMLExport.INDEXRow;
                            if (indexRow.NAME == "SYS_ARO")
                                {
                                Match aroMatch = Regex.Match(indexRow.WERT, ":(?<Number>[0-9]{8}):");
                                int nAroMandNr;
                                if (aroMatch.Success && int.TryParse(aroMatch.Groups["Number"].Value, out nAroMandNr) && nAroMandNr != nFileMandNr)
                                    {
                                    string sMandPart = ":" + nFileMandNr.ToString("00000000") + ":";
                                    indexRow.WERT = Regex.Replace(indexRow.WERT, ":[0-9]{8}:", sMandPart);
                                    }
                                }
                            }
                        }
                    }

                // The first non-empty SYS_ARO is the target for the access check; an empty result
                // aborts before the database is opened.
                string sTargetAro = string.Empty;
                foreach (DsXMLExport.INDEXRow indexRow in ds.INDEX.Rows)
                    {
                    if (string.Equals(indexRow.NAME, "SYS_ARO") && !string.IsNullOrEmpty(indexRow.WERT))
                        {
                        sTargetAro = indexRow.WERT;
                        break;
                        }
                    }
                if (string.IsNullOrEmpty(sTargetAro))
                    {
                    sMessage = $"{sAbortMsg} Das Archivierungsziel ist nicht vorhanden.";
                    return 0;
                    }

                // Existing documents displaced by a new import are moved into this ARO, formed by
                // putting DEL_ in front of the target.
                string sDeletedAro = "DEL_" + sTargetAro;
                bool bDocOk = true;
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                    con.Open();
                    // Uses the static overload below: ORDNER must contain the ARO and the user
                    // needs the SCHREIBEN right.
                    bDocOk = AROAccessAllowed(sTargetAro, _UserContext.Data.StrKuerzel, con);
                    if (!bDocOk)
                        {
                        sMessage = $"{sAbortMsg} Das Archivierungsziel '{sTargetAro}' ist gesperrt oder nicht vorhanden.";
                        return 0;
                        }

                    if (uddData.DocCount > 0)
                        {
                        double dProgressStep = 100 / ds.DOCUMENTS.Rows.Count;
                        for (int nDoc = 0; nDoc < ds.DOCUMENTS.Rows.Count; nDoc++)
                            {
                            bDocOk = true;
                            DsXMLExport.DOCUMENTSRow docRow = ds.DOCUMENTS.Rows[nDoc] as DsXMLExport.DOCUMENTSRow;
                            // Cancellation is checked once per document and raised as an
                            // exception, which the catch turns into the cancel message.
                            if (bgWorker != null)
                                {
                                if (bgWorker.CancellationPending)
                                    {
                                    bUserCancel = true;
                                    throw new Exception("Abbruch durch den Benutzer.");
                                    }
                                bgWorker.ReportProgress((int)(dProgressStep * nDoc), "Import:'" + docRow.HEFT_ID + "'");
                                }

                            string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden.";
                            string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                            DsXMLExport.INDEXRow[] indexRows = ds.INDEX.Select(sFilterExpression) as DsXMLExport.INDEXRow[];
                            Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                            // A repeated NAME for one document throws here and ends the import.
                            foreach (DsXMLExport.INDEXRow indexRow in indexRows)
                                {
                                dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                                }

                            UDDocument udDoc;
                            bool bPageBuildingOK;
                            InitUDDoccument(sDataDir, ds, docRow, out udDoc, out bPageBuildingOK);
                            if (!bPageBuildingOK)
                                {
                                sErrors = sErrors + sErrMsgTmp + " Fehler bei der Initialisierung des Dokumentes.";
                                continue;
                                }

                            // The archive ID comes from the ArchivID index field when present,
                            // else from the file's HEFT_ID.
                            string sArchivID = "";
                            if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"]))
                                sArchivID = dicUdIndex["ArchivID"];
                            else
                                sArchivID = docRow.HEFT_ID;

                            // Without revision mode, a document already stored under this archive
                            // ID is moved aside so the new one can take its ID; in revision mode
                            // it stays as it is.
                            if (!bRevision)
                                {
                                using (OdbcCommand cmd = new OdbcCommand("select UID_THIS,UID_HEFT from SYS_SUCHTAB where UID_THIS=?", con))
                                    {
                                    bool bExists = false;
                                    cmd.Parameters.AddWithValue("", sArchivID);
                                    string sOldHeftUid = "";
                                    using (OdbcDataReader reader = cmd.ExecuteReader())
                                        {
                                        bExists = reader.Read();
                                        if (bExists)
                                            sOldHeftUid = reader["UID_HEFT"].ToString();
                                        }

                                    // The moves run in dependency order: the ARO update still
                                    // filters by the old UID_THIS, so it precedes the UID_THIS
                                    // change; the heft GUID is then replaced in SYS_SUCHTAB and
                                    // SYS_DOKUMENTE, and the booking rows in the archive tables
                                    // follow the new UID_THIS. Swapping the first two steps would
                                    // leave the old entry in its original ARO.
                                    if (bExists)
                                        {
                                        // vorhandenes Dokument verschieben und mit neuen IDs versehen
                                        string sNewThisUid = Guid.NewGuid().ToString("N").ToUpper();
                                        string sNewHeftUid = Guid.NewGuid().ToString("N").ToUpper();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set ARO =?  where UID_THIS=?";
                                        cmd.Parameters.AddWithValue("", sDeletedAro);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set UID_THIS =?  where UID_THIS=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set UID_HEFT =?  where UID_HEFT=?";
                                        cmd.Parameters.AddWithValue("", sNewHeftUid);
                                        cmd.Parameters.AddWithValue("", sOldHeftUid);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_DOKUMENTE set HEFT_ID =?  where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewHeftUid);
                                        cmd.Parameters.AddWithValue("", sOldHeftUid);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_BU_MAIN_ARC set HEFT_ID = ?  where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_BU_SPLIT_ARC set HEFT_ID=? where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();
                                        }
                                    }
                                }

                            UDDocIndex docIndex;
                            bool bIndexBuildingOk;
                            // Split rows get the archive ID as owner, while the index itself is
                            // saved temporarily under the file's HEFT_ID, which is deleted again
                            // at the end of the iteration.
                            BuildUDDocIndex(ds, docRow, sFilterExpression, dicUdIndex, sArchivID, out docIndex, out bIndexBuildingOk);
                            if (!bIndexBuildingOk || !docIndex.SaveToDB(_SystemContext, docRow.HEFT_ID))
                                {
                                sErrors = sErrors + sErrMsgTmp + " Fehler bei der Indexübernahme.";
                                bDocOk = false;
                                }

                            if (bDocOk)
                                {
                                // The rebuilt index becomes the document's index and its DocUID is
                                // set to the archive ID.
                                udDoc.SetDocIndex(docIndex);
                                if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"]))
                                    udDoc.GetDocIndex().DocUID = dicUdIndex["ArchivID"];
                                else
                                    udDoc.GetDocIndex().DocUID = sArchivID;

                                Archive archive = new Archive(_SystemContext, _UserContext);
                                string sDocAro = udDoc.GetDocIndex().GetIndexField("SYS_ARO");
                                Archive.ArchiveNewDocumentResult archiveResult;
                                // An ARO accepted by CHelpers.IsRechnung is archived as
                                // UDDocument, and on success its Fibu main and split index are
                                // transferred to the archived UID; all others are archived as
                                // UADocument.
                                if (CHelpers.IsRechnung(sDocAro))
                                    {
                                    archiveResult = archive.ArchiveNewDocument(udDoc);
                                    if (archiveResult == Archive.ArchiveNewDocumentResult.OK)
                                        {
                                        UDDocIndex archivedIndex = udDoc.GetDocIndex();
                                        string sArchivedDocUID = archivedIndex.DocUID;
                                        var capCollection = archivedIndex.GetUpdatedCapCollection();
                                        capCollection.FibuMainIndex.TransferToArchive(sArchivedDocUID);
                                        capCollection.FibuSplitIndex.TransferToArchive(sArchivedDocUID);
                                        }
                                    }
                                else
                                    archiveResult = archive.ArchiveNewDocument((UADocument)udDoc);

                                // The ID map records the original archive ID with the UID after
                                // archiving; Add throws on a repeated archive ID, which ends the
                                // import.
                                string sNewArchivID = udDoc.GetDocIndex().DocUID;
                                resArchivIDs.Add(sArchivID, sNewArchivID);
                                if (archiveResult != Archive.ArchiveNewDocumentResult.OK)
                                    {
                                    sErrors = sErrors + sErrMsgTmp + " Fehler bei der Archivierung.";
                                    bDocOk = false;
                                    }
                                else if (!string.IsNullOrEmpty(sErrors))
                                    {
                                    sErrors += Environment.NewLine;
                                    }

                                if (bDocOk)
                                    {
                                    // Appends an import history entry for the document; a failure
                                    // here only adds a note and does not stop the count.
                                    BoolResult foreRunResult = SaveForeRunInDb(sNewArchivID, sDocAro, uddData, con);
                                    if (!BoolResult.ToBool(foreRunResult))
                                        {
                                        string sSeparator = string.IsNullOrEmpty(sErrors) ? "" : Environment.NewLine;
                                        sErrors = sErrors + sSeparator + "Das Speichern von Informationen aus der Vorlaufdatei war nicht erfolgreich." + Environment.NewLine;
                                        }
                                    nImportedCount++;
                                    }
                                }

                            if (!string.IsNullOrEmpty(sErrors))
                                sErrors += Environment.NewLine;
                            // The temporary index saved under the file's HEFT_ID is removed for
                            // every document that reached this point, successful or not.
                            DeleteDocIndexFromDB(docRow.HEFT_ID);
                            }
                        sMessage = sMessage + sErrors + Environment.NewLine;
                        }
                    else
                        {
                        // A header with DocCount 0 is treated as an error.
                        throw new Exception("Importvorgang abgebrochen. Kein Dokument zum Importiern vorhanden.");
                        }
                    }
                }
            catch (Exception ex)
                {
                // A user cancel reports just its message; other exceptions append the full
                // exception text. The count reached so far is returned.
                if (bUserCancel)
                    sMessage = sMessage + string.Format("{0}{1}{0} Nicht alle Dokumente wurden in das Archiv importiert.", Environment.NewLine, ex.Message);
                else
                    sMessage = sMessage + string.Format("{0}{1}{0}", Environment.NewLine, ex.ToString());

                if (bgwArgs != null)
                    bgwArgs.Cancel = true;
                return nImportedCount;
                }

            // The success sentence is appended only when every document of the header was
            // archived.
            if (nImportedCount != 0 && nImportedCount == uddData.DocCount)
                sMessage = sMessage + "Der Import ist erfolgreich abgeschlossen.";
            return nImportedCount;
            }

        /// <summary>
        /// Overload without revision mode that discards the ID map.
        /// </summary>
        public int ImportUDD3_UA(string sUDD3FileName, out string sMessage)
            {
            Dictionary<string, string> resArchivIDs = new Dictionary<string, string>();
            return ImportUDD3_UA(sUDD3FileName, out sMessage, out resArchivIDs, false);
            }

        /// <summary>
        /// UDD3 variant of ImportUDD2_UA with the same dialog handling and temp folder per run.
        /// </summary>
        public int ImportUDD3_UA(string sUDD3FileName, out string sMessage, out Dictionary<string, string> resArchivIDs, bool bRevision)
            {
            Dictionary<string, string> resArchivIDs_Local = new Dictionary<string, string>();
            sMessage = "";
            string sMsgLocal = "";
            int nDocImportedCounter = 0;
            DoWorkEventHandler importWork = (sender, e) =>
                {
                string subDirName = $@"{_sTempDir}\{Guid.NewGuid().ToString("N")}";
                if (!Directory.Exists(subDirName))
                    Directory.CreateDirectory(subDirName);
                if (sender != null)
                    ((BackgroundWorker)sender).ReportProgress(0, "Einlesen von '" + sUDD3FileName + "'.");
                UDD_Vorlauf vorlauf = null;
                BoolResult vorlaufResult = GetUDDVorlauf(sUDD3FileName, out vorlauf, subDirName);
                if (BoolResult.ToBool(vorlaufResult))
                    {
                    nDocImportedCounter = ImportUDD3_UA_VL(vorlauf, bRevision, sender as BackgroundWorker, e, resArchivIDs_Local, ref sMsgLocal);
                    }
                };

            if (_SystemContext.Resources.UseDialogResources)
                BusyIndicator.ShowDlgFuzzyWait(importWork, 250);
            else
                importWork(null, null);

            sMessage = sMsgLocal;
            resArchivIDs = resArchivIDs_Local;
            return nDocImportedCounter;
            }

        /// <summary>
        /// UDD3 counterpart of ImportUDD2_UA_VL using the VALLERA dataset and builders. The import
        /// history is saved with the target ARO found at the start rather than each document's own
        /// SYS_ARO.
        /// </summary>
        public int ImportUDD3_UA_VL(UDD_Vorlauf uddData, bool bRevision, BackgroundWorker bgWorker, DoWorkEventArgs bgwArgs,
            Dictionary<string, string> resArchivIDs, ref string sMessage)
            {
            int nImportedCount = 0;
            string sAbortMsg = "Der Importvorgang wurde abgebrochen.";
            string sDataDir = uddData.DataDir;
            string sErrors = "";
            DsXMLExportVALLERA ds = uddData.DsData as DsXMLExportVALLERA;
            bool bUserCancel = false;
            try
                {
                if (uddData.MandantForImport != null)
                    {
                    for (int nRow = 0; nRow < ds.INDEX.Rows.Count; nRow++)
                        {
                        DsXMLExportVALLERA.INDEXRow indexRow = ds.INDEX.Rows[nRow] as DsXMLExportVALLERA.INDEXRow;
                        if (indexRow.NAME == "SYS_ARO")
                            {
                            string sMandPart = ":" + uddData.MandantForImport.MandantNR.ToString("00000000") + ":";
                            indexRow.WERT = Regex.Replace(indexRow.WERT, ":[0-9]{8}:", sMandPart);
                            }
                        }
                    }
                else if (ds.MANDANTEN.Rows.Count == 1)
                    {
                    int nFileMandNr = (ds.MANDANTEN.Rows[0] as DsXMLExportVALLERA.MANDANTENRow).MANDANTENNR;
                    if (nFileMandNr > -1)
                        {
                        for (int nRow = 0; nRow < ds.INDEX.Rows.Count; nRow++)
                            {
                            DsXMLExportVALLERA.INDEXRow indexRow = ds.INDEX.Rows[nRow] as DsXMLExportVALLERA.INDEXRow;
                            if (indexRow.NAME == "SYS_ARO")
                                {
                                Match aroMatch = Regex.Match(indexRow.WERT, ":(?<Number>[0-9]{8}):");
                                int nAroMandNr;
                                if (aroMatch.Success && int.TryParse(aroMatch.Groups["Number"].Value, out nAroMandNr) && nAroMandNr != nFileMandNr)
                                    {
                                    string sMandPart = ":" + nFileMandNr.ToString("00000000") + ":";
                                    indexRow.WERT = Regex.Replace(indexRow.WERT, ":[0-9]{8}:", sMandPart);
                                    }
                                }
                            }
                        }
                    }

                string sTargetAro = string.Empty;
                foreach (DsXMLExportVALLERA.INDEXRow indexRow in ds.INDEX.Rows)
                    {
                    if (string.Equals(indexRow.NAME, "SYS_ARO") && !string.IsNullOrEmpty(indexRow.WERT))
                        {
                        sTargetAro = indexRow.WERT;
                        break;
                        }
                    }
                if (string.IsNullOrEmpty(sTargetAro))
                    {
                    sMessage = $"{sAbortMsg} Das Archivierungsziel ist nicht vorhanden.";
                    nImportedCount = 0;
                    return nImportedCount;
                    }

                string sDeletedAro = "DEL_" + sTargetAro;
                bool bDocOk = true;
                // One connection serves the access check, the moves of existing documents and the
                // history entries.
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                    con.Open();
                    bDocOk = AROAccessAllowed(sTargetAro, _UserContext.Data.StrKuerzel, con);
                    if (!bDocOk)
                        {
                        sMessage = $"{sAbortMsg} Das Archivierungsziel '{sTargetAro}' ist gesperrt oder nicht vorhanden.";
                        nImportedCount = 0;
                        return nImportedCount;
                        }

                    if (uddData.DocCount > 0)
                        {
                        double dProgressStep = 100 / ds.DOCUMENTS.Rows.Count;
                        for (int nDoc = 0; nDoc < ds.DOCUMENTS.Rows.Count; nDoc++)
                            {
                            bDocOk = true;
                            DsXMLExportVALLERA.DOCUMENTSRow docRow = ds.DOCUMENTS.Rows[nDoc] as DsXMLExportVALLERA.DOCUMENTSRow;
                            if (bgWorker != null)
                                {
                                if (bgWorker.CancellationPending)
                                    {
                                    bUserCancel = true;
                                    throw new Exception("Abbruch durch den Benutzer.");
                                    }
                                bgWorker.ReportProgress((int)(dProgressStep * nDoc), "Import:'" + docRow.HEFT_ID + "'");
                                }

                            string sErrMsgTmp = $"Die Heftung mit UID: {docRow.HEFT_ID}\nkonnte nicht importiert werden.";
                            string sFilterExpression = $"HEFT_ID = '{docRow.HEFT_ID}'";
                            DsXMLExportVALLERA.INDEXRow[] indexRows = ds.INDEX.Select(sFilterExpression) as DsXMLExportVALLERA.INDEXRow[];
                            Dictionary<string, string> dicUdIndex = new Dictionary<string, string>();
                            foreach (DsXMLExportVALLERA.INDEXRow indexRow in indexRows)
                                {
                                dicUdIndex.Add(indexRow.NAME, indexRow.WERT);
                                }

                            UDDocument udDoc;
                            bool bPageBuildingOK;
                            InitUDDoccumentVALLERA(sDataDir, ds, docRow, out udDoc, out bPageBuildingOK);
                            if (!bPageBuildingOK)
                                {
                                sErrors = sErrors + sErrMsgTmp + " Fehler bei der Initialisierung des Dokumentes.";
                                continue;
                                }

                            string sArchivID = "";
                            if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"]))
                                sArchivID = dicUdIndex["ArchivID"];
                            else
                                sArchivID = docRow.HEFT_ID;

                            if (!bRevision)
                                {
                                using (OdbcCommand cmd = new OdbcCommand("select UID_THIS,UID_HEFT from SYS_SUCHTAB where UID_THIS=?", con))
                                    {
                                    bool bExists = false;
                                    cmd.Parameters.AddWithValue("", sArchivID);
                                    string sOldHeftUid = "";
                                    using (OdbcDataReader reader = cmd.ExecuteReader())
                                        {
                                        bExists = reader.Read();
                                        if (bExists)
                                            sOldHeftUid = reader["UID_HEFT"].ToString();
                                        }

                                    if (bExists)
                                        {
                                        // vorhandenes Dokument verschieben und mit neuen IDs versehen
                                        string sNewThisUid = Guid.NewGuid().ToString("N").ToUpper();
                                        string sNewHeftUid = Guid.NewGuid().ToString("N").ToUpper();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set ARO =?  where UID_THIS=?";
                                        cmd.Parameters.AddWithValue("", sDeletedAro);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set UID_THIS =?  where UID_THIS=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_SUCHTAB set UID_HEFT =?  where UID_HEFT=?";
                                        cmd.Parameters.AddWithValue("", sNewHeftUid);
                                        cmd.Parameters.AddWithValue("", sOldHeftUid);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_DOKUMENTE set HEFT_ID =?  where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewHeftUid);
                                        cmd.Parameters.AddWithValue("", sOldHeftUid);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_BU_MAIN_ARC set HEFT_ID = ?  where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();

                                        cmd.Parameters.Clear();
                                        cmd.CommandText = "update SYS_BU_SPLIT_ARC set HEFT_ID=? where HEFT_ID=?";
                                        cmd.Parameters.AddWithValue("", sNewThisUid);
                                        cmd.Parameters.AddWithValue("", sArchivID);
                                        cmd.ExecuteNonQuery();
                                        }
                                    }
                                }

                            UDDocIndex docIndex;
                            bool bIndexBuildingOk;
                            // Split rows get the archive ID as owner; the index is saved
                            // temporarily under the file's HEFT_ID.
                            BuildUDDocIndexVALLERA(ds, docRow, sFilterExpression, dicUdIndex, sArchivID, out docIndex, out bIndexBuildingOk);
                            if (!bIndexBuildingOk || !docIndex.SaveToDB(_SystemContext, docRow.HEFT_ID))
                                {
                                sErrors = sErrors + sErrMsgTmp + " Fehler bei der Indexübernahme.";
                                bDocOk = false;
                                }

                            if (bDocOk)
                                {
                                udDoc.SetDocIndex(docIndex);
                                if (dicUdIndex.ContainsKey("ArchivID") && !string.IsNullOrEmpty(dicUdIndex["ArchivID"]))
                                    udDoc.GetDocIndex().DocUID = dicUdIndex["ArchivID"];
                                else
                                    udDoc.GetDocIndex().DocUID = sArchivID;

                                Archive archive = new Archive(_SystemContext, _UserContext);
                                string sDocAro = udDoc.GetDocIndex().GetIndexField("SYS_ARO");
                                Archive.ArchiveNewDocumentResult archiveResult;
                                if (CHelpers.IsRechnung(sDocAro))
                                    {
                                    archiveResult = archive.ArchiveNewDocument(udDoc);
                                    if (archiveResult == Archive.ArchiveNewDocumentResult.OK)
                                        {
                                        UDDocIndex archivedIndex = udDoc.GetDocIndex();
                                        string sArchivedDocUID = archivedIndex.DocUID;
                                        var capCollection = archivedIndex.GetUpdatedCapCollection();
                                        capCollection.FibuMainIndex.TransferToArchive(sArchivedDocUID);
                                        capCollection.FibuSplitIndex.TransferToArchive(sArchivedDocUID);
                                        }
                                    }
                                else
                                    archiveResult = archive.ArchiveNewDocument((UADocument)udDoc);

                                string sNewArchivID = udDoc.GetDocIndex().DocUID;
                                resArchivIDs.Add(sArchivID, sNewArchivID);
                                if (archiveResult != Archive.ArchiveNewDocumentResult.OK)
                                    {
                                    sErrors = sErrors + sErrMsgTmp + " Fehler bei der Archivierung.";
                                    bDocOk = false;
                                    }
                                else if (!string.IsNullOrEmpty(sErrors))
                                    {
                                    sErrors += Environment.NewLine;
                                    }

                                if (bDocOk)
                                    {
                                    BoolResult foreRunResult = SaveForeRunInDb(sNewArchivID, sTargetAro, uddData, con);
                                    if (!BoolResult.ToBool(foreRunResult))
                                        {
                                        string sSeparator = string.IsNullOrEmpty(sErrors) ? "" : Environment.NewLine;
                                        sErrors = sErrors + sSeparator + "Das Speichern von Informationen aus der Vorlaufdatei war nicht erfolgreich." + Environment.NewLine;
                                        }
                                    nImportedCount++;
                                    }
                                }

                            if (!string.IsNullOrEmpty(sErrors))
                                sErrors += Environment.NewLine;
                            // The temporary index under the file's HEFT_ID is removed for every
                            // document that reached this point.
                            DeleteDocIndexFromDB(docRow.HEFT_ID);
                            }
                        sMessage = sMessage + sErrors + Environment.NewLine;
                        }
                    else
                        {
                        throw new Exception("Importvorgang abgebrochen. Kein Dokument zum Importieren vorhanden.");
                        }
                    }
                }
            catch (Exception ex)
                {
                if (bUserCancel)
                    sMessage = sMessage + string.Format("{0}{1}{0} Nicht alle Dokumente wurden in das Archiv importiert.", Environment.NewLine, ex.Message);
                else
                    sMessage = sMessage + string.Format("{0}{1}{0}", Environment.NewLine, ex.ToString());

                if (bgwArgs != null)
                    bgwArgs.Cancel = true;
                return nImportedCount;
                }

            if (nImportedCount != 0 && nImportedCount == uddData.DocCount)
                sMessage = sMessage + "Der Import ist erfolgreich abgeschlossen.";
            return nImportedCount;
            }

        /// <summary>
        /// Appends a history entry for an archived document in SYS_DMS_PRUEF, keyed by ARO and
        /// archive UID: a missing or empty history is inserted, an existing one gets the entry
        /// appended on a new line. The timestamp comes from the database, falling back to local
        /// time. Any failure sets Result to false without an Error.
        /// </summary>
        private BoolResult SaveForeRunInDb(string sArcId, string sAro, UDD_Vorlauf uddData, OdbcConnection conn)
            {
            BoolResult result = new BoolResult { Result = true, Error = null };
            string sSelect = "select DMS_HISTORY from SYS_DMS_PRUEF where ARO = ? and U_ID = ?";
            try
                {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                DateTime? dbTime = CDbFunctions.GetDBTime(_SystemContext.Data.DBContext.DbType, conn);
                if (!dbTime.HasValue)
                    dbTime = DateTime.Now;

                string sImportedOn = "am " + dbTime.Value.ToString("dd.MM.yyyy") + " um " + dbTime.Value.ToString("HH:mm:ss");
                // ExportedOn is split at spaces; its first two parts become the date and time in
                // the text, so a value d t gives am d um t.
                string[] exportedOnParts = uddData.ExportedOn.Split(' ');
                string sExportedOn = "am " + exportedOnParts[0] + " um " + exportedOnParts[1] + " ";

                using (OdbcCommand cmd = new OdbcCommand(sSelect, conn))
                    {
                    cmd.Parameters.AddWithValue("", sAro);
                    cmd.Parameters.AddWithValue("", sArcId);
                    string sHistory = "";
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                        if (reader.Read())
                            sHistory = reader["DMS_HISTORY"].ToString();
                        }

                    // The entry lists type, import time, file name, exporting user, mandant padded
                    // to five digits, booking period and export time, each on its own line.
                    string sNewEntry = uddData.UDD_Type.ToString() + "-Import " + sImportedOn + " " + Environment.NewLine +
                                       "aus der Datei: " + Path.GetFileName(uddData.Existed_UDD_DateiPfad) + " " + Environment.NewLine +
                                       "die vom Benutzer " + uddData.Benutzerkürzel + " (" + uddData.Benutzername + ") " + Environment.NewLine +
                                       "für Mandant " + uddData.MandantNR.ToString("00000") + " - " + uddData.MandantName + " " + Environment.NewLine +
                                       "in der Buchungsperiode " + uddData.BookingPeriod + " " + Environment.NewLine +
                                       sExportedOn + "exportiert wurde.";

                    if (string.IsNullOrEmpty(sHistory))
                        {
                        // Parameters follow the order of the placeholders, since ODBC binds them
                        // by position.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "insert into SYS_DMS_PRUEF (ARO, U_ID, DMS_HISTORY) values (?,?,?)";
                        cmd.Parameters.AddWithValue("", sAro);
                        cmd.Parameters.AddWithValue("", sArcId);
                        cmd.Parameters.AddWithValue("", sNewEntry);
                        }
                    else
                        {
                        sHistory = sHistory + Environment.NewLine + sNewEntry;
                        cmd.Parameters.Clear();
                        cmd.CommandText = "UPDATE SYS_DMS_PRUEF SET DMS_HISTORY = ? WHERE ARO = ? AND U_ID = ?";
                        cmd.Parameters.AddWithValue("", sHistory);
                        cmd.Parameters.AddWithValue("", sAro);
                        cmd.Parameters.AddWithValue("", sArcId);
                        }
                    cmd.ExecuteNonQuery();
                    }
                }
            catch (Exception)
                {
                result.Result = false;
                }
            return result;
            }

        /// <summary>
        /// Returns true only when ORDNER holds at least one row with this ARO and the user's rights
        /// for it include SCHREIBEN. A failing count query, a result that is not an int, or an
        /// error in the rights lookup all give false.
        /// </summary>
        public static bool AROAccessAllowed(string sAro, string sKuerzel, OdbcConnection conn)
            {
            string sCount = "select count(ARO) from ORDNER where ARO = ?";
            OdbcCommand cmd = new OdbcCommand(sCount, conn);
            cmd.Parameters.AddWithValue("", sAro);
            object count = null;
            try
                {
                count = cmd.ExecuteScalar();
                }
            catch (Exception)
                {
                return false;
                }

            if (count != null && count is int)
                {
                if ((int)count == 0)
                    return false;

                RechteInfo rechte = Rechte.GetUserRechteByARO(sAro, sKuerzel, conn);
                if (rechte.Error == null)
                    return rechte.SCHREIBEN;
                return false;
                }
            return false;
            }

        private void DeleteDocIndexFromDB(string sDocUID)
            {
            // Empty IDs are ignored.
            if (string.IsNullOrEmpty(sDocUID))
                return;

            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
                {
                // One command deletes the document's rows from SYS_INDEX, SYS_BU_MAIN and
                // SYS_BU_SPLIT in turn, reusing its single parameter. Exceptions are not caught
                // and reach the caller after the connection is closed.
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_INDEX WHERE HEFT_ID = ?", conn);
                cmd.Parameters.AddWithValue("", sDocUID);
                conn.Open();
                cmd.ExecuteNonQuery();

                cmd.CommandText = "delete from SYS_BU_MAIN where SYS_BU_MAIN.HEFT_ID = ?";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "delete from SYS_BU_SPLIT where SYS_BU_SPLIT.HEFT_ID = ?";
                cmd.ExecuteNonQuery();
                }
            finally
                {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
                }
            }

        /// <summary>
        /// Turns the KONTEN rows of a UDD2 dataset into SachKontoInfo records, tagging each with
        /// the first mandant row's number or -1; a null dataset yields a result carrying an error.
        /// </summary>
        public static SachKontoInfos GetSachKontenExpDs(DsXMLExport ds)
            {
            SachKontoInfos result = new SachKontoInfos();
            if (ds == null)
                {
                result.Error = new CManageError("GetSachKontenExpDs: Der Parameter 'ds' ist null.");
                return result;
                }

            int nMandNr = -1;
            if (ds.MANDANTEN.Rows.Count > 0)
                {
                DsXMLExport.MANDANTENRow mandRow = ds.MANDANTEN.Rows[0] as DsXMLExport.MANDANTENRow;
                nMandNr = mandRow.MANDANTENNR;
                }

            List<SachKontoInfo> lKonten = new List<SachKontoInfo>();
            foreach (DsXMLExport.KONTENRow kontenRow in ds.KONTEN.Rows)
                {
                SachKontoInfo konto = new SachKontoInfo();
                konto.MANDNR = nMandNr;
                konto.KANZLEI = kontenRow.KANZLEI;
                konto.BETRIEBNR = kontenRow.BETRIEBNR;
                konto.NR = (long)kontenRow.NR;
                konto.BEZEICHNUNG = kontenRow.BESCHREIBUNG;
                konto.KST = kontenRow.KST;
                konto.KTR = kontenRow.KTR;
                lKonten.Add(konto);
                }
            result.Result = lKonten.ToArray();
            return result;
            }

        /// <summary>
        /// Same conversion for the PERSONENKONTEN rows, copying every column directly.
        /// </summary>
        public static PersonenKontoInfos GetPersonenKontenExpDs(DsXMLExport ds)
            {
            PersonenKontoInfos result = new PersonenKontoInfos();
            if (ds == null)
                {
                result.Error = new CManageError("GetSachKontenExpDs: Der Parameter 'ds' ist null.");
                return result;
                }

            int nMandNr = -1;
            if (ds.MANDANTEN.Rows.Count > 0)
                {
                DsXMLExport.MANDANTENRow mandRow = ds.MANDANTEN.Rows[0] as DsXMLExport.MANDANTENRow;
                nMandNr = mandRow.MANDANTENNR;
                }

            List<PersonenKontoInfo> lKonten = new List<PersonenKontoInfo>();
            foreach (DsXMLExport.PERSONENKONTENRow pkRow in ds.PERSONENKONTEN.Rows)
                {
                PersonenKontoInfo konto = new PersonenKontoInfo();
                konto.MANDNR = nMandNr;
                konto.KANZLEI = pkRow.KANZLEI;
                konto.BETRIEBNR = pkRow.BETRIEBNR;
                konto.NR = (long)pkRow.NR;
                konto.SA = pkRow.SA;
                konto.BEZEICHNUNG = pkRow.BEZEICHNUNG;
                konto.U_ST_ID = pkRow.U_ST_ID;
                konto.STEUERNR = pkRow.STEUERNR;
                konto.KOST_WERT = pkRow.KOSTMENGE;
                konto.NZT = pkRow.NZT;
                konto.ZKZ = pkRow.ZKZ;
                konto.SP = pkRow.SP;
                konto.ST = pkRow.ST;
                konto.MKZ = pkRow.MKZ;
                konto.BANKKONTO = pkRow.BANKKONTO;
                konto.BLZ = pkRow.BLZ;
                konto.IBAN = pkRow.IBAN;
                konto.BANKKONTO2 = pkRow.BANKKONTO2;
                konto.BLZ2 = pkRow.BLZ2;
                konto.IBAN2 = pkRow.IBAN2;
                konto.STRASSE = pkRow.STRASSE;
                konto.PLZ = pkRow.PLZ.ToString();
                konto.ORT = pkRow.ORT;
                konto.POSTFACH = pkRow.POSTFACH;
                konto.LAND = pkRow.LAND;
                konto.TEL1 = pkRow.TEL1;
                konto.TEL2 = pkRow.TEL2;
                konto.FAX = pkRow.FAX;
                konto.EMAIL = pkRow.EMAIL;
                konto.KUNDENNR = pkRow.KUNDENNR;
                konto.FIRMENBEZ = pkRow.FIRMENBEZ;
                konto.MND_NAME = pkRow.MND_NAME;
                konto.MND_STRASSE = pkRow.MND_STRASSE;
                konto.MND_PLZ = pkRow.MND_PLZ.ToString();
                konto.MND_ORT = pkRow.MND_ORT;
                konto.MND_POSTFACH = pkRow.MND_POSTFACH;
                konto.MND_13B = pkRow.MND_13B;
                konto.MND_RNR_MUSTER = pkRow.MND_RNR_MUSTER;
                konto.MND_EU = pkRow.MND_EU;
                lKonten.Add(konto);
                }
            result.Result = lKonten.ToArray();
            return result;
            }

        /// <summary>
        /// VALLERA counterpart of GetSachKontenExpDs.
        /// </summary>
        public static SachKontoInfos GetSachKontenExpDs(DsXMLExportVALLERA ds)
            {
            SachKontoInfos result = new SachKontoInfos();
            if (ds == null)
                {
                result.Error = new CManageError("GetSachKontenExpDs: Der Parameter 'ds' ist null.");
                return result;
                }

            int nMandNr = -1;
            if (ds.MANDANTEN.Rows.Count > 0)
                {
                DsXMLExportVALLERA.MANDANTENRow mandRow = ds.MANDANTEN.Rows[0] as DsXMLExportVALLERA.MANDANTENRow;
                nMandNr = mandRow.MANDANTENNR;
                }

            List<SachKontoInfo> lKonten = new List<SachKontoInfo>();
            foreach (DsXMLExportVALLERA.KONTENRow kontenRow in ds.KONTEN.Rows)
                {
                SachKontoInfo konto = new SachKontoInfo();
                konto.MANDNR = nMandNr;
                konto.KANZLEI = kontenRow.KANZLEI;
                konto.BETRIEBNR = kontenRow.BETRIEBNR;
                konto.NR = kontenRow.NR;
                konto.BEZEICHNUNG = kontenRow.BESCHREIBUNG;
                konto.KST = kontenRow.KST;
                konto.KTR = kontenRow.KTR;
                lKonten.Add(konto);
                }
            result.Result = lKonten.ToArray();
            return result;
            }

        /// <summary>
        /// VALLERA counterpart of GetPersonenKontenExpDs; BIC1, BIC2, PLZ, MND_PLZ, MND_13B and
        /// MND_EU fall back to empty text or 0 when null.
        /// </summary>
        public static PersonenKontoInfos GetPersonenKontenExpDs(DsXMLExportVALLERA ds)
            {
            PersonenKontoInfos result = new PersonenKontoInfos();
            if (ds == null)
                {
                result.Error = new CManageError("GetSachKontenExpDs: Der Parameter 'ds' ist null.");
                return result;
                }

            int nMandNr = -1;
            if (ds.MANDANTEN.Rows.Count > 0)
                {
                DsXMLExportVALLERA.MANDANTENRow mandRow = ds.MANDANTEN.Rows[0] as DsXMLExportVALLERA.MANDANTENRow;
                nMandNr = mandRow.MANDANTENNR;
                }

            List<PersonenKontoInfo> lKonten = new List<PersonenKontoInfo>();
            foreach (DsXMLExportVALLERA.PERSONENKONTENRow pkRow in ds.PERSONENKONTEN.Rows)
                {
                PersonenKontoInfo konto = new PersonenKontoInfo();
                konto.MANDNR = nMandNr;
                konto.KANZLEI = pkRow.KANZLEI;
                konto.BETRIEBNR = pkRow.BETRIEBNR;
                konto.NR = pkRow.NR;
                konto.SA = pkRow.SA;
                konto.BEZEICHNUNG = pkRow.BEZEICHNUNG;
                konto.U_ST_ID = pkRow.U_ST_ID;
                konto.STEUERNR = pkRow.STEUERNR;
                konto.KOST_WERT = pkRow.KOSTMENGE;
                konto.NZT = pkRow.NZT;
                konto.ZKZ = pkRow.ZKZ;
                konto.SP = pkRow.SP;
                konto.ST = pkRow.ST;
                konto.MKZ = pkRow.MKZ;
                konto.BANKKONTO = pkRow.BANKKONTO;
                konto.BLZ = pkRow.BLZ;
                konto.IBAN = pkRow.IBAN;
                konto.BANKKONTO2 = pkRow.BANKKONTO2;
                konto.BLZ2 = pkRow.BLZ2;
                konto.IBAN2 = pkRow.IBAN2;
                konto.BIC1 = pkRow.IsBIC1Null() ? "" : pkRow.BIC1;
                konto.BIC2 = pkRow.IsBIC2Null() ? "" : pkRow.BIC2;
                konto.STRASSE = pkRow.STRASSE;
                konto.PLZ = pkRow.IsPLZNull() ? "" : pkRow.PLZ.ToString();
                konto.ORT = pkRow.ORT;
                konto.POSTFACH = pkRow.POSTFACH;
                konto.LAND = pkRow.LAND;
                konto.TEL1 = pkRow.TEL1;
                konto.TEL2 = pkRow.TEL2;
                konto.FAX = pkRow.FAX;
                konto.EMAIL = pkRow.EMAIL;
                konto.KUNDENNR = pkRow.KUNDENNR;
                konto.FIRMENBEZ = pkRow.FIRMENBEZ;
                konto.MND_NAME = pkRow.MND_NAME;
                konto.MND_STRASSE = pkRow.MND_STRASSE;
                konto.MND_PLZ = pkRow.IsMND_PLZNull() ? "" : pkRow.MND_PLZ.ToString();
                konto.MND_ORT = pkRow.MND_ORT;
                konto.MND_POSTFACH = pkRow.MND_POSTFACH;
                konto.MND_13B = pkRow.IsMND_13BNull() ? 0 : pkRow.MND_13B;
                konto.MND_RNR_MUSTER = pkRow.MND_RNR_MUSTER;
                konto.MND_EU = pkRow.IsMND_EUNull() ? 0 : pkRow.MND_EU;
                lKonten.Add(konto);
                }
            result.Result = lKonten.ToArray();
            return result;
            }

        /// <summary>
        /// Raises DocExportExceptionOccurs and returns the arguments so the caller can read any
        /// Cancel set by handlers; without subscribers the arguments come back as constructed.
        /// </summary>
        protected virtual DocExportExceptionOccursArgs ProcessExportExceptionOccursEvent(string sDocUID, ExportState state)
            {
            DocExportExceptionOccursArgs args = new DocExportExceptionOccursArgs(sDocUID, state);
            DocExportExceptionOccurs?.Invoke(this, args);
            return args;
            }

        /// <summary>
        /// Raises ProgressChanged with the current action text and returns the arguments so the
        /// caller can check Cancel.
        /// </summary>
        protected virtual ExportProgressArgs ProcessProgressChangedEvent(string sCurrentAction)
            {
            ExportProgressArgs args = new ExportProgressArgs(sCurrentAction);
            ProgressChanged?.Invoke(this, args);
            return args;
            }

        #endregion IMPORT_UA
    }
}
