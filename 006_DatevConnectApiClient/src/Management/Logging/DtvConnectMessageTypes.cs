namespace DatevConnectApiClient.Management.Logging
{
    /// <summary>
    /// Log message kinds start at one, so the default value zero matches neither kind.
    /// </summary>
    public enum DtvConnectMessageTypes
    {
        /// <summary>
        /// this is for errors
        /// </summary>
        Error = 1,

        /// <summary>
        /// this is informational text messages
        /// </summary>
        Info = 2
    }
}
