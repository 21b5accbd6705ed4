// Added for the build: STACKENTRY_ART, the kind of a stack entry as stored in its ART column, which
// the stack code of 047 compares with StapelInfo.ART. ART holds Stapel.StackTypes values, so the
// XRechnung stack is StackTypes.XR.
namespace UAManagement.Capture
{
    public enum STACKENTRY_ART
    {
        XRECHNUNG_STAPEL = Stapel.StackTypes.XR
    }
}
