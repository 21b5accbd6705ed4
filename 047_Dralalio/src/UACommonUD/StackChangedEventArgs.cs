/*
 * Extends the container change arguments with a stack UID and an optional array of folder change
 * arguments. ToString gives a short label containing the UID.
 */
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    public class StackChangedEventArgs:ContainerChangedEventArgs
    {
		#region Members
		private string _UID;
		private FolderChangedEventArgs[] _ChangedFolders;
		#endregion

		#region Properties

		public string UID
		{
			get { return _UID; }
            set { _UID = value; }
        }

        #endregion

        #region Constructor

		/// <summary>
		/// Leaves ChangedFolders null, so readers must check for null before using the array.
		/// </summary>
		public StackChangedEventArgs(CONTAINER_ACTION action, string uid)
			: base(action)
		{
			_UID = uid;
		}
		public StackChangedEventArgs(CONTAINER_ACTION action, string uid, FolderChangedEventArgs[] changedFolders)
        : base(action)
    {
        _UID=uid;
        _ChangedFolders = changedFolders;
    }
		/// <summary>
		/// Wraps the single folder change in a one-element array, even when the argument is null.
		/// </summary>
		public StackChangedEventArgs(CONTAINER_ACTION action, string uid, FolderChangedEventArgs changedFolder)
			: base(action)
		{
			_UID = uid;
			_ChangedFolders = new FolderChangedEventArgs[1];
			_ChangedFolders[0] = changedFolder;

		}


		public FolderChangedEventArgs[] ChangedFolders
		{
			get { return _ChangedFolders; }
			set { _ChangedFolders = value; }
		}
		#endregion
		#region Methods

		public override string ToString()
		{
			return "StackChangedEventArgs UID:" + _UID;
		}
		#endregion
	}
}
