using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.WorkflowManagment;

namespace UAManagement.Interfaces
{
    /// <summary>
    /// The _DE members reuse the values 3 to 28, so a stamp's number does not tell English from
    /// German and ToString may return either name.
    /// </summary>
    public enum ANNENUM
    {
        NONE = 0,

        NOTE = 1,

        TEXT = 2,

        STAMP_APPROVED = 3,

        STAMP_ASSIGNED = 4,

        STAMP_CHECKED = 5,

        STAMP_CLATPRV = 6,

        STAMP_COPY = 7,

        STAMP_DRAFT = 8,

        STAMP_EXTENDED = 9,

        STAMP_FAX = 10,

        STAMP_FAXED = 11,

        STAMP_IMPORTANT = 12,

        STAMP_INVOICE = 13,

        STAMP_NOTICE = 14,

        STAMP_OFFICIAL = 15,

        STAMP_ONFILE = 16,

        STAMP_PAID = 17,

        STAMP_PASSED = 18,

        STAMP_PENDING = 19,

        STAMP_PROCESSED = 20,

        STAMP_RECEIVED = 21,

        STAMP_REJECTED = 22,

        STAMP_RELEASE = 23,

        STAMP_SENT = 24,

        STAMP_SHIPPED = 25,

        STAMP_TOPSECRET = 26,

        STAMP_URGENT = 27,

        STAMP_VOID = 28,

        /// <summary>
        /// STEMP_TEXT is spelled as it stands; renaming it breaks any name-based parsing.
        /// </summary>
        STEMP_TEXT = 29,

        HIGHLIGHT = 30,

        PUSH_PIN = 31,

        STAMP_SPLITBUTTON = 32,
        
        FREE_DRAW = 33,

        UNKNOW = 100,

        CUSTOM_STAMP = 101,

        STAMP_APPROVED_DE = 3,

        STAMP_ASSIGNED_DE = 4,

        STAMP_CHECKED_DE = 5,

        STAMP_CLATPRV_DE = 6,

        STAMP_COPY_DE = 7,

        STAMP_DRAFT_DE = 8,

        STAMP_EXTENDED_DE = 9,

        STAMP_FAX_DE = 10,

        STAMP_FAXED_DE = 11,

        STAMP_IMPORTANT_DE = 12,

        STAMP_INVOICE_DE = 13,

        STAMP_NOTICE_DE = 14,

        STAMP_OFFICIAL_DE = 15,

        STAMP_ONFILE_DE = 16,

        STAMP_PAID_DE = 17,

        STAMP_PASSED_DE = 18,

        STAMP_PENDING_DE = 19,

        STAMP_PROCESSED_DE = 20,

        STAMP_RECEIVED_DE = 21,

        STAMP_REJECTED_DE = 22,

        STAMP_RELEASE_DE = 23,

        STAMP_SENT_DE = 24,

        STAMP_SHIPPED_DE = 25,

        STAMP_TOPSECRET_DE = 26,

        STAMP_URGENT_DE = 27,

        STAMP_VOID_DE = 28,

        /// <summary>
        /// LINE is 99, declared last but lower than UNKNOW (100) and CUSTOM_STAMP (101).
        /// </summary>
        LINE = 99
    }
    public interface IStampFileProvider
    {
        /// <summary>
        /// The same resource string is passed to the image, vector and check methods.
        /// </summary>
        System.Drawing.Image GetStampImage(string ressourcContent);

        StringArrayResult GetUserStamps();

        /// <summary>
        /// Returns false when no vector source exists; src is only meaningful on true.
        /// </summary>
        bool GetStampVectorImageSource(string ressourcContent, out IVectorSrcImage src);
        bool IsStampVectorImageSource(string ressourcContent);
    }
    
    /// <summary>
    /// VectorImageData enthält den extrahierte verktorisierte Image sowie die XAML-Description für die Normale Darstellung
    /// und die Bitmap-Image für die Druck - und Vormerkekung Vorgang
    /// </summary>
    public interface  IVectorSrcImage
    {
        /// <summary>
        /// A null bound lets the implementation pick its own size.
        /// </summary>
        System.Drawing.Image RenderImage(System.Drawing.Size? newBound = null);

        string GetVectorSrcData();

        void Dispose();
    }
}
