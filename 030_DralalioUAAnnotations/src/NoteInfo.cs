/*
 * Plain data record for one note annotation: author, creation time, annotation type, bounds and
 * text.
 */
using System;
using System.Drawing;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
  public class NoteInfo
  {
    #region Properties
    public string Autor { get; set; }
    public DateTime CreationTime { get; set; }
    public ANNENUM Type { get; set; }
    public RectangleF Bounds { get; set; }
    public string Text { get; set; }
    #endregion

    /// <summary>
    /// True only for STEMP_TEXT, STEMP_EINGEGANGEN, MARKERSTIFT and PUSHPIN; every other type
    /// returns false.
    /// </summary>
    public bool IsTextSupportableType()
    {
      var t = Type;
      switch (t)
      {
        case ANNENUM.STEMP_TEXT:
        case ANNENUM.STEMP_EINGEGANGEN:
        case ANNENUM.MARKERSTIFT:
        case ANNENUM.PUSHPIN:
          return true;
      }
      return false;
    }
  }
}
