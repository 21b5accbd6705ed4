/*
 * Request payload classes holding only settable properties, with no constructors, logic or
 * validation. Each class groups the values that one request carries. Callers must fill every field
 * themselves; unset fields keep their defaults (null, 0 or false).
 */
using common_cs;
using System.Collections.Generic;

using KVP = System.Collections.Generic.KeyValuePair<string, string>;
using UAManagement.FENSAREX;

namespace UAWebCommon.Models.RequestInfos
{
    public class CreateVorgangRequestInfo
    {
        public string AN { get; set; }
        public string BETREFF { get; set; }
        public int EMPFAENGERART { get; set; }
        public string ERSTELLER { get; set; }
        /// <summary>
        /// ERSTELLT and FAELLIG are plain strings, so nothing here checks or parses a date format.
        /// </summary>
        public string ERSTELLT { get; set; }
        public string FAELLIG { get; set; }
        public string FIX { get; set; }
        /// <summary>
        /// Nothing ties FOLDER_ID to IS_FOLDER; keeping the two consistent is left to whoever fills
        /// or reads the object.
        /// </summary>
        public bool IS_FOLDER { get; set; }
        public string FOLDER_ID { get; set; }
        public string[] DOC_UIDS { get; set; }
    }

    public class DownloadDocumentsAsZipRequestInfo
    {
        public string[] DOC_IDS { get; set; }
        public int MANDNR { get; set; }
        public int EXPORT_TYPE { get; set; }
        public bool HAS_ANNOBRANDING { get; set; }
        public bool HAS_HOLDSTRUCTURE { get; set; }
    }

    /// <summary>
    /// Carries the same four options as DownloadDocumentsAsZipRequestInfo, so only the id array
    /// differs.
    /// </summary>
    public class DownloadPagesAsZipRequest
    {
        public string[] PAGE_IDS { get; set; }
        public int MANDNR { get; set; }
        public int EXPORT_TYPE { get; set; }
        public bool HAS_ANNOBRANDING { get; set; }
        public bool HAS_HOLDSTRUCTURE { get; set; }
    }

    public class SendJobRequestInfo
    {
        public ADRESSAT_ART ADDRESSAT { get; set; }
        public string ADDRESSAT_NAME { get; set; }
        public bool IS_FOLDER_JOB { get; set; }
        public string FOLDER_ID { get; set; }
        /// <summary>
        /// Uses the KVP alias above, a KeyValuePair of two strings; as a plain array it does not
        /// prevent duplicate keys.
        /// </summary>
        public KVP[] ID_LIST { get; set; }
        public string ABSENDER_KUERZEL { get; set; }
        public int MANDNR { get; set; }
        public string JOB_NAME { get; set; }
        public string STAPEL_ID { get; set; }
        public int JOB_MODUL { get; set; }
    }

    public class SendKtoWfRequestInfo
    {
        public CheckKontoWorkflowResult[] KTO_WF_RESULTS { get; set; }
        public string ANMERKUNG { get; set; }
    }

    public class StellvertreterRequestInfo
    {
        public string ID { get; set; }
        public string KUERZEL { get; set; }
        public string KuerzelFullname { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Begin and end are strings, so their order and format are not checked here.
        /// </summary>
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public StellvertreterTypes StellvertreterTyp { get; set; }
        public string StellvertreterIdentifier { get; set; }
        public string StellvertreterFullname { get; set; }
    }
}
