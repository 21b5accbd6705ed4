/*
 * A user control that edits a numeric range with two text editors, one for the lower ("Von") bound
 * and one for the upper ("Bis") bound, in either integer or decimal mode. InitializeControl must
 * run first, because it sets the mode, the row heights, the label and any preset "from|to" value.
 * While the user types, HandleInput discards characters the mode does not accept. On leaving an
 * editor or pressing Enter, ValidateByLeave rewrites that editor's text and copies a lone lower
 * bound into the empty upper editor; Enter then raises EnterKeyDown. GetValue reads both editors
 * and returns one "from|to" string, with the smaller number first when both bounds are set.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace UAMaskSearch
    {
    /// <summary>
    /// control to a interval of numeric or floating values
    /// Moderate the text editor values with the internal event
    /// </summary>
    public partial class CSearchMaskFloatNumCtrl : UserControl
        {
        /// <summary>
        /// distinguishing between integer and floating numerical values
        /// </summary>
        public enum CSearchMaskFloatNumCtrlTypeModus { NUM, FLOAT};
        // the control type
        private CSearchMaskFloatNumCtrlTypeModus _ctrlType;
        /// <summary>
        /// Searching an enter key down
        /// aggregated from both text editor events
        /// </summary>
        public event EventHandler<EventArgs> EnterKeyDown;

        /// <summary>
        /// Builds only the designer layout; until InitializeControl runs, _ctrlType keeps the enum
        /// default NUM.
        /// </summary>
        public CSearchMaskFloatNumCtrl()
            {
            InitializeComponent();
            }// c'tor

        /// <summary>
        /// initializes the float number control width the given parameters
        /// </summary>
        /// <param name="fLebelHight"></param>
        /// <param name="fControlHight"></param>
        /// <param name="sFeldName"></param>
        /// <param name="InitValue"></param>
        /// <param name="ctrlType"></param>
        internal void InitializeControl(float fLebelHight,float fControlHight,string sFeldName,string InitValue,CSearchMaskFloatNumCtrlTypeModus ctrlType)
            {
            // The mode is stored first because HandleInput, ValidateByLeave and GetValue all
            // switch on it.
            _ctrlType = ctrlType;
            // Clearing first keeps the panel at exactly two rows, label height then editor height,
            // even if this is called more than once.
            tableLayoutPanel1.RowStyles.Clear();
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute,fLebelHight));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, fControlHight));

            lFieldName.Text = sFeldName;
            // A null or empty preset leaves both editors as they are.
            if (!string.IsNullOrEmpty(InitValue))
                {
                // The preset "3|8" fills the editors with "3" and "8". With no bar, or with more
                // than one, only the first piece goes into the lower editor, so "5" sets lower to
                // "5" and "1|2|3" sets lower to "1".
                var c = InitValue.Split('|');
                if (c.Length == 2)
                    {
                    edFloatNumVon.Value = c[0]; // little overhead
                    edFloatNumBis.Value = c[1]; // little overhead
                    }
                else
                    edFloatNumVon.Value = c[0];
                }// if
            }//func


        /// <summary>
        /// clears the to portion value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearBis_Click(object sender, EventArgs e)
            {
            // A null upper bound makes GetValue return a one-sided string such as "5|".
            edFloatNumBis.Value = null;
            }//func

        /// <summary>
        /// clears the from portion value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearVon_Click(object sender, EventArgs e)
            {
            // A null lower bound makes GetValue return a one-sided string such as "|7".
            edFloatNumVon.Value= null;
            }//func


        #region keystroke handling

        /// <summary>
        /// Invokes the fired <b><see cref="EnterKeyDown"/></b>event
        /// </summary>
        private void FireEnterKeyDown()
            {
            // The control itself is passed as sender, so handlers get this control whichever inner
            // editor saw the key.
            EnterKeyDown?.Invoke(this, new EventArgs());

            } // FireEnterKeyDown
        private void edFloatNumVon_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Return)
                {
                // Validation runs before the event, so handlers that call GetValue read the
                // rewritten text and, for the lower editor, an upper bound that has already been
                // copied in.
                ValidateByLeave(sender);
                FireEnterKeyDown();
                }// if
            }//func

        private void edFloatNumBis_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Return)
                {
                // Same order as in the lower editor: rewrite first, then notify.
                ValidateByLeave(sender);
                FireEnterKeyDown();
                } // if.
            } // func.

        // ValidateByLeave
        private void edFloatNumVon_Leave(object sender, EventArgs e)
            {
            // Leaving either editor by a focus change runs the same rewrite as pressing Enter,
            // except that no event is raised.
            ValidateByLeave(sender);
            }
        private void edFloatNumBis_Leave(object sender, EventArgs e)
            {
            ValidateByLeave(sender);
            }
        private void ValidateByLeave(object sender)
            {
            // Any sender that is not an UltraTextEditor is ignored completely.
            if (sender is Infragistics.Win.UltraWinEditors.UltraTextEditor)
                {
                var uTE = sender as Infragistics.Win.UltraWinEditors.UltraTextEditor;
                // first round : beautify the number format.
                if (uTE.Value!= null)
                    {
                    // A value of only blanks trims to empty and is stored back as null below, so
                    // whitespace counts as no value.
                    var s = uTE.Value.ToString().Trim();
                    if (!string.IsNullOrEmpty(s))
                        {
                        // The leading minus is taken from the trimmed text so it can be put in
                        // front of the formatted result.
                        var sSignText = s.StartsWith("-") ? "-" : "";
                        switch (_ctrlType)
                            {
                            case CSearchMaskFloatNumCtrlTypeModus.NUM:
                                int nNumValue;
                                bool b;
                                // Text that does not parse as an int leaves s unchanged.
                                b = int.TryParse(s, out nNumValue);
                                if (b)
                                    uTE.Value = sSignText+ nNumValue.ToString();
                                break;
                            case CSearchMaskFloatNumCtrlTypeModus.FLOAT:
                                // Zero typed as "0", "0,00" or "0.00" is stored as "0,00" with no
                                // sign.
                                if (s.Replace(".", ",") == "0,00" || s == "0")
                                    s = "0,00";
                                else
                                    {
                                    string fs = common_cs.CHelpers.NormUmsatz(s);
                                    // If the helper returns "0,00", it is kept without a minus;
                                    // any other result gets the captured minus in front.
                                    s = fs == "0,00" ?fs : sSignText + fs;
                                    }// else
                                break;
                            }// switch
                        }
                    // s holds the trimmed text, or the reformatted text in FLOAT mode, and an
                    // empty s clears the editor to null. After this, leaving the lower editor with
                    // a value while the upper one is empty inserts the lower text into the upper
                    // editor at its selection, so a lone "5" becomes the range "5|5".
                    uTE.Value = string.IsNullOrEmpty(s) ? null : s;
                    } // if
                //second round: move data to the corresponding control to enable a quick beginning the search
                if ((sender as Infragistics.Win.UltraWinEditors.UltraTextEditor).Name == "edFloatNumVon")
                    if  (   (edFloatNumVon.Value != null )
                        &&  ( edFloatNumBis.Value == null ))
                        edFloatNumBis.SelectedText = edFloatNumVon.Value.ToString();
                }// if
            }// func.

        // KeyPress
        private void edFloatNumVon_KeyPress(object sender, KeyPressEventArgs e)
            {
            // Both editors share one keystroke filter.
            HandleInput(e);
            }//funet

        /// <summary>
        /// Handles the keystrokes corresponding to control type
        /// ignoring all irelevant chars
        /// </summary>
        /// <param name="e"></param>
        private void HandleInput(KeyPressEventArgs e)
            {
            switch (_ctrlType)
                {
                case CSearchMaskFloatNumCtrlTypeModus.NUM:
                    // Setting Handled discards the character. NUM keeps characters that
                    // char.IsNumber accepts (this includes non-ASCII numerals), backspace (code 8)
                    // and '-' at any position.
                    if (   !char.IsNumber(e.KeyChar)
                        && e.KeyChar != 8            // backspace
                        && e.KeyChar != '-')         // minus for signed values
                        e.Handled = true;
                    break;
                case CSearchMaskFloatNumCtrlTypeModus.FLOAT:
                    // FLOAT adds only the comma as a decimal separator, so a typed period is
                    // discarded.
                    if (   !char.IsNumber(e.KeyChar)
                        && e.KeyChar != 8           // backspace
                        && e.KeyChar != '-'         // minus for signed values
                        && e.KeyChar != ',')        // decimal separator)
                        e.Handled = true;
                    break;
                }//switch
            }//func


        private void edFloatNumBis_KeyPress(object sender, KeyPressEventArgs e)
            {
            HandleInput(e);
            }
        #endregion textEditor Events

        /// <summary>
        /// This function moderate the data to the expected form
        /// for all search modi 
        /// </summary>
        /// <returns></returns>
        public string GetValue()
            {
            // null is returned only if _ctrlType matches neither enum case.
            string sReturn = null;
            switch (_ctrlType)
                {
                case CSearchMaskFloatNumCtrlTypeModus.NUM:
                    // In NUM mode two empty editors give "", while FLOAT mode returns "|" in the
                    // same case.
                    if (    (edFloatNumVon.Value == null )
                        &&  (edFloatNumBis.Value == null ))
                            return "";
                    if (    edFloatNumVon.Value != null
                        &&  edFloatNumBis.Value != null)
                        {
                        int n1 = 0;
                        // A failed TryParse sets the out value to 0, so non-numeric text counts as
                        // 0 and nothing is thrown.
                        _=int.TryParse(edFloatNumVon.Value.ToString(),out n1);
                        sReturn = n1.ToString();
                        int n2;
                        _=int.TryParse(edFloatNumBis.Value.ToString(), out n2);
                        // Reversed bounds are swapped: lower 10 and upper 3 give "3|10", the same
                        // as 3 and 10.
                        if (n1 > n2)
                            sReturn = string.Format("{0}|{1}", n2.ToString(), sReturn);
                        else
                            sReturn = string.Format("{0}|{1}",sReturn, n2.ToString());
                        }// if
                    else
                        {
                        string s = "";
                        string sBis = "";
                        if (edFloatNumVon.Value != null)
                            {
                            int n;
                            _ = int.TryParse(edFloatNumVon.Value.ToString(), out n);
                            s = n.ToString();
                            }// if
                        if (edFloatNumBis.Value != null)
                            {
                            int n;
                            _ = int.TryParse(edFloatNumBis.Value.ToString(), out n);
                            sBis = n.ToString();
                            }// if
                        // When only one bound is set, lower 5 gives "5|" and upper 7 gives "|7".
                        sReturn =  string.Format("{0}|{1}",s,sBis);
                        } // else
                    break;
                case CSearchMaskFloatNumCtrlTypeModus.FLOAT:
                    // FLOAT has no separate both-empty check, so two empty editors fall to the
                    // else branch and produce "|".
                    if (edFloatNumVon.Value != null && edFloatNumBis.Value != null)
                        {
                        double d1 = 0;
                        // double.TryParse and ToString("F02") follow the current culture, so
                        // whether a typed comma is read as the decimal separator depends on that
                        // culture; F02 always writes two decimals.
                        _ = double.TryParse(edFloatNumVon.Value.ToString(),out d1);
                        sReturn = d1.ToString("F02");

                        double d2;
                        _ = double.TryParse(edFloatNumBis.Value.ToString(), out d2);

                        // Lower 7.5 and upper 3 are swapped to "3.00|7.50", using the culture's
                        // decimal separator.
                        if (d1 > d2)
                            sReturn = string.Format("{0}|{1}", d2.ToString("F02"), sReturn);
                        else
                            sReturn= string.Format("{0}|{1}", sReturn, d2.ToString("F02"));
                        }// if
                    else
                        {
                        string sFirst = "";
                        string sSecond = "";
                        if (edFloatNumVon.Value != null)
                            {
                            double d;
                            _ = double.TryParse(edFloatNumVon.Value.ToString(), out d);
                            sFirst = d.ToString("F02");
                            }// if
                        if (edFloatNumBis.Value != null)
                            {
                            double d;
                            _ = double.TryParse(edFloatNumBis.Value.ToString(), out d);
                            sSecond = d.ToString("F02");
                            }// if
                        // An empty side stays blank, so upper 12 alone gives "|12.00" with the
                        // culture's separator.
                        sReturn = string.Format("{0}|{1}", sFirst, sSecond);
                        } // else
                    break;

                }//switch
            return sReturn;
            }// get value.

      }// CSearchMaskNumCtrl
    }// ns.
