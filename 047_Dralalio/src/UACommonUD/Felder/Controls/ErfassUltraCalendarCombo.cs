/*
 * Extends the calendar combo so that, when editing ends, a valid typed entry is rewritten as
 * dd.MM.yyyy text. The handler is attached from OnPaint, because the embedded text editor element
 * can only be found once the control has a UI element, and a flag stops it from being added on
 * every repaint. When editing ends, the handler stores the raw edit text and converts it with a
 * helper. If the result parses exactly, it writes the formatted date back to both the editor and
 * the combo's Value.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using System.Text.RegularExpressions;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public class ErfassUltraCalendarCombo : UltraCalendarCombo
    {
        /// <summary>
        /// Set once the before-exit handler is attached and never reset, so later paints do not
        /// subscribe it again.
        /// </summary>
        private bool bValueChanged = false;

        /// <summary>
        /// Raw editor text from the latest before-exit check, kept even when it yields no date.
        /// </summary>
        protected string _BeforeExitEditModeCurrentEditText = String.Empty; //   CS9932

        #region Konstruktoren
        public ErfassUltraCalendarCombo()
        {
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// OnPaint method override, draws the user control.
        /// </summary>
        /// <param name="pe">A System.Windows.Forms.PaintEventArgs that contains the
        /// event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // UIElement can be null, for example before the control's elements exist; then nothing
            // is attached during this paint and the next paint tries again.
            UltraCalendarComboUIElement calendarUIElement = UIElement;

            EditorWithTextUIElement textElement = calendarUIElement != null
                ? calendarUIElement.GetDescendant(typeof(EditorWithTextUIElement)) as EditorWithTextUIElement
                : null;

            //  begin CS9932
            if (textElement != null && !bValueChanged)
            {
                textElement.Editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(Editor_BeforeExitEditMode);
                bValueChanged = true;
            }
            //  end CS9932
        }

        //  begin CS9932
        /// <summary>
        /// Warum dieser Event-Handler? Darum:
        /// Weil wir in diesem EventHandler die Möglichkeit haben, NICHT korrekte
        /// Eingaben automatisch in das Format dd.MM.yyyy umzuwandeln.
        /// </summary>
        private void Editor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            //  letzte und letzmögliche Chance, etwas an den Eingabe-Daten selbst zu tun.
            Infragistics.Win.EmbeddableEditorBase ed = sender as Infragistics.Win.EmbeddableEditorBase; //  97522
            // Captured first because ed.Value may be overwritten further down.
            _BeforeExitEditModeCurrentEditText = ed.CurrentEditText; //  97522
            // Only entries the editor accepts are normalized; for others the text is left as
            // typed.
            if (ed.IsValid) //  97523
            {
                string s_Value_ddmmyyyy = UAManagement.Helpers.CHelpFunctions.InternDate2ExternDateTTMMJJJJ(_BeforeExitEditModeCurrentEditText); //  97523

                DateTime? d_Value = null;
                if (!String.IsNullOrEmpty(s_Value_ddmmyyyy))
                {
                    DateTime dtValue;
                    // Strict match of the helper's result; if it fails, for example for
                    // 31.02.2024, d_Value stays null and nothing is written back.
                    if (DateTime.TryParseExact(s_Value_ddmmyyyy, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out dtValue))
                        d_Value = dtValue;
                }
                else
                {
                    if (!String.IsNullOrEmpty(_BeforeExitEditModeCurrentEditText))
                    {
                        Regex rgx = new Regex("^\\d{1,8}$");

                        if (rgx.IsMatch(_BeforeExitEditModeCurrentEditText))
                        {
                        }
                    }
                }   //  von !String.IsNullOrEmpty(s_Value_ddmmyyyy) 

                if (d_Value.HasValue)
                {
                    ed.Value = d_Value.Value.ToString("dd.MM.yyyy");
                    // Puts the caret after the rewritten text.
                    ed.SelectionStart = ed.CurrentEditText.Length;
                    // Mirrors the normalized string into the combo's own Value so it matches what
                    // the editor shows.
                    Value = ed.Value;
                }     
            }
        }
        //  end CS9932

        private void ultraCalendarCombo1_EditorValueChanged(object sender, EventArgs e)
        {
            Infragistics.Win.EmbeddableEditorBase ed = sender as Infragistics.Win.EmbeddableEditorBase;
            string s = ed.CurrentEditText;
            // The separator comes from the current culture, for example "." for de-DE.
            string ds = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            // Appends the separator after day and month: "12" becomes "12." and "12.03" (five
            // characters) becomes "12.03."; text of other lengths is not changed.
            if (s.Length == 2)
                ed.Value = String.Format("{0}{1}", s, ds);
            else if (s.Length == 5)
                ed.Value = String.Format("{0}{1}", s, ds);
            // Moves the caret to the end so that typing continues after the added separator.
            ed.SelectionStart = ed.CurrentEditText.Length;
        }
        #endregion
    }
}
