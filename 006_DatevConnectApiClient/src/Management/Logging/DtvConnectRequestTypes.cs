namespace DatevConnectApiClient.Management.Logging
{
    /// <summary>
    /// these are the request types to restrict the log entries with.
    /// </summary>
    public enum DtvConnectRequestTypes
    {
        /// <summary>
        /// The request kinds start at one; the numbers are fixed, so reordering the kinds would
        /// change what stored values mean.
        /// </summary>
        IMPORT_DEBI = 1,
        IMPORT_KREDI = 2,
        IMPORT_SK = 3,
        IMPORT_KST = 4,
        EXPORT_DEBI = 5,
        EXPORT_KREDI = 6,
        EXPORT_KST = 7,
        IMPORT_MAND = 8,
        /// <summary>Writing a single debitor or creditor account to DATEV (both kinds under one tag).</summary>
        GetPersonenKonten = 9,
    }
}
