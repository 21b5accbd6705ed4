/*
 * Event data for a changed document: it adds a UID, a document-container action and the changed
 * pages to the base container-change arguments. Only the two constructors that take pages fill
 * ChangedPages; the others leave it null.
 */
using Dralalio.UACommonUD;

namespace Dralalio.Common
{
	public class DocChangedEventArgs : ContainerChangedEventArgs
	{
		private string _UID;
		private PageChangedEventArgs[] _ChangedPages;
		public string UID
		{
			set { _UID = value; }
			get { return _UID; }
		}

		public DOCUMENT_CONTAINER_ACTION DocumentContainer_Action
        {
			set { _DOCContaner_Action = value; }
			get { return _DOCContaner_Action; }
        }
		/// <summary>
		/// Starts at NONE, so every constructor except the first leaves the action at NONE.
		/// </summary>
		private DOCUMENT_CONTAINER_ACTION _DOCContaner_Action = DOCUMENT_CONTAINER_ACTION.NONE;

		public DocChangedEventArgs(CONTAINER_ACTION action, DOCUMENT_CONTAINER_ACTION docContainer_Action, string uid) : base(action)
		{
			_DOCContaner_Action = docContainer_Action;
			_UID = uid;
		}
		public DocChangedEventArgs(CONTAINER_ACTION action, string uid) : base(action)
		{
			_UID = uid;
		}
		public DocChangedEventArgs(CONTAINER_ACTION action, string uid, PageChangedEventArgs[] changedPages) : base(action)
		{
			_UID = uid;
			_ChangedPages = changedPages;
		}

		public DocChangedEventArgs(CONTAINER_ACTION action, string uid, PageChangedEventArgs changedPage) : base(action)
		{
			_UID = uid;
			// The single page goes into a one-element array, the same shape as the array-taking
			// overload.
			_ChangedPages = new PageChangedEventArgs[1];
			_ChangedPages[0] = changedPage;
		}

		public PageChangedEventArgs[] ChangedPages
		{
			set { _ChangedPages = value; }
			get { return _ChangedPages; }
		}

	}
}
