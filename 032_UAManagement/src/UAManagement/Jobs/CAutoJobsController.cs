/*
 * Plain data holders for automatic jobs. AutoJobInfo pairs a working job id with a node type.
 * AutoJobTypHelper builds marker prefixes from one shared base string. CStartAutoJobResult carries
 * new and old ids, an integer node type, a job id and an error.
 */
using System;
using System.Data.Odbc;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Logging;





namespace UAManagement.Jobs
{
    public class AutoJobInfo
    {
        public string WORKING_JOB_ID { get; set; }
        public NodeType NODE_TYPE { get; set; }
    }


    public class AutoJobTypHelper
    {
        public static String CAP_JOB_INFO_MARKER = "CAP_JOB_FUNC_";
        /// <summary>
        /// The derived markers are computed once, during type initialization, from the base
        /// marker's value at that time. Because the base is a public, non-readonly static,
        /// reassigning it later does not change these two.
        /// </summary>
        public static String CAP_JOB_INFO_MARKER_FOLDER = CAP_JOB_INFO_MARKER + "F_";
        public static String CAP_JOB_INFO_MARKER_DOCUMENT = CAP_JOB_INFO_MARKER + "D_";
    }

    public class CStartAutoJobResult
    {

        public string NEW_ID { get; set; }
        public string OLD_ID { get; set; }
        public int NODE_TYPE { get; set; }
        public string JOB_ID { get; set; }

        public CManageError Error { get; set; }

    } 

}
