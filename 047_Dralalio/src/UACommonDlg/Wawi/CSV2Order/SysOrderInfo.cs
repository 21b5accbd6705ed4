/*
 * Holds one order record as plain public read-write properties, with no validation or logic tying
 * the values together.
 */
using System;

namespace Dralalio.UACommonDlg.Wawi.CSV2Order;

public class SysOrderInfo
{
    public string ID { get; set; }

    /// <summary>
    /// Nullable, so a record can lack this date, while the int and double properties default to 0
    /// when never set.
    /// </summary>
    public DateTime? BESTELL_DATUM { get; set; }

    public string BESTELLER { get; set; }

    public double MENGE { get; set; }

    public string MENGE_ART { get; set; }

    /// <summary>
    /// Nothing here keeps PREIS_BRUTTO, MWST and PREIS_NETTO consistent with one another.
    /// </summary>
    public double PREIS_BRUTTO { get; set; }

    public double MWST { get; set; }

    public double PREIS_NETTO { get; set; }

    public string INT_ARTIKEL_NR { get; set; }

    public string INT_ARTIKEL_BEZ { get; set; }

    public string EXT_ARTIKEL_NR { get; set; }

    public string EXT_ARTIKEL_BEZ { get; set; }

    public string EAN { get; set; }

    public string PZN { get; set; }

    public string FIRMEN_ID { get; set; }

    public string ANGEBOT_HEFT_ID { get; set; }

    public int ERLEDIGT { get; set; }

    public int MANDNR { get; set; }

    public int BETRIEBNR { get; set; }

    public int KANZLEI { get; set; }

    public int FIBU { get; set; }

    public string ORIGIN { get; set; }
}
