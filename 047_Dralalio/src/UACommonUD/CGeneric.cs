/*
 * Defines event-argument and data-holder classes for a capture workflow, and CAnalyse, which
 * applies mask rules to OCR full text to fill document index fields. CAnalyse takes the system,
 * user and mandant contexts and picks its rule processor from a system flag. GetAccessibleMasks
 * reads the masks the user may write to, and loads each one with its rules over a single ODBC
 * connection. ExtractZusatzfelderData decides which mask supplies the rule for each extra field,
 * loads that mask once, and writes OCR matches from every page into the index.
 * ExtractIndexFieldData runs all rules of one mask against one full-text file and saves the index
 * only if matches were found and the default values were completed.
 */
using System;
using System.Data;
using Dralalio.Common;
using UAManagement;
using System.Data.Odbc;
using System.Collections.Generic;
using System.IO;
using System.Text;
using common_cs;
using GdPicture14;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using System.Text.RegularExpressions;
using Dralalio.Context;
using Archiv = UAManagement.Archiv;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Event payload for extracted e-invoice positions: the Heft ID, a three-state flag (true,
    /// false or unknown as null) and the splits to add, all read-only once constructed.
    /// </summary>
    public class EInvoicePositionsExtractedArgs:EventArgs
    {
        public string HeftID { get; }
        public bool? AnnoExistValue { get; }
        public SplitInfo[] Splits2Add { get; }

        public EInvoicePositionsExtractedArgs(string sHeftID, bool? bAnnoExistValue, SplitInfo[] Splits2Add)
        {
            HeftID = sHeftID;
            AnnoExistValue = bAnnoExistValue;
            this.Splits2Add = Splits2Add;
        }
     
    }

    /// <summary>
    /// fragt die Optionen des externen Archivs ab
    /// </summary>
    public class ShowExternResult
    {
        public bool CancelForAllElements;
        public bool ShowExtern;

        /// <summary>
        /// The second argument is stored in CancelForAllElements, so one answer can be applied to
        /// every remaining element.
        /// </summary>
        public ShowExternResult(bool bShowExtern, bool bForAllElements)
        {
            ShowExtern = bShowExtern;
            CancelForAllElements = bForAllElements;
        }
    }
    /// <summary>
    /// Mutable holder for one document during analysis: its mask match result, pages, index, target
    /// ARO, name and position in its container. Pages starts as an empty list and is null only if a
    /// caller assigns null.
    /// </summary>
    public class DocumentInfo
    {
        private MaskMatchResult _Matches;
        private List<CPage> _pages = new List<CPage>();
        private UDDocIndex _DocIndex;
        private string _sZielAro;
        private string _sDocName;
        private int _DocPosition;

        public MaskMatchResult MatchResult
        {
            get { return _Matches; }
            set { _Matches = value; }
        }

        public List<CPage> Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }

        public UDDocIndex DocIndex
        {
            get { return _DocIndex; }
            set { _DocIndex = value; }
        }

        public string ZielAro
        {
            get { return _sZielAro; }
            set { _sZielAro = value; }
        }

        public string DocName
        {
            get { return _sDocName; }
            set { _sDocName = value; }
        }

        public int DocPosition
        {
            get { return _DocPosition; }
            set { _DocPosition = value; }
        }
    }

    /// <summary>
    /// Rule-based index extraction for captured documents. It keeps the contexts passed in and one
    /// rule processor created in the constructor, which all extraction methods share.
    /// </summary>
    public class CAnalyse
    {
        protected CSystemContext _SystemContext;
        protected Dralalio.Context.CUserContext _UserContext;
        protected Dralalio.Context.CMandantContext _MandantenContext;        
        protected RuleProcessingPage _RuleProcessing;

        public RuleProcessingPage RuleProcessing {
            get {
                return _RuleProcessing;
            }
        }

        public CAnalyse(CSystemContext systemContext, Dralalio.Context.CUserContext userContext, Dralalio.Context.CMandantContext mandContext)
        {
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantenContext = mandContext;

            // The system flag selects the DEF classifier variant, which also gets the system
            // context. Both variants read their rule data from the DEF_SYNC directory.
            if (systemContext.Data.UCAROClassifierDEF )
                _RuleProcessing = new RuleProcessingPageDEF(_SystemContext,
                    _SystemContext.Data.DirectoryContext.DEF_SYNC);
            else
                _RuleProcessing = new RuleProcessingPage(_SystemContext.Data.DirectoryContext.DEF_SYNC);
        }

        /// <summary>
        /// Verwendet für Regellernen, Importmanager, Bildanalyse im Stapelmanager
        /// </summary>
        /// <returns></returns>
        protected List<Mask> GetAccessibleMasks()
        {
            // With no mandant (MandantNr -1) sARO stays null, so the overload below applies no ARO
            // filter and returns masks from all AROs.
            string sARO = null;

            if (!(_MandantenContext.Data.MandantNr == -1))
            {
                //Da der wegfallende Server ARO Parameter unten auf % verwendet wird.
                sARO = Archiv.Ordner.BuildMandantAROInfo(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                                                             "", _SystemContext.Data.Fibu).sARName + ":%";
            }

            return GetAccessibleMasks(sARO);
        }

        /// <summary>
        /// Returns the capture masks whose ARO the user can write to in V_BENUTZERRECHTE and which
        /// are also in the user's accessible capture AROs. A non-empty sARO adds a LIKE filter, so
        /// a value ending in ":%" matches every ARO below that prefix.
        /// </summary>
        protected List<Mask> GetAccessibleMasks(string sARO)
        {
            List<Mask> masks = new List<Mask>();

            // FIBU is formatted into the SQL as its integer value. The user abbreviation and the
            // optional ARO pattern are passed as positional ODBC parameters in that order.
            string strSQL = string.Format("select SYS_MASKEN.MASK_NAME, SYS_MASKEN.ARO from SYS_MASKEN " +
                        "inner join V_BENUTZERRECHTE on(SYS_MASKEN.ARO=V_BENUTZERRECHTE.ARO) where " +
                        "V_BENUTZERRECHTE.KUERZEL=? and V_BENUTZERRECHTE.SCHREIBEN = 'J' and " +
                        "SYS_MASKEN.MANDANT=-1 and FIBU={0}", (int)_SystemContext.Data.Fibu);                        

            if(!string.IsNullOrEmpty(sARO))
                strSQL+= " AND SYS_MASKEN.ARO LIKE ?";            

             OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();

            OdbcCommand command = new OdbcCommand(strSQL, conn);
            // A null user abbreviation is sent as an empty string, which matches no rights rows
            // unless such a KUERZEL exists.
            command.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel ?? string.Empty);
            if (!string.IsNullOrEmpty(sARO))
                command.Parameters.AddWithValue("", sARO);

            //nur auf die Masken zugreifen, auf die der Benutzer genug Rechte hat
            List<string> maskCollection = new List<string>();
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (!_UserContext.Data.UserAccessibleCapAROs.ContainsKey(reader["ARO"].ToString()))
                        continue;
                    maskCollection.Add(reader["MASK_NAME"].ToString());
                }
            }

            //Eine Maske laden
            foreach (string sMaskName in maskCollection)
            {
                Mask maske;
                Mask.LoadMaskFromDB(conn, sMaskName, 0, 0, Mask_Art.Capture, _SystemContext.Data.Fibu,_UserContext.Data.StrKuerzel, false, out maske);
                maske.LoadRulesFromDB(conn);
                masks.Add(maske);
            }

            conn.Close();

            return masks;
        }

        public void ExtractZusatzfelderData(OdbcConnection conn, CapIndexCollection docIndex,
            CPage[] pages, DirectoryInfo ocrDir, int iMandNr, int iKanzlei, int iBetriebsNr)
        {
            // Mandant-wide variant: both the creditor and the invoice variant are -1, so only the
            // mandant-global mask and GLBREGEL can supply rules.
            ExtractZusatzfelderData(conn, docIndex, pages, ocrDir, iMandNr, iKanzlei, iBetriebsNr, -1L, -1);
        }

        /// <summary>
        /// Zusatzfelder Füllen.
        /// </summary>
        public void ExtractZusatzfelderData(OdbcConnection conn, CapIndexCollection docIndex,
            CPage[] pages, DirectoryInfo ocrDir, int iMandNr, int iKanzlei, int iBetriebsNr, long iKreditor)
        {
            // A creditor of 0 or more adds that creditor's invoice mask, which has the highest
            // priority.
            ExtractZusatzfelderData(conn, docIndex, pages, ocrDir, iMandNr, iKanzlei, iBetriebsNr, iKreditor, -1);
        }

        public void ExtractZusatzfelderData(OdbcConnection conn, int iRechnungsvariante, CapIndexCollection docIndex,
            CPage[] pages, DirectoryInfo ocrDir, int iMandNr, int iKanzlei, int iBetriebsNr)
        {
            // An invoice variant of 0 or more switches to outgoing-invoice fields (under
            // Rechnungswesen) and adds that variant's mask.
            ExtractZusatzfelderData(conn, docIndex, pages, ocrDir, iMandNr, iKanzlei, iBetriebsNr, -1L, iRechnungsvariante);
        }

        /// <summary>
        /// Zusatzfelder Füllen. (Rechnungserfassung)
        /// </summary>
        private void ExtractZusatzfelderData(OdbcConnection conn, CapIndexCollection docIndex,
            CPage[] pages, DirectoryInfo ocrDir, int iMandNr, int iKanzlei, int iBetriebsNr, long iKreditor = -1, int iRechnungsvariante = -1)
        {
            // Fills extra fields on docIndex from OCR text of the pages. It finds which mask's
            // rules apply to each field and loads each needed mask at most once. An empty page
            // array returns before the connection is touched. An already open connection is
            // reused, and it is never closed here.
            if (pages.Length == 0)
                return;

            if (conn.State != ConnectionState.Open)
                conn.Open();

            //nachschauen, ob diesem Mandanten Zusatzfelder zugeordnet wurden
            //Das Feld ARO wird danach gefiltert, ob es ein Mandanten-Rechnungs-Ordner ist oder ein Mandanten-Beleg-Ordner
            string strSQL = "MANDANTEN:BASISREGAL:";
            if (_SystemContext.Data.Fibu == FIBU.Rechnungswesen)
            {
                if (iRechnungsvariante == -1)
                    strSQL += "EINGANGSRECHNUNGEN";
                else
                    strSQL += "AUSGANGSRECHNUNGEN";
            }
            else
            {
                strSQL += "RECHNUNGEN";
            }

            // The query opens a parenthesis that each branch below closes. Since AND binds tighter
            // than OR, GLBREGEL rows match regardless of mandant, Kanzlei and FIBU. The other
            // masks must match all three and one of the names added below.
            strSQL = string.Format(
 @"
select SYS_MASKEN.MASK_NAME, SYS_MASKEN.KREDITOR, SYS_MASKEN.MANDANT, SYS_MASKEN.KANZLEI,  SYS_REGELN.FELD_NAME  from SYS_MASKEN inner join SYS_REGELN on (SYS_MASKEN.MASK_ID=SYS_REGELN.MASK_ID) inner join (select DISTINCT NAME, APPENDED_FLAG, ARO from FELDER) as DIST_FELDER on (SYS_REGELN.FELD_NAME=DIST_FELDER.NAME) 
where DIST_FELDER.ARO='{0}' and (SYS_MASKEN.MASK_NAME='GLBREGEL' OR SYS_MASKEN.MANDANT=? and SYS_MASKEN.KANZLEI=? and FIBU=? and ", strSQL);

            OdbcCommand command = new OdbcCommand();
            // Parameters are positional. Mandant, Kanzlei and FIBU come first, then one or two
            // mask names, matching the order of the ? marks in the final SQL.
            command.Parameters.AddWithValue("", iMandNr);
            command.Parameters.AddWithValue("", iKanzlei);
            command.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);

            if (iKreditor >= 0)
            {
                strSQL += string.Format(@"(SYS_MASKEN.MASK_NAME=? or SYS_MASKEN.MASK_NAME=?))");
                
                command.Parameters.AddWithValue("", Mask.GetMandGlbMaskName(iMandNr));
                command.Parameters.AddWithValue("", Mask.GetKreditorMaskNameRechnungen(iMandNr, iKreditor));
            }
            else if(iRechnungsvariante >=0)
            {
                strSQL += string.Format(@"(SYS_MASKEN.MASK_NAME=? or SYS_MASKEN.MASK_NAME=?))");

                command.Parameters.AddWithValue("", Mask.GetMandGlbMaskName(iMandNr));
                command.Parameters.AddWithValue("", Mask.GetMaskOutgoingInvoiceNameRechnungen(iMandNr, iRechnungsvariante));
            }
            else
            {               
                strSQL += @"SYS_MASKEN.MASK_NAME=?)";

                command.Parameters.AddWithValue("", Mask.GetMandGlbMaskName(iMandNr));
            }

            command.CommandText = strSQL;
            command.Connection = conn;

            Dictionary<string, int> fieldsDict = new Dictionary<string,int>();
            using (command)
            using (OdbcDataReader reader = command.ExecuteReader())
            while (reader.Read())
            {
                string sMaskName = reader["MASK_NAME"].ToString();
                MASK_TYPE maskType;                
                // Each row is classified by its mask name. Rows whose name matches none of the
                // four expected names are ignored.
                if (sMaskName == Mask.GetKreditorMaskNameRechnungen(iMandNr, iKreditor))
                    maskType = MASK_TYPE.KREDITOR;
                else if (sMaskName == Mask.GetMaskOutgoingInvoiceNameRechnungen(iMandNr, iRechnungsvariante))
                    maskType = MASK_TYPE.DEBITOR;
                else if (sMaskName == Mask.GetMandGlbMaskName(iMandNr))
                    maskType = MASK_TYPE.MAND_GLOBAL;
                else if (sMaskName == "GLBREGEL")
                    maskType = MASK_TYPE.GLOBAL;
                else
                    continue;

                string sFeldName = reader["FELD_NAME"].ToString();

                int iExistingMaskType = -1;
                //Wenn ein Feld in mehreren Masken vorkommt in dennen es Regelngeben kann gilt bezüglich der Priorität:
                //KreditorRechnungserfassungsmaske >  (Rechnungskreis) Rechnungserfassungsmaske > mandantengloablregeln > glblregeln
                //die erste Regel wird genommen und die restlichen verworfen.
                if (fieldsDict.TryGetValue(sFeldName, out iExistingMaskType))
                {
                    // The dictionary keeps the smallest MASK_TYPE value seen per field. For
                    // example, a field first read with value 3 and then with 2 ends at 2, and a
                    // later 3 leaves it at 2.
                    if (iExistingMaskType > (int)maskType)
                        fieldsDict[sFeldName] = (int)maskType;
                }
                else
                {
                    fieldsDict.Add(sFeldName, (int)maskType);
                }
            }

            // Returning here skips OCR creation for all pages when no mask has rules for any field
            // of this ARO.
            if (fieldsDict.Count == 0)
                return;

            // Cache of loaded masks indexed by the MASK_TYPE value stored in fieldsDict, filled
            // lazily inside the page loop and shared by all pages.
            Mask[] masken = new Mask[4]; //KREDITOR, DEBITOR, MAND_GLOBAL, GLOBAL

            foreach (CPage ipPage in pages)
            {
                // Anlegen der Textdatei über Was-Filter 
                string sFullText = string.Empty;

                // A page without full text gets OCR attempted once. Any failure is swallowed, and
                // the page is skipped by the next check.
                if (ipPage.FullTextFile == null)
                {
                    try
                    {
                        ipPage.CreateOCRText(_UserContext.Data.StrKuerzel, conn, 0, false);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (ipPage.FullTextFile == null)
                    continue;

                // The text file is named after the full-text SYS_ID inside ocrDir. An existing
                // file is reused instead of being fetched again, so ocrDir acts as a cache across
                // calls.
                string sFullTxtFile = Path.Combine( ocrDir.FullName, ipPage.FullTextFile.Data.SYS_ID + ".txt");

                if (ipPage.FullTextFile != null&&!File.Exists(sFullTxtFile))
                {
                    UA_BYTEFILE uaFile = ipPage.FullTextFile.GetFile();
                    File.WriteAllBytes(sFullTxtFile, uaFile.FileBytes);
                }

                if (!File.Exists(sFullTxtFile))
                    continue;

                OCRPageRuleInfo xmlPageRuleInfo = new OCRPageRuleInfo(sFullTxtFile);

                foreach (KeyValuePair<string, int> kvPair in fieldsDict)
                {
                    string fieldName = kvPair.Key;
                    int maskTypeInt = kvPair.Value;
                    
                    //Nur Userdefined Felder können per Zuordnung gesetzt werden
                    if (Archiv.Feld.IsFibuFeld(fieldName))
                        continue;
                    
                    if(masken[maskTypeInt] == null)
                    {
                        Mask maskLoad = null;
                        switch ((MASK_TYPE)maskTypeInt)
                        {
                            case MASK_TYPE.KREDITOR:
                                Mask.LoadKreditorMaskRechnungen(conn, _UserContext.Data.StrKuerzel, iMandNr,
                                    iKanzlei, iKreditor, iBetriebsNr, _SystemContext.Data.Fibu, false, out maskLoad);
                                break;
                            case MASK_TYPE.DEBITOR:
                                Mask.LoadMaskOutgoingInvoiceRechnungen(conn, iMandNr, iKanzlei, iBetriebsNr,
                                    _SystemContext.Data.Fibu,_UserContext.Data.StrKuerzel, iRechnungsvariante, false, out maskLoad);
                                break;
                            case MASK_TYPE.MAND_GLOBAL:
                                Mask.LoadMandGlbMask(conn, _UserContext.Data.StrKuerzel, iMandNr, iKanzlei,
                                    iBetriebsNr, _SystemContext.Data.Fibu, false, out maskLoad);
                                break;
                            case MASK_TYPE.GLOBAL:                                
                                Mask.LoadGlbMask(conn, _UserContext.Data.StrKuerzel, _SystemContext.Data.Fibu, false, out maskLoad);
                                break;
                        }
                        
                        // All four loaders return the mask through maskLoad, and its rules are
                        // loaded before it is cached.
                        maskLoad.LoadRulesFromDB(conn);
                        masken[maskTypeInt] = maskLoad;
                    }

                    List<RuleData> rule = masken[maskTypeInt].GetRules(fieldName);
                    if(rule != null)
                    {
                        // The field type is taken from the first rule of the field. The rule
                        // processor is cast to RuleProcessingOCR, so the instance created in the
                        // constructor must be of that type.
                        int iFeldArt = rule[0].FeldArt;
                        List<RuleMatchResult> matches = ((RuleProcessingOCR)this._RuleProcessing).MatchRuleTypeToPage(iFeldArt, masken[maskTypeInt], true, xmlPageRuleInfo);

                        // erstes Ergebnis nehmen
                        if (matches.Count > 0)
                            docIndex.DocIndex.SetIndexField(fieldName, matches[0].Text );
                    }
                }                              
            }
        }

        /// <summary>
        /// Register Fields by Masks
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="docIndex"></param>
        /// <param name="fulltextFile"></param>
        /// <param name="bOnlyCustomFields"></param>
        /// <returns></returns>
        public void ExtractIndexFieldData(Mask mask, UDDocIndex docIndex, FileInfo fulltextFile, bool bOnlyCustomFields
            ,CUserContext userContext, DateTime? firstFileCreation=null)
        {

            OCRPageRuleInfo xmlPageRuleInfo = new OCRPageRuleInfo(fulltextFile.FullName);

            MaskMatchResult result = new MaskMatchResult();

            // mask.Rules holds one rule list per field. Empty lists are skipped, and the type of
            // the first rule stands for the whole field.
            foreach (List<RuleData> rulesPerField in mask.Rules)
            {
                if (rulesPerField.Count > 0)
                {
                    int iFeldArt = rulesPerField[0].FeldArt;

                    //Sepparation Rule can be excluded
                    if (RuleData.IsSeparationRule(iFeldArt))
                        continue;

                    if (bOnlyCustomFields)
                    {

                        //Nur User definierte Felder können zugeordnet werden
                        if (iFeldArt < RuleData.CUSTOM_FIELD_TYPE_START_INDEX)
                            continue;
                    }

                    // This cast has the same requirement on the constructed rule processor as in
                    // ExtractZusatzfelderData.
                    List<RuleMatchResult> matchesRule = ((RuleProcessingOCR)this._RuleProcessing).MatchRuleTypeToPage(iFeldArt, mask, true, xmlPageRuleInfo);

                    if (matchesRule.Count > 0)
                        result.AddRuleMatches(iFeldArt, matchesRule);
                }
            }

            // Every match list stored in result is non-empty, because only lists with Count > 0
            // were added, so FindFirstRuleMatch has a value to return for each key.
            foreach (KeyValuePair<int, List<RuleMatchResult>> kvPair in result.RulesMatches)
            {
                int iFeldArt = kvPair.Key;
                if (RuleData.IsSeparationRule(iFeldArt))
                    continue;

                // nur das erste Ergebnis pro Feld in Datensatz eintragen.
                RuleData rule = mask.GetRule(iFeldArt,0);
                RuleMatchResult matchResult = result.FindFirstRuleMatch(iFeldArt);
                string sFeldName=rule.FeldName;
                // Field type 22 is written to the index field SYS_BC instead of the rule's own
                // field name.
                if (iFeldArt == 22)
                    sFeldName = "SYS_BC";

                docIndex.SetIndexField(sFeldName, matchResult.Text);
            }

            //Wenn nichts gematcht wurde auch nicht die Text-Felder setzen, damit mehrfachanalyse durchlaufen wird
            if (result.RulesMatches.Count == 0) 
                return;

            // The index is saved only when completing default values for the mask's ARO succeeds,
            // with firstFileCreation passed through for date defaults.
            if(CCapUDDocument.CompleteIndexWithDefaultValues(mask.Aro, firstFileCreation, docIndex, userContext, UniarchModul.EXPDB))
            {
                docIndex.SaveToDB(_SystemContext);
            }
        }
    }

    /// <summary>
    /// Identifies the active stack, folder, document and page position, used when the current
    /// selection changes.
    /// </summary>
    public class ActiveObjectChangedArgs : System.EventArgs
    {
        private System.String _StackUID;
        private System.String _FolderUID;
        private System.String _DocUID;
        private System.Int32 _PagePos;

        public ActiveObjectChangedArgs(System.String stackUID, System.String folderUID, System.String docUID, System.Int32 pagePos)
        {
            _StackUID = stackUID;
            _FolderUID = folderUID;
            _DocUID = docUID;
            _PagePos = pagePos;
        }

        #region Properties
        public System.String StackUID
        {
            get { return this._StackUID; }
            set { this._StackUID = value; }
        }


        public System.String FolderUID
        {
            get { return this._FolderUID; }
            set { this._FolderUID = value; }
        }

        public System.String DocUID
        {
            get { return this._DocUID; }
            set { this._DocUID = value; }
        }


        public System.Int32 PagePos
        {
            get { return this._PagePos; }
            set { this._PagePos = value; }
        } 
        #endregion

        /// <summary>
        /// Compares all four values. The string fields are compared by content, not by reference. A
        /// null argument throws NullReferenceException, since its fields are read without a check.
        /// </summary>
        public bool Equals(ActiveObjectChangedArgs other)
        {
            if (other._StackUID == this._StackUID &&
               other._FolderUID == this._FolderUID &&
               other._DocUID == _DocUID &&
               other._PagePos == _PagePos)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Produces one labelled line per value, preceded by the type name, for logging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("ActiveObjectChangedArgs");
            sb.AppendLine(string.Format("StackUID: {0}", _StackUID));
            sb.AppendLine(string.Format("FolderUID: {0}", _FolderUID));
            sb.AppendLine(string.Format("DocUID: {0}", _DocUID));
            sb.AppendLine(string.Format("PagePos: {0}", _PagePos.ToString()));

            return sb.ToString();
        }
    }
}
