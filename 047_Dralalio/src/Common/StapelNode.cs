using System;
using System.Collections.Generic;

using Infragistics.Win.UltraWinTree;

namespace Dralalio.Common
{
  /// <summary>
  /// Tree node for a batch. The counters are plain stored values, not derived from the child nodes.
  /// </summary>
  public class StapelNode : UANode, IEventNode 
  {
    private int m_iMappenCounter = 0;
    private int m_iDokCounter;
    private int m_iHeftCounter;

    private string m_IDBUId;

    public StapelNode()
      : base()
    {
    }
    /// <value>as System.Int32</value>
    /// <returns>die aktuelle Anzahl der Mappen</returns>
    public int MappenCounter
    {
      get { return m_iMappenCounter; }
      set { m_iMappenCounter = value; }
    }
    /// <value>as System.Int32</value>
    public int HeftCounter
    {
      get { return m_iHeftCounter; }
      set { m_iHeftCounter = value; }
    }
    /// <value>as System.Int32</value>
    public int DokCounter
    {
      get { return m_iDokCounter; }
      set { m_iDokCounter = value; }
    }

    #region IEventNode Member

    /// <value>as System.String</value>
    /// <returns>die DB ID vom aktuellen Knoten</returns>
    public string DBUId
    {
      get { return m_IDBUId; }
      set { m_IDBUId = value; }
    }
    /// <value>as System.String</value>
    /// <returns>den Text vom aktuellen Knoten, im UA ist der Text auch immer der Name</returns>
    public string NodeName
    {
      get { return this.Text; }
    }
    /// <value>as System.Int32</value>
    /// <returns>die aktuelle Anzahl der Kindknoten</returns>
    public int ChildCount
    {
      // Counts direct children only, not nodes further down.
      get { return this.Nodes.Count; }
    }
    /// <returns>an den Knotentyp anhand von <see cref="Dralalio.Common.UAContainerType"/> zurückgeliefert</returns>
    public Dralalio.Common.UAContainerType EventNodeType
    {
      // Fixed per node class; callers tell node kinds apart by this value.
      get { return UAContainerType.Stack; }
    }
    #endregion
  }

}
