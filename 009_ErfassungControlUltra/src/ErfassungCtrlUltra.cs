/*
 * Index-card control that displays and captures the index fields of one filed document in one
 * folder (ARO), creating its input controls at run time from the folder's field descriptions.
 * Entry points are showIndex, the folder combo and the folder dialog, and all of them lead into
 * setAro. For a new ARO, setAro reloads the write right, client data and field descriptions. It
 * then fills the values from the search table, loads the history and info or list data, and calls
 * buildErfassung, which has buildField create one control and label per field. The shared state is
 * m_lFieldDescriptions, the dependency map and the two panels: value-change and leave events
 * recompute dependent DB and date fields, and getCapchedIndex copies the edited control texts back
 * into the descriptions. ReadOnly switches between viewing and capture mode and rebuilds the mask
 * from the values already loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using common_cs;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;
using System.Runtime.InteropServices;
using UAManagement.Archiv.TPLManagement;
using UAManagement.CustomMaskConfig;
using System.Linq;
using System.Linq.Expressions;
using UAManagement.Logging;
using Infragistics.Win;
using UAManagement;
using static Dralalio.UACommonUD.DlgKostenStellen;
using Dralalio.Felder.Implementation.Controls;
using Dralalio.UADataSets;
using Infragistics.Win.UltraWinTabControl;
using System.Text.RegularExpressions;
using Dralalio.UACommonUD;
using Dralalio.ACCESS;
using UAManagement.SysProject;

namespace ErfassungControlUltra
{
    /// <summary>
    /// This is the main class of this project. It contains a 
    /// UserControl for the Ultimate Indexcard.
    /// </summary>
    public partial class ErfassungCtrlUltra : UVComponent
    {
        /// <summary>
        /// Native helper from commonVALLERA.dll whose returned string printIndex uses as the folder
        /// of the generated HTML file.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        private static extern string getTMP();
   
        /// <summary>
        /// Id (UID_THIS) of the entry whose index is shown, or empty when none is shown. It drives
        /// the search-table query in fillFields, the history and info lookups, and the name of the
        /// printed file.
        /// </summary>
        private string m_strAktHeftID = "";        
        /// <summary>
        /// Internal ARO name of the current folder. setAro compares a new ARO against it to decide
        /// whether the write right, client info and field descriptions must be reloaded or can be
        /// kept.
        /// </summary>
        private string m_strAktAro = "";        
        /// <summary>
        /// Display path that setAROfromHeftID builds from the archive, shelf and folder
        /// descriptions joined with colons. showIndex puts it into the folder combo as text.
        /// </summary>
        private string m_strAktAroBesch = "";        

        /// <summary>
        /// Client number found for the current ARO by setMandantInfo. In capture mode with
        /// m_bAutoMand set, buildField writes it into MANDANT fields, and the account builders
        /// parse it when the ARO name yields no number.
        /// </summary>
        private string m_strARO_MandNr = "";        
        /// <summary>
        /// Client description found together with m_strARO_MandNr; buildField writes it into
        /// MANDANTNAME fields under the same condition.
        /// </summary>
        private string m_strARO_MandBeschreibung = "";
        /// <summary>
        /// Starts as true, so a new control is a viewer until ReadOnly is set to false. It selects
        /// the fill path in setAro and, together with m_bAroWritable, decides whether the built
        /// controls are editable.
        /// </summary>
        private bool m_ReadOnly = true;
        /// <summary>
        /// True when setMandantInfo found a client number for the ARO; it enables the MANDANT and
        /// MANDANTNAME pre-fill in buildField.
        /// </summary>
        private bool m_bAutoMand;
        /// <summary>
        /// Write right of the current user on the current ARO: true when SCHREIBEN in
        /// V_BENUTZERRECHTE is J. It is assigned only when that query returns a row, so without a
        /// row the previous value stays.
        /// </summary>
        private bool m_bAroWritable;
        /// <summary>
        /// Field descriptions of the current ARO in display order; their Value members hold first
        /// the loaded values and later the values read back from the controls. The list is null
        /// until the first ARO is set, which ReadOnly and getCapchedIndex check before use.
        /// </summary>
        private List<Feldbeschreibung> m_lFieldDescriptions;
        /// <summary>
        /// Map from ARO to folder display name taken from the user context. It fills the folder
        /// combo and is handed to the folder selection dialog.
        /// </summary>
        private Dictionary<string, string> m_dictFoderFullNames;
        /// <summary>
        /// Client number given to the constructor. In capture mode fillFields writes it into a
        /// MANDANT field whose stored value parses to zero; with the parameterless constructor it
        /// stays -1.
        /// </summary>
        private int _nMandNr = -1;

        /// <summary>
        /// Set to true by getCapchedIndex as soon as one control text differs from the stored
        /// value. Nothing in this class sets it back to false, so it stays true for the life of the
        /// control.
        /// </summary>
        private bool m_bIndexChanged;
        /// <summary>
        /// Copy of the editable state of the last built mask, exposed through ArchiveAddable.
        /// </summary>
        private bool m_bArchiveAddable;
        /// <summary>
        /// Mask control that last received focus. onMaskControl_Enter sets it, setAro clears it
        /// because the mask is rebuilt, and setValueActMaskElement writes selected text into it.
        /// </summary>
        private System.Windows.Forms.Control m_ActMaskCtrl;
        private bool m_FieldRightEnabled;
        /// <summary>
        /// Optional time handed to the complex-field fill so that an empty date field can be
        /// derived from it.
        /// </summary>
        private Nullable<DateTime> _dtFirstFileCreation;

        /// <summary>
        /// Cache of field descriptions per ARO, filled on the first request by
        /// GetFildsDescriptionListSorted and not cleared anywhere in this class.
        /// </summary>
        private Dictionary<string, List<Feldbeschreibung>> _AroFields = new Dictionary<string, List<Feldbeschreibung>>();
        /// <summary>
        /// Height of the description label under account and cost-center controls. buildErfassung
        /// sets it to 15 before any builder reads it; a builder running before the first layout
        /// would see 0.
        /// </summary>
        private int _iBeziechnugLabelHight;
        /// <summary>
        /// Extra vertical offset of the current row, added to the running offset when a new row
        /// starts. The layout code only ever resets it to 0.
        /// </summary>
        private int _iElementYaExtraCurrentRow;

        #region Lifecycle          
        /// <summary>
        /// Creates the control for the Erfassung license model and keeps the given client number as
        /// the fallback for MANDANT fields whose stored value parses to zero. The select button
        /// starts disabled because m_ReadOnly is initially true.
        /// </summary>
        public ErfassungCtrlUltra(int nMandNr)
            : base(new List<common_cs.LicenseModel>
            {
                LicenseModel.Erfassung
            })
            {

        InitializeComponent();
            ucmbeFolders.NullText = AROFilter.ARO_NULL_STRING;
            ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
            ubtnSelectAro.Enabled = !m_ReadOnly;
            _nMandNr = nMandNr;
            ucmbeFolders.ShowOverflowIndicator = true;
            // The folder combo shows an information icon, scaled to 13 by 13 pixels, as its
            // overflow indicator when its text does not fit.
            ucmbeFolders.OverflowIndicatorImage = new System.Drawing.Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);
        }


        /// <summary>
        /// Parameterless variant that also turns on double buffering. It leaves _nMandNr at -1, so
        /// fillFields would write -1 into a MANDANT field whose stored value parses to zero.
        /// </summary>
        public ErfassungCtrlUltra() : base(new List<LicenseModel>
        {
            LicenseModel.Erfassung
        })
        {
            DoubleBuffered = true;
            InitializeComponent();
            ucmbeFolders.NullText = AROFilter.ARO_NULL_STRING;
            ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
            ubtnSelectAro.Enabled = !m_ReadOnly;
        }
        #endregion

        #region helper methods

        /// <summary>
        /// Sentinel date for "no date". buildTextBox does not reformat a stored DATUM value equal
        /// to it and shows the raw text instead of dd.MM.yyyy.
        /// </summary>
        private DateTime _dtStandard = new DateTime(1900, 1, 1);
        /// <summary>
        /// Loads the stored index values of the current entry into m_lFieldDescriptions. It reads
        /// the one search-table row whose UID_THIS equals m_strAktHeftID and copies the column
        /// named by each field's InternName into Value. Along the way it converts empty dates,
        /// blanks locked fields and takes account and cost-center descriptions from the *_BEZ_
        /// columns. setAro sets the field list before calling this; with an empty list nothing
        /// happens.
        /// </summary>
        private void fillFields()
        {
            if (m_lFieldDescriptions.Count > 0)
            {
                // The query columns come from base-class descriptions, so the four description
                // columns can be appended without changing the field list itself.
                List<FelderbeschrBase> feldearbeschreibungBaseList = new List<FelderbeschrBase>();
                feldearbeschreibungBaseList.AddRange(m_lFieldDescriptions.ToArray());//cast to base
                // Ensures that the description columns for counter account, account and both cost
                // centers are selected, so the switch below can read them. Each one is added only
                // when no field already uses that internal name, which keeps the column list free
                // of duplicates.
                if (feldearbeschreibungBaseList.FirstOrDefault(c => c.InternName == "GKONTO_BEZ_") == null)
                {
                    feldearbeschreibungBaseList.Add(new FelderbeschrBase("GKONTO_BEZ_", "GKONTO_BEZ_", 4));
                }

                if (feldearbeschreibungBaseList.FirstOrDefault(c => c.InternName == "KONTO_BEZ_") == null)
                {
                    feldearbeschreibungBaseList.Add(new FelderbeschrBase("KONTO_BEZ_", "KONTO_BEZ_", 4));
                }

                if (feldearbeschreibungBaseList.FirstOrDefault(c => c.InternName == "KOST_1_BEZ_") == null)
                {
                    feldearbeschreibungBaseList.Add(new FelderbeschrBase("KOST_1_BEZ_", "KOST_1_BEZ_", 4));
                }

                if (feldearbeschreibungBaseList.FirstOrDefault(c => c.InternName == "KOST_2_BEZ_") == null)
                {
                    feldearbeschreibungBaseList.Add(new FelderbeschrBase("KOST_2_BEZ_", "KOST_2_BEZ_", 4));
                }

                try
                {
                    bool wfArchivRechercheAccessEnabled = false;
                    // When the user's workflow monitor view includes archived entries seen as a
                    // workflow member, HasWorkflowArchivRechercheAccess decides over a separate
                    // connection whether the workflow search class is used.
                    STT_GLB_SETTINGS globalSettings = STT_GLB_SETTINGS.FromUserContext(Context.UserContext);
                    if (Context.UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.SeeAroAccessedByWorkflowMember))
                    {
                        using (var connUD = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                        {
                            connUD.Open();
                            wfArchivRechercheAccessEnabled = new WorkflowManager(Context.UserContext.Data.SystemContext).HasWorkflowArchivRechercheAccess(Context.UserContext.Data.StrKuerzel,m_strAktHeftID,connUD);
                        }
                    }
                    // Single quotes are doubled because the id is placed inside a quoted literal
                    // of the filter: an id containing O'X becomes O''X. A null id becomes an empty
                    // filter value.
                    string sHeftIdFilter = (m_strAktHeftID ?? "").Replace("'", "''");
                    SuchTabTypedExt suchTab = null;
                    // Both search classes get the same columns, the same UID_THIS filter and 1 as
                    // row limit; the workflow variant takes the user context, the other takes the
                    // global settings.
                    if (wfArchivRechercheAccessEnabled)
                    {
                        suchTab = new SuchSysTabWfRecherche(feldearbeschreibungBaseList.ToArray(),
                            null,
                            string.Format("UID_THIS = '{0}'", sHeftIdFilter),
                            1, true, Context.UserContext, false);
                    }
                    else
                    {
                        suchTab = new SuchTabTypedExt(feldearbeschreibungBaseList.ToArray(),
                            null,
                            string.Format("UID_THIS = '{0}'", sHeftIdFilter),
                            1, true, globalSettings, false);
                    }

                    #region MainRegion
                    // When no row matches, every field keeps the Value it had before.
                    if (suchTab.Rows.Count > 0)
                    {
                        foreach (Feldbeschreibung f in m_lFieldDescriptions)
                        {
                            //Value set
                            object o = suchTab.Rows[0][f.InternName];
                            //lock list
                            if (f.IsLocked)
                            {
                                // Locked fields always show empty, whatever is stored.
                                f.Value = "";
                            }
                            else
                            {
                                switch (f.art)
                                {
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.DATUM_UHRZEIT:
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.UHRZEIT:
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.DATUM:
                                        // Date and time columns that are empty or on or before
                                        // 1900-01-01 count as not set and become empty. A text
                                        // that Convert.ToDateTime cannot parse throws, and the
                                        // outer catch then stops filling all remaining fields.
                                        if (string.IsNullOrEmpty(o.ToString()) || Convert.ToDateTime(o.ToString()) <= new DateTime(1900, 1, 1))
                                        {
                                            f.Value = "";
                                        }
                                        else
                                        {
                                            f.Value = o.ToString();
                                        }
                                        break;

                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.GKONTO:
                                        // Counter-account fields take their display description
                                        // from GKONTO_BEZ_, which the column list above guarantees
                                        // is selected.
                                        f.szBeschreibung = suchTab.Rows[0]["GKONTO_BEZ_"].ToString();
                                        f.Value = o.ToString();
                                        break;
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.MANDANT:
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.PERSONENKONTO:
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.SACHKONTO:
                                        // Client, personal-account and general-ledger fields all
                                        // take their description from the shared KONTO_BEZ_
                                        // column.
                                        f.szBeschreibung = suchTab.Rows[0]["KONTO_BEZ_"].ToString();
                                        f.Value = o.ToString();
                                        break;
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.KOSTSTELE1:
                                        // Cost-center fields read their descriptions from
                                        // KOST_1_BEZ_ and KOST_2_BEZ_; all other field kinds copy
                                        // the column text unchanged.
                                        f.szBeschreibung = suchTab.Rows[0]["KOST_1_BEZ_"].ToString();
                                        f.Value = o.ToString();
                                        break;
                                    case (int)UAManagement.Archiv.Feldbeschreibung.eArt.KOSTSTELE2:
                                        f.szBeschreibung = suchTab.Rows[0]["KOST_2_BEZ_"].ToString();
                                        f.Value = o.ToString();
                                        break;
                                    default:
                                        f.Value = o.ToString();
                                        break;
                                }

                                //others
                                if (!m_ReadOnly)//felle nur in schreibmodus
                                {
                                    // The defaults below apply only in capture mode, so a viewer
                                    // shows exactly what is stored. The field names are compared
                                    // upper-cased, so mandant and MANDANT are treated the same.
                                    if (string.Equals(f.szName.ToUpper(), "MANDANT"))
                                    {
                                        // Client number rule: a value that parses to 0 is replaced
                                        // by _nMandNr from the constructor. A value that cannot be
                                        // parsed becomes "0" and is kept, because the flag set in
                                        // the catch prevents the replacement. Example: stored "0"
                                        // with _nMandNr 12 gives "12", while an empty stored value
                                        // gives "0".
                                        bool bConvSucceded = false;
                                        int nMand = 0;
                                        try
                                        {
                                            nMand = Convert.ToInt32(f.Value);
                                        }
                                        catch (Exception)
                                        {
                                            bConvSucceded = true;
                                            f.Value = nMand.ToString();
                                        }

                                        if (!bConvSucceded && nMand == 0)
                                        {
                                            f.Value = _nMandNr.ToString();
                                        }
                                    }

                                    // An empty client name is replaced by the description of the
                                    // last used client from the system context.
                                    if (string.Equals(f.szName.ToUpper(), "MANDANTNAME"))
                                    {
                                        if (o.ToString().Length == 0)
                                        {
                                            f.Value = Context.SystemContext.Data.LastMandantData.Beschreibung;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                catch (System.Exception)
                {
                    // Any failure, including database and date-conversion errors, only shows this
                    // message box; values already assigned before the failure stay on the fields.
                    MessageBox.Show("Felder konnten nicht gefüllt werden.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }


        /// <summary>
        /// Loads list entries, derived DB and date values and description lists for the current
        /// fields over one new connection. The name-to-value map keeps the first value of each
        /// field name, so duplicate names cannot make Add throw here. A returned error is shown and
        /// also written to the database log under the current user.
        /// </summary>
        private void FillComplexFields()
        {
            using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                Dictionary<string, string> dicFields = new Dictionary<string, string>();
                foreach (Feldbeschreibung oFeld in m_lFieldDescriptions)
                {
                    if (!dicFields.ContainsKey(oFeld.szName))
                    {
                        dicFields.Add(oFeld.szName, oFeld.Value);
                    }
                }
                conn.Open();
                CManageError oErr = FillComplexFieldDescriptionsBase(m_lFieldDescriptions, dicFields, conn, _dtFirstFileCreation);
                if (oErr != null)
                {
                    MessageBox.Show(oErr.ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    CLogger.WriteDBLogEntry(LogEntryType.ERROR, UniarchModulInternal.ERFASSUNG, Context.UserContext.Data.StrKuerzel, Context.UserContext.Data.StrUserName, PROT_ART.EXCEPT, oErr.ErrorMsg);
                }
            }
        }

        /// <summary>
        /// Fills the parts of each field description that come from other tables: combo entries for
        /// list fields, computed values for empty DB and date fields, and description-list entries.
        /// The method is static so it can work with any field list and connection; the caller owns
        /// the connection and must have opened it. It does not throw: the first exception stops the
        /// loop and is returned as a CManageError with the exception message appended, and null
        /// means success.
        /// </summary>
        public static CManageError FillComplexFieldDescriptionsBase(List<Feldbeschreibung> m_lFieldDescriptions,Dictionary<string,string> dicDocIndex, System.Data.Odbc.OdbcConnection conn, DateTime? dtFirstPapageCreate)
        {
            CManageError oErr = null;
            System.Data.Odbc.OdbcCommand oc = null;
            try
            {
                foreach (Feldbeschreibung feld in m_lFieldDescriptions)
                {
                    switch (feld.art)
                    {
                        case (int)Feldbeschreibung.eArt.LISTFIELD_NO_FAVORITE:
                        case (int)Feldbeschreibung.eArt.LISTFIELD_FAVORITE:
                            //get combo entries
                            feld.ItemsStrinListe.Clear();
                            // Old entries are cleared first so a repeated fill does not duplicate
                            // them; the entry table name is derived from the field name.
                            string szTableName = "cmb_" + feld.szName.ToLower();
                            //Regex replace of characters being non-alphanumeric and uppercase them.                         
                            szTableName = Regex.Replace(szTableName.ToUpper(), "[^A-Z0-9]", "_");
                            oc = new System.Data.Odbc.OdbcCommand("select * from " + szTableName, conn);
                            try
                            {
                                using (System.Data.Odbc.OdbcDataReader oddr = oc.ExecuteReader())
                                {
                                    while (oddr.Read())
                                    {
                                        // Each row adds its ENTRY column as one selectable item,
                                        // in the order the reader returns them.
                                        feld.ItemsStrinListe.Add(oddr["ENTRY"].ToString());
                                    }
                                }
                            }
                            #region create table if not exists
                            catch (System.Data.Odbc.OdbcException ex)
                            {
                                // SQLSTATE 42S02 is the ODBC code for a missing base table. In
                                // that case an empty entry table with a unique ENTRY column of up
                                // to 255 characters is created and the field keeps an empty item
                                // list; any other ODBC error goes on to the outer catch.
                                if (ex.Errors != null && ex.Errors.Count > 0 && ex.Errors[0].SQLState.ToUpper() == "42S02")
                                {
                                    oc.Parameters.Clear();
                                    oc.CommandText = string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", szTableName);
                                    oc.ExecuteNonQuery();
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                            #endregion
                            break;
                        case (int)Feldbeschreibung.eArt.DB_FELD:
                            //fill an overwrite DB_Field
                            if (string.IsNullOrEmpty(feld.Value))
                            {
                                // Stored DB field values are kept; only empty ones go through
                                // GetDBFieldValue with the index map, and its return value is not
                                // used here.
                                CAROFieldHelpers.GetDBFieldValue(feld, dicDocIndex);
                            }
                            break;
                        case (int)Feldbeschreibung.eArt.DATUM:
                            // For an empty date field a map of every field's current value is
                            // built. A duplicate field name makes Add throw, which ends the whole
                            // fill with an error. GetDateFieldValue also receives the first-page
                            // creation time.
                            if (string.IsNullOrEmpty(feld.Value))
                            {
                                Dictionary<string, string> dictIndexFields = new Dictionary<string, string>();
                                foreach (Feldbeschreibung iFeld in m_lFieldDescriptions)
                                {
                                    dictIndexFields.Add(iFeld.szName, iFeld.Value);
                                }
                                CAROFieldHelpers.GetDateFieldValue(feld, dictIndexFields,dtFirstPapageCreate);
                            }
                            break;
                        default:
                            break;
                    }
                    // Independent of the switch, fields of the extended kind
                    // DESCRIPTION_COMBO_FELD get their description list. A lookup error or a null
                    // result leaves the previous items unchanged.
                    if (feld.ExtArt == (int)UAManagement.Helpers.enumMaskenElemente.DESCRIPTION_COMBO_FELD)
                    {
                        CManageError oErrRet;
                        DescriptionListItem[] items = Feld.GetDescriptionListFieldEntries(conn, feld.szName, out oErrRet);
                        if (oErrRet == null)
                        {
                            if (items != null)
                            {
                                feld.DescriptionListItems = items;
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                oErr = new CManageError()
                {
                    ErrorMsg = string.Format("Komplexe Felder konnten nicht gefüllt werden.{0}{1} ", Environment.NewLine, ex.Message)
                };
            }
            // Null on success, otherwise the error built in the catch; the caller decides how to
            // report it.
            return oErr;
        }

        private string getCustomQury(Feldbeschreibung field)
        {
            Dictionary<string, string> dicTemp = new Dictionary<string, string>();
            string sPattern = "";
            StringBuilder sBQuery = new StringBuilder(1024);
            if (field.DependentOn.Count > 0)
            {
                // DNS; SPALTEN; TABELLENNAME; WHEREKLAUSEL
                Regex reg = new Regex(@"(?<Dns>[\S]+);(?<Spalten>[\S]+);(?<TabellenName>[\S]+);(?<WhereKlausel>[\S]+)");
                if (reg.IsMatch((field.szInfo)))
                {
                    Match m = reg.Match(field.szInfo);
                    if (!string.IsNullOrEmpty(m.Groups["Spalten"].Value) && !string.IsNullOrEmpty(m.Groups["Spalten"].Value))
                    {
                        string[] columns = m.Groups["Spalten"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        return sPattern;
                    }
                }
            }
            else
            {
                field.Value = "";
            }
            return sPattern;
        }

        #endregion

        /// <summary>
        /// When true, appended fields (Appended_Flag 1) are laid out on the main panel after the
        /// main fields; when false, they go to the panel of the AppendedFields tab. Start resets it
        /// to false.
        /// </summary>
        private bool _bSchowApendedFieldsInMask=false;
        /// <summary>
        /// Resets the appended-fields flag before the base start logic runs, so every start begins
        /// with the separate-tab layout.
        /// </summary>
        protected override void Start()
        {
            _bSchowApendedFieldsInMask = false;
            base.Start();
        }
        /// <summary>
        /// Rebuilds the whole mask from m_lFieldDescriptions. Both panels are emptied, fields are
        /// split by Appended_Flag, and each field goes to buildField in list order with offsets
        /// that keep the rows apart. For system invoice folders the static custom mask then
        /// repositions the main controls; other folders only take label texts from the custom mask
        /// config. Layout is suspended during the rebuild and resumed at the end, so each panel
        /// lays out once.
        /// </summary>
        private void buildErfassung()
        {
            this.SuspendLayout();
            dinamicPanel.SuspendLayout();
            _panelAppendedFields.SuspendLayout();

            // Both panels are cleared first because every call creates all controls again; lookups
            // by name such as Controls.Find and Controls[name] must find only the new ones.
            _panelAppendedFields.Controls.Clear();
            dinamicPanel.Controls.Clear();
            // The mask is editable only when the user may write to the ARO and the control is not
            // in read-only mode; the same value is exposed as ArchiveAddable.
            bool bReadOnly = !m_bAroWritable || m_ReadOnly;
            m_bArchiveAddable = !bReadOnly;

            // Every builder places its control at the field rectangle plus these offsets and puts
            // its label iLabelYaExtra above and iLabelXaExtra to the left. Example with xa 100, ya
            // 40, xe 200, ye 60 and no row offset: text box at (100, 42) sized 102 by 20, label at
            // (97, 27) sized 105 by 20.
            int iTopSpace = 2; //Space between top position and first control
            //Label positioning constants
            int iLabelLengthExtra = 3; //extra space for label to breach combobox
            int iLabelXaExtra = 3;//move label to left of the textbox
            int iLabelYaExtra = 15;//move label to up of the textbox               
            // Zero, so fields in the same row keep their own x position and are not shifted.
            int iElementXaSameRow = 0;//horizontal shift for the next field in the same row
            _iBeziechnugLabelHight = 15;//move label to up of the textbox

            //textbox positioning constants
            int iElementXaExtra = 0; //have to add extra space for textbox
            int iElementYaExtra = 0;//have to add extra space for textbox
            int iElementYaNewRow = 2;//have to add extra space for text box to next rounting
            // A field counts as being in the same row as the previous one when its ya differs from
            // the previous ya by at most 2.
            int iElementYaExtra2 = 2;//max range to consider iNewRountingDelta
            int iElementWithDelta = 2;

            if (m_lFieldDescriptions.Count != 0)
            {
                List<UAManagement.Archiv.Feldbeschreibung> mainStandardFileds = new List<Feldbeschreibung>();
                List<UAManagement.Archiv.Feldbeschreibung> appendedStandardFields = new List<Feldbeschreibung>();
                // The split keeps the original list order within each group, and that order is the
                // order in which controls are created.
                for (int ErFi = 0; ErFi < m_lFieldDescriptions.Count; ErFi++)
                {
                    if (m_lFieldDescriptions[ErFi].Appended_Flag == 1)
                    {
                        appendedStandardFields.Add(m_lFieldDescriptions[ErFi]);
                    }
                    else
                    {
                        mainStandardFileds.Add(m_lFieldDescriptions[ErFi]);
                    }
                }
                Point pt = new System.Drawing.Point(0, 0);
                int ErFi2 = 0;
                Panel pTargetPanel = this.dinamicPanel;
                // Row logic traced for main fields at ya 20, 21, 50 and 80: the second stays in
                // the first row (within 2 of 20) with offset 0, the third starts a row with offset
                // 2, and the fourth starts another with offset 4. Each new row therefore moves all
                // following controls 2 pixels further down. The test compares with the previous
                // field, not with the first field of the row.
                if (mainStandardFileds.Count > 0)
                {
                    // pt holds the position of the previously built field for the row test.
                    pt.X = mainStandardFileds[0].xa;
                    pt.Y = mainStandardFileds[0].ya;

                    buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, mainStandardFileds[ErFi2]);
                    ErFi2++;
                    if (mainStandardFileds.Count > 1)
                    {
                        do
                        {
                            if (mainStandardFileds[ErFi2].ya >= pt.Y - iElementYaExtra2 && mainStandardFileds[ErFi2].ya <= pt.Y + iElementYaExtra2)
                            {
                                iElementXaExtra += iElementXaSameRow;
                            }
                            else
                            {
                                // Starting a new row adds the gap of 2 plus the current row's
                                // extra height, then clears that extra height for the new row.
                                iElementYaExtra += iElementYaNewRow + _iElementYaExtraCurrentRow;
                                iElementXaExtra = 0;
                                _iElementYaExtraCurrentRow = 0;
                            }
                            pTargetPanel = this.dinamicPanel;
                            buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, mainStandardFileds[ErFi2]);
                            pt.X = mainStandardFileds[ErFi2].xa;
                            pt.Y = mainStandardFileds[ErFi2].ya;
                            ErFi2++;
                        } while (ErFi2 < mainStandardFileds.Count);
                    }
                }

                int nMaxYE = int.MinValue;
                // Appended fields are built only when there are any, with their own offsets that
                // start again for their group.
                if (appendedStandardFields.Count > 0)
                {
                    if (_bSchowApendedFieldsInMask)
                    {
                        if (Context.SystemContext.Data.GetStaticCustomMaskConfig() != null && Ordner.IsSystemRechnungsordner(CurrentARO))
                        {
                            if (nMaxYE != int.MinValue)
                            {
                                if (nMaxYE < 10)
                                {
                                    iElementYaExtra = 10;
                                }
                                else
                                {
                                    iElementYaExtra = nMaxYE;
                                }
                            }
                            else
                            {
                                iElementYaExtra = iElementYaNewRow + pt.Y;
                            }
                        }
                        else
                        {
                            // The appended offsets start at 2 plus the ya of the last main field
                            // built, or at 2 when there were no main fields.
                            iElementYaExtra = iElementYaNewRow + pt.Y;
                        }
                        iElementXaExtra = 0;

                        pt = new System.Drawing.Point(0, 0);
                        ErFi2 = 0;
                        pTargetPanel = this.dinamicPanel;

                        pt.X = appendedStandardFields[0].xa;
                        pt.Y = appendedStandardFields[0].ya;

                        buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, appendedStandardFields[ErFi2]);
                        ErFi2++;
                        if (appendedStandardFields.Count > 1)
                        {
                            do
                            {
                                if (appendedStandardFields[ErFi2].ya >= pt.Y - iElementYaExtra2 && appendedStandardFields[ErFi2].ya <= pt.Y + iElementYaExtra2)
                                {
                                    iElementXaExtra += iElementXaSameRow;
                                }
                                else
                                {
                                    iElementYaExtra += iElementYaNewRow + _iElementYaExtraCurrentRow;
                                    iElementXaExtra = 0;
                                    _iElementYaExtraCurrentRow = 0;
                                }
                                pTargetPanel = this.dinamicPanel;
                                buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, appendedStandardFields[ErFi2]);
                                pt.X = appendedStandardFields[ErFi2].xa;
                                pt.Y = appendedStandardFields[ErFi2].ya;
                                ErFi2++;
                            } while (ErFi2 < appendedStandardFields.Count);
                        }
                    }
                    else
                    {
                        //Buil tab appended dynamic fields
                        iElementYaExtra = 0;
                        // On the separate tab the appended fields keep their own coordinates, so
                        // both offsets restart at 0 and the same row logic as for the main fields
                        // applies.
                        iElementXaExtra = 0;

                        pt = new System.Drawing.Point(0, 0);
                        ErFi2 = 0;
                        pTargetPanel = _panelAppendedFields;

                        pt.X = appendedStandardFields[0].xa;
                        pt.Y = appendedStandardFields[0].ya;

                        buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, appendedStandardFields[ErFi2]);
                        ErFi2++;
                        if (appendedStandardFields.Count > 1)
                        {
                            do
                            {
                                if (appendedStandardFields[ErFi2].ya >= pt.Y - iElementYaExtra2 && appendedStandardFields[ErFi2].ya <= pt.Y + iElementYaExtra2)
                                {
                                    iElementXaExtra += iElementXaSameRow;
                                }
                                else
                                {
                                    iElementYaExtra += iElementYaNewRow + _iElementYaExtraCurrentRow;
                                    iElementXaExtra = 0;
                                    _iElementYaExtraCurrentRow = 0;
                                }
                                buildField(pTargetPanel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, appendedStandardFields[ErFi2]);
                                pt.X = appendedStandardFields[ErFi2].xa;
                                pt.Y = appendedStandardFields[ErFi2].ya;
                                ErFi2++;
                            } while (ErFi2 < appendedStandardFields.Count);
                        }
                    }
                }

                // System invoice folders get the static custom layout, which repositions and hides
                // main-panel controls; other folders keep the computed layout.
                if (Ordner.IsSystemRechnungsordner(CurrentARO))
                {
                    BuildCustomStaticMainMask(out nMaxYE);
                }
                else
                {
                    // Fields named in the first case group are left as they are. For the other
                    // names, a visible config entry with an existing control replaces the text of
                    // its label LABLE_<name>.
                    FieldInputMaskConfig maskConfig = Context.SystemContext.Data.GetStaticCustomMaskConfig();
                    if (maskConfig != null)
                    {
                        foreach (FieldElement fe in maskConfig.Fields)
                        {
                            switch (fe.Name)
                            {
                                case "Währung":
                                case "Umsatz":
                                case "SH":
                                case "BU":
                                case "Belegfeld 1":
                                case "Datum":
                                case "Text":
                                case "U.St.Id":
                                case "Kost Wert":
                                case "Belegfeld 2":
                                case "Fälligkeit":
                                case "MWST":
                                    
                                    break;
                                case "Gegenkonto":
                                case "Konto":
                                case "Kost 1":
                                case "Kost 2":                                  
                                    if (fe.Visible && dinamicPanel.Controls.ContainsKey(fe.Name))
                                    {
                                        string sLableName = string.Format("{0}{1}", "LABLE_", fe.Name);
                                        if (dinamicPanel.Controls[sLableName] is Infragistics.Win.Misc.UltraLabel)
                                        {
                                            (dinamicPanel.Controls[sLableName] as Infragistics.Win.Misc.UltraLabel).Text = fe.Label;
                                        }
                                        string sLableNameBez = fe.Name.ToUpper() + "_BEZ_";
                                        if (dinamicPanel.Controls[sLableNameBez] is Infragistics.Win.Misc.UltraLabel)
                                        {
                                            (dinamicPanel.Controls[sLableName] as Infragistics.Win.Misc.UltraLabel).Text = fe.Label;
                                        }
                                    }
                                    break;
                                default:
                                    if (fe.Visible && dinamicPanel.Controls.ContainsKey(fe.Name))
                                    {
                                        string sLableName = string.Format("{0}{1}", "LABLE_", fe.Name);
                                        if (dinamicPanel.Controls[sLableName] is Infragistics.Win.Misc.UltraLabel)
                                        {
                                            (dinamicPanel.Controls[sLableName] as Infragistics.Win.Misc.UltraLabel).Text = fe.Label;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

            }
            // The panels resume before the control itself, which resumes with performLayout true,
            // so the outer layout runs once after both panels are arranged.
            dinamicPanel.ResumeLayout(false);
            dinamicPanel.PerformLayout();
            _panelAppendedFields.ResumeLayout(false);
            _panelAppendedFields.PerformLayout();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Repositions the controls already built on the main panel according to the static custom
        /// mask config used for system invoice folders. All panel controls are hidden first. Then
        /// each visible config entry, in TabIndex order, shows the control of the same name in its
        /// XA/YA rectangle, gives it the entry's TabIndex and places its label LABLE_&lt;name&gt;
        /// 17 pixels above. Controls without a visible entry stay hidden. nMaxYE returns the
        /// largest bottom coordinate reached, or int.MinValue when there is no config.
        /// </summary>
        private void BuildCustomStaticMainMask(out int nMaxYE)
        {
            FieldInputMaskConfig maskConfig = Context.SystemContext.Data.GetStaticCustomMaskConfig();
            nMaxYE = int.MinValue;
            if (maskConfig !=null)
            { 
                // Entries are processed in ascending TabIndex order.
                FieldElement[] field = maskConfig.Fields.OrderBy(c => c.TabIndex).ToArray();
                foreach (Control c in dinamicPanel.Controls)
                {
                    // Every control, labels included, is hidden first, so only controls that match
                    // a visible entry below show up in the custom layout.
                    c.Visible = false;
                }
                // Correction positions 
                int iElementYaExtra = 0;
                // Fixed heights: 17 for the label above a control and 14 for the description label
                // below account and cost-center controls.
                int YaLabelExtra = 17;//move label to up of the textbox   
                int YaBezExtra = 14;//move label to down of the textbox  
                int XaBezExtra = 25;
                
                List<string> fieldsBuild = new List<string>();
                // First visible SH entry; Umsatz uses its bottom so that both end on the same
                // line.
                FieldElement firstSHVisible = field.FirstOrDefault(f => f.Name == "SH" && f.Visible == true);

                foreach (FieldElement fe in field)
                {
                    switch (fe.Name)
                    {
                        // Entries in this group are not placed, so their controls stay hidden.
                        case "Währung":
                        case "SH":
                        case "BU":
                        case "Belegfeld 1":
                        case "Datum":
                        case "Text":
                        case "U.St.Id":
                        case "Kost Wert":
                        case "Belegfeld 2":
                        case "Fälligkeit":
                        case "MWST":
                            break;
                        case "Gegenkonto":
                        case "Konto":
                        case "Kost 1":
                        case "Kost 2":
                            // Account and cost-center controls are 25 pixels wider than their
                            // entry and get their description label _BEZ_ directly under the
                            // entry. Example XA 10, YA 50, XE 110, YE 70: control at (10, 50)
                            // sized 125 by 20, label at (10, 33) sized 125 by 17, description at
                            // (10, 70) sized 126 by 14.
                            if (fe.Visible && dinamicPanel.Controls.ContainsKey(fe.Name))
                            {
                                Control cMaskControl = dinamicPanel.Controls[fe.Name];
                                cMaskControl.Visible = true;
                                cMaskControl.Location = new Point(fe.XA, fe.YA);
                                cMaskControl.Size= new Size(fe.XE - fe.XA + XaBezExtra, fe.YE - fe.YA);                               
                                cMaskControl.TabIndex = fe.TabIndex;
                                if (fe.YE > nMaxYE)
                                {
                                    nMaxYE = fe.YE;
                                }
                                string sLableName = string.Format("{0}{1}", "LABLE_", fe.Name);
                                if (dinamicPanel.Controls[sLableName] is Infragistics.Win.Misc.UltraLabel)
                                {
                                    Control cLablename = dinamicPanel.Controls[sLableName] as Control;
                                    cLablename.Visible = true;
                                    cLablename.Size = new Size(fe.XE - fe.XA + XaBezExtra, YaLabelExtra);
                                    cLablename.Location = new Point(fe.XA, fe.YA - YaLabelExtra - iElementYaExtra);//move to up
                                    cLablename.Text = fe.Label;
                                }
                                string sLableNameBez = fe.Name.ToUpper() + "_BEZ_";
                                if (dinamicPanel.Controls[sLableNameBez] is Infragistics.Win.Misc.UltraLabel)
                                {
                                    Control cLablenameMultiline = dinamicPanel.Controls[sLableNameBez] as Control;
                                    cLablenameMultiline.Visible = true;
                                    cLablenameMultiline.Location = new Point(fe.XA, fe.YE);
                                    cLablenameMultiline.Size = new Size(fe.XE - fe.XA + XaBezExtra + 1, YaBezExtra);//problem get auto height of control
                                    if (fe.YE > nMaxYE + YaBezExtra)
                                    {
                                        nMaxYE = fe.YE + YaBezExtra;
                                    }
                                }
                                fieldsBuild.Add(cMaskControl.Name);
                            }
                            break;
                        case "Umsatz":
                            if (fe.Visible && dinamicPanel.Controls.ContainsKey(fe.Name))
                            {
                                Control cMaskControl = dinamicPanel.Controls[fe.Name];
                                cMaskControl.Visible = true;
                                cMaskControl.Location = new Point(fe.XA, fe.YA);
                                // Umsatz is placed like the other fields, but when a visible SH
                                // entry exists its height reaches down to that entry's bottom
                                // instead of its own.
                                if (firstSHVisible != null)
                                {
                                    cMaskControl.Size = new Size(fe.XE - fe.XA , firstSHVisible.YE - fe.YA);
                                }
                                else
                                {
                                    cMaskControl.Size = new Size(fe.XE - fe.XA , fe.YE - fe.YA);
                                }
                                
                                if (fe.YE > nMaxYE)
                                {
                                    nMaxYE = fe.YE;
                                }
                                cMaskControl.TabIndex = fe.TabIndex;
                                string sLableName = string.Format("{0}{1}", "LABLE_", fe.Name);
                                if (dinamicPanel.Controls[sLableName] is Infragistics.Win.Misc.UltraLabel)
                                {
                                    Control cLablename = dinamicPanel.Controls[sLableName] as Control;
                                    cLablename.Visible = true;
                                    cLablename.Size = new Size(fe.XE - fe.XA, YaLabelExtra);
                                    cLablename.Location = new Point(fe.XA, fe.YA - YaLabelExtra - iElementYaExtra);//move to up
                                    cLablename.Text = fe.Label;
                                }
                                fieldsBuild.Add(cMaskControl.Name);
                            }
                            break;
                        default:
                            // All other names: the control fills exactly the entry rectangle and
                            // the label sits 17 pixels above it with the same width.
                            if (fe.Visible && dinamicPanel.Controls.ContainsKey(fe.Name))
                            {
                                Control cMaskControl = dinamicPanel.Controls[fe.Name];
                                cMaskControl.Visible = true;
                                cMaskControl.Location = new Point(fe.XA, fe.YA);
                                cMaskControl.Size = new Size(fe.XE - fe.XA, fe.YE - fe.YA);
                                if (fe.YE > nMaxYE)
                                {
                                    nMaxYE = fe.YE;
                                }
                                cMaskControl.TabIndex = fe.TabIndex;
                                string sLableName = string.Format("{0}{1}", "LABLE_", fe.Name);                              
                                if (dinamicPanel.Controls[sLableName] is Infragistics.Win.Misc.UltraLabel)
                                {
                                    Control cLablename = dinamicPanel.Controls[sLableName] as Control;
                                    cLablename.Visible = true;
                                    cLablename.Size = new Size(fe.XE - fe.XA, YaLabelExtra);
                                    cLablename.Location = new Point(fe.XA, fe.YA - YaLabelExtra - iElementYaExtra);//move to up
                                    cLablename.Text = fe.Label;
                                }
                                fieldsBuild.Add(cMaskControl.Name);
                            }
                            break;
                    }
                }

            }

        }

        /// <summary>
        /// Create and configure one Form-Element ( Textbox and Label) 
        /// for the index card.
        /// </summary>
        /// <param name="panel">panel to create element at.</param>
        /// <param name="bReadOnly">Create textbox readonly.</param>
        /// <param name="iElementXaExtra">Left space to first textbox.</param>
        /// <param name="iElementYaExtra">Top Space to first textbox.</param>
        /// <param name="feldBeschr">index card element.</param>

        private void buildField(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, 
            int iElementWithDelta, Feldbeschreibung feldBeschr)
        {
            // Gap that the combo builder adds to its label's x position. Every builder also uses
            // it as TabIndex, so all controls built here get TabIndex 2.
            int iRightSpace = 2;
            // In capture mode, when a client was found for the ARO, MANDANT and MANDANTNAME fields
            // are overwritten with the ARO's client number and description before their control is
            // built, whatever value was loaded.
            if (m_bAutoMand && !m_ReadOnly)
            {
                if (string.Equals(feldBeschr.szName.ToUpper(), "MANDANT"))
                {
                    feldBeschr.Value = m_strARO_MandNr;
                }
                if (string.Equals(feldBeschr.szName.ToUpper(), "MANDANTNAME"))
                {
                    feldBeschr.Value = m_strARO_MandBeschreibung;
                }
            }

            // Dispatch on the field kind. A kind not listed produces no control, so that field has
            // no control on its panel.
            switch (feldBeschr.art)
            {
                case (int)Feldbeschreibung.eArt.MEMO:
                case (int)Feldbeschreibung.eArt.MC:
                    buildTextBox(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.DB_FELD:
                    buildDB_Field(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.MEMO_MULTI:
                    buildTextBoxMulti(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.TREEBOX:
                    buildTreeBox(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.STRING:
                    buildTextBoxSstring(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.DATUM:
                    // A read-only date is shown in a plain text box formatted as dd.MM.yyyy
                    // instead of a date picker.
                    if (bReadOnly)
                    {
                        buildTextBox(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                            iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    }
                    else
                    {
                        buildDatumField(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                            iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    }
                    break;
                case (int)Feldbeschreibung.eArt.LISTFIELD_NO_FAVORITE:
                case (int)Feldbeschreibung.eArt.LISTFIELD_FAVORITE:
                    buildComboBox(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.GKONTO:
                    buildGKontoFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace);
                    break;
                case (int)Feldbeschreibung.eArt.PERSONENKONTO:
                    // Personal accounts, general-ledger accounts and clients share the account
                    // control and differ only in the last argument, -1, 1 or 2, which is passed
                    // unchanged to CErfUltraKontoCtrl.
                    buildKontoFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace, -1);
                    break;
                case (int)Feldbeschreibung.eArt.SACHKONTO:
                    buildKontoFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace, 1);
                    break;
                case (int)Feldbeschreibung.eArt.MANDANT:
                    buildKontoFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace, 2);
                    break;
                case (int)Feldbeschreibung.eArt.KOSTSTELE1:
                    // Both cost-center kinds use the same builder, which passes KOST1 or KOST2 on
                    // to the cost-center control.
                    buildKostenstellenFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace, KostenstellenArt.KOST1);
                    break;
                case (int)Feldbeschreibung.eArt.KOSTSTELE2:
                    buildKostenstellenFeld(panel, bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra,
                        iElementYaExtra, feldBeschr, iElementWithDelta, iRightSpace, KostenstellenArt.KOST2);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// create button type combobox 
        /// </summary>   
        private void buildComboBox(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, 
            int iElementWithDelta, int iRightSpace)
        {
            // The label is named LABLE_ plus the field name so the custom mask code can find it;
            // it starts iRightSpace pixels further right than the labels of the other builders.
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iRightSpace + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            CErfasUltraComboBox tbel = new CErfasUltraComboBox();
            tbel.ConnectionString = Context.SystemContext.Data.DBContext.ConnStrUD;
            tbel.feld = feld;
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Name = feld.szName;
            // An empty value shows szInfo instead, the same default rule the text builders use.
            if (string.Equals(feld.Value, ""))
            {
                tbel.Text = feld.szInfo;
            }
            else
            {
                tbel.Text = feld.Value;
            }
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            // The combo receives the field description, the connection string and the panel's
            // control collection.
            tbel.CtrCollection = panel.Controls;
            tbel.TabIndex = iRightSpace;
            // Items come from feld.ItemsStrinListe, which FillComplexFieldDescriptionsBase loads
            // from the CMB_ table. setAro runs that fill only in capture mode, so in read-only
            // mode the list keeps whatever it held before.
            tbel.Items.Clear();
            foreach (string s in feld.ItemsStrinListe)
            {
                tbel.Items.Add(s);
            }
            // Every builder wires Enter to record the focused control and ValueChanged to raise
            // evArchiveReady and recompute dependent fields.
            tbel.Enter += onMaskControl_Enter;
            tbel.ValueChanged += maskenObject_ValueChanged;            
            tbel.ReadOnly = bReadOnly;
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// Create a datetimepicker
        /// </summary>
        private void buildDatumField(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
            int iElementWithDelta, int iRightSpace)
        {
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            
            // Date picker for editable DATUM fields, formatted as dd.MM.yyyy. Besides
            // ValueChanged, its Leave event also recomputes dependent fields.
            ErfassUltraTimePick ultraDateEditor1 = new ErfassUltraTimePick();
            ultraDateEditor1.FormatString = "dd.MM.yyyy";
            ultraDateEditor1.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            ultraDateEditor1.Name = feld.szName;
            // The stored value becomes the text; unlike the text builders, an empty value stays
            // empty and szInfo is not used.
            ultraDateEditor1.Text = feld.Value;
            ultraDateEditor1.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);           
            ultraDateEditor1.TabIndex = iRightSpace;
            ultraDateEditor1.ReadOnly = bReadOnly;
            ultraDateEditor1.Enter += onMaskControl_Enter;
            ultraDateEditor1.Leave += feld_Leave;
            ultraDateEditor1.ValueChanged += maskenObject_ValueChanged;
            panel.Controls.Add(ultraDateEditor1);
            panel.Controls.Add(lLabel);
        }

        /// <summary> 
        /// create textbox for strings
        /// </summary>
        private void buildTextBoxSstring(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
             int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
             int iElementWithDelta, int iRightSpace)
        {
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;

            // Single-line text without wrapping or scrollbars.
            ErfassUltraTextEdit tbel = new ErfassUltraTextEdit();
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Multiline = false;
            tbel.WordWrap = false;
            // Input is limited to 255 characters; an empty value shows szInfo instead.
            tbel.MaxLength = 255;
            tbel.Scrollbars = ScrollBars.None;
            tbel.Name = feld.szName;
            if (string.Equals(feld.Value, ""))
            {
                tbel.Text = feld.szInfo;
            }
            else
            {
                tbel.Text = feld.Value;
            }
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            tbel.AutoSize = false;
            tbel.TabIndex = iRightSpace;
            tbel.ReadOnly = bReadOnly;
            tbel.Enter += onMaskControl_Enter;
            tbel.ValueChanged += maskenObject_ValueChanged;
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create textbox for multiline text
        /// </summary>
        private void buildTextBoxMulti(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, 
            Feldbeschreibung feld, int iElementWithDelta, int iRightSpace)
        {
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            ErfassUltraTextEdit tbel = new ErfassUltraTextEdit();
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Multiline = true;
            tbel.WordWrap = true;
            tbel.Scrollbars = ScrollBars.Both;
            // Multi-line text with word wrap, limited to 900 characters.
            tbel.MaxLength = 900;

            string tmpText = "";
            tbel.Name = feld.szName;
            if (string.Equals(feld.Value, ""))
            {
                tmpText = feld.szInfo;
            }
            else
            {
                tmpText = feld.Value;
            }
            // Stored text marks line breaks with "°°", which become CR LF for display; "Zeile
            // 1°°Zeile 2" shows two lines.
            tmpText = tmpText.Replace("°°", "\r\n");
            tbel.Text = tmpText;
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            tbel.TabIndex = iRightSpace;
            // This second assignment overrides the earlier Both setting, so the box ends with only
            // a vertical scrollbar.
            tbel.Scrollbars = ScrollBars.Vertical;
            tbel.ReadOnly = bReadOnly;
            tbel.Enter += onMaskControl_Enter;
            tbel.ValueChanged += maskenObject_ValueChanged;
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create a treebox
        /// </summary>
        private void buildTreeBox(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
               int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra,
               Feldbeschreibung feld, int iElementWithDelta, int iRightSpace)
        {
            // Unlike the other builders, this label gets no name, so lookups by LABLE_<name> in
            // the custom mask code do not find it.
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            // The tree box gets the connection string and the same "°°" to CR LF conversion and
            // default-text rule as the multi-line text box.
            ErfassUltraTreeBox tbel = new ErfassUltraTreeBox();
            tbel.ConnectionString = Context.SystemContext.Data.DBContext.ConnStrUD;
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Multiline = true;
            tbel.WordWrap = true;
            tbel.Scrollbars = ScrollBars.Both;

            string tmpText = "";
            tbel.Name = feld.szName;
            if (string.Equals(feld.Value, ""))
            {
                tmpText = feld.szInfo;
            }
            else
            {
                tmpText = feld.Value;
            }
            tmpText = tmpText.Replace("°°", "\r\n");
            tbel.Text = tmpText;
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            tbel.TabIndex = iRightSpace;
            tbel.Scrollbars = ScrollBars.Vertical;
            tbel.ReadOnly = bReadOnly;
            tbel.Enter += onMaskControl_Enter;
            tbel.ValueChanged += maskenObject_ValueChanged;
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create textbox for DB-Fields
        /// </summary>
        private void buildDB_Field(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
            int iElementWithDelta, int iRightSpace)
        {
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            ErfassUltraTextEdit tbel = new ErfassUltraTextEdit();
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Multiline = true;
            tbel.WordWrap = true;
            tbel.Scrollbars = ScrollBars.Both;

            string tmpText = "";
            tbel.Name = feld.szName;
            // buildField sends only DB_FELD here, so this condition is never met and the text is
            // always the stored Value, even when empty; szInfo is not shown.
            if (string.Equals(feld.Value, "") && feld.art != (int)Feldbeschreibung.eArt.DB_FELD)
            {
                tmpText = feld.szInfo;
            }
            else
            {
                tmpText = feld.Value;
            }
            tmpText = tmpText.Replace("°°", "\r\n");
            tbel.Text = tmpText;
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            tbel.TabIndex = iRightSpace;
            tbel.Scrollbars = ScrollBars.Vertical;
            // The control is marked with the tag NO_OCR.
            tbel.Tag = "NO_OCR";

            // DB field values are derived from other fields, so this box is always read-only,
            // regardless of bReadOnly.
            tbel.ReadOnly = true;

            // Leave and ValueChanged both recompute the fields that depend on this one.
            tbel.Leave += feld_Leave;
            tbel.ValueChanged += maskenObject_ValueChanged;            
            tbel.Enter += onMaskControl_Enter;
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create textbox for datetimevalues
        /// </summary>
        private void buildTextBox(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
            int iElementWithDelta, int iRightSpace)
        {
            // Single-line box for MEMO and MC fields and for DATUM fields in read-only mode,
            // limited to 128 characters.
            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            lLabel.Text = feld.szName;
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            lLabel.WrapText = false;
            ErfassUltraTextEdit tbel = new ErfassUltraTextEdit();
            tbel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            tbel.Name = feld.szName;
            string szDate = "";
            // An empty value shows szInfo, except for DATUM, which stays empty.
            if (string.Equals(feld.Value, ""))
            {
                if (feld.art != (int)Feldbeschreibung.eArt.DATUM)
                {
                    szDate = feld.szInfo;
                }
            }
            else
            {
                szDate = feld.Value;
            }

            //Datetime helper
            DateTime dtValue;                     
            // A DATUM value that parses and is not 1900-01-01 is shown as dd.MM.yyyy; an
            // unparseable value or the sentinel is shown as stored.
            if (feld.art == (int)Feldbeschreibung.eArt.DATUM && !string.Equals(feld.Value, "") 
                && DateTime.TryParse(feld.Value, out dtValue))
            {
                if (dtValue != _dtStandard)
                {
                    szDate = dtValue.ToString("dd.MM.yyyy");
                }
            }

            // DB fields always show their raw Value; buildField does not send DB_FELD here, so
            // this applies only to direct calls.
            if (feld.art == (int)Feldbeschreibung.eArt.DB_FELD)
            {
                szDate = feld.Value;
            }

            tbel.Text = szDate;
            tbel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            tbel.TabIndex = iRightSpace;
            tbel.MaxLength = 128;
            tbel.Multiline = false;
            tbel.WordWrap = false;
            tbel.ReadOnly = bReadOnly;
            tbel.Enter += onMaskControl_Enter;
            tbel.ValueChanged += maskenObject_ValueChanged;            
            panel.Controls.Add(tbel);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create button type textbox for gegenkonto-field
        /// </summary>
        private void buildGKontoFeld(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
            int iElementWithDelta, int iRightSpace)
        {
            // Counter-account field: label above, with a leading star for mandatory fields in the
            // capture module, the account control in the upper part of the field rectangle and the
            // description label _BEZ_ in its lowest 15 pixels.
            int iCorectSpace = 2;
            UAManagement.Archiv.Feldbeschreibung oFieldDescriptor = feld;

            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            if (Modul == UniarchModul.Erfassung && oFieldDescriptor.bPflichtFeld)
            {
                lLabel.Text = string.Format("*{0}", feld.szName);
            }
            else
            {
                lLabel.Text = feld.szName;
            }
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            // The label height is fixed to iLabelYaExtra (15) instead of the field height.
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            Infragistics.Win.Misc.UltraLabel lLabelGKontoBezeichnung = new Infragistics.Win.Misc.UltraLabel();            
            lLabelGKontoBezeichnung.Name = feld.szName.ToUpper() + "_BEZ_";
            // Example ya 40, ye 75, no row offset: the control sits at y 42 with height 20 and the
            // description label at y 62 with height 15, directly under it.
            lLabelGKontoBezeichnung.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            lLabelGKontoBezeichnung.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            int nMandantNr;
            int nKanzlei;
            int nBetriebNr;
            Context.FIBU enmFibu;
            string sConStr;
            // The client number comes from the ARO name first. If that fails, the client number
            // found by setMandantInfo is parsed, and with neither the control becomes read-only
            // even in capture mode.
            GetMandantValuesFromCurrAro(out nMandantNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConStr);
            if (nMandantNr == -1)
            {
                //try to find a number in aro name
                int nResult = -1;
                if (int.TryParse(m_strARO_MandNr, out nResult))
                {
                    nMandantNr = nResult;
                }

                if (nMandantNr == -1)
                {
                    bReadOnly = true;
                }
            }
            CErfUltraGKontoCtrl gKontoFieldCtrl = new CErfUltraGKontoCtrl(nMandantNr,
                                       nKanzlei,
                                       nBetriebNr,
                                       enmFibu,
                                       sConStr,
                                       feld,
                                       panel.Controls, lLabelGKontoBezeichnung);
            gKontoFieldCtrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            gKontoFieldCtrl.Name = feld.szName;
            gKontoFieldCtrl.ReadOnly = bReadOnly;

            string sBezWert = "";
            // An empty value shows szInfo only when the control is editable; a read-only control
            // shows it empty.
            if (string.Equals(feld.Value, ""))
            {
                if (!bReadOnly)
                {
                    sBezWert = feld.szInfo;
                }
                else
                {
                    sBezWert = "";
                }
            }
            else
            {
                sBezWert = feld.Value;
            }

            // A read-only control gets the value and the stored description together; an editable
            // one gets only the value.
            if (bReadOnly)
            {
                gKontoFieldCtrl.SetTextValueAndDescription(sBezWert, feld.szBeschreibung);                
            }
            else
            {
                gKontoFieldCtrl.SetTextValue(sBezWert);
            }

            gKontoFieldCtrl.AutoSize = false;
            // Height is the field rectangle minus the description label height, so control and
            // description label together fill the rectangle.
            gKontoFieldCtrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            gKontoFieldCtrl.TabIndex = iRightSpace;
            gKontoFieldCtrl.MaxLength = 255;
            

            panel.Controls.Add(lLabelGKontoBezeichnung);
            panel.Controls.Add(gKontoFieldCtrl);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// create button type textbox for account-fields
        /// </summary>
        private void buildKontoFeld(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld,
            int iElementWithDelta, int iRightSpace, int nSA)
        {
            // Same layout, mandatory star and client-number fallback as the counter-account
            // builder; nSA is passed to CErfUltraKontoCtrl unchanged.
            int iCorectSpace = 2;
            Feldbeschreibung oFieldDescriptor = feld;

            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            if (Modul == UniarchModul.Erfassung && oFieldDescriptor.bPflichtFeld)
            {
                lLabel.Text = string.Format("*{0}", feld.szName);
            }
            else
            {
                lLabel.Text = feld.szName;
            }
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            Infragistics.Win.Misc.UltraLabel lLabelGKontoBezeichnung = new Infragistics.Win.Misc.UltraLabel();            
            lLabelGKontoBezeichnung.Name = feld.szName.ToUpper() + "_BEZ_";
            lLabelGKontoBezeichnung.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            lLabelGKontoBezeichnung.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            int nMandantNr;
            int nKanzlei;
            int nBetriebNr;
            Context.FIBU enmFibu;
            string sConStr;
            GetMandantValuesFromCurrAro(out nMandantNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConStr);
            if (nMandantNr == -1)
            {
                //try to find a number in aro name
                int nResult = -1;
                if (int.TryParse(m_strARO_MandNr, out nResult))
                {
                    nMandantNr = nResult;
                }

                if (nMandantNr == -1)
                {
                    bReadOnly = true;
                }
            }

            CErfUltraKontoCtrl kontoFieldCtrl = new CErfUltraKontoCtrl(nMandantNr,
                nKanzlei,
                nBetriebNr, enmFibu, nSA, sConStr, feld, panel.Controls, lLabelGKontoBezeichnung);
            kontoFieldCtrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            kontoFieldCtrl.Name = feld.szName;
            string sBezWert = "";
            if (string.Equals(feld.Value, ""))
            {
                if (!bReadOnly)
                {
                    sBezWert = feld.szInfo;
                }
                else
                {
                    sBezWert = "";
                }
            }
            else
            {
                sBezWert = feld.Value;
            }

            if (bReadOnly)
            {
                kontoFieldCtrl.SetTextValueAndDescription(sBezWert, feld.szBeschreibung);
            }
            else
            {
                kontoFieldCtrl.SetTextValue(sBezWert);
            }

            kontoFieldCtrl.AutoSize = false;
            kontoFieldCtrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            kontoFieldCtrl.TabIndex = iRightSpace;
            kontoFieldCtrl.MaxLength = 255;
            // Read-only is applied here after the text is set; the counter-account builder sets it
            // before the text.
            kontoFieldCtrl.ReadOnly = bReadOnly;


            panel.Controls.Add(lLabelGKontoBezeichnung);
            panel.Controls.Add(kontoFieldCtrl);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// Derives client data from the current ARO name. Upper-cased names of the form
        /// KANZLEI:&lt;8 digits&gt;:&lt;1 to 20 letters, digits or underscores&gt; or
        /// MANDANTEN:&lt;8 digits&gt;:&lt;same&gt; yield the number. MANDANTEN gives the client
        /// number with office number 0, KANZLEI uses the number for both; MANDANTEN:00001234:ABC
        /// gives 1234 and 0. Any other form leaves the number at -1. nBetriebNr is always 0, and
        /// Fibu and the connection string come from the system context.
        /// </summary>
        private void GetMandantValuesFromCurrAro(out int nMandantNr, out int nKanzlei, out int nBetriebNr, out Context.FIBU enmFibu, out string sConnStrUD)
        {
            nMandantNr = -1;
            nKanzlei = 0;
            nBetriebNr = 0;
            enmFibu = (Context.FIBU)0;
            sConnStrUD = "";
            try
            {
                nMandantNr = -1;
                nKanzlei = 0;
                //^((?<KanzMand>(KANZLEI)|(MANDANTEN))):(?<Zahl>\d{8}):[A-Za-z0-9_]{1,20}$
                Match m = Regex.Match(CurrentARO.ToUpper(), @"^((?<KanzMand>(KANZLEI)|(MANDANTEN))):(?<Zahl>\d{8}):[A-Za-z0-9_]{1,20}$");
                if (m.Success)
                {
                    int nCheckVal = 0;
                    int.TryParse(m.Groups["Zahl"].Value, out nCheckVal);
                    // The group is compared upper-cased, so a lower-case ARO matches as well,
                    // because the whole name was upper-cased before matching.
                    if (m.Groups["KanzMand"].Value.ToUpper() == "MANDANTEN")
                    {
                        nMandantNr = nCheckVal;
                        nKanzlei = 0;
                    }
                    else
                    {
                        //its a Kanzlei
                        nMandantNr = nCheckVal; //Kanzlei als Mandantenummer
                        nKanzlei = nCheckVal;

                    }
                }
                // Fibu and connection string are set for every ARO, including names that do not
                // match the pattern.
                enmFibu = Context.SystemContext.Data.Fibu;
                sConnStrUD = Context.SystemContext.Data.DBContext.ConnStrUD;
            }
            catch (Exception)
            {
                // An exception, for instance from a null CurrentARO, resets the number to -1; Fibu
                // and connection string then keep their defaults.
                nMandantNr = -1;
            }
        }

        /// <summary>
        /// create button type textbox for costcenter-fields
        /// </summary>
        private void buildKostenstellenFeld(Panel panel, bool bReadOnly, int iTopSpace, int iLabelLengthExtra, 
            int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, 
            Feldbeschreibung feld, int iElementWithDelta, int iRightSpace, KostenstellenArt Art)
        {
            // Cost-center field with the same layout, mandatory star and client-number fallback as
            // the account builders; the control receives KOST1 or KOST2.
            int iCorectSpace = 2;
            Feldbeschreibung oFieldDescriptor = feld;

            Infragistics.Win.Misc.UltraLabel lLabel = new Infragistics.Win.Misc.UltraLabel();
            if (Modul == UniarchModul.Erfassung && oFieldDescriptor.bPflichtFeld)
            {
                lLabel.Text = string.Format("*{0}", feld.szName);
            }
            else
            {
                lLabel.Text = feld.szName;
            }
            lLabel.Name = string.Format("{0}{1}", "LABLE_", feld.szName);
            lLabel.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            lLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            Infragistics.Win.Misc.UltraLabel lLabelGKontoBezeichnung = new Infragistics.Win.Misc.UltraLabel();            
            lLabelGKontoBezeichnung.Name = feld.szName.ToUpper() + "_BEZ_";
            lLabelGKontoBezeichnung.Location = new Point(feld.xa - iLabelXaExtra + iCorectSpace + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            lLabelGKontoBezeichnung.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            int nMandantNr;
            int nKanzlei;
            int nBetriebNr;
            Context.FIBU enmFibu;
            string sConStr;
            GetMandantValuesFromCurrAro(out nMandantNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConStr);
            if (nMandantNr == -1)
            {
                //try to find a number in aro name
                int nResult = -1;
                if (int.TryParse(m_strARO_MandNr, out nResult))
                {
                    nMandantNr = nResult;
                }
                if (nMandantNr == -1)
                {
                    bReadOnly = true;
                }
            }
            // The cost-center control receives the client values, the cost-center kind, the field
            // description, the panel's controls and its description label.
            CErfUltraKostenstellenCtrl costCenterFieldCtrl = new CErfUltraKostenstellenCtrl(nMandantNr,
                nKanzlei,
                nBetriebNr, enmFibu, Art, sConStr, feld, panel.Controls, lLabelGKontoBezeichnung);
            costCenterFieldCtrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            costCenterFieldCtrl.Name = feld.szName;
            string sBezWert = "";
            if (string.Equals(feld.Value, ""))
            {
                if (!bReadOnly)
                {
                    sBezWert = feld.szInfo;
                }
                else
                {
                    sBezWert = "";
                }
            }
            else
            {
                sBezWert = feld.Value;
            }

            if (bReadOnly)
            {
                costCenterFieldCtrl.SetTextValueAndDescription(sBezWert, feld.szBeschreibung);
            }
            else
            {
                costCenterFieldCtrl.SetTextValue(sBezWert);
            }
            costCenterFieldCtrl.AutoSize = false;
            costCenterFieldCtrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            costCenterFieldCtrl.TabIndex = iRightSpace;
            costCenterFieldCtrl.MaxLength = 255;
            costCenterFieldCtrl.ReadOnly = bReadOnly;


            panel.Controls.Add(lLabelGKontoBezeichnung);
            panel.Controls.Add(costCenterFieldCtrl);
            panel.Controls.Add(lLabel);
        }

        /// <summary>
        /// Event: Any field changed.
        /// Call events subscribed to evArchiveReady.
        /// </summary>
        /// <param name="sender">The control that has changed its value</param>
        /// <param name="e">Event metadata</param>
        private void maskenObject_ValueChanged(object sender, EventArgs e)
        {
            // Listeners are notified on every value change, before the dependent fields are
            // recomputed.
            if(evArchiveReady != null)
            {
                EventArgs eArgs = new EventArgs();
                evArchiveReady(this, eArgs);
            }
            // Dependent DB and date fields are recomputed from the current control texts.
            if (sender != null && sender is Control)
            {
                UpdateDependentFields(sender);
            }
        }

        private void onMaskControl_Enter(object sender, EventArgs e)
        {
            // Kept so that setValueActMaskElement can write text into the control that last had
            // focus; a sender that is not a Control stores null.
            this.m_ActMaskCtrl = sender as Control;
        }

        #region Für Indexkarten aus:Woffice 

        /// <summary>
        /// <para>Determinate the aro of a V_SUCHTAB entry by UID_THIS.</para>
        /// <para>Fetch all Index Fields off for this ARO.</para>
        /// </summary>
        private void setAROfromHeftID()
        {
            // Three queries share one connection and one command, each with its parameters cleared
            // first: the ARO of the entry, the display path of that ARO, and the user's write
            // right on it.
            System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            String StrSQL = "select ARO from SYS_SUCHTAB where UID_THIS = ?";
            conn.Open();
            System.Data.Odbc.OdbcCommand oCommand = new System.Data.Odbc.OdbcCommand(StrSQL, conn);
            oCommand.Parameters.AddWithValue("@UID_THIS", m_strAktHeftID ?? "");
            System.Data.Odbc.OdbcDataReader odDR = null;
            String tmp = "";
            //Find the ARO for this HefteintragID (SYS_SUCHTAB)
            try
            {
                odDR = oCommand.ExecuteReader();
                // If the entry is not found, tmp stays empty, the following queries look up an
                // empty ARO, and the final setAro("") clears the mask.
                if (odDR.Read())
                {
                    tmp = odDR["ARO"].ToString();
                }
                //Build "Hard formatted text" (archive:room:folder)
                String FF = "";
                // Joins the folder with its archive and shelf to read the three descriptions for
                // the display path.
                StrSQL = "select  ARCHIVE.BESCHR as ab, REGALE.BESCHR as rb, ORDNER.BESCHR as ob from  ARCHIVE, REGALE, ORDNER where ORDNER.ANAME = ARCHIVE.ANAME and ORDNER.RNAME= REGALE.RNAME and ORDNER.ANAME= REGALE.ANAME and ORDNER.ARO = ?";
                odDR.Close();
                oCommand.CommandText = StrSQL;
                oCommand.Parameters.Clear();
                oCommand.Parameters.AddWithValue("@ARO", tmp);
                odDR = oCommand.ExecuteReader();
                if (odDR.Read())
                {
                    // The display path has the form archive:shelf:folder, for example "Archiv
                    // A:Regal 1:Ordner X".
                    FF = odDR["ab"].ToString() + ":" + odDR["rb"].ToString() + ":" + odDR["ob"].ToString();
                }
                m_strAktAroBesch = FF;

                odDR.Close();
                //Aro: Find UserRights for this ARO	
                StrSQL = "select V_BENUTZERRECHTE.SCHREIBEN as sr from V_BENUTZERRECHTE where V_BENUTZERRECHTE.ARO = ? and V_BENUTZERRECHTE.KUERZEL = ?";
                oCommand.CommandText = StrSQL;
                oCommand.Parameters.Clear();
                oCommand.Parameters.AddWithValue("@ARO", tmp);
                oCommand.Parameters.AddWithValue("@KUERZEL", Context.UserContext.Data.StrKuerzel ?? "");
                odDR = oCommand.ExecuteReader();
                if (odDR.Read())
                {
                    // The write right is true only when SCHREIBEN, upper-cased, is J. Without a
                    // row the previous value stays; setAro reads it again for a new ARO.
                    m_bAroWritable = string.Equals(odDR["sr"].ToString().ToUpper(), "J");
                }
            }
            catch (Exception eee)
            {
                MessageBox.Show("DB-Error(ARO)" + eee.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (odDR != null)
                {
                    odDR.Close();
                    odDR.Dispose();
                }
                oCommand.Cancel();
                oCommand.Dispose();
                conn.Close();
                conn.Dispose();
            }
            // Runs after cleanup, also after a database error, with whatever ARO had been found by
            // then.
            setAro(tmp);
        }

        //ensure the texfield has no text
        public void Reset()
        {
            // The combo text is reset inside Begin/EndUpdate.
            ucmbeFolders.BeginUpdate();
            ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
            ucmbeFolders.EndUpdate();
            m_strAktHeftID = string.Empty;
            // setAro(null) empties the field list and panels when a list exists and hides the
            // appended-fields tab.
            setAro(null);
        }

        /// <summary>
        /// Central switch to another folder or entry. For a non-empty ARO that differs from the
        /// current one it reloads the write right, client info and field descriptions. Then, for
        /// every non-empty ARO, it refills values and history, plus the info tab in read-only mode
        /// or the complex fields in capture mode, and rebuilds the mask. An empty ARO clears the
        /// list and the mask. The order is required: descriptions must exist before fillFields, and
        /// values must be filled before buildErfassung copies them into controls.
        /// </summary>
        private void setAro(string value)
        {
            // The focused control is forgotten because the mask is rebuilt below and the old
            // controls are discarded.
            m_ActMaskCtrl = null;
            if (!String.IsNullOrEmpty(value))
            {
                // For the same ARO the right, client info and descriptions are kept, but values
                // are still refilled, since the entry id may have changed.
                if (!String.Equals(m_strAktAro, value))
                {
                    System.Data.Odbc.OdbcConnection conn = null;
                    String StrSQL = "select V_BENUTZERRECHTE.SCHREIBEN as sr from V_BENUTZERRECHTE where V_BENUTZERRECHTE.ARO = ? and V_BENUTZERRECHTE.KUERZEL = ?";
                    System.Data.Odbc.OdbcCommand oCommand = null;
                    System.Data.Odbc.OdbcDataReader odDR = null;

                    try
                    {
                        conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                        oCommand = new System.Data.Odbc.OdbcCommand(StrSQL, conn);
                        oCommand.Parameters.AddWithValue("@ARO", value);
                        oCommand.Parameters.AddWithValue("@KUERZEL", Context.UserContext.Data.StrKuerzel ?? "");
                        conn.Open();
                        odDR = oCommand.ExecuteReader();
                        if (odDR.Read())
                        {
                            // The write right is assigned only when the user has a row for this
                            // ARO.
                            m_bAroWritable = string.Equals(odDR["sr"].ToString().ToUpper(), "J");
                        }
                    }
                    catch (System.Exception oEx)
                    {
                        MessageBox.Show("DB-Error(ARO)" + oEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    finally
                    {
                        if(odDR != null)
                        {
                            odDR.Close();
                            odDR.Dispose();
                        }
                        if(oCommand != null)
                        {
                            oCommand.Cancel();
                            oCommand.Dispose();
                        }
                        if(conn != null)
                        {
                            conn.Close();
                            conn.Dispose();
                        }
                    }



                    // The current ARO is updated even when the rights query failed.
                    m_strAktAro = value;
                    // Client info and descriptions are loaded in this order; the dependency map is
                    // built together with the descriptions.
                    setMandantInfo(m_strAktAro);
                    setFildsDescriptionList();
                }
                // Read-only mode loads the info tab from SYS_DMS_PRUEF; capture mode loads combo
                // entries and derived values instead.
                if (m_ReadOnly)
                {
                    
                    fillFields();
                    fillInfoTab();
                    FillHistorie();                 
                }
                else
                {
                    
                    fillFields();
                    FillComplexFields();
                    FillHistorie();
                }
                // Controls are rebuilt after the fill, so they show the freshly loaded values.
                buildErfassung();

                // The appended-fields tab is shown only with a current ARO, at least one appended
                // field and the in-mask flag off.
                UAManagement.Archiv.Feldbeschreibung oApendFeld = m_lFieldDescriptions.Where(f => f.Appended_Flag == 1).Cast<UAManagement.Archiv.Feldbeschreibung>().FirstOrDefault();
                bool bEnableAppendedFieldsTab = (!string.IsNullOrEmpty(m_strAktAro) && oApendFeld!=null && !_bSchowApendedFieldsInMask) ;
                ultraTabControl1.Tabs["AppendedFields"].Visible = bEnableAppendedFieldsTab;                
            }
            else if (m_lFieldDescriptions != null)
            {
                // Empty ARO with an existing list: the list is emptied and the mask rebuilt, which
                // leaves both panels without controls.
                m_strAktAro = "";
                m_lFieldDescriptions.Clear();
                buildErfassung();
                ultraTabControl1.Tabs["AppendedFields"].Visible = false;
            }
            else
            {
                ultraTabControl1.Tabs["AppendedFields"].Visible = false;
            }
        }

        private void setMandantInfo(string m_strAktAro)
        {
            // The client data are cleared first, so an ARO without client info leaves them empty.
            m_strARO_MandBeschreibung = "";
            m_strARO_MandNr = "";
            using (System.Data.Odbc.OdbcConnection oConn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                CAROFieldHelpers.GetMandInfo(m_strAktAro, out m_strARO_MandNr, out m_strARO_MandBeschreibung, (int)Context.SystemContext.Data.Fibu, oConn);
            }
            // Automatic client pre-fill is enabled only when a client number was found.
            m_bAutoMand = !string.IsNullOrEmpty(m_strARO_MandNr);
        }

        private void FillHistorie()
        {
            System.Data.Odbc.OdbcConnection conn = null;
            // The history control is cleared before loading, so an entry without history shows
            // nothing from the previous one.
            uaDocumentHistorieCtrl1.ResetData();
            conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
                Dralalio.CWFHistoryEntry[] historyEntries = Dralalio.Common.Archive.GetDmsHistoryExt(this.m_strAktHeftID, Context.SystemContext);
                // The history tab is visible only when the entry has at least one history entry.
                if (historyEntries.Length > 0)
                {
                    ultraTabControl1.Tabs["TabHistorie"].Visible = true;
                    uaDocumentHistorieCtrl1.LoadData(historyEntries, Context.SystemContext.Data.DBContext.ConnStrUD);
                }
                else
                {
                    ultraTabControl1.Tabs["TabHistorie"].Visible = false;
                }
                conn.Close();
            }
            catch (Exception)
            {
                // Exceptions propagate to the caller after the finally block has closed the
                // connection.
                throw;
            }
            finally
            {
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            ultraTabControl1.Update();
        }

        private void fillInfoTab()
        {
            // Info tab for the current entry in read-only mode. It reads one SYS_DMS_PRUEF row for
            // ARO and entry id and shows the project description, the history text, R1 to R7 in
            // labels ulR1 to ulR7, and the STEMPEL cost-center table. Without a row the tab is
            // hidden. Every exception is caught and ignored, and the tab keeps what was set up to
            // that point.
            ultraTabControl1.Tabs["TabInfo"].Visible = true;
            uteProjectMapping.ReadOnly = m_ReadOnly;
            uteHistory.ReadOnly = m_ReadOnly;

            System.Data.Odbc.OdbcConnection conn = null;
            // The query is parameterised with the current ARO and entry id; null values are sent
            // as empty strings.
            String StrSQL = "Select DMS_HISTORY,R1,R2,R3,R4,R5,R6,R7,STEMPEL,PROJ_NR,PROJ_BEZ from SYS_DMS_PRUEF where ARO=? and U_ID =?";
            System.Data.Odbc.OdbcCommand oCommand = null;
            System.Data.Odbc.OdbcDataReader odDR = null;

            try
            {
                conn = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                oCommand = new System.Data.Odbc.OdbcCommand(StrSQL, conn);
                oCommand.Parameters.AddWithValue("@ARO", m_strAktAro ?? "");
                oCommand.Parameters.AddWithValue("@U_ID", m_strAktHeftID ?? "");
                conn.Open();
                odDR = oCommand.ExecuteReader();

                if (odDR.Read())
                {
                    this.uteProjectMapping.Text = odDR["PROJ_BEZ"].ToString();
                    string s = odDR["DMS_HISTORY"].ToString();
                    this.uteHistory.Text = s.Replace("]\n", @"]\r\n");
                    // Column R<i> goes to label ulR<i> inside ultraGroupBox1, for i from 1 to 7.
                    for (int i = 1; i <= 7; i++)
                    {
                        string sLablename = string.Format("R{0}", i);
                        string sControlName = string.Format("ul{0}", sLablename);
                        Infragistics.Win.Misc.UltraLabel ul = ((ultraGroupBox1.Controls[sControlName]) as Infragistics.Win.Misc.UltraLabel);
                        if (odDR[sLablename] != null)
                        {
                            ul.Text = odDR[sLablename].ToString();
                        }
                        else
                        {
                            ul.Text = "";
                        }
                    }


                    // STEMPEL holds cost-center rows whose values are separated by '°'; as the
                    // existing example shows, a row ends with extra '°' so that every fifth '°'
                    // closes one row.
                    string sStempel = odDR["STEMPEL"].ToString();
                    //11111°2222°333°4444°°°
                    if (!string.IsNullOrEmpty(sStempel) && !string.Equals(sStempel, "°"))
                    {
                        //denormalize instance data and build string link projectnumber,plus description
                        sStempel = sStempel.Replace("°°°°°", "°°");
                        StringBuilder sb = new StringBuilder(sStempel);
                        // Traced with "11111°2222°333°4444°°°": the '°' characters sit at 5, 10,
                        // 14, 19, 20 and 21, so the fifth one is at 20. Substring(0, 21) then
                        // gives "11111°2222°333°4444°°", which fillListView trims by two
                        // characters to four values.
                        List<int> iList = getIndexListToChar('°', sb, 5);
                        if (iList.Count > 0)
                        {
                            List<string> sList = new List<string>();
                            int iS = -1;
                            int iCount = 0;
                            foreach (int i in iList)
                            {
                                // iCount is i - iS, so each segment runs from just after the
                                // previous fifth '°' up to and including the current one.
                                iCount = -(iS - i);// iS = 1 i=5
                                sList.Add(sStempel.Substring(iS + 1, iCount));
                                iS = i;
                            }
                            fillListView(sList);
                        }
                        // The cost-center tab is shown whenever the stamp is non-empty and not a
                        // single '°', even if no complete row was found.
                        ultraTabControl2.Tabs["TabCostCenters"].Visible = true;
                    }
                    else
                    {
                        ultraTabControl2.Tabs["TabCostCenters"].Visible = false;
                    }
                }
                else
                {
                    // Without a matching row the whole info tab is hidden.
                    ultraTabControl1.Tabs["TabInfo"].Visible = false;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (odDR != null)
                {
                    odDR.Close();
                    odDR.Dispose();
                }
                if (oCommand != null)
                {
                    oCommand.Cancel();
                    oCommand.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            ultraTabControl1.Update();
        }

        //Method fills ListView with costcenter data
        private void fillListView(List<string> strlZeilen)
        {

            //Columnheader Build section
            StringBuilder sBLine1 = new StringBuilder(strlZeilen[0]);
            // The first segment holds the headers. Trimming two characters removes its trailing
            // '°°', and splitting on '°' gives the main column text followed by the sub-item
            // column names. For "11111°2222°333°4444" the main column is 11111 and the sub-item
            // columns are 2222, 333 and 4444.
            sBLine1.Length = sBLine1.Length - 2;
            //0 size 5 columns separator
            //12°34°56°78°°°
            //0   ^   ^    ^
            string[] columns1 = sBLine1.ToString().Split(new char[] { '°' });
            // One sub-item column for each value after the first.
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] subItems = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[columns1.Length - 1];
            for (int i = 0; i < subItems.Length; i++)
            {
                Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn column = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn(columns1[i + 1]);
                column.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
                column.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
                column.Text = columns1[i + 1];
                column.Key = columns1[i + 1];
                subItems[i] = column;
            }

            // Old items and columns are removed inside Begin/EndUpdate before the new ones are
            // added, so the list redraws once.
            this.ulvCostCenters.BeginUpdate();
            if (ulvCostCenters.Items != null && ulvCostCenters.Items.Count != 0)
            {
                ulvCostCenters.Items.Clear();
            }
            if (ulvCostCenters.SubItemColumns != null && ulvCostCenters.SubItemColumns.Count != 0)
            {
                ulvCostCenters.SubItemColumns.Clear();
            }

            ulvCostCenters.MainColumn.Text = columns1[0];
            this.ulvCostCenters.SubItemColumns.AddRange(subItems);
            this.ulvCostCenters.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeThenFillSpace;//Fill list column width

            //Fill ListeViewIteems
            for (int j = 1; j < strlZeilen.Count; j++)
            {
                StringBuilder sBLine = new StringBuilder(strlZeilen[j]);
                // Each later segment is one row, again trimmed by its trailing '°°'.
                sBLine.Length = sBLine.Length - 2;
                string[] linieColumns = sBLine.ToString().Split(new char[] { '°' });
                Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem = new Infragistics.Win.UltraWinListView.UltraListViewItem();
                this.ulvCostCenters.Items.Add(ultraListViewItem);
                // The first value is the item itself and values 1 to 3 fill the first three
                // sub-items, so every row needs at least four values and the header needs at least
                // three sub-item columns.
                ultraListViewItem.Value=linieColumns[0];
                ultraListViewItem.SubItems[0].Value=linieColumns[1];
                ultraListViewItem.SubItems[1].Value=linieColumns[2];
                ultraListViewItem.SubItems[2].Value=linieColumns[3];
            }
            this.ulvCostCenters.EndUpdate();
        }

        private static List<int> getIndexListToChar(char searchChar, StringBuilder sbStempel, int iOccurrence)
        {
            // Returns positions of searchChar in sbStempel: all of them when iOccurrence is 0,
            // otherwise every iOccurrence-th one. A negative iOccurrence never matches and gives
            // an empty list.
            int iOccurenceCurrent = 1; //iCacheCounter
            bool bGetAllOccurence = false;
            if (iOccurrence == 0) //iCacheType == 0
            {
                bGetAllOccurence = true;
            }
            List<int> listOfOccurence = new List<int>();
            if (bGetAllOccurence)
            {
                for (int i = 0; i < sbStempel.Length; i++)
                {
                    if (sbStempel[i] == searchChar)
                    {
                        listOfOccurence.Add(i);
                    }
                }
            }
            else
            {
                // Example with iOccurrence 5: in "a°b°c°d°e°f°g°h°i°j°" the positions of the fifth
                // and tenth '°' are returned.
                for (int i = 0; i < sbStempel.Length; i++)
                {
                    if (sbStempel[i] == searchChar)
                    {
                        if (iOccurenceCurrent == iOccurrence)
                        {
                            listOfOccurence.Add(i);
                            // The counter is set to 0 and then incremented to 1 on the next line,
                            // so counting starts again for the next group.
                            iOccurenceCurrent = 0;
                        }
                        iOccurenceCurrent++;
                    }
                }
            }
            return listOfOccurence;
        }

        #endregion

        #region public methods

        /// <summary>
        /// called from another form to show the index of a filing entry
        /// </summary>
        /// <param name="strHeftungID"></param>
        public void showIndex(String strHeftungID)
        {
            // Everything requires a connection string; without one only an error message is shown.
            if (!String.IsNullOrEmpty(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                //HefteintragID 
                if (String.IsNullOrEmpty(strHeftungID))
                {
                    //clear the control
                    dinamicPanel.Controls.Clear();
                    // An empty id clears the main panel and the history at once.
                    ResetHistory();
                }
                //Build the control only if new entry is no equal to current entry
                if (!String.Equals(m_strAktHeftID, strHeftungID))
                {
                    // Only a different id reloads, so showing the same id again keeps the mask and
                    // its edits. Switching to an empty id runs the lookup with an empty id, which
                    // finds no ARO and ends in setAro clearing the fields.
                    m_strAktHeftID = strHeftungID;
                    setAROfromHeftID();
                    ucmbeFolders.BeginUpdate();
                    // The combo shows the display path as text rather than selecting a list item.
                    ucmbeFolders.Text = m_strAktAroBesch;
                    ucmbeFolders.EndUpdate();
                }
            }
            else
            {
                // Shown instead of loading when no connection string is configured.
                MessageBox.Show("Keine Verbindung zur Datenbank. Connectionstring fehlt.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Load handler with no action; the mask is built through showIndex, the folder combo and
        /// InitErfassung.
        /// </summary>
        public void ErfassungCtrlUlta_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Init Folder List on UserContext
        /// Set collection to combobox list
        /// </summary>
        public void InitErfassung()
        {
            #region section tabs

            // In read-only mode the Info tab is shown and the tabs get their captions; in capture
            // mode the Info tab is hidden.
            if (m_ReadOnly)
            {
                ultraTabControl1.BeginUpdate();
                ultraTabControl1.Tabs["TabInfo"].Visible = true;
                ultraTabControl1.Tabs["TabInfo"].Text = "Info";

                ultraTabControl2.BeginUpdate();
                ultraTabControl2.Tabs["TabHistory"].Text = "Historie";
                ultraTabControl2.Tabs["TabCostCenters"].Text = "Kostenstellen";
                ultraTabControl2.EndUpdate();
                ultraTabControl1.EndUpdate();
            }
            else
            {
                ultraTabControl1.Tabs["TabInfo"].Visible = false;
            }

            // With appended fields shown in the mask, their separate tab is hidden.
            if (_bSchowApendedFieldsInMask)
            {
                ultraTabControl1.Tabs["AppendedFields"].Visible = false;
            }

            #endregion

            // The folder list is filled only when there is a connection string and the user
            // context provides accessible AROs.
            if (!string.IsNullOrEmpty(Context.SystemContext.Data.DBContext.ConnStrUD) && initFolderFullNames())
            {
                ucmbeFolders.BeginUpdate();
                // The combo and the select button follow the read-only mode.
                ucmbeFolders.ReadOnly = m_ReadOnly;
                ubtnSelectAro.Enabled = !m_ReadOnly;
                List<ValueListItem> li = new List<ValueListItem>();
                
                foreach (var item in m_dictFoderFullNames)
                {
                    // Each item's data value is the ARO name and its display text the folder name;
                    // ucmbeFolders_SelectionChanged passes the data value to setAro.
                    ValueListItem oValueLIstItem = new ValueListItem(item.Key, item.Value);
                    li.Add(oValueLIstItem);
                }
                
                // Items are appended to what the combo already holds; nothing is cleared here.
                ucmbeFolders.Items.AddRange(li.ToArray());
                ucmbeFolders.EndUpdate();
            }
        }
        #endregion

        #region Subroutines
        void feld_Leave(object sender, EventArgs e)
        {
            // Leaving a date or DB field recomputes the fields that depend on it.
            UpdateDependentFields(sender);
        }
        /// <summary>
        /// <para>For each of the fields the sender-field depends of</para>
        /// <para>update it's values.</para>
        /// </summary>
        private void UpdateDependentFields(object sender)
        {
            // Recomputes the fields that depend on the sender's field, using the fact that each
            // control is named after its field. For example, if "Betrag" lists "Datum" in
            // DependentOn, leaving the Datum control recomputes Betrag. Only DB_FELD and DATUM
            // dependents are recomputed, from the current control texts. The result goes into the
            // control text, not into the description's Value.
            if(sender is Control)
            {
                var controlSender = sender as Control;
                string sName = controlSender.Name;
                // m_dicDependencys maps a field name to the names of the fields that depend on it;
                // a field without dependents does nothing.
                if (m_dicDependencys.ContainsKey(sName))
                {
                    foreach (var sDependency in m_dicDependencys[sName])
                    {
                        Feldbeschreibung ofieldDescrp = m_lFieldDescriptions.Find(fieldDescr => string.Equals(fieldDescr.szName, sDependency));
                        if (ofieldDescrp != null)
                        {
                            Panel  panelControls = null;
                            // The dependent's control is looked up on the appended panel or the
                            // main panel according to Appended_Flag; an empty panel is skipped.
                            if (ofieldDescrp.Appended_Flag == 1)
                            {
                                panelControls = this._panelAppendedFields;                                
                            }
                            else
                            {
                                panelControls = this.dinamicPanel;
                            }

                            if(panelControls.Controls.Count >0)
                            {
                                // Each recomputation takes a fresh snapshot of all control texts,
                                // so values changed earlier in the same loop are included.
                                if(ofieldDescrp.art == (int)Feldbeschreibung.eArt.DB_FELD)
                                {
                                    Dictionary<string, string> dicIndexFieldesValue = GetTempFieldDictionary();
                                    var controlList = panelControls.Controls.Find(ofieldDescrp.szName, false);
                                    if(controlList.Length>0)
                                    {                                       
                                        controlList[0].Text = CAROFieldHelpers.GetDBFieldValue(ofieldDescrp, dicIndexFieldesValue);
                                    }
                                }
                                else if(ofieldDescrp.art == (int)Feldbeschreibung.eArt.DATUM)
                                {
                                    Dictionary<string, string> dicIndexFieldesValue = GetTempFieldDictionary();
                                    var controlList = panelControls.Controls.Find(ofieldDescrp.szName, false);
                                    if (controlList.Length > 0)
                                    {
                                        controlList[0].Text = CAROFieldHelpers.GetDateFieldValue(ofieldDescrp, dicIndexFieldesValue, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //current temp value version dictionary
        private Dictionary<string, string> GetTempFieldDictionary()
        {
            // Snapshot of the current control texts by field name, skipping fields with kind 0; it
            // returns an empty map when there is no field list.
            Dictionary<string, string> dictReturn = new Dictionary<string, string>();
            if(m_lFieldDescriptions == null)
            {
                return dictReturn;
            }

            Panel controlsParentPanel = null;
            foreach (Feldbeschreibung ofieldDescrp in m_lFieldDescriptions)
            {
                if (ofieldDescrp.art == 0)
                {
                    continue;
                }
                #region read value from the field control
                // The panel is chosen by Appended_Flag alone, independent of the in-mask flag.
                if (ofieldDescrp.Appended_Flag == 1)
                {
                    controlsParentPanel = this._panelAppendedFields;                    
                }
                else
                {
                    controlsParentPanel = this.dinamicPanel;
                }
                if (controlsParentPanel.Controls.Count > 0)
                {
                    // Requires a control of the field's name on its panel whenever that panel has
                    // controls; an empty Find result makes [0] throw. With duplicate names the
                    // last text wins.
                    string sFieldValue = controlsParentPanel.Controls.Find(ofieldDescrp.szName, false)[0].Text.ToString();
                    if (dictReturn.ContainsKey(ofieldDescrp.szName))
                    {
                        dictReturn[ofieldDescrp.szName] = sFieldValue;
                    }
                    else
                    {
                        dictReturn.Add(ofieldDescrp.szName, sFieldValue);
                    }
                }
                #endregion  
            }         

            return dictReturn;
        }

        public UADocIndex getCapchedIndex()
        {
            // Collects the edited index. For each field whose control exists, the control text is
            // copied back into Value when it differs, and the index is marked as changed. The
            // result holds every field name with its Value, plus the ARO. Returns null when no
            // field list exists.
            Dictionary<string, string> dictReturn = new Dictionary<string, string>();
            if (m_lFieldDescriptions == null)
            {
                return null;
            }

            Panel controlsParentPanel = null;
            foreach (Feldbeschreibung ofieldDescrp in m_lFieldDescriptions)
            {
                // Appended fields are read from the tab panel only while they are not shown in the
                // main mask.
                if (ofieldDescrp.Appended_Flag == 1 && !_bSchowApendedFieldsInMask)
                {
                    controlsParentPanel = this._panelAppendedFields;
                }
                else
                {
                    controlsParentPanel = this.dinamicPanel;
                }

                // Fields of kind 0 or without a control keep their stored Value.
                if (ofieldDescrp.art != 0 && controlsParentPanel.Controls.Find(ofieldDescrp.szName, false).Length > 0)
                {
                   
                    string controlvalue = controlsParentPanel.Controls.Find(ofieldDescrp.szName, false)[0].Text.ToString();                    
                    if (!string.Equals(ofieldDescrp.Value, controlvalue))
                    {
                        //value has changed by user input
                        m_bIndexChanged = true;
                        // The edited text becomes the field's Value, so later calls compare
                        // against it and printIndex prints it.
                        ofieldDescrp.Value = controlvalue;
                    }
                }
                // Add throws on a duplicate field name, so names must be unique within the list.
                dictReturn.Add(ofieldDescrp.szName, ofieldDescrp.Value);
            }
            return new UADocIndex()
            {
                IndexFields = dictReturn,
                FolderNameIntern = m_strAktAro
            };
        }

        public bool printIndex()
        {

            // Writes an HTML table of field names and stored Values, not current control texts,
            // for the current entry. Returns false when no entry is shown.
            if (!String.IsNullOrEmpty(m_strAktHeftID))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"");
                sb.AppendLine("\"http://www.w3.org/TR/html4/loose.dtd\">");
                sb.AppendLine("<html>");
                sb.AppendLine("<head>");
                sb.AppendLine("<title>Beschreibung der Seite</title>");
                sb.AppendLine("<meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\">");
                sb.AppendLine("</head>");
                sb.AppendLine("<body>");
                sb.AppendLine("\t<div style=\"position:absolute; top:30px; left:10px; min-width:800px;\">");
                // The entry id and the field values are inserted into the HTML as they are.
                sb.AppendLine("\t<h1 style =\"text-align:center\">HeftungsID: " + m_strAktHeftID + "</h1>");
                sb.AppendLine("\t<table cellspacing=\"0\" cellpadding =\"3\" style=\"table-layout:fixed; \" border = \"1\" width = \"625px\">");
                sb.AppendLine("\t\t<tr style>");
                sb.AppendLine("\t\t\t<td style=\"width:25%\"><span><strong>Feldname</strong></span></td>");
                sb.AppendLine("\t\t\t<td ><span><strong>Feldinhalt</strong></span></td>");
                sb.AppendLine("\t\t</tr>");
                foreach (Feldbeschreibung f in m_lFieldDescriptions)
                {
                    sb.AppendLine("\t\t<tr>");
                    sb.AppendLine("\t\t\t<td style=\"width:200px\">" + f.szName + " </td>");
                    // An empty value is printed as a non-breaking space so that the cell keeps its
                    // height.
                    if (!String.IsNullOrEmpty(f.Value))
                    {
                        sb.AppendLine("\t\t\t<td>" + f.Value + "</td>");
                    }
                    else
                    {
                        sb.AppendLine("\t\t\t<td>&nbsp;</td>");
                    }
                    sb.AppendLine("\t\t</tr>");
                }
                sb.AppendLine("\t</table>");
                sb.AppendLine("\t</div>");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
                // The file is named after the entry id in the folder from getTMP, and WriteAllText
                // replaces an existing file of that name.
                System.IO.File.WriteAllText(getTMP() + "\\" + m_strAktHeftID + ".htm", sb.ToString());
                return true;
            }
            return false;
        }

        public bool printInfo()
        {
            // Returns true when an entry is shown; no output is produced.
            if (!String.IsNullOrEmpty(m_strAktHeftID))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Background information annotating the set date.
        /// </summary>
        public Nullable<DateTime> FirstFileCreationTime
        {
            get
            {
                return _dtFirstFileCreation;
            }
            set
            {
                _dtFirstFileCreation = value;
            }
        }

        /// <summary>
        /// Is it allowed to add pages to an archive?
        /// </summary>
        public bool ArchiveAddable
        {
            get
            {
                return m_bArchiveAddable;
            }
        }

        /// <summary>
        /// Has the index been changed by the user?
        /// </summary>
        public bool IndexChanged
        {
            get
            {
                return m_bIndexChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mask is readonly
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.m_ReadOnly;
            }
            set
            {
                // Continues only when the new value differs from the current one: m_ReadOnly ==
                // !value. From true set to false, the test is true == true and the mask is
                // rebuilt.
                if (m_ReadOnly == (value == false))
                {
                    ucmbeFolders.BeginUpdate();
                    this.m_ReadOnly = value;
                    //Rebuild Mask 
                    if (m_lFieldDescriptions != null)
                    {
                        // The mask is rebuilt from the values already loaded; switching modes does
                        // not refill values or load combo entries.
                        buildErfassung();
                    }
                    else
                    {
                        ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;
                    }
                    ucmbeFolders.ReadOnly = m_ReadOnly;
                    ubtnSelectAro.Enabled = !m_ReadOnly;
                    ucmbeFolders.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Gets the current ARO Name
        /// </summary>
        public string CurrentARO
        {
            get
            {
                return m_strAktAro;
            }
        }

        /// <summary>
        /// Gets the current Index ID
        /// </summary>
        public string StrAktHeftID
        {
            get
            {
                return m_strAktHeftID;
            }
        }

        bool isDesignMode()
        {
            return this.DesignMode;
        }

        /// <summary>
        /// Gets FeldbeschreibungenListe from ARO
        /// </summary>
        /// <param name="sARO">ARO = Archiv/Ordner/object</param>
        /// <returns>List with folder's index descripion</returns>
        public List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO)
        {
            // The first request for an ARO opens a connection and loads all field descriptions
            // sorted; later requests use the cache.
            if (!this._AroFields.ContainsKey(sARO))
            {
                using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    this._AroFields[sARO] = CAROFieldHelpers.
                        GetFildsDescriptionListSorted(sARO, conn, false, CAROFieldHelpers.FieldSelectType.All);
                }
            }

            // Returns a new list each time, but the Feldbeschreibung objects in it are the cached
            // ones, so values written into them remain in the cache.
            return new List<Feldbeschreibung>(this._AroFields[sARO]);
        }

        /// <summary>
        /// Maps a field name to the names of the fields that list it in DependentOn. A field
        /// "Betrag" depending on "Datum" and "Konto" gives Datum → [Betrag] and Konto → [Betrag].
        /// </summary>
        private Dictionary<string, List<string>> m_dicDependencys = new Dictionary<string, List<string>>();
        private void setFildsDescriptionList()
        {
            // Loads the descriptions for the current ARO; setAro calls this only after m_strAktAro
            // has been set.
            m_lFieldDescriptions = GetFildsDescriptionListSorted(m_strAktAro);

            //Build Dependency List
            m_dicDependencys = new Dictionary<string, List<string>>();
            // The map is rebuilt from scratch, so dependencies of the previous ARO do not remain.
            foreach (var descrie in m_lFieldDescriptions)
            {
                if (descrie.DependentOn.Count != 0)
                {
                    foreach (var dependentField in descrie.DependentOn)
                    {
                        if (m_dicDependencys.ContainsKey(dependentField))
                        {
                            m_dicDependencys[dependentField].Add(descrie.szName); //dependent on has new member 
                        }
                        else
                        {
                            List<string> dependentFields = new List<string>();
                            dependentFields.Add(descrie.szName);
                            m_dicDependencys.Add(dependentField, dependentFields);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// This is a dictionary with all AROs the current User has access to.
        /// </para>
        /// <para>
        /// AROs are keys, Folders the values.
        /// </para>
        /// </summary>
        public Dictionary<string, string> UserAccessibleAROs
        {
            get
            {
                // Returns null when the user context has no map; InitErfassung then leaves the
                // folder combo empty.
                if (this.Context.UserContext.Data.UserAccessibleAROs == null)
                {
                    return null;
                }
                // A new dictionary, so changes by callers do not reach the user context's map.
                return new Dictionary<string, string>(this.Context.UserContext.Data.UserAccessibleAROs);
            }
        }

        public bool FieldRightEnabled
        {
            get
            {
                return m_FieldRightEnabled;
            }
            set
            {
                m_FieldRightEnabled = value;
            }
        }

        private void SetFieldRightState()
        {
            // Field rights count as enabled when SYSPARA_ contains a row named FR with INT_WERT 1.
            string strUserKbz = string.Format("select INT_WERT from SYSPARA_ where NAME='FR' AND INT_WERT=1");
            System.Data.Odbc.OdbcConnection connection = new System.Data.Odbc.OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD);
            connection.Open();
            System.Data.Odbc.OdbcCommand o_command = new System.Data.Odbc.OdbcCommand(strUserKbz, connection);
            System.Data.Odbc.OdbcDataReader odDR = o_command.ExecuteReader();
            // Read returns true exactly when such a row exists.
            m_FieldRightEnabled = odDR.Read();
            odDR.Close();
            connection.Close();
        }

        #endregion

        /// <summary>
        /// Inits the m_dictFoderOName
        /// </summary>
        /// <returns>true if it suceeds or false if it fails</returns>
        private bool initFolderFullNames()
        {
            // Takes a copy of the accessible AROs and reports whether there is one.
            m_dictFoderFullNames = UserAccessibleAROs;
            return m_dictFoderFullNames != null;
        }

        #region Aro Select Control Events

        private void ucmbeFolders_SelectionChanged(object sender, EventArgs e)
        {
            // Without a selected item, listeners are only notified.
            if (ucmbeFolders.SelectedItem != null)
            {
                // A data value that is not a string gives null, and setAro then clears the mask.
                setAro(ucmbeFolders.SelectedItem.DataValue as string);
            }
            // Listeners are notified after the new ARO is loaded.
            if (evArchiveReady != null)
            {
                EventArgs eArgs = new EventArgs();
                evArchiveReady(this, eArgs);
            }
        }

        private void ubtnSelectAro_Click(object sender, EventArgs e)
        {
            // Lets the user pick an ARO in a dialog, selects the matching combo item, loads the
            // ARO and reports it through ArchiveSelected.
            AROFilter dlg = new AROFilter();

            // The dialog gets the same ARO-to-folder map that fills the combo.
            dlg.DictFoderFullNames = this.m_dictFoderFullNames;

            if (dlg.ShowDialog() == DialogResult.OK)
            {

                // Starts at 0, so when no item matches, the first item is selected; when several
                // match, the last one wins.
                int nListIndexSet = 0;
                string sAro = dlg.SelectedAro;
                for (int i = 0; i < this.ucmbeFolders.Items.Count; i++)
                {
                    if (Object.Equals(ucmbeFolders.Items[i].DataValue, sAro))
                    {
                        nListIndexSet = i;
                    }
                }
                // The range check fails only for an empty combo, where index 0 is not valid.
                if (nListIndexSet > -1 && nListIndexSet < ucmbeFolders.Items.Count)
                {
                    this.ucmbeFolders.BeginUpdate();
                    this.ucmbeFolders.SelectedIndex = nListIndexSet;
                    this.ucmbeFolders.EndUpdate();
                }
                // The dialog's ARO is loaded directly, whichever combo item ended up selected.
                setAro(dlg.SelectedAro);
                if (ArchiveSelected != null)
                {
                    // Listeners receive the ARO that is current after setAro, which is empty if
                    // the dialog returned an empty ARO.
                    ArchiveSelected(m_strAktAro);
                }
            }
        }
        #endregion

        /// <summary>
        /// Receives the internal ARO name.
        /// </summary>
        public delegate void ArchiveSelectedEventHandler(string ARO);
        public event ArchiveSelectedEventHandler ArchiveSelected;


        public bool hasFocusMaskElement()
        {
            // Text can be placed only into a focused mask control while the mask is editable.
            return m_ActMaskCtrl != null && !m_ReadOnly;
        }

        public bool setValueActMaskElement(TextAreaSelectedEventArgs args)
        {
            // Writes recognized text into the focused control, choosing the handling by the
            // control's runtime class name. Returns true whenever a control was focused, even
            // after a caught exception; it returns false when none is focused or the date text is
            // empty or not recognized.
            bool bResult = false;
            if (m_ActMaskCtrl != null)
            {
                Type ty = m_ActMaskCtrl.GetType();
                string txt = args.SLText;
                try
                {
                    // Tree boxes and unknown control types are left unchanged but still count as
                    // handled.
                    switch (ty.Name)
                    {                        
                        case "ErfassUltraTreeBox":
                            break;
                        case "ErfassUltraTextEdit":
                            // A multi-line text field gets the multi-line text MLText; every other
                            // text box gets the single-line text SLText.
                            Feldbeschreibung f = Feldbeschreibung.FindByName(this.m_lFieldDescriptions, m_ActMaskCtrl.Name);
                            if (f !=null && f.art == (int)Feldbeschreibung.eArt.MEMO_MULTI)
                            {
                                (m_ActMaskCtrl as ErfassUltraTextEdit).Value = (args.MLText);
                            }
                            else
                            {
                                (m_ActMaskCtrl as ErfassUltraTextEdit).Value = (txt);
                            }
                            break;
                        case "CErfasUltraComboBox":
                            (m_ActMaskCtrl as CErfasUltraComboBox).Value = (txt);
                            break;
                        case "ErfassUltraTimePick":
                            // An empty selection is rejected for date pickers without a message.
                            if (txt == "")
                            {
                                return false;
                            }
                            // Accepts day, month and four-digit year, or four-digit year, month
                            // and day, with one separator character other than '|' between the
                            // parts.
                            Regex pattern = new Regex(@"((?<day>\d{1,2})(?!\|).(?<month>\d{1,2})(?!\|).(?<year>\d{4}))|((?<year>\d{4})(?!\|).(?<month>\d{1,2})(?!\|).(?<day>\d{1,2}))");
                            MatchCollection matches = pattern.Matches(txt);
                            if (matches.Count > 0)
                            {
                                DateTime dtMaskDate;
                                DateTime dtCompare = new DateTime(1900, 1, 1);
                                // The first match is rewritten as year-month-day with the digits
                                // as captured, so the order no longer depends on the input.
                                txt = string.Format("{0}-{1}-{2}", matches[0].Groups["year"],
                                    matches[0].Groups["month"],
                                    matches[0].Groups["day"]);
                                
                                if (DateTime.TryParse(txt, out dtMaskDate))
                                {
                                    if (dtMaskDate < dtCompare)
                                    {
                                        // A parsed date before 1900-01-01 is replaced by that
                                        // date; a text that does not parse is still assigned as
                                        // rewritten.
                                        txt = "1900-01-01";
                                    }
                                }
                            }
                            else
                            {
                                // Text without a recognizable date shows a message and leaves the
                                // picker unchanged.
                                System.Windows.Forms.MessageBox.Show("Kein gültiges Datum.");
                                return false;
                            }

                            ((m_ActMaskCtrl as ErfassUltraTimePick)).Text = (txt);
                            break;
                        default:
                            //Control is not supported
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Assignment errors are only shown; the method still reports success
                    // afterwards.
                    MessageBox.Show(ex.Message);
                }
                bResult = true;
            }
            return bResult;
        }

        #region HistoryTab

        private void ResetHistory()
        {
            // Hides the history tab and clears its data; showIndex calls this for an empty id.
            ultraTabControl1.Tabs["TabHistorie"].Visible = false;
            uaDocumentHistorieCtrl1.ResetData();
        }

        #endregion

        #region UVComponentEvents
        //Event Subscriber list
        public event EventHandler evArchiveReady;     
        #endregion

        private void ucmbeFolders_ValueChanged(object sender, EventArgs e)
        {


        }

        private void ucmbeFolders_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised with the committed combo value, or with an empty string when validation finds no
        /// value.
        /// </summary>
        public event ArchiveSelectedEventHandler SelectedArchiveChanged;
        private void ucmbeFolders_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string sArchiveName = String.Empty;
            // Without a value no event is raised here; ucmbeFolders_Validating covers that case.
            if (ucmbeFolders.Value != null)
            {
                sArchiveName = ucmbeFolders.Value.ToString();
                if(SelectedArchiveChanged !=null)
                {
                    SelectedArchiveChanged(sArchiveName);
                }      
            }
        }

        private void ucmbeFolders_Validating(object sender, CancelEventArgs e)
        {
            // A combo without a value reports an empty ARO to listeners when it is validated.
            if (ucmbeFolders.Value == null)
            {
                if (this.SelectedArchiveChanged != null)
                {
                    this.SelectedArchiveChanged("");
                }
            }
        }
    }
}
