// Added: the request of WawiController "correctbuwkentry" was missing. Written from its caller,
// which hands the values to BuWk.CorrectDoubleValueWe: reason and kind of the correction (the
// BuWk.CORRECTION_REASON / CORRECTION_TYPE numbers), the new net, gross and VAT values, the note,
// the goods-receipt entry and its new quantity kind.
namespace UAWebCaptureService.Models.Wareneingang
{
    public class BuWkCorrectEntryRequestInfo
    {
        public int CORRECTION_REASON { get; set; }
        public int CORRECTION_TYPE { get; set; }
        public double NETTO { get; set; }
        public double BRUTTO { get; set; }
        public double MWST { get; set; }
        public string ANMERKUNG { get; set; }
        public string WK_ID { get; set; }
        public string MENGE_ART { get; set; }
    }
}
