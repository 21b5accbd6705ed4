using System;

namespace UAManagement.Server
{
    /// <summary>
    /// Server-Information
    /// </summary>
    public class ServerInfo : IManageInfo
    {
        /// <summary>
        /// 
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string HOST { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public int PORT { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string NAME { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string BESCHR { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public string FINGERABDRUCK { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public int ART { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public bool SECURITY { get; set; }
        /// <summary>
        /// Datum der letzten Verbindung mit dem Server.
        /// </summary>
        public DateTime? LAST_RESPONSE { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public CManageError Error { get; set; }


    }
}
