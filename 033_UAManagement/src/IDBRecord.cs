/*
 * Generic holder for a record's primary key, plus event-argument classes that carry an object or a
 * key to event handlers. The Cancel variants derive from CancelEventArgs, so handlers can set
 * Cancel.
 */
using System;

namespace UAManagement
{
	public class IDBRecord<T> where T : new()
	{
		private T _PKey;
		public T PKey
		{
			get { return _PKey; }
			set { _PKey = value; }
		}

		public IDBRecord()
		{
			// For value types default(T) is non-null and is used as is; for reference types it is
			// null, so a fresh T is built and PKey never starts as null.
			this._PKey = default(T) != null ? default(T) : new T();
		}
	}




	public class CreatedEventArgs<IObjectInfo> : EventArgs
	{
		public IObjectInfo info;

		public CreatedEventArgs(IObjectInfo info)
		{
			this.info = info;
		}
	}


	public class CancelCreatedEventArgs<IObjectInfo> : System.ComponentModel.CancelEventArgs
	{
		public IObjectInfo info;

		public CancelCreatedEventArgs(IObjectInfo info)
		{
			this.info = info;
		}
	}


	public class CancelModifiedEventArgs<IObjectInfo> : System.ComponentModel.CancelEventArgs
	{
		private IObjectInfo info;

		public CancelModifiedEventArgs(IObjectInfo info)
		{
			this.info = info;
		}
	}




	public class ModifiedEventArgs<IObjectInfo> : EventArgs
	{
		private IObjectInfo info;
		public ModifiedEventArgs(IObjectInfo info)
		{
			this.info = info;
		}
	}


	public class CancelDeletedEventArgs<IDBRecordKey> : System.ComponentModel.CancelEventArgs
	{
		private IDBRecordKey key;
		public CancelDeletedEventArgs(IDBRecordKey key)
		{
			this.key = key;
		}
	}





	public class DeletedEventArgs<IDBRecordKey> : System.ComponentModel.CancelEventArgs
	{
		private IDBRecordKey key;
		public DeletedEventArgs(IDBRecordKey key)
		{
			this.key = key;
		}
	}

}
