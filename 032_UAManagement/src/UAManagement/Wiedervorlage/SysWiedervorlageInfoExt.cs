/*
 * Adds string display fields and a nullable Mandant to the SysWiedervorlage info object.
 */
using System;
using System.Xml.Serialization;


namespace UAManagement.Wiedervorlage
{
  /// <summary>
  /// Erweiterte Klasse von SysWiedervorlage (InfoObjekt)
  /// </summary>
  public class SysWiedervorlageInfoExt : SysWiedervorlageInfo
  {

    public String EMPFAENGER_ANSICHT { get; set; }

    public String ERSTELLER_ANSICHT { get; set; }

    public String Status { get; set; }

    public String Mandantenname { get; set; }

    public String Bereich { get; set; }

    /// <summary>
    /// Nullable, so a missing value stays null instead of 0, unlike the inherited MANDANTNR.
    /// </summary>
    public int? Mandant { get; set; }
  }// Klasse


}
