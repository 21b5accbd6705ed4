// Added for the build: the two tab interfaces of the data panel whose declaring file is not in the
// snapshot, with the members their callers use.
namespace Dralalio.Bririvan.UDDataUICtrl
{
    /// <summary>
    /// An input mask that the data panel (UDDataUI/UCDataUI) loads onto its input-mask page. The
    /// instances call UpdateSettings after they change a user setting the mask reads.
    /// </summary>
    public interface IUDInputMaskTab
    {
        void UpdateSettings();
    }

    /// <summary>
    /// Marks the controls that sit on a page of the data panel's tab control (RP, rules, management).
    /// </summary>
    public interface IDataUITab
    {
    }
}
