/*
 * Adds one settable string, SCHLAGWOERTER_STR, to KostenStelleInfo; it starts as null.
 */
using UAManagement.Fibu;


namespace Dralalio.UACommonUD
{
    public class KostenStelleInfo4View : KostenStelleInfo
    {
        public string SCHLAGWOERTER_STR { get; set;}
    }
}
