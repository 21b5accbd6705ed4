// Own code that the tree lacks: the kind of cost object DlgPositionAdd2Split looks up a
// description for; the numbers are the ART values of the cost centres (DlgKostenStellen.
// KostenstellenArt: KOST1 = 1 cost centre, KOST2 = 2 cost unit).
namespace Dralalio.UACommonDlg.XRechnung
{
    public enum KostenArt
    {
        Kostenstelle = 1,
        Kostentraeger = 2,
    }
}
