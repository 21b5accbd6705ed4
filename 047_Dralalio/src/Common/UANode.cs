using System;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinTree;

namespace Dralalio.Common
{
	/// <summary>
	/// Cover class for any UltraTreeNode
	/// </summary>
	public class UANode : UltraTreeNode
	{
		/// <summary>
		/// Get or set the Text value. The Text of a node will be cleaned up in SET case.
		/// All wrong chracters will be replaced by ‘ ‘.
		/// Allowed: a-z A-Z 0-9 whitespace /-:.,#_"@üÜäÄöÖß€§()
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Each disallowed character becomes one space, so the length stays the same. A
				// null value makes Regex.Replace throw.
				base.Text = Regex.Replace(value, @"[^a-zA-Z0-9/\s-:.,#_""@üÜäÄöÖß€§)(]", " ");
			}
		}
		public UANode() : base() { }

	}

}
