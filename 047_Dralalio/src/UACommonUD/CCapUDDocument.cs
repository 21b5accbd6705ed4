/*
 * Manages a captured or archived document container: it analyses its pages, writes the resulting
 * index fields to the database, and prepares the index before archiving. The workflow and
 * duplicate id properties write each new value to the database as soon as it is set, while the
 * data-based constructor fills their backing fields without writing back. AnalyseKVK08 and
 * AnalyseKVK14 share one flow: get a template, make sure each page has an OCR text file, copy
 * those files into a per-call temp folder, pass them to the matching OrdnerKVK parser, then clear
 * and rewrite the index under a fixed target ARO. AutoArchiveIntern makes sure a target ARO and
 * the SYS_ARO index field are set, then runs the internal archiving with the signal light and
 * archive status temporarily forced. The CompleteIndexWithDefaultValues overloads pick field
 * descriptions by module and hand them to one final overload that fills in defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GdPicture14;
using common_cs;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.UACommonDlg;
using UAManagement.Capture;
using static UAManagement.Capture.Stapel;
using UAManagement.Helpers;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Archiv;

using CheckIndexResult = UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.CheckIndexResult;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument : CDocument
    {
        /// <summary>
        /// Declares the exported GetKIVersion function of the native KI.DLL, which returns an int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("KI.DLL")]
        public static extern int GetKIVersion();

        private System.Globalization.CultureInfo _ci = null;
        private int _MandNr = 0;

        /// <summary>
        /// Setting the number also rebuilds ZielARO with the number padded to eight digits, so 42
        /// gives "MANDANTEN:00000042:RECHNUNGEN". The constructors assign _MandNr directly and so
        /// leave ZielARO alone.
        /// </summary>
        public int MandNr { get => _MandNr;
            set { _MandNr = value;  ZielARO = "MANDANTEN:" + _MandNr.ToString("00000000") + ":RECHNUNGEN"; }
        }

        private string _sWF_BEGIN_ARCHIVID = string.Empty;
        /// <summary>
        /// Every assignment opens its own ODBC connection on ConnStrUD and stores the value for
        /// this document's Guid at once. Each set therefore costs one database round trip, and a
        /// database error is thrown to the caller after the field has already changed in memory.
        /// </summary>
        public string WF_BEGIN_ARCHIVID
        {
            get { return _sWF_BEGIN_ARCHIVID; }
            set
            {
                _sWF_BEGIN_ARCHIVID = value;
                using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection.Open();
                    UAManagement.Capture.Document.SetWF_Begin_ArchivId(Guid, _sWF_BEGIN_ARCHIVID, myConnection);
                }
            }
        }

        private string _sWF_END_ARCHIVID = string.Empty;
        /// <summary>
        /// Same write-through pattern as WF_BEGIN_ARCHIVID: the field changes first, then the value
        /// is written for this Guid over a fresh connection.
        /// </summary>
        public string WF_END_ARCHIVID
        {
            get { return _sWF_END_ARCHIVID; }
            set
            {
                _sWF_END_ARCHIVID = value;
                using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection.Open();
                    UAManagement.Capture.Document.SetWF_End_ArchivId(Guid, _sWF_END_ARCHIVID, myConnection);
                }
            }
        }

        private string _sWORKING_JOB_ID = string.Empty;
        /// <summary>
        /// Write-through like the workflow archive ids, stored through SetWORKING_JOB_ID.
        /// </summary>
        public string WORKING_JOB_ID
        {
            get { return _sWORKING_JOB_ID; }
            set
            {
                _sWORKING_JOB_ID = value;
                using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection.Open();
                    UAManagement.Capture.Document.SetWORKING_JOB_ID(Guid, _sWORKING_JOB_ID, myConnection);
                }
            }
        }

        private string _sDUPL_ID = string.Empty;
        /// <summary>
        /// Write-through like the other ids, stored through SetDUPL_ID.
        /// </summary>
        public string DUPL_ID
        {
            get { return _sDUPL_ID; }
            set
            {
                _sDUPL_ID = value;
                using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection.Open();
                    UAManagement.Capture.Document.SetDUPL_ID(Guid, _sDUPL_ID, myConnection);
                }
            }
        }

        private bool _JustAchived = false;
        /// <summary>
        /// Plain in-memory flag with no database write, unlike the id properties above.
        /// </summary>
        public bool JustAchived
        {
            get { return _JustAchived; }
            set { _JustAchived = value; }
        }

        /// <summary>
        /// In CAPTURE mode the base call builds the target ARO from parent.MandantContext, so
        /// parent must be non-null there; the null branch below only comes into play for other
        /// modules.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos, DocContainerArt art)
            : base(guid, name, parent, modul, pos, modul == UniarchModul.CAPTURE ? "MANDANTEN:" + parent.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN" : "", art)
        {
            // -1 marks a document with no parent; this check does not test MandantContext itself,
            // unlike the next two constructors.
            if (parent != null)
                _MandNr = parent.MandantContext.Data.MandantNr;
            else
                _MandNr = -1;
        }

        /// <summary>
        /// Same as the constructor above without a container kind. Here MandNr falls back to -1
        /// when either the parent or its MandantContext is missing.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos)
            : base(guid, name, parent, modul, pos, modul == UniarchModul.CAPTURE ? "MANDANTEN:" + parent.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN" : "")
        {
            if (parent != null && parent.MandantContext != null)
                _MandNr = parent.MandantContext.Data.MandantNr;
            else
                _MandNr = -1;
        }
        
        /// <summary>
        /// Rebuilds a document from stored CDocumentData; the base class receives the OCR and
        /// analyse flags.
        /// </summary>
        public CCapUDDocument(CDocumentData data, IStackItem parent, UniarchModul modul, bool bAutoOCR, bool bAutoAnalyse)
            : base(data, parent, modul, bAutoOCR, bAutoAnalyse)
        {
            if (parent != null && parent.MandantContext != null)
                _MandNr = parent.MandantContext.Data.MandantNr;
            else
                _MandNr = -1;

            // The backing fields are assigned directly rather than through the properties, so
            // loading an existing document does not write these four values back to the database.
            _sWF_BEGIN_ARCHIVID = data.WF_BEGIN_ARCHIVID;
            _sWF_END_ARCHIVID = data.WF_END_ARCHIVID;
            _sWORKING_JOB_ID = data.WORKING_JOB_ID;
            _sDUPL_ID = data.DUPL_ID;
        }

        /// <summary>
        /// Overload that passes DocContainerArt.STANDARD as the container kind.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos, string sZielAro)
            : this(guid,name, parent, modul, pos, sZielAro, DocContainerArt.STANDARD)
        {
        }

        /// <summary>
        /// Takes an explicit target ARO; what then happens depends on the module: ARCHIV writes the
        /// ARO into the stored index, CAPTURE replaces it with the mandant-based ARO.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos, string sZielAro, DocContainerArt art)
            : base(guid, name, parent, modul, pos, sZielAro, art)
        {
            // In ARCHIV mode with a non-blank target, the stored index for this Guid is loaded,
            // pointed at ZielARO through both FolderNameIntern and the SYS_ARO field, and saved
            // again.
            if (modul == UniarchModul.ARCHIV && !string.IsNullOrWhiteSpace(ZielARO))
            {
                UDDocIndex docIndex = new UDDocIndex(_SystemContext);
                docIndex.LoadFromDB(_SystemContext, Guid);
                if (docIndex != null)
                {
                    ((UADocIndex)docIndex).LoadFromDB(_SystemContext);
                    docIndex.FolderNameIntern = ZielARO;
                    docIndex.SetIndexField("SYS_ARO", ZielARO);
                    docIndex.DocUID = Guid;
                    docIndex.SaveToDB(_SystemContext);
                }
                else
                {
                    UDDocIndex newDocIndex = new UDDocIndex(_SystemContext);
                    newDocIndex.FolderNameIntern = ZielARO;
                    newDocIndex.SetIndexField("SYS_ARO", ZielARO);
                    newDocIndex.DocUID = Guid;
                    newDocIndex.SaveToDB(_SystemContext);
                }
            }
            else if (modul == UniarchModul.CAPTURE)
            {
                // CAPTURE ignores the passed sZielAro and uses the mandant-number form, for
                // example "MANDANTEN:00000042:RECHNUNGEN" for mandant 42; parent must not be null
                // here.
                ZielARO = "MANDANTEN:" + parent.MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
            }

            // Unlike the other constructors, only parent is checked for null before MandantContext
            // is read.
            if (parent != null)
                _MandNr = parent.MandantContext.Data.MandantNr;
            else
                _MandNr = -1;
            
            if (parent != null)
                _MandNr = parent.MandantContext.Data.MandantNr;
            else
                _MandNr = -1;
        }

        /// <summary>
        /// Takes the base class's data object and adds the two workflow archive ids from this
        /// instance.
        /// </summary>
        public CDocumentData GetDocumentDataFromObject()
        {
            CDocumentData doc = base.GetDocumentDataFromObject();

            doc.WF_BEGIN_ARCHIVID = this.WF_BEGIN_ARCHIVID;
            doc.WF_END_ARCHIVID = this.WF_END_ARCHIVID;
    
            return doc;
        }

        /// <summary>
        /// Returns whether analysis succeeded. CAPTURE documents go through AnalyseUD, which counts
        /// as success when it returns non-null; all other modules choose an analysis by the type of
        /// the stack two levels up.
        /// </summary>
        public bool Analyse()
        {
            if (Modul == UniarchModul.CAPTURE)
            {
                return AnalyseUD(true) != null;
                
            }
            else
            {
                // Parent.Parent must be a CStack, or the cast throws. KVK14 and KVK08 stacks get
                // their own parsers, and every other stack type falls through to AnalyseCap.
                switch (((CStack)Parent.Parent).StackType)
                {
                    case StackTypes.KVK14:
                        return AnalyseKVK14();
                    case StackTypes.KVK08:
                        return AnalyseKVK08();
                }
                return AnalyseCap();
            }
        }

        /// <summary>
        /// Parses the OCR text of the pages with the KVK08 parser and stores the extracted fields
        /// as this document's index under "AUTO:ARZT:KVK08". It returns false if the template
        /// dialog is cancelled or the document is locked, and also when a page's index write fails.
        /// </summary>
        public bool AnalyseKVK08(KVK_VORLAGE Vorlage = null)
        {
            // Without a template the user picks one in KVKVorlageDlg; cancelling returns false
            // before any temp folder, progress or database work starts.
            if(Vorlage == null)
            {
                KVKVorlageDlg dlg = new KVKVorlageDlg(SystemContext.Data.DBContext.ConnStrUD);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                Vorlage = dlg.Result;
            }

            // Output buffers for the parser, each created with capacity 51 while the parser is
            // passed 50 as the length for each. The same buffers are reused for every page.
            StringBuilder LETZTE_UEBERWEISUNG = new StringBuilder(51);
            StringBuilder GEBURTSDATUM = new StringBuilder(51);
            StringBuilder KOSTENTRAEGERKENNUNG = new StringBuilder(51);
            StringBuilder KOSTENTRAEGERNAME = new StringBuilder(51);
            StringBuilder NACHNAME = new StringBuilder(51);
            StringBuilder ORT = new StringBuilder(51);
            StringBuilder PLZ = new StringBuilder(51);
            StringBuilder STZUSATZ = new StringBuilder(51);
            StringBuilder STATUS = new StringBuilder(51);
            StringBuilder STRASSE = new StringBuilder(51);
            StringBuilder VERSICHERTEN_NR = new StringBuilder(51);
            StringBuilder BETRIEBSSTAETTEN_NR = new StringBuilder(51);
            StringBuilder ARZT_NR = new StringBuilder(51);
            StringBuilder VK_GUELTIG_BIS = new StringBuilder(51);
            StringBuilder VKNR = new StringBuilder(51);
            StringBuilder VORNAME = new StringBuilder(51);
            StringBuilder SONSTIGES = new StringBuilder(51);
            bool bIndexOk = true;

            // A locked document is not analysed. This check comes after the dialog, so the user
            // may choose a template and still get false.
            if (GesperrtStatus == EditingState.LOCKED)
                return false;

            // Lets pending window messages run, such as the dialog closing, before the longer work
            // starts.
            System.Windows.Forms.Application.DoEvents();
            List<string> TEMP_FILES = new List<string>();
            string TEMP_PATH_HEFT = string.Empty;
            // A unique folder per call: DEF_TMP joined with the user abbreviation and a new Guid
            // written as 32 upper-case hex digits, so parallel calls do not share files.
            TEMP_PATH_HEFT = Path.Combine(_UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel + System.Guid.NewGuid().ToString("N").ToUpper());
            if (!Directory.Exists(TEMP_PATH_HEFT))
                Directory.CreateDirectory(TEMP_PATH_HEFT);

            // Outer progress entry for the whole analysis. It is stopped at the end of the method,
            // after the temp folder is cleaned up.
            int ProgrsID = _SystemContext.Resources.ProgressInfo.Start(2, 0, 3, "Heftungsanalyse", false);
            _SystemContext.Resources.ProgressInfo.Step(ProgrsID, -1, "Prüfe Erkennungsstatus", true);

            int cnt = 0;

            int ZielSeite = Pos;

            CCapAnalyse analyse = new CCapAnalyse(_SystemContext, _UserContext, _MandantContext);
            List<CPage> NORES_PAGES = new List<CPage>();
            List<string> PROBLEMATIC_PAGES = new List<string>();

            // Second progress entry that counts pages; it is stepped once per page in the loop.
            int PrgOCR = _SystemContext.Resources.ProgressInfo.Start(1, 0, ItemCollection.Count, "OCR-Text bereitstellen", false);

            using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                string FullTextFileName = string.Empty;

                myConnection.Open();

                // One shared connection is opened for all pages, both for creating OCR text and
                // for the delete commands.
                foreach (CPage pg in ItemCollection)
                {                    
                    // capture-text erstellen
                    if (pg.FullTextFile == null)
                    {
                        // Pages without a full-text file get OCR text created now; a failure is
                        // ignored, and the page is then skipped because its file name stays empty
                        // and File.Exists on an empty path returns false.
                        try
                        {
                            pg.CreateOCRText(UserContext.Data.StrKuerzel, myConnection);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    
                    // The temp file is named after the full-text file's SYS_ID, for example SYS_ID
                    // 1234 gives "1234.txt" in the per-call folder.
                    FullTextFileName = pg.FullTextFile != null ? TEMP_PATH_HEFT + "\\" + pg.FullTextFile.Data.SYS_ID + ".txt" : string.Empty;

                    if (pg.FullTextFile != null)
                    {
                        UA_BYTEFILE bytefile = pg.FullTextFile.GetFile();
                        File.WriteAllBytes(FullTextFileName, bytefile.FileBytes);
                    }
                    
                    // Only pages whose text file was actually written reach the parser and the
                    // index update.
                    if (System.IO.File.Exists(FullTextFileName))
                    {
                        // The parser reads the text file and fills each StringBuilder with at most
                        // 50 characters.
                        Dralalio.UACommon.OrdnerKVK.AnalyseKVK08CPP(FullTextFileName, LETZTE_UEBERWEISUNG, 50, GEBURTSDATUM, 50, KOSTENTRAEGERKENNUNG, 50, 
                            KOSTENTRAEGERNAME, 50, NACHNAME, 50, ORT, 50, PLZ, 50, STZUSATZ, 50, STATUS, 50, 
                            STRASSE, 50, VERSICHERTEN_NR, 50, BETRIEBSSTAETTEN_NR, 50, ARZT_NR, 50, VK_GUELTIG_BIS, 50, 
                            VKNR, 50, VORNAME, 50, SONSTIGES, 50);
                        
                        try
                        {
                            string sSql = string.Empty;
                            OdbcCommand myCommand;

                            // Clears the existing index rows, cap index entries and SYS_BU_MAIN
                            // and SYS_BU_SPLIT rows for this document's Guid. Only this first
                            // command gets a 60-second timeout; the others keep the default.
                            // Because this runs inside the page loop, each page with text replaces
                            // what the page before it wrote, so the last such page decides the
                            // stored values.
                            sSql = "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?";
                            myCommand = new OdbcCommand(sSql, myConnection);
                            myCommand.Parameters.AddWithValue("", Guid);
                            myCommand.CommandTimeout = 60;
                            myCommand.ExecuteNonQuery();

                            // Removes the cap index entries for this Guid on the same connection,
                            // between the two kinds of table deletes.
                            CapIndexCollection.DeleteAll(Guid, _SystemContext, myConnection);

                            sSql = "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?";
                            myCommand = new OdbcCommand(sSql, myConnection);
                            myCommand.Parameters.AddWithValue("", Guid);
                            myCommand.ExecuteNonQuery();
                            sSql = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?";
                            myCommand = new OdbcCommand(sSql, myConnection);
                            myCommand.Parameters.AddWithValue("", Guid);
                            myCommand.ExecuteNonQuery();
                            
                            // The target ARO is fixed for this analysis, whatever ZielARO was
                            // before.
                            string sARO = "AUTO:ARZT:KVK08";
                            ZielARO = sARO;
                            UDDocIndex docidx = new UDDocIndex(_SystemContext);
                            docidx.LoadFromDB(_SystemContext, Guid);
                            // A referral date under four characters counts as not found; the
                            // template's proposed date is then used in short dd.MM.yy form.
                            // Otherwise the parsed text is stored as it came, even if it is empty
                            // and there is no proposal.
                            if (LETZTE_UEBERWEISUNG.Length < 4 && Vorlage.DateProposal != null)
                                docidx.SetIndexField("Überw.-Datum", Vorlage.DateProposal.Value.ToString("dd.MM.yy"));
                            else
                                docidx.SetIndexField("Überw.-Datum", LETZTE_UEBERWEISUNG.ToString());
                            docidx.SetIndexField("Geburtsdatum", GEBURTSDATUM.ToString());
                            docidx.SetIndexField("Kassen-Nr.", KOSTENTRAEGERKENNUNG.ToString());
                            docidx.SetIndexField("Kassenname", KOSTENTRAEGERNAME.ToString());
                            docidx.SetIndexField("Name", NACHNAME.ToString());
                            docidx.SetIndexField("Ort", ORT.ToString());
                            docidx.SetIndexField("PLZ", PLZ.ToString());
                            docidx.SetIndexField("St.erg.", STZUSATZ.ToString());
                            docidx.SetIndexField("Status", STATUS.ToString());
                            docidx.SetIndexField("Strasse", STRASSE.ToString());
                            docidx.SetIndexField("Versicherten-Nr.", VERSICHERTEN_NR.ToString());
                            docidx.SetIndexField("Betriebsstätten-Nr.", BETRIEBSSTAETTEN_NR.ToString());
                            docidx.SetIndexField("Arzt-Nr.", ARZT_NR.ToString());
                            docidx.SetIndexField("VK gültig bis", VK_GUELTIG_BIS.ToString());
                            docidx.SetIndexField("VKNR", VKNR.ToString());
                            docidx.SetIndexField("Vorname", VORNAME.ToString());
                            // Records which template was used, alongside the parsed fields.
                            docidx.SetIndexField("Überweisungsvorlage", Vorlage.Vorlage);
                            docidx.SaveToDB(_SystemContext);
                            
                            // Saves the container itself after its index, so the new ZielARO is
                            // stored too.
                            SaveToDB();
                        }
                        catch
                        {
                            // Any failure in the delete or index steps marks the result as failed,
                            // but the loop carries on with the next page.
                            bIndexOk = false;
                        }
                    }
                    // The page counter rises for every page, including skipped ones, so the step
                    // text stays in line with the item count.
                    cnt++;
                    _SystemContext.Resources.ProgressInfo.Step(PrgOCR, -1, "Seite " + cnt.ToString(), true);
                }
            }

            // Mandatory fields are checked once after all pages, even if no page could be
            // analysed.
            PruefePflichtfelderUC();

            // The temp files and folder are removed best-effort; failures are swallowed so that
            // cleanup never changes the result.
            if (Directory.Exists(TEMP_PATH_HEFT))
            {
                try
                {
                    DirectoryInfo TmpDir = new DirectoryInfo(TEMP_PATH_HEFT);
                    foreach (FileInfo fi in TmpDir.GetFiles())
                    {
                        fi.Delete();
                    }

                    Directory.Delete(TEMP_PATH_HEFT);
                }
                catch
                {
                }
            }
            // Listeners are told that the index changed even when nothing was written.
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));
            _SystemContext.Resources.ProgressInfo.Stop(ProgrsID);
            // If no page had a usable text file, nothing was written and this still returns true.
            return bIndexOk;
        }

        /// <summary>
        /// KVK14 version of AnalyseKVK08 with the same flow, template dialog, lock check, temp
        /// folder, per-page loop and cleanup. The differences are the parser, the target ARO
        /// "AUTO:ARZT:KVK14", date normalisation and a larger field set.
        /// </summary>
        public bool AnalyseKVK14(KVK_VORLAGE Vorlage = null)
        {
            if (Vorlage == null)
            {
                KVKVorlageDlg dlg = new KVKVorlageDlg(SystemContext.Data.DBContext.ConnStrUD);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                Vorlage = dlg.Result;
            }

            StringBuilder LETZTE_UEBERWEISUNG = new StringBuilder(51);
            StringBuilder GEBURTSDATUM = new StringBuilder(51);
            StringBuilder KOSTENTRAEGERKENNUNG = new StringBuilder(51);
            StringBuilder KOSTENTRAEGERNAME = new StringBuilder(51);
            StringBuilder NACHNAME = new StringBuilder(51);
            StringBuilder ORT = new StringBuilder(51);
            StringBuilder PLZ = new StringBuilder(51);
            StringBuilder STRASSE = new StringBuilder(51);
            StringBuilder VERSICHERTEN_NR = new StringBuilder(51);
            StringBuilder BETRIEBSSTAETTEN_NR = new StringBuilder(51);
            StringBuilder ARZT_NR = new StringBuilder(51);
            StringBuilder VK_GUELTIG_BIS = new StringBuilder(51);
            StringBuilder WOP = new StringBuilder(51);
            StringBuilder VORNAME = new StringBuilder(51);
            StringBuilder LKZ = new StringBuilder(51);
            StringBuilder VA = new StringBuilder(51);
            StringBuilder BPG = new StringBuilder(51);
            StringBuilder DMP = new StringBuilder(51);
            StringBuilder ASV = new StringBuilder(51);
            StringBuilder SONSTIGES = new StringBuilder(51);
            bool bIndexOk = true;



            if (GesperrtStatus == EditingState.LOCKED)
                return false;

            System.Windows.Forms.Application.DoEvents();
            List<string> TEMP_FILES = new List<string>();
            string TEMP_PATH_HEFT = string.Empty;
            TEMP_PATH_HEFT = Path.Combine(_UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel + System.Guid.NewGuid().ToString("N").ToUpper());
            if (!Directory.Exists(TEMP_PATH_HEFT))
                Directory.CreateDirectory(TEMP_PATH_HEFT);

            int ProgrsID = _SystemContext.Resources.ProgressInfo.Start(2, 0, 3, "Heftungsanalyse", false);
            _SystemContext.Resources.ProgressInfo.Step(ProgrsID, -1, "Prüfe Erkennungsstatus", true);

            int cnt = 0;

            int ZielSeite = Pos;

            CCapAnalyse analyse = new CCapAnalyse(_SystemContext, _UserContext, _MandantContext);
            List<CPage> NORES_PAGES = new List<CPage>();
            List<string> PROBLEMATIC_PAGES = new List<string>();

            int PrgOCR = _SystemContext.Resources.ProgressInfo.Start(1, 0, ItemCollection.Count, "OCR-Text bereitstellen", false);
            using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                string FullTextFileName = string.Empty;

                myConnection.Open();

                foreach (CPage pg in ItemCollection)
                {
                    // capture-text erstellen
                    if (pg.FullTextFile == null)
                    {
                        try
                        {
                            pg.CreateOCRText(UserContext.Data.StrKuerzel, myConnection);
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    FullTextFileName = pg.FullTextFile != null ? TEMP_PATH_HEFT + "\\" + pg.FullTextFile.Data.SYS_ID + ".txt" : string.Empty;

                    if (pg.FullTextFile != null)
                    {
                        UA_BYTEFILE bytefile = pg.FullTextFile.GetFile();
                        File.WriteAllBytes(FullTextFileName, bytefile.FileBytes);
                    }

                    if (System.IO.File.Exists(FullTextFileName))
                    {
                        // The KVK14 parser fills twenty buffers, each limited to 50 characters,
                        // including WOP, LKZ, VA, BPG, DMP and ASV.
                        Dralalio.UACommon.OrdnerKVK.AnalyseKVK14CPP(FullTextFileName, LETZTE_UEBERWEISUNG, 50, GEBURTSDATUM, 50, KOSTENTRAEGERKENNUNG, 50,
                            KOSTENTRAEGERNAME, 50, NACHNAME, 50, ORT, 50, PLZ, 50, STRASSE, 50, VERSICHERTEN_NR, 50, BETRIEBSSTAETTEN_NR, 50,
                            ARZT_NR, 50, VK_GUELTIG_BIS, 50, WOP, 50, VORNAME, 50, LKZ, 50, VA, 50, BPG, 50, DMP, 50, ASV, 50, SONSTIGES, 50);

                        {
                            try
                            {
                                string sSql = string.Empty;
                                OdbcCommand myCommand;

                                sSql = "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?";
                                myCommand = new OdbcCommand(sSql, myConnection);
                                myCommand.Parameters.AddWithValue("", Guid);
                                myCommand.CommandTimeout = 60;
                                myCommand.ExecuteNonQuery();

                                CapIndexCollection.DeleteAll(Guid, _SystemContext, myConnection);

                                sSql = "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?";
                                myCommand = new OdbcCommand(sSql, myConnection);
                                myCommand.Parameters.AddWithValue("", Guid);
                                myCommand.ExecuteNonQuery();
                                sSql = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?";
                                myCommand = new OdbcCommand(sSql, myConnection);
                                myCommand.Parameters.AddWithValue("", Guid);
                                myCommand.ExecuteNonQuery();

                                // Same clearing steps as in AnalyseKVK08, now under the KVK14
                                // target ARO.
                                string sARO = "AUTO:ARZT:KVK14";
                                ZielARO = sARO;
                                UDDocIndex docidx = new UDDocIndex(_SystemContext);
                                docidx.LoadFromDB(_SystemContext, Guid);

                                // The raw referral date is converted to DD.MM.YYYY form. An empty
                                // result means it could not be used, and the template's proposed
                                // date in dd.MM.yyyy form takes its place, or an empty value if
                                // there is none. This differs from KVK08, which checks the length
                                // and uses a two-digit year.
                                string tmpIndexValue = CHelpFunctions.InternDate2ExternDateTTMMJJJJ(LETZTE_UEBERWEISUNG.ToString());
                                if (string.IsNullOrEmpty(tmpIndexValue))
                                {
                                    if (Vorlage.DateProposal != null)
                                        docidx.SetIndexField("Überw.-Datum", Vorlage.DateProposal.Value.ToString("dd.MM.yyyy"));
                                    else
                                        docidx.SetIndexField("Überw.-Datum", "");
                                }
                                else
                                    docidx.SetIndexField("Überw.-Datum", tmpIndexValue);

                                // The birth date goes through the same conversion but has no
                                // fallback; an unconvertible value is stored as empty.
                                tmpIndexValue = CHelpFunctions.InternDate2ExternDateTTMMJJJJ(GEBURTSDATUM.ToString());
                                if (string.IsNullOrEmpty(tmpIndexValue))
                                {
                                    docidx.SetIndexField("Geburtsdatum", "");
                                }
                                else
                                    docidx.SetIndexField("Geburtsdatum", tmpIndexValue);

                                // Several field names differ from KVK08: "Kostenträgerkennung"
                                // instead of "Kassen-Nr." and "Strasse/Postfach" instead of
                                // "Strasse".
                                docidx.SetIndexField("Kostenträgerkennung", KOSTENTRAEGERKENNUNG.ToString());
                                docidx.SetIndexField("Kassenname", KOSTENTRAEGERNAME.ToString());
                                docidx.SetIndexField("Name", NACHNAME.ToString());
                                docidx.SetIndexField("Ort", ORT.ToString());
                                docidx.SetIndexField("PLZ", PLZ.ToString());
                                docidx.SetIndexField("Strasse/Postfach", STRASSE.ToString());
                                docidx.SetIndexField("Versicherten-Nr.", VERSICHERTEN_NR.ToString());
                                docidx.SetIndexField("Betriebsstätten-Nr.", BETRIEBSSTAETTEN_NR.ToString());
                                docidx.SetIndexField("Arzt-Nr.", ARZT_NR.ToString());
                                docidx.SetIndexField("VK gültig bis", VK_GUELTIG_BIS.ToString());
                                docidx.SetIndexField("WOP", WOP.ToString());
                                docidx.SetIndexField("Vorname", VORNAME.ToString());
                                docidx.SetIndexField("LKZ", LKZ.ToString());
                                docidx.SetIndexField("VA", VA.ToString());
                                docidx.SetIndexField("BPG", BPG.ToString());
                                docidx.SetIndexField("DMP", DMP.ToString());
                                docidx.SetIndexField("ASV", ASV.ToString());

                                docidx.SetIndexField("Überweisungsvorlage", Vorlage.Vorlage);

                                docidx.SaveToDB(_SystemContext);

                                SaveToDB();
                            }
                            catch
                            {
                                bIndexOk = false;
                            }
                        }
                    }
                    cnt++;
                    _SystemContext.Resources.ProgressInfo.Step(PrgOCR, -1, "Seite " + cnt.ToString(), true);
                }
            }

            PruefePflichtfelderUC();

            if (Directory.Exists(TEMP_PATH_HEFT))
            {
                try
                {
                    DirectoryInfo TmpDir = new DirectoryInfo(TEMP_PATH_HEFT);
                    foreach (FileInfo fi in TmpDir.GetFiles())
                    {
                        fi.Delete();
                    }

                    Directory.Delete(TEMP_PATH_HEFT);
                }
                catch
                {
                }
            }
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));
            _SystemContext.Resources.ProgressInfo.Stop(ProgrsID);
            // As with KVK08, true is also returned when no page produced a text file.
            return bIndexOk;
        }


        /// <summary>
        /// Reads the ERSTELLT column of the SYS_DMS_HEFT row whose ID is docUID. It returns null
        /// for an empty id, a missing row, a NULL column or a value that DateTime.TryParse cannot
        /// read in the current culture.
        /// </summary>
        internal static Nullable<DateTime> GetCreateDatumFromDoc(string docUID, OdbcConnection con)
        {
            Nullable<DateTime> createDate = null;

            if (string.IsNullOrEmpty(docUID))
                return null;

            string sSql;

            sSql = @"
select sdh.ERSTELLT from SYS_DMS_HEFT sdh
where sdh.ID = ? 
";
            OdbcCommand myCommand = new OdbcCommand(sSql, con);
            myCommand.Parameters.AddWithValue("", docUID);

            // Opens the caller's connection if needed and leaves it open afterwards; closing stays
            // the caller's job.
            if (con.State != ConnectionState.Open)
                con.Open();

            using (OdbcDataReader reader = myCommand.ExecuteReader())
            {
                if (reader.Read())
                {
                    DateTime tmp;
                    // The value goes through ToString and TryParse instead of a typed read, so its
                    // text form must be readable in the current culture.
                    if (!reader.IsDBNull(reader.GetOrdinal("ERSTELLT")) && DateTime.TryParse(reader["ERSTELLT"].ToString(), out tmp))
                        createDate = tmp;
                }
            }

            return createDate;
        }

        /// <summary>
        /// Holds the outcome of the last internal archiving run; null means none has been recorded.
        /// The setter is internal.
        /// </summary>
        public ArchivierenInternResult? LastArchivierenInternResult { get; internal set; }

        public bool? LastArchivierenExternResult { get; internal set; }

        /// <summary>
        /// Prepares the target ARO and SYS_ARO index field, then runs the internal archiving with
        /// KI disabled and returns its result. UNKNOWN_ERROR stays the result if an exception
        /// leaves the try block.
        /// </summary>
        public ArchivierenInternResult AutoArchiveIntern(string sFallBackARO)
        {
            bool flgFallBackAroSet = false;
            UDDocIndex docidx = new UDDocIndex(_MandantContext.Data.SystemContext);
            ArchivierenInternResult result = ArchivierenInternResult.UNKNOWN_ERROR;

            try
            {
                // Loads this document's stored index first, so the SA and SYS_ARO fields can be
                // checked below.
                int n = docidx.LoadFromDB(_MandantContext.Data.SystemContext, Guid);

                if (Modul == UniarchModul.ARCHIV)
                {
                    // In ARCHIV mode a fallback ARO must always be given, even when ZielARO is
                    // already set; otherwise ArgumentNullException is thrown.
                    if (string.IsNullOrWhiteSpace(sFallBackARO))
                    {
                        throw new ArgumentNullException("FallBackARO", "Parameter darf nicht \"null\" oder \"leer\" sein");
                    }

                    // A blank target is filled from the fallback only for this run; the flag makes
                    // the finally block clear it again afterwards.
                    if (string.IsNullOrWhiteSpace(ZielARO))
                    {
                        ZielARO = sFallBackARO;
                        flgFallBackAroSet = true;
                    }
                }
                else if (this.Modul == UniarchModul.CAPTURE)
                {
                    // In CAPTURE mode a blank target is built from mandant number, office and
                    // Fibu. When the SA index field parses as an int, for example "3" gives 3,
                    // that number is also passed on; otherwise the overload without it is used.
                    if (string.IsNullOrWhiteSpace(ZielARO))
                    {
                        int kName;
                        if (!int.TryParse(docidx.GetIndexField("SA"), out kName))
                            ZielARO = CMandantContextData.GetZielAroString(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _SystemContext.Data.Fibu);
                        else
                        {
                            ZielARO = CMandantContextData.GetZielAroString(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _SystemContext.Data.Fibu, kName);

                        }
                    }
                }

                // SYS_ARO is written only when it is missing or blank, so an existing non-blank
                // value is kept even if it differs from ZielARO.
                if (docidx.IndexFields.ContainsKey("SYS_ARO") && string.IsNullOrWhiteSpace(docidx.IndexFields["SYS_ARO"]) || !docidx.IndexFields.ContainsKey("SYS_ARO"))
                {
                    docidx.IndexFields["SYS_ARO"] = ZielARO;
                }

                // The index must be saved before archiving starts; a failed save throws and
                // archiving does not run.
                if (!docidx.SaveToDB(_MandantContext.Data.SystemContext))
                {
                    throw new Exception("Fehler beim speichern der Indexdaten");
                }

                // The signal light is forced to GREEN and an ARCHIVED status reset to NOT_ARCHIVED
                // only for the archiving call, with the earlier values saved so they can be put
                // back.
                var lastSignalLightState = SignalLightState;
                if (SignalLightState != ThumbSLightState.GREEN)
                {
                    SignalLightState = ThumbSLightState.GREEN;
                }

                var lastArchivStatus = ArchivStatus;
                if (ArchivStatus == ArchivingState.ARCHIVED)
                {
                    ArchivStatus = ArchivingState.NOT_ARCHIVED;
                }
                // The message box's archive result display is switched off around the call and
                // then set back to its earlier value.
                var lastenablearchresult = _MandantContext.Data.SystemContext.Resources.MessageBox.EnableArcResult;
                _MandantContext.Data.SystemContext.Resources.MessageBox.EnableArcResult = false;
                result = ArchivierenInternAlwaysDisableKI();
                _MandantContext.Data.SystemContext.Resources.MessageBox.EnableArcResult = lastenablearchresult;

                // These restores run only when the archiving call returns normally; the finally
                // block handles only the fallback ARO.
                if (SignalLightState != lastSignalLightState)
                {
                    SignalLightState = lastSignalLightState;
                }

                if (ArchivStatus != lastArchivStatus)
                    ArchivStatus = lastArchivStatus;
            }
            finally
            {
                // When the fallback ARO was used, ZielARO and SYS_ARO are emptied and saved again
                // whether archiving succeeded or threw. A failed save here throws and hides the
                // result.
                if (flgFallBackAroSet)
                {
                    ZielARO = string.Empty;
                    docidx.IndexFields["SYS_ARO"] = ZielARO;
                    if (!docidx.SaveToDB(_MandantContext.Data.SystemContext))
                    {
                        throw new Exception("Fehler beim speichern der Indexdaten");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Komplettiert den Index
        /// </summary>
        public void CompleteIndexWithDefaultValuesAndSaveToDB(CapIndexCollection capIndex = null)
        {
            // Opens its own connection for the duration of the call and hands over to the overload
            // that takes one.
            using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                myConnection.Open();
                CompleteIndexWithDefaultValuesAndSaveToDB(myConnection, capIndex);
            }
        }
        /// <summary>
        /// Completes the index with defaults for ARCHIV or CAPTURE documents and saves the cap
        /// index only when something was completed.
        /// </summary>
        public void CompleteIndexWithDefaultValuesAndSaveToDB(OdbcConnection con, CapIndexCollection capIndex = null)
        {
            // Other modules return at once with no change.
            if (Modul != UniarchModul.ARCHIV && Modul != UniarchModul.CAPTURE)
                return;
            // CAPTURE documents are completed only when the mandant has appended fields.
            if (Modul == UniarchModul.CAPTURE && !_MandantContext.Data.HasAppendedFields)
                return;

            Nullable<DateTime> firstPageCreateDate = null;

            // The creation date of the first page's file serves as the reference date; with no
            // pages it stays null.
            if (ItemCollection.Count > 0)
                firstPageCreateDate = ((CPage)ItemCollection[0]).DocFile.Data.ERSTELLT;

            // Without a supplied collection a new one is built for this Guid with a fixed set of
            // load flags and loaded from the database.
            if (capIndex == null)
            {
                capIndex = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), Guid, false, false, false, false, false, true, true, true, false, false, false, false, false, false);
                capIndex.Load();

            }

            // Save runs only when the completion reports a change, so an unchanged index is not
            // written.
            if (CompleteIndexWithDefaultValues(ZielARO, firstPageCreateDate, capIndex, _UserContext, Modul, con))
                capIndex.Save();

        }


        /// <summary>
        /// Works on a UDDocIndex: its IndexFields are copied into the cap collection's info data,
        /// completed on a fresh connection, and then read back into IndexFields through
        /// GetCapCollection.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, UDDocIndex idx, CUserContext userContext, UniarchModul modul)
        {
            bool result = false;

            CapIndexCollection capidx = idx.GetCapCollection();
            // The copy into the cap collection has to come first, or the completion would work
            // without the current field values.
            capidx.DocIndex.SetInfoData(CapIndexCollection.GetStrKVP_Arr(idx.IndexFields));
            
            using (OdbcConnection myConnection = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                myConnection.Open();
                 result = CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, idx.GetCapCollection(), userContext, modul, myConnection);
            }
            // Rebuilds IndexFields from the completed info data, which replaces the dictionary
            // instance.
            idx.IndexFields = CapIndexCollection.GetDictionary(idx.GetCapCollection().DocIndex.GetInfoData());
            return result;
        }

        /// <summary>
        /// Same as the next overload, but opens and closes its own connection.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, CapIndexCollection capIndex, CUserContext userContext, UniarchModul modul)
        {
            bool res = false;
            using (OdbcConnection con = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                res = CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate, capIndex, userContext, modul, con);
            }
            return res;
        }

        /// <summary>
        /// Chooses the field descriptions for the module, returns false for any module other than
        /// ARCHIV and CAPTURE, and passes the list as an array, together with the Fibu value as an
        /// int and the static custom mask config, to the overload that does the filling.
        /// </summary>
        public static bool CompleteIndexWithDefaultValues(string sZielARO, DateTime? firstPageCreateDate, CapIndexCollection capIndex, CUserContext userContext, UniarchModul modul, OdbcConnection con)
        {
            List<Feldbeschreibung> sourcefeldBeschreibungen = null;

            // ARCHIV takes the sorted field descriptions of the target ARO from the user context.
            if (modul == UniarchModul.ARCHIV)
                sourcefeldBeschreibungen = userContext.Data.GetFildsDescriptionListSorted(sZielARO);
            else  if(modul == UniarchModul.CAPTURE)
            {
                // For Lexware with a "MANDANTEN:" target, the appended fields are read from the
                // matching EINGANGSRECHNUNGEN ARO, for example "MANDANTEN:00000042:RECHNUNGEN"
                // becomes "MANDANTEN:00000042:EINGANGSRECHNUNGEN".
                if (userContext.Data.SystemContext.Data.Fibu == Dralalio.Context.FIBU.LEXWARE && sZielARO.StartsWith("MANDANTEN:"))
                {
                    sourcefeldBeschreibungen = CAROFieldHelpers.GetFildsDescriptionListSorted(sZielARO.Replace(":RECHNUNGEN", ":EINGANGSRECHNUNGEN"),
                        con, false, CAROFieldHelpers.FieldSelectType.APPENDED_FIELDS);
                }
                else
                    sourcefeldBeschreibungen = CAROFieldHelpers.GetFildsDescriptionListSorted(sZielARO, con, false, CAROFieldHelpers.FieldSelectType.APPENDED_FIELDS);


                // Every CAPTURE completion also gets a "Währung" field of art 1009 with "EUR" as
                // its default text.
                var tmp = new Feldbeschreibung() { art = 1009, szName = "Währung", szInfo = "EUR" };
                sourcefeldBeschreibungen.Add(tmp);
            }
            else
                return false;

            // sourcefeldBeschreibungen is non-null here, because both module branches assign it
            // and every other module has already returned false.
            return CompleteIndexWithDefaultValues(sZielARO, firstPageCreateDate,
                capIndex, (int)userContext.Data.SystemContext.Data.Fibu, sourcefeldBeschreibungen.ToArray(),
                con, userContext.Data.SystemContext.Data.GetStaticCustomMaskConfig());
        }

    }
}
