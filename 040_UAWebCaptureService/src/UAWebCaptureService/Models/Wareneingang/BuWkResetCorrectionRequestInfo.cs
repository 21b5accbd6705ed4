/*
 * Request data pairing an integer correction type with a string array of WK_IDS.
 */
namespace UAWebCaptureService.Models.Wareneingang
{
    public class BuWkResetCorrectionRequestInfo
    {
        public int CORRECTION_TYPE { get; set; }

        public string[] WK_IDS { get; set; }
    }
}
