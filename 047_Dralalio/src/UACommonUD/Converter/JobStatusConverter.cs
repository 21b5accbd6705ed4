using System;

using common_cs;

namespace  Dralalio.UACommonUD.Converter
{
    public class JobStatusConverter
    {
        /// <summary>
        /// Returns the German display text for each listed job state. Any other value gives an
        /// empty string, never null.
        /// </summary>
        public static string Convert(JobStatus jobState)
        {
            string result = string.Empty;
            switch(jobState)
            {
                case JobStatus.JOBSTATUS_RUNNING :
                    result = "Wird Ausgeführt";
                    break;
                case JobStatus.JOBSTATUS_FINISHED :
                    result = "Fertiggestellt";
                    break;
                case JobStatus.JOBSTATUS_REINIT :
                    result = "Reinitialisiert";
                    break;
                case JobStatus.JOBSTATUS_WAITING :
                    result = "Wartend";
                    break;
                case JobStatus.JOBSTATUS_ABORTED :
                    result = "Abgebrochen";
                    break;
                case JobStatus.JOBSTATUS_ERROR :
                    result = "Fehler";
                    break;
                case JobStatus.JOBSTATUS_COMPLETED:
                    result = "Abgeschlossen";
                    break;
            }

            return result;
        }
    }
}
