using System;
using System.Xml.Serialization;

namespace UAManagement.Wiedervorlage
{
  /// <summary>
  /// Die Basisklasse für den OUTPUT (InfoObjekt) alle Klassen der SysWiedervorlage
  /// normale SysWiedervorlage
  /// und die SysWiedervorlageArc
  /// </summary>
  public class SysWiderVorlageBaseKeyLessInfo : IManageInfo
  {
    /// <summary>
    /// Datum
    /// </summary>
    public DateTime WV_DATUM { get; set; }
    /// <summary>
    /// An
    /// </summary>
    public String AN_WEN { get; set; }
    /// <summary>
    /// Empfaengerart
    /// </summary>
    public int EMPFAENGERART { get; set; }
    /// <summary>
    /// Betreff
    /// </summary>
    public String BETREFF { get; set; }
    /// <summary>
    /// Von wem
    /// </summary>
    public String VON_WEM { get; set; }

    /// <summary>
    /// Mandantnr
    /// </summary>
    public int MANDANTNR { get; set; }
    /// <summary>
    /// Kanzlei
    /// </summary>
    public int KANZLEI { get; set; }
    /// <summary>
    /// Betrieb
    /// </summary>
    public int BETRIEBNR { get; set; }
    /// <summary>
    /// Fibu
    /// </summary>
    public int FIBU { get; set; }
    /// <summary>
    ///  Modul
    /// </summary>
    public int MODUL { get; set; }
    /// <summary>
    /// Info
    /// </summary>
    public String INFO { get; set; }

    /// <summary>
    /// Excluded from XML serialization, so the status is never sent over the wire and is lost on a
    /// serialize and deserialize round trip.
    /// </summary>
    [XmlIgnore]
    public SysWiedervorlage.Status STATE
    {
      get;
      set;
    }

    /// <summary>
    /// Not serialized, so a receiver of the XML never sees the error; it is only available to
    /// callers in the same process.
    /// </summary>
    [XmlIgnore]
    public CManageError Error
    {
      get;
      set;
    }
  }

  /// <summary>
  /// Basisklasse für SysWiedervorlage und SysWiedervorlageArc (InfoObjekt)
  /// </summary>
  public class SysWiedervorlageBaseInfo : SysWiderVorlageBaseKeyLessInfo
  {
    /// <summary>
    /// Key der SysWiedervorlage
    /// </summary>
    public String UID { get; set; }

    /// <summary>
    /// HeftID
    /// </summary>
    public String HEFT_ID { get; set; }
  } // Klasse

  /// <summary>
  /// logische Ansicht der Tabelle SysWiedervorlage (InfoObjekt)
  /// </summary>
  public class SysWiedervorlageInfo : SysWiedervorlageBaseInfo
  {

  } // klasse

  /// <summary>
  /// logische Ansicht der Tabelle SysWiedervorlageArc (InfoObjekt)
  /// </summary>
  public class SysWiedervorlageArcInfo : SysWiedervorlageBaseInfo
  {
    /// <summary>
    /// DatumsStempel stellt das Archivierungsdatum dar
    /// </summary>
    public DateTime DATUMSTEMPEL { get; set; }
  }// Klasse


  /// <summary>
  /// Ergebnis OUTPUT für GetSysWiedervorlagen
  /// </summary>
  public class SysWiedervorlageInfos : IManageInfo
  {
    /// <summary>
    /// Each array entry is written as its own "Data" element directly under the root, with no
    /// wrapping array element. A null array writes no elements at all.
    /// </summary>
    [XmlElement(ElementName = "Data")]
    public SysWiedervorlageInfo[] Result { get; set; }

    /// <summary>
    /// Kept out of the XML like the error on the single info, so an error in a query result never
    /// travels with the result list.
    /// </summary>
    [XmlIgnore]
    public CManageError Error
    {
      get;
      set;
    }
  }
}
