/*
 * Lets the user create or edit a named mask made of two field lists, a search list and a display
 * list, and writes both through CUASearchMask. On load, field names come over ODBC from FELDER
 * joined with the user's folder table. They are filtered, extended with fixed pseudo-fields and
 * relabelled from the optional static config, and whatever the active list does not yet hold is
 * offered in lbSysFelder. Both tabs share one working list, _MaskFieldsList, and _enMaskTyp says
 * which list it currently holds. A tab switch stores the working list into _SearchMaskFieldsList
 * or _DisplayMaskFieldsList and loads the other one. Moving, reordering and value editing all act
 * on the working list and then rebuild the remaining-fields list; saving stores the active list,
 * numbers positions, converts values to storage form and writes both lists.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinSchedule;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using UAManagement.Archiv;
using Dralalio.Context;
using common_cs;
using UAManagement;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace UAMaskSearch
{
    public partial class DlgSearchMaskEdit : Form
    {
        /// <summary>
        /// Tells which of the two stored lists the shared working list currently holds. SEARCH_MSK
        /// is the first member, so a fresh _enMaskTyp starts as SEARCH_MSK and the dialog begins in
        /// search-mask mode.
        /// </summary>
        private enum enMaskType
        {
            SEARCH_MSK,
            DISP_MSk
        }

        /// <summary>
        /// Flag: die aktuelle Masken(Maske, Recherchemaske), ist Anzeigemaske oder aber Suchmaske
        /// </summary>
        private enMaskType _enMaskTyp;

        /// <summary>
        /// Returns the header passed to the constructor. After a successful save of a new mask it
        /// returns a header built from the trimmed name and the user code; otherwise it stays null
        /// for a new mask.
        /// </summary>
        public CUASearchMaskHeaderInfo ActiveMaskHeader
        {
            get
            {
                return _sSelectedMask;
            }
        }
        /// <summary>
        /// Null means a new mask is being created. DoSave reads it to choose the owner and fills it
        /// after a successful first save.
        /// </summary>
        private CUASearchMaskHeaderInfo _sSelectedMask;

        /// <summary>
        /// Every field that can be offered, after technical columns are dropped and the fixed
        /// pseudo-fields are inserted. RefreshRestSysFielList always rebuilds the offer list from
        /// this.
        /// </summary>
        private BindingList<SEARCH_FIELD>           _AllFieldsList;
        /// <summary>
        /// Fresh copies of the _AllFieldsList entries not yet in the working list, bound to
        /// lbSysFelder. The list object is replaced on every refresh, so hold no reference to it
        /// across calls.
        /// </summary>
        private BindingList<SEARCH_FIELD>           _RestSysFieldsList;
        /// <summary>
        /// Working list of the active tab. Fields are added, removed and reordered here, and the
        /// grid and lbMaske show it.
        /// </summary>
        private BindingList<SEARCH_FIELD>           _MaskFieldsList;
        /// <summary>
        /// Stored search fields. It is current only while the display tab is active or after DoSave
        /// has copied the working list back.
        /// </summary>
        private BindingList<SEARCH_FIELD>           _SearchMaskFieldsList;
        /// <summary>
        /// Stored display fields, filled on load of an existing mask and on each switch away from
        /// the display tab.
        /// </summary>
        private BindingList<SEARCH_FIELD>           _DisplayMaskFieldsList;
        /// <summary>
        /// Names of existing masks. DoSave compares the trimmed new name against it, and only while
        /// the name box is editable.
        /// </summary>
        private List<string>                        _slMaskNames;
        private Dralalio.Context.FIBU              _fibu;
        private string _sUserKuerzel;
        private string _sConnString;
        /// <summary>
        /// Optional source of display labels. Entries are matched to fields by name without regard
        /// to case, and the first match wins.
        /// </summary>
        private FieldInputMaskConfig _staticMaskConfig;
        /// <summary>
        /// Internal folder value kept while the Archivordner field shows a description.
        /// ConvertSearchFields4DBSave writes it back before saving, so it is a single slot for the
        /// whole dialog.
        /// </summary>
        private string _sAroIntern;
        /// <summary>
        /// Selected lbMaske indices kept while the search tab is active, so they can be restored on
        /// returning to the display tab.
        /// </summary>
        List<int> _nlDisplayMaskSelctedIndex = new List<int>();
        /// <summary>
        /// Selected grid row indices kept while the display tab is active, so they can be
        /// reselected on returning to the search tab.
        /// </summary>
        List<int> _nlSearchMaskSelectedIndex = new List<int>();
        private enMaskType _enMaskTypOld;
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public DlgSearchMaskEdit()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Konstruktor mit Parametern
        /// </summary>
        /// <param name="sMaskHeader"></param>
        /// <param name="slMaskNames"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnectionString"></param>
        /// <param name="fibu"></param>
        public DlgSearchMaskEdit(CUASearchMaskHeaderInfo sMaskHeader, List<string> slMaskNames, string sUserKuerzel, 
            string sConnectionString, Dralalio.Context.FIBU fibu, FieldInputMaskConfig staticMaskConfig)
        {
            // Controls must exist before edMaskName is touched below.
            InitializeComponent();

            _sUserKuerzel = sUserKuerzel;
            _sConnString = sConnectionString;
            _fibu = fibu;

            _sSelectedMask = sMaskHeader;
            // A null list is replaced by an empty one so the Contains check in DoSave needs no
            // null test.
            if (slMaskNames == null)
                _slMaskNames = new List<string>();
            else
                _slMaskNames = slMaskNames;

            _staticMaskConfig = staticMaskConfig;

            //ICH will die Maske editieren 
            if (sMaskHeader != null)
            {
                // Editing an existing mask locks its name. Because DoSave runs the duplicate-name
                // check only while edMaskName is enabled, an existing mask can be saved again
                // under its own name.
                edMaskName.Text = sMaskHeader.Name;
                edMaskName.Enabled = false;
            }
        }

        
        /// <summary>
        /// Einmaliger Start nach Instanziierung des Fenster-Objektes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgSearchMaskEdit_Load(object sender, EventArgs e)
        {
            // These lists must exist before LoadAllSearchableFields runs, because its final
            // refresh reads _MaskFieldsList; for a new mask this empty list becomes the working
            // list.
            _RestSysFieldsList = new BindingList<SEARCH_FIELD>();
            _MaskFieldsList = new BindingList<SEARCH_FIELD>();
            _SearchMaskFieldsList = new BindingList<SEARCH_FIELD>();
            _DisplayMaskFieldsList = new BindingList<SEARCH_FIELD>();

            // Passing true adds A_Name, A_Datum and A_Zeit, which the SQL excludes, so they appear
            // once each.
            LoadAllSearchableFields(true);
            // LoadAllSearchableFields replaces _RestSysFieldsList several times; this binds
            // whatever list it left behind.
            lbSysFelder.DataSource = _RestSysFieldsList;
        }

        /// <summary>
        /// Verfügbare Felder als Liste laden, für Pre-Filterung und Anzeige von Möglichkeiten
        /// </summary>
        /// <param name="bWhithSysFields"></param>
        private void LoadAllSearchableFields(bool bWhithSysFields)
        {
            // Collected rows go into slAllFields; on any read error this ends up holding only the
            // manually added fields.
            List<SEARCH_FIELD> slAllFields = new List<SEARCH_FIELD>();
            OdbcConnection readConnection = null;
            // The folder table name is the user code in upper case with every non-word character
            // removed, so a code like "ab-c" yields ABC_ORDNER. DISTINCT on NAME and ART can still
            // return one name several times with different ART values.
            string sCommand = @"
SELECT distinct NAME, ART     
  FROM FELDER 
inner join " + Regex.Replace(_sUserKuerzel.ToUpper(), @"[^\w]", "") + @"_ORDNER usrord on  usrord.ARO = FELDER.ARO
where NAME<>'A_Name' and NAME<>'A_Datum' and NAME<>'A_Zeit'


order by NAME";

            // Used only as a seen-set, so a name returned with several ART values is taken once,
            // with the ART of its first row.
            Dictionary<string, bool> dictFeldnMitIstDatum = new Dictionary<string, bool>();

            OdbcDataReader dr = null;
            try
            {
                readConnection = new OdbcConnection(_sConnString);
                OdbcCommand odbcCom = new OdbcCommand(sCommand, readConnection);
                readConnection.Open();
                dr = odbcCom.ExecuteReader();
                while (dr.Read())
                {
                    string sFieldName = dr["NAME"].ToString();
                    if (!dictFeldnMitIstDatum.ContainsKey(sFieldName))
                    {
                        int ART = 0;
                        SEARCH_FIELD sField = new SEARCH_FIELD();
                        sField.Feldname = sFieldName;
                        sField.Label = sFieldName;
                        sField.IstDatum = false;
                        sField.IstComboBox = false;
                        sField.IstBaum = false;
                        // An ART that does not parse leaves all three flags false. Otherwise 1 or
                        // 14 sets IstDatum, 9 or 10 sets IstComboBox and 15 sets IstBaum, so at
                        // most one flag is set.
                        if (Int32.TryParse(dr["ART"].ToString(), out ART))
                        {
                            sField.IstDatum = ART == 1 || ART == 14;
                            sField.IstComboBox = ART == 9 || ART == 10;
                            sField.IstBaum = ART == 15;
                        }


                        slAllFields.Add(sField);

                        dictFeldnMitIstDatum.Add(sField.Feldname, sField.IstDatum);
                    }
                }

            }
            catch (Exception)
            {

                // Any error while reading discards rows already read instead of keeping a partial
                // list, and the exception goes no further.
                slAllFields = new List<SEARCH_FIELD>();
            }
            finally
            {
                // The reader is closed before the connection, and each only if it was created or
                // opened.
                if (dr != null)
                    dr.Close();

                if (readConnection != null && readConnection.State != ConnectionState.Closed)
                    readConnection.Close();
            }

            // The three system fields are appended and the whole list is re-sorted by Label.
            // Without them the order stays the query's ORDER BY NAME, which equals Label at this
            // point.
            if (bWhithSysFields)
            {
                slAllFields.Add(new SEARCH_FIELD() { Feldname = "A_Name", Label = "A_Name", IstBaum = false, IstDatum = false, IstComboBox = false });
                slAllFields.Add(new SEARCH_FIELD() { Feldname = "A_Datum", Label = "A_Datum", IstBaum = false, IstDatum = true, IstComboBox = false });
                slAllFields.Add(new SEARCH_FIELD() { Feldname = "A_Zeit", Label = "A_Zeit", IstBaum = false, IstDatum = false, IstComboBox = false });
                slAllFields = slAllFields.OrderBy(f => f.Label).ToList();
            }

            _AllFieldsList = new BindingList<SEARCH_FIELD>();
            foreach (SEARCH_FIELD sch in slAllFields)
            {
                // Technical columns are skipped; the upper-case comparison makes the database's
                // spelling of the name irrelevant.
                switch (sch.Feldname.ToUpper())
                {
                    case "VOLLTEXT":
                    case "UID_THIS":
                    case "UID_PARENT":
                    case "UID_BASE":
                    case "ARO":
                    case "UID_HEFT":
                    case "SYS_USER":
                    case "CHILD_COUNT":
                    case "SEG":
                    case "OFFS":
                        break;
                    default:
                        _AllFieldsList.Add(sch);
                        break;
                }
            }

            // The six pseudo-fields go to the front only if at least one field survived. With
            // bWhithSysFields true, the three system fields always make this branch run.
            if (_AllFieldsList.Count > 0)
            {
                _AllFieldsList.Insert(0, new SEARCH_FIELD()
                {
                    Feldname = "Archivar",
                    Label = "Archivar",
                });

                _AllFieldsList.Insert(1, new SEARCH_FIELD()
                {
                    Feldname = "Sys.-Status",
                    Label = "Sys.-Status",
                });

                _AllFieldsList.Insert(2, new SEARCH_FIELD()
                {
                    Feldname = "Sperre",
                    Label = "Sperre",
                });

                // Although flagged as combo box, btnEditValue_Click tests the Archivordner name
                // before IstComboBox, so this field always gets the folder dialog.
                _AllFieldsList.Insert(3, new SEARCH_FIELD()
                {
                    Feldname = "Archivordner",
                    Label = "Archivordner",
                    IstComboBox = true,
                });
                _AllFieldsList.Insert(4, new SEARCH_FIELD()
                {
                    Feldname = "Original",
                    Label = "Original"
                });
                _AllFieldsList.Insert(5, new SEARCH_FIELD()
                {
                    Feldname = "Verlinkungen",
                    Label = "Verlinkungen"
                });

            }


            // Besides building an initial offer list, this loop writes the config label onto the
            // _AllFieldsList entry itself. Later refreshes copy Label from there, which is how
            // config labels reach the offer list. Entries with empty Feldname are skipped.
            _RestSysFieldsList = new BindingList<SEARCH_FIELD>();
            foreach (SEARCH_FIELD sf in _AllFieldsList.Where(c => !string.IsNullOrEmpty(c.Feldname)))
            {
                SEARCH_FIELD sNew = new SEARCH_FIELD();
                sNew.Feldname = sf.Feldname;
                sNew.Label = sf.Feldname;
                if (_staticMaskConfig != null && _staticMaskConfig.Fields.Length != 0)
                {
                    // Case-insensitive comparison, for example a config entry "konto" matches
                    // field "Konto".
                    FieldElement staticMaskField = _staticMaskConfig.Fields.FirstOrDefault(f => f.Name.ToUpper() == sf.Feldname.ToUpper());
                    if (staticMaskField != null)
                    {
                        sNew.Label = staticMaskField.Label;
                        sf.Label = staticMaskField.Label;
                    }
                }
                sNew.IstDatum = sf.IstDatum;
                sNew.IstComboBox = sf.IstComboBox;
                sNew.IstBaum = sf.IstBaum;
                _RestSysFieldsList.Add(sNew);
            }

            // For an existing mask, both stored lists are loaded. The search list becomes the
            // working list, which matches the search tab being active at start.
            if (_sSelectedMask != null)
            {
                LoadDisplayFields4Mask(_sSelectedMask);

                LoadSearchFields4Mask(_sSelectedMask);
                SetControlEnabling(true);
            }
            else
            {
                // For a new mask, the empty working list created in Load is bound, and the offer
                // list shows Label.
                lbSysFelder.DataSource = _RestSysFieldsList;
                lbSysFelder.DisplayMember = "Label";
                bindingSource1.DataSource = _MaskFieldsList;
            }

            // Removes fields already in the working list and applies any filter text, replacing
            // the list built above.
            RefreshRestSysFielList();
        }

        /// <summary>
        /// Loads the stored display fields of a mask. They are only kept in _DisplayMaskFieldsList;
        /// lbMaske is rebound to them on a switch to the display tab.
        /// </summary>
        private void LoadDisplayFields4Mask(CUASearchMaskHeaderInfo selectedMaskHeader)
        {
            List<SEARCH_FIELD> sDisplayMaskFields = CUASearchMask.GetDisplayFields4Mask(
                selectedMaskHeader.Name, false, selectedMaskHeader.Owner, _sConnString).ToList();

            // Display labels are overridden by the static config the same way as for the search
            // fields.
            if (_staticMaskConfig != null && _staticMaskConfig.Fields.Length != 0)
            {
                foreach (SEARCH_FIELD sf in sDisplayMaskFields)
                {
                    FieldElement staticMaskField = _staticMaskConfig.Fields.FirstOrDefault(f => f.Name.ToUpper() == sf.Feldname.ToUpper());
                    if (staticMaskField != null)
                    {
                        sf.Label = staticMaskField.Label;
                    }
                }

            }

            _DisplayMaskFieldsList = new BindingList<SEARCH_FIELD>(sDisplayMaskFields);

            // A mask without display fields is treated as showing all columns with data. Setting
            // Checked here fires CheckedChanged, which disables the move controls.
            if (sDisplayMaskFields.Count == 0)
                cbAllColumnsWithData.Checked = true;
        }

        /// <summary>
        /// Loads the stored search fields, makes them the working list and binds them to the grid
        /// source and lbMaske.
        /// </summary>
        private void LoadSearchFields4Mask(CUASearchMaskHeaderInfo selectedMaskHeader)
        {
            List<SEARCH_FIELD> sSearchMaskFields = CUASearchMask.GetSearchFields4Mask(
                selectedMaskHeader.Name, selectedMaskHeader.Owner, _sConnString).ToList();
            if (sSearchMaskFields != null)
            {
                // VOLLTEXT_FIELD is the placeholder DoSave writes when the search list is empty,
                // so it is removed here and never shown as a real field.
                SEARCH_FIELD sFField = sSearchMaskFields.SingleOrDefault(f => string.Equals(f.Feldname , "VOLLTEXT_FIELD" ));
                if (sFField != null)
                    sSearchMaskFields.Remove(sFField);

                if (_staticMaskConfig != null && _staticMaskConfig.Fields.Length != 0)
                {
                    foreach (SEARCH_FIELD sf in sSearchMaskFields)
                    {
                        FieldElement staticMaskField = _staticMaskConfig.Fields.FirstOrDefault(f => f.Name.ToUpper() == sf.Feldname.ToUpper());
                        if (staticMaskField != null)
                        {
                            sf.Label = staticMaskField.Label;
                        }
                    }

                }

                _SearchMaskFieldsList = new BindingList<SEARCH_FIELD>(sSearchMaskFields);
                // The working list holds the same SEARCH_FIELD objects as the stored search list,
                // so value edits made through the grid reach those objects.
                _MaskFieldsList = new BindingList<SEARCH_FIELD>(_SearchMaskFieldsList);

                // Values are turned into their display form before binding, so the grid never
                // shows the stored format.
                ConvertSearchFields2View();
                bindingSource1.DataSource = _MaskFieldsList;
                lbMaske.DataSource = _MaskFieldsList;
                lbMaske.DisplayMember = "Label";

                RefreshRestSysFielList();
            }
        }

        /// <summary>
        ///  für den Anwender schön formatierte Ausgabe der Feldwerte
        /// </summary>
        private void ConvertSearchFields2View()
        {
            // Turns stored values into display form in place, and ConvertSearchFields4DBSave
            // reverses each step before saving. Dates get "dd.MM.yyyy" joined by " - ",
            // Archivordner shows a description, and ART 5 or 6 ranges get " - " instead of "|".
            if (_SearchMaskFieldsList != null && _SearchMaskFieldsList.Count > 0)
            {
                foreach (SEARCH_FIELD sf in _SearchMaskFieldsList)
                {
                    if (sf.IstDatum)
                    {
                        if (!string.IsNullOrEmpty(sf.Value))
                        {
                            string sDateValue = ConvertSearchDateFieldValue(sf.Value, " - ", "dd.MM.yyyy");

                            sf.Value = sDateValue;
                        }
                    }
                    else
                    {
                        if (sf.Feldname.ToUpper() == "Archivordner".ToUpper())
                        {
                            if (!string.IsNullOrEmpty(sf.Value))
                            {
                                // The internal folder value is parked in _sAroIntern before being
                                // replaced by its description; saving depends on getting it back
                                // from there.
                                _sAroIntern = sf.Value;
                                sf.Value = CUASearchMask.GetAroDescription(_sUserKuerzel, _sConnString, sf.Value);
                            }
                        }
                        else
                        {
                            if (sf.ART == 5 || sf.ART == 6)
                            {
                                if (!string.IsNullOrEmpty(sf.Value))
                                {
                                    // For example a stored "10|20" is shown as "10 - 20".
                                    sf.Value = sf.Value.Replace("|", " - ");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses ConvertSearchFields2View on the same objects just before saving. Dates become
        /// "yyyy-MM-dd" joined by "|", the folder description is swapped back for _sAroIntern, and
        /// " - " becomes "|" for ART 5 or 6. The values stay in this form afterwards, also when
        /// saving does not succeed.
        /// </summary>
        private void ConvertSearchFields4DBSave()
        {
            if (_SearchMaskFieldsList != null && _SearchMaskFieldsList.Count > 0)
            {
                foreach (SEARCH_FIELD sf in _SearchMaskFieldsList)
                {
                    if (sf.IstDatum)
                    {
                        // An empty or unparsable date value comes back as an empty string, so a
                        // null Value becomes "".
                        string sDateValue = ConvertSearchDateFieldValue(sf.Value, "|", "yyyy-MM-dd");
                        sf.Value = sDateValue;
                    }
                    else
                    {
                        if (sf.Feldname.ToUpper() == "Archivordner".ToUpper())
                        {
                            // The internal folder value is restored only if the field has a value
                            // and an internal value was captured, by loading or by the folder
                            // dialog.
                            if (!String.IsNullOrEmpty(sf.Value) && !string.IsNullOrEmpty(_sAroIntern))
                                sf.Value = _sAroIntern;
                        }
                        else
                        {
                            if (sf.ART == 5 || sf.ART == 6)
                            {
                                if (!String.IsNullOrEmpty(sf.Value))
                                {
                                    sf.Value = sf.Value.Replace(" - ", "|");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reformats a single date or a date range. CHelpers.ParseDates supplies matches with year,
        /// month and day groups. The first match is the start, the second the end, and any further
        /// ones are ignored. Each is rebuilt as "year-month-day" and read back with
        /// DateTime.TryParse. An empty format uses the default DateTime text.
        /// </summary>
        private static string ConvertSearchDateFieldValue(string sValue2Convert, string sDateDelimiter, string sDateFormat)
        {
            DateTime? dtSTony;
            DateTime? dtSTobi;

            dtSTony = null;

            dtSTobi = null;

            string sRetval = "";
            if (!String.IsNullOrEmpty(sValue2Convert))
            {
                MatchCollection cols = CHelpers.ParseDates(sValue2Convert, false);

                if (cols.Count > 0)
                {
                    DateTime dt;
                    // A start that does not parse leaves dtSTony null, and then no start text is
                    // written.
                    if (DateTime.TryParse(string.Format("{0}-{1}-{2}", cols[0].Groups["year"], cols[0].Groups["month"],
                        cols[0].Groups["day"]), out dt))
                        dtSTony = dt;

                    DateTime dtEnd;
                    // The end is read only when a second match exists.
                    if ( cols.Count > 1 && DateTime.TryParse(string.Format("{0}-{1}-{2}", cols[1].Groups["year"], cols[1].Groups["month"],
                        cols[1].Groups["day"]), out dtEnd))
                        dtSTobi = dtEnd;

                    if (dtSTony.HasValue)
                    {
                        if (string.IsNullOrEmpty(sDateFormat))
                            sRetval = dtSTony.Value.ToString();
                        else
                            sRetval = dtSTony.Value.ToString(sDateFormat);
                    }

                    // When only the end parses, the result starts with the delimiter, for example
                    // " - " followed by the end date. When only the start parses, no delimiter is
                    // added.
                    if (dtSTobi.HasValue)
                    {
                        if (string.IsNullOrEmpty(sDateFormat))
                            sRetval = string.Format("{0}{1}{2}", sRetval, sDateDelimiter, dtSTobi.Value.ToString());
                        else
                            sRetval = string.Format("{0}{1}{2}", sRetval, sDateDelimiter, dtSTobi.Value.ToString(sDateFormat));
                    }


                }
            }

            // The result is empty when the input is empty, has no match or neither date parses.
            return sRetval;
        }

        private void RefreshRestSysFielList()
        {
            // Rebuilds the offer list from _AllFieldsList: it leaves out every name already in the
            // working list and applies the filter text. New SEARCH_FIELD objects are created, so a
            // field moved into the mask never shares its object with _AllFieldsList.
            ObservableCollection<SEARCH_FIELD> restCols = new ObservableCollection<SEARCH_FIELD>();
            bool bIsFilter = !String.IsNullOrEmpty(tbFilter.Text);

            string sFilter = tbFilter.Text;
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    if (!bIsFilter)
                    {
                        // In search mode, Archivar, Sys.-Status, Sperre, Original and Verlinkungen
                        // are never offered, so they can only go into a display mask. Archivordner
                        // stays allowed in both.
                        foreach (SEARCH_FIELD sch in _AllFieldsList.Where(c => !_MaskFieldsList.Select(o => o.Feldname).Contains(c.Feldname)
                                           && c.Feldname != "Archivar"
                                           && c.Feldname != "Sys.-Status"
                                           && c.Feldname != "Sperre"
                                           && c.Feldname != "Original"
                                           && c.Feldname != "Verlinkungen"
                                           ))
                        {
                            SEARCH_FIELD sNew = new SEARCH_FIELD();
                            sNew.Label = sch.Label;
                            sNew.Feldname = sch.Feldname;
                            sNew.IstDatum = sch.IstDatum;
                            sNew.IstComboBox = sch.IstComboBox;
                            sNew.IstBaum = sch.IstBaum;
                            restCols.Add(sNew);
                        }
                    }
                    else
                    {
                        // The filter is a case-insensitive substring test on Label, so "dat"
                        // matches a field labelled "A_Datum".
                        foreach (SEARCH_FIELD sch in _AllFieldsList.Where(c =>
                                           !_MaskFieldsList.Select(o => o.Feldname).Contains(c.Feldname)
                                           && c.Feldname != "Archivar"
                                           && c.Feldname != "Sys.-Status"
                                           && c.Feldname != "Sperre"
                                           && c.Feldname != "Original"
                                           && c.Feldname != "Verlinkungen"

                                           && c.Label.ToUpper().Contains(sFilter.ToUpper())
                        ))
                        {
                            SEARCH_FIELD sNew = new SEARCH_FIELD();
                            sNew.Feldname = sch.Feldname;
                            sNew.Label = sch.Label;
                            sNew.IstDatum = sch.IstDatum;
                            sNew.IstComboBox = sch.IstComboBox;
                            sNew.IstBaum = sch.IstBaum;
                            restCols.Add(sNew);
                        }
                    }
                    break;

                case enMaskType.DISP_MSk:
                    if (!bIsFilter)
                    {
                        // Display mode offers every field not yet in the working list,
                        // pseudo-fields included.
                        foreach (SEARCH_FIELD sch in _AllFieldsList.Where(c => !_MaskFieldsList.Select(o => o.Feldname).Contains(c.Feldname)))
                        {
                            SEARCH_FIELD sNew = new SEARCH_FIELD();
                            sNew.Feldname = sch.Feldname;
                            sNew.Label = sch.Label;
                            sNew.IstDatum = sch.IstDatum;
                            sNew.IstComboBox = sch.IstComboBox;
                            sNew.IstBaum = sch.IstBaum;
                            restCols.Add(sNew);
                        }
                    }
                    else
                    {
                        // Same case-insensitive Label substring filter as in search mode, without
                        // the pseudo-field exclusions.
                        foreach (SEARCH_FIELD sch in _AllFieldsList.Where(c =>
                                           !_MaskFieldsList.Select(o => o.Feldname).Contains(c.Feldname)

                                           && c.Label.ToUpper().Contains(sFilter.ToUpper())
                        ))
                        {
                            SEARCH_FIELD sNew = new SEARCH_FIELD();
                            sNew.Feldname = sch.Feldname;
                            sNew.Label = sch.Label;
                            sNew.IstDatum = sch.IstDatum;
                            sNew.IstComboBox = sch.IstComboBox;
                            sNew.IstBaum = sch.IstBaum;
                            restCols.Add(sNew);
                        }
                    }
                    break;
            }


            //Wieder sortieren, sonst ist die Reihenfolge der Felder nach Filter nicht mehr alphabetisch
            restCols = new ObservableCollection<SEARCH_FIELD>(restCols.OrderBy(f => f.Label));
            //And bind it to the original collection
            _RestSysFieldsList = new BindingList<SEARCH_FIELD>(restCols);
            // Rebinding replaces the list object, so the previous selection in lbSysFelder is not
            // kept.
            lbSysFelder.DataSource = _RestSysFieldsList;
            lbSysFelder.DisplayMember = "Label";
        }



        #region Event-Handler
        /// <summary>
        /// Moves the fields selected in the offer list into the working list.
        /// </summary>
        private void btn2Mask_Click(object sender, System.EventArgs e)
        {
            DoMoveField2Mask();
        }


        /// <summary>
        /// Selects every offer item and moves them all at once; BeginUpdate and EndUpdate keep the
        /// list from repainting during selection.
        /// </summary>
        private void btnAll2Mask_Click(object sender, EventArgs e)
        {
            //#187836 am 31.01.2020: "Alle auswählen" hat nicht gewirkt.
            lbSysFelder.BeginUpdate();
            // The selection is cleared first, so only the loop below decides what is selected.
            lbSysFelder.SelectedItems.Clear();
            for (int iIdx = 0; iIdx < lbSysFelder.Items.Count; iIdx++)
            {
                lbSysFelder.SelectedItems.Add(lbSysFelder.Items[iIdx]);
            }
            DoMoveField2Mask();
            lbSysFelder.EndUpdate();
        }

        /// <summary>
        /// Selects every entry of the active tab's control, then removes them all through
        /// DoMoveField2List.
        /// </summary>
        private void btnAll2List_Click(object sender, EventArgs e)
        {
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    dataGridView1.SuspendLayout();
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Selected = true;
                        // Selecting the first cell as well keeps the grid's current cell inside
                        // the selected rows.
                        dataGridView1.Rows[i].Cells[0].Selected = true;
                    }
                    dataGridView1.ResumeLayout();
                    break;
                case enMaskType.DISP_MSk:
                    lbMaske.BeginUpdate();
                    for (int i = 0; i < lbMaske.Items.Count; i++)
                    {
                        // Each index is added one by one because the list box keeps a
                        // multi-selection through SelectedIndices.
                        lbMaske.SelectedIndices.Add(i);
                    }
                    lbMaske.EndUpdate();
                    break;
                default:
                    break;
            }
            
            DoMoveField2List();
        }

        /// <summary>
        /// Appends the selected offer items to the end of the working list and selects them in the
        /// active tab's control. In search mode it first shows a warning, and only a warning, when
        /// account or cost fields are picked without a Mandant field.
        /// </summary>
        private void DoMoveField2Mask()
        {
            if (lbSysFelder.SelectedItems != null && lbSysFelder.SelectedItems.Count > 0)
            {
                // While "all columns with data" is checked, the display mask takes no fields, so
                // nothing moves.
                if (_enMaskTyp == enMaskType.DISP_MSk && cbAllColumnsWithData.Checked)
                    return;
                List<int> nlNewSelectedIndex = new List<int>();
                List<string> sEnthMandantFelder = new List<string>();

                bool bHasMandant = false;
                if (_enMaskTyp == enMaskType.SEARCH_MSK)
                {
                    for (int iIdx = 0; iIdx < lbSysFelder.SelectedItems.Count; iIdx++)
                    {
                        SEARCH_FIELD sFelder = (SEARCH_FIELD)lbSysFelder.SelectedItems[iIdx];
                        // Konto, Gegenkonto, G-Konto, Lieferant, Kost 1 and Kost 2 count as
                        // client-dependent; the labels of those picked are collected for the
                        // message.
                        if (sFelder.Feldname.ToUpper() == "Konto".ToUpper() || sFelder.Feldname.ToUpper() == "Gegenkonto".ToUpper() || sFelder.Feldname.ToUpper() == "G-Konto".ToUpper()
                            || sFelder.Feldname.ToUpper() == "Lieferant".ToUpper() || sFelder.Feldname.ToUpper() == "Kost 1".ToUpper() || sFelder.Feldname.ToUpper() == "Kost 2".ToUpper())
                            sEnthMandantFelder.Add(sFelder.Label);

                        if (((SEARCH_FIELD)lbSysFelder.SelectedItems[iIdx]).Feldname.ToUpper() == "Mandant".ToUpper())
                            bHasMandant = true;
                    }

                    // Mandant also counts when it is already in the working list, not only when it
                    // is in the current selection.
                    if (sEnthMandantFelder.Count > 0 && !bHasMandant && _MaskFieldsList.Count > 0)
                    {
                        bHasMandant = _MaskFieldsList.FirstOrDefault(f => f.Feldname.ToUpper() == "Mandant".ToUpper()) != null;
                    }

                    // The message names the Mandant field by its configured label when one exists,
                    // else by "Mandant".
                    if (sEnthMandantFelder.Count > 0 && !bHasMandant)
                    {
                        string sMndCol = "Mandant";
                        SEARCH_FIELD sMndFl = _AllFieldsList.FirstOrDefault(f => f.Feldname.ToUpper() == "Mandant".ToUpper());
                        if (sMndFl != null)
                        {
                            sMndCol = sMndFl.Label;
                        }

                        StringBuilder sb = new StringBuilder();
                        // With one field the text reads "ein mandantenabhängiges Feld: Konto".
                        // With Konto and Lieferant it reads "mehrere mandantenabhängige Felder:",
                        // a line break, then "Konto, Lieferant".
                        if (sEnthMandantFelder.Count == 1)
                        {
                            sb.Append("ein mandantenabhängiges Feld: ");
                            sb.Append(sEnthMandantFelder[0]);

                        }
                        else
                        {
                            sb.AppendLine("mehrere mandantenabhängige Felder:");
                            sb.Append(sEnthMandantFelder[0]);

                        }
                        if (sEnthMandantFelder.Count > 1)
                        {
                            for (int i = 1; i < sEnthMandantFelder.Count; i++)
                            {
                                sb.AppendFormat(", {0}", sEnthMandantFelder[i]);
                            }
                        }
                        MessageBox.Show(string.Format("Der Auswahl enthält {0}.{1}Um mandantenabhängige Informationen auszuwählen, brauchen Sie in der Suchmaske das Feld '{2}'.",
                            sb.ToString(), Environment.NewLine, sMndCol), "Mandantenabhängige Felder");
                    }
                }
                // Fields are appended in selection order, and each new index is kept for
                // reselection; items with empty Feldname are skipped.
                for (int iSelItemIdx = 0; iSelItemIdx < lbSysFelder.SelectedItems.Count; iSelItemIdx++)
                {
                    SEARCH_FIELD sfSelected = lbSysFelder.SelectedItems[iSelItemIdx] as SEARCH_FIELD;
                    if (sfSelected != null && !string.IsNullOrEmpty(sfSelected.Feldname))
                    {
                        _MaskFieldsList.Add(sfSelected);
                        nlNewSelectedIndex.Add(_MaskFieldsList.Count - 1);
                    }
                }

                lbMaske.ClearSelected();
                lbMaske.Update();


                // Both controls lose their selection, so only the newly added fields end up
                // selected.
                dataGridView1.ClearSelection();
                dataGridView1.Update();
                switch (_enMaskTyp)
                {
                    case enMaskType.SEARCH_MSK:
                        for (int i = 0; i < nlNewSelectedIndex.Count; i++)
                        {
                            // The code addresses grid rows by the new positions in
                            // _MaskFieldsList, so the grid rows are expected to follow the working
                            // list's order.
                            dataGridView1.Rows[nlNewSelectedIndex[i]].Selected = true;
                            dataGridView1.Rows[nlNewSelectedIndex[i]].Cells[0].Selected= true;
                        }
                            break;
                    case enMaskType.DISP_MSk:
                        for (int i = 0; i < nlNewSelectedIndex.Count; i++)
                        {
                            lbMaske.SelectedIndices.Add(nlNewSelectedIndex[i]);
                        }
                        break;
                    default:
                        break;
                }
                
                // Refreshing afterwards removes the moved fields from the offer list.
                RefreshRestSysFielList();
            }
        }






        /// <summary>
        /// Returns the selected mask fields to the offer list.
        /// </summary>
        private void btn2List_Click(object sender, System.EventArgs e)
        {
            DoMoveField2List();
        }

        /// <summary>
        /// Removes the selected entries of the active tab from the working list and refreshes the
        /// offer list. It then selects there the field that was processed last, looked up by name,
        /// so the user sees where it went.
        /// </summary>
        private void DoMoveField2List()
        {
            SEARCH_FIELD sfSelected = null;
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        // Iterates from the last selected row to the first, so the final
                        // sfSelected is SelectedRows[0]. Items are removed by object, not by
                        // index.
                        for (int iSelItemIdx = dataGridView1.SelectedRows.Count - 1; iSelItemIdx >= 0; iSelItemIdx--)
                        {
                            sfSelected = (SEARCH_FIELD)dataGridView1.SelectedRows[iSelItemIdx].DataBoundItem;
                            if (!string.IsNullOrEmpty(sfSelected.Feldname))
                            {
                                _MaskFieldsList.Remove(sfSelected);
                            }
                        }
                        RefreshRestSysFielList();
                    }
                    break;
                case enMaskType.DISP_MSk:
                    if (lbMaske.SelectedItems != null && lbMaske.SelectedItems.Count > 0)
                    {
                        // The list box selection is copied before any removal, because removing
                        // items changes SelectedItems.
                        List<SEARCH_FIELD> sFelder = new List<SEARCH_FIELD>();
                        for (int iSelItemIdx = lbMaske.SelectedItems.Count - 1; iSelItemIdx >= 0; iSelItemIdx--)
                        {
                            sfSelected = (SEARCH_FIELD)lbMaske.SelectedItems[iSelItemIdx];
                            if (!string.IsNullOrEmpty(sfSelected.Feldname))
                            {
                                sFelder.Add(sfSelected);
                            }
                        }

                        foreach (SEARCH_FIELD sf in sFelder)
                        {
                            _MaskFieldsList.Remove(sf);
                        }
                        RefreshRestSysFielList();
                    }
                    break;
                default:
                    break;
            }
            SEARCH_FIELD sfToselect = null;
            if (sfSelected != null)
            {
                // The offer list was just rebuilt from copies, so the match is made by Feldname
                // rather than by object.
                sfToselect = _RestSysFieldsList.SingleOrDefault(f => f.Feldname == sfSelected.Feldname);
            }

            if (sfToselect != null)
            {
                lbSysFelder.SelectedItem = sfToselect;
            }
        }


        /// <summary>
        /// Leaves ActiveMaskHeader unchanged.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            DoSave();
        }

        /// <summary>
        /// Validates the name and the lists, stores the active working list, numbers positions,
        /// converts values to storage form and writes both lists. DialogResult is set to OK only on
        /// success, so a failed save keeps the dialog open.
        /// </summary>
        private void DoSave()
        {
            // The duplicate check runs only for a new mask, because an existing mask's name box is
            // disabled.
            if (edMaskName.Enabled && _slMaskNames.Contains(edMaskName.Text.Trim()))
            {
                MessageBox.Show(this, "Eine Suchmaske mit dem Namen existiert schon!", "Suchmasaske speichern",
                    MessageBoxButtons.OK);
                return;
            }

            // The working list holds the latest edits of the active tab only; the other tab's list
            // was stored at the last tab switch.
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    _SearchMaskFieldsList = new BindingList<SEARCH_FIELD>(_MaskFieldsList);
                    break;
                case enMaskType.DISP_MSk:
                    _DisplayMaskFieldsList = new BindingList<SEARCH_FIELD>(_MaskFieldsList);
                    break;
            }
            // The name "Volltextsuche" may be saved with no fields at all.
            if (_SearchMaskFieldsList.Count == 0 && _DisplayMaskFieldsList.Count == 0 && edMaskName.Text != "Volltextsuche")
            {
                MessageBox.Show("Keine Maske definiert.", "Such- und Anzeigemsaske speichern.", MessageBoxButtons.OK);
                return;
            }

            // An empty search list gets the VOLLTEXT_FIELD placeholder whenever display fields
            // exist or the name is "Volltextsuche"; LoadSearchFields4Mask strips it again on load.
            if (_SearchMaskFieldsList.Count == 0)
            {
                if (_DisplayMaskFieldsList.Count > 0 || edMaskName.Text == "Volltextsuche")
                {
                    _SearchMaskFieldsList.Add(new SEARCH_FIELD()
                    {
                        Feldname = "VOLLTEXT_FIELD",
                        Label = "VOLLTEXT_FIELD"
                    });
                }
            }

            if (!string.IsNullOrEmpty(edMaskName.Text))
            {
                // Pos is renumbered from 0 in current list order, so the order the user arranged
                // is what gets saved.
                for (int i = 0; i < _SearchMaskFieldsList.Count; i++)
                {
                    _SearchMaskFieldsList[i].Pos = i;
                }

                for (int i = 0; i < _DisplayMaskFieldsList.Count; i++)
                {
                    _DisplayMaskFieldsList[i].Pos = i;
                }
                // Must run after the lists are final and just before writing, because it rewrites
                // values in place into storage form.
                ConvertSearchFields4DBSave();
                string sOwner = _sUserKuerzel;
                // An edited mask keeps its original owner; a new mask belongs to the current user.
                if (_sSelectedMask != null)
                    sOwner = _sSelectedMask.Owner;
                if (CUASearchMask.SaveSearchMask(edMaskName.Text.Trim(),_SearchMaskFieldsList.ToArray(), 
                    _DisplayMaskFieldsList.ToArray(), sOwner, _sConnString))
                {
                    if (_sSelectedMask == null)
                    {
                        // A header exists only after the first successful save, so callers can
                        // read the new mask through ActiveMaskHeader.
                        _sSelectedMask = new CUASearchMaskHeaderInfo() { Name = edMaskName.Text.Trim(), Owner = _sUserKuerzel };
                    }
                    DialogResult = DialogResult.OK;
                }
            }
        }


        private void btnPosDown_Click(object sender, EventArgs e)
        {
            DoMoveDown();
        }

        /// <summary>
        /// Moves the selected block down by one. It takes the lowest and highest selected index,
        /// removes the item just below the block and inserts it at the lowest index. Example: with
        /// six items and rows 2 to 4 selected, item 5 goes to position 2 and the block occupies 3
        /// to 5. Nothing moves when the block already ends at the last item.
        /// </summary>
        private void DoMoveDown()
        {
            int nLowestIndex = Int32.MaxValue;
            int nUpperIndex = Int32.MinValue;
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        for (int nSelIndex = 0; nSelIndex < dataGridView1.SelectedRows.Count; nSelIndex++)
                        {
                            if (dataGridView1.SelectedRows[nSelIndex].Index < nLowestIndex)
                                nLowestIndex = dataGridView1.SelectedRows[nSelIndex].Index;

                            if (dataGridView1.SelectedRows[nSelIndex].Index > nUpperIndex)
                                nUpperIndex = dataGridView1.SelectedRows[nSelIndex].Index;
                        }
                        if (nUpperIndex != _MaskFieldsList.Count - 1)
                        {
                            int nSelIndex = nUpperIndex + 1;
                            SEARCH_FIELD sf = _MaskFieldsList[nSelIndex];
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            _MaskFieldsList.Insert(nLowestIndex, sf);
                        }

                        dataGridView1.Update();
                        // The grid keeps its own selection; only the Up and Down buttons are
                        // re-evaluated.
                        DoDataGridView1_SelectionChanged();
                    }
                    break;

                case enMaskType.DISP_MSk:
                    if (lbMaske.SelectedItems != null && lbMaske.SelectedItems.Count > 0)
                    {
                        for (int nSelIndex = 0; nSelIndex < lbMaske.SelectedIndices.Count; nSelIndex++)
                        {
                            if (lbMaske.SelectedIndices[nSelIndex] < nLowestIndex)
                                nLowestIndex = lbMaske.SelectedIndices[nSelIndex];

                            if (lbMaske.SelectedIndices[nSelIndex] > nUpperIndex)
                                nUpperIndex = lbMaske.SelectedIndices[nSelIndex];
                        }

                        if (nUpperIndex != _MaskFieldsList.Count - 1)
                        {
                            int nSelIndex = nUpperIndex + 1;
                            SEARCH_FIELD sf = _MaskFieldsList[nSelIndex];
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            _MaskFieldsList.Insert(nLowestIndex, sf);
                        }
                        // The list box is reselected one position lower, from nLowestIndex + 1
                        // through nUpperIndex + 1, to follow the moved block.
                        lbMaske.ClearSelected();
                        for (int i = nLowestIndex + 1; i < nUpperIndex + 2; i++)
                        {
                            lbMaske.SelectedIndices.Add(i);
                        }
                        lbMaske.Update();
                        DoAfter_lbMaskeSelectedChanged();
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Moves one selected item down by one position and reselects it at its new index.
        /// </summary>
        private void DoMoveDownAlt()
        {
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    if (dataGridView1.SelectedRows.Count == 1)
                    {
                        SEARCH_FIELD sf = dataGridView1.SelectedRows[0].DataBoundItem as SEARCH_FIELD;
                        int nSelIndex = dataGridView1.SelectedRows[0].Index;
                        if (!string.IsNullOrEmpty(sf.Feldname) && nSelIndex < lbMaske.Items.Count - 1)
                        {
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            _MaskFieldsList.Insert(++nSelIndex, sf);
                        }
                        dataGridView1.Rows[nSelIndex].Selected = true;
                        dataGridView1.Rows[nSelIndex].Cells[0].Selected = true;
                        dataGridView1.Update();
                    }
                    break;

                case enMaskType.DISP_MSk:
                    if (lbMaske.SelectedItem != null && lbMaske.SelectedItem is SEARCH_FIELD)
                    {
                        SEARCH_FIELD sf = lbMaske.SelectedItem as SEARCH_FIELD;
                        int nSelIndex = lbMaske.SelectedIndex;
                        if (!string.IsNullOrEmpty(sf.Feldname) && nSelIndex < lbMaske.Items.Count - 1)
                        {
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            _MaskFieldsList.Insert(++nSelIndex, sf);
                        }
                        lbMaske.SelectedIndex = nSelIndex;
                        lbMaske.Update();
                    }
                    break;

                default:
                    break;
            }
        }

        private void btnPosUp_Click(object sender, EventArgs e)
        {
            DoMoveUp();
        }

        /// <summary>
        /// Moves the selected block up by one. It removes the item just above the block, which
        /// shifts the block up, and puts that item back right after the block. Example: with six
        /// items and rows 2 to 4 selected, item 1 is removed, the block becomes 1 to 3 and the item
        /// is inserted at 4. Nothing moves when the block starts at 0.
        /// </summary>
        private void DoMoveUp()
        {
            int nLowestIndex = Int32.MaxValue;
            int nUpperIndex = Int32.MinValue;
            switch (_enMaskTyp)
            {
                case enMaskType.SEARCH_MSK:
                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        for (int nSelIndex = 0; nSelIndex < dataGridView1.SelectedRows.Count; nSelIndex++)
                        {
                            if (dataGridView1.SelectedRows[nSelIndex].Index < nLowestIndex)
                                nLowestIndex = dataGridView1.SelectedRows[nSelIndex].Index;

                            if (dataGridView1.SelectedRows[nSelIndex].Index > nUpperIndex)
                                nUpperIndex = dataGridView1.SelectedRows[nSelIndex].Index;
                        }

                        // Checked before the removal: if the block reaches the end, the moved item
                        // is appended rather than inserted.
                        bool bNewIndexIstEnde = nUpperIndex == _MaskFieldsList.Count - 1;
                        if (nLowestIndex != 0)
                        {
                            int nSelIndex = nLowestIndex - 1;
                            SEARCH_FIELD sf = _MaskFieldsList[nSelIndex];
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            if (bNewIndexIstEnde)
                            {
                                _MaskFieldsList.Add(sf);
                            }
                            else
                            {
                                // After the removal, nUpperIndex is the position directly after
                                // the shifted block.
                                _MaskFieldsList.Insert(nUpperIndex, sf);
                            }
                        }
                        dataGridView1.Update();
                        DoDataGridView1_SelectionChanged();
                    }
                    break;

                case enMaskType.DISP_MSk:
                    if (lbMaske.SelectedItems != null && lbMaske.SelectedItems.Count > 0)
                    {
                        for (int nSelIndex = 0; nSelIndex < lbMaske.SelectedIndices.Count; nSelIndex++)
                        {
                            if (lbMaske.SelectedIndices[nSelIndex] < nLowestIndex)
                                nLowestIndex = lbMaske.SelectedIndices[nSelIndex];

                            if (lbMaske.SelectedIndices[nSelIndex] > nUpperIndex)
                                nUpperIndex = lbMaske.SelectedIndices[nSelIndex];
                        }

                        bool bNewIndexIstEnde = nUpperIndex == _MaskFieldsList.Count - 1;
                        if (nLowestIndex != 0)
                        {
                            int nSelIndex = nLowestIndex - 1;
                            SEARCH_FIELD sf = _MaskFieldsList[nSelIndex];
                            _MaskFieldsList.RemoveAt(nSelIndex);
                            if (bNewIndexIstEnde)
                            {
                                _MaskFieldsList.Add(sf);
                            }
                            else
                            {
                                _MaskFieldsList.Insert(nUpperIndex, sf);
                            }
                        }

                        lbMaske.ClearSelected();
                        // Reselects the block one position higher, from nLowestIndex - 1 through
                        // nUpperIndex - 1.
                        for (int i = nLowestIndex - 1; i < nUpperIndex; i++)
                        {
                            lbMaske.SelectedIndices.Add(i);
                        }
                        lbMaske.Update();
                        DoAfter_lbMaskeSelectedChanged();
                    }
                    break;

                default:
                    break;
            }
        }



        /// <summary>
        /// Every keystroke in the filter rebuilds the offer list.
        /// </summary>
        private void tbFilter_TextChanged(object sender, System.EventArgs e)
        {

            RefreshRestSysFielList();
        }

        /// <summary>
        /// A double-click acts like the move-to-mask button on the current selection.
        /// </summary>
        private void lbSysFelder_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DoMoveField2Mask();
        }

        private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            DoMoveField2List();
        }

        private void lbMaske_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DoMoveField2List();
        }

        /// <summary>
        /// Ctrl+D moves the selection down and Ctrl+U moves it up. Return removes the selected rows
        /// from the mask, also when Ctrl is held.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.D)
                {
                    DoMoveDown();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.U)
                {
                    DoMoveUp();
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                DoMoveField2List();
            }
        }



        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            DoDataGridView1_SelectionChanged();
        }

        /// <summary>
        /// The edit button needs exactly one selected row. Up and Down are enabled for a single row
        /// not at the respective end. For several rows, but not all, they are enabled only for a
        /// contiguous block; otherwise both stay disabled.
        /// </summary>
        private void DoDataGridView1_SelectionChanged()
        {
            bool bUp = false;
            bool bDown = false;

            btnEditValue.Enabled = dataGridView1.SelectedRows.Count == 1;

            if (dataGridView1.SelectedRows.Count == 1)
            {
                bUp = dataGridView1.SelectedRows[0].Index != 0;
                bDown = dataGridView1.SelectedRows[0].Index != dataGridView1.Rows.Count - 1;
            }
            else if (dataGridView1.SelectedRows.Count > 1 && dataGridView1.SelectedRows.Count != dataGridView1.Rows.Count)
            {
                // Sorted ascending, because CheckRankByMultySelect expects the indices in order.
                List<int> nlIndex = dataGridView1.SelectedRows.Cast<DataGridViewRow>()
                    .OrderBy(c => c.Index).Select(c => c.Index).ToList();
                int nOrgColCount = dataGridView1.Rows.Count;
                CheckRankByMultySelect(ref bUp, ref bDown, nlIndex, nOrgColCount);
            }
            btnPosUp.Enabled = bUp;
            btnPosDown.Enabled = bDown;
        }

        /// <summary>
        /// Needs a non-empty, ascending index list. It walks the indices expecting each to be one
        /// more than the last. Only if no gap is found does it set Up when the block does not start
        /// at 0 and Down when it does not end at the last item. Example: [3, 4, 5] of six gives Up
        /// true and Down false, while [1, 3] has a gap and leaves both flags as the caller set
        /// them.
        /// </summary>
        private static void CheckRankByMultySelect(ref bool bPosUp, ref bool bPosDown, List<int> nlIndex, int nOriginalCollectionCount)
        {
            //Button Hoch prüfen 
            bool bAlleZeilenVorhanden = true;
            int nCheckVal = nlIndex[0];
            foreach (var nIdx in nlIndex)
            {
                if (nIdx == nCheckVal)
                {
                    nCheckVal++;
                    continue;
                }
                else
                {
                    bAlleZeilenVorhanden = false;
                    break;
                }
            }

            if (bAlleZeilenVorhanden)
            {
                bPosUp = nlIndex[0] != 0;
                bPosDown = nlIndex[nlIndex.Count - 1] != nOriginalCollectionCount - 1;
            }
        }


        #region Activity EVENT's
        private void lbMaske_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoAfter_lbMaskeSelectedChanged();
        }

        /// <summary>
        /// List box counterpart of DoDataGridView1_SelectionChanged, with the same rules for single
        /// and multiple selections.
        /// </summary>
        private void DoAfter_lbMaskeSelectedChanged()
        {
            bool bUp = false;
            bool bDown = false;

            if (lbMaske.SelectedItems.Count == 1)
            {
                bUp = lbMaske.SelectedIndices[0] != 0;
                bDown = lbMaske.SelectedIndices[0] != lbMaske.Items.Count - 1;
            }
            else if (lbMaske.SelectedItems.Count > 1 && lbMaske.SelectedItems.Count != lbMaske.Items.Count)
            {
                List<int> nlIndex = lbMaske.SelectedIndices.Cast<int>().OrderBy(c => c).Select(c => c).ToList();
                int nOrgColCount = lbMaske.Items.Count;
                CheckRankByMultySelect(ref bUp, ref bDown, nlIndex, nOrgColCount);
            }
            btnPosUp.Enabled = bUp;
            btnPosDown.Enabled = bDown;
        }
        #endregion

        /// <summary>
        /// Return in the name box saves, with the same checks as the save button.
        /// </summary>
        private void edMaskName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoSave();
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

        }

        /// <summary>
        /// Opens the value editor that fits the single selected field and writes the result to its
        /// value cell. Checks are made in order: Archivordner by name, then combo box, date,
        /// Mandant by name, tree, ART 5 or 6, and plain text. Cancelling any editor returns without
        /// changing the cell.
        /// </summary>
        private void btnEditValue_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count != 1)
                return;

            string sValue = null;
            int nIndex = dataGridView1.SelectedRows[0].Index;
            DataGridViewTextBoxCell cell = dataGridView1.Rows[nIndex].Cells["valueDataGridViewTextBoxColumn"] as DataGridViewTextBoxCell;
            if (dataGridView1.Rows[nIndex].DataBoundItem != null &&
                dataGridView1.Rows[nIndex].DataBoundItem is SEARCH_FIELD)
            {
                SEARCH_FIELD seliSR = dataGridView1.Rows[nIndex].DataBoundItem as SEARCH_FIELD;
                if (seliSR.Feldname.ToUpper() == "Archivordner".ToUpper())
                {
                    DlgSearchValueARO DSVar = new DlgSearchValueARO(_sUserKuerzel, _sConnString, seliSR.Value);
                    if (DSVar.ShowDialog() == DialogResult.OK)
                    {
                        // The folder dialog returns the internal value, which is kept for saving,
                        // while the cell shows its description.
                        _sAroIntern = DSVar.GetValue();
                        sValue = CUASearchMask.GetAroDescription(_sUserKuerzel, _sConnString, _sAroIntern);
                    }
                    else
                        return;
                }
                else
                {
                    if (seliSR.IstComboBox)
                    {
                        DlgSearchValueCombo DSVcO = new DlgSearchValueCombo(seliSR.Feldname, seliSR.Value, _sConnString);
                        if (DSVcO.ShowDialog() == DialogResult.OK)
                        {
                            sValue = DSVcO.GetValue();
                        }
                        else
                            return;

                    }
                    else if (seliSR.IstDatum)
                    {
                        DlgSearchValueDatum DSVD = new DlgSearchValueDatum(seliSR.Feldname, seliSR.Value);
                        if (DSVD.ShowDialog() == DialogResult.OK)
                        {
                            sValue = DSVD.GetValue();
                            // The date editor's result is brought into the same display form
                            // ConvertSearchFields2View produces.
                            sValue = ConvertSearchDateFieldValue(sValue, " - ", "dd.MM.yyyy");
                        }
                        else
                            return;
                    }
                    else if (seliSR.Feldname.ToUpper() == "Mandant".ToUpper())
                    {
                        DlgSearchValueMandant DSVMnd = new DlgSearchValueMandant(_sUserKuerzel, _sConnString, _fibu, seliSR.Value);
                        if (DSVMnd.ShowDialog() == DialogResult.OK)
                        {
                            sValue = DSVMnd.GetValue();
                        }
                        else
                            return;
                    }
                    else if (seliSR.IstBaum)
                    {
                        DlgSearchValueTree DSVTree = new DlgSearchValueTree(seliSR.Feldname, seliSR.Value, _sConnString);
                        if (DSVTree.ShowDialog() == DialogResult.OK)
                        {
                            sValue = DSVTree.GetValue();
                        }
                        else
                            return;
                    }
                    else if (seliSR.ART == 5 || seliSR.ART == 6)
                    {
                        CSearchMaskFloatNumCtrl.CSearchMaskFloatNumCtrlTypeModus smFlNum =
                            CSearchMaskFloatNumCtrl.CSearchMaskFloatNumCtrlTypeModus.FLOAT;
                        // ART 6 opens the number editor in NUM mode, and every other value of this
                        // branch in FLOAT mode.
                        if (seliSR.ART == 6)
                        {
                            smFlNum = CSearchMaskFloatNumCtrl.CSearchMaskFloatNumCtrlTypeModus.NUM;
                        }

                        if (!string.IsNullOrEmpty(seliSR.Value))
                            seliSR.Value.Replace(" - ", "|");
                        DlgSearchValueFloatNum DSVFN = new DlgSearchValueFloatNum(seliSR.Feldname, seliSR.Value, smFlNum);
                        if (DSVFN.ShowDialog() == DialogResult.OK)
                        {
                            // The editor returns ranges separated by "|"; the cell gets the
                            // display form with " - ".
                            sValue = DSVFN.GetValue().Replace("|", " - ");
                        }
                        else
                            return;
                    }
                    else
                    {
                        DlgSearchValueTextBox DSVTextBox = new DlgSearchValueTextBox(seliSR.Label, seliSR.Value);
                        if (DSVTextBox.ShowDialog() == DialogResult.OK)
                        {
                            sValue = DSVTextBox.GetValue();
                        }
                        else
                            return;
                    }
                }
            }

            // Null means no branch applied, so the cell keeps its value.
            if (sValue != null)
                cell.Value = sValue;

        }


        #endregion Event-Handler

        /// <summary>
        /// Keeps the two stored lists and the shared working list consistent when the tab changes,
        /// and restores each tab's previous selection. Re-activating the current tab changes
        /// nothing.
        /// </summary>
        private void ultraTabControl1_ActiveTabChanged(object sender, ActiveTabChangedEventArgs e)
        {
            string sTabKey = e.Tab.Key;
            switch (sTabKey)
            {
                case "Suchmaske":
                    if (_enMaskTyp != enMaskType.SEARCH_MSK)
                    {
                        SetControlEnabling(true);

                        _enMaskTypOld = _enMaskTyp;
                        _enMaskTyp = enMaskType.SEARCH_MSK;

                        // The display-tab selection is remembered before lbMaske gets the other
                        // list.
                        if (lbMaske.SelectedIndices.Count > 0)
                        {
                            _nlDisplayMaskSelctedIndex = lbMaske.SelectedIndices.Cast<int>().Select(f => f).ToList();
                        }
                        else
                        {
                            _nlDisplayMaskSelctedIndex.Clear();
                        }

                        // The working list is stored as the display list before it is replaced by
                        // the stored search list.
                        _DisplayMaskFieldsList = new BindingList<SEARCH_FIELD>(_MaskFieldsList);
                        _MaskFieldsList = new BindingList<SEARCH_FIELD>(_SearchMaskFieldsList);

                        // Rows selected when the search tab was last left are reselected by index.
                        foreach (int nIdx in _nlSearchMaskSelectedIndex)
                        {
                            dataGridView1.Rows[nIdx].Selected = true;
                        }
                        RefreshRestSysFielList();
                    }
                    break;

                case "Anzeige":
                    if (_enMaskTyp != enMaskType.DISP_MSk)
                    {
                        _enMaskTypOld = _enMaskTyp;
                        _enMaskTyp = enMaskType.DISP_MSk;

                        // On the display tab the move controls follow the "all columns with data"
                        // option.
                        if (cbAllColumnsWithData.Checked)
                            SetControlEnabling(false);
                        else
                            SetControlEnabling(true);

                        // The grid selection is remembered by row index for the next return to the
                        // search tab.
                        if (dataGridView1.SelectedRows.Count > 0)
                        {
                            _nlSearchMaskSelectedIndex = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(f => f.Index).ToList();
                        }
                        else
                        {
                            _nlSearchMaskSelectedIndex.Clear();
                        }

                        // The working list is stored as the search list before the stored display
                        // list becomes the working list.
                        _SearchMaskFieldsList = new BindingList<SEARCH_FIELD>(_MaskFieldsList);
                        _MaskFieldsList = new BindingList<SEARCH_FIELD>(_DisplayMaskFieldsList);

                        // lbMaske is rebound because _MaskFieldsList is now a different list
                        // object.
                        lbMaske.DataSource = _MaskFieldsList;
                        lbMaske.DisplayMember = "Label";
                        lbMaske.ClearSelected();
                        foreach (int nIdx in _nlDisplayMaskSelctedIndex)
                        {
                            lbMaske.SelectedIndices.Add(nIdx);
                        }
                        RefreshRestSysFielList();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A checked box disables every move and reorder control, whatever tab is active.
        /// </summary>
        private void cbAllColumnsWithData_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
                SetControlEnabling(false);
            else
                SetControlEnabling(true);
        }

        /// <summary>
        /// Switches the move buttons, the reorder buttons and lbMaske together; btnEditValue is
        /// governed only by the grid selection.
        /// </summary>
        private void SetControlEnabling(bool bEnabled)
        {
            btn2Mask.Enabled = bEnabled;
            btn2List.Enabled = bEnabled;
            btnPosUp.Enabled = bEnabled;
            btnPosDown.Enabled = bEnabled;
            lbMaske.Enabled = bEnabled;
            btnAll2Mask.Enabled = bEnabled;
            btnAll2List.Enabled = bEnabled;
        }

        /// <summary>
        /// Reads Checked at click time and sets the box itself. If it was unchecked, the option is
        /// turned on directly, or, when display fields exist, only after a Yes answer that clears
        /// the stored display list and the working list. Answering No leaves it unchecked and the
        /// fields untouched. If it was checked, it is turned off.
        /// </summary>
        private void cbAllColumnsWithData_Click(object sender, EventArgs e)
        {
            CheckBox cb2 = (CheckBox)sender;
            if (!cb2.Checked)
            {
                if (_DisplayMaskFieldsList.Count > 0)
                {
                    if (MessageBox.Show(this, "Durch die Aktivierung dieser Option wird die bisherige Auswahl der Felder gelöscht. Vorgang fortsetzen?", "Alle Spalten mit Daten anzeigen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _DisplayMaskFieldsList.Clear();
                        _MaskFieldsList.Clear();
                        // After clearing, the offer list is rebuilt so the removed fields are
                        // offered again.
                        RefreshRestSysFielList();
                        cb2.Checked = true;
                    }
                }
                else
                    cb2.Checked = true;
            }
            else
            {
                cb2.Checked = false;
            }
        }
    }
}
