using System;
using System.Collections.Generic;

namespace UAManagement.Jobs
{
    /// <summary>
    /// Es gibt erzeugte jobs, die nicht von die Job Charger entfent wurden, diese jobs auslesen
    /// </summary>    
    public class JSJobArcInfo : JSJobInfo
    {
        public JSJobArcInfo()
        {

        }

        public string EmpfaengerFullName { get; set; }

        public string AbsenderFullName { get; set; }

        public string Mandantenname { get; set; }

        public DateTime Beendet { get; set; }

        public string StatusMessage { get; set; }
        private List<JobArchivActivityInfo> _JobArchivActivityInfos = new List<JobArchivActivityInfo>();

        public List<JobArchivActivityInfo> JobArchivActivityInfos
        {
            get { return _JobArchivActivityInfos; }
            set { _JobArchivActivityInfos = value; }
        }

    }
}
