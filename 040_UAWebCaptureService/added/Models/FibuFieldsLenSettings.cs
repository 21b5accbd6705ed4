// Added for the build: the web model MandantenController.GetFibuFieldsLenSettings returns (the
// lengths of the booking-key and cost-centre fields for the client); written from that caller.
namespace UAWebCaptureService.Models
{
    public class FibuFieldsLenSettings
    {
        public int BuLen { get; set; }
        public int Kost1Len { get; set; }
        public int Kost2Len { get; set; }
        public int KostMengeLen { get; set; }
    }
}
