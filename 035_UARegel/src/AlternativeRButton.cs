/*
 * A radio button that stands for one rule alternative and shows its status through an icon and its
 * enabled flag. The State setter maps each status to one of four images loaded from icon
 * resources, and it disables the button only for Empty. UpdateState works out the status from
 * which alternative is currently shown and whether this button's entry in the rule list is empty.
 * AlternativeIndex has to be set first so that the button knows which list entry it stands for.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dralalio.UACommonUD;
using System.Drawing;

namespace UARegel
{
    internal class AlternativeRButton : RadioButton
    {
        /// <summary>
        /// SelectedEmpty has value 0, so it is also the value an unset _State field starts with.
        /// </summary>
        public enum ButtonState { SelectedEmpty = 0, SelectedSaved, Occupied, Empty};

        // Regelstatus
        private ButtonState _State;

        private Image _SelectedEmpty = Bitmap.FromHicon(Properties.Resources.selectedEmpty.Handle);
        private Image _SelectedSaved = Bitmap.FromHicon(Properties.Resources.selectedSaved.Handle);
        private Image _Occupied = Bitmap.FromHicon(Properties.Resources.occupied.Handle);
        private Image _Empty = Bitmap.FromHicon(Properties.Resources.empty.Handle);

        // Der Index der von dieser Schaltfläche repräsentierten Alternative
        private int _AlternativeIndex;

        public AlternativeRButton()
        {
            // Empty is used here rather than the default SelectedEmpty because the setter returns
            // early when the value is unchanged; only a different value gets the image and Enabled
            // flag applied.
            State = ButtonState.Empty;
        }

        internal ButtonState State 
        { 
          get
          {
            return _State;
          }
          set
          {
            if (_State == value)
              return;
            _State = value;
            switch (_State)
            {
              case ButtonState.SelectedEmpty:
                Image = _SelectedEmpty;
                Enabled = true;
                break;
              case ButtonState.SelectedSaved:
                Image = _SelectedSaved;
                Enabled = true;
                break;
              case ButtonState.Occupied:
                Image = _Occupied;
                Enabled = true;
                break;
              case ButtonState.Empty:
                Image = _Empty;
                Enabled = false; // Alles andere als ausgewählt eine im Moment leere Regel ausschalten
                break;
              default:
                break;
            }
          }
        }

        public int AlternativeIndex
        {
            get { return _AlternativeIndex; }
            set { _AlternativeIndex = value; }
        }

        /// <summary>
        /// A null list or an index past the end of the list counts as an empty rule, and the checks
        /// are ordered so that rules[_AlternativeIndex] is read only when it exists. Example: with
        /// two rules and _AlternativeIndex 3, a non-matching alternativeIndex gives Empty and a
        /// disabled button.
        /// </summary>
        public void UpdateState(int alternativeIndex, List<RuleData> rules)
        {
            if (alternativeIndex == _AlternativeIndex)  //  wird die Alternative von der Schaltfläche angezeigt
            {
                if ((rules == null) || (rules.Count <= _AlternativeIndex) || (rules[_AlternativeIndex].IsEmptyRule()))
                    State = ButtonState.SelectedEmpty;
                else
                    State = ButtonState.SelectedSaved;
            }
            else // Die Alternative wird derzeit nicht angezeigt
            {
                if ((rules == null) || (rules.Count <= _AlternativeIndex) || (rules[_AlternativeIndex].IsEmptyRule()))
                    State = ButtonState.Empty;  // Die Regel ist leer, nicht auswählbare Alternative 
                else
                    State = ButtonState.Occupied;  // Die Regel ist nicht leer, auswählbar               
            }
        }
    }
}
