/*
 * Plain settable data for a request to send documents by email: document UIDs, output file name
 * and format, two bool switches, and the address, subject and message.
 */
namespace UAManagement.Email
{
    public class DocumentAsEmailRequest
    {
        public bool DocumentMode { get; set; }
        public string[] DocUids { get; set; }
        public string FileName { get; set; }
        public string Format { get; set; }
        public bool EingebrannteAnmerkung { get; set; }

        public bool ZipKomprimiert { get; set; }
        public string Email { get; set; }
        public string EmailSubject { get; set; }
        public string EmailMessage { get; set; }
        public string Kuerzel { get; set; }

    }

}
