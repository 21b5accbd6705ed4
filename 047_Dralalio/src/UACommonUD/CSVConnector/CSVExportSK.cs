/*
 * Exports the general-ledger accounts table (KONTEN from DsKonten) as CSV through the CSVExporter
 * base. The constructor keeps the table next to the settings, GetSourceTable returns it unchanged
 * for the inherited Export, and GetSourceColDescription describes four of its columns in a fixed
 * order.
 */
using System.Collections.Generic;
using System.Data;
using DB = Dralalio.DB;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Exporter speziell für Sachkonten
    /// </summary>
    public class CSVExportSK : CSVExporter
    {
        /// <summary>
        /// Sachkonten
        /// </summary>
        private DB.DsKonten.KONTENDataTable _dtSachkonten;

        /// <summary>
        /// Sachkonten
        /// </summary>
        public DB.DsKonten.KONTENDataTable Sachkonten
        {
            get { return _dtSachkonten; }
            set { _dtSachkonten = value; }
        }
    
        #region construction

        public CSVExportSK(CSVExportSettings vbSettings, DB.DsKonten.KONTENDataTable dtSachkonten)
            : base(vbSettings)
        {
            _dtSachkonten = dtSachkonten;
        }

        #endregion

        /// <summary>
        /// konkrete Datentabelle bereitstellen
        /// </summary>
        /// <param name="bPreview">Vorschau?</param>
        /// <returns></returns>
        public override System.Data.DataTable GetSourceTable(bool bPreview)
        {
            // bPreview has no effect here. The stored table itself is returned, so a preview shows
            // exactly what Export writes.
            return _dtSachkonten;
        }

        public override List<ColumnDescription> GetSourceColDescription()
        {
            List<ColumnDescription> colList = new List<ColumnDescription>();

            colList.Add(new ColumnDescription("KontoNr", "NR"));
            colList.Add(new ColumnDescription("Beschreibung", "BESCHREIBUNG"));
            colList.Add(new ColumnDescription("KST", "KST"));
            colList.Add(new ColumnDescription("KTR", "KTR"));

            // Entries receive ColIndex 0 to 3 in Add order. A ColName that is not present in the
            // table leaves Column null instead of throwing.
            for (int colIdx = 0; colIdx < colList.Count; colIdx++)
            {
                colList[colIdx].ColIndex = colIdx;
                colList[colIdx].Column = _dtSachkonten.Columns[colList[colIdx].ColName];
            }

            return colList;
        }
    }
}
