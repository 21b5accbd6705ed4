// Part of UAOcrTransmitterCtrl that the first commit lacks: marks the OCR field that currently
// receives text from the viewer. The field's own colour is kept in _OldActiveColor and restored
// when it loses the mark.
using System.Drawing;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public partial class UAOcrTransmitterCtrl
    {
        private static readonly Color ActiveOcrFieldColor = Color.LightYellow;

        /// <summary>Colours the active field (_ActiveControl) or gives it back its own colour.</summary>
        private void SetActiveCtrlBorder(bool bActive)
        {
            if (_ActiveControl == null)
                return;
            if (bActive)
            {
                _OldActiveColor = _ActiveControl.BackColor;
                _ActiveControl.BackColor = ActiveOcrFieldColor;
            }
            else
            {
                _ActiveControl.BackColor = _OldActiveColor;
                _OldActiveColor = Color.Empty;
            }
        }
    }
}
