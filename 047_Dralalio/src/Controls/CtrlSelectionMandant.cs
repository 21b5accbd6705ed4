/*
 * Lets the user pick a Mandant from a combo box or a selection dialog, and reports the choice
 * through the MandantSelected event. One of the InitializeControl overloads must run first: it
 * stores the connection settings and fills the list with the Mandanten that the user's Kuerzel has
 * rights for in the current FIBU. Picking an entry, confirming the dialog, or calling
 * SetMandantSelected or SetComboBoxSelectedValue ends in SetMandant. SetMandant looks up the
 * MandantInfo, stores the number, Kanzlei and Betrieb, and raises the event. For DORRINEX an Adata
 * check runs first, and the user can cancel there. The search-mask overload can make the combo
 * editable, accept only digits and reduce the typed text to its first number.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using Infragistics.Win.UltraWinEditors;
using common_cs;
using common_cs.Adata;
using Boolean = System.Boolean;
using ListControl = System.Windows.Forms.ListControl;
using Convert = System.Convert;
using UAManagement.Fibu;
using Dralalio.Context;
using UAManagement;
using Infragistics.Win.Misc;
using System.Drawing;
using System.Text.RegularExpressions;
using Dralalio.Common.Dlg;
using Exception = System.Exception;

namespace Dralalio.Controls
{
    public class CtrlSelectionMandant : UserControl
    {
        #region Fields

        /// <summary>
        /// Mandant number used for the "Automatisch via Mail-Absender" entry.
        /// SetComboBoxSelectedValue maps it straight to index 0, which is where that entry sits
        /// when _bMandSelection is true.
        /// </summary>
        private const int ConstAutomaticAssignedMandantNr = -99999;

        /// <summary>
        /// Kanzlei of the current selection. In Kanzlei mode the selection handler passes the
        /// Mandant number itself as the Kanzlei.
        /// </summary>
        private int _nKanzlei = 0;
        /// <summary>
        /// This is changed only by an DORRINEX selection. It becomes false when the user cancels the
        /// Adata prompt.
        /// </summary>
        private bool _AdataDsnOrEntkoppeltOK = true; //Nur für Hinweis, ein falsche Konfiguration für Diverse Programme
        /// <summary>
        /// -1 means no valid selection; GetSelectedMandNrAsString returns an empty string for it.
        /// </summary>
        private int _nMandNr = -1;
        /// <summary>
        /// Result of the last successful SetMandant lookup, set to null when the lookup finds
        /// nothing. The automatic entry leaves it unchanged.
        /// </summary>
        private MandantInfo _MandInfo = null;
        private int _nBetriebNr = 0;
        private bool _bKanzleiModus = false;

        /// <summary>
        /// When true, InitToolMandant puts the automatic entry at the top of the list.
        /// </summary>
        private bool _bMandSelection = false;

        /// <summary>
        /// Executable started by StartMandantenManager; while it is empty nothing is started. The
        /// search-mask overload never sets it.
        /// </summary>
        private string _sMandManExe_Path = string.Empty;
        private string _sUDConnectionString = string.Empty;
        private string _sUserKuerzel = string.Empty;
        private FIBU _fibu = FIBU.BUCH_ZAHLUNG;
        private OEM_TYPE _oem = OEM_TYPE.GLOBAL;

        private string _sUnidesIniPath = string.Empty;

        /// <summary>
        /// Set by the four-parameter overload; it makes the dialog button use the shorter
        /// DlgMandantenauswahl constructor.
        /// </summary>
        private bool _bIsSearchMaskInitialization = false;

        /// <summary>
        /// These three flags are set on KeyDown and read on KeyPress, so the control characters
        /// produced by Ctrl+V, Ctrl+C and Ctrl+X get past the digit filter. Every KeyDown other
        /// than Return overwrites all three.
        /// </summary>
        private bool _CtrlV_KeysDown = false;
        private bool _CtrlC_KeysDown = false;
        private bool _CtrlX_KeysDown = false;
        #endregion

        #region CTOR
        public CtrlSelectionMandant()
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          
        }
        #endregion

        #region Inits
        /// <summary>
        /// Builds four extra controls, all hidden: a Betrieb label and combo, a Kanzlei checkbox
        /// and a period combo. It adds them to this control; the checkbox setup is bracketed by
        /// BeginInit/EndInit.
        /// </summary>
        private void InitOtherCtrls()
        {
            #region Init SetNeutrale
            this.lblBetriebNr = new Infragistics.Win.Misc.UltraLabel();
            this.cmbBetriebNr = new NoWheelComboBox();
            this.cbeKanzlei = new UltraCheckEditor();
            this.cmbMainBuPeriode = new NoWheelComboBox();


            ((System.ComponentModel.ISupportInitialize)(this.cbeKanzlei)).BeginInit();
            // 
            // lblBetriebNr
            // 
            this.lblBetriebNr.Location = new System.Drawing.Point(38, 52);
            this.lblBetriebNr.Name = "lblBetriebNr";
            this.lblBetriebNr.Size = new System.Drawing.Size(70, 14);
            this.lblBetriebNr.TabIndex = 14;
            this.lblBetriebNr.Text = "Betrieb-Nr. :";
            this.lblBetriebNr.Visible = false;
            // 
            // cmbBeTriebNr
            // 
            this.cmbBetriebNr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBetriebNr.FormattingEnabled = true;
            this.cmbBetriebNr.Location = new System.Drawing.Point(112, 47);
            this.cmbBetriebNr.Name = "cmbBetriebNr";
            this.cmbBetriebNr.Size = new System.Drawing.Size(42, 21);
            this.cmbBetriebNr.TabIndex = 13;
            this.cmbBetriebNr.Visible = false;
            // 
            // cbeKanzlei
            // 
            this.cbeKanzlei.Location = new System.Drawing.Point(5, 54);
            this.cbeKanzlei.Name = "cbeKanzlei";
            this.cbeKanzlei.Size = new System.Drawing.Size(120, 13);
            this.cbeKanzlei.TabIndex = 12;
            this.cbeKanzlei.Text = "Kanzleimodus";
            this.cbeKanzlei.Visible = false;
            // 
            // cmbMainBuPeriode
            // 
            this.cmbMainBuPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMainBuPeriode.FormattingEnabled = true;
            this.cmbMainBuPeriode.Location = new System.Drawing.Point(3, 25);
            this.cmbMainBuPeriode.Name = "cmbMainBuPeriode";
            this.cmbMainBuPeriode.Size = new System.Drawing.Size(151, 21);
            this.cmbMainBuPeriode.TabIndex = 11;
            this.cmbMainBuPeriode.Visible = false;
           
            this.Controls.Add(this.lblBetriebNr);
            this.Controls.Add(this.cmbBetriebNr);
            this.Controls.Add(this.cbeKanzlei);
            this.Controls.Add(this.cmbMainBuPeriode);
          
            ((System.ComponentModel.ISupportInitialize)(this.cbeKanzlei)).EndInit();
            #endregion
        }

        /// <summary>
        /// Full overload: stores every setting and then refills the list. It must run before any
        /// selection, because all selection paths look for entries in that list.
        /// </summary>
        public void InitializeControl(string sUDConnectionString, string sMandManExe_Path, string sUserKuerzel, FIBU fibu, OEM_TYPE oem, string sUnidesIniPath, bool bMandSelection = false, bool bKanzleiModus = false)
        {
            _sMandManExe_Path = sMandManExe_Path;
            _sUDConnectionString = sUDConnectionString;
            _sUserKuerzel = sUserKuerzel;
            _fibu = fibu;
            _oem = oem;
            _sUnidesIniPath = sUnidesIniPath;
            _bMandSelection = bMandSelection;
            _bKanzleiModus = bKanzleiModus;

            InitToolMandant();
        }

        /// <summary>
        /// Bei SearchMaske distanzieren sich beide Parameter - MandSelection == DocSelection, 
        /// sowie sMandManExe_Path == null.
        /// </summary>
        public void InitializeControl(string sUDConnectionString, string sUserKuerzel, FIBU fibu,bool bOnlyRealMand = true)
        {
            // Search-mask variant: Kanzlei mode, OEM, ini path and the Mandanten-Manager path keep
            // whatever the fields already hold (by default false, GLOBAL and empty).
            _sUDConnectionString = sUDConnectionString;
            _sUserKuerzel = sUserKuerzel;
            _fibu = fibu;
            _bIsSearchMaskInitialization = true;
           
            InitToolMandant();

            // An editable combo accepts free input. KeyPress filters it to digits, and Leave cuts
            // it down to the number. The TextChanged handler is always wired but only acts in
            // DropDown style.
            if (!bOnlyRealMand)
            {
                //Beschreiblich in der DocSuche
                this.cmbMain.DropDownStyle = ComboBoxStyle.DropDown;
                this.cmbMain.KeyPress += new KeyPressEventHandler(this.cmbMain_KeyPress);
                this.cmbMain.Leave += new EventHandler(this.cmbMain_Leave);
                this.cmbMain.AutoSize = false;
            }
        }

        /// <summary>
        /// Clears and refills the list on each call; it does nothing in design mode. Kanzlei mode
        /// selects Mandanten with KANZLEI &gt; 0, otherwise KANZLEI = 0. In both cases only rows
        /// whose MANDANTENRECHTE match the FIBU, the Kanzlei and the user's Kuerzel are returned.
        /// </summary>
        private void InitToolMandant()
        {
            if (!(DesignMode))
            {
                using (OdbcConnection conn = new OdbcConnection(_sUDConnectionString))
                {
                    try
                    {
                        cmbMain.Items.Clear();
                        conn.Open();
                        string szSql = string.Empty;
                        if (_bKanzleiModus)
                            szSql = "select MANDANTENNR, BESCHR from MANDANTEN " +
                                    "join MANDANTENRECHTE ON MANDANTENRECHTE.MANDANT = MANDANTEN.MANDANTENNR " +
                                    "where MANDANTEN.FIBU = " + (int)_fibu + " AND MANDANTEN.KANZLEI > 0 " +
                                    "AND MANDANTENRECHTE.FIBU=MANDANTEN.FIBU AND MANDANTENRECHTE.KANZLEI=MANDANTEN.KANZLEI " +
                            "AND MANDANTENRECHTE.KUERZEL = ?";
                        else
                            szSql = "select MANDANTENNR, BESCHR from MANDANTEN " +
                            "join MANDANTENRECHTE ON MANDANTENRECHTE.MANDANT = MANDANTEN.MANDANTENNR " +
                            "where MANDANTEN.FIBU = " + (int)_fibu + " AND MANDANTEN.KANZLEI = 0 " +
                            "AND MANDANTENRECHTE.FIBU=MANDANTEN.FIBU AND MANDANTENRECHTE.KANZLEI=MANDANTEN.KANZLEI " +
                            "AND MANDANTENRECHTE.KUERZEL = ?";

                        string szViewItem;

                        OdbcCommand cmd = new OdbcCommand(szSql, conn);
                        // The Kuerzel fills the positional ODBC placeholder; a null Kuerzel is
                        // sent as an empty string.
                        cmd.Parameters.AddWithValue("KUERZEL", _sUserKuerzel ?? string.Empty);
                        // Added before any database row, so the automatic entry is always at index
                        // 0.
                        if(_bMandSelection)
                            cmbMain.Items.Add("-- Automatisch via Mail-Absender --");

                        OdbcDataReader dataReader = cmd.ExecuteReader();

                        while (dataReader.Read())
                        {
                            // Each item reads "NNNNN - BESCHR", with the number padded to five
                            // digits; for example 42 gives "00042 - Name". FindString matches on
                            // this prefix, and the selection handler splits it at the first '-'.
                            szViewItem = string.Format("{0:00000}", Convert.ToInt32(dataReader["MANDANTENNR"].ToString()))
                                + " - " + dataReader["BESCHR"].ToString();
                            cmbMain.Items.Add(szViewItem);
                        }

                        dataReader.Close();
                    }
                    catch (Exception exc)
                    {
                        // Any failure while opening, reading or converting is rethrown with the
                        // German message followed by the original text. The finally block still
                        // closes the connection.
                        throw new Exception(string.Format("Zugriff auf die Mandanten nicht möglich!{0}{1}", Environment.NewLine, exc.Message));
                    }
                    finally
                    {
                        if (conn.State == ConnectionState.Open)
                            conn.Close();
                    }
                }
            }
        }

        #endregion

        #region Helper
        public bool AdataDsnOrEntkoppeltOK { get { return _AdataDsnOrEntkoppeltOK; } }
        public int KanzleiNr { get { return _nKanzlei; } }
        public int MandantNr { get { return _nMandNr; } }
        public int BetriebNr { get { return _nBetriebNr; } }
        public MandantInfo SelectedMamdantInfo { get { return _MandInfo; } }

        public event EventHandler<MandantSelectedEventArgs> MandantSelected;

        /// <summary>
        /// The automatic entry sets the sentinel, clears Kanzlei and Betrieb, and raises
        /// MandantSelected with a MandantInfo that carries only the number, without going through
        /// SetMandant. Any other entry is parsed from the text before the first '-': "00042 - Name"
        /// gives "00042", which is 42, and leads to SetMandant(42, 0 or 42, 0).
        /// </summary>
        private void cmbMainMandant_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            char[] sep = new char[1] { '-' };
            string[] szMainMandTest;

            if (cmbMain.SelectedItem.ToString().StartsWith("-- Automatisch"))
            {
                _nMandNr = ConstAutomaticAssignedMandantNr;
                _nKanzlei = 0;
                _nBetriebNr = 0;

                //Check wird in der Suchmaske überhaupt ein Mandant eingelesen
                if (MandantSelected != null)
                    MandantSelected(this, new MandantSelectedEventArgs(new MandantInfo() { MANDANTENNR = _nMandNr }));
                this.Cursor = Cursors.Default;
                return;
            }


            if (cmbMain.SelectedItem != null)
                szMainMandTest = cmbMain.SelectedItem.ToString().Split(sep);
            else
                szMainMandTest = cmbMain.Text.Split(sep);

            string szMainNr = szMainMandTest[0].Trim();
            int nTestMand = -1;

            // If the prefix does not parse, the stored selection is reset and nTestMand stays 0.
            // SetMandant is then skipped, so no event is raised.
            if(!int.TryParse(szMainNr, out nTestMand))
            {
                _nMandNr = -1;
                _nKanzlei = 0;
                _nBetriebNr = 0;
            }

            // A number of 0 or less changes nothing further.
            if (nTestMand > 0)
            {
                int nKanzlei = _bKanzleiModus ? nTestMand : 0;
                System.Windows.Forms.Application.DoEvents();
                int nBetriebNr = 0;
                SetMandant(nTestMand, nKanzlei, nBetriebNr);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// On OK the dialog's number goes to SetMandantSelected with Kanzlei 0 and Betrieb 0, even
        /// in Kanzlei mode. Only the full-mode dialog gets StartMandantenManager as a callback.
        /// </summary>
        private void butMandAuswahl_Click(object sender, EventArgs e)
        {
            DlgMandantenauswahl DlgMandSel = null;

            if (_bIsSearchMaskInitialization)
                DlgMandSel = new DlgMandantenauswahl(_sUDConnectionString, _sUserKuerzel, _fibu, _bKanzleiModus);
            else
                DlgMandSel = new DlgMandantenauswahl(
                    _sUDConnectionString, _sUserKuerzel, _fibu, _oem, _sUnidesIniPath,
                    StartMandantenManager, _bKanzleiModus);

            if (DlgMandSel.ShowDialog(this) == DialogResult.OK)
            {
                int nNr = DlgMandSel.Nr;
                int nKanzlei = 0;
                int nBetriebNr = 0;

                SetMandantSelected(nNr, nKanzlei, nBetriebNr);
            }
        }

        /// <summary>
        /// Die Methode Setzt die CMB und löst drauf basierend den SelectionChangeCommitted Event aus,
        /// (Aber nur für gültiger Mandant !) 
        /// </summary>
        public void SetMandantSelected(int nMandNr, int nKanzlei, int nBetriebNr, bool bFireEvent = true)
        {
            this.Cursor = Cursors.WaitCursor;
            string szViewNr = string.Format("{0:00000}", nMandNr);

            // Prefix search with the five-digit form; 42 finds "00042 - …". A number that is not
            // listed changes nothing and raises no event. Setting SelectedIndex from code does not
            // raise SelectionChangeCommitted, so SetMandant is called directly.
            int nIndex = cmbMain.FindString(szViewNr);
            if (!nIndex.Equals(-1))
            {
                cmbMain.SelectedIndex = nIndex;
                SetMandant(nMandNr, nKanzlei, nBetriebNr, bFireEvent);
                System.Windows.Forms.Application.DoEvents();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Liefert 0, wenn fortgefahren werden kann, -1 bei Abbruch durch den Benutzer.
        /// </summary>
        private int CheckUserAdataEntkoppelt(int nMandNr)
        {
            CAdata_Func.Status def;
            string sAdataGlobalDSN;
            // Reads the global Adata DSN. Only the path where no DSN is found and the user answers
            // No returns -1. An error status just informs the user, and a Mandant missing from the
            // Adata database only triggers a warning; both return 0.
            def = CAdata_Func.GetAdataGlobalDSN(_sUDConnectionString, false, out sAdataGlobalDSN, true);
            if (def == CAdata_Func.Status.NOT_FOUND_ENTRY)   //Entkoppelt
            {
                // With no global entry, a Mandant-specific DSN is enough to continue without a
                // prompt.
                if (CAdata_Func.HasAdataMandantenDSN(nMandNr, _sUDConnectionString) == CAdata_Func.Status.NOT_FOUND_ENTRY)
                {
                    DialogResult dr
                        = MessageBox.Show("Kein Zugriff auf die Adata-Datenbank!\nBitte überprüfen Sie die globale DSN-Einstellungen oder des Mandanten im MandantenManager!\n\n" +
                            "Möchten Sie Unides von Adata entkoppelt starten ?",
                            "Fehler", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                    if (dr == DialogResult.No)
                    {
                        // Puts back the previous selection. This runs before SetMandant stores
                        // anything, so _nMandNr still holds the old number: -1 clears the combo,
                        // and any other value is found again by its "NNNNN - " prefix.
                        if (cmbMain.SelectedIndex != -1)
                        {
                            if (_nMandNr == -1)
                                cmbMain.SelectedIndex = -1;
                            else
                            {
                                string szTest = string.Format("{0:00000}", _nMandNr) + " - ";
                                int nTest = cmbMain.FindString(szTest);
                                if (nTest != -1)
                                    cmbMain.SelectedIndex = nTest;
                            }
                        }
                        return -1;
                    }
                    else
                        return 0;
                }
            }
            else if (def == CAdata_Func.Status.ERROR || def == CAdata_Func.Status.CONNECTION_ERROR)
            {
                MessageBox.Show("Ein unerwarteter Fehler beim Verbinden mit der Adata-Warehouse Datenbank ist aufgetreten.\n\n" +
                    "Unides wird von Adata entkoppelt gestartet!", "Verbindung zur Adata-Warehouse Datenbank",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (def == CAdata_Func.Status.NO_ERROR)//Adata existiert, aber unides muss von adata entkoppelt gestartet werden
            {
                if (CAdata_Func.MandantExistInGlobal(sAdataGlobalDSN, nMandNr) != CAdata_Func.Status.NO_ERROR)
                    MessageBox.Show(string.Format("Der Mandant mit der Nummer: {0} existiert nicht in ADATA-Datenbank!\n\n", nMandNr) +
                        "Unides wird von Adata entkoppelt gestartet!", "Warnung",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return 0;
        }

        /// <summary>
        /// Public, and passed to the dialog as a callback.
        /// </summary>
        public void StartMandantenManager()
        {
            //Mandanten Manager starten, Wenn kein DSN vorhanden ist.
            if (!string.IsNullOrEmpty(_sMandManExe_Path))
                CHelpers.StartProcess(_sMandManExe_Path);
        }

        /// <summary>
        /// Bei der ungültiger Eingabe
        /// </summary>
        private bool SetMandant(int nMandNr, int nKanzlei, int nBetriebNr, bool bFireEvent = true)
        {
            // The sentinel only sets the fields and returns true, with no lookup and no event;
            // _MandInfo keeps its old value.
            if (nMandNr == ConstAutomaticAssignedMandantNr)
            {
                _nMandNr = ConstAutomaticAssignedMandantNr;
                _nKanzlei = 0;
                _nBetriebNr = 0;
                return true;
            }
            else
            {
                // For DORRINEX the Betrieb number is forced to 1 and the Adata check runs first. If
                // the user cancels, false is returned before any state changes and no event is
                // raised.
                if (_fibu == FIBU.DORRINEX)
                {
                    //Bei DORRINEX ist die Betrieb-Nr = 1.
                    nBetriebNr = 1;

                    int nTest = CheckUserAdataEntkoppelt(nMandNr);
                    // Records only the outcome of the latest DORRINEX check.
                    _AdataDsnOrEntkoppeltOK = (nTest == 0) ? true : false;

                    if (nTest == -1)
                        return false;
                }

                MandantInfo mand = null;

                // Opens its own connection for the lookup, which has three outcomes. A found
                // Mandant is stored. A MandantInfo carrying an error is thrown, with no event. A
                // null result resets the selection to -1; for example, emptying the editable text
                // ends here.
                using (OdbcConnection conn = new OdbcConnection(_sUDConnectionString))
                {
                    conn.Open();
                    mand = Mandant.GetById(nMandNr, nKanzlei, (int)_fibu, conn);

                    if (mand != null  && mand.Error == null)
                    {
                        _nMandNr = nMandNr;
                        _nKanzlei = nKanzlei;
                        _nBetriebNr = nBetriebNr;
                        _MandInfo = mand;
                    }
                    else if (mand != null && mand.Error != null)
                    {
                        throw new Exception(string.Format("Ein Fehler in CtrlSelectionMandant.SetMandant ist aufgetreten. {0}{1}",
                            Environment.NewLine, mand.Error.ErrorMsg));
                    }

                    else
                    {
                        _nMandNr = -1;
                        _nKanzlei = 0;
                        _nBetriebNr = 0;
                        _MandInfo = null;
                    }
                }

                // Also raised in the not-found case, so handlers receive a null MandantInfo there.
                // bFireEvent only suppresses the event; the state is stored either way.
                if ((MandantSelected != null) & bFireEvent)
                {
                    MandantSelected(this, new MandantSelectedEventArgs(mand));
                }

                return true;
            }
        }

        /// <summary>
        /// Like SetMandantSelected, but by default it raises no event, and it returns SetMandant's
        /// result. It returns false when the number is not in the list or the user cancels the
        /// Adata prompt. Betrieb is passed as 0, which DORRINEX turns into 1.
        /// </summary>
        public bool SetComboBoxSelectedValue(int nMandNr, int KanzleiNr, bool bFireEvent = false)
        {
            bool bSetSelectedIndex = false;
            this.Cursor = Cursors.WaitCursor;
            string szViewNr = string.Format("{0:00000}", nMandNr);
            int nIndex = (nMandNr == ConstAutomaticAssignedMandantNr) ? 0 : cmbMain.FindString(szViewNr);
            if (!nIndex.Equals(-1))
            {
                cmbMain.SelectedIndex = nIndex;
                int nBetriebNr = 0;
                bSetSelectedIndex = SetMandant(nMandNr, KanzleiNr, nBetriebNr, bFireEvent);
                System.Windows.Forms.Application.DoEvents();
            }
            this.Cursor = Cursors.Default;

            return bSetSelectedIndex;
        }

        private void CtrlSelectionMandant_Load(object sender, EventArgs e)
        {
            // The search icon is only replaced when the DPI scaling differs from 1.
            float factor = CDPI_AwareHelper.GetDPIFactor(this);
            if (factor != 1)
            {
                CDPI_AwareHelper.SetIcon(factor, butMandAuswahl, CDPI_AwareHelper.IconKey.Search);
            }
        }


        /// <summary>
        /// Returns the stored number rather than the combo text, so the automatic entry gives
        /// "-99999".
        /// </summary>
        public string GetSelectedMandNrAsString()
        {
            return (_nMandNr != -1) ? _nMandNr.ToString() : "";
        }

        public string GetSelectedMandNrFromTextBox()
        {
            // Takes the first run of 1 to 8 digits. The int round trip drops leading zeros: "00042
            // - Name" gives "00042" and then "42". Text without digits gives an empty string.
            Regex regexInt = new Regex(@"(?<NUMMER>\d{1,8})");

            MatchCollection matchCol = regexInt.Matches(cmbMain.Text);
            if (matchCol.Count > 0)
            {
                string intAsStringRaw = matchCol[0].Groups["NUMMER"].ToString();
                int intAsInt = 0;
                if (int.TryParse(intAsStringRaw, out intAsInt))
                    return intAsInt.ToString(); 
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Resets only the number and the combo; Kanzlei, Betrieb and _MandInfo stay. In editable
        /// mode, emptying text that was not already empty runs TextChanged and with it
        /// SetMandant(-1, 0, 0).
        /// </summary>
        public void ClearValue()
        {
            _nMandNr = -1;
            cmbMain.SelectedIndex = -1;
            cmbMain.Text = "";
        }

        #endregion

        #region Keys

        /// <summary>
        /// Return reduces the text to its number and then raises EnterKeyDown. Any other key only
        /// refreshes the clipboard flags.
        /// </summary>
        private void cmbMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cmbMain.Text = GetSelectedMandNrFromTextBox();
                FireEnterKeyDown();
            }
            else
            {
                _CtrlV_KeysDown = (e.KeyData == (Keys.V | Keys.Control));
                _CtrlC_KeysDown = (e.KeyData == (Keys.C | Keys.Control));
                _CtrlX_KeysDown = (e.KeyData == (Keys.X | Keys.Control));
            }
        }

        public event EventHandler<EventArgs> EnterKeyDown;

        private void FireEnterKeyDown()
        {
            if (EnterKeyDown != null)
            {
                EnterKeyDown(this, new EventArgs());
            }
        }

        /// <summary>
        /// Lets through digits and backspace (char 8) and swallows every other character, unless
        /// Ctrl+V, Ctrl+C or Ctrl+X was just pressed. Pasted text can therefore contain anything;
        /// it is cut down on Leave or Return.
        /// </summary>
        private void cmbMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_CtrlV_KeysDown || _CtrlC_KeysDown || _CtrlX_KeysDown)
            {
                e.Handled = false;
            } else if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8) // Backspace
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// Replaces the editable text with the first number found in it, or with an empty string.
        /// </summary>
        private void cmbMain_Leave(object sender, EventArgs e)
        {
            cmbMain.Text = GetSelectedMandNrFromTextBox();
        }
        private void cmbMain_TextChanged(object sender, EventArgs e)
        {
            // Emptying the editable text runs the full SetMandant path with number -1. That
            // includes the database lookup and, for DORRINEX, the Adata check.
            if(cmbMain.DropDownStyle == ComboBoxStyle.DropDown && string.IsNullOrEmpty(cmbMain.Text))
            {
                cmbMain.SelectedIndex = -1;
                cmbMain.SelectedItem = null;
                SetMandant(-1, 0, 0);
            }
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;

        public NoWheelComboBox cmbMain;
        private System.Windows.Forms.Button butMandAuswahl;
        private Infragistics.Win.Misc.UltraLabel lblBetriebNr;
        private NoWheelComboBox cmbBetriebNr;
        private UltraCheckEditor cbeKanzlei;
        private NoWheelComboBox cmbMainBuPeriode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the combo, which starts as a non-editable DropDownList, and the search
        /// button. It wires SelectionChangeCommitted, TextChanged, KeyDown and Load; KeyPress and
        /// Leave are only added by the search-mask overload.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlSelectionMandant));
            this.butMandAuswahl = new System.Windows.Forms.Button();
            this.cmbMain = new NoWheelComboBox();
            this.SuspendLayout();
            // 
            // butMandAuswahl
            // 
            this.butMandAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.butMandAuswahl.Image = ((System.Drawing.Image)(resources.GetObject("butMandAuswahl.Image")));
            this.butMandAuswahl.Location = new System.Drawing.Point(223, 0);
            this.butMandAuswahl.Name = "butMandAuswahl";
            this.butMandAuswahl.Size = new System.Drawing.Size(22, 22);
            this.butMandAuswahl.TabIndex = 10;
            this.butMandAuswahl.UseVisualStyleBackColor = true;
            this.butMandAuswahl.Click += new System.EventHandler(this.butMandAuswahl_Click);
            // 
            // cmbMain
            // 
            this.cmbMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMain.FormattingEnabled = true;
            this.cmbMain.Location = new System.Drawing.Point(0, 1);
            this.cmbMain.MaxLength = 206;
            this.cmbMain.Name = "cmbMain";
            this.cmbMain.Size = new System.Drawing.Size(220, 21);
            this.cmbMain.TabIndex = 9;
            this.cmbMain.SelectionChangeCommitted += new System.EventHandler(this.cmbMainMandant_SelectionChangeCommitted);
            this.cmbMain.TextChanged += new System.EventHandler(this.cmbMain_TextChanged);
            this.cmbMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbMain_KeyDown);
            // 
            // CtrlSelectionMandant
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbMain);
            this.Controls.Add(this.butMandAuswahl);
            this.Name = "CtrlSelectionMandant";
            this.Size = new System.Drawing.Size(244, 22);
            this.Load += new System.EventHandler(this.CtrlSelectionMandant_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// MandantInfo is null when the lookup finds nothing, and holds only MANDANTENNR for the
    /// automatic entry.
    /// </summary>
    public class MandantSelectedEventArgs : EventArgs
    {
        public MandantInfo MandantInfo { get; set; }
        public MandantSelectedEventArgs(MandantInfo mandantInfo)
        {
            MandantInfo = mandantInfo;
        }
    }
}
