// Added for the build: the kinds of storage location (SYS_LO_ART.TYP) that CLOContext tells
// apart; not in the snapshot. The numbers are those of SYS_LO_ART.TYP as common_cs reads them
// (LO_ART_TYP: WCF = 1, LOCAL = 2, GLOBAL = 3).
namespace Dralalio.Context
{
    public enum LocListItem
    {
        WCF = 1,
        Local = 2,
        Global = 3
    }
}
