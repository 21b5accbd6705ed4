// Added for the build: the interfaces of the capture masks that UDGeneralInputMask loads (the main
// mask: UDErfassungBasicMain, UDAdataMainMask, UDCustomerMainCtrl; the split mask:
// UDErfassungBasicSplit, UDAdataSplitMask). Their declaring file is not in the snapshot; the members
// are the ones UDGeneralInputMask calls through them.
using System;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>Marks a capture mask, main or split.</summary>
    public interface IErfassung
    {
    }

    public interface IErfassungMain : IIndexChanged, IPersonenKontenNrSelected
    {
        UDDocIndex DocIndex { get; set; }
        bool ReadOnly { get; set; }
        bool DirtyFlag { get; }
        void LoadData();
        void Save();
        void ResetDirtyFlag();
        void SetIndexValues();
        void SetLockedState(bool bLocked);
        void SetTextByUserSaveButton(string sButtonText);
        event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;
    }

    public interface IErfassungSplit : IIndexChanged
    {
        UDDocIndex DocIndex { get; set; }
        bool ReadOnly { get; set; }
        bool DirtyFlag { get; set; }
        void LoadData();
        void Save();
        void SetLockedState(bool bLocked);
        void CompleteMaskFromMain();
        void AddSplitsFromERPositions(SplitInfo[] splits2Add);
        void SetTextByUserSaveButton(string sButtonText);
        event EventHandler<AfterUserSaveFormDataEventArgs> AfterUserSaveFormData;
        event EventHandler<EventArgs> ResetDirtyFlagMain;
    }
}
