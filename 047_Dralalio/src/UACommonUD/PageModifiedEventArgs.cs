/*
 * Wraps a page ID together with a PageChangedEventArgs, so a handler receives the full page change
 * details. The ID can be changed, but the wrapped arguments cannot be replaced.
 */
using System;

namespace Dralalio.UACommonUD
{
	public class PageModifiedEventArgs : EventArgs
	{
		#region Member

		private string _PageID;
		private PageChangedEventArgs _ChangedPage = null;

		#endregion

		#region Constructor

		public PageModifiedEventArgs(string PageID, PageChangedEventArgs args)
		{
			_ChangedPage = args;
			_PageID = PageID;
		}

		#endregion

		#region Properties

		public string PageID
		{
			get { return _PageID; }
			set { _PageID = value; }
		}

		public PageChangedEventArgs ChangedPage
		{
			get { return _ChangedPage; }
		}
		#endregion
	}
}
