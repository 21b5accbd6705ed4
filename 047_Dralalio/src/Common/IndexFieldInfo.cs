/*
 * TreeItem pairs a NodeIndex with an Entry; IndexFieldInfo holds a Name, four integers Xa, Ya, Xe,
 * Ye, an integer Art, and tree or list entries.
 */
using System.Collections.Generic;

namespace Dralalio.Common
{
	public struct TreeItem
	{
		private string nodeIndex;
		private string entry;
		public string NodeIndex { get => nodeIndex; set => nodeIndex = value; }
		public string Entry { get => entry; set => entry = value; }
	}
	public struct IndexFieldInfo
	{
		private int xa;
		private int ya;
		private int xe;
		private int ye;
		private string name;
		private int art;
		/// <summary>
		/// Copying the struct copies only these list references, so copies share the same lists; a
		/// default instance holds null lists.
		/// </summary>
		private List<TreeItem> treeItems;
		private List<string> listItems;

		public int Ye { get => ye; set => ye = value; }
		public int Xe { get => xe; set => xe = value; }
		public int Ya { get => ya; set => ya = value; }
		public int Xa { get => xa; set => xa = value; }
		public string Name { get => name; set => name = value; }
		public int Art { get => art; set => art = value; }
		public List<TreeItem> TreeItems { get => treeItems; set => treeItems = value; }
		public List<string> ListItems { get => listItems; set => listItems = value; }
	}
}
