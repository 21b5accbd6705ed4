/*
 * Extends the basic job info with the end time and the activity and booklet fields of an archived
 * job.
 */
using System;

namespace UAManagement.Jobs
{
    public class JSJobArcFullInfo : JSJobInfo
    {
        public JSJobArcFullInfo()
        {
        }

        public DateTime Beendet { get; set; }

        /// <summary>
        /// Infos aus JOBS_ARCHIV_ACTIVITY
        /// </summary>
        public string JOBS_ARCHIV_ACTIVITY_ID { get; set; }
        public string JOBS_ARCHIV_ACTIVITY_JOB_ID { get; set; }
        public DateTime JOBS_ARCHIV_START_TIME { get; set; }
        public DateTime JOBS_ARCHIV_END_TIME
        {
            get { return _dtEND_TIME; }
            set { _dtEND_TIME = value; }
        }
        public string JOBS_ARCHIV_ACTIVITY_HEFT_ID { get; set; }
        public string JOBS_ARCHIV_ACTIVITY_HEFT_ACTIVITY_ID { get; set; }
        public string JOBS_ARCHIV_ACTIVITY_HEFT_ARCHIV_ID { get; set; }
        public string JOBS_ARCHIV_ACTIVITY_HEFT_HEFT_NAME { get; set; }
        public int JOBS_ARCHIV_ACTIVITY_HEFT_POS { get; set; }
        /// <summary>
        /// Unlike the other DateTime properties, which start at DateTime.MinValue, the archive end
        /// time starts at the value given here until it is set.
        /// </summary>
        private DateTime _dtEND_TIME = new DateTime(1900, 1, 1);
    }
}
