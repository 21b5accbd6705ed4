/*
 * Passes data to handlers before an archive step and lets them answer back. The document count and
 * index are fixed by the constructor and read-only. Cancel, Resume and UADocument can be written,
 * so a handler can change them.
 */
using System;
using Dralalio.Common;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
	/// <summary>
	/// Summary description for BeforeArchiveEventArgs.
	/// </summary>
	public class BeforeArchiveEventArgs : System.EventArgs 
	{
		private bool _cancel; 
		private bool _resume;
		private int _nDocCount;
		private UADocIndex _DocIndex;
		private UADocument _UADocument;

		public bool Resume
		{
			get {return _resume;}
			set {_resume = value;}
		}
		/// <summary>
		/// Returns the nDocCount given to the constructor.
		/// </summary>
		public int DocSiteCount
		{
			get {return _nDocCount;}
		}
		public UADocIndex DocIndex
		{
			get {return _DocIndex;}
		}
		public UADocument UADocument
		{
			get {return _UADocument;}
			set {_UADocument = value;}
		}
		public bool Cancel 
		{
			get
			{
				return _cancel; 
			}
			set
			{
				_cancel = value;
			}
		}
		/// <summary>
		/// Cancel and Resume start false, and UADocument stays null until someone sets it.
		/// </summary>
		public BeforeArchiveEventArgs(int nDocCount, UADocIndex docIndex)
		{
			_cancel = false; 
			_resume = false;
			_nDocCount = nDocCount;
			_DocIndex = docIndex;
		}
	}
}
