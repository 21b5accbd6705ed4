/*
 * Archives a captured document internally and exports it to an external DMS. Archivieren reads
 * per-module settings and user rights to decide which steps run. It calls ArchivierenIntern first
 * and then either starts the AD2EDE executable or calls ArchivierenExtern, folding both outcomes
 * into one int. ArchivierenInternExt checks the document state and fills index fields such as
 * folder names and receipt numbers, taking those numbers under a database system lock. It then
 * saves the index and archives through Archive. On success it stores the new DocUID in
 * _strArchivID, which later archiving of the same object uses as the parent ID. ArchivierenExtern
 * resolves path, format and flags from system, client or web settings, then picks an exporter
 * class by XMLExportVersion.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Ionic.Zip;



using common_cs;


using Dralalio.Common;
using Dralalio.Context;

using UAManagement.Archiv;
using UAManagement.DataSets.UAServiceDS;

using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.SystemClasses;


namespace Dralalio.UACommonUD
{ 
    public partial class CCapUDDocument : CDocument
    {
        /// <summary>
        /// Returns the internal result cast to int, and the code treats 1 as the success value.
        /// When external export fails, 10 is subtracted: internal 1 becomes 0 and then -10, and an
        /// internal code c other than 1 becomes c - 10. When export succeeds and iRetVal is still
        /// 0, which is also the case when internal archiving was skipped, the result becomes 1.
        /// </summary>
        public int Archivieren()
        {
            // These defaults apply to any module other than Unitasks and Uniconnect: internal
            // archiving only, with no external export and no process start.
            int iRetVal = 0;
            bool bArchIntern = true;
            bool bArchExtern = false;
            bool bDMSExtern = false;

            // Paired with the ARCHIVE_END log at the end of the method, so a run can be timed from
            // start to end.
            if (FirstChanceExceptionLogger.IncludePerformance)
                FirstChanceExceptionLogger.Log(LOG_ID.ARCHIVE);
            if (Modul == UniarchModul.Unitasks)
            {
                bArchIntern = _SystemContext.Data.ArchiveIntern;
                bArchExtern = _SystemContext.Data.ArchiveExtern;

                #region Global noetig
                // Client settings replace the system export switch only when they exist and allow
                // overwriting; a null DmsSettings keeps the system value.
                if (MandantContext.Data.DmsSettings != null)
                {
                    if (MandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
                    {
                        bArchExtern = MandantContext.Data.DmsSettings.AllowExport;
                    }
                }
                #endregion

                // Chooses whether the external export is done by starting the AD2EDE executable
                // instead of in-process by ArchivierenExtern.
                bDMSExtern = _SystemContext.Data.ExportDMSAsProcess;
            }

            if (Modul == UniarchModul.Uniconnect)
            {
                // Uniconnect has its own internal and external switches and never uses the process
                // path.
                bArchIntern = _SystemContext.Data.ArchiveInternUC;
                bArchExtern = _SystemContext.Data.ArchiveExternUC;
                bDMSExtern = false;
            }

            // The user's DMS export right gates external export in every module, whatever the
            // system or client settings say.
            bArchExtern = bArchExtern && _UserContext.Data.CanDMSExport;

            // JustAchived is true only between a result of 1 here and the reset below, so code
            // reached from the export step can see that this call just archived the document.
            if (bArchIntern) 
            {
                iRetVal = (int)ArchivierenIntern();
                if (iRetVal == 1) 
                    JustAchived = true;
            }

            // Without the executable on disk, the process path is turned off and export falls back
            // to ArchivierenExtern.
            if (!File.Exists(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE))
            {
                bDMSExtern = false;
            }

            if (bArchExtern)
            {
                // Kommunikation mit dem AD2EDE-Prozess (4.2.19)
                if (bDMSExtern && !string.IsNullOrWhiteSpace(ArchivID))
                {                 
                    // verschluesseltes Pass-Wort uebergeben
                    Blowfish cBlowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                    // The process path also needs a non-blank ArchivID, which ArchivierenIntern
                    // sets on success; otherwise ArchivierenExtern runs instead.
                    string strEnPass = string.Empty;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                    if (_UserContext.Data.StrPasswd == null) strEnPass = "";
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    // User abbreviation and password are joined as "abbreviation;password" and
                    // encrypted, and the result is passed as the --user argument.
                    string strEnc = _UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd;
                    string strEnPasswd = cBlowfish.Encrypt(strEnc);
                    // The process is started without waiting, so the document is marked as
                    // DMS-exported right away and not after the export has finished.
                    System.Diagnostics.Process.Start(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE, "--uid=" + ArchivID + " --user=" + strEnPasswd);
                    // DocState setzen
                    DocState ds = DocumentState;
                    // Turning NONE into NOT_EXPORTED first means the stored state carries both the
                    // not-exported flag and the DMS flag after the OR.
                    if (ExportStatus == ExportingState.NONE)
                        ExportStatus = ExportingState.NOT_EXPORTED;
                    // The DMS_EXPORTED flag is ORed onto the existing export state, so other flags
                    // are kept.
                    ds.ExportingState = ExportStatus | ExportingState.DMS_EXPORTED;
                    // The changed state is written back through the DocumentState property.
                    DocumentState = ds;
                }
                else if (!ArchivierenExtern())
                {
                    // Fehler in Arschivname, aber nicht sofort abbrechen
                    if (iRetVal == 1)
                        iRetVal = 0; // intern gesichert ist aber nicht angezeigt werden.
                    // Worked example: internal result 1 and failed export give 0 - 10 = -10;
                    // internal result 3 and failed export give -7.
                    iRetVal -= 10; // Archivierung war nicht erfolgreich, voerst nur Fehler definiert (aber nicht sofort abbrechen)
                }
                else if (iRetVal == 0)
                    iRetVal = 1;
            }

            // Reset on every path out of the export step, so the flag never outlives this call.
            JustAchived = false;
            if (FirstChanceExceptionLogger.IncludePerformance)
                FirstChanceExceptionLogger.Log(LOG_ID.ARCHIVE_END);
            return iRetVal;
		}

        /// <summary>
        /// Resolves export settings and runs one exporter, returning its success. It returns false
        /// without exporting when ExportStatus is exactly DMS_EXPORTED. This is an equality test,
        /// so a combined flag value such as NOT_EXPORTED|DMS_EXPORTED still exports.
        /// </summary>
        public bool ArchivierenExtern()
        {
            bool bSuccess = false;
            string strExportPath = "";
            bool bOnlyXML = false;
			bool bExportWithOrigins = false;
			bool bExportWithBranding = false;
			

			// Uniconnect never assigns eOFT, so its exports always use DEFAULT.
			ExtDmsOutFileType eOFT = ExtDmsOutFileType.DEFAULT;
			PostExecutingInfo cPEInfo = null;

			// Set from the exporter's ExpFileCountExceeds and shown at most once through the
			// _bShowExpFileCountExceedsMsg field.
			bool bExpFileCountExceeds = false; // eine Warnung soll nur einmal beim Start von uniCapture angezeigt wird, 
											   // nicht bei jedem exportierten Dokument (ist sonst alles zu bischoefflich)

			if(Modul == UniarchModul.Unitasks && _SystemContext.Data.AD2EDESettings_Web == null)
			{
				// Unitasks without web settings starts from the system-wide export settings, which
				// client settings may then replace.
				strExportPath = _SystemContext.Data.DirectoryContext.ExtDMSPath;
				eOFT = _SystemContext.Data.ExtDmsUDOutFileFormat;
				cPEInfo = _SystemContext.Data.DmsExportPostExecutingUD;
				bExportWithOrigins = _SystemContext.Data.ExtDMSExportWithOrigins;
				bExportWithBranding = _SystemContext.Data.ExtDmsExportWithAnnoBranding;
				bOnlyXML = _SystemContext.Data.ExtDmsExportXmlOnly;

				if (MandantContext.Data.DmsSettings != null && MandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
				{
					string strFormat = MandantContext.Data.DmsSettings.OutFileFormat.ToString();
					// A failed Enum.TryParse writes the default value into eOFT, so DEFAULT is set
					// again explicitly. An empty name, or a name not defined in ExtDmsOutFileType,
					// gives DEFAULT.
					if (string.IsNullOrEmpty(strFormat) || !Enum.TryParse(strFormat, out eOFT))
						eOFT = ExtDmsOutFileType.DEFAULT;

					// When client overriding is allowed, every value is taken from the client
					// settings, even an empty export folder, and none falls back to the system
					// value.
					strExportPath = MandantContext.Data.DmsSettings.ExportFolder;
					cPEInfo = MandantContext.Data.DmsSettings.DMSPostExecutingInfo;
					bOnlyXML = MandantContext.Data.DmsSettings.XmlOnly;
					bExportWithOrigins = MandantContext.Data.DmsSettings.WithOrigins;
					bExportWithBranding = MandantContext.Data.DmsSettings.WithAnnoBranding;
				}
			}
			else if(Modul == UniarchModul.Unitasks && _SystemContext.Data.AD2EDESettings_Web != null)
			{
                // When web settings exist they are the only source for Unitasks; client
                // DmsSettings are not consulted at all.
                eOFT = _SystemContext.Data.AD2EDESettings_Web.ExtOutFormat;
                strExportPath = _SystemContext.Data.AD2EDESettings_Web.ExportFolder;
                cPEInfo = _SystemContext.Data.AD2EDESettings_Web.PostExecInf;
                bOnlyXML = _SystemContext.Data.AD2EDESettings_Web.ExportXmlOnly;
                bExportWithOrigins = _SystemContext.Data.AD2EDESettings_Web.ExportWithOrigins;
                bExportWithBranding = _SystemContext.Data.AD2EDESettings_Web.ExportWithAnnoBranding;
            }

			if (Modul == UniarchModul.Uniconnect)
			{
				// Uniconnect uses its own path, XML-only flag and post-processing info, and always
				// exports without origins or branding.
				strExportPath = SystemContext.Data.DirectoryContext.ExtDMSPathUC;
				bOnlyXML = _SystemContext.Data.ExtDmsExportXmlOnlyUC;
				cPEInfo = _SystemContext.Data.DmsExportPostExecutingUC;
				bExportWithBranding = false;
				bExportWithOrigins = false;
			}

			if (ExportStatus != ExportingState.DMS_EXPORTED)
			{
				string strFullpathExportXmlFile = string.Empty;

				// The FBASC export takes priority over XMLExportVersion. It also skips the
				// file-count warning, which only the version branches show.
				if (Modul == UniarchModul.Unitasks && _SystemContext.Data.FBASCExport)
				{
					CExternArchiveFBASC cExpXmlFBASC = new CExternArchiveFBASC(
                        _SystemContext,
                        _MandantContext,
                        _UserContext,
						strExportPath,
						StackManager.ExternFibu,
                        eOFT,
						Modul);

					// Options are set before ExpDocument so the export uses them; afterwards the
					// exporter's file name and count flag are read back.
					cExpXmlFBASC.ExportWithOrigins = bExportWithOrigins;
					cExpXmlFBASC.ExportWithAnnoBranding = bExportWithBranding;
					cExpXmlFBASC.OnlyXML = bOnlyXML;
					bSuccess = cExpXmlFBASC.ExpDocument(this);
					strFullpathExportXmlFile = cExpXmlFBASC.ExportXmlFileName;
					bExpFileCountExceeds = cExpXmlFBASC.ExpFileCountExceeds;
				}
				else
				{

					// XMLExportVersion picks one exporter class from 0 to 11. Each is built with
					// the same arguments and used the same way. For a value outside 0..11 no
					// exporter runs, bSuccess stays false and the XML path stays empty.
					if (SystemContext.Data.XMLExportVersion == 0) // (XMLExportWin.ExportVersion.Default)
					{

						// Version 0: the exporter writes into strExportPath and sets
						// ExportXmlFileName, which the post-processing step below needs.
						CExternArchive cExpXml = new CExternArchive(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath, 
                            StackManager.ExternFibu, 
                            eOFT, 
                            Modul);

						cExpXml.ExportWithOrigins = bExportWithOrigins;
						cExpXml.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml.OnlyXML = bOnlyXML;
						bSuccess = cExpXml.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 1)  // (XMLExportWin.ExportVersion.CFSBLocal)
					{

						// Version 1 uses CExternArchiveV2 with the same options and result
						// properties as version 0.
						CExternArchiveV2 cExpXml2 = new CExternArchiveV2(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath, 
                            StackManager.ExternFibu, 
                            eOFT, 
                            Modul);

						cExpXml2.ExportWithOrigins = bExportWithOrigins;
						cExpXml2.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml2.OnlyXML = bOnlyXML;
						bSuccess = cExpXml2.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml2.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml2.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 2) // (XMLExportWin.ExportVersion.Versioning)
					{

						// Version 2 uses CExternArchiveV3.
						CExternArchiveV3 cExpXml3 = new CExternArchiveV3(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath,
                            StackManager.ExternFibu,
                            eOFT, 
                            Modul);

						cExpXml3.ExportWithOrigins = bExportWithOrigins;
						cExpXml3.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml3.OnlyXML = bOnlyXML;
						bSuccess = cExpXml3.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml3.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml3.ExpFileCountExceeds;					
					}
					else if (SystemContext.Data.XMLExportVersion == 3) // (XMLExportWin.ExportVersion.VALLERA)
					{

						// Version 3 uses CExternArchive_VALLERA, built and read like the other
						// exporters.
						CExternArchive_VALLERA cExpXml4 = new CExternArchive_VALLERA(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath,
                            StackManager.ExternFibu,
                            eOFT, 
                            Modul);

						cExpXml4.ExportWithOrigins = bExportWithOrigins;
						cExpXml4.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml4.OnlyXML = bOnlyXML;
						bSuccess = cExpXml4.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml4.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml4.ExpFileCountExceeds;					
					}
					else if (SystemContext.Data.XMLExportVersion == 4) // (XMLExportWin.ExportVersion.V5)
					{
						// Version 4 uses CExternArchiveV5.
						CExternArchiveV5 cExpXml5 = new CExternArchiveV5(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath, 
                            StackManager.ExternFibu, 
                            eOFT, 
                            Modul);

						cExpXml5.ExportWithOrigins = bExportWithOrigins;
						cExpXml5.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml5.OnlyXML = bOnlyXML;
						bSuccess = cExpXml5.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml5.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml5.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 5) // (XMLExportWin.ExportVersion.V6)
					{

						// Version 5 uses CExternArchiveV6.
						CExternArchiveV6 cExpXml6 = new CExternArchiveV6(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath, 
                            StackManager.ExternFibu, 
                            eOFT, 
                            Modul);

						cExpXml6.ExportWithOrigins = bExportWithOrigins;
						cExpXml6.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml6.OnlyXML = bOnlyXML;
						bSuccess = cExpXml6.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml6.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml6.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 6) //Standard-Export als 5.0.1
					{
						// Version 6 uses CExternArchiveV7.
						CExternArchiveV7 cExpXml7 = new CExternArchiveV7(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath,
                            StackManager.ExternFibu,
                            eOFT,
                            Modul);

						cExpXml7.ExportWithOrigins = bExportWithOrigins;
						cExpXml7.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml7.OnlyXML = bOnlyXML;
						bSuccess = cExpXml7.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml7.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml7.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 7) //Export für Service v8.0.0
					{
						// Version 7 uses CExternArchiveV8.
						CExternArchiveV8 cExpXml8 = new CExternArchiveV8(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath, 
                            StackManager.ExternFibu, 
                            eOFT, 
                            Modul);

						cExpXml8.ExportWithOrigins = bExportWithOrigins;
						cExpXml8.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml8.OnlyXML = bOnlyXML;
						bSuccess = cExpXml8.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml8.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml8.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 8) //Export als 9.0.0
					{
						// Version 8 uses CExternArchiveV9.
						CExternArchiveV9 cExpXml9 = new CExternArchiveV9(
                            _SystemContext,
                            _MandantContext,
                            _UserContext,
                            strExportPath,
                            StackManager.ExternFibu,
                            eOFT, Modul);

						cExpXml9.ExportWithOrigins = bExportWithOrigins;
						cExpXml9.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml9.OnlyXML = bOnlyXML;
						bSuccess = cExpXml9.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml9.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml9.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 9) //Export für Service 10.0.0
					{
						// Version 9 uses CExternArchiveV10.
						CExternArchiveV10 cExpXml10 = new CExternArchiveV10(
						_SystemContext, 
						_MandantContext,
						_UserContext,
						strExportPath, 
						StackManager.ExternFibu, 
						eOFT, 
						Modul);

						cExpXml10.ExportWithOrigins = bExportWithOrigins;
						cExpXml10.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml10.OnlyXML = bOnlyXML;
						bSuccess = cExpXml10.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml10.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml10.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 10) //Export für ServicePack 2.7.3 
					{
						// Version 10 uses CExternArchiveV11.
						CExternArchiveV11 cExpXml = new CExternArchiveV11(
						_SystemContext,
						_MandantContext,
						_UserContext,
						strExportPath,
						StackManager.ExternFibu,
						eOFT,
						Modul);

						cExpXml.ExportWithOrigins = bExportWithOrigins;
						cExpXml.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml.OnlyXML = bOnlyXML;
						bSuccess = cExpXml.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml.ExpFileCountExceeds;
					}
					else if (SystemContext.Data.XMLExportVersion == 11) //Export für ServicePack 2.7.6
					{
						// Version 11 uses CExternArchiveV12, the highest value handled.
						CExternArchiveV12 cExpXml = new CExternArchiveV12(
						_SystemContext,
						_MandantContext,
						_UserContext,
						strExportPath,
						StackManager.ExternFibu,
						eOFT,
						Modul);

						cExpXml.ExportWithOrigins = bExportWithOrigins;
						cExpXml.ExportWithAnnoBranding = bExportWithBranding;
						cExpXml.OnlyXML = bOnlyXML;
						bSuccess = cExpXml.ExpDocument(this);
						strFullpathExportXmlFile = cExpXml.ExportXmlFileName;
						bExpFileCountExceeds = cExpXml.ExpFileCountExceeds;
					}

					// The flag is cleared after the first warning, so later exports through this
					// object do not show it again until the field is set once more.
					if (bExpFileCountExceeds && _bShowExpFileCountExceedsMsg)
					{
						SystemContext.Resources.MessageBox.Show("Es wurde eine große Anzahl von Exporten nicht abgearbeitet. Dies kann das Archivieren verlangsamen.", 
                        "Archivieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						_bShowExpFileCountExceedsMsg = false;
					}
				}

				// The post-processing application starts only if it is enabled and the export
				// succeeded, and both the application and the exported XML file exist on disk.
				if (cPEInfo != null && bSuccess && cPEInfo.AllowStartApplication && !string.IsNullOrEmpty(cPEInfo.ApplicationPath) &&
					File.Exists(cPEInfo.ApplicationPath) && File.Exists(strFullpathExportXmlFile)
					)
				{
					// The XML path is wrapped in quotes so that paths containing spaces reach the
					// application as one argument.
					CHelpers.StartProcess(cPEInfo.ApplicationPath, $"\"{strFullpathExportXmlFile}\"", true);
				}
			}
			return bSuccess;
		}

        #region Asynchron externen Archivieren
        /// <summary>
        /// Starts the AD2EDE executable with a 200 ms --delay argument when an ArchivID exists and
        /// marks the document as DMS-exported at once. Unlike Archivieren, it does not check that
        /// the executable exists, and NONE is not first turned into NOT_EXPORTED. Without an
        /// ArchivID it runs ArchivierenExtern synchronously and discards its bool result.
        /// </summary>
        void ArchiveExternAsAsyncProcess()
        {
            int iDelay = 200;
            if (!string.IsNullOrWhiteSpace(ArchivID))
            {
                // verschluesseltes Pass-Wort uebergeben
                Blowfish cBlowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                string strEnPass = string.Empty;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                if (_UserContext.Data.StrPasswd == null) strEnPass = "";
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                string strEnc = _UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd;
                string strEnPasswd = cBlowfish.Encrypt(strEnc);
                System.Diagnostics.Process.Start(
                    _UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE,
                    "--uid=" + ArchivID + " --user=" + strEnPasswd + "  --delay=" + iDelay);
       
                // DocState setzen
                DocState ds = DocumentState;
                ds.ExportingState = ExportStatus | ExportingState.DMS_EXPORTED;
                DocumentState = ds;
            }
            else
                ArchivierenExtern();
        }
        #endregion
        
        #region Archivieren intern
        /// <summary>
        /// Normal internal archiving, using ArchiveNewDocument in the Unitasks branch.
        /// </summary>
        public ArchivierenInternResult ArchivierenIntern()
        {
            return ArchivierenInternExt(false);
        }

        /// <summary>
        /// Same as ArchivierenIntern, except that Unitasks documents are archived through
        /// ArchiveNewDocumentWithoutKILearning.
        /// </summary>
        public ArchivierenInternResult ArchivierenInternAlwaysDisableKI()
        {
            return ArchivierenInternExt(true);
        }

        /// <summary>
        /// Checks that the document is green and not yet archived, then fills index fields per
        /// module and archives. It stores the result in LastArchivierenInternResult and, unless
        /// SuppressMessageBox is set, reports it in a message box. On success it records the new
        /// archive ID and links page origins; on failure it sets an error flag on the capture
        /// document.
        /// </summary>
        ArchivierenInternResult ArchivierenInternExt(bool bAlwaysDisabledKI)
        {
            // Cleared first, so it stays null until this run sets a result.
            LastArchivierenInternResult = null;
            int iProgress = SystemContext.Resources.ProgressInfo.Start(
                step: 1, begin: 0, end: 100, text: $"Archiviere Heftung '{Name}'", cancel: false);

            // The bar jumps to 95 of 100 at once; the last 5 are stepped after the archive call.
            SystemContext.Resources.ProgressInfo.Step(iProgress, 95, "", true);
            ArchivierenInternResult iRetVal = ArchivierenInternResult.OK;

            // Both checks run, and the second assignment wins, so an archived document that is not
            // green reports NO_GREEN_STATE.
            if (ArchivStatus == ArchivingState.ARCHIVED)
                iRetVal = ArchivierenInternResult.ALLREADY_ARCHIVED;
            if (SignalLightState != ThumbSLightState.GREEN)
                iRetVal = ArchivierenInternResult.NO_GREEN_STATE;

            // The early exit stops the progress bar itself because the try/finally below has not
            // been entered yet.
            if (iRetVal != ArchivierenInternResult.OK)
            {
                SystemContext.Resources.ProgressInfo.Stop(iProgress);
                LastArchivierenInternResult = iRetVal;
                
                if (!SuppressMessageBox)
                    SystemContext.Resources.MessageBox.ShowArcDocResult(1, 0, null, GetArcResultMessage(iRetVal));
                return iRetVal;
            }

            string strConnUD = SystemContext.Data.DBContext.ConnStrUD;
            Archive cArc = new Archive(_SystemContext, _UserContext, _MandantContext);

            #region Archiv Ablauf
            try
            {
                if (Modul == UniarchModul.Unitasks)
                {
                    bool bBelegnrAdded = false;
                    // Unitasks index preparation works on a UDDocument built from this capture
                    // document.
                    UDDocument doc = GetAsUDDocumentExt(true);
                    if (StackManager != null)
                    {
                        doc.ArchiveAsPDF = (StackManager.ArchiveAsPdfFlag);

                        #region Autovergabe, Zugriff Felder und Index.mdb:SYS_ARO
                        // Client-specific folder names and receipt numbers are set only with a
                        // StackManager and a client number above zero.
                        if (_MandantContext.Data.MandantNr > 0)
                        {
                            if (SystemContext.Data.Fibu != FIBU.PROP_CLASSIC)
                            {
                                // Example: client number 42 gives the folder
                                // "MANDANTEN:00000042:RECHNUNGEN".
                                doc.GetDocIndex().FolderNameIntern = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN"; // (ARCHIV-OBJ + primkey Kanzlei, Betrieb, MandantNr)
                                doc.GetDocIndex().SetIndexField("Mandant", "" + MandantContext.Data.MandantNr);
                                doc.GetDocIndex().SetIndexField("Mandantname", MandantContext.Data.BESCHR);

                                using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    conn.Open();

                                    #region SYS_H_NR
                                    // SYS_ARO names the archive folder whose field definitions
                                    // decide whether a receipt number is needed.
                                    string strSYS_ARO = doc.GetDocIndex().GetIndexField("SYS_ARO");

                                    if (!string.IsNullOrEmpty(strSYS_ARO))
                                    {
                                        #region Archivordnertyp==2404 (Mandantenart Unitasks)
                                        // The folder is checked for a field of the folder-type
                                        // kind; if none is found, an existing "Belegnummer" field
                                        // also counts.
                                        FeldInfo infoField = UAManagement.Archiv.Feld.GetByFieldType(strSYS_ARO, enumMaskenElemente.EMEntextArchivordnertyp, conn);
                                        bool bUseBelegnummer = false;

                                        if (infoField == null)
                                            bUseBelegnummer = UAManagement.BoolResult.ToBool(UAManagement.Archiv.Feld.IsFeldExist(strSYS_ARO, "Belegnummer", conn));

                                        if ((infoField != null && infoField.Error == null) || bUseBelegnummer)
                                        {
                                            // If either SYS_H_NR or Belegnummer is empty, both are
                                            // overwritten with the same fresh number.
                                            if (string.IsNullOrEmpty(doc.GetDocIndex().GetIndexField("SYS_H_NR")) ||
                                                string.IsNullOrEmpty(doc.GetDocIndex().GetIndexField("Belegnummer")))
                                            {
                                                // The lock key is client number, office and business
                                                // number joined by underscores, e.g. "42_1_3", so
                                                // only archivers of the same client and business
                                                // wait for each other.
                                                SystemLock sysLock = new SystemLock(SystemLock.LockTypes.System,
                                                    _MandantContext.Data.MandantNr + "_" + _MandantContext.Data.Kanzlei + "_" +
                                                    _MandantContext.Data.GlbBetriebNr,
                                                    _UserContext.Data.StrKuerzel, 5, 150, _SystemContext.Data.DBContext.DbType);

                                                // Waits up to five minutes for the lock. On failure
                                                // it returns ARCHIVE_TIMEOUT; the finally block
                                                // below still stops the progress bar.
                                                if (sysLock.WaitForAccess(new TimeSpan(0, 5, 0), conn) !=
                                                    SystemLock.LockResult.Success)
                                                {
                                                    LastArchivierenInternResult = ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                    return ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                }
                                                // The number is taken and the MandantContext counter
                                                // advanced before the lock is released.
                                                doc.GetDocIndex().SetIndexField("SYS_H_NR", "" + MandantContext.Data.AdataBelegnummer);
                                                doc.GetDocIndex().SetIndexField("Belegnummer", "" + MandantContext.Data.AdataBelegnummer);
                                                bBelegnrAdded = true;
                                                MandantContext.Data.BELEGNUMMER = MandantContext.Data.BELEGNUMMER + 1;
                                                sysLock.ReleaseLock(conn);
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                            }
                            else // Prop
                            {
                                // The PROP_CLASSIC accounting system writes client and business
                                // numbers into the index instead of a folder path.
                                doc.GetDocIndex().SetIndexField("Mandant", "" + MandantContext.Data.MandantNr);
                                doc.GetDocIndex().SetIndexField("Betrieb", "" + MandantContext.Data.GlbBetriebNr);

                                // With automatic receipt numbering the lock is created every time,
                                // but it is only waited for when Belegnummer is still empty.
                                if (_UserContext.Data.ADATA_AUTOBELEG)
                                {
                                    using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        SystemLock sysLock = new SystemLock(SystemLock.LockTypes.System,
                                            _MandantContext.Data.MandantNr + "_" + _MandantContext.Data.Kanzlei + "_" +
                                            _MandantContext.Data.GlbBetriebNr,
                                            _UserContext.Data.StrKuerzel, _SystemContext.Data.DBContext.DbType);

                                        if (string.IsNullOrEmpty(doc.GetDocIndex().GetIndexField("Belegnummer")))
                                        {
                                            try
                                            {
                                                // The lock sits inside try/finally, so it is
                                                // released on success and on the timeout return
                                                // alike.
                                                if (sysLock.WaitForAccess(new TimeSpan(0, 5, 0), conn) !=
                                                    SystemLock.LockResult.Success)
                                                {
                                                    LastArchivierenInternResult = ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                    return ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                }

                                                // Example: counter 1005 writes "1005" to Belegnummer
                                                // and Belegfeld1 and leaves the counter at 1006.
                                                doc.GetDocIndex().SetIndexField("Belegnummer", "" + MandantContext.Data.AdataBelegnummer);
                                                doc.GetDocIndex().SetIndexField("Belegfeld1", "" + MandantContext.Data.AdataBelegnummer);
                                                bBelegnrAdded = true;
                                                MandantContext.Data.AdataBelegnummer = MandantContext.Data.AdataBelegnummer + 1;
                                            }
                                            finally
                                            {
                                                sysLock.ReleaseLock(conn);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without automatic numbering, only SYS_H_NR is filled under
                                    // the lock, and only when the folder has a folder-type field
                                    // and SYS_H_NR is empty.
                                    using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        conn.Open();
                                        string strSYS_ARO = doc.GetDocIndex().GetIndexField("SYS_ARO");

                                        if (!string.IsNullOrEmpty(strSYS_ARO))
                                        {
                                            FeldInfo infoField = UAManagement.Archiv.Feld.GetByFieldType(strSYS_ARO, enumMaskenElemente.EMEntextArchivordnertyp, conn);
                                            if (infoField != null && infoField.Error == null)
                                            {
                                                if (string.IsNullOrEmpty(doc.GetDocIndex().GetIndexField("SYS_H_NR")))
                                                {
                                                    SystemLock sysLock = new SystemLock(SystemLock.LockTypes.System,
                                                        _MandantContext.Data.MandantNr + "_" + _MandantContext.Data.Kanzlei + "_" +
                                                        _MandantContext.Data.GlbBetriebNr,
                                                        _UserContext.Data.StrKuerzel, 5, 150, _SystemContext.Data.DBContext.DbType);

                                                    if (sysLock.WaitForAccess(new TimeSpan(0, 5, 0), conn) !=
                                                        SystemLock.LockResult.Success)
                                                    {
                                                        LastArchivierenInternResult = ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                        return ArchivierenInternResult.ARCHIVE_TIMEOUT;
                                                    }
                                                    doc.GetDocIndex().SetIndexField("SYS_H_NR", "" + MandantContext.Data.AdataBelegnummer);
                                                    MandantContext.Data.BELEGNUMMER = MandantContext.Data.BELEGNUMMER + 1;
                                                    sysLock.ReleaseLock(conn);
                                                }
                                            }
                                        }
                                    }

                                    // Belegnummer is always copied from Belegfeld1 in this branch,
                                    // and the flag is set even when the value does not change, so
                                    // the index-changed event fires.
                                    doc.GetDocIndex().SetIndexField("Belegnummer", doc.GetDocIndex().GetIndexField("Belegfeld1"));
                                    bBelegnrAdded = true;
                                }

                                //06.12.2018 FB3.70.3 Default Ordner auf Prop(classic) einstellen
                                if (doc.GetDocIndex().GetIndexField("SA").Equals("1"))
                                {
                                    // SA equal to "1" files the document as an outgoing invoice
                                    // and copies Konto to Debitor; any other value files it as
                                    // incoming and copies Konto to Kreditor.
                                    doc.GetDocIndex().FolderNameIntern = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":AUSGANGSRECHNUNGEN"; // (ARCHIV-OBJ + primkey Kanzlei, Betrieb, MandantNr)
                                    doc.GetDocIndex().SetIndexField("Debitor", doc.GetDocIndex().GetIndexField("Konto"));
                                }
                                else
                                {
                                    doc.GetDocIndex().FolderNameIntern = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":EINGANGSRECHNUNGEN"; // (ARCHIV-OBJ + primkey Kanzlei, Betrieb, MandantNr)
                                    doc.GetDocIndex().SetIndexField("Kreditor", doc.GetDocIndex().GetIndexField("Konto"));
                                }
                            }
                        }
                    }
                    // An office number above zero replaces any folder name set above. This also
                    // happens without a StackManager or client number.
                    if (_MandantContext.Data.Kanzlei > 0)
                    {
                        doc.GetDocIndex().FolderNameIntern = "Kanzlei:" + _MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN"; // (ARCHIV-OBJ + primkey Kanzlei, Betrieb, MandantNr)
                    }
                    #endregion

                    using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        // Konten- und Kostenstellenbezeichnung setzen
                        SetzeKontenKostenstestellenBezeichnung(doc.GetDocIndex(), _MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei, (int)SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, conn);

                        // The prepared index, including new receipt numbers and account names, is
                        // saved before the document is archived.
                        doc.GetDocIndex().SaveToDB(SystemContext);

                        // Raised only when a receipt number was assigned, so listeners reload the
                        // changed index fields.
                        if (bBelegnrAdded)
                            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));

                        // Dokument an die vorige Archivierung im Stapel anhaengen (Vorgänger)
                        if (!string.IsNullOrEmpty(_strArchivID))
                        {
                            // A document archived again is chained to its previous archive entry.
                            // If its current UID already exists in the archive, it first gets a
                            // new UID so the two entries do not collide.
                            UDDocIndex index = doc.GetDocIndex();

                            if (CHelpers.IsIdInArchiv(index.DocUID, conn))
                                index.SetNewDocUID();

                            index.ParentDocUID = _strArchivID;
                        }

                        // Stays UNKNOWN_ERROR only if neither archive call assigns a value.
                        Archive.ArchiveNewDocumentResult result = Archive.ArchiveNewDocumentResult.UNKNOWN_ERROR;
                        if (bAlwaysDisabledKI)
                        {
                            result = cArc.ArchiveNewDocumentWithoutKILearning(doc);
                        }
                        else
                        {
                            result = cArc.ArchiveNewDocument(doc);
                        }
                      

                        // The archive result is mapped to ArchivierenInternResult by member name;
                        // a name with no matching member becomes UNKNOWN_ERROR.
                        if (!Enum.TryParse(result.ToString(), out iRetVal))
                            iRetVal = ArchivierenInternResult.UNKNOWN_ERROR;

                        if (result == Archive.ArchiveNewDocumentResult.OK)
                        {
                            // The new DocUID is remembered and written to the document, its index
                            // and the index tree. The next archiving of this object then uses it
                            // as ParentDocUID.
                            _strArchivID = doc.GetDocIndex().DocUID;
                            SetNewArchivID(_strArchivID);
                            SetNewArchivIDIdx(_strArchivID);
                            // nochmals im IDX-Tree-Objekt, Wert ist jedoch immer der gleiche
                            Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection.TransferToArchive(Guid, _strArchivID, _SystemContext, true);
                        }
                    }
                }
                else if (Modul == UniarchModul.Uniconnect)
                {
                    // Uniconnect always assigns a new UID when re-archiving and also writes that
                    // UID into the "ArchivID" index field.
                    UADocument doc = GetAsUADocumentExt(true);
                    if (StackManager != null)
                        doc.ArchiveAsPDF = (StackManager.ArchiveAsPdfFlag);

                    // Dokument an die vorige Archivierung im Stapel anhaengen (Vorgänger)
                    if (!string.IsNullOrEmpty(_strArchivID))
                    {
                        UADocIndex index = doc.GetDocIndex();
                        index.SetNewDocUID();
                        index.ParentDocUID = _strArchivID;
                        index.SetIndexField("ArchivID", doc.GetDocIndex().DocUID);
                    }

                    // This branch has no variant without learning, so bAlwaysDisabledKI has no
                    // effect for Uniconnect.
                    Archive.ArchiveNewDocumentResult result = cArc.ArchiveNewDocument(doc);

                    if (!Enum.TryParse(result.ToString(), out iRetVal))
                        iRetVal = ArchivierenInternResult.UNKNOWN_ERROR;


                    if (result == Archive.ArchiveNewDocumentResult.OK)
                    {
                        _strArchivID = doc.GetDocIndex().DocUID;
                        SetNewArchivID(_strArchivID);
                        SetNewArchivIDIdx(_strArchivID);
                        // nochmals im IDX-Tree-Objekt, Wert ist jedoch immer der gleiche
                        Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection.TransferToArchive(Guid, _strArchivID, _SystemContext, true);
                    }

                    // Klassifizierung trainieren, falls aktiv
                    string docUid = doc.GetDocIndex().GetIndexField("SYS_ARO");
                    // The classifier is updated with the SYS_ARO value whenever training is
                    // enabled, whether or not archiving succeeded.
                    if (SystemContext.Data.ClassifierSettings.ClassificTrainingEnabled)
                        UpdateClassifier(docUid);
                    
                }
                else
                {
                    // Any other module returns WRONG_MODUL. The finally block also runs, so the
                    // progress bar is stopped and the message may be shown here and again there.
                    SystemContext.Resources.ProgressInfo.Stop(iProgress);
                    LastArchivierenInternResult = ArchivierenInternResult.WRONG_MODUL;
                    if (!SuppressMessageBox)
                        SystemContext.Resources.MessageBox.ShowArcDocResult(1, 0, null, GetArcResultMessage(ArchivierenInternResult.WRONG_MODUL));

                    return ArchivierenInternResult.WRONG_MODUL;
                }

                // Completes the bar: 95 earlier plus 5 here gives 100.
                SystemContext.Resources.ProgressInfo.Step(iProgress, 5, "", true);

                if (iRetVal == ArchivierenInternResult.OK)
                {
                    // The archived state is set before the page links and the state-change event,
                    // so listeners already see ARCHIVED.
                    ArchivStatus = ArchivingState.ARCHIVED;
                    #region Origin an allen Seiten setzen

                    // Each item is cast to CPage, so any other item type throws
                    // InvalidCastException here.
                    var fs = ItemCollection.Select(c => ((CPage)c).Data.ORGINAL);

                    // The original files of all pages are linked to the new archive ID.
                    CSysOrigin.LinkOriginWithPages(_SystemContext, fs.ToArray(), _strArchivID);

                    OnDocStateChanged(this, new DocStateChangedEventArgs(DocumentState, Guid, GetStack().Guid));
                    #endregion
                }
                else
                {
                    #region FB 3.86: Fehler protokollieren => Titeleigenschaft rotes Ausrufezeichen

                    using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        // The numeric result is stored as the document's error flag, which the UI
                        // shows as an error mark.
                        UAManagement.Capture.Document.SetErrorFlag(Guid, (int)iRetVal, conn);
                    }
                    #endregion
                }
            }
            finally
            {
                // Runs on every exit from the try, including the lock-timeout returns. The message
                // passes 1 when the document is now archived and 0 otherwise.
                SystemContext.Resources.ProgressInfo.Stop(iProgress);
                if (!SuppressMessageBox)
                    SystemContext.Resources.MessageBox.ShowArcDocResult(1, (ArchivStatus == ArchivingState.ARCHIVED) ? 1 : 0, null, GetArcResultMessage(iRetVal));
            }
            #endregion
            // Recorded only on the normal path; the early returns above set it themselves.
            LastArchivierenInternResult = iRetVal;
            return iRetVal;
        }
        #endregion

        /// <summary>
        /// Gives the message for the last internal archiving result. If no run has set one, it
        /// returns a fallback text built from Guid and Name.
        /// </summary>
        public string GetMessage4LastArcResult()
        {
            if (LastArchivierenInternResult != null)
                return GetArcResultMessage((ArchivierenInternResult)LastArchivierenInternResult);
            else
                return "[" + Guid + "] " + Name + ": LasArcResult wurde nicht gesetzt.";
        }
    }
}
