/*
 * Event data holding one BuWk CORRECTION_TYPE value, set by the constructor and still replaceable
 * afterwards through the public setter.
 */
using System;
using UAManagement.Wawi;
using static UAManagement.Wawi.BuWk;

namespace Dralalio.UACommonDlg
{
    public class ResetCorrectionEventArgs : EventArgs
    {
        public CORRECTION_TYPE _UsedCorrectionType { get; set; }

        public ResetCorrectionEventArgs(CORRECTION_TYPE CorrectionType)
        {
            _UsedCorrectionType = CorrectionType;
        }
    }
}
