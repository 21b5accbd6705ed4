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
        }

        public enum DownloadableContentType
        {
            NONE = 0,

            XML_EXPORT,

            CSV_EXPORT,

            SAVE_AS,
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

        }
        
}
