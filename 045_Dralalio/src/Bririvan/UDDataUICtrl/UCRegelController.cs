/*
 * Lets the user pick a document class (ARO) from the user's accessible ARO dictionary, lists the
 * rule sets stored as SYS_MASKEN rows for that ARO, and loads the matching mask into the embedded
 * rule manager. Start points the table adapter at the UD connection, fills the class list and
 * subscribes to mandant and accessible-ARO changes; both handlers clear and refill the lists.
 * Selecting a class runs OnDocClassSelected, then UpdateRuleSetNames, then LoadCurSelectedRule,
 * then UpdateRuleManagerMask. The add, rename and delete buttons work on the same _dtMasken rows.
 * Document and page UIDs are cached and passed to the rule manager only while drawing on the image
 * is on.
 */
using System;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Bririvan;
using Dralalio.UACommon;
using Dralalio.DB;
using common_cs;
using UARegel;
using UAXML;
using Dralalio.UACommonUD;
using Dralalio.UADebug;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public partial class UCRegel : UVComponent, IDataUITab, IUpdatable, IExternFibuProperty, IStackManagerProperty
    {
        /// <summary>
        /// Read by UpdatePageUID and UpdatePage to decide whether the rule manager draws the rule
        /// on the page image.
        /// </summary>
        public bool TabIsActive
        {
            get { return _TabIsActive; }
            set { _TabIsActive = value; }
        }


        /// <summary>
        /// Cached UIDs that are passed to RuleManager.UpdatePage. The page UID is set in
        /// UpdatePageUID and the document UID in OnDocumentSelected.
        /// </summary>
        string _PageUID="";
        string _DocUID = "";

        public UARegel.UCRuleManager RuleManager
        {
            get { return ucRuleManager1; }
        }

        /// <summary>
        /// The setter also hands the value to ucRuleManager1 when it exists, so both controls share
        /// one stack manager instance.
        /// </summary>
        public CStackManager StapelManager
        {
            get
            {
                return _stapelManager;
            }
            set
            {
                _stapelManager = value;
                if (ucRuleManager1 != null)
                    ucRuleManager1.StapelManager = value;
            }
        }

        /// <summary>
        /// The getter returns null and the setter discards the value.
        /// </summary>
        public IExternFibu ExternFibu
        {
            get
            {
                return null;
            }
            set { }
        }

        #region Private Variables
        /// <summary>
        /// Holds the SYS_MASKEN rows of the selected ARO, as filled by UpdateRuleSetNames. Rename
        /// and delete look up rows here by BESCHREIBUNG and ARO, so it must be refilled whenever
        /// the class changes.
        /// </summary>
        private Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable _dtMasken = new Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable();
        private Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter _taMasken = new Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter();
        private bool _TabIsActive = false;

        private CStackManager _stapelManager = null;
        // Dictionary für vollständige FolderNames mit Backslash
        private System.Collections.Generic.Dictionary<string, string> _dictFoderFullNames;

        #endregion

        /// <summary>
        /// Passes a license list whose only entry is RULE to the base component.
        /// </summary>
        public UCRegel() : base(new System.Collections.Generic.List<common_cs.LicenseModel> { common_cs.LicenseModel.RULE } )
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }


        protected override void Start()
        {
            // Table and adapter are recreated here and the adapter is given the UD connection
            // string, which it needs before the first UpdateRuleSetNames call.
            _dtMasken = new Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable();
            _taMasken = new Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter();
            _taMasken.OdbcConnectString = Context.SystemContext.Data.DBContext.ConnStrUD;

            // This runs before the list is cleared and refilled further down, so it acts on the
            // list as the designer built it.
            box_DocClassList.SelectedIndex = 0;

            this.ucRuleManager1.SetContext(UniarchModul.UARULE, Context.SystemContext, Context.UserContext);

            // A single tooltip object is reused by reassigning it after each SetUltraToolTip call,
            // one for each of the three rule set buttons.
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Neuen Regelsatz erstellen.";
            ultraToolTipManager1.SetUltraToolTip(this.btn_AddNewRuleSet, ultraToolTipInfo1);

            ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Ausgewählten Regelsatz umbenennen.";
            ultraToolTipManager1.SetUltraToolTip(this.btn_EditRuleSet, ultraToolTipInfo1);

            ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo();
            ultraToolTipInfo1.ToolTipText = "Ausgewählten Regelsatz löschen.";
            ultraToolTipManager1.SetUltraToolTip(this.btn_DeleteRuleSet, ultraToolTipInfo1);

            // Both handlers clear the class and rule set lists and rebuild the class list, so the
            // combo follows mandant and permission changes.
            Context.MandantContext.MandantChanged += MandantContext_MandantChanged;
            Context.UserContext.UserAccessibleCapAROsChanged += UserContext_UserAccessibleCapAROsChanged;
            // Keys are ARO names and become the items' DataValue; values are the folder paths
            // shown to the user.
            _dictFoderFullNames = Context.UserContext.Data.UserAccessibleCapAROs;

            box_DocClassList.Items.Clear();
            // Dokumentenklasse leeres Element vorbereiten
            box_DocClassList.Items.Add("");

            // CAROList-Elemente zu ComboBox "Dokumentenklasse" hinzufügen
            foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in _dictFoderFullNames)
                // der DataValue ist der folderName mit unterstrichen, der DisplayValue ist nur der Ordnernamen mit Backslash und Pfad
                box_DocClassList.Items.Add(keyValuePair.Key, keyValuePair.Value); // (ARO, aro_folderfullname)
        }

        private void MandantContext_MandantChanged(object sender, System.EventArgs e)
        {
            ClearDocClassList();
            FillDocClassList();
        }

        private void UserContext_UserAccessibleCapAROsChanged(object sender, EventArgs e)
        {
            ClearDocClassList();
            FillDocClassList();

        }

        /// <summary>
        /// Empties the rule set box as well as the class box, so no rule set of the previous class
        /// survives the switch.
        /// </summary>
        private void ClearDocClassList()
        {
            // diese Löschung ist notwendig, weil sonst die alte Doku-Klassen Liste beim Mandanten-Wechsel bestehen bleibt
            box_DocClassList.Items.Clear();
            // und außerdem ist beim Anpassen der Doku-Klassen neu gefüllt wird wird die Regelsätze Liste von einer anderen DokKlasse geladen und unsere Mask "von der Festplatte nach UAREGELN_MASKEN total überschrieben
            box_RuleSet.Items.Clear();
            box_RuleSet.Text = ""; // SelectedIndex = 0; geht nicht, weil die unter Umständen leere Liste noch nicht aktualisiert wurde
            box_DocClassList.Text = "";
        }


        /// <summary>
        /// The first call while the tab is active and drawing is off switches drawing on and loads
        /// the selected rule once. Later calls find DrawRuleOnImage already true and skip the
        /// reload. For example, with the tab inactive and drawing off, only _PageUID changes and
        /// nothing is forwarded.
        /// </summary>
        public void UpdatePageUID(string pageUID)
        {
            System.Console.WriteLine("--UpdatePageUID--");
            _PageUID = pageUID;

            // Rendererzeugung bei Mehrfachaufruf vermeiden
            if (!RuleManager.DrawRuleOnImage && _TabIsActive)
            {
                RuleManager.DrawRuleOnImage = _TabIsActive;
                LoadCurSelectedRule();
            }

            if (RuleManager.DrawRuleOnImage)
                RuleManager.UpdatePage(_DocUID, _PageUID);
        }


        /// <summary>
        /// Unlike UpdatePageUID, this sets DrawRuleOnImage to the tab state on every call, so
        /// deactivating the tab stops forwarding. It never reloads the rule.
        /// </summary>
        public void UpdatePage()
        {
            RuleManager.DrawRuleOnImage = _TabIsActive;
            if (RuleManager.DrawRuleOnImage)
                RuleManager.UpdatePage(_DocUID, _PageUID);
        }

        /// <summary>
        /// Only stores the document UID; the rule manager receives it with the next UpdatePageUID
        /// or UpdatePage call.
        /// </summary>
        public void OnDocumentSelected(object sender, Dralalio.UACommonUD.DocumentSelectedEventArgs args)
        {
            System.Console.WriteLine("--OnDocumentSelected--");
            _DocUID = args.SelectedDocUID;
        }

        /// <summary>
        /// When the control becomes visible and enabled, the class selection is replayed, which
        /// rebuilds the rule set list and reloads the mask.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Visible && Enabled)
                OnDocClassSelected();
        }

        /// <summary>
        /// The method returns early, leaving the current mask in place, when registration failed,
        /// the rule manager or user context is missing, or the license model is MAN_FIBU_TROUBLE.
        /// Otherwise the mask is loaded or created from the UD database by user abbreviation, ARO,
        /// rule set name and Fibu. An empty ARO or name arrives when the blank entries are
        /// selected.
        /// </summary>
        private void UpdateRuleManagerMask(string sARO, string sRuleSetName)
        {
            if (!SuccessfullRegistered)
                return;
            if ((ucRuleManager1 == null) || (Context.UserContext == null))
                return;

            if (Context.UserContext.LicModel == LicenseModel.MAN_FIBU_TROUBLE)
                return;


            ucRuleManager1.RuleMask = Dralalio.UACommonUD.Mask.LoadOrCreateUCMask(Context.SystemContext.Data.DBContext.ConnStrUD, Context.UserContext.Data.StrKuerzel, sARO, sRuleSetName, Context.SystemContext.Data.Fibu, true);
        }


        private void UCRegel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The add button is switched with the others, so a rule set can only be created after a
        /// class is chosen.
        /// </summary>
        private void EnableRuleSet(bool enable)
        {
            box_RuleSet.Enabled = enable;
            btn_EditRuleSet.Enabled = enable;
            btn_DeleteRuleSet.Enabled = enable;
            btn_AddNewRuleSet.Enabled = enable;
        }

        /// <summary>
        /// The ARO is empty when nothing is selected. A blank entry always sits at index 0, so an
        /// index above 0 means a real rule set, which GerCurSelection depends on.
        /// </summary>
        private void UpdateRuleSetNames()
        {
            string sARO = "";
            if (box_DocClassList.SelectedItem != null)
                sARO = box_DocClassList.SelectedItem.DataValue.ToString();

            box_RuleSet.Items.Clear();
            box_RuleSet.Items.Add("");

            // Rows are fetched by ARO and Fibu. Each row is then checked against the current
            // mandant before it is listed.
            int nCount = _taMasken.FillByUCRuleARO(_dtMasken, sARO, (int)_Context.SystemContext.Data.Fibu);
            if (nCount > 0)
            {
                foreach (DsMaskenRegeln.SYS_MASKENRow myDataRowView in _dtMasken)
                {
                    // Berechtigungsprüfung:
                    if (Context.MandantContext.Data.MandantNr == -1)
                    {
                        // UA4 Modus, prüfen ob man Rechte für diese SachBear gruppe hat
                        if (!Context.UserContext.Data.UserAccessibleCapAROs.ContainsKey(myDataRowView.ARO))
                            continue;
                    }
                    else
                    {
                        // UA5 Modus, prüfen ob im Mandanten mit dem named ohne Wurzel vorhanden ist
                        UAManagement.Archiv.AROInfo aroData = UAManagement.Archiv.Ordner.BuildMandantAROInfo(Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, "", Context.SystemContext.Data.Fibu);

                        // The root is the mandant's archive name plus a colon, compared in upper
                        // case. Example: a root "M1:" keeps "m1:Eingang" but rejects
                        // "M10:Eingang", because the colon ends the prefix.
                        string sMandantAROWurzel = aroData.sARName + @":";

                        // beginnt es dann auch administrierbar ist
                        if (!myDataRowView.ARO.ToUpper().StartsWith(sMandantAROWurzel.ToUpper()))
                            continue;
                    }

                    // The description is the only value added, so it is also the rule set name
                    // that GerCurSelection reads back and rename and delete search for.
                    box_RuleSet.Items.Add(myDataRowView.BESCHREIBUNG);
                }
            }
        }

        private void box_DocClassList_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// The dictionary is read again, not reused, because the accessible AROs or the mandant may
        /// have changed since Start.
        /// </summary>
        private void FillDocClassList()
        {
            _dictFoderFullNames = Context.UserContext.Data.UserAccessibleCapAROs;

            box_DocClassList.Items.Clear();
            // Dokumentenklasse leeres Element vorbereiten
            box_DocClassList.Items.Add("");

            // CAROList-Elemente zu ComboBox "Dokumentenklasse" hinzufügen
            foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in _dictFoderFullNames)
                // der DataValue ist der folderName mit unterstrichen, der DisplayValue ist nur der Ordnernamen mit Backslash und Pfad
                box_DocClassList.Items.Add(keyValuePair.Key, keyValuePair.Value); // (ARO, aro_folderfullname)

            // und wir müssen die Ui "manuell" aktualisieren
            box_DocClassList.SelectedIndex = 0; // auch wenn SelectedIndex nicht geändert wird - Event muss aufgerufen werden
        }

        private void box_RuleSet_SelectionChanged(object sender, System.EventArgs e)
        {
            LoadCurSelectedRule();
        }

        /// <summary>
        /// Public because UpdatePageUID also calls it when drawing is first switched on.
        /// </summary>
        public void LoadCurSelectedRule()
        {
            string sAROName, sRSName;
            GerCurSelection(out sAROName, out sRSName);
            UpdateRuleManagerMask(sAROName, sRSName);
        }


        /// <summary>
        /// Both outputs default to "", and the blank entry at index 0 also yields "", so callers
        /// never receive null.
        /// </summary>
        private void GerCurSelection(out string sAROName, out string sRSName)
        {
            sAROName = "";
            sRSName = "";
            if (box_DocClassList.SelectedItem != null && box_DocClassList.SelectedIndex > 0)
                sAROName = box_DocClassList.SelectedItem.DataValue.ToString();
            if (box_RuleSet.SelectedItem != null && box_RuleSet.SelectedIndex > 0)
                sRSName = box_RuleSet.SelectedItem.DataValue.ToString();
        }

        /// <summary>
        /// All display texts, including the blank entry, are passed to the dialog together with
        /// Fibu, and the dialog is preset with the current name.
        /// </summary>
        private void btn_EditRuleSet_Click(object sender, EventArgs e)
        {
            string sAROName, sRSName;
            GerCurSelection(out sAROName, out sRSName);

            string[] comboRuleSetNames = new string[box_RuleSet.Items.Count];
            for (int i = 0; i < box_RuleSet.Items.Count; i++)
                comboRuleSetNames[i] = box_RuleSet.Items[i].DisplayText;
            EditRuleSet dlg = new EditRuleSet(comboRuleSetNames, Context.SystemContext.Data.Fibu);
            dlg.RSName = sRSName;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Single quotes are doubled for the DataTable.Select filter syntax, e.g. A'B
                // becomes A''B. If no row matches, the rename is silently dropped.
                Dralalio.DB.DsMaskenRegeln.SYS_MASKENRow[] rows = (Dralalio.DB.DsMaskenRegeln.SYS_MASKENRow[])_dtMasken.Select(String.Format("BESCHREIBUNG='{0}' AND ARO='{1}'", sRSName.Replace("'", "''"), sAROName.Replace("'", "''")));
                if (rows.Length > 0)
                {
                    // The mask name is derived from the ARO and the new rule set name. The row and
                    // the rule manager's current mask both get it before the row is written back,
                    // so they stay consistent.
                    string sMaskName = Mask.GetUCMaskName(sAROName, dlg.RSName);

                    rows[0].BESCHREIBUNG = dlg.RSName;
                    rows[0].MASK_NAME = sMaskName;

                    ucRuleManager1.RuleMask.Name = sMaskName;

                    _taMasken.Update(rows[0]);

                    // Rebuilding the list clears its items, so the new name is put back as the
                    // combo text.
                    UpdateRuleSetNames();
                    box_RuleSet.Text = dlg.RSName;
                }
            }
        }

        /// <summary>
        /// The new name is appended and selected, so LoadCurSelectedRule calls LoadOrCreateUCMask
        /// with it. The list is then rebuilt from the database and the text restored.
        /// </summary>
        private void btn_AddNewRuleSet_Click(object sender, EventArgs e)
        {
            string sAROName, sRSName;
            GerCurSelection(out sAROName, out sRSName);
            string[] comboRuleSetNames = new string[box_RuleSet.Items.Count];
            for (int i = 0; i < box_RuleSet.Items.Count; i++)
                comboRuleSetNames[i] = box_RuleSet.Items[i].DisplayText;
            EditRuleSet dlg = new EditRuleSet(comboRuleSetNames,Context.SystemContext.Data.Fibu);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Es erhält die hinzugefügte Regelmaske den Fokus zur Randbearbeitung
                box_RuleSet.Items.Add(dlg.RSName);
                box_RuleSet.SelectedIndex = box_RuleSet.Items.Count - 1;
                LoadCurSelectedRule();
                UpdateRuleSetNames();
                box_RuleSet.Text = dlg.RSName;
            }
        }

        /// <summary>
        /// The mask is saved and its Kanzlei and BetriebNr are read before RuleMask is set to null,
        /// because the delete call needs those values afterwards.
        /// </summary>
        private void btn_DeleteRuleSet_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Wollen Sie den ausgewählten Regelsatz wirklich löschen?", "Regelsatz löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;
            // Altes Mask-Objekt für den späteren Vergleich zwichschenspeichern
            Dralalio.UACommonUD.Mask oldMask = ucRuleManager1.RuleMask;
            if (oldMask == null)
                return;
            // Mask speichern um in DB aufzuräumen
            ucRuleManager1.SaveData(false, true, false);
            int kanzleiNr = ucRuleManager1.RuleMask.Kanzlei;
            int mandantNr = ucRuleManager1.RuleMask.BetriebNr;
            ucRuleManager1.RuleMask = null;

            string sAROName, sRSName;
            GerCurSelection(out sAROName, out sRSName);
            System.Data.DataRow[] rows = _dtMasken.Select(String.Format("BESCHREIBUNG='{0}' AND ARO='{1}'", sRSName.Replace("'", "''"), sAROName.Replace("'", "''")));
            // If no row matches, the rule manager is left without a mask and nothing is deleted.
            if (rows.Length == 0)
                return;

            // nur wenn die Maske die ausgewählt ist gelöscht werden soll, auch den Renderermask entledigen.
            if (oldMask != null && oldMask.Name == Dralalio.UACommonUD.Mask.GetUCMaskName(sAROName, sRSName))
            {
                // The database delete runs only when the mask held before matches the name derived
                // from the current class and rule set.
                Dralalio.UACommonUD.Mask.DeleteMaskFromDB(Context.SystemContext.Data.DBContext.ConnStrUD, oldMask.Name, kanzleiNr, mandantNr,Context.SystemContext.Data.Fibu);

                UpdateRuleSetNames();
                // da das Löschen verständlicherweise nachdem man die Maske editiert hat geschieht, ist standartmässig die Änderung auch wieder "gespeichert".
                // weil wir aber die Maske in der DB löschen bringt das nichts mehr (beim nächsten Speichervorgang ist dann das gemeine speichern gegen die Änderung blockiert).
                // So, und hier kommt die Wiedersinnigkeit
                // damit das Löschen auch Sinn macht holen wird von uns den Leereintrag
                // der hat zwar nichts zu tun mit unserem Löschen, aber jetzt ist auch das State wieder unbearbeitet und nichts blockiert das Speichern (bei Version 2012)...

                box_RuleSet.SelectedIndex = 0;

            }
        }

        private void box_DocClassList_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Choosing the blank class disables the rule set controls and drops the loaded mask.
        /// </summary>
        private void box_DocClassList_AfterExitEditMode(object sender, System.EventArgs e)
        {
            if (box_DocClassList.SelectedIndex == 0)
            {
                EnableRuleSet(false);
                ucRuleManager1.RuleMask = null;
            }
        }

        private void box_DocClassList_SelectionChanged(object sender, EventArgs e)
        {
            OnDocClassSelected();
        }

        /// <summary>
        /// For a real class the first real rule set (index 1) is chosen, or the blank entry when
        /// there is none. Example: items "", "A", "B" select "A"; items "" alone select index 0.
        /// The mask is reloaded in every case.
        /// </summary>
        private void OnDocClassSelected()
        {
            if (box_DocClassList.SelectedIndex > 0)
            {
                EnableRuleSet(true);
                UpdateRuleSetNames();

                if (box_RuleSet.Items.Count > 1)
                    box_RuleSet.SelectedIndex = 1;
                else
                    box_RuleSet.SelectedIndex = 0;
            }
            else
            {
                EnableRuleSet(false);
            }

            LoadCurSelectedRule();
        }

        /// <summary>
        /// Leaving edit mode in the rule set box reloads the mask, so typed text takes effect like
        /// a selection.
        /// </summary>
        private void box_RuleSet_AfterExitEditMode(object sender, System.EventArgs e)
        {
            LoadCurSelectedRule();
        }

        private void box_DocClassList_Enter(object sender, EventArgs e)
        {

        }
    }
}
