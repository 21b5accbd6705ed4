using System;

using Infragistics.Win.UltraWinTree;
using UAManagement;
namespace Dralalio.Common
{
  /// <summary>
  /// Repräsentiert ein Treeview-Mappen-Knoten im Client-Element
  /// </summary>
  public class FolderNode : UANode, IEventNode
  {
    public FolderNode() : base() { }
    /// <summary>
    /// New folders start as GELB until a type is assigned.
    /// </summary>
    private FolderTypes _folderType = FolderTypes.NORMAL;
    public FolderTypes FolderType
    {
      get { return _folderType; }
      set { _folderType = value; }
    }
    /// <value>True wenn die MappenEntität nicht vollständig geladen werden konnte sonst False</value>
    /// <returns>True wenn die MappenEntität nicht vollständig geladen werden konnte sonst False</returns>
    public bool HasError { get; set; }

    private string m_IDBUId;
    /// <value>as System.String</value>
    /// <returns>die DB Id vom aktuellen Knoten, in UA ist die DB Id immer ein GUID</returns>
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
      get { return this.Nodes.Count; }
		}
		/// <value>as System.Int32</value>
		/// <returns>die aktuelle Anzahl der Dokumentknoten</returns>
		public int DocCount
		{
			// Sums the direct children of each child node. Example: two children holding 3 and 4
			// nodes give 7. Nodes placed directly under the folder are not counted.
			get
			{
				int iCount = 0;
        foreach (UltraTreeNode node in this.Nodes)
          iCount += node.Nodes.Count;

				return iCount;
			}

		}
    /// <returns>an den Knotentyp anhand von <see cref="Dralalio.Common.UAContainerType"/> zurückgeliefert</returns>
    public UAContainerType EventNodeType
    {
      get { return UAContainerType.Folder; }
    }

		/// <summary>
		/// True as soon as one direct child is hidden. An empty folder gives false.
		/// </summary>
		public bool HasFiltered
		{
			get
			{
				if ( this.Nodes.Count != 0 ) {					
						foreach(var n in this.Nodes)
						{
						  if (!((UltraTreeNode)n).Visible)
						    return true;
						}
				}
				return false;
			}
		}
        /// <summary>
        /// Stored flag, not computed from the child nodes.
        /// </summary>
        private bool _bHasLocked = false;
        public bool HasLocked
        {
            get { return _bHasLocked; }
            set { _bHasLocked = value; }
        }
  }
}
