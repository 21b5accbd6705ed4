// Added for the build: the static main and split entry masks UDGeneralInputMask creates per
// accounting system (DORRINEX: UDAddMainMask/UDAddSplitMask, WACKER: UDWACMainMask/UDWACSplitMask,
// DATEV or none: UDDatevMainMask/UDDatevSplitMask). Their declaring files are not in the snapshot.
// The basic masks UDErfassungBasicMain and UDErfassungBasicSplit already tell the accounting systems
// apart where their fields differ (Context.SystemContext.Data.Fibu, the connector in ExternFibu),
// as the configured StaticCustomMaskMain/-Split derive from them; the per-system masks are these
// basic masks under the names UDGeneralInputMask uses, with nothing of their own.
namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public class UDAddMainMask : UDErfassungBasicMain
    {
    }

    public class UDAddSplitMask : UDErfassungBasicSplit
    {
    }

    public class UDWACMainMask : UDErfassungBasicMain
    {
    }

    public class UDWACSplitMask : UDErfassungBasicSplit
    {
    }

    public class UDDatevMainMask : UDErfassungBasicMain
    {
    }

    public class UDDatevSplitMask : UDErfassungBasicSplit
    {
    }
}
