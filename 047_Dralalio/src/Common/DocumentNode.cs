using System;

using Infragistics.Win.UltraWinTree;

namespace Dralalio.Common
{
	/// <summary>
	/// Tree node for a document. The stat properties are stored integers; only LockedStat has
	/// documented values, 0 or 1.
	/// </summary>
	public class DocumentNode : UANode, IEventNode
	{
		#region Properites

		private int m_iLockedStat;
		private int m_iArchivStat;
		private int m_iExportFibuStat;
		private int m_iExportDMSStat = 0;

		#endregion
		/// <summary>
		/// Starts as an empty string, whereas StapelNode and FolderNode start with null.
		/// </summary>
		private string m_IDBUId = "";
		/// <value>as System.Int32</value>
		/// <returns>0=unlocked 1=locked</returns>
		public int LockedStat
		{
			get { return m_iLockedStat; }
			set { m_iLockedStat = value; }
		}
		public int ArchivStat
		{
			get { return m_iArchivStat; }
			set { m_iArchivStat = value; }
		}

		public int ExportFibuStat
		{
			get { return m_iExportFibuStat; }
			set { m_iExportFibuStat = value; }
		}

		public int ExportDMSStat
		{
			get { return m_iExportDMSStat; }
			set { m_iExportDMSStat = value; }
		}

		/// <summary>
		/// Liefert den Text für das Tipinfo des Knotens, wenn der Eintrag im UltraTreeDB definiert ist, falls nicht eigenen Text vorher angeben
		/// </summary>
		private string _TipInfoText = "";
		public string TipInfoText
		{
			get
			{
				return _TipInfoText;
			}
			set
			{
				_TipInfoText = value;
			}
		}

		/// <summary>
		/// Only a stored flag. Nothing in this class blocks deletion, so callers must check it
		/// themselves.
		/// </summary>
		private bool _bReadOnly = false;
		/// <summary>
		/// Knoten ist readonly und kann damit auch nicht aus der DMS gelöscht werden
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return _bReadOnly;
			}
			set
			{
				_bReadOnly = value;
			}
		}

		private bool _bThumbDocFix = false;
		/// <summary>
		/// True wenn der Knoten zu den Standarddokumenttypen gehört, die gedruckt werden können
		/// </summary>
		public bool ThumbDocFix
		{
			get
			{
				return _bThumbDocFix;
			}
			set
			{
				_bThumbDocFix = value;
			}
		}

		/// <summary>
		/// Starts at NONE until a caller sets a state.
		/// </summary>
		private Dralalio.UACommonUD.ThumbSLightState _LightState = Dralalio.UACommonUD.ThumbSLightState.NONE;
		/// <summary>
		/// Merker um das LockIcon im ThumbDoc zu zeichnen
		/// </summary>
		public Dralalio.UACommonUD.ThumbSLightState LightState
		{
			get
			{
				return _LightState;
			}
			set
			{
				_LightState = value;
			}
		}

		public DocumentNode() : base() { }
		#region IEventNode Member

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
		/// <returns>an den Knotentyp anhand von <see cref="Dralalio.Common.UAContainerType"/> zurückgeliefert</returns>
		public UAContainerType EventNodeType
		{
			// Fixed per node class; callers tell node kinds apart by this value.
			get { return UAContainerType.Document; }
		}
		#endregion
	}
}
