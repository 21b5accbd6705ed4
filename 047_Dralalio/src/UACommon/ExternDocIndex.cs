/*
 * Keeps a document's extra named index values in memory and mirrors them to SYS_EXT_DOC_INDEX rows
 * keyed by document UID and source. Names are upper-cased on the Set/Get/Remove paths and on load.
 * Saving deletes the document's rows for its source and reinserts every entry, so the table ends
 * up matching the dictionary. The archive transfer methods move entries between this source and
 * ARCHIVE, and DB_CopyTo duplicates rows under a new UID in the database.
 */
using System;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement.Context;
using System.Data;
using UAManagement.Helpers;
using System.Data.Odbc;
using System.Collections.Generic;

namespace Dralalio.UACommon
{
	public class ExternDocIndex : IExtendedDocIndex, IArchiveTransfer, IInfoData<StringKeyValuePaarInfo[]>
	{
		/// <summary>
		/// Load, save and delete filter rows by this source; DB_CopyTo does not.
		/// </summary>
		protected DOC_SOURCE _Source;

		public ExternDocIndex(CBaseSystemContext baseSystemContext, string sDocUID, DOC_SOURCE source)
		    : base(baseSystemContext, sDocUID)
		{
            _Source = source;
		}

        private Dictionary<string, string> _ExternIndex = new Dictionary<string, string>();
        public Dictionary<string, string> ExternIndex
        {
            get
            {
                return _ExternIndex;
            }
            // Stores the given dictionary itself, so TransferToArchive and TransferFromArchive
            // leave two instances sharing one dictionary.
            set
            {
                _ExternIndex = value;
            }
        }

        public void SetExtIndex(string idxName, string idxValue)
		{
			// Upper-casing makes names case-insensitive: setting "Foo" then "FOO" updates one
			// entry.
			string key = idxName.ToUpper();
			if (_ExternIndex.ContainsKey(key))
			    _ExternIndex[key] = idxValue;
			else
				_ExternIndex.Add(key, idxValue);
		}

		public string GetExtIndex(string idxName)
		{
			string key = idxName.ToUpper();
			string ret;
            // Returns null for an unknown name rather than throwing.
            if (!_ExternIndex.TryGetValue(key, out ret))
               return null;
            return ret;
        }

		public void RemoveExtIndex(string idxName)
		{
			string key = idxName.ToUpper();
            _ExternIndex.Remove(key);
		}

		public bool LoadFromDB(CBaseSystemContext baseSysContext)
		{
			bool ret = false;
			using (OdbcConnection objConnection = new OdbcConnection(baseSysContext.ConContext.ConnStrUD))
			{
				objConnection.Open();
				ret = LoadFromDB(objConnection);
			}
			return ret;
		}

		public bool LoadFromDB(OdbcConnection conn)
		{
			// Replaces the dictionary instead of clearing it, so a dictionary shared with another
			// instance is left intact.
			_IsLoaded = true;
            _ExternIndex = new Dictionary<string, string>();
			OdbcCommand cmd = new OdbcCommand("select NAME, VALUE from SYS_EXT_DOC_INDEX where DOC_UID=? and SOURCE=?", conn);
			cmd.Parameters.AddWithValue("", DocUID);
			cmd.Parameters.AddWithValue("", (int)_Source);
			using (OdbcDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					// Names differing only by case collapse to one key, and Add then throws on the
					// second.
					_ExternIndex.Add(reader["NAME"].ToString().ToUpper(), reader["VALUE"].ToString());
				}
			}

			return true;
		}

        public bool SaveToDB(OdbcConnection conn)
        {
            // Delete-then-insert: entries removed from the dictionary disappear from the table,
            // and an empty dictionary leaves no rows.
            DeleteAllIndexEntriesFromDB(DocUID, conn, _Source);

            foreach (var idx in _ExternIndex)
            {
                OdbcCommand cmd = new OdbcCommand("insert into SYS_EXT_DOC_INDEX(DOC_UID,SOURCE,NAME,VALUE) VALUES(?,?,?,?)", conn);
                cmd.Parameters.AddWithValue("", DocUID);
                cmd.Parameters.AddWithValue("", (int)_Source);
                cmd.Parameters.AddWithValue("", idx.Key);
                cmd.Parameters.AddWithValue("", idx.Value);
                cmd.ExecuteNonQuery();
            }
            return true;
        }


