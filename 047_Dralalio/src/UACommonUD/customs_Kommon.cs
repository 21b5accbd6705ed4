/*
 * Defines the data shapes for the journal grid: a column description whose Visible defaults to
 * true and Unbounded to false, an observable collection of journal rows, and the row class itself.
 * The row is a plain property bag with no logic, and its comments group the properties by the
 * source each block is read from.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dralalio.UACommonUD
{
  /// <summary>
  /// Column Description für die Spaltenkonfiguration im Juornal (UltraGrid)
  /// </summary>
  public class JournalColumnDescription
  {
    /// <summary>
    /// Spaltenname in der Tabelle oder Collection
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Caption für die Spalte (DisplayLabel auf dem Client)
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// Type der Spalte
    /// </summary>
    public Type ObjectType { get; set; }

    /// <summary>
    /// Visible der Spalte (DisplayLayout im Client)
    /// </summary>
    public bool Visible { get; set; } = true;

    /// <summary>
    /// Unibounded der Spalte (Unibounded Total New Rows)
    /// </summary>
    public bool Unbounded { get; set; } = false;
  }

  /// <summary>
  /// All behaviour comes from ObservableCollection, so adding, removing, moving or replacing a row
  /// raises CollectionChanged. Changing a property of a row already in the collection raises
  /// nothing, because the row class does not implement INotifyPropertyChanged.
  /// </summary>
  public class Juornal_MAIN_SPLIT_OCollection: ObservableCollection<Juornal_MAIN_SPLIT_Row>
  {
    public Juornal_MAIN_SPLIT_OCollection()
    {
    }
  }
  /// <summary>
  /// Most value-type properties are nullable, so an absent source value stays null rather than
  /// becoming zero or a minimum date. The few that are not nullable are noted where they occur.
  /// </summary>
  public class Juornal_MAIN_SPLIT_Row
  {
    //From v_JOURNAL_ALL_MAIN_SPLIT
    public string HEFT_ID { get; set; }
    public string ARO { get; set; }
    public string A_NAME { get; set; }
    public DateTime? A_DATUM { get; set; }
    public string A_ZEIT { get; set; }
    public string UID_BASE { get; set; }
    public int? CHILD_COUNT { get; set; }
    public string MAIN_SPLIT_FLAG { get; set; }
    public string UID_THIS_DEL { get; set; }
    public string HAS_WE { get; set; }
    public int? SYS_STATUS { get; set; }
    public string WKZ { get; set; }
    public double? BRUTTO { get; set; }
    public double? NETTO { get; set; }
    public string SH { get; set; }
    public string BELEGFELD1 { get; set; }
    public DateTime? BELEGDATUM { get; set; }
    public long? KONTO { get; set; }
    public string KONTO_BEZ_ { get; set; }
    public string UST_ID { get; set; }
    public DateTime? FAELLIGKEIT { get; set; }
    public string SL_BU { get; set; }
    /// <summary>
    /// GKONTO is a nullable long here, whereas ZUGFeRDManager takes nGKonto as an int. Passing a
    /// row value there therefore needs a null check and a narrowing cast.
    /// </summary>
    public long? GKONTO { get; set; }
    public string GKONTO_BEZ_ { get; set; }
    public string BUTEXT { get; set; }
    public string KOST1 { get; set; }
    public string KOST_1_BEZ_ { get; set; }
    public string KOST2 { get; set; }
    public string KOST_2_BEZ_ { get; set; }
    public string KOSTMENGE { get; set; }
    public string BELEGFELD2 { get; set; }
    public double? MWST { get; set; }
    public int? BELEGART { get; set; }
    public int? SA { get; set; }
    public int? BKZ { get; set; }
    public DateTime? EING_DATUM { get; set; }
    public int? MW1 { get; set; }
    public double? MWST_BETRAG_1 { get; set; }
    public int? MW2 { get; set; }
    public double? MWST_BETRAG_2 { get; set; }
    public string KST { get; set; }
    public string KTR { get; set; }
    /// <summary>
    /// Unlike its neighbours, ZKZ is not nullable, so a row created without it holds 0.
    /// </summary>
    public int ZKZ { get; set; }
    public int? N_T { get; set; }
    public double? SK_PERCENT { get; set; }
    /// <summary>
    /// SK_SKONTOABZUG is a plain double and reads 0.0 when unset, while SK_PERCENT beside it can be
    /// null.
    /// </summary>
    public double SK_SKONTOABZUG { get; set; }
    public int? SK_T { get; set; }
    public int? RA { get; set; }
    public string BLZ { get; set; }
    public string BANKKONTO { get; set; }
    public string VERWENDUNGSZWECK { get; set; }
    public DateTime? SK_FRIST { get; set; }
    public string AUFTR_NR_ { get; set; }
    public int? UKNR { get; set; }
    public string SYS_STRING_01 { get; set; }
    public string SYS_STRING_02 { get; set; }
    public string SYS_STRING_03 { get; set; }
    public string SYS_STRING_04 { get; set; }
    public string SYS_STRING_05 { get; set; }
    public string SYS_STRING_06 { get; set; }
    public string SYS_STRING_07 { get; set; }
    public string SYS_STRING_08 { get; set; }
    public string SYS_STRING_09 { get; set; }
    public string SYS_STRING_10 { get; set; }
    /// <summary>
    /// SYS_DATUM_01 to 03 are non-nullable and default to DateTime.MinValue, whereas 04 and 05 can
    /// be null. Code that tests for a missing date must check each group differently.
    /// </summary>
    public DateTime SYS_DATUM_01 { get; set; }
    public DateTime SYS_DATUM_02 { get; set; }
    public DateTime SYS_DATUM_03 { get; set; }
    public DateTime? SYS_DATUM_04 { get; set; }
    public DateTime? SYS_DATUM_05 { get; set; }

    //From UUID_BU_SPLIT
    public int? BU_SPLIT_ID { get; set; }
    public int? BUCHFLAG { get; set; }
    public bool? BUCHFLAGSpecified { get; set; }
    public int? SPLITNR { get; set; }
    public string BU_SLPIT_GUID { get; set; }

    //From GuidWF
    public string WF_ID { get; set; }

    //From Beleg
    public string KUERZEL { get; set; }
    public DateTime? ERSTELLT { get; set; }

    //From MandantenArchiv
    public int? POS { get; set; }
    public string AROEXT { get; set; }
  }
}
