/*
 * Exports a supplier table (LIEFERANTEN from DsLieferanten) as CSV through the CSVExporter base.
 * The constructor stores the table next to the export settings, and GetSourceTable hands that same
 * table to the inherited Export. GetSourceColDescription describes 28 of its columns in a fixed
 * order. The table can be swapped through the Lieferanten property before exporting, because every
 * call reads the current field.
 */
using System.Collections.Generic;
using System.Data;
using DB = Dralalio.DB;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Exporter speziell für Kreditoren (= Kreditbuchung) 
    /// </summary>
    public class CSVExportPK : CSVExporter
    {
        /// <summary>
        /// Kreditoren
        /// </summary>
        private DB.DsLieferanten.LIEFERANTENDataTable _dtLieferanten;

        /// <summary>
        /// Kreditoren
        /// </summary>
        public DB.DsLieferanten.LIEFERANTENDataTable Lieferanten
        {
            get { return _dtLieferanten; }
            set { _dtLieferanten = value; }
        }
    
        #region construction

        /// <summary>
        /// Neither argument is checked. A null table only fails later, when GetSourceColDescription
        /// looks up columns on it or Export reads its Columns.
        /// </summary>
        public CSVExportPK(CSVExportSettings vbSettings, DB.DsLieferanten.LIEFERANTENDataTable dtLieferanten)
            : base(vbSettings)
        {
            _dtLieferanten = dtLieferanten;
        }

        #endregion

        /// <summary>
        /// konkrete Datentabelle bereitstellen
        /// </summary>
        /// <param name="bPreview">Vorschau?</param>
        /// <returns></returns>
        public override System.Data.DataTable GetSourceTable(bool bPreview)
        {
            // bPreview is ignored, so preview and real export see the same rows. The stored table
            // reference itself is returned, so rows added or changed on it before Export are what
            // gets written.
            return _dtLieferanten;
        }

        public override List<ColumnDescription> GetSourceColDescription()
        {
            List<ColumnDescription> colList = new List<ColumnDescription>();

            // The order of the Add calls fixes ColIndex below, so inserting an entry shifts the
            // index of every later one. The SA column gets special handling in the static Export:
            // a value of "1" is written as "D", anything else as "K".
            colList.Add(new ColumnDescription("Kontenkreis", "SA"));
            colList.Add(new ColumnDescription("KontoNr", "NR"));
            colList.Add(new ColumnDescription("Name", "FIRMENBEZ"));
            colList.Add(new ColumnDescription("Kurzbez", "BEZEICHNUNG"));
            colList.Add(new ColumnDescription("USt-ID", "U_ST_ID"));
            colList.Add(new ColumnDescription("SteuerNr", "STEUERNR"));
            colList.Add(new ColumnDescription("Straße", "STRASSE"));
            colList.Add(new ColumnDescription("Postfach", "POSTFACH"));
            colList.Add(new ColumnDescription("PLZ", "PLZ"));
            colList.Add(new ColumnDescription("LKZ", "LKZ"));
            colList.Add(new ColumnDescription("Ort", "ORT"));
            colList.Add(new ColumnDescription("Land", "LAND"));
            colList.Add(new ColumnDescription("Tel 1", "TEL1"));
            colList.Add(new ColumnDescription("Tel 2", "TEL2"));
            colList.Add(new ColumnDescription("FAX", "FAX"));
            colList.Add(new ColumnDescription("E-Mail", "EMAIL"));
            colList.Add(new ColumnDescription("BLZ 1", "BLZ"));            
            colList.Add(new ColumnDescription("Bankkonto 1", "BANKKONTO"));
            colList.Add(new ColumnDescription("IBAN 1", "IBAN"));
            colList.Add(new ColumnDescription("BLZ 2", "BLZ2"));
            colList.Add(new ColumnDescription("Bankkonto 2", "BANKKONTO2"));
            colList.Add(new ColumnDescription("IBAN 2", "IBAN2"));
            colList.Add(new ColumnDescription("KundenNr", "KUNDENNR"));
            colList.Add(new ColumnDescription("GKonto", "KONTO"));
            colList.Add(new ColumnDescription("Kost 1", "KOST_1"));
            colList.Add(new ColumnDescription("Kost 2", "KOST_2"));
            colList.Add(new ColumnDescription("Kostmenge", "KOST_WERT"));
            colList.Add(new ColumnDescription("W-IdNr", "W_IDNR"));

            // The 28 entries get ColIndex 0 to 27 in Add order, and each gets the DataColumn
            // looked up by its ColName. A name the table lacks leaves Column null rather than
            // throwing, because the DataColumnCollection string indexer returns null for unknown
            // names.
            for (int colIdx = 0; colIdx < colList.Count; colIdx++)
            {
                colList[colIdx].ColIndex = colIdx;
                colList[colIdx].Column = _dtLieferanten.Columns[colList[colIdx].ColName];
            }

            return colList;
        }
    }
}
