/*
 * Maps each JobStatus value to a German display text through a static switch. For example,
 * Finished gives "Fertiggestellt" and Interupted gives "Abgebrochen".
 */
using System;

using common_cs;

namespace  Dralalio.UACommonUD.Converter
{
    public class JobStatusConverter
    {
        public static string Convert(JobStatus jobState)
        {
            // A value that matches no case returns the empty string set here, never null.
            string result = string.Empty;
            switch(jobState)
            {
                case JobStatus.InProgess:
                    result = "Wird Ausgeführt";
                    break;
                case JobStatus.Finished:
                    result = "Fertiggestellt";
                    break;
                case JobStatus.ReInitialize:
                    result = "Reinitialisiert";
                    break;
                case JobStatus.Idle:
                    result = "Wartend";
                    break;
                case JobStatus.Interupted:
                    result = "Abgebrochen";
                    break;
                case JobStatus.Error:
                    result = "Fehler";
                    break;
                case JobStatus.Completed:
                    result = "Abgeschlossen";
                    break;
            }

            return result;
        }
    }
}
