/*
 * Extends the container change arguments with a page UID, a file UID and a page-level action, so
 * one event reports both the container action and the page it concerns.
 */
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    public class PageChangedEventArgs : ContainerChangedEventArgs
    {
		#region member
		private string _PageUID;
		private string _FileUID;
		private PAGE_ACTION _DOK_ACTION;
		#endregion
		#region construction / destruction
        /// <summary>
        /// The container action goes to the base constructor; the page action and both UIDs are
        /// kept here and can be reassigned later.
        /// </summary>
        public PageChangedEventArgs(CONTAINER_ACTION containerAction, PAGE_ACTION docAction, string pageUID, string fileUID)
            : base(containerAction) { _PageUID = pageUID; _FileUID = fileUID; _DOK_ACTION = docAction; }
		#endregion
		#region properties
		public string PageUID
		{
			get { return _PageUID; }
			set { _PageUID = value; }
		}

        public string FileUID
        {
			get { return _FileUID; }
			set { _FileUID = value; }
        }

        public PAGE_ACTION Doc_Action
		{
			get { return _DOK_ACTION; }
			set { _DOK_ACTION = value; }
		}
		#endregion
	}
}
