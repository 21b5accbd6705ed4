/*
 * Moves archived documents into capture stacks, exports invoices as single files, checks document
 * access and existence against SYS_SUCHTAB, and declares the result and status types that archive
 * operations return. ExportArcUdDoc2UD loads an archive document into a temp folder, chooses the
 * target module by whether its archive folder is an invoice folder, finds or creates a matching
 * stack, and adds the document to a new folder in it. InvoiceExportAsSingleFile reads invoice
 * metadata in one joined query, then writes stored XML directly, or else tries the stored original
 * PDF through GetOriginalZugFerdPDFDoc and GetOriginalDocument, or else renders a TIFF or PDF. The
 * static helpers query SYS_SUCHTAB by UID_THIS over ODBC with positional '?' parameters and report
 * failure through result objects or enum values instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Net.Mime;
using System.Data;

using System.Runtime.InteropServices;
using System.IO;

//Doc
using UAServiceDS;
using UAServiceDS.DSCapture;
using UAServiceDS.DSArchiv;

//Tasks Wartungsarbeiten
using System.Threading;

using common_cs;
using Dralalio.DB;
using Dralalio.DB.Interfaces;
using Dralalio.DB.Factories;
using Dralalio.UACommonUD;
using UAManagement;
using Dralalio.Context;
using UAManagement.Capture;
using Dralalio.UACommon;
using System.Text.RegularExpressions;
using static Dralalio.WorkflowManagerBase;
using UAManagement.Helpers;
using Dralalio.UACommonUD.ExternalFibu;

namespace Dralalio.Common
{
    public partial class Archive : CapContext, SDKArchiveClient
    {
        /// <summary>
        /// Static, so one counter is shared by every Archive instance in the process.
        /// </summary>
        private static int _GetDocumentCallCounter = 0;

        /// <summary>
        /// Static lock object: any lock taken on it serializes across all Archive instances, not
        /// just within one.
        /// </summary>
        private static object _SEG_ACCESS_LOCK = new object();

        /// <summary>
        /// Copies an archived document into a capture stack as a new document and returns Result
        /// true on success. Invoice-folder documents go to the unides module; any other document
        /// goes to ubosy, but only when bAllowCaptureTransfer is true, otherwise it fails. Every
        /// failure inside the main try is reported as Result false with only the exception message.
        /// A failure while cleaning up the temp directory in finally throws instead of returning a
        /// result.
        /// </summary>
        internal BoolResult ExportArcUdDoc2UD(string sArcDocUid, bool bAllowCaptureTransfer)
        {
            var retValue = new BoolResult()
            {
                Result = true,
                Error = null
            };
            // The working folder is <user temp dir>/ExportArcUdDoc2UD/<sArcDocUid>, so concurrent
            // exports of different UIDs use separate folders.
            var sTempDir = CHelpers.GetUIDTempDir(_UserContext);
            var guid = System.IO.Path.Combine(sTempDir, "ExportArcUdDoc2UD", sArcDocUid);

            DirectoryInfo di = new DirectoryInfo(guid);
            // A folder that cannot be created returns before the try block, so the cleanup in
            // finally does not run for this case.
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                }
                catch (Exception ex)
                {
                    retValue.Result = false;
                    retValue.Error = new CManageError(string.Format("Das Tempverzeichnis:{0} konnte nicht angelegt werden.", guid), ex);
                    return retValue;
                }
            }

            try
            {
                UDDocument ud = null;

                // Loads the archive document and its page files into the working folder; a null
                // result or a document with no pages skips the transfer and still returns Result
                // true.
                ud = GetAsUDDocument(sArcDocUid, guid);

                //Der Rechnungsbegriff lässt auch einzelne Seiten zu.
                if (ud != null && ud.DocPages.Count > 0)
                {
                    // Default target; it switches to ubosy below when the folder is not an invoice
                    // folder.
                    UniarchModul targetModul = UniarchModul.unides;

                    int targetMandNr = -1;
                    int targetKanzlei = 0, targetBetrieb = 0;

                    var orgFolderName = ud.GetDocIndex().FolderNameIntern;
                    bool isXml = false;
                    // IsRechnung decides from the folder's internal name whether it is an invoice
                    // folder and supplies the mandant number and Kanzlei for the target context.
                    if (!CHelpers.IsRechnung(orgFolderName, out targetMandNr, out targetKanzlei))
                    {
                        // Non-invoice documents go into a context with mandant -1 and Kanzlei 0.
                        targetMandNr = -1;
                        targetKanzlei = 0;
                        targetModul = UniarchModul.ubosy;
                        // The exception is caught by the catch below and becomes Result false with
                        // this message.
                        if(!bAllowCaptureTransfer)
                        {
                            throw new Exception(string.Format("Das Dokument aus dem Archivordner (Intrne Name '{0}') kann nicht nach unides Transferiert werden.", orgFolderName));
                        }

                    }
                    else
                    {
                        // Only the first page's file extension decides XML; for example
                        // "beleg.xml" gives ".XML" and marks the document as an XML invoice.
                        isXml = Path.GetExtension(ud.DocPages[0].fDocFile.strName).ToUpper() == ".XML"; 
                    }

                    // The cached mandant context is reused only when it matches the target mandant
                    // and Kanzlei; otherwise the instance field is replaced, so later calls on
                    // this Archive see the new context.
                    if (_MandantContext == null || _MandantContext.Data.MandantNr != targetMandNr || _MandantContext.Data.Kanzlei != targetKanzlei)
                    {
                        _MandantContext = new CMandantContext();
                        _MandantContext.BuildDataContext(_SystemContext, _UserContext, targetMandNr, targetKanzlei, targetBetrieb);
                    }

                    // A separate user context is built with the license of the target module; it
                    // is disposed only after the transfer block completes.
                    CUserContext tmpUserContext = new CUserContext();
                    if(targetModul == UniarchModul.unides) 
                        tmpUserContext.Build(_SystemContext, "5973916284575656", _UserContext.Data.StrKuerzel, _UserContext.Data.StrPasswd, (LicenseModel)LicenseModel.UNIDES);
                    else
                        tmpUserContext.Build(_SystemContext, "5973916284575656", _UserContext.Data.StrKuerzel, _UserContext.Data.StrPasswd, (LicenseModel)LicenseModel.UBOSY);
                   



                    CStackManager stackManager = new CStackManager(_SystemContext, tmpUserContext, _MandantContext, targetModul);

                    using (OdbcConnection tmpCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        tmpCon.Open();

                        // XML invoices get their own stack ("Archiv XRechnung", ART 1024), while
                        // everything else uses "Archiv" with ART 0, so the two kinds never share a
                        // stack.
                        string stackName = isXml ? "Archiv XRechnung" : "Archiv";
                        string stackDescription = isXml ? "Export E-Rechnung aus Archiv" : "Export aus Archiv";
                        string zus_info1 = null;
                        int artImportPDF =  isXml ? 1024 : 0;
                        int nMaxCntPos = 0;


                        StapelInfo stackInfo = null;

                        // Searches for an existing stack with the same user, mandant, Kanzlei,
                        // Betrieb, module, name, description and ART.
                        var stackGet = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(_UserContext.Data.StrKuerzel,
                                                                                                        targetMandNr,
                                                                                                        targetKanzlei,
                                                                                                        targetBetrieb,
                                                                                                        (int)targetModul,
                                                                                                        stackName,
                                                                                                        stackDescription,
                                                                                                        artImportPDF,
                                                                                                        tmpCon);

                        if (stackGet.Error != null)
                            throw new Exception(string.Format("Fehler beim Iinitialisieren von Archivstapel.{0}{1}", Environment.NewLine, stackGet.Error.ToString()));

                        // Only an exact single match is reused; zero or several matches leave
                        // stackInfo null, so a new stack is created below.
                        if (stackGet.Result.Length == 1)
                        {
                            stackInfo = stackGet.Result[0];

                            CManageError err = null;
                            nMaxCntPos = Stapel.GetMaxFolderPos(stackInfo.ID, tmpCon, out err);
                            if(err != null)
                                throw new Exception(string.Format("Fehler beim Initialisieren von Archivstapel (Position).{0}{1}", Environment.NewLine, err.ToString()));

                        }

                        if (stackInfo == null)
                        {
                            // The new stack ID is a fresh GUID in "N" format: 32 hex digits
                            // without hyphens.
                            zus_info1 = Guid.NewGuid().ToString("N");
                            stackInfo = Stapel.Create(new StapelInfo()
                            {
                                ID = zus_info1,
                                NAME = stackName,
                                USER_ID = _UserContext.Data.StrKuerzel,
                                BESCHREIBUNG =  stackDescription,
                                MODUL = (int)targetModul,
                                LO_ID = 200000,
                                MANDNR = targetMandNr,
                                ART = artImportPDF,
                                ZUS_INFO1 = "",
                                ZUS_INFO2 = "",
                                ZUS_INFO3 = "",
                                ERSTELLT = DateTime.Now,
                                ERSTELLER = _UserContext.Data.StrKuerzel,
                                KANZLEI = targetKanzlei,
                                BETRIEBNR = targetBetrieb,
                                ARO = "",
                                MASK_ID = "",
                                MASKNAME = ""
                            },
                            tmpCon, null

                            );

                            // Create reports failure through the Error property of the returned
                            // info rather than by throwing.
                            if (stackInfo.Error != null)
                                throw new Exception(string.Format("Fehler beim Anlegen von Archivstapel.{0}{1}", Environment.NewLine, stackInfo.Error.ToString()));
                        }
                        // Loads the stacks after any creation above, using the same connection, so
                        // GetStackFromID can resolve stackInfo.ID even for a stack created in this
                        // call.
                        stackManager.LoadStacksInitial(tmpCon);
                        CStack stack = stackManager.GetStackFromID(stackInfo.ID);

                        // The original archive UID is kept so the new capture document can be
                        // linked back to it through SetNewArchivID.
                        string orgArcId = ud.GetDocIndex().DocUID;

                        CCapUDDocument ccapUDDoc = null;
                        // Each export gets its own folder named "ExportFromUA " plus a timestamp
                        // formatted with the system context's culture.
                        string sFolderName = string.Format("ExportFromUA {0}", DateTime.Now.ToString("ddMMyyyyhhmm", _SystemContext.Data.CurrentCultureInfo));
                        

                        CFolder folder = null;

                        folder = new CFolder(
                                                null,
                                                sFolderName,
                                                stack.Guid,
                                                1,
                                                stack,
                                                targetModul);
                        // The folder is marked NORMAL before it is added to the stack.
                        folder.FolderType = FolderTypes.NORMAL;
                        stack.AddFolder(folder, -1);

                        // The document name comes from the A_NAME index field, else from HEFTNAME,
                        // else it stays empty.
                        string docUid =
                                            "";
                        if (ud.GetDocIndex().IndexFields.ContainsKey("A_NAME"))
                            docUid = ud.GetDocIndex().IndexFields["A_NAME"];
                        else if (ud.GetDocIndex().IndexFields.ContainsKey("HEFTNAME"))
                            docUid = ud.GetDocIndex().IndexFields["HEFTNAME"];

                        // Converts the loaded archive document into a capture document attached to
                        // the new folder.
                        ccapUDDoc = folder.GetAsCCapUDDocumentExt(ud,
                                                    docUid,
                                                    true,
                                                    AdjustColorType.USE_NEW,
                                                    AdjustColorType.NOT_DEFINED,
                                                    false);

                        if (ccapUDDoc != null)
                        {

                            // The converted document is marked green, linked to its archive
                            // origin, and then appended to the folder.
                            ccapUDDoc.SignalLightState = ThumbSLightState.GREEN;
                            ccapUDDoc.SetNewArchivID(orgArcId);
                            folder.AddDocument(ccapUDDoc, -1);
                        }
                    }
                    tmpUserContext.Dispose();
                }
            }
            catch(Exception ex)
            {
                // Only the message is kept; the stack trace and inner exception are not passed on.
                retValue.Result = false;
                retValue.Error = new CManageError()
                {
                    ErrorMsg = ex.Message
                };

                return retValue;
           }
            finally
            {
                try
                {

                    // Deletes the whole user temp directory returned by GetUIDTempDir, including
                    // the ExportArcUdDoc2UD subfolder and anything else stored in it.
                    var di2 = new DirectoryInfo(sTempDir);
                    if (di2.Exists)
                    {
                        Directory.Delete(di2.FullName, true);
                    }
                }
                catch(Exception exDel)
                {
                    throw new Exception(string.Format("Fehler beim Aufräumen.{0}{1}", Environment.NewLine, exDel.Message));
                }
                
            }


            return retValue;

        }

        /// <summary>
        /// Returns whatever IExternalFibuHelper.GetExternFibu returns for the mandant's user
        /// context and module; the bOk flag it sets by ref is not read here.
        /// </summary>
        private static IExternFibu GetExternFibu(CSystemContext systemContext, CMandantContext _MandantenContext, UniarchModul modul)
        {

            bool bOk = true;
            var iFibu = IExternalFibuHelper.GetExternFibu(
				                                                        systemContext,
				                                                        _MandantenContext.Data.UserContext,
				                                                        _MandantenContext,
				                                                        modul,
				                                                        ref bOk,
				                                                        false);
            return iFibu;
        }

        #region AuthorizeDocAccess
		/// <summary>
		/// Returns true when the user may open the document: first if the document's ARO appears in
		/// the user's own &lt;Kuerzel&gt;_ORDNER table, else if the workflow manager grants archive
		/// research access. sKuerzel must consist only of word characters; null becomes "" and
		/// fails the check. This keeps the value usable as part of the table name built below.
		/// </summary>
		public bool AuthorizeDocAccess(string sKuerzel, string docUID)
        {
            if (!Regex.IsMatch(sKuerzel ?? "", @"^\w+$"))
                return false;

            string heftUID = null;
            var baseContext = _SystemContext.Data.GetBaseSystemContext();
            using (var con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
				con.Open();
                // The inner join limits matches to search-table rows whose ARO is listed in this
                // user's folder table, so a document outside those folders yields no row.
                string sqlGetHeftUID = string.Format("select UID_HEFT as SST_HEFT_UID from SYS_SUCHTAB inner join {0}_ORDNER on ({0}_ORDNER.ARO = SYS_SUCHTAB.ARO) where UID_THIS = ?", sKuerzel);
                using (var cmd = new OdbcCommand(sqlGetHeftUID, con))
                {
                    // ODBC binds '?' placeholders by position; the empty parameter name is not
                    // used.
                    cmd.Parameters.AddWithValue("", docUID);
                    using (var reader = cmd.ExecuteReader())

                        if (reader.Read())
                            heftUID = reader["SST_HEFT_UID"].ToString();
                }

                // With no folder match, access can still be granted through workflow archive
                // research rights checked on the same open connection.
                if (string.IsNullOrEmpty(heftUID))
                {

                    if (string.IsNullOrEmpty(heftUID))
                    {
                        bool isActive = false;
                        var workflowManager = new WorkflowManagerBase(baseContext);
                        if (workflowManager.HasWorkflowArchivRechercheAccess(sKuerzel, docUID, con))
                        {
                            isActive = true;
                        }

                        if (!isActive)
                            return false;

                        heftUID = docUID;

                    }
                }
            }

            return true;

        }
        #endregion

        #region static methodes

        #region ArcDocIsRechnung

        /// <summary>
        /// NO=0, YES=1 and NOT_FOUND=2 are implicit; ERROR is set explicitly to 4, so 3 is not a
        /// member.
        /// </summary>
        public enum ArcDocIsRechnungRetValue
        {
            NO,
            YES,
            NOT_FOUND,
            ERROR = 4
        }
        /// <summary>
        /// Classifies a search-table entry by its ARO: YES for an invoice folder, NO for any other
        /// folder, NOT_FOUND when no row exists, and ERROR for an empty UID or any exception.
        /// </summary>
        public static ArcDocIsRechnungRetValue ArcDocIsRechnung(string sUID_THIS, OdbcConnection con)
        {

            ArcDocIsRechnungRetValue retValue = ArcDocIsRechnungRetValue.ERROR;

            // An empty or null UID returns ERROR without touching the database.
            if (string.IsNullOrEmpty(sUID_THIS)) return retValue;

            var sql = "select ARO from SYS_SUCHTAB where UID_THIS = ?";


            // Opens the caller's connection if needed and leaves it open for the caller.
            if (con.State != ConnectionState.Open) con.Open();

            OdbcCommand cmd = null;
            OdbcDataReader reader = null;
            try
            {
                using (cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", sUID_THIS);

                    using (reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            var sAro = reader["ARO"].ToString();
                            int mandNr = -1;
                            int kanzlei = 0;

                            if (!CHelpers.IsRechnung(sAro, out mandNr, out kanzlei))
                            {
                                retValue = ArcDocIsRechnungRetValue.NO;
                            }
                            else
                                retValue = ArcDocIsRechnungRetValue.YES;
                        }
                        else
                        {
                            retValue = ArcDocIsRechnungRetValue.NOT_FOUND;
                        }
                    }

                }
            }
            catch (Exception)
            {
                retValue = ArcDocIsRechnungRetValue.ERROR;
            }
            return retValue;
        }
        #endregion

        #region ArcDocExist

        /// <summary>
        /// Result is true when a SYS_SUCHTAB row with this UID_THIS exists. On an exception Result
        /// is also true and Error carries the exception text, so callers must check Error before
        /// trusting Result.
        /// </summary>
        public static BoolResult ArcDocExist(string sUID_THIS, OdbcConnection con)
        {
            // An empty or null UID returns Result false together with an Error.
            if (string.IsNullOrEmpty(sUID_THIS)) return new BoolResult { Result = false, Error = new CManageError("Der Parameter sUID_THIS ist ungültig.") };


            var sql = "select UID_THIS from SYS_SUCHTAB where UID_THIS = ?";

            try
            {
                if (con.State != ConnectionState.Open) con.Open();

                using (var cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", sUID_THIS);

                    using (var reader = cmd.ExecuteReader())
                    {
                        return new BoolResult { Result = reader.Read(), Error = null };
                    }

                }
            }
            catch (Exception ex)
            {
                return new BoolResult { Result = true, Error = new CManageError(ex.ToString()) };
            }
        }

        /// <summary>
        /// Opens its own connection, delegates to the connection overload, and disposes the
        /// connection afterwards. Connection failures are reported in the same way as query
        /// failures: Result true with Error set.
        /// </summary>
        public static BoolResult ArcDocExist(string sUID_THIS, string sConnString)
        {
            try
            {

                using (var con = new OdbcConnection(sConnString))
                {
                    con.Open();
                    return ArcDocExist(sUID_THIS, con);
                }
            }
            catch (Exception ex)
            {
                return new BoolResult { Result = true, Error = new CManageError(ex.ToString()) };
            }
        }
        #endregion

        #region GetDocA_NAME_ByUid

        /// <summary>
        /// Returns the A_NAME of the document, or "" when the connection fails, the row is missing,
        /// or any other exception occurs.
        /// </summary>
        public static string GetDocA_NAME_ByUid(string sUID_THIS, string sConnString)
        {
            string uName = "";

            try
            {
                using (var con = new OdbcConnection(sConnString))
                {
                    con.Open();
                    using (var cmd = new OdbcCommand("select A_NAME from SYS_SUCHTAB where UID_THIS =?", con))
                    {
                        cmd.Parameters.AddWithValue("", sUID_THIS);
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                                uName = reader["A_NAME"].ToString();
                        }
                    }
                }
            }
            catch (Exception)
            { /* Ignore */ }

            return uName;

        }
        #endregion

        #endregion

        #region Add Zusatzfeld

        /// <summary>
        /// Delegates to the overload that takes a flag, passing false.
        /// </summary>
        public BoolResult AddNewZusatzfeld(ZusatzFeld feld)
        {
            return this.AddNewZusatzfeld(feld, false);
        }

        /// <summary>
        /// Delegates to the three-argument overload, passing false as its last flag.
        /// </summary>
        public BoolResult AddNewZusatzfeld(ZusatzFeld[] felder, bool autoStackLayout)
        {
            return this.AddNewZusatzfeld(felder, autoStackLayout, false);
        }
        #endregion

        #region InvoiceExportAsSingleFile
        /// <summary>
        /// Exports an invoice as a single file in outDir and returns its path. Stored XML is
        /// written directly. A ZUGFeRD PDF or PDF portfolio is taken from the stored original when
        /// possible. In every other case, or when no original is found, the document is rendered as
        /// a multi-page TIFF or as a PDF.
        /// </summary>
        public StringResult InvoiceExportAsSingleFile(string docUID, INV_OUT_FILE_TYPE fileType, string outDir)
		{
            // UIDs containing an apostrophe are rejected before any query runs.
            if (docUID.Contains("'"))
                return new StringResult(null, "Ungültige Übergabeparameter!");

            DocContainerArt rAtype = DocContainerArt.STANDARD;
            string zugFerdFileName = "";
            string zugferdContent = "";
            string heftUID = "";
            string baseUID = "";
            string dateiName = "";
            bool skipZugLergDataConver = false;
            bool isXML = false;
            bool isPDFZugFerd = false;
            bool isPDFPortfolio = false;

            using(OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
			{
                con.Open();

                // The inner joins require the document to lie in one of the user's folders and to
                // have a SYS_BU_MAIN_ARC entry. The left joins add the optional ZUGFeRD XML and
                // the file name of page 1 (ART=0, SEITE=1).
                string sqlRetrieveInvoiceData = @"
select 
SYS_BU_MAIN_ARC.RG_ART, 
SYS_ZUGFERD_XMLS_ARC.XMLFILENAME, 
SYS_ZUGFERD_XMLS_ARC.DATA,
SYS_SUCHTAB.UID_HEFT,
SYS_SUCHTAB.UID_BASE,
SYS_SUCHTAB.ARO,
SYS_DOKUMENTE.DATEINAME
from " + _UserContext.Data.StrKuerzel + @"_ORDNER 
inner join SYS_SUCHTAB on (SYS_SUCHTAB.UID_THIS = ? AND "+ _UserContext.Data.StrKuerzel + "_ORDNER.ARO=SYS_SUCHTAB.ARO) " + @"
inner join SYS_BU_MAIN_ARC on (SYS_SUCHTAB.UID_THIS=SYS_BU_MAIN_ARC.HEFT_ID) 
left join SYS_ZUGFERD_XMLS_ARC on (SYS_SUCHTAB.UID_THIS=SYS_ZUGFERD_XMLS_ARC.ID) 
left join SYS_DOKUMENTE on SYS_SUCHTAB.UID_HEFT=SYS_DOKUMENTE.HEFT_ID and ART=0 and SEITE=1

";

                using (OdbcCommand cmd = new OdbcCommand(sqlRetrieveInvoiceData, con))
				{
                    cmd.Parameters.AddWithValue("", docUID);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
					{
                        if(reader.Read())
						{
                            // A missing RG_ART falls back to STANDARD.
                            rAtype = (DocContainerArt)CDbFunctions.ConvertDBValueSafe(reader["RG_ART"], (int)DocContainerArt.STANDARD, false);
                            // A DBNull from the left joins turns into "" through ToString, not
                            // into null.
                            zugFerdFileName = reader["XMLFILENAME"]?.ToString();
                            zugferdContent = reader["DATA"]?.ToString();
                            heftUID = reader["UID_HEFT"]?.ToString();
                            baseUID = reader["UID_BASE"]?.ToString();
                            dateiName = reader["DATEINAME"]?.ToString();

                            int mandNr, kanzlei;
							// Documents outside an invoice folder are refused, even though the
							// joins matched.
							if(!CHelpers.IsRechnung(reader["ARO"]?.ToString(), out mandNr, out kanzlei))
							{
                                return new StringResult(null, "Dieser Vorgang wird nur für Dokumente aus dem Rechnungsordner unterstützt!");
							}
						}
                        else
						{
                            return new StringResult(null, "Das Dokument '" + docUID + "' wurde im Archiv nicht gefunden!");
						}
					}
				}

                // Chooses the route. PDFPortfolio takes the original-PDF path. XRECHNUNG writes
                // the XML. Otherwise stored ZUGFeRD data means XML when page 1's file name ends in
                // .xml, or a ZUGFeRD PDF for any other name; for example DATEINAME "inv.pdf" with
                // DATA present sets isPDFZugFerd.
                if (rAtype == DocContainerArt.PDFPortfolio)
                {
                    isPDFPortfolio = true;
                } else if (rAtype == DocContainerArt.XRECHNUNG)
				{
                    skipZugLergDataConver = true;
                } 
                else
                if(!string.IsNullOrEmpty(zugferdContent))
				{
                    if (Path.GetExtension(dateiName).ToUpper() == ".XML")
                    {
                        isXML = true;
                    }
                    else
                    {
                        isPDFZugFerd = true;
                    }
				}

                if(skipZugLergDataConver || isXML)
				{
                    // The XML is written under page 1's file name in outDir as UTF-8, overwriting
                    // any existing file with that name.
                    var fileName = Path.Combine(outDir, dateiName);
                    try
					{
                        File.WriteAllText(fileName, zugferdContent, System.Text.Encoding.UTF8);
                        return new StringResult(fileName);
                    }
                    catch(Exception ex)
					{
                        return new StringResult(null, "Fehler beim Schreiben der XML-Datei '" + fileName + "' Info: " + ex.Message);
					}
				}

                string tmpDir = "";
                try
				{
                    // A unique subfolder of the user's DEF_TMP directory holds intermediate files
                    // and is removed in finally.
                    tmpDir = CHelpers.CreateUniquePath(_UserContext.Data.DEF_TMP);
                    System.IO.Directory.CreateDirectory(tmpDir);

                    if (isPDFZugFerd || isPDFPortfolio)
                    {
                        // Tries the originals of the document itself first and then those of its
                        // base document; if both fail, the code falls through to rendering.
                        var getResult = GetOriginalZugFerdPDFDoc(docUID, tmpDir, outDir, con, out var origPDFFile);
                        if (getResult.Result != GET_ORIGINAL_RESULT.OK)
                        {
                            getResult = GetOriginalZugFerdPDFDoc(baseUID, tmpDir, outDir, con, out origPDFFile);
                        }
                        if (getResult.Result == GET_ORIGINAL_RESULT.OK)
                            return new StringResult(origPDFFile);
                    }

                    // Rendering path: the archive document is loaded into tmpDir before building
                    // the output file.
                    UADocument ud = GetDocument(docUID, tmpDir);
                    if (ud == null)
                        return new StringResult(null, "Kein Dokument mit der Archiv-ID " + docUID + " gefunden.");

                    // MULTI_TIFF returns BuildTif's result directly; any other file type builds a
                    // PDF, and an empty file name is turned into an error.
                    if(fileType == INV_OUT_FILE_TYPE.MULTI_TIFF)
					{
                        return BuildTif(ud, outDir);
                    }
					else
					{
                        var fileName = BuildPDF(ud, outDir);
                        if (string.IsNullOrEmpty(fileName))
                            return new StringResult(null, string.Format("Fehler beim Erstellen der PDF-Datei aus dem Archivdokument '{0}'.", ud));

                        return new StringResult(fileName);
                    }

                }
                catch (Exception ex)
				{
                    return new StringResult(null, "Fehler beim Dokumentenexport '" + ex.Message + "'. Info: " + ex.Message);
                }
                finally
				{
                    // Deletion is tried up to five times, each failure followed by a 200 ms pause,
                    // so the cleanup waits at most about one second in total before giving up
                    // silently.
                    for(int i= 0; i < 5; i++)
					{
						try
						{
                            Directory.Delete(tmpDir, true);
                            break;
						}
                        catch
						{
						}
                        Thread.Sleep(200);
					}
				}
            }
        }

        /// <summary>
        /// Outcome of GetOriginalZugFerdPDFDoc: OK, no origin records, or an archive access error.
        /// </summary>
        enum GET_ORIGINAL_RESULT
		{
            OK,
            NO_ORIGIN_PDF,
            ARC_ERROR
        }

        /// <summary>
        /// Looks up origin records for docUID and exports the original of the first one as a .PDF
        /// into outDir. Only the first origin is tried, because the loop body returns in both of
        /// its branches.
        /// </summary>
        private ResultAt<GET_ORIGINAL_RESULT> GetOriginalZugFerdPDFDoc(string docUID, string workTmpDir, string outDir, OdbcConnection conn, out string originPDFFile)
		{
            originPDFFile = "";
            var origins = CSysOrigin.GetById(docUID, conn);
            // An empty origin list yields NO_ORIGIN_PDF, which lets the caller retry with the base
            // UID.
            if (origins.Length == 0)
                return new ResultAt<GET_ORIGINAL_RESULT>(GET_ORIGINAL_RESULT.NO_ORIGIN_PDF, "Keine Originaldateien zu der Heftung '" + docUID + "' gefunden!");

            try
			{
                foreach (var origin in origins)
				{
                    var ret = GetOriginalDocument(origin.Origin_Id, workTmpDir, outDir, ".PDF");
                    // A null result or an empty path counts as ARC_ERROR, and the error text from
                    // GetOriginalDocument is passed along.
                    if (string.IsNullOrEmpty(ret?.Result))
                        return new ResultAt<GET_ORIGINAL_RESULT>(GET_ORIGINAL_RESULT.ARC_ERROR, "Fehler beim Zugriff auf das Archivdokument. Code: '" + ret?.Result?.ToString() + "', Info: '" + ret?.Error?.ErrorMsg + "'");
                    originPDFFile = ret.Result;
                    return new ResultAt<GET_ORIGINAL_RESULT>(GET_ORIGINAL_RESULT.OK, "");
                }

                return new ResultAt<GET_ORIGINAL_RESULT>(GET_ORIGINAL_RESULT.NO_ORIGIN_PDF, "");
            }
            catch(Exception ex)
			{
                return new ResultAt<GET_ORIGINAL_RESULT>(GET_ORIGINAL_RESULT.ARC_ERROR, ex.Message);
			}
        }

        /// <summary>
        /// Exports an original document into sOutDir and returns its path. The original must be
        /// reachable through the user's folders, must consist of exactly one file, and must carry
        /// acceptedExtension (compared case-insensitively). When sOutDir does not exist, an empty
        /// StringResult is returned and nothing is read.
        /// </summary>
        private StringResult GetOriginalDocument(string originalDocUID, string workDir, string sOutDir, string acceptedExtension)
        {
            if (Directory.Exists(sOutDir))
            {
                String sFileFrom;
                String dirTmp = CHelpers.CreateUniquePath(workDir);
                try
                {

                    if (!Directory.Exists(dirTmp))
                    {
                        Directory.CreateDirectory(dirTmp);
                    }

                    if (Directory.Exists(dirTmp))
                    {
                        String sHEFT_UID;
                        using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            con.Open();

                            // Counts origin links whose child document lies in the user's folders;
                            // zero means the user cannot reach this original, and the method
                            // stops.
                            String sqlPrüfeObCounter = @"
select count(*) from " + _UserContext.Data.StrKuerzel + "_ORDNER " + @"
inner join SYS_SUCHTAB on " + _UserContext.Data.StrKuerzel + @"_ORDNER.ARO=SYS_SUCHTAB.ARO
inner join SYS_ORIGINS on SYS_SUCHTAB.UID_THIS=SYS_ORIGINS.CHILD_ID 
where SYS_ORIGINS.ORIGIN_ID=?";
                            OdbcCommand cmd = new OdbcCommand(sqlPrüfeObCounter, con);

                            cmd.Parameters.AddWithValue("", originalDocUID);
                            // A null or DBNull scalar becomes 0 and is treated as no match.
                            int count = CDbFunctions.ConvertDBValueSafe<int>(cmd.ExecuteScalar(), 0, false);

                            if (count == 0) return new StringResult(null, "Kein Originaldokument zum Auslagern gefunden! Überprüfen Sie die Berechtigung!");

                            String sqlHolenUID = "select SYS_SUCHTAB.UID_HEFT, SYS_SUCHTAB.ARO from SYS_SUCHTAB where UID_THIS=?";

                            cmd = new OdbcCommand(sqlHolenUID, con);

                            cmd.Parameters.AddWithValue("", originalDocUID);
                            using (OdbcDataReader rdr = cmd.ExecuteReader())
                            {
                                if (rdr.Read())
                                {
                                    // Column 0 is UID_HEFT, which is used to retrieve the
                                    // document's files.
                                    sHEFT_UID = rdr[0].ToString();
                                }
                                else
                                {
                                    return new StringResult(null, "Kein Originaldokument zum Auslagern gefunden! Überprüfen Sie die Berechtigung!");
                                }
                            }
                        }
                        // The files found in dirTmp after this call are the candidates checked
                        // below.
                        v0HoleDok(sHEFT_UID, 0, dirTmp, null, null, null, null);

                        String[] stringEntries = Directory.GetFiles(dirTmp, "*.*");

                        // Zero files or several files are both rejected; for example, a two-page
                        // original stored as two images fails here.
                        if (stringEntries.Length != 1) return new StringResult(null, "Originaldokument darf nur eine Datei beinhalten!");

                        sFileFrom = Path.Combine(sOutDir, Path.GetFileName(stringEntries[0]));


                        // The comparison ignores case, so "scan.pdf" matches ".PDF", while
                        // "scan.tif" is rejected.
                        if (Path.GetExtension(sFileFrom).ToUpper() != acceptedExtension.ToUpper()) return new StringResult(null, "Keine Übereinstimmung beim Datentyp!");

                        // The file is moved out of dirTmp before finally deletes that folder.
                        File.Move(stringEntries[0], sFileFrom);
                        return new StringResult(sFileFrom);
                    }
                }
                catch (Exception ex)
                {
                    return new StringResult(null, "Unbekannter Fehler: " + ex.Message);
                }
                finally
                {
                    // Runs on every exit from the try block, including the early returns, and
                    // removes the per-call working folder.
                    Directory.Delete(dirTmp, true);
                }
            }
            return new StringResult();
        }
        #endregion

        #region AddDocumenAsNewHeft

        /// <summary>
        /// Status codes for adding archive documents: OK is 1 and every failure is negative. The
        /// numbers are not consecutive, and the members are not declared in numeric order.
        /// </summary>
        public enum ArchiveNewDocumentResult
        {
            OK = 1,
            NOT_SUCCESSFULLREGISTERED = -1,
            NO_BASEDOC = -3,
            INCORRECT_DOCUID = -5,
            NO_CONVERT_TO_PDF = -9,
            NO_WRITE_ACCESS = -7,
            UNKNOWN_ERROR = -1000,
            INDEX_NOT_FOUND = -10,
            ARO_MODUS_MISMATCH = -11,
            DOC_LOCKED = -12,
            PAGE_CREATION_ERROR = -13,
            NO_DOCUMENTS_TO_ARCHIVE = -14,
            CREATE_INDEX_ERROR = -15,
            MANDANTCONTEXT_NOT_SET = -16,
            STORE_ORIGIN_FAILED = -17,
            PDF_TO_TIFF_FAILED = -18,
            INVALID_FILE_FORMAT = -19,
            PDF_PORTFOLIO_TYPE_NOT_SUPPORTED = -20,
            MULTIPLE_INVOICES_NOT_SUPPORTED = -21,
            ARCHIVE_TIMEOUT = -22
        }



        #endregion

        /// <summary>
        /// Values are distinct bits (1, 2, 4), so they can be combined with bitwise operators even
        /// though the enum has no Flags attribute.
        /// </summary>
        public enum OriginStoreOptions
		{
            DEFAULT = 0x01,
            ALWAYSSTORE = 0x02,
            NEVERSTORE = 0x04
        }


        #region ImportDatevResult

        /// <summary>
        /// Serializable through DataContractSerializer as a data contract; setters are internal, so
        /// only code in this assembly, or the serializer during deserialization, sets Status and
        /// Report.
        /// </summary>
        [DataContract]
        public class DatevImportResult
        {
            [DataMember]
            public bool Status { get; internal set; }

            [DataMember]
            public string Report { get; internal set; }

        }

        #endregion

        /// <summary>
        /// Pairs a status with the affected document; both are fixed in the constructor and exposed
        /// only through getters.
        /// </summary>
        public class AddFileResult
        {
           

            private ArchiveNewDocumentResult _Status;
            public ArchiveNewDocumentResult Status { get { return _Status; } }

            private UDDocument _dok;
            public UDDocument Dok { get { return _dok; } }

            public AddFileResult(ArchiveNewDocumentResult Status, UDDocument dok)
            {
                _dok = dok;
                _Status = Status;

            }

        }

        /// <summary>
        /// Outcome of adding a single file, separating full-text, page-creation and archive
        /// failures from a generic NOK.
        /// </summary>
        public enum AddFileStatus
        {
            OK,
            NOK,
            FULLTEXT_ERROR,
            PAGE_CREATE_ERROR,
            ARCHIV_ERROR
        }




    }
}
