/*
 * Keeps one document's index fields as name/value strings, keyed by the document's DocUID. Load
 * reads the stored rows through SysIndex into both the row array and the dictionary. GetIndexField
 * and SetIndexField then read and edit the dictionary, and Save or SaveAs write it back. Each
 * database method opens the connection if needed and clears _LastExceptions. It then stores any
 * exception there and returns false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Fibu;
using Dralalio.UACommon.ExtendedDocIndex;

namespace Dralalio.UACommon
{
	public class SysIndexCollection : IExtendedDocIndex, IDictionaryDocIndex<string>
	{
		/// <summary>
		/// Name-to-value map that Load fills, SetIndexField edits, and Save and SaveAs write out.
		/// </summary>
		protected Dictionary<string, string> _IndexDict;
		// output data
		protected SysIndexInfoBase[] _RowCollection;
		
		/// <summary>
		/// Holds only the exceptions of the latest database call, because each call clears it
		/// first.
		/// </summary>
		protected List<Exception> _LastExceptions;
		
		public SysIndexCollection(CSystemContext systemContext, string docUID)
			: base(systemContext.Data.GetBaseSystemContext(), docUID)
		{
			_RowCollection = new SysIndexInfoBase[0];
			_LastExceptions = new List<Exception>();
			_IndexDict = new Dictionary<string, string>();
		}

		#region implementation of IExtendedDocIndex

		public override bool Delete(System.Data.Odbc.OdbcConnection conn)
		{
			if(conn.State != System.Data.ConnectionState.Open)
				conn.Open();

			bool saved = true;
			_LastExceptions.Clear();
			try 
			{
				//delete all sys-version
				UAManagement.Fibu.SysIndex.DeleteByHeft(this.DocUID, conn);
			}
			catch(Exception ex)
			{
				saved = false;
				_LastExceptions.Add(ex);
			}

			return saved;
		}


		public override bool Load(System.Data.Odbc.OdbcConnection conn)
		{
			if(conn.State != System.Data.ConnectionState.Open)
				conn.Open();

			bool loaded = true;
			_LastExceptions.Clear();
			try 
			{
				_IndexDict.Clear();

				this._RowCollection = SysIndex.GetAllByHeftID(this.DocUID, conn );
				foreach(SysIndexInfoBase rowBase in this._RowCollection)
				{
					// A duplicate NAME makes Add throw, so Load returns false with the dictionary
					// only partly filled and _RowCollection already replaced.
					_IndexDict.Add(rowBase.NAME, rowBase.WERT);
				}
				
			}
			catch(Exception ex)
			{
				loaded = false;
				_LastExceptions.Add(ex);
			}

			return loaded;
		}


		public override bool Save(OdbcConnection conn)
		{
			if(conn.State != System.Data.ConnectionState.Open)
				conn.Open();

			bool saved = true;
			_LastExceptions.Clear();
			try 
			{
				SysIndex.SaveToDB(this._IndexDict, this.DocUID, conn);
			}
			catch(Exception ex)
			{
				saved = false;
				_LastExceptions.Add(ex);
			}

			return saved;
		}

		public override bool SaveAs(OdbcConnection conn, string sDocUID)
		{
			if(conn.State != System.Data.ConnectionState.Open)
				conn.Open();

			bool saved = true;
			_LastExceptions.Clear();
			try 
			{
				// Writes the in-memory values under sDocUID; this object's DocUID stays the same.
				SysIndex.SaveToDB(this._IndexDict, sDocUID, conn);
			}
			catch(Exception ex)
			{
				saved = false;
				_LastExceptions.Add(ex);
			}

			return saved;
		}

		// Added for the build (abstract in IExtendedDocIndex): copies the stored rows of this
		// document to sNewUID, like SaveAs does with the loaded values.
		public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
		{
			if(conn.State != System.Data.ConnectionState.Open)
				conn.Open();

			bool copied = true;
			_LastExceptions.Clear();
			try
			{
				Dictionary<string, string> stored = new Dictionary<string, string>();
				// Reads from the database rather than _IndexDict, so unsaved SetIndexField changes
				// are not copied; with duplicate names the last row wins.
				foreach(SysIndexInfoBase rowBase in SysIndex.GetAllByHeftID(this.DocUID, conn))
					stored[rowBase.NAME] = rowBase.WERT;
				SysIndex.SaveToDB(stored, sNewUID, conn);
			}
			catch(Exception ex)
			{
				copied = false;
				_LastExceptions.Add(ex);
			}

			return copied;
		}


		#endregion

		#region implementation IDictionaryDocIndex<string>

		public string GetIndexField(string fieldName)
		{
			string retString = "";

			bool isOk = true;
			// A missing name yields string.Empty rather than the out value.
			isOk= _IndexDict.TryGetValue(fieldName, out retString);
			if(isOk)
				return retString;
			else
				return string.Empty;
		}


		public void SetIndexField(string fieldName, string fieldValue)
		{
			// Remove does nothing for an absent key, so this pair inserts a new field or replaces
			// an existing one.
			_IndexDict.Remove(fieldName);
			_IndexDict.Add(fieldName, fieldValue);
		}

		#endregion
	}
}
