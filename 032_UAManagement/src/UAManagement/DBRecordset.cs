/*
 * Provides a generic base for keyed database records reached over an ODBC connection, along with
 * the event-argument types it raises. A derived recordset supplies the SQL work through five
 * abstract hooks. The public Create, Modify, Delete, GetByKey and Filter wrappers open the
 * connection if needed and then call those hooks. The three write operations raise a cancellable
 * before-event and an after-event around the hook. InsertOrUpdate instead picks insert or modify
 * by first looking the key up.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace UAManagement
{
	/// <summary>
	/// Base for a record type whose primary key is of type T; the new() constraint lets the
	/// constructor build a default key.
	/// </summary>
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
			// A record built through this constructor starts with a fresh key, so PKey is non-null
			// until a caller assigns null, which matters to the null test in InsertOrUpdate.
			_PKey = new T();
		}
	}

	public class CreatedEventArgs<IObjectInfo> : EventArgs
	{
		public IObjectInfo info;
		public CreatedEventArgs(IObjectInfo info) {this.info = info;}
	}

	/// <summary>
	/// Handlers set Cancel to true to stop the pending insert; the info field exposes the record
	/// about to be created.
	/// </summary>
	public class CancelCreatedEventArgs<IObjectInfo> : System.ComponentModel.CancelEventArgs
	{
		public IObjectInfo info;
		public CancelCreatedEventArgs(IObjectInfo info) { this.info = info; }
	}

	public class CancelModifiedEventArgs<IObjectInfo> : System.ComponentModel.CancelEventArgs
	{
		private IObjectInfo info;
		public CancelModifiedEventArgs(IObjectInfo info) { this.info = info; }

	}


	public class ModifiedEventArgs<IObjectInfo> : EventArgs
	{
		private IObjectInfo info;
		public ModifiedEventArgs(IObjectInfo info) { this.info = info; }

	}


	public class CancelDeletedEventArgs<IDBRecordKey> : System.ComponentModel.CancelEventArgs
	{
		private IDBRecordKey key;
		public CancelDeletedEventArgs(IDBRecordKey key) { this.key = key; }
	}

	public class DeletedEventArgs<IDBRecordKey> : System.ComponentModel.CancelEventArgs
	{
		private IDBRecordKey key;
		public DeletedEventArgs(IDBRecordKey key) { this.key = key; }
	}

	/// <summary>
	/// Key must have a parameterless constructor and implement IDBRecordKey, and Info must be a
	/// record keyed by that same Key type.
	/// </summary>
	public abstract class CDBRecordset<Key,Info>  where Info : IDBRecord<Key> where Key : IDBRecordKey, new()
	{

		/// <summary>
		/// Outcome of every operation: an error flag, a message and the affected records as an
		/// array.
		/// </summary>
		public class Result
		{
			public Result(bool Error, string Message, Info[] Data)
			{
				this.Error = Error;
				this.Message = Message;
				this.Data = Data;
			}
			/// <summary>
			/// Wraps a single record in a one-element array, so a null record still yields
			/// Data.Length of 1.
			/// </summary>
			public Result(bool Error, string Message, Info Data)
			{
				this.Error = Error;
				this.Message = Message;
				this.Data = new Info[] {Data};
			}
			public bool Error;
			public string Message;
			public Info[] Data;
		}

		/// <summary>
		/// The public wrappers open the connection before calling these hooks, so implementations
		/// receive an open connection.
		/// </summary>
		protected abstract Result InsertRecord(Info info, OdbcConnection con);
		protected abstract Result ModifyRecord(Info info, OdbcConnection con);
		protected abstract Result DeleteRecord(Key key, OdbcConnection con);
		protected abstract Result SelectByKey(Key key, OdbcConnection con);
		protected abstract Result SelectByWhere(String sFilter, OdbcConnection con);

		/// <summary>
		/// Each event is raised only through its protected On method, which does nothing when no
		/// handler is attached.
		/// </summary>
		private event System.EventHandler<CancelCreatedEventArgs<Info>> BeforeCreated;
		protected void OnBeforeCreated(object sender, CancelCreatedEventArgs<Info> args)
		{
			if (BeforeCreated != null)
				this.BeforeCreated(sender, args);
		}


		private event System.EventHandler<CreatedEventArgs<Info>> AfterCreated;
		protected void OnAfterCreated(object sender, CreatedEventArgs<Info> args)
		{
			if (AfterCreated != null)
				this.AfterCreated(sender, args);
		}

		private event System.EventHandler<CancelModifiedEventArgs<Info>> BeforeModified;
		protected void OnBeforeModified(object sender, CancelModifiedEventArgs<Info> args)
		{
			if (BeforeModified != null)
				this.BeforeModified(sender, args);
		}
		private event System.EventHandler<ModifiedEventArgs<Info>> AfterModified;
		protected void OnAfterModified(object sender, ModifiedEventArgs<Info> args)
		{
			if (AfterModified != null)
				this.AfterModified(sender, args);
		}

		private event System.EventHandler<CancelDeletedEventArgs<Key>> BeforeDeleted;
		protected void OnBeforeDeleted(object sender, CancelDeletedEventArgs<Key> args)
		{
			if (BeforeDeleted != null)
				this.BeforeDeleted(sender, args);
		}


		private event System.EventHandler<DeletedEventArgs<Key>> AfterDeleted;
		protected void OnAfterDeleted(object sender, DeletedEventArgs<Key> args)
		{
			if (AfterDeleted != null)
				this.AfterDeleted(sender, args);
		}




		private Result test()
		{
			return new Result(true, "Hallo", default(Info));
		}

		/// <summary>
		/// Throws when con is null and opens a closed connection, then asks BeforeCreated handlers
		/// for permission before calling InsertRecord.
		/// </summary>
		public Result Create(Info info, OdbcConnection con)
		{
			if (con == null) throw new Exception("CreateRecord: Es existiert keine Instanz der OdbcConnection");
			if (con.State != ConnectionState.Open) con.Open();
			CancelCreatedEventArgs<Info> args = new CancelCreatedEventArgs<Info>(info);
			OnBeforeCreated(this, args);
			// A cancelled create returns null rather than a Result, so callers must check for null
			// before reading Error.
			if (args.Cancel) return null;
			Result mRes = InsertRecord(info, con);
			CreatedEventArgs<Info> after_args = new CreatedEventArgs<Info>(info);
			// AfterCreated fires whenever InsertRecord returns, even if its Result reports an
			// error.
			OnAfterCreated(this, after_args);
			return mRes;
		}

		public Result Modify(Info info, OdbcConnection con)
		{
			if (con == null) throw new Exception("ModifyRecord: Es existiert keine Instanz der OdbcConnection");
			if (con.State != ConnectionState.Open) con.Open();
			CancelModifiedEventArgs<Info> args = new CancelModifiedEventArgs<Info>(info);
			OnBeforeModified(this, args);
			if (args.Cancel) return null;
			Result mRes = ModifyRecord(info, con);
			ModifiedEventArgs<Info> after_args = new ModifiedEventArgs<Info>(info);
			OnAfterModified(this, after_args );
			return mRes;
		}

		public Result Delete(Key key, OdbcConnection con)
		{
			if (con == null) throw new Exception("DeleteRecord: Es existiert keine Instanz der OdbcConnection");
			if (con.State != ConnectionState.Open) con.Open();
			CancelDeletedEventArgs<Key> args = new CancelDeletedEventArgs<Key>(key);
			OnBeforeDeleted(this, args);
			if (args.Cancel) return null;
			Result mRes = DeleteRecord(key, con);
			DeletedEventArgs<Key> after_args = new DeletedEventArgs<Key>(key);
			OnAfterDeleted(this, after_args);
			return mRes;
		}

		/// <summary>
		/// Reads raise no events and pass straight to the hook after the connection checks.
		/// </summary>
		public Result GetByKey(Key key, OdbcConnection con)
		{
			if (con == null) throw new Exception("GetByKey: Es existiert keine Instanz der OdbcConnection");
			if (con.State != ConnectionState.Open) con.Open();
			return SelectByKey(key, con);
		}

		/// <summary>
		/// sFilter is handed to SelectByWhere unchanged.
		/// </summary>
		public Result Filter(String sFilter, OdbcConnection con)
		{
			if (con == null) throw new Exception("Filter: Es existiert keine Instanz der OdbcConnection");
			if (con.State != ConnectionState.Open) con.Open();
			return SelectByWhere(sFilter, con);
		}

		/// <summary>
		///  Diese Funktion sollte nur dazu verwendet werden um neue Datensätze zu hinzuzufügen wenn die Priamry Keys nicht gesetzt sind 
		///		Enthält der Info Ihre Primary Key , so wird dieser überprüft und ggf in einer Update Funktion eingefügt 
		///		andernfalls kann kein Primary Key enstehen 
		/// </summary>
		/// <param name="info">Entspricht der Info Klasse z.b SYS_USER_INFO die ein From DataRow enthalten muss </param>
		/// <param name="con">Verbindung zur Datenbank</param>
		/// <returns>Unabhängig ob Update oder Insert wird mR.Data eine Instanz Info enthalten</returns>
		public Result InsertOrUpdate(Info info, OdbcConnection con)
		{
			// Unlike Create and Modify, this path raises no before- or after-events, and any
			// exception becomes an error Result instead of propagating.
			try
			{
				if (con.State != ConnectionState.Open) con.Open();
				// A null key means no existing row can be matched, so the record is inserted
				// directly.
				if (info.PKey == null)
				{
					return InsertRecord(info, con);
				}
				else
				{
					Result mRes = SelectByKey(info.PKey, con);
					if (mRes.Error)
						return mRes;

					// Example: if SelectByKey returns one row, Data.Length is 1 and the record is
					// modified; zero rows means it is inserted.
					if (mRes.Data.Length > 0) // gibt es den Datensatz schon ?
					{
						return ModifyRecord(info, con);
					}
					else // gibt es den Datensatz noch nicht dann erzeuge ihn 
					{
						return InsertRecord(info, con);
					}
				}
			}
			catch (Exception err)
			{
				// The failing record is returned in Data together with the exception message.
				return new Result(true, err.Message, info);
			}
		}

	}
}
