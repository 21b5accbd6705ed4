/*
 * Declares, inside the partial input mask class, the modes for finding the next document: the next
 * visible one, or the next one that is both visible and unlocked.
 */
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.UACommonUD;
using Erfassung;
using Infragistics.Win.UltraWinEditors;
using Dralalio.Controls;
using Dralalio.Ctrl;
using ErfassungControlUltra;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Windows;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDErfassungBasicMain : UDFibuValidatableCtrl,
                                        IErfassungMain,
                                        IErfassung,
                                        IIndexChanged,
                                        IPersonenKontenNrSelected
    {
        /// <summary>
        /// The numeric values are set explicitly, so each mode keeps the same integer if members
        /// are reordered or the mode is stored as a number.
        /// </summary>
        public enum SearchNextDocModi
        {
            NEXTVISIBLE = 0,
            NEXTVISIBLEUNLOCKED = 1
        }
    }
}
