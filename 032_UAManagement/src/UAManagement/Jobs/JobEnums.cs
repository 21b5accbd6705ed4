/*
 * Job start options, recipient kinds, automatic job kinds and job types. Most members have
 * explicit values, and aliases let several names share one value. For such a value ToString
 * returns one of its names without a fixed choice.
 */
using UAManagement.Capture;
using Dralalio.Context;
using UAManagement.CustomFilter;
using UAManagement.Jobs;

namespace UAManagement.Jobs
{
    /// <summary>
    /// Values start at 1, so default(JobStartOption) is 0 and has no name; TimeLineTable equals
    /// Zeitgesteuert.
    /// </summary>
    public enum JobStartOption
    {
        Sofort = 1,
        Zeitgesteuert = 2,
        // Added for callers that use these names.
        TimeLineTable = Zeitgesteuert
    }

    public enum Recept_Type
    {
        Owner = 1,
        User = 2,
        Group = 3,
        Undefined = 4
    }

    public enum AutoJobType
    {
        NONE = 0,

        AUTO_ANALYSE = 1,

        AUTO_OCR = 2,

        AUTO_ARCHIVIEREN = 3,

        AUTO_DATENEXTRAKTION = 4,

        AUTO_HINZULADEN = 5,

        AUTO_XML_EXPORT = 6,

        AUTO_ARC_DOC_CSV_EXPORT = 7,

        AUTO_SAVE_AS = 8,

        AUTO_WEB_CSV_EXPORT = 9,

        AUTO_WEB_EXPORT_MASKS = 10,

        AUTO_WEB_PDF_EMAIL = 11,

        AUTO_WEB_EXTERN_FIBU = 12,

        AUTO_ARCHIVE_WF=13,
        // Added for callers that use these names.
        ARCHIVIEREN = AUTO_ARCHIVIEREN,
        /// <summary>
        /// The aliases share values with the AUTO_ members, so ToString of 3 may return
        /// AUTO_ARCHIVIEREN or any of its three aliases.
        /// </summary>
        ARCHIVE = AUTO_ARCHIVIEREN,
        AUTOMATIC_JOBSRV_ARCHIVE = AUTO_ARCHIVIEREN,
        ANALYSE = AUTO_ANALYSE,
        OCR = AUTO_OCR,
        AUTOMATIC_JOBSRV_OCR = AUTO_OCR,
        DATEN_EXTRAKTION = AUTO_DATENEXTRAKTION,
        AUTOMATIC_JOBSRV_DATAEXTRACTION = AUTO_DATENEXTRAKTION,
        DAE = AUTO_DATENEXTRAKTION,
        ADD_PAGES = AUTO_HINZULADEN,
        ADD_FILE = AUTO_HINZULADEN,
        XML_EXPORT = AUTO_XML_EXPORT,
        CREATE_XML_EXPORT = AUTO_XML_EXPORT,
        SAVE_AS = AUTO_SAVE_AS,
        SAVE_AS_NATIVE_FILE = AUTO_SAVE_AS,
        No_AutoJob = NONE,
        UNKNOWN = NONE
    }

    public enum Job_Type
    {
        General = 1,
        Invoice = 2,
        Undefined = 3,
        InvoiceSelMand = 4,
        // Added for callers that use these names.
        Rechnungswesen_Kanzlei_Unsicher = 5,
        /// <summary>
        /// Allgemein is 1, Rechnungswesen 2 and Rechnungswesen_Kanzlei 4, while
        /// Rechnungswesen_Kanzlei_Unsicher has its own value 5.
        /// </summary>
        Allgemein = General,
        Rechnungswesen = Invoice,
        Rechnungswesen_Kanzlei = InvoiceSelMand
    }
}
