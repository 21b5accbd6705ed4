namespace UAManagement.DownloadableContent
{
  
        /// <summary>
        /// NONE is zero, so a default-initialised field reads as no system.
        /// </summary>
        public enum DownloadableContentSystem
        {
            NONE = 0,

            WEB_CAP,

            NET,

            WEB_ARC,
            // Added for callers that use these names.
            REPORTING = 4,
            uniview = 5,
            DRALALIO = 6
        }

        public enum DownloadableContentType
        {
            NONE = 0,

            XML_EXPORT,

            CSV_EXPORT,

            SAVE_AS,
            // Added for callers that use these names.
            EXCEL = 4,
            FileDownload = 5,
            UNKNOWN = NONE,
            SAVE_DOCUMENT = SAVE_AS
        }

        /// <summary>
        /// NONE is zero and doubles as the default; WORKING, FINISHED and ERROR follow as 1, 2 and
        /// 3.
        /// </summary>
        public enum DownloadableContentState
        {
            NONE = 0,

            WORKING,

            FINISHED,

            ERROR,

            // Added for callers that use these names.
            AUTO_DOWNLOAD_READY = 4,
            UPLOAD_NEEDED = 5,
            Done = FINISHED,
            Failed = ERROR,
            Writing = WORKING,
            UNKNOWN = NONE
        }
        
}
