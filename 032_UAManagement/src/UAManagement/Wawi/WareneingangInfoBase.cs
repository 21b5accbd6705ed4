/*
 * Holds the goods-receipt fields shared by the live and archive tables. Wareneingang copies each
 * field from a reader row and writes each one back as a parameter of the same column name, except
 * DELETE_FLAG, which its mapping and INSERTs leave out. The DateTime fields start at
 * DateTime.MinValue; reading leaves BESTELL_DATUM and WE_DATUM there when the column is NULL, and
 * saving turns any value up to 1900-01-01 into that date. NETTO_PREIS, BRUTTO_PREIS and MWST are
 * doubles, although the reader parses them through decimal first.
 */
using System;
using UAManagement.Helpers;

namespace UAManagement.Wawi
{
    public class WareneingangInfoBase
    {
        public string ID_CSV2ORDER { get; set; }
        public DateTime EINLESE_DATUM { get; set; }
        public string EINLESER { get; set; }
        public string QUELLE { get; set; }
        public string INT_ARTIKEL_NR { get; set; }
        public string INT_ARTIKEL_BEZ { get; set; }
        public double MENGE { get; set; }
        public string MENGE_ART { get; set; }
        public double NETTO_PREIS { get; set; }
        public double BRUTTO_PREIS { get; set; }
        public double MWST { get; set; }
        public string EAN { get; set; }
        public string PZN { get; set; }
        public string EXT_ARTIKEL_NR { get; set; }
        public string EXT_ARTIKEL_BEZ { get; set; }
        public string IDENT1 { get; set; }
        public string IDENT2 { get; set; }
        public string IDENT3 { get; set; }
        public string IDENT4 { get; set; }
        public string IDENT5 { get; set; }
        public string IDENT6 { get; set; }
        public string IDENT7 { get; set; }
        public string IDENT8 { get; set; }
        public string IDENT9 { get; set; }
        public DateTime BESTELL_DATUM { get; set; }
        public DateTime WE_DATUM { get; set; }
        public string BESTELLER { get; set; }
        public string ORIGIN { get; set; }
        public string PARENT_UID { get; set; }
        public long INT_LIEFERANT { get; set; }
        public string EXT_LIEFERANT { get; set; }
        public int MANDNR { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
        public int FIBU { get; set; }
        public string WE_SCHEIN_NR {get; set; }
        public int DELETE_FLAG { get; set; }
    }
}