        /// <summary>
        /// Same as SaveToDB(conn) but writes this instance's entries and source under another
        /// document UID; SaveAs uses it.
        /// </summary>
        private bool SaveToDB(OdbcConnection conn, string sDocUID)
        {
            DeleteAllIndexEntriesFromDB(sDocUID, conn, _Source);

            foreach (var idx in _ExternIndex)
            {
                OdbcCommand cmd = new OdbcCommand("insert into SYS_EXT_DOC_INDEX(DOC_UID,SOURCE,NAME,VALUE) VALUES(?,?,?,?)", conn);
                cmd.Parameters.AddWithValue("", sDocUID);
                cmd.Parameters.AddWithValue("", (int)_Source);
                cmd.Parameters.AddWithValue("", idx.Key);
                cmd.Parameters.AddWithValue("", idx.Value);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        public bool SaveToDB(CBaseSystemContext baseSysContext)
		{
			return SaveToDB(baseSysContext, DocUID);
		}

        public bool SaveToDB(CBaseSystemContext baseSystemContext, string sDocUID)
		{
			using (OdbcConnection objConnection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
			{
				objConnection.Open();
				SaveToDB(objConnection, sDocUID);
			}
			return true;
		}

		public static bool DeleteAllIndexEntriesFromDB(string sDocUID, OdbcConnection conn, DOC_SOURCE source = DOC_SOURCE.CAPTURE)
		{
			// Accepts a closed connection and opens it; the source defaults to CAPTURE when
			// omitted.
			if (conn.State != ConnectionState.Open) conn.Open();
			OdbcCommand cmd = new OdbcCommand("delete from SYS_EXT_DOC_INDEX where DOC_UID=? and SOURCE=?", conn);
			cmd.Parameters.AddWithValue("", sDocUID);
			cmd.Parameters.AddWithValue("", source);
			cmd.ExecuteNonQuery();
			return true;
		}

		public static bool DeleteAllIndexEntriesFromDB(string sDocUID, string sConn, DOC_SOURCE source = DOC_SOURCE.CAPTURE)
		{
			using (OdbcConnection conn = new OdbcConnection(sConn))
			{
				conn.Open();
				return DeleteAllIndexEntriesFromDB(sDocUID, conn, source);
			}
		}

        public override bool Load(OdbcConnection conn)
        {
            return LoadFromDB(conn);
        }

        public override bool Save(OdbcConnection conn)
        {
            return SaveToDB(conn);
        }

        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            return SaveToDB(conn, sDocUID);
        }

        public override bool Delete(OdbcConnection conn)
        {
            // Clears the in-memory entries first, so the instance is empty even if the delete then
            // throws.
            ExternIndex.Clear();
            return DeleteAllIndexEntriesFromDB(DocUID, conn, _Source);
        }

		public bool TransferToArchive(string archiveDocUID)
		{
			// Builds an ARCHIVE-source twin for the archive UID that shares this dictionary and
			// saves it on a fresh connection.
			ExternDocIndex ai = new ExternDocIndex(_BaseSystemContext, archiveDocUID, DOC_SOURCE.ARCHIVE);
			ai.ExternIndex = ExternIndex;
			return ai.SaveToDB(_BaseSystemContext);
		}

		public bool TransferFromArchive(string archiveDocUID)
		{
			using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
			{
				conn.Open();
				// Reads the entries stored under the archive UID with ARCHIVE source, adopts that
				// dictionary and saves it under this DocUID and this instance's source on the same
				// connection.
				ExternDocIndex ai = new ExternDocIndex(_BaseSystemContext, archiveDocUID, DOC_SOURCE.ARCHIVE);
				ai.LoadFromDB(conn);
				ExternIndex = ai.ExternIndex;
				return Save(conn);
			}
		}

        public StringKeyValuePaarInfo[] GetInfoData()
		{
			List<StringKeyValuePaarInfo> lstRet = new List<StringKeyValuePaarInfo>();
			if (_ExternIndex.Count > 0)
				foreach (var idx in _ExternIndex)
					lstRet.Add((new StringKeyValuePaarInfo { DicKey = idx.Key, DicValue = idx.Value }));
			// An empty index yields an empty array, not null.
			return lstRet.ToArray();
		}

        public void SetInfoData(StringKeyValuePaarInfo[] infoData)
		{
            // Keys are added as given, not upper-cased, so GetExtIndex finds only those already in
            // upper case; a repeated key makes Add throw.
            ExternIndex.Clear();
			if (infoData == null)
				throw new NullReferenceException("infoData is null.");
			foreach (var idx in infoData)
				ExternIndex.Add(idx.DicKey, idx.DicValue);
		}

        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            int numberOfRows = 0;
            // Counts rows for this DocUID across all sources; with none there is nothing to copy
            // and the copy counts as successful.
            using (OdbcCommand cmd = new OdbcCommand(@"select count(DOC_UID) from SYS_EXT_DOC_INDEX where DOC_UID =?", conn ))
            {
                cmd.Parameters.AddWithValue("", DocUID );
                object o = cmd.ExecuteScalar();
                if (!int.TryParse(o.ToString(), out numberOfRows))
                    numberOfRows = 0;
            }

            if (numberOfRows == 0)
                return true;

            // Copies every source's rows, keeping SOURCE, NAME and VALUE and swapping only
            // DOC_UID.
            string sHist_INS = @"insert into SYS_EXT_DOC_INDEX (
DOC_UID
,SOURCE
,NAME
,VALUE
) select ?,SOURCE, NAME,VALUE from SYS_EXT_DOC_INDEX where DOC_UID = ?";

            bool ret = false;
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sHist_INS, conn))
                {
                    cmd.Parameters.AddWithValue("", sNewUID);
                    cmd.Parameters.AddWithValue("", DocUID);
                    // Succeeds only if the insert wrote as many rows as were counted: 3 counted
                    // and 3 inserted gives true, 2 inserted gives false.
                    ret = (cmd.ExecuteNonQuery() == numberOfRows);
                }
            }
            catch (Exception ex)
            {
                // Any database error turns into a false result instead of an exception.
                string sLog = $@"Fehler in ExternDocIndex.DB_CopyTo.{Environment.NewLine}{ex}";
                ret = false;
            }
            return ret;
        }
	}
}
