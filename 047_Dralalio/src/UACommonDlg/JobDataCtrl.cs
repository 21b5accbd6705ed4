/*
 * A WinForms user control that edits one JobDefInfo: who sends the job, where it is filed (sender,
 * a user or a group), and whether it is a general job or an accounting job with a chosen Mandant
 * and, for PROAD accounting, a Betrieb number. Init(info, ...) must run first: it builds a
 * CSystemContext, sets up the user, group and Mandant selectors, loads both job lists from the job
 * server, and then assigns Data. Setting Data pushes the object into the controls through
 * SetJobData. Reading Data runs GetJobData, which writes the control state back into that same
 * object. The CheckedChanged handlers keep each radio group exclusive by hand and reload the
 * Mandant selector with the user abbreviation that currently applies.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using Infragistics.Win;

using Dralalio.UAServiceLib;
using common_cs;
using common_cs.WFItemManager;
using Dralalio.UACommonUD;

using common_cs.GUIControls;
using UAManagement;
using UAManagement.Fibu;
using Dralalio.Controls;
using common_cs.Adata;
using UAManagement.Jobs;

namespace Dralalio.UACommonDlg
{
    public partial class JobDataCtrl : UserControl
    {
        /// <summary>
        /// Created in Init(); every handler reads the connection string, paths and FIBU kind from
        /// it.
        /// </summary>
        private CSystemContext _SystemContext;
        /// <summary>
        /// GetJobData writes into this instance rather than into a new one. A caller that keeps an
        /// object it got from Data therefore sees later reads change it.
        /// </summary>
        private JobDefInfo _Data = null;
        /// <summary>
        /// When true, each InitializeControl call on the Mandant selector receives
        /// radioButMandant.Checked for this argument; when false it always receives false.
        /// </summary>
        private bool _bMndAutoSel = false;
        /// <summary>
        /// Set to true at the end of Init(). SetJobData resets it to false when the FIBU is PROAD
        /// and the Mandant's DSN check fails, so callers should test IsInitialize after assigning
        /// Data.
        /// </summary>
        private bool _IsInitialize = false;

        public JobDefInfo Data
        {
            // Rebuilds the object from the controls on every read and caches the result in _Data.
            get
            {
                _Data = GetJobData();
                return _Data;
            }
            set
            {
                // The controls are updated before _Data is replaced. While SetJobData runs, the
                // handlers that blank JOB_NAME act on the previous object, or do nothing when
                // there is none yet. SetJobData then writes the new job name into the combo.
                SetJobData(value);
                _Data = value;
            }
        }

        public bool IsInitialize => _IsInitialize;

        /// <summary>
        /// Both lists are filled together by InitJobCtrl. Once it has run they are non-null, but
        /// they can be empty or hold only a placeholder item.
        /// </summary>
        private ValueListItem[] _JobListAllgemein = null;
        private ValueListItem[] _JobListRechnungswesen = null;
        /// <summary>
        /// Cleared only by Enable(Mandanten_Auswahl: false). After that, GetJobData leaves the
        /// Mandant fields as they were, and unchecking Allgemein no longer switches over to
        /// Rechnungswesen.
        /// </summary>
        private bool _MandSelectionEnabled = true;
        /// <summary>
        /// User abbreviation from Init; while it is null, CanKanzlei returns false and the Kanzlei
        /// option stays disabled.
        /// </summary>
        private string _sKuerzel = null;

        public JobDataCtrl()
        {
            InitializeComponent();

            // Child controls that have no Font of their own inherit this one.
            // ctrlSelectionMandant1 and ctrlSelectionGroup1 keep the fonts the designer gave them.
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }


        /// <summary>
        /// Each flag that is false first unchecks its radio button and then disables it. Unchecking
        /// raises that button's CheckedChanged handler, so other controls can change too. For
        /// example, Allgemein:false while Allgemein is checked makes its handler check
        /// Rechnungswesen if Mandant selection is still allowed.
        /// </summary>
        public void Enable(bool Absender = true, bool Ablegen_Selber = true, bool Ablegen_Benutzer = true, bool Ablegen_Gruppe = true, bool Rechnungswesen = true, bool Allgemein = true, bool Mandanten_Auswahl = true, bool bMndAutoSel = false)
        {
            ctrlSelectionAbsenderKuerzel.Enabled = Absender;
            if (!Ablegen_Selber) radioButAblegenSelber.Checked = false;
            radioButAblegenSelber.Enabled = Ablegen_Selber;
            if (!Ablegen_Benutzer) radioButAblegenBenutzer.Checked = false;
            radioButAblegenBenutzer.Enabled = Ablegen_Benutzer;
            ctrlSelectionEmpfaengerKuerzel.Enabled = Ablegen_Benutzer;
            if (!Ablegen_Gruppe) radioButAblegenGruppe.Checked = false;
            radioButAblegenGruppe.Enabled = Ablegen_Gruppe;
            ctrlSelectionGroup1.Enabled = Ablegen_Gruppe;
            if (!Rechnungswesen) radioButRechnungswesen.Checked = false;
            radioButRechnungswesen.Enabled = Rechnungswesen;
            // The Mandant area follows the Rechnungswesen flag first; Mandanten_Auswahl below can
            // disable it again.
            EnableMandantenAuswahl(Rechnungswesen);
            
            if (!Allgemein) radioButAllgemein.Checked = false;
            radioButAllgemein.Enabled = Allgemein;

            _bMndAutoSel = bMndAutoSel;

            // When Mandanten_Auswahl is true, _Data is read below, so Data or Init must have set
            // it before this call.
            if (!Mandanten_Auswahl)
            {                
                EnableMandantenAuswahl(false);
                ctrlSelectionMandant1.cmbMain.SelectedIndex = -1;
                ctrlSelectionMandant1.cmbMain.Text = "";
                ctrlSelectionMandant1.cmbMain.Enabled = false;
                ((Button)ctrlSelectionMandant1.Controls.Find("butMandAuswahl", false)[0]).Enabled = false;
                _MandSelectionEnabled = false;

            }
            else
            {
                // -99999 is the value GetJobData stores for automatic Mandant choice via the mail
                // sender. Both that case and the matching job type select the first entry of the
                // Mandant combo.
                if (_Data.JOB_MAND_NR == -99999 || _Data.JOB_ART == (int)Job_Type.Rechnungswesen_Kanzlei_Unsicher)
                {
                    ctrlSelectionMandant1.cmbMain.SelectedIndex = 0;
                }
                if (_Data.JOB_MAND_NR > 0)
                {
                    try
                    {
                        // Mandant numbers are zero-padded to five digits, e.g. 42 becomes "00042".
                        // FindString returns the first item whose text starts with that string, or
                        // -1, in which case the current selection stays.
                        int index = ctrlSelectionMandant1.cmbMain.FindString(_Data.JOB_MAND_NR.ToString("00000"));//stringformat mandantenNR
                        if (index != -1)
                        {
                            ctrlSelectionMandant1.cmbMain.SelectedIndex = index;
                        }
                    }
                    catch{}
                }
            }
        }

        /// <summary>
        /// The order matters: the flags are stored first because Init() passes _bMndAutoSel to the
        /// Mandant selector, and Data is assigned last because SetJobData needs the context and the
        /// initialized selectors.
        /// </summary>
        public void Init(JobDefInfo info, bool bMandSel = false, string sKuerzel = null)
        {
            _bMndAutoSel = bMandSel;
            _sKuerzel = sKuerzel;
            Init();           
            Data = info;
        }

        protected void Init()
        {
            _SystemContext = new Dralalio.Context.CSystemContext();
            
            //Absender
            ctrlSelectionAbsenderKuerzel.InitializeControl(_SystemContext.Data.DBContext.ConnStrUD, _SystemContext.Data.DirectoryContext.Exe.UNIBM, OEM_TYPE.Standard, _SystemContext.Data.DirectoryContext.BririvanIniPath, UniarchModulInternal.Dralalio);
            // The Absender and Empfänger selectors share one handler, so choosing a user in either
            // one reloads the Mandant list for that user.
            ctrlSelectionAbsenderKuerzel.UserSelected += (x, xs) => ctrlSelectionAbsenderKuerzel_UserSelected(x, xs);
            
            //Default
            ctrlSelectionAbsenderKuerzel.SetComboBoxSelectedValue("SU", false);

            //Rechnungswesen Mandaten
            ctrlSelectionMandant1.InitializeControl(
                _SystemContext.Data.DBContext.ConnStrUD,
                _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                "SU",
                _SystemContext.Data.Fibu,
                OEM_TYPE.Standard,
                _SystemContext.Data.DirectoryContext.BririvanIniPath,
                _bMndAutoSel ? radioButMandant.Checked: false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                radioButKanzlei.Checked);


            //Jobs
            InitJobCtrl();

            //Gruppe
            ctrlSelectionGroup1.InitializeControl(
                _SystemContext.Data.DBContext.ConnStrUD,
                _SystemContext.Data.DirectoryContext.Exe.UNIMM);

            //Benutzer
            ctrlSelectionEmpfaengerKuerzel.InitializeControl(_SystemContext.Data.DBContext.ConnStrUD, _SystemContext.Data.DirectoryContext.Exe.UNIBM, OEM_TYPE.Standard, _SystemContext.Data.DirectoryContext.BririvanIniPath, UniarchModulInternal.Dralalio);
            ctrlSelectionEmpfaengerKuerzel.UserSelected += (x, xs) => ctrlSelectionAbsenderKuerzel_UserSelected(x, xs);

            // Checking these buttons runs their handlers. SetComboJob is also called directly
            // because CheckedChanged does not fire when Allgemein is already checked, e.g. on a
            // second Init.
            radioButAblegenGruppe.Checked = true;
            radioButAllgemein.Checked = true;
            SetComboJob(_JobListAllgemein);

            // Adata: Betrieb-Nr anzeigen?
            lblBetrieb.Visible = cmbBetriebNr.Visible = (_SystemContext.Data.Fibu == Dralalio.Context.FIBU.PROAD);
            // Only GmiListenkonverter shows the Kanzlei option, and EnableMandantenAuswahl
            // requires the same FIBU before enabling it.
            radioButKanzlei.Visible = _SystemContext.Data.Fibu == Dralalio.Context.FIBU.GmiListenkonverter;

            _IsInitialize = true;
        }

        /// <summary>
        /// Counts the Mandanten of the current FIBU that have a Kanzlei number above zero and on
        /// which _sKuerzel has rights, matched on FIBU and Kanzlei. It returns true when at least
        /// one exists. Each call opens a new ODBC connection.
        /// </summary>
        private bool CanKanzlei()
        {
            if (_sKuerzel == null) return false;
            using (OdbcConnection oConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                oConn.Open();
                OdbcCommand cmd = new OdbcCommand("select count(*) from MANDANTEN " +
                        "join MANDANTENRECHTE " +
                        "ON MANDANTENRECHTE.MANDANT = MANDANTEN.MANDANTENNR where " +
                        " MANDANTEN.FIBU = ? " +
                        " AND MANDANTEN.KANZLEI > 0 " +
                        " AND MANDANTENRECHTE.FIBU = MANDANTEN.FIBU " +
                        " AND MANDANTENRECHTE.KANZLEI = MANDANTEN.KANZLEI " +
                        " AND MANDANTENRECHTE.KUERZEL = ?", oConn);
                // ODBC binds "?" markers by position and ignores parameter names, so the FIBU
                // value must be added before the abbreviation.
                cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                cmd.Parameters.AddWithValue("", _sKuerzel);
                int iNr = (int)cmd.ExecuteScalar();
                return iNr > 0;
            }
        }

        /// <summary>
        /// Workflows of the ablagekorb module become the Allgemein jobs, and those of the scanned
        /// module become the Rechnungswesen jobs. Each item carries its WFItem as both data value
        /// and Tag and shows WFDisplayName.
        /// </summary>
        private void InitJobCtrl()
        {
            List<ValueListItem> lstJobRechnungswesen = new List<ValueListItem>();
            List<ValueListItem> lstJobAllgemein = new List<ValueListItem>();

            IServiceUA srvClient = UACommonUD.UAWCF.GetJobServerClient(_SystemContext.Data.DBContext);

            try
            {
                // A missing client or a failed connection test is turned into an exception so that
                // the catch below handles it like any other failure.
                if (srvClient == null || !srvClient.UAConnectTest())
                    throw new Exception(string.Format("-- Job-Server nicht gefunden --"));

                CWFItemManager WfItemManager = srvClient.GetWFItemManagerByModul(WF_MODUL.ablagekorb);
                if (WfItemManager.Workflows != null)
                {
                    foreach (WFItem info in WfItemManager.Workflows)
                    {
                        ValueListItem valueItem = new ValueListItem(info, info.WFDisplayName);
                        valueItem.Tag = info;
                        lstJobAllgemein.Add(valueItem);
                    }
                }

                WfItemManager = srvClient.GetWFItemManagerByModul(WF_MODUL.scanned);
                if (WfItemManager.Workflows != null)
                {
                    foreach(WFItem info in WfItemManager.Workflows)
                    {
                        ValueListItem valueItem = new ValueListItem(info, info.WFDisplayName);
                        valueItem.Tag = info;
                        lstJobRechnungswesen.Add(valueItem);
                    }                    
                }
            }
            catch
            {
                // Any failure adds one placeholder to each list. Items already added before the
                // failure stay, so a list can hold real workflows plus the placeholder.
                lstJobAllgemein.Add(new ValueListItem("-- Server für Jobs nicht gefunden --", "-- Server für Jobs (Allgemein) nicht gefunden --"));
                lstJobRechnungswesen.Add(new ValueListItem("-- Server für Jobs nicht gefunden --", "-- Server für Jobs (Rechnungswesen) nicht gefunden --"));
            }
            finally
            {
                // Runs even after a failure, so both arrays are always assigned.
                _JobListAllgemein = lstJobAllgemein.ToArray();
                _JobListRechnungswesen = lstJobRechnungswesen.ToArray();
            }
        }
        private void ctrlSelectionAbsenderKuerzel_UserSelected(object sender, UserSelectedEventArgs e)
        {
            // Only the accounting mode lists Mandanten, so nothing is reloaded while Allgemein is
            // checked.
            if (radioButRechnungswesen.Checked)
            {
                ctrlSelectionMandant1.InitializeControl(
                    _SystemContext.Data.DBContext.ConnStrUD,
                    _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                    e.SelectedUserInfo.KUERZEL,
                    _SystemContext.Data.Fibu,
                    OEM_TYPE.Standard,
                    _SystemContext.Data.DirectoryContext.BririvanIniPath,
                    _bMndAutoSel ? radioButMandant.Checked : false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                    radioButKanzlei.Checked);
            }
        }

        private void JobDataCtrl_Load(object sender, EventArgs e)
        {
            
        }

        private void radioButAblegenSelber_CheckedChanged(object sender, EventArgs e)
        {
            // Filing with the sender needs no user or group, so both selectors are disabled. For
            // accounting jobs the Mandant list is loaded with the sender's rights.
            if (radioButAblegenSelber.Checked)
            {
                radioButAblegenBenutzer.Checked = false;
                radioButAblegenGruppe.Checked = false;
                ctrlSelectionEmpfaengerKuerzel.Enabled = false;
                ctrlSelectionGroup1.Enabled = false;
                if (radioButRechnungswesen.Checked)
                {
                    EnableMandantenAuswahl(true);
                    ctrlSelectionMandant1.InitializeControl(
                        _SystemContext.Data.DBContext.ConnStrUD,
                        _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                        ctrlSelectionAbsenderKuerzel.SelectedUserKuerzel,
                        _SystemContext.Data.Fibu,
                        OEM_TYPE.Standard,
                        _SystemContext.Data.DirectoryContext.BririvanIniPath,
                        _bMndAutoSel ? radioButMandant.Checked : false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                        radioButKanzlei.Checked);
                }
                else
                    EnableMandantenAuswahl(false);
            }
            else
            {
                radioButAblegenSelber.Checked = false;
            }
        }

        private void radioButAblegenBenutzer_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButAblegenBenutzer.Checked)
            {
                // The reload depends on the sender selector having an abbreviation, but it loads
                // the Mandanten for the recipient's abbreviation.
                if (!String.IsNullOrEmpty(ctrlSelectionAbsenderKuerzel.SelectedUserKuerzel))
                {
                    if (radioButRechnungswesen.Checked)
                    {
                        EnableMandantenAuswahl(true);
                        ctrlSelectionMandant1.InitializeControl(
                        _SystemContext.Data.DBContext.ConnStrUD,
                        _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                        ctrlSelectionEmpfaengerKuerzel.SelectedUserKuerzel,
                        _SystemContext.Data.Fibu,
                        OEM_TYPE.Standard,
                        _SystemContext.Data.DirectoryContext.BririvanIniPath,
                        _bMndAutoSel ? radioButMandant.Checked : false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                        radioButKanzlei.Checked);
                    }
                    else
                        EnableMandantenAuswahl(false);
                }

                radioButAblegenSelber.Checked = false;
                // Setting a button that is already checked raises no CheckedChanged event, so
                // these lines do not re-enter this handler.
                radioButAblegenBenutzer.Checked = true;
                ctrlSelectionEmpfaengerKuerzel.Enabled = true;
                ctrlSelectionGroup1.Enabled = false;
            }
            else
            {
                ctrlSelectionEmpfaengerKuerzel.Enabled = false;
                radioButAblegenBenutzer.Checked = false;
            }
        }

        private void radioButGruppe_CheckedChanged(object sender, EventArgs e)
        {
            // Filing with a group keeps only the group selector active.
            if (radioButAblegenGruppe.Checked)
            {
                radioButAblegenSelber.Checked = false;
                radioButAblegenBenutzer.Checked = false;
                ctrlSelectionEmpfaengerKuerzel.Enabled = false;
                ctrlSelectionGroup1.Enabled = true;
            }
            else
            {
                // Leaving the group option disables the Mandant area; the Selber and Benutzer
                // handlers enable it again for accounting jobs.
                EnableMandantenAuswahl(false);
                ctrlSelectionGroup1.Enabled = false;
            }
        }

        private void SetComboJob(ValueListItem[] JobList)
        {
            // A null list leaves the combo untouched, including its current text.
            if (JobList == null) return;
            ultraComboJob.Clear();
            ultraComboJob.Items.Clear();
            // _JobListAllgemein is null only before InitJobCtrl has assigned it; during that time
            // the combo is disabled.
            if(_JobListAllgemein==null) //kein Server
                ultraComboJob.Enabled = false;
            else { 
                ultraComboJob.Enabled = true;            
                ultraComboJob.Items.AddRange(JobList);
            }
        }

        private void radioButAllgemein_CheckedChanged(object sender, EventArgs e)
        {
            // Switching the job kind replaces the job list. The stored JOB_NAME is blanked because
            // a name from one list does not belong to the other.
            if (radioButAllgemein.Checked) 
            {
                radioButRechnungswesen.Checked = false;
                EnableMandantenAuswahl(false);
                SetComboJob(_JobListAllgemein);
                if (_Data != null)
                    _Data.JOB_NAME = "";
            }
            else
            {
                // When Mandant selection is off, unchecking Allgemein leaves both job kinds
                // unchecked. GetJobData then still records the job as Rechnungswesen, since it
                // tests only Allgemein.
                if (_MandSelectionEnabled)
                {
                    radioButRechnungswesen.Checked = true;
                    EnableMandantenAuswahl(true);
                    if (_Data != null)
                        _Data.JOB_NAME = "";
                }
            }
        }
        // Mandanten bei Allgemein nicht änderbar
        private void radioButRechnungswesen_CheckedChanged(object sender, EventArgs e)
        {
            // The Mandant list is loaded for the sender when filing with the sender, for the
            // recipient when filing with a user, and for "SU" when filing with a group. Unchecking
            // sets Allgemein. Its handler then sets Rechnungswesen to false, which is already
            // false, so the two handlers stop after one round.
            if (radioButRechnungswesen.Checked)
            {
                ctrlSelectionMandant1.InitializeControl(
                    _SystemContext.Data.DBContext.ConnStrUD,
                    _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                    radioButAblegenSelber.Checked ? ctrlSelectionAbsenderKuerzel.SelectedUserKuerzel: (radioButAblegenBenutzer.Checked ? ctrlSelectionEmpfaengerKuerzel.SelectedUserKuerzel : "SU"),
                    _SystemContext.Data.Fibu,
                    OEM_TYPE.Standard,
                    _SystemContext.Data.DirectoryContext.BririvanIniPath,
                    _bMndAutoSel ? radioButMandant.Checked : false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                    radioButKanzlei.Checked);
                radioButAllgemein.Checked = false;
                SetComboJob(_JobListRechnungswesen);
                EnableMandantenAuswahl(true);
            }
            else
            {
                radioButAllgemein.Checked = true;
            }
        }

        /// <summary>
        /// Starts from _Data, or, when none is set, from a new object with -1 and empty defaults.
        /// Fields that no branch below touches keep their earlier values: ABLEGEN_KUERZEL for the
        /// sender option, and all Mandant fields when Mandant selection is off.
        /// </summary>
        private JobDefInfo GetJobData()
        {
            JobDefInfo info;

            if (_Data == null)
            {
                info = new JobDefInfo();

                info.ABLEGEN_ART = -1;
                info.ABLEGEN_KUERZEL = string.Empty;
                info.ABLEGEN_NAME = string.Empty;
                info.ABSENDER_FULLNAME = string.Empty;
                info.ABSENDER_KUERZEL = string.Empty;
                info.JOB_ART = -1;
                info.JOB_MAND_NAME = string.Empty;
                info.JOB_MAND_NR = -1;
                info.JOB_NAME = string.Empty;
            }
            else
                info  = _Data;


            // Without a selected sender, the sender fields keep their previous or default values.
            if(ctrlSelectionAbsenderKuerzel.SelectedUserInfo != null)
            {
                info.ABSENDER_KUERZEL = ctrlSelectionAbsenderKuerzel.SelectedUserKuerzel;
                info.ABSENDER_FULLNAME = ctrlSelectionAbsenderKuerzel.SelectedUserInfo.NAME;
            }

            if (radioButAblegenSelber.Checked)
            {
                info.ABLEGEN_ART = (int)Recept_Type.Owner;
                info.ABLEGEN_NAME = "";
            }
            else if (radioButAblegenBenutzer.Checked) 
            {
                info.ABLEGEN_ART = (int)Recept_Type.User;
                if(ctrlSelectionEmpfaengerKuerzel.SelectedUserInfo != null) {
                    info.ABLEGEN_KUERZEL = ctrlSelectionEmpfaengerKuerzel.SelectedUserKuerzel;
                    info.ABLEGEN_NAME = ctrlSelectionEmpfaengerKuerzel.SelectedUserInfo.NAME;
                }
            }           
            else if (radioButAblegenGruppe.Checked)
            {
                info.ABLEGEN_ART = (int)Recept_Type.Group;
                info.ABLEGEN_KUERZEL = "";
                if (ctrlSelectionGroup1.SelectedGroupInfo != null)
                {
                    info.ABLEGEN_NAME = ctrlSelectionGroup1.SelectedGroupInfo.NAME;
                }
            }

            if (radioButAllgemein.Checked)
            {
                info.JOB_ART = (int)Job_Type.Allgemein;
                // -1 marks a job with no Mandant.
                info.JOB_MAND_NR = -1;
            }
            else
            {
                info.JOB_ART = (int)Job_Type.Rechnungswesen;
                if(_MandSelectionEnabled)
                {
                    // Three outcomes. With a selected Mandant, its numbers and name are taken.
                    // With -99999 and no Mandant info, the job becomes
                    // Rechnungswesen_Kanzlei_Unsicher with Kanzlei 0. Otherwise the Mandant is
                    // reset to -1.
                    if(ctrlSelectionMandant1.SelectedMamdantInfo != null) {
                        info.JOB_MAND_NR = ctrlSelectionMandant1.MandantNr;
                        info.JOB_KANZLEI = ctrlSelectionMandant1.KanzleiNr;
                        info.JOB_MAND_NAME = ctrlSelectionMandant1.SelectedMamdantInfo.BESCHR;
                        // The Betrieb combo holds int values built by IfAdataFillBetriebe; when
                        // hidden or empty, 0 is stored.
                        info.JOB_BETRIEBNR = cmbBetriebNr.Visible && cmbBetriebNr.Value != null
                                        ? (int)cmbBetriebNr.Value
                                        : 0;
                    }
                    else if(ctrlSelectionMandant1.MandantNr == -99999)
                    {
                        info.JOB_MAND_NR = ctrlSelectionMandant1.MandantNr;
                        info.JOB_KANZLEI = 0; // -99999 => Kanzlei:=0
                        info.JOB_MAND_NAME = "-- Automatisch via Mail-Absender --";
                        info.JOB_ART = (int)Job_Type.Rechnungswesen_Kanzlei_Unsicher;
                        info.JOB_BETRIEBNR = 0;
                    }
                    else
                    {
                        info.JOB_MAND_NR = -1;
                        info.JOB_KANZLEI = 0;
                        info.JOB_BETRIEBNR = 0;
                    }
                }
            }
            // The job combo uses DropDown style, so free text typed by the user is stored as the
            // job name.
            info.JOB_NAME = ultraComboJob.Text;
            return info;
        }

        private void SetJobData(JobDefInfo info)
        {
            // The sender is set first; checking the filing buttons afterwards runs handlers that
            // read the selected sender abbreviation.
            ctrlSelectionAbsenderKuerzel.SetComboBoxSelectedValue(info.ABSENDER_KUERZEL, true);

            // Each case checks a radio button, whose handler adjusts the selectors before the
            // stored user or group is selected.
            switch (info.ReceptType())
            {
                case Recept_Type.Owner:
                    radioButAblegenSelber.Checked = true;
                    break;
                case Recept_Type.User:
                    radioButAblegenBenutzer.Checked = true;
                    ctrlSelectionEmpfaengerKuerzel.SetComboBoxSelectedValue(info.ABLEGEN_KUERZEL, false);
                    break;
                case Recept_Type.Group:
                    radioButAblegenGruppe.Checked = true;
                    ctrlSelectionGroup1.SetComboBoxSelectedValue(info.ABLEGEN_NAME, false);
                    break;
                default:
                    break;
            }

            switch (info.JobType())
            {
                case Job_Type.Allgemein:
                    radioButAllgemein.Checked = true;
                    break;
                case Job_Type.Rechnungswesen:
                case Job_Type.Rechnungswesen_Kanzlei_Unsicher:
                    radioButRechnungswesen.Checked = true;
                    radioButKanzlei.Checked = info.JOB_KANZLEI > 0;     // cmbControl darf nur gesetzt werden, wenn der checkbox-status bekannt ist sonst wird cmbcontrol gecleart, wenn der status auf normal geht, nur wenn vorher Kanzlei gecheckt war
                    ctrlSelectionMandant1.SetComboBoxSelectedValue(info.JOB_MAND_NR, info.JOB_KANZLEI, false);

                    // With PROAD and a failed DSN check, the method stops here. IsInitialize then
                    // reports false, and the job name below is not applied.
                    if (_SystemContext.Data.Fibu == FIBU.PROAD && !ctrlSelectionMandant1.AdataDsnOrEntkoppeltOK)
                    {
                        _IsInitialize = false;
                        return;
                    }

                    // Fills the Betrieb list for the restored Mandant and selects the stored
                    // Betrieb number.
                    IfAdataFillBetriebe(ctrlSelectionMandant1.SelectedMamdantInfo, info.JOB_BETRIEBNR);
                    break;
                // This job type changes no radio button; only the job name below is applied.
                case Job_Type.Rechnungswesen_Kanzlei:
                    break;
                default:
                    break;
            }
            ultraComboJob.Text = info.JOB_NAME;
        }

        private void ctrlSelectionMandant1_MandantSelected(object sender, MandantSelectedEventArgs e)
        {
            // A newly chosen Mandant has no stored Betrieb, so the list is filled with the default
            // selection 0.
            IfAdataFillBetriebe(e.MandantInfo);
        }

        private void IfAdataFillBetriebe(MandantInfo mandantInfo, int selectBetriebNr = 0)
        {
            // Runs only for PROAD with a Mandant. The old Betrieb entries are cleared first, so
            // the automatic Mandant (-99999) leaves the list empty.
            if (_SystemContext.Data.Fibu == FIBU.PROAD
                && null != mandantInfo)
            {
                cmbBetriebNr.Items.Clear();

                if (mandantInfo.MANDANTENNR == -99999) // Auto-Auswahl per DSN => keine Betriebe
                    return;                

                try
                {
                    string dsn = null;

                    CAdata_Func.Status mndDsnStatus;

                    // The DSN comes either from a global DSN, and then the Mandant must exist in
                    // it, or from the Mandant's own DSN entry.
                    if (_SystemContext.Data.AdataContext.GlobalDSN_IsActiv)
                    {
                        mndDsnStatus = CAdata_Func.GetAdataGlobalDSN(_SystemContext.Data.DBContext.ConnStrUD, true, out dsn, true);

                        if (mndDsnStatus == CAdata_Func.Status.OK)
                            mndDsnStatus = CAdata_Func.MandantExistInGlobal(dsn, mandantInfo.MANDANTENNR);
                    }
                    else
                    {
                        mndDsnStatus = CAdata_Func.CheckAdataMandantenDSN(mandantInfo.DSN, mandantInfo.PWD, ref dsn, true);
                    }

                    if (mndDsnStatus == CAdata_Func.Status.OK)
                    {
                        List<int> Betriebe = new List<int>();

                        if (CAdata_Func.GetAdataBetriebe(dsn, mandantInfo.MANDANTENNR, _SystemContext.Data.AdataContext.GlobalDSN_IsActiv, ref Betriebe) == CAdata_Func.Status.OK)
                        {
                            ValueListItem[] listItems = Betriebe.Select(x => new ValueListItem(x, x.ToString())).ToArray();

                            cmbBetriebNr.Items.AddRange(listItems);

                            // Selects the requested Betrieb number; the default 0 is used when
                            // none was stored.
                            cmbBetriebNr.Value = selectBetriebNr;
                        }
                        else
                        {
                            MessageBox.Show("Die Betriebe konnten vom DSN-Eintrag " + dsn + " nicht abgerufen werden.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // When no valid DSN is found, Betrieb 1 is offered and selected.
                        cmbBetriebNr.Items.Add(1, "1");
                        cmbBetriebNr.Value = 1;
                    }
                }
                catch (Exception ee)
                {
                    // Any exception is shown with its full details instead of being passed on to
                    // the caller.
                    DetailMessageBox.ShowSizableWithDetails("Fehler bei der Ermittlung der Betriebe.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error, true, ee.Message + "\n\n" + ee.ToString());
                }
            }
        }

        private void radioButMandantKanzlei_CheckedChanged(object sender, EventArgs e)
        {
            // Both the Mandant and Kanzlei buttons use this handler, so one switch runs it twice,
            // once for the button being unchecked and once for the one being checked. Each run
            // clears the selection and reloads the list in the new mode.
            ctrlSelectionMandant1.ClearValue();
            ctrlSelectionMandant1.InitializeControl(
                    _SystemContext.Data.DBContext.ConnStrUD,
                    _SystemContext.Data.DirectoryContext.Exe.UNIMM,
                    radioButAblegenSelber.Checked ? ctrlSelectionAbsenderKuerzel.SelectedUserKuerzel : (radioButAblegenBenutzer.Checked ? ctrlSelectionEmpfaengerKuerzel.SelectedUserKuerzel : "SU"),
                    _SystemContext.Data.Fibu,
                    OEM_TYPE.Standard,
                    _SystemContext.Data.DirectoryContext.BririvanIniPath,
                    _bMndAutoSel ? radioButMandant.Checked : false, //nur die Mandanten für die Aufträge anzeigen, wenn Mandant per Mailabsenderinfo ausgewählt werden soll
                    radioButKanzlei.Checked);
        }
        private void EnableMandantenAuswahl(bool enabled)
        {
            ctrlSelectionMandant1.Enabled = enabled;
            cmbBetriebNr.Enabled = enabled;
            radioButMandant.Enabled = enabled;
            
            // && short-circuits, so CanKanzlei queries the database only when enabling and only
            // for GmiListenkonverter, and it queries again on each such call.
            radioButKanzlei.Enabled = enabled &&
                        _SystemContext.Data.Fibu == FIBU.GmiListenkonverter
                        && CanKanzlei();
        }
    }
}
