/*
 * Data holder for one job archive activity. It has an id, a job id, start and end times, a
 * description and the list of JobArchivHeftInfo entries belonging to it.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.Jobs
{




    public class JobArchivActivityInfo
    {
        public string ACTIVITY_ID { get; set; }
        public string JOB_ID { get; set; }
        public DateTime START_TIME { get; set; }

        /// <summary>
        /// END_TIME defaults to 1 January 1900 rather than DateTime.MinValue, so an activity with
        /// no end set reports that date.
        /// </summary>
        private DateTime _dtEND_TIME = new DateTime(1900, 1, 1);

        public DateTime END_TIME
        {
            get { return _dtEND_TIME; }
            set { _dtEND_TIME = value; }
        }

        public string DESCRIPTION { get; set; }

        /// <summary>
        /// Starts as an empty list, so it is non-null unless the setter assigns null.
        /// </summary>
        private List<JobArchivHeftInfo> _JobArchivHeftInfos = new List<JobArchivHeftInfo>();

        public List<JobArchivHeftInfo> JobArchivHeftInfos
        {
            get { return _JobArchivHeftInfos; }
            set { _JobArchivHeftInfos = value; }
        }

    }

}
