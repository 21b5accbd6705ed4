/*
 * A WinForms find dialog that either searches its assigned RichTextBox itself or, in extern search
 * mode, only raises SearchButtonClicked with the typed text and a FIRST, NEXT or PREVIOUS action.
 * The search history and the last typed text are kept in one static MemoryStream for the next
 * instance: FormClosing writes them and the constructor reads them back in the same order.
 * BuildSearchFilter turns the check boxes and the direction option into RichTextBoxFinds flags for
 * the static Search helper. SearchAndSelectBetween and SearchMain select the span between two
 * markers, measured from the current selection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dralalio.UACommonUD;

namespace ImageViewerControl {
    /// <summary>
    /// The static formRestoreData is shared by every instance, so the most recent non-extern close
    /// decides what the next dialog shows.
    /// </summary>
    public class FindDialog : Form {
        /// <summary>
        /// Form has been opened once so the state has been stored
        /// </summary>
        private static System.IO.Stream formRestoreData;

        /// <summary>
        /// Searchoptions of richtextbox
        /// </summary>
        private RichTextBoxFinds _SearchOptions;

        /// <summary>
        /// Richtextbox that is searched
        /// </summary>
        private RichTextBox _RichTextBox;

        /// <summary>
        /// Fenster wird im externen Suche-Modus angezeigt. Interne Richtextbox wird nicht durchsucht
        /// </summary>
        private bool _ExternSearch;
        #region UfaWinForms-Designer Instanzen
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbxSearchString;
        private Infragistics.Win.Misc.UltraButton btnSearch;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet OptionSet;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ceWholeWords;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ceCaseSensitiv;
        private System.Windows.Forms.Panel FindDialog_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FindDialog_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FindDialog_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FindDialog_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _FindDialog_UltraFormManager_Dock_Area_Bottom;
        #endregion    // UfaWinForms-Designer Instanzen
        public RichTextBoxFinds SearchOptions {
            get { return _SearchOptions; }
        }
        public RichTextBox RichTextbox {
            get { return _RichTextBox; }
            set { _RichTextBox = value; }
        }
        /// <summary>
        /// Writes an Int32 count and then one string per item, which is the layout DeserializeList
        /// expects. Null display text is written as an empty string so the writer always gets a
        /// value.
        /// </summary>
        private static void SerializeList(System.IO.Stream stream, IList list) {
            var writer = new System.IO.BinaryWriter(stream, Encoding.UTF8, true);
            //Serialize length of list first
            writer.Write(list.Count);
            //serialize each item
            foreach (var item in list) {
                var valueItem = item as Infragistics.Win.ValueListItem;
                writer.Write((valueItem != null ? valueItem.DisplayText : Convert.ToString(item)) ?? string.Empty);
            }
            writer.Flush();
        }
        //Deserialize Lists
        private static void DeserializeList(System.IO.Stream stream, IList list) {
            if (stream != null) {
                var reader = new System.IO.BinaryReader(stream, Encoding.UTF8, true);
                //gets the size of the list
                int counter = reader.ReadInt32();
                for (int i = 0; i != counter; i++) {
                    // read each member and add it to the list
                    list.Add(reader.ReadString());
                }
                if (counter != list.Count) {
                    throw new Exception("List did not deserialize to correct size");
                }
            }
        }


  
        /// <summary>
        /// Either the first result was not not found or a new search is evaluated
        /// </summary>
        bool _ResetOnClose = true;

        /// <summary>
        /// The font is set after InitializeComponent, so it replaces whatever the designer applied.
        /// </summary>
        public FindDialog() {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
            ((byte)(0)));
            _FirstSearch = true;
            if (formRestoreData != null) {
                // Rewinds the stream so every new dialog reads the saved data from the start. The
                // text string comes after the list, so the list must be read first.
                formRestoreData.Seek(0, System.IO.SeekOrigin.Begin);
            }
            DeserializeList(formRestoreData, cbxSearchString.Items);
            if (formRestoreData != null) {
                cbxSearchString.Text = new System.IO.BinaryReader(formRestoreData, Encoding.UTF8, true).ReadString();
            }
        }

        /// <summary>
        /// A fresh MemoryStream replaces the old data on each internal-mode close. Extern-mode
        /// closes leave the previously saved history untouched. The reset branch uses RichTextbox,
        /// so that box must be set when the dialog is not in extern mode.
        /// </summary>
        private void FindDialog_FormClosing(object sender, FormClosingEventArgs e) {
            if (!ExternSearchMode) {
                formRestoreData = new System.IO.MemoryStream();
                SerializeList(formRestoreData, cbxSearchString.Items);
                var textWriter = new System.IO.BinaryWriter(formRestoreData, Encoding.UTF8, true);
                textWriter.Write(cbxSearchString.Text ?? string.Empty);
                textWriter.Flush();
                if (_ResetOnClose) {
                    RichTextbox.SelectionStart = 0;
                    RichTextbox.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Whole-word and case options are turned off in extern mode because the event args carry
        /// only the text and the action.
        /// </summary>
        public bool ExternSearchMode {
            get { return _ExternSearch; }
            set { 
                _ExternSearch = value;
                ceCaseSensitiv.Enabled = !value;
                ceWholeWords.Enabled = !value;
            }
        }

        public string SelectedValue {
            get { return cbxSearchString.Text; }
        }

        /// <summary>
        /// This is true only when the checked item's display text is exactly "Nach unten", the item
        /// chosen by default in InitializeComponent.
        /// </summary>
        public bool SearchForward {
            get { return OptionSet.CheckedItem.DisplayText.Equals("Nach unten"); }
        }

        /// <summary>
        /// Raised only from btnSearch_Click while ExternSearchMode is true.
        /// </summary>
        public event EventHandler<SearchTextInDocPressedEventArgs> SearchButtonClicked;

        bool _FirstSearch ;

        /// <summary>
        /// It is true after construction and after every text change, and a search button click
        /// sets it back to false.
        /// </summary>
        public bool FirstSearch {
            get {return _FirstSearch; }
        }

        /// <summary>
        /// resets the cursor position, if the searched text is not found or a new text is inserted in the searchbar
        /// </summary>
        public bool ResetOnClose {
            get { return _ResetOnClose; }
            set { _ResetOnClose = value; }
        }

        #region event handler
        //Press search button
        private void btnSearch_Click(object sender, EventArgs e) {
            if (ExternSearchMode) {
                // First search after a text change is FIRST. A repeated downward search is
                // NEXT. A repeated upward search is reported as PREVIOUS.
                SearchTextInDocPressedEventArgs.Action search = SearchTextInDocPressedEventArgs.Action.PREVIOUS;
                if (FirstSearch) { search = SearchTextInDocPressedEventArgs.Action.FIRST; }
                else if(SearchForward) {
                    search = SearchTextInDocPressedEventArgs.Action.NEXT;
                }
                SearchTextInDocPressedEventArgs msg = new SearchTextInDocPressedEventArgs(SelectedValue, search);
                if (SearchButtonClicked != null) {
                    SearchButtonClicked(this, msg);
                }
            }
            else {
                // A text is added to the history only when no exact entry exists, so repeated
                // searches leave no duplicates.
                string searchText = cbxSearchString.Text;
                int index = cbxSearchString.FindStringExact(searchText);
                if (index == -1) {
                    cbxSearchString.Items.Add(cbxSearchString.Text);
                }
                search(cbxSearchString.Text);            
            }
            // This runs in both modes, so the next extern click reports NEXT or PREVIOUS until the
            // text changes.
            _FirstSearch = false;
        }
        #endregion

        /// <summary>
        /// Builds up the richtextbox searche filter depending on the checked options
        /// </summary>
        private RichTextBoxFinds BuildSearchFilter() {
            // The filter is rebuilt from None on every call. If no direction is checked, the
            // search runs forward. The result is also stored for the SearchOptions property.
            _SearchOptions = RichTextBoxFinds.None;
            if (ceWholeWords.Checked) {
                _SearchOptions |= RichTextBoxFinds.WholeWord;
            }
            if (ceCaseSensitiv.Checked) {
                _SearchOptions |= RichTextBoxFinds.MatchCase;
            }
            if (OptionSet.CheckedItem != null) {
                if (OptionSet.CheckedItem.DisplayText.Equals("Nach oben")) {
                    _SearchOptions |= RichTextBoxFinds.Reverse;
                }
                if (OptionSet.CheckedItem.DisplayText.Equals("Nach unten")) {
                    _SearchOptions |= RichTextBoxFinds.None;
                }
            }
            return _SearchOptions;
        }
        /// <summary>
        /// suche nach text im rtb
        /// </summary>
        private void search(string text) {
            if (_ExternSearch) {
                return;
            }
            RichTextBoxFinds options = BuildSearchFilter();
            Search(text, options, _RichTextBox);
        }


        /// <summary>
        /// Forward searching starts just after the current selection. With selection start 40 and
        /// length 5, it scans 45 to the end, so repeated calls move from match to match. Reverse
        /// searching scans 0 to 40, and the Reverse flag makes Find return the match nearest before
        /// 40.
        /// </summary>
        public static void Search(string text, RichTextBoxFinds options, RichTextBox richTextBox, bool scrollAllwaysonTop = false) {
            int startIndex, endIndex;

            //Search Direction
            if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                // Set the location to begin finding from.
                startIndex = 0;
                // Set the locaton to stop finding.
                endIndex = richTextBox.SelectionStart;
            }
            else {
                // Set the location to begin finding from.
                startIndex = richTextBox.SelectionStart + richTextBox.SelectionLength;
                // Set the locaton to stop finding.
                endIndex = richTextBox.Text.Length;
            }

            //search in rtfbox
            int pos = richTextBox.Find(text, startIndex, endIndex, options);
            if (pos != -1) {
                if (scrollAllwaysonTop) {
                    //select and scroll down 1 line (so that the selection is the firstline of the rtb again)
                    int oldTopChar = richTextBox.GetCharIndexFromPosition(new Point(0, 0));
                    // The two char indexes bracket the visible text. For example, top 200 and
                    // bottom 1000 give a span of 800, so a match at 5000 puts the caret at 5800
                    // before scrolling. The match is then selected.
                    int lastChar = richTextBox.GetCharIndexFromPosition(new Point(0, richTextBox.ClientSize.Height));
                    richTextBox.SelectionLength = 0;
                    //so the position gets moved to the top
                    richTextBox.SelectionStart = pos + (lastChar - oldTopChar);
                    richTextBox.ScrollToCaret();
                }
                richTextBox.Select(pos, text.Length);

                // Without this line, the selected text is not
                // highlighted.
                richTextBox.HideSelection = false;
                return;
            } else {
                // If nothing is found, the selection stays as it was, so the next search covers
                // the same range.
                MessageBox.Show("Der angegebene Text kann nicht gefunden werden.", "Suchen",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
       }
        
        /// <summary>
        /// Es soll der Text zwischen 2 Wörtern ausgewählt werden
        /// </summary>
        public static void SearchAndSelectBetween(string text1, string text2, RichTextBoxFinds options, RichTextBox richTextBox, bool scrollAllwaysonTop = false) {
            // Setzt damit man die Elemente, die vor der aktuellen Selektion sind nicht mehr findet
            int offset = 0;
            // Reverse counts here whenever the flag is set, as in SearchMain. The offset
            // widens the range so text1 can be found again next to the current selection. Example
            // forward: selection 100..150 and a 5-char text1 give a start of 145.
            if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                //Damit man den Text nochmal findet
                offset = text2.Length;
            }
            else {
                //Damit man den Text nochmal findet
                offset = -text1.Length;
            }
            // Both searches measure from the same, unchanged selection, because nothing is
            // selected between the two calls.
            int pos1 = SearchMain(text1, options, richTextBox, offset);
            int pos2 = SearchMain(text2, options, richTextBox, 0);

            // falls der 1. Text überhaupt vorhanden ist kann man mit Select anfangen...
            if (pos1 != -1) {
                //falls der 2. Text vorhanden ist
                if (pos2 != -1) {
                    //falls Reverse muss der Text zwischen pos 2 und pos1 _+ Länge des Textes ausgewählt werden
                    if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                        richTextBox.Select(pos2, (pos1 + text1.Length) - pos2);
                    }
                    else {
                        // In the forward case, pos1 145, pos2 180 and a 4-char text2 give
                        // Select(145, 39), which runs from text1 through the end of text2.
                        richTextBox.Select(pos1, (pos2 + text2.Length) - pos1);
                    }
                }
                else {
                    //falls der 2. Text nicht da ist
                    if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                        richTextBox.Select(pos1, text1.Length);
                    }
                    else {
                        // When text2 is missing in the forward case, the selection runs to the end
                        // of the text. When pos1 is -1, nothing is selected, scrolled or reported.
                        richTextBox.Select(pos1, richTextBox.Text.Length - pos1);
                    }
                }
                //falls Reverse ist muss zu pos2 gegangen werden falls dieser über der obersten Zeile liegt
                if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                    // The box scrolls only when the relevant match begins above the first visible
                    // character.
                    if (pos2 < richTextBox.GetCharIndexFromPosition(new Point(0, 0))) {
                        richTextBox.ScrollToCaret();
                    }
                }
                else {//ansonsten muss zu pos1 gegangen werden falls dieser nicht in der angezeigten Zeile liegt
                    if (pos1 < richTextBox.GetCharIndexFromPosition(new Point(0, 0))) {
                        richTextBox.ScrollToCaret();
                    }
                }
                // Without this line, the selected text is not
                // highlighted.
                richTextBox.HideSelection = false;
            }     
        }

        /// <summary>
        /// Returns -1 without calling Find when the range is shorter than text.Length - 1. For
        /// example, a 3-char range with a 5-char text gives 3 &lt; 4. The forward start is clamped
        /// to 0 so a negative offset cannot go below the text start. The reverse end is clamped to
        /// the text length.
        /// </summary>
        private static int SearchMain(string text, RichTextBoxFinds options, RichTextBox richTextBox, int offset = 0) {
            int startIndex, endIndex;
            //Search Direction
            if ((options & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse) {
                // Set the location to begin finding from.
                startIndex = 0;

                // Set the locaton to stop finding.
                endIndex = Math.Min(richTextBox.SelectionStart+offset, richTextBox.Text.Length);
            } else {
                // Set the location to begin finding from.  
                startIndex = Math.Max(0, richTextBox.SelectionStart + offset + richTextBox.SelectionLength); //damit man den Text nochmal findet
                // Set the locaton to stop finding.
                endIndex = richTextBox.Text.Length;
            }
            if (Math.Abs(startIndex - endIndex) < (text.Length - 1)) {
                return -1;
            }
            return richTextBox.Find(text, startIndex, endIndex, options);
        }
        
        /// <summary>
        /// This also fires when the constructor restores the saved text.
        /// </summary>
        private void cbxSearchString_TextChanged(object sender, EventArgs e) {
            //New Text to Search for typed in the searchbar so it will be resetted
            _FirstSearch = true;
        }

        private void FindDialog_Load(object sender, EventArgs e) {
            
        }

        /// <summary>
        /// Enter searches without adding to the history or clearing FirstSearch, unlike the search
        /// button.
        /// </summary>
        private void cbxSearchString_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                search(cbxSearchString.Text);
            }

            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
        }

        private void FindDialog_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The display texts "Nach oben" and "Nach unten" are compared literally in SearchForward
        /// and BuildSearchFilter, so renaming them changes the search direction. CheckedIndex 1
        /// makes downward the default.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.cbxSearchString = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnSearch = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.OptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ceWholeWords = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ceCaseSensitiv = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.FindDialog_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._FindDialog_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FindDialog_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FindDialog_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._FindDialog_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSearchString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OptionSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceWholeWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCaseSensitiv)).BeginInit();
            this.FindDialog_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxSearchString
            // 
            this.cbxSearchString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSearchString.Location = new System.Drawing.Point(12, 12);
            this.cbxSearchString.Name = "cbxSearchString";
            this.cbxSearchString.Size = new System.Drawing.Size(255, 21);
            this.cbxSearchString.TabIndex = 0;
            this.cbxSearchString.TextChanged += new System.EventHandler(this.cbxSearchString_TextChanged);
            this.cbxSearchString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxSearchString_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(281, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(87, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Suchen";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(281, 37);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.OptionSet);
            this.ultraGroupBox1.Location = new System.Drawing.Point(154, 41);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(121, 73);
            this.ultraGroupBox1.TabIndex = 3;
            this.ultraGroupBox1.Text = "Suchrichtung";
            // 
            // OptionSet
            // 
            this.OptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.OptionSet.CheckedIndex = 1;
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Nach oben";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Nach unten";
            this.OptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.OptionSet.ItemSpacingVertical = 6;
            this.OptionSet.Location = new System.Drawing.Point(6, 19);
            this.OptionSet.Name = "OptionSet";
            this.OptionSet.Size = new System.Drawing.Size(96, 48);
            this.OptionSet.TabIndex = 0;
            this.OptionSet.Text = "Nach unten";
            // 
            // ceWholeWords
            // 
            this.ceWholeWords.Location = new System.Drawing.Point(12, 60);
            this.ceWholeWords.Name = "ceWholeWords";
            this.ceWholeWords.Size = new System.Drawing.Size(120, 20);
            this.ceWholeWords.TabIndex = 4;
            this.ceWholeWords.Text = "Nur ganze Wörter";
            // 
            // ceCaseSensitiv
            // 
            this.ceCaseSensitiv.Location = new System.Drawing.Point(12, 81);
            this.ceCaseSensitiv.Name = "ceCaseSensitiv";
            this.ceCaseSensitiv.Size = new System.Drawing.Size(136, 33);
            this.ceCaseSensitiv.TabIndex = 5;
            this.ceCaseSensitiv.Text = "Groß-/Kleinschreibung beachten";
            // 
            // FindDialog_Fill_Panel
            // 
            this.FindDialog_Fill_Panel.Controls.Add(this.ceCaseSensitiv);
            this.FindDialog_Fill_Panel.Controls.Add(this.ceWholeWords);
            this.FindDialog_Fill_Panel.Controls.Add(this.ultraGroupBox1);
            this.FindDialog_Fill_Panel.Controls.Add(this.btnCancel);
            this.FindDialog_Fill_Panel.Controls.Add(this.btnSearch);
            this.FindDialog_Fill_Panel.Controls.Add(this.cbxSearchString);
            this.FindDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FindDialog_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FindDialog_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.FindDialog_Fill_Panel.Name = "FindDialog_Fill_Panel";
            this.FindDialog_Fill_Panel.Size = new System.Drawing.Size(374, 113);
            this.FindDialog_Fill_Panel.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _FindDialog_UltraFormManager_Dock_Area_Left
            // 
            this._FindDialog_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FindDialog_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FindDialog_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._FindDialog_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FindDialog_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._FindDialog_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._FindDialog_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._FindDialog_UltraFormManager_Dock_Area_Left.Name = "_FindDialog_UltraFormManager_Dock_Area_Left";
            this._FindDialog_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 113);
            this._FindDialog_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _FindDialog_UltraFormManager_Dock_Area_Right
            // 
            this._FindDialog_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FindDialog_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FindDialog_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._FindDialog_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FindDialog_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._FindDialog_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._FindDialog_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(382, 32);
            this._FindDialog_UltraFormManager_Dock_Area_Right.Name = "_FindDialog_UltraFormManager_Dock_Area_Right";
            this._FindDialog_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 113);
            this._FindDialog_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _FindDialog_UltraFormManager_Dock_Area_Top
            // 
            this._FindDialog_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FindDialog_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FindDialog_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._FindDialog_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FindDialog_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._FindDialog_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FindDialog_UltraFormManager_Dock_Area_Top.Name = "_FindDialog_UltraFormManager_Dock_Area_Top";
            this._FindDialog_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(390, 32);
            this._FindDialog_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _FindDialog_UltraFormManager_Dock_Area_Bottom
            // 
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 145);
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.Name = "_FindDialog_UltraFormManager_Dock_Area_Bottom";
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(390, 8);
            this._FindDialog_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // FindDialog
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(390, 153);
            this.Controls.Add(this.FindDialog_Fill_Panel);
            this.Controls.Add(this._FindDialog_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._FindDialog_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._FindDialog_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._FindDialog_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suchen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindDialog_FormClosing);
            this.Load += new System.EventHandler(this.FindDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.cbxSearchString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OptionSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceWholeWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCaseSensitiv)).EndInit();
            this.FindDialog_Fill_Panel.ResumeLayout(false);
            this.FindDialog_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
