/*
 * Plain data shapes: a response holding two lists of entries, each entry three strings.
 */
using System.Collections.Generic;

namespace Dralalio.UACommonUD.FileConnectors.Datev.Models
{
    public class DatevExportCheckPeriodResponse
    {
        /// <summary>
        /// Neither list is initialized, so both stay null until assigned.
        /// </summary>
        public List<DatevExportCheckPeriodEntry> WithinPeriod { get; set; }
        public List<DatevExportCheckPeriodEntry> BeyondPeriod { get; set; }
    }
    public class DatevExportCheckPeriodEntry
    {
        public string HeftId { get; set; }
        public string Belegnummer { get; set; }
        public string Datum { get; set; }

    }
}
