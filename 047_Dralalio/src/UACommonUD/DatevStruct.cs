/*
 * DOUBLETTE holds one entry's id, name, isArc flag and infos text. The two-argument constructor
 * marks it isArc = true with empty infos, and the four-argument one sets all values.
 * UD_DOC_DOUBLETTE groups one document's booking data with its DOUBLETTE array.
 */
using System;

namespace Dralalio.UACommonUD
{
  public struct DOUBLETTE
  {
    public string id;
    public string name;
    public bool isArc;
    public string infos;

    // Für alle vorhanden und erzeugten
    public DOUBLETTE(string id, string name)
    {
      this.id = id;
      this.name = name;
      // Defaults for this constructor: isArc true and infos empty; callers needing other values
      // use the four-argument form.
      this.isArc = true;
      this.infos = "";
    }

    // Speziell für die nicht vorhandenen
    public DOUBLETTE(string id, string name, bool isArc, string infos)
    {
      this.id = id;
      this.name = name;
      this.isArc = isArc;
      this.infos = infos;
    }
  }

  public class UD_DOC_DOUBLETTE
  {
    public string MappenName;
    public string HeftId;
    public string HeftName;
    public Int32 HeftPos;
    public double Umsatz;
    public DateTime Belegdatum;
    public string BelegNr;
    public DOUBLETTE[] Doubletten;
    public UD_DOC_DOUBLETTE()
    {
    }
  }
}
