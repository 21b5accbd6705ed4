// Added for the build: the event data of AfterUserSaveFormData, which the capture masks raise after
// they saved their form. Its declaring file is not in the snapshot. IsLokalDataSave tells a save of
// the mask's own data only (the input mask then stays on the document) from a save by the user,
// after which the input mask moves on to the next document.
using System;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class AfterUserSaveFormDataEventArgs : EventArgs
    {
        public AfterUserSaveFormDataEventArgs()
        {
        }

        public AfterUserSaveFormDataEventArgs(bool bIsLokalDataSave)
        {
            IsLokalDataSave = bIsLokalDataSave;
        }

        public bool IsLokalDataSave { get; private set; }
    }
}
