/*
 * Lets a user build a list of follow-up dates that share one recipient and subject, shown as date
 * and time rows in a grid. It then either writes the list back into a document's index or creates
 * one record per document and date. The document constructor stores the document id, and the Load
 * handler reads the existing entries from the index. The second constructor switches to the
 * calendar module, starts with an empty list and takes an array of document ids that btnOK_Click
 * expands into records. Two collections are kept in step: _infos holds the full entries and
 * _infosZL holds the grid rows, and they are matched only by comparing WV_DATUM with WV_AM. The
 * header controls lock once any date exists, so later dates reuse the recipient and subject
 * already chosen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using UAManagement;
using UAManagement.Wiedervorlage;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;

namespace UACommonDlg
{
  /// <summary>
  /// cbxAn, rbGroups, rbUsers, txtVon, lblAn, ultraLabel1 and the mandant controls are not declared
  /// here, so they come from DlgVorgangsBase.
  /// </summary>
  public class DlgWiedervorlageCap : DlgVorgangsBase
  {
    #region Variables
    /// <summary>
    /// Pairs a document id with its ARO string; in calendar mode btnOK_Click passes the ARO to
    /// IsRechnung and IsMandantenOrdner to pick the ids and the numeric code passed to
    /// SysWiedervorlage.Create.
    /// </summary>
    public class UID_ARO
    {
      public string UidThis;
      public string ARO;

      public UID_ARO(string UidThis, string ARO)
      {
        this.UidThis = UidThis;
        this.ARO = ARO;
      }
    }

    /// <summary>
    /// Set only by the second constructor, so it stays null when the dialog is built for a single
    /// document.
    /// </summary>
    private UID_ARO[] _UID_AROs = null;
    private System.Windows.Forms.Label label2;

    #region Controls


    /// <summary>
    /// Its data source is replaced by _infosZL in InitGrid, so the designer binding source only
    /// supplies the column layout.
    /// </summary>
    public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;


    private Infragistics.Win.Misc.UltraButton ultraButton1;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private Infragistics.Win.Misc.UltraButton btnOK;
    private Infragistics.Win.Misc.UltraButton btnHelp;
    private Infragistics.Win.Misc.UltraButton btnDeleteTermin;
    private Infragistics.Win.Misc.UltraButton btnAddTermin;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;

    private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBetreff;
    private System.Windows.Forms.BindingSource wiedervorlageZLInfoBindingSource;
    private System.Windows.Forms.Label lblMailInfo;
    private TextBox edMail;
    private UAFormManager uaFormManager1;
    private Panel DlgVorgangsBase_Fill_Panel;
    private UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Left;
    private UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Right;
    private UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Top;
    private UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom;
    #endregion //Controls
    #region Public Methods

    /// <summary>
    /// Serializes the current entries in the same date order that btnOK_Click saves and compares
    /// the result with the raw field read in Load. If the list is empty, sXmlNeu stays "", so
    /// deleting every loaded date gives "" against a non-empty string and reports a change. An
    /// empty list with nothing loaded returns false early.
    /// </summary>
    public bool IsGeaendert()
    {
      if ((_infos == null || _infos.Count == 0) &&
          string.IsNullOrEmpty(_sGeladeneXml))
        return false;
      else
      {
        string sXmlNeu = "";
        if (_infos != null && _infos.Count > 0)
        {
          SysWiedervorlageInfos infs = new SysWiedervorlageInfos()
          {
            Result = _infos.OrderBy(s => s.WV_DATUM).ToArray()
          };
          sXmlNeu = SysWiedervorlage.GetXML(infs).Result;
        }
        return !string.Equals(sXmlNeu, _sGeladeneXml);
      }
    }

    /// <summary>
    /// True while _infos is still null, for example when Load returned before creating it because
    /// there was no document id, and also when it holds no entries.
    /// </summary>
    public bool IstLeer
    {
      get
      {
        if (_infos != null && _infos.Count > 0)
          return false;
        else
          return true;
      }
    }

    #endregion //Public Methods

    #endregion //Variables
    #region Constructors
    /// <summary>
    /// Constructor für Wiedervorlage in Beleg
    /// </summary>
    /// <param name="systemContext"></param>
    /// <param name="userContext"></param>
    /// <param name="mandatenContext"></param>
    /// <param name="doc"></param>
    /// <param name="modul"></param>
    public DlgWiedervorlageCap(CSystemContext systemContext,
      CUserContext userContext,
      CMandantContext mandatenContext,
      CCapUDDocument doc,
      UniarchModul modul) //04.05.2006
      : base(systemContext, userContext, mandatenContext, modul)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent(); //29.08.2006

      // The font is set again after InitializeComponent, so it applies to the whole form whatever
      // the designer or the base class set.
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      // Loading is done in the Load handler rather than here, so _Ziel and _modul are final and
      // the controls exist before the caption, the mail field and the grid are set up.
      this.Load += new System.EventHandler(this.DlgWiedervorlage_Load);

      _SystemContext = systemContext;
      _UserContext = userContext;
      _MandantContext = mandatenContext;
      _modul = modul;
      
      // The mandant selection inherited from the base dialog is not used in this dialog and is
      // hidden, in addition to the hiding done in InitializeComponent.
      cmbMandSelect.Visible = false;
      lAnMandant.Visible = false;
      edMandVon.Visible = false;
      lVonMandant.Visible = false;
      // If the document has no Guid, _strHeftUID stays empty and Load returns before any list or
      // grid is set up.
      if (!string.IsNullOrEmpty(doc.Guid))
        _strHeftUID = doc.Guid;
    }

    /// <summary>
    /// Constructor für Messagetermin
    /// </summary>
    /// <param name="UserContext"></param>
    /// <param name="UID_AROs"></param>
    /// <param name="Ziel"></param>
    public DlgWiedervorlageCap(CUserContext UserContext, UID_ARO[] UID_AROs, WVZIEL Ziel)
      : base(UserContext.Data.SystemContext, UserContext, null, UniarchModul.IndexLoad)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent(); //29.08.2006

      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.Load += new System.EventHandler(this.DlgWiedervorlage_Load);

      // The base constructor received null for the mandant context, so the mandant values used in
      // btnAddTermin_Click and btnOK_Click fall back to their defaults unless the base class sets
      // _MandantContext itself.
      _UserContext = UserContext;
      _SystemContext = UserContext.Data.SystemContext;
      _UID_AROs = UID_AROs;
      // Overrides the IndexLoad value passed to the base constructor; Load and btnOK_Click test
      // for Kalender to choose the multi-document path.
      _modul = UniarchModul.Kalender;
      _Ziel = Ziel;
    }
    #endregion //Constructors
    #region Member Functions
    /// <summary>
    /// Only the second constructor changes this field, so the document path always runs with
    /// Vorgang.
    /// </summary>
    private WVZIEL _Ziel = WVZIEL.Vorgang;
    /// <summary>
    /// Picks the window caption and the numeric code passed to SysWiedervorlage.Create: Vorgang
    /// uses 0 or 1, Mail uses 23 and DeepLink uses 24.
    /// </summary>
    public enum WVZIEL
    {
      Vorgang,
      Mail,
      DeepLink
    }
    /// <summary>
    /// Id of the document whose index is loaded and saved; it stays empty in calendar mode.
    /// </summary>
    string _strHeftUID = string.Empty;
    /// <summary>
    /// Full entries; each one corresponds to one row in _infosZL, and the two are matched by exact
    /// DateTime, including the time of day.
    /// </summary>
    ObservableCollection<SysWiedervorlageInfo> _infos = null;
    ObservableCollection<WiedervorlageZLInfo> _infosZL = null;
    /// <summary>
    /// Created only by Load in document mode; while it is null, OK closes the dialog with Cancel.
    /// </summary>
    private Dralalio.Common.UDDocIndex _idx = null;


    private void DlgWiedervorlage_Load(object sender, EventArgs e)
    {
      // The mail text box is enabled for Mail and DeepLink. For Vorgang it is enabled only when
      // the system setting WV_Needs_Mail is on, and only in that case is the caption changed.
      switch(_Ziel)
      {
        case WVZIEL.Vorgang:
          if (_SystemContext.Data.WV_Needs_Mail)
          {
            this.Text = "Wiedervorlage - Vorgang";
            lblMailInfo.Enabled = true;
            edMail.Enabled = true;
          }
          else
          {
            lblMailInfo.Enabled = false;
            edMail.Enabled = false;
          }
          break;
        case WVZIEL.Mail:
          this.Text = "Wiedervorlage - Mail mit Dokument";
          lblMailInfo.Enabled = true;
          edMail.Enabled = true;
          break;
        case WVZIEL.DeepLink:
          this.Text = "Wiedervorlage - Mail mit DeepLink";
          lblMailInfo.Enabled = true;
          edMail.Enabled = true;
          break;
      }
      SysWiedervorlageInfos swvInfos = null;
      // Calendar mode has nothing to load, so the dialog starts with empty lists.
      if (_modul == UniarchModul.Kalender)
      {
        _infos = new ObservableCollection<SysWiedervorlageInfo>();
        _infosZL = new ObservableCollection<WiedervorlageZLInfo>();
      }
      else
      {
        // Returns before InitGrid and SortColumns, so _infos stays null, the grid stays unbound
        // and btnAddTermin_Click does nothing.
        if (string.IsNullOrEmpty(_strHeftUID))
          return;
        using (OdbcConnection Connection3 = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
        {
          _idx = new UDDocIndex(_SystemContext);
          _idx.LoadFromDB(_strHeftUID);

          // The raw field is kept so that IsGeaendert can compare it later with freshly serialized
          // entries.
          _sGeladeneXml = _idx.GetIndexField("WIEDERVORLAGEN");
          swvInfos = _idx.GetWiedervorlageInfos();
        }
        // On a load error the dialog still opens, with a message and empty lists, so new dates can
        // be entered.
        if (swvInfos.Error == null)
        {
          if (swvInfos.Result == null)
          {
            _infos = new ObservableCollection<SysWiedervorlageInfo>();
            _infosZL = new ObservableCollection<WiedervorlageZLInfo>();
          }
          else
          {
            _infos = new ObservableCollection<SysWiedervorlageInfo>(swvInfos.Result);
            // Builds the grid rows from the same array, so both lists start with the same entries
            // in the same order.
            _infosZL = GetViewerCollection(swvInfos.Result);
          }
        }
        else
        {
          MessageBox.Show(this,
            string.Format("Die Daten für Dialog konnten nicht geladen werden.{0}{1}", Environment.NewLine, swvInfos.Error.ErrorMsg));
          _infos = new ObservableCollection<SysWiedervorlageInfo>();
          _infosZL = new ObservableCollection<WiedervorlageZLInfo>();
        }
      }

      // InitGrid has to bind the grid before SortColumns reads the band of the bound list.
      InitGrid();
      SortColumns();
    }


    /// <summary>
    /// Initialisierung der Gridansicht. Gridspalten und Datensaätze vorbereiten
    /// </summary>
    private void InitGrid()
    {
      ultraGrid1.DataSource = _infosZL;
      // Selecting the first row fills the recipient and subject from the loaded entry before the
      // header is locked.
      if (_infos.Count > 0)
      {
        ultraGrid1.Rows[0].Selected = true;
        UpdateAfterRowSelection();
      }

      // The header is editable only while no date exists.
      SetHeaderCtrlsReadOnly(_infos.Count > 0);
    }

    private string _sGeladeneXml = "";

    /// <summary>
    /// Finds the full entry for the first selected row by date and copies its recipient and subject
    /// into the header controls.
    /// </summary>
    private void UpdateAfterRowSelection()
    {
      if (ultraGrid1.Selected.Rows.Count > 0)
      {
        WiedervorlageZLInfo selZLInfo = ultraGrid1.Selected.Rows[0].ListObject as WiedervorlageZLInfo;
        SysWiedervorlageInfo selInfo = _infos.SingleOrDefault(c => c.WV_DATUM == selZLInfo.WV_AM);
        SetSelectedRecipient(selInfo.AN_WEN, selInfo.EMPFAENGERART);
        uteBetreff.Text = selInfo.BETREFF;
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      if (_modul == UniarchModul.Kalender)
      {
        // At least one document and one date are needed before any record is written.
        if (_UID_AROs.Length == 0 || _infos.Count == 0)
        {
          MessageBox.Show(this, "Es wurden keine Wiedervorlagen bestimmt.", "Speichern", MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
          return;
        }
        try
        {
          using (OdbcConnection Connection3 = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
          {
            Connection3.Open();

            // The value is 0 unless the accounting type is DATEV Comfort; then it is 1, or
            // GlbBetriebNr when that is positive (for example, 42 gives 42).
            int intFibu = 0;
            if (_SystemContext.Data.Fibu == FIBU.DATEVComfort)
            {
              intFibu = 1;
              if (_MandantContext != null && _MandantContext.Data != null && _MandantContext.Data.GlbBetriebNr > 0)
                intFibu = _MandantContext.Data.GlbBetriebNr;
            }
            // One record per document and date: 3 documents with 2 dates give 6 Create calls, each
            // with a fresh Guid formatted as 32 hex digits without hyphens.
            foreach (UID_ARO aro in _UID_AROs)
            {
              foreach (SysWiedervorlageInfo swvInf in _infos)
              {
                int intId = -1;
                int intMandNr = 0;
                // When the ARO matches neither helper, -1 and 0 are passed in place of the id and
                // mandant number.
                switch (_Ziel)
                {
                  case WVZIEL.Vorgang:
                    if (common_cs.CHelpers.IsRechnung(aro.ARO, out intId, out intMandNr))
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, intId, intMandNr, intFibu, swvInf.FIBU, 0, edMail.Text, Connection3);
                    }
                    else if (common_cs.CHelpers.IsMandantenOrdner(aro.ARO, out intId, out intMandNr))
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, intId, intMandNr, intFibu, swvInf.FIBU, 1, edMail.Text, Connection3);
                    }
                    else
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, -1, 0, intFibu, swvInf.FIBU, 1, edMail.Text, Connection3);
                    }
                    break;
                  case WVZIEL.Mail:
                    if (common_cs.CHelpers.IsMandantenOrdner(aro.ARO, out intId, out intMandNr))
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, intId, intMandNr, intFibu, swvInf.FIBU, 23, edMail.Text, Connection3);
                    }
                    else
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, -1, 0, intFibu, swvInf.FIBU, 23, edMail.Text, Connection3);
                    }
                    break;
                  case WVZIEL.DeepLink:
                    if (common_cs.CHelpers.IsMandantenOrdner(aro.ARO, out intId, out intMandNr))
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, intId, intMandNr, intFibu, swvInf.FIBU, 24, edMail.Text, Connection3);
                    }
                    else
                    {
                      SysWiedervorlage.Create(Guid.NewGuid().ToString("N"), aro.UidThis, swvInf.WV_DATUM,
                        swvInf.AN_WEN, swvInf.EMPFAENGERART,
                        swvInf.BETREFF,
                        swvInf.VON_WEM, -1, 0, intFibu, swvInf.FIBU, 24, edMail.Text, Connection3);
                    }
                    break;
                }
              }
            }
          }
          // Reached only if every Create call returned without throwing; an exception skips this
          // and shows the detail message instead.
          DialogResult = DialogResult.OK;
          string sDocs;
          // For example, 1 document and 3 dates give "Es wurde ein Dokument für 3 Termine
          // abgestellt."
          if (_UID_AROs.Length == 1)
            sDocs = "Es wurde ein Dokument ";
          else
            sDocs = string.Format("Es wurden {0} Dokumente ", _UID_AROs.Length);
          string sTermins;
          if (_infos.Count == 1)
            sTermins = "für einen Termin abgestellt.";
          else
            sTermins = string.Format("für {0} Termine abgestellt.", _infos.Count);
          MessageBox.Show(sDocs + sTermins, "Wiedervorlage",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
          common_cs.GUIControls.DetailMessageBox.Show("Es wurde aufgrund eines Fehlers keine Wiedervorlage generiert.",
            "Wiedervorlage", true, ex.Message, false, true);
        }
      }
      else
      {
        // _idx is null when Load returned early because there was no document id, so nothing can
        // be saved.
        if (_idx == null)
        {
          DialogResult = DialogResult.Cancel;
          return;
        }
        //Die ML Infos im XML ersetzen
        SysWiedervorlageInfos swvInfos = new SysWiedervorlageInfos()
          { Result = _infos.OrderBy(s => s.WV_DATUM).ToArray() };

        // The one mail text is written into every entry, so all dates carry the same additional
        // information.
        foreach (SysWiedervorlageInfo swvInf in swvInfos.Result)
        {
          swvInf.INFO = edMail.Text;
        }
        // The sorted entries replace the index field; SaveToDB then writes the whole index back.
        _idx.SetWiedervorlageInfos(swvInfos);

        if (_idx.SaveToDB(_SystemContext))
        {
          DialogResult = DialogResult.OK;
        }
        else
        {
          // The dialog stays open after a failed save, so the user can retry or cancel.
          MessageBox.Show(this, "Die Einstellungen konnten nicht gespeichert werden.", "Speichern", MessageBoxButtons.OK);
        }
      }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      // btnCancel also has DialogResult set in the designer, but no Click handler is wired to this
      // method there.
      this.DialogResult = DialogResult.Cancel;
    } //btnCancel_Click

    /// <summary>
    /// Es werden anhand der Auswahl von Datum und Uhrzeit ein oder mehrerer
    /// Termine erzeugt.
    /// Wenn ein Termin bereits bekannt ist, wird er in Grid nicht noch einmal aufgenommen.
    /// Termine werden in Grid dargestellt
    /// </summary>
    private void btnAddTermin_Click(object sender, EventArgs e)
    {
      // _infos is null when Load returned early, and adding to it then would throw.
      if (_infos == null)
        return;
      // The first list item is a prompt and not a real recipient; cbxAn's Tag and DataValue are
      // read below only after this check.
      if (string.Equals((cbxAn.SelectedItem as ValueListItem).DisplayText, "Auswählen..."))
      {
        MessageBox.Show("Bitte wählen Sie einen Benutzer oder eine Gruppe.", "Benutzer oder Gruppe", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      Dralalio.UACommonDlg.DlgWiedervorlageAdd dlg = new Dralalio.UACommonDlg.DlgWiedervorlageAdd();
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        // Without a mandant context the entries get -1 as mandant and firm number and 0 as office.
        int intMandant = -1;
        int intBetrieb = -1;
        int intKanzlei = 0;
        if (_MandantContext != null)
        {
          intMandant = _MandantContext.Data.MandantNr;
          intBetrieb = _MandantContext.Data.GlbBetriebNr;
          intKanzlei = _MandantContext.Data.Kanzlei;
        }
        // Each chosen date becomes one entry that takes the recipient, the sender and the subject
        // from the header controls.
        foreach (System.DateTime selDatum in dlg.Termine)
        {
          SysWiedervorlageInfo swviDist;
          SysWiedervorlageInfo swvInfo = new SysWiedervorlageInfo();
          swvInfo.VON_WEM = txtVon.Text;
          swvInfo.AN_WEN = (cbxAn.SelectedItem as ValueListItem).Tag.ToString();
          swvInfo.EMPFAENGERART = (int)(cbxAn.SelectedItem as ValueListItem).DataValue;
          swvInfo.BETREFF = uteBetreff.Text;
          swvInfo.MANDANTNR = intMandant;
          swvInfo.KANZLEI = intKanzlei;
          swvInfo.BETRIEBNR = intBetrieb;
          swvInfo.FIBU = (int)_SystemContext.Data.Fibu;
          swvInfo.MODUL = (int)_modul;
          swvInfo.WV_DATUM = selDatum;
          // A date equal to an existing one, including the time, is skipped silently, so each
          // DateTime appears at most once in _infos.
          swviDist = _infos.SingleOrDefault(c => c.WV_DATUM == swvInfo.WV_DATUM);
          if (swviDist == null)
          {
            _infos.Add(swvInfo);
            // WV_UM shows only hours and minutes, for example 14:30 for 14:30:45.
            WiedervorlageZLInfo newInfo = new WiedervorlageZLInfo() { WV_AM = swvInfo.WV_DATUM, WV_UM = swvInfo.WV_DATUM.ToString("HH:mm") };
            _infosZL.Add(newInfo);
            //Gridansicht auffrischen
            ultraGrid1.DataBind();

            // The new row replaces the selection, which triggers UpdateAfterRowSelection with the
            // new entry.
            ultraGrid1.Selected.Rows.Clear();
            SetHeaderCtrlsReadOnly(true);
            btnDeleteTermin.Enabled = true;
            // Finds the grid row for the new entry by comparing both date and time text.
            Infragistics.Win.UltraWinGrid.UltraGridRow sel = ultraGrid1.Rows.Where(c => (c.ListObject as WiedervorlageZLInfo).WV_AM == newInfo.WV_AM &&
              (c.ListObject as WiedervorlageZLInfo).WV_UM == newInfo.WV_UM).FirstOrDefault();
            if (sel != null)
            {
              ultraGrid1.Selected.Rows.Add(sel);
              ultraGrid1.ActiveRow = sel;
            }
          }
        }
      }
    }

    /// <summary>
    /// Sortierung für Grid festlegen
    /// </summary>
    private void SortColumns()
    {
      // Sorts by date, then by time text, ascending and without grouping.
      Infragistics.Win.UltraWinGrid.UltraGridBand Band = this.ultraGrid1.DisplayLayout.Bands[0];
      Band.SortedColumns.Add("WV_AM", false, false);
      Band.SortedColumns.Add("WV_UM", false, false);
    }

    /// <summary>
    /// Passing true locks the subject, the recipient list and the user/group switch; false unlocks
    /// them.
    /// </summary>
    private void SetHeaderCtrlsReadOnly(bool bValue)
    {
      uteBetreff.ReadOnly = bValue;
      cbxAn.Enabled = !bValue;
      rbGroups.Enabled = !bValue;
      rbUsers.Enabled = !bValue;
    }

    /// <summary>
    /// Dazu passenden Termin und Zeiger aus den internen Listen löschen.
    /// Änderungen im Grid anzeigen
    /// </summary>
    private void btnDeleteTermin_Click(object sender, EventArgs e)
    {
      // The selected rows are copied first because removing items from _infosZL changes the grid's
      // selection while it is being read.
      List<WiedervorlageZLInfo> selInfo = new List<WiedervorlageZLInfo>();
      foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in ultraGrid1.Selected.Rows)
      {
        if (row.ListObject is WiedervorlageZLInfo)
        {
          selInfo.Add(row.ListObject as WiedervorlageZLInfo);
        }
      }
      foreach (WiedervorlageZLInfo swvZLInfo in selInfo)
      {
        // The full entry is looked up by date before its grid row is removed, so both lists shrink
        // together.
        SysWiedervorlageInfo swvInfo = _infos.SingleOrDefault(c => c.WV_DATUM == swvZLInfo.WV_AM);
        _infosZL.Remove(swvZLInfo);
        _infos.Remove(swvInfo);
      }
      ultraGrid1.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.ReloadData);
      // When rows remain, the first row is selected so that the header shows a valid entry;
      // otherwise the delete button is disabled.
      if (ultraGrid1.Rows.Count > 0)
      {
        ultraGrid1.Selected.Rows.Add(ultraGrid1.Rows[0]);
      }
      else
      {
        btnDeleteTermin.Enabled = false;
      }
      // Once the last date is gone, a new recipient and subject can be chosen.
      if (_infos.Count == 0)
      {
        SetHeaderCtrlsReadOnly(false);
      }
    }

    private void ultraGrid1_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
    {
      // Runs only when at least one row is selected; clearing the selection leaves the header
      // values unchanged.
      if (ultraGrid1.Selected.Rows.Count > 0)
      {
        UpdateAfterRowSelection();
      }
    }
    //Terminliste für Anzeige aufbereiten
    private ObservableCollection<WiedervorlageZLInfo> GetViewerCollection(SysWiedervorlageInfo[] swviArr)
    {
      ObservableCollection<WiedervorlageZLInfo>  swviReturn = new ObservableCollection<WiedervorlageZLInfo> ();
      // A null or empty array gives an empty collection, so the grid always has a non-null source.
      if (swviArr == null || swviArr.Length == 0)
        return swviReturn;

      foreach (SysWiedervorlageInfo rckgabeSWI in swviArr)
      {
        // Shows the same date in two columns: the full DateTime and its "HH:mm" text.
        swviReturn.Add(new WiedervorlageZLInfo() { WV_AM = rckgabeSWI.WV_DATUM, WV_UM = rckgabeSWI.WV_DATUM.ToString("HH:mm") });
      }
      return swviReturn;
    }

    #endregion //Member Functions

    #region Generated Code
    //-------------------------------------------------------------------
    // Methods and Properties below this comment are generated by Infragistics
    //
    // Please feel free to delete any methods and properties that you do not
    // need.  However, removing them and their associated components may
    // affect code that is not displayed or, in some  cases,  prevent the
    // Form Designer from loading your Form.
    //

    //Required by the Infragistics Windows® Form Designer.
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container before the base class releases the form.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //
    //IMPORTANT:	The following procedure is required by the Infragistics Windows® Form
    //
    //				You can modify it using the Infragistics Windows® Form Designer.
    //				Do not modify it using the code editor.
    //			
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("WiedervorlageZLInfo", -1);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WV_AM");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WV_UM");
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.wiedervorlageZLInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOK = new Infragistics.Win.Misc.UltraButton();
      this.btnHelp = new Infragistics.Win.Misc.UltraButton();
      this.btnDeleteTermin = new Infragistics.Win.Misc.UltraButton();
      this.btnAddTermin = new Infragistics.Win.Misc.UltraButton();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.uteBetreff = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.edMail = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.lblMailInfo = new System.Windows.Forms.Label();
      this.uaFormManager1 = new common_cs.UAFormManager();
      this.DlgVorgangsBase_Fill_Panel = new System.Windows.Forms.Panel();
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.txtVon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.wiedervorlageZLInfoBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uteBetreff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
      this.DlgVorgangsBase_Fill_Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // cbxAn
      // 
      this.cbxAn.Location = new System.Drawing.Point(208, 32);
      // 
      // lblAn
      // 
      this.lblAn.Location = new System.Drawing.Point(208, 12);
      // 
      // edMandVon
      // 
      this.edMandVon.Visible = false;
      // 
      // cmbMandSelect
      // 
      this.cmbMandSelect.Location = new System.Drawing.Point(208, 78);
      this.cmbMandSelect.Visible = false;
      // 
      // lAnMandant
      // 
      this.lAnMandant.Location = new System.Drawing.Point(208, 59);
      this.lAnMandant.Visible = false;
      // 
      // lVonMandant
      // 
      this.lVonMandant.Visible = false;
      // 
      // rbGroups
      // 
      this.rbGroups.Location = new System.Drawing.Point(235, 12);
      // 
      // rbUsers
      // 
      this.rbUsers.Location = new System.Drawing.Point(305, 12);
      // 
      // ultraGrid1
      // 
      this.ultraGrid1.DataSource = this.wiedervorlageZLInfoBindingSource;
      appearance1.BackColor = System.Drawing.SystemColors.Window;
      appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.ultraGrid1.DisplayLayout.Appearance = appearance1;
      this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      ultraGridColumn1.Header.Editor = null;
      ultraGridColumn1.Header.VisiblePosition = 0;
      ultraGridColumn1.Width = 143;
      ultraGridColumn2.Header.Editor = null;
      ultraGridColumn2.Header.VisiblePosition = 1;
      ultraGridColumn2.Width = 121;
      ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
      this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance2.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
      appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
      this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
      appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance4.BackColor2 = System.Drawing.SystemColors.Control;
      appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
      this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
      this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
      appearance5.BackColor = System.Drawing.SystemColors.Window;
      appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
      appearance6.BackColor = System.Drawing.SystemColors.Highlight;
      appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
      this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
      this.ultraGrid1.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
      this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
      this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance7.BackColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
      appearance8.BorderColor = System.Drawing.Color.Silver;
      appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
      this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
      appearance9.BackColor = System.Drawing.SystemColors.Control;
      appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance9.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
      appearance10.TextHAlignAsString = "Left";
      this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
      this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance11.BackColor = System.Drawing.SystemColors.Window;
      appearance11.BorderColor = System.Drawing.Color.Silver;
      this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
      this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
      this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
      this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
      appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
      this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
      this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.ultraGrid1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
      this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ultraGrid1.Location = new System.Drawing.Point(10, 131);
      this.ultraGrid1.Name = "ultraGrid1";
      this.ultraGrid1.Size = new System.Drawing.Size(266, 187);
      this.ultraGrid1.TabIndex = 54;
      this.ultraGrid1.Text = "ultraGrid1";
      this.ultraGrid1.AfterSelectChange += ultraGrid1_AfterSelectChange;
      // 
      // wiedervorlageZLInfoBindingSource
      // 
      this.wiedervorlageZLInfoBindingSource.DataSource = typeof(UACommonDlg.WiedervorlageZLInfo);
      // 
      // ultraButton1
      // 
      this.ultraButton1.Location = new System.Drawing.Point(287, 198);
      this.ultraButton1.Name = "ultraButton1";
      this.ultraButton1.Size = new System.Drawing.Size(91, 23);
      this.ultraButton1.TabIndex = 47;
      this.ultraButton1.Text = "Vorgaben ";
      this.ultraButton1.Visible = false;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(208, 458);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(91, 23);
      this.btnCancel.TabIndex = 53;
      this.btnCancel.Text = "Abbrechen";
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnOK.Location = new System.Drawing.Point(78, 458);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(91, 23);
      this.btnOK.TabIndex = 52;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnHelp.Location = new System.Drawing.Point(287, 458);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(91, 23);
      this.btnHelp.TabIndex = 51;
      this.btnHelp.Text = "Hilfe";
      this.btnHelp.Visible = false;
      // 
      // btnDeleteTermin
      // 
      this.btnDeleteTermin.Location = new System.Drawing.Point(287, 160);
      this.btnDeleteTermin.Name = "btnDeleteTermin";
      this.btnDeleteTermin.Size = new System.Drawing.Size(91, 23);
      this.btnDeleteTermin.TabIndex = 50;
      this.btnDeleteTermin.Text = "Löschen";
      this.btnDeleteTermin.Click += new System.EventHandler(this.btnDeleteTermin_Click);
      // 
      // btnAddTermin
      // 
      this.btnAddTermin.Location = new System.Drawing.Point(287, 131);
      this.btnAddTermin.Name = "btnAddTermin";
      this.btnAddTermin.Size = new System.Drawing.Size(91, 23);
      this.btnAddTermin.TabIndex = 49;
      this.btnAddTermin.Text = "Hinzufügen";
      this.btnAddTermin.Click += new System.EventHandler(this.btnAddTermin_Click);
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.Location = new System.Drawing.Point(11, 111);
      this.ultraLabel2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(100, 17);
      this.ultraLabel2.TabIndex = 48;
      this.ultraLabel2.Text = "Vorlegen am:";
      // 
      // uteBetreff
      // 
      this.uteBetreff.Location = new System.Drawing.Point(10, 80);
      this.uteBetreff.Name = "uteBetreff";
      this.uteBetreff.Size = new System.Drawing.Size(368, 21);
      this.uteBetreff.TabIndex = 46;
      // 
      // edMail
      // 
      this.edMail.AcceptsReturn = true;
      this.edMail.Location = new System.Drawing.Point(11, 344);
      this.edMail.Multiline = true;
      this.edMail.Name = "edMail";
      this.edMail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.edMail.Size = new System.Drawing.Size(367, 92);
      this.edMail.TabIndex = 55;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 64);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(41, 13);
      this.label2.TabIndex = 56;
      this.label2.Text = "Betreff:";
      // 
      // lblMailInfo
      // 
      this.lblMailInfo.AutoSize = true;
      this.lblMailInfo.Location = new System.Drawing.Point(8, 328);
      this.lblMailInfo.Name = "lblMailInfo";
      this.lblMailInfo.Size = new System.Drawing.Size(159, 13);
      this.lblMailInfo.TabIndex = 56;
      this.lblMailInfo.Text = "Zusätzliche Informationen (Mail):";
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // DlgVorgangsBase_Fill_Panel
      // 
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.lVonMandant);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.cmbMandSelect);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.lAnMandant);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.edMandVon);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.rbUsers);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.rbGroups);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.edMail);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.uteBetreff);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.label2);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.lblMailInfo);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.ultraGrid1);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.ultraButton1);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.btnCancel);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.btnOK);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.btnHelp);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.btnDeleteTermin);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.btnAddTermin);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.ultraLabel2);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.lblAn);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.ultraLabel1);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.cbxAn);
      this.DlgVorgangsBase_Fill_Panel.Controls.Add(this.txtVon);
      this.DlgVorgangsBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.DlgVorgangsBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DlgVorgangsBase_Fill_Panel.Location = new System.Drawing.Point(8, 32);
      this.DlgVorgangsBase_Fill_Panel.Name = "DlgVorgangsBase_Fill_Panel";
      this.DlgVorgangsBase_Fill_Panel.Size = new System.Drawing.Size(390, 495);
      this.DlgVorgangsBase_Fill_Panel.TabIndex = 0;
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.txtVon, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.cbxAn, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.ultraLabel1, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.lblAn, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.ultraLabel2, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.btnAddTermin, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.btnDeleteTermin, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.btnHelp, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.btnOK, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.btnCancel, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.ultraButton1, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.ultraGrid1, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.lblMailInfo, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.label2, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.uteBetreff, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.edMail, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.rbGroups, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.rbUsers, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.edMandVon, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.lAnMandant, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.cmbMandSelect, 0);
      this.DlgVorgangsBase_Fill_Panel.Controls.SetChildIndex(this.lVonMandant, 0);
      // 
      // _DlgVorgangsBase_UltraFormManager_Dock_Area_Left
      // 
      _DlgVorgangsBase_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Left";
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 495);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _DlgVorgangsBase_UltraFormManager_Dock_Area_Right
      // 
      _DlgVorgangsBase_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(398, 32);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Right";
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 495);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgVorgangsBase_UltraFormManager_Dock_Area_Top
      // 
      _DlgVorgangsBase_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Top";
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(406, 32);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom
      // 
      _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 527);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom";
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(406, 8);
      this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // DlgWiedervorlageCap
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(406, 535);
      this.Controls.Add(this.DlgVorgangsBase_Fill_Panel);
      this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom);
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "DlgWiedervorlageCap";
      this.Text = "Wiedervorlage";
      ((System.ComponentModel.ISupportInitialize)(this.txtVon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.wiedervorlageZLInfoBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uteBetreff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
      this.DlgVorgangsBase_Fill_Panel.ResumeLayout(false);
      this.DlgVorgangsBase_Fill_Panel.PerformLayout();
      this.ResumeLayout(false);

    }



    #endregion
  }
}
