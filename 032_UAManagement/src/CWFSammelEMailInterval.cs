/*
 * Holds a time-of-day string and an integer day interval as settings.
 */
using System.Data.Odbc;
using Newtonsoft.Json;

public class CWFSammelEMailInterval
{
    public string TimeOfDay { get; set; }
    public int DayInterval { get; set; }
}
