// Added: the request of WareneingangsController "getviewallbuwk" was missing. Written from its
// caller, which hands the values to BuWkModel.GetAll: client (Kanzlei, Mandant, Betrieb), kind of
// goods receipt (BuWkMng.WK_TYPE as number), order date range, supplier number (0 = all) and
// whether the split marks are read too.
using System;

namespace UAWebCaptureService.Models.Wareneingang
{
    public class BuWkGetAllRequestInfo
    {
        public int KANZLEI { get; set; }
        public int MANDNR { get; set; }
        public int BETRIEBNR { get; set; }
        public int WK_TYPE { get; set; }
        public DateTime? FROM { get; set; }
        public DateTime? TO { get; set; }
        public long KREDITOR { get; set; }
        public bool FILL_SPLIT_MARK_INFO { get; set; }
    }
}
