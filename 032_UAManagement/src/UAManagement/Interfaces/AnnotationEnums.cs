/*
 * Numbers the annotation kinds, from notes, text and highlights through stamps to layer and object
 * types, and declares the contracts that supply stamp images. IStampFileProvider returns a stamp
 * either as a System.Drawing.Image or, through GetStampVectorImageSource, as an IVectorSrcImage.
 * That object renders to an Image on request and exposes its source data as a string. ANNENUM puts
 * several name sets onto shared numbers, so one value can be reached under several names.
 */
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.WorkflowManagment;

namespace UAManagement.Interfaces
{
    /// <summary>
    /// Codes are not contiguous: base kinds run 0 to 33, then LINE is 99, UNKNOW 100 and
    /// CUSTOM_STAMP 101, and the added kinds lie within 105 to 145 and 177 to 188. A range check
    /// such as value &lt;= 33 misses many members.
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

        STEMP_TEXT = 29,

        HIGHLIGHT = 30,

        PUSH_PIN = 31,

        STAMP_SPLITBUTTON = 32,
        
        FREE_DRAW = 33,

        UNKNOW = 100,

        CUSTOM_STAMP = 101,

        /// <summary>
        /// The _DE members repeat codes 3 to 28 one for one, so STAMP_PAID_DE equals STAMP_PAID
        /// (17) and a switch cannot list both.
        /// </summary>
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

        LINE = 99,
        // Added for callers that use these names.
        MISSINGITEMS = Notiz,
        WORD_ANNOTATION = Text,
        DRAW = FreeDraw,
        OVERLAY_IMAGE_LAYER = 105,
        TEXT_IN_OPEN_RECT = 106,
        REDACTION = 107,
        REDACTION_RECTANGLE_WHITE = 108,
        STAMP_DONE = 109,
        STAMP_OBSERVED = 110,
        STAMP_CONTROLED = 111,
        LAYER_SIGN = 112,
        STAMP_REVISED = 113,
        MARK_RECTANGLE = 114,
        STAMP_NEW_XP0 = 115,
        STAMP_NEW_XP1 = 116,
        STAMP_DELETE_XP0 = 117,
        STAMP_DELETE_XP1 = 118,
        STAMP_REJECT_XP0 = 119,
        STAMP_REJECT_XP1 = 120,
        STAMP_TRANSLATE_XP0 = 121,
        STAMP_TRANSLATE_XP1 = 122,
        STAMP_OBSERVE_XP0 = 123,
        STAMP_OBSERVE_XP1 = 124,
        STAMP_CONTROLED_XP0 = 125,
        STAMP_CONTROLED_XP1 = 126,
        STAMP_SIGN_XP0 = 127,
        STAMP_SIGN_XP1 = 128,
        STAMP_REVIEW_XP0 = 129,
        STAMP_REVIEW_XP1 = 130,
        STAMP_APPROVE_XP0 = 131,
        STAMP_APPROVE_XP1 = 132,
        REMARK = 133,
        ORIENTATION = 134,
        POS = 135,
        ANNO_rulepart = 136,
        UA_ANNO_SELECTION = 137,
        UA_ANNO_NOTE = 138,
        UA_ANNO_TEXT = TEXT,
        UA_ANNO_HIGHLIGHT = HIGHLIGHT,
        SPLIT_STAMPS = 141,
        UA_STAMP_ACCEPTED = 142,
        UA_ANNO_PIN = 143,
        UA_STAMP_TEXT = 144,
        UA_USER_CUSTOM_STEMP = 145,
        // The toolbar's tools (Zeiger ... Klicknotiz) are the annotation types its commands create.
        Zeiger = UA_ANNO_SELECTION,
        /// <summary>
        /// Notiz is 138, not NOTE (1), and StNotiz is STAMP_NOTICE (14), so the three note names
        /// are three different values.
        /// </summary>
        Notiz = UA_ANNO_NOTE,
        Hilite = UA_ANNO_HIGHLIGHT,
        Marke = UA_STAMP_TEXT,
        Klicknotiz = UA_ANNO_PIN,
        // The stamps are the numbers 3 to 28 (AnnoConverter's stamp files: abgelehnt.emf is STAMP_REJECTED).
        StAbgelehnt = STAMP_REJECTED,
        StAmtlich = STAMP_OFFICIAL,
        StAnwaltsgeheimnis = STAMP_CLATPRV,
        StArchiv = STAMP_ONFILE,
        StAusstehend = STAMP_PENDING,
        StBezahlt = STAMP_PAID,
        StDringend = STAMP_URGENT,
        StEinspruch = STAMP_TOPSECRET,
        StEntwurf = STAMP_DRAFT,
        StErhalten = STAMP_RECEIVED,
        StFax = STAMP_FAX,
        StFreigabe = STAMP_RELEASE,
        StGefaxt = STAMP_FAXED,
        StGeliefert = STAMP_SHIPPED,
        StGenehmigt = STAMP_APPROVED,
        StGeprueft = STAMP_CHECKED,
        StGeschickt = STAMP_SENT,
        StKopie = STAMP_COPY,
        StNotiz = STAMP_NOTICE,
        StRechnung = STAMP_INVOICE,
        StUebermittelt = STAMP_PASSED,
        StUngueltig = STAMP_VOID,
        StVerarbeitet = STAMP_PROCESSED,
        StVerlaengert = STAMP_EXTENDED,
        StWichtig = STAMP_IMPORTANT,
        StZugeordnet = STAMP_ASSIGNED,
        SC_Verknuepfung = 177,
        Stamp_USR = 178,
        /// <summary>
        /// NOTE_OBJECT, HILITE_OBJECT, PUSHPIN_OBJECT and FREETHRO_OBJECT reuse 138, 30, 143 and
        /// 33. STAMP_OBJECT and UNKNOWN_OBJECT take new codes 181 and 185, apart from UNKNOW at
        /// 100.
        /// </summary>
        NOTE_OBJECT = Notiz,
        TEXT_OBJECT = Text,
        STAMP_OBJECT = 181,
        HILITE_OBJECT = Hilite,
        PUSHPIN_OBJECT = Klicknotiz,
        FREETHRO_OBJECT = FreeDraw,
        UNKNOWN_OBJECT = 185,
        GANZESBLATT = 186,
        STEMP_EINGEGANGEN = 187,
        MARKERSTIFT = 188,
        Text = TEXT,
        CustomStamp = CUSTOM_STAMP,
        FreeDraw = FREE_DRAW,
        None = NONE,
        /// <summary>
        /// PUSHPIN is PUSH_PIN (31), whereas PUSHPIN_OBJECT and Klicknotiz are UA_ANNO_PIN (143).
        /// </summary>
        PUSHPIN = PUSH_PIN
    }
    public interface IStampFileProvider
    {
        System.Drawing.Image GetStampImage(string ressourcContent);

        StringArrayResult GetUserStamps();

        /// <summary>
        /// An implementation must assign src on every return path, including one that returns
        /// false.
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
        /// newBound is optional; a call without an argument passes null, and the implementation
        /// decides the rendered size in that case.
        /// </summary>
        System.Drawing.Image RenderImage(System.Drawing.Size? newBound = null);

        string GetVectorSrcData();

        /// <summary>
        /// Dispose is declared here rather than inherited from IDisposable, so an IVectorSrcImage
        /// cannot go directly into a using statement and must be disposed by an explicit call.
        /// </summary>
        void Dispose();
    }
}
