// Part of CdatevXMLExportSettings (draft of the DATEV helper, taken over here): the period helpers of
// the DATEV "Unternehmen online" XML export that the thumbnail control of 037 calls before exporting
// (UAThmbCtrl.SepaCsvDatevXmlExport.cs / .DatevConnectAndJobServer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dralalio.UACommonUD.FileConnectors.Datev.Models;
using UAManagement.Capture;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML
{
    public partial class CdatevXMLExportSettings
    {
        /// <summary>
        /// Month and year of a booking period stored as MYYYY or MMYYYY ("32024" gives ("03",
        /// "2024")); any other value gives two empty strings.
        /// </summary>
        public static Tuple<string, string> GetMonthYearFromStrBuPeriod(string strBuPeriode)
        {
            string s = (strBuPeriode ?? "").Trim();
            int n;
            if (!int.TryParse(s, out n))
                return Tuple.Create("", "");
            if (s.Length == 5)
                return Tuple.Create("0" + s.Substring(0, 1), s.Substring(1, 4));
            if (s.Length == 6)
                return Tuple.Create(s.Substring(0, 2), s.Substring(2, 4));
            return Tuple.Create("", "");
        }

        /// <summary>
        /// Checks the document dates of the selection (stack, folders or documents, whichever is
        /// given) against the booking period: Item1 lists the documents dated outside the period
        /// (empty when there are none), Item2 holds the selected documents dated inside it.
        /// </summary>
        public static Tuple<string, List<CCapUDDocument>> GetDatevExportWarnTxt(UAManagement.Context.CBaseSystemContext context, int nMonth, int nYear, CStack stack, List<CFolder> folders, List<CCapUDDocument> docs)
        {
            List<CCapUDDocument> lstInPeriod = new List<CCapUDDocument>();
            if (nMonth <= 0 || nYear <= 0)
                return Tuple.Create("", lstInPeriod);

            NodeType nodeType;
            List<string> ids;
            IEnumerable<CCapUDDocument> selected;
            if (stack != null)
            {
                nodeType = NodeType.STAPEL;
                ids = new List<string> { stack.Guid };
                selected = stack.ItemCollection.OfType<CFolder>().SelectMany(f => f.ItemCollection.OfType<CCapUDDocument>());
            }
            else if (folders != null && folders.Count > 0)
            {
                nodeType = NodeType.MAPPE;
                ids = folders.Where(f => f != null).Select(f => f.Guid).ToList();
                selected = folders.Where(f => f != null).SelectMany(f => f.ItemCollection.OfType<CCapUDDocument>());
            }
            else if (docs != null && docs.Count > 0)
            {
                nodeType = NodeType.HEFTUNG;
                ids = docs.Where(d => d != null).Select(d => d.Guid).ToList();
                selected = docs.Where(d => d != null);
            }
            else
                return Tuple.Create("", lstInPeriod);

            int nBuPeriode = nMonth * 10000 + nYear;
            string sConn = context.ConContext.ConnStrUD;
            List<DatevExportCheckPeriodEntry> beyond = CDatevXMLonline_Helper.GetListDatevExports(ids, nodeType, nBuPeriode, true, sConn);
            if (beyond.Count == 0)
                return Tuple.Create("", lstInPeriod);

            HashSet<string> inPeriod = new HashSet<string>(CDatevXMLonline_Helper.GetListDatevExports(ids, nodeType, nBuPeriode, false, sConn).Select(e => e.HeftId));
            lstInPeriod.AddRange(selected.Where(d => inPeriod.Contains(d.Guid)));

            Dictionary<string, string> names = selected.GroupBy(d => d.Guid).ToDictionary(g => g.Key, g => g.First().Name);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Die Auswahl enthält Heftungen, deren Belegdatum nicht im Buchungszeitraum {0:00}/{1} liegt:", nMonth, nYear));
            foreach (DatevExportCheckPeriodEntry e in beyond)
            {
                string sName;
                names.TryGetValue(e.HeftId, out sName);
                sb.AppendLine(string.Format("'{0}' (ID: {1}) Belegnummer: {2}, Belegdatum: {3}", sName, e.HeftId, e.Belegnummer, e.Datum));
            }
            return Tuple.Create(sb.ToString(), lstInPeriod);
        }
    }
}
