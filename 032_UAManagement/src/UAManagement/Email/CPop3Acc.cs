/*
 * Maps e-mail account records between CPop3AccInfo objects and the SYS_POP3_ACCOUNTS table over an
 * ODBC connection the caller supplies, as the insert, update, delete and select overrides of
 * CDBRecordset. None of the methods open or close that connection. Each method runs one command
 * and wraps the outcome in a Result holding an error flag, the exception message (empty on
 * success) and the affected record or an array of records. Insert makes the new ID itself, and
 * SelectByKey builds a filter string for SelectByWhere. Because ODBC binds '?' placeholders by
 * position, the order of the AddWithValue calls must match the order of the columns in each SQL
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.Email {
	class CPop3Acc : CDBRecordset<CPop3AccKey, CPop3AccInfo> {
		// - Methods (Interface CDBRecordset)
		//   - Insert
		//   - Modify
		//   - Delete
		//   - Select
		protected override Result InsertRecord(CPop3AccInfo info, OdbcConnection con) {
			// The ID is a new GUID in "N" format: 32 hex digits with no hyphens, upper-cased here.
			// It is made before the try so it can be stored in the key after the insert succeeds.
			string id = System.Guid.NewGuid().ToString("N").ToUpper();
			try {
				// Each of the 33 columns gets one placeholder and one AddWithValue call below, in
				// the same order. The empty parameter names are never used to match placeholders.
				OdbcCommand cmd = new OdbcCommand(@"INSERT INTO SYS_POP3_ACCOUNTS (
                    ID, BESCHREIBUNG, NAME, PORT, IS_SSL, USER_NAME, USER_PASSWD, IS_IMAP, IMAP_FOLDER,
                    IMAP_FOLDER_MOVING_ACTIVE, IMAP_FOLDER_OK, IMAP_FOLDER_ERROR,
                    SMTP_HOST, SMTP_PORT, SMTP_IS_SSL, SMTP_USER_NAME, SMTP_USER_PASSWD, SMTP_EMAIL_FROM, SMTP_EMAIL_TO_OK, SMTP_EMAIL_TO_ERROR, SMTP_DEL_AFTER_FORWARD,
                    OAUTH_CLIENT_ID, OAUTH_TENANT_ID, OAUTH_REDIRECT_URI, OAUTH_MAIL_SCOPE, OAUTH_MSALV3_TOKEN, OAUTH_ENABLED,
                    OAUTH_SMTP_CLIENT_ID, OAUTH_SMTP_TENANT_ID, OAUTH_SMTP_REDIRECT_URI, OAUTH_SMTP_MAIL_SCOPE, OAUTH_SMTP_MSALV3_TOKEN, OAUTH_SMTP_ENABLED)
                    VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", con);
				cmd.Parameters.AddWithValue("", id);
				// Plain text columns receive an empty string instead of NULL when the property is
				// null.
				cmd.Parameters.AddWithValue("", (info.BESCHREIBUNG ?? ""));
				cmd.Parameters.AddWithValue("", (info.NAME ?? ""));
				cmd.Parameters.AddWithValue("", info.PORT);
				cmd.Parameters.AddWithValue("", info.SSL);
				cmd.Parameters.AddWithValue("", (info.USER_NAME ?? ""));
				cmd.Parameters.AddWithValue("", (info.USER_PASSWD ?? ""));
				cmd.Parameters.AddWithValue("", info.IS_IMAP);
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER ?? ""));
				cmd.Parameters.AddWithValue("", info.IMAP_FOLDER_MOVING_ACTIVE);
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER_OK ?? ""));
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER_ERROR ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_HOST ?? ""));
				cmd.Parameters.AddWithValue("", info.SMTP_PORT);
				cmd.Parameters.AddWithValue("", info.SMTP_IS_SSL);
				cmd.Parameters.AddWithValue("", (info.SMTP_USER_NAME ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_USER_PASSWD ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_FROM ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_TO_OK ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_TO_ERROR ?? ""));
				cmd.Parameters.AddWithValue("", info.SMTP_DEL_AFTER_FORWARD);
				// OAuth text values are passed as DBNull, so a null property is stored as SQL
				// NULL. The cast to object gives both operands of ?? a common type. SelectByWhere
				// reads NULL back as an empty string, so null does not survive a round trip.
				cmd.Parameters.AddWithValue("", info.OAUTH_CLIENT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_TENANT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_REDIRECT_URI ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_MAIL_SCOPE ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_MSALV3_TOKEN ?? (object)DBNull.Value);
				// SelectByWhere treats this column as enabled only when its value's text is "1".
				cmd.Parameters.AddWithValue("", info.OAUTH_ENABLED);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_CLIENT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_TENANT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_REDIRECT_URI ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_MAIL_SCOPE ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_MSALV3_TOKEN ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_ENABLED);
				// If this throws, the catch returns before the key below is set, so info keeps
				// whatever key it had.
				cmd.ExecuteNonQuery();
				// key of new record is set afterwards
				info.PKey = new CPop3AccKey();
				info.PKey.ID = id;
			} catch(Exception e) {
				return new Result(/*error=*/true, e.Message, info);
			}
			return new Result(/*error=*/false, "", info);
		}

		/// <summary>
		/// Overwrites every column except ID in the row whose ID equals info.PKey.ID. The
		/// affected-row count is not checked, so an ID that matches no row still gives a non-error
		/// Result.
		/// </summary>
		protected override Result ModifyRecord(CPop3AccInfo info, OdbcConnection con) {
			try {
				OdbcCommand cmd = new OdbcCommand(@"UPDATE SYS_POP3_ACCOUNTS SET
                    BESCHREIBUNG = ?, NAME = ?, PORT = ?, IS_SSL = ?, USER_NAME = ?, USER_PASSWD = ?, IS_IMAP = ?, IMAP_FOLDER = ?,
                    IMAP_FOLDER_MOVING_ACTIVE = ?, IMAP_FOLDER_OK = ?, IMAP_FOLDER_ERROR = ?,
                    SMTP_HOST = ?, SMTP_PORT = ?, SMTP_IS_SSL = ?, SMTP_USER_NAME = ?, SMTP_USER_PASSWD = ?, SMTP_EMAIL_FROM = ?, SMTP_EMAIL_TO_OK = ?, SMTP_EMAIL_TO_ERROR = ?, SMTP_DEL_AFTER_FORWARD = ?,
                    OAUTH_CLIENT_ID = ?, OAUTH_TENANT_ID = ?, OAUTH_REDIRECT_URI = ?, OAUTH_MAIL_SCOPE = ?, OAUTH_MSALV3_TOKEN = ?, OAUTH_ENABLED = ?,
                    OAUTH_SMTP_CLIENT_ID = ?, OAUTH_SMTP_TENANT_ID = ?, OAUTH_SMTP_REDIRECT_URI = ?, OAUTH_SMTP_MAIL_SCOPE = ?, OAUTH_SMTP_MSALV3_TOKEN = ?, OAUTH_SMTP_ENABLED = ?
                    WHERE ID = ?", con);
				// The parameters follow the SET list in order, and the key is added last for the
				// WHERE placeholder.
				cmd.Parameters.AddWithValue("", (info.BESCHREIBUNG ?? ""));
				cmd.Parameters.AddWithValue("", (info.NAME ?? ""));
				cmd.Parameters.AddWithValue("", info.PORT);
				cmd.Parameters.AddWithValue("", info.SSL);
				cmd.Parameters.AddWithValue("", (info.USER_NAME ?? ""));
				// As in the insert, this value and IMAP_FOLDER fall back to
				// an empty string.
				cmd.Parameters.AddWithValue("", (info.USER_PASSWD ?? ""));
				cmd.Parameters.AddWithValue("", info.IS_IMAP);
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER ?? ""));
				cmd.Parameters.AddWithValue("", info.IMAP_FOLDER_MOVING_ACTIVE);
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER_OK ?? ""));
				cmd.Parameters.AddWithValue("", (info.IMAP_FOLDER_ERROR ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_HOST ?? ""));
				cmd.Parameters.AddWithValue("", info.SMTP_PORT);
				cmd.Parameters.AddWithValue("", info.SMTP_IS_SSL);
				cmd.Parameters.AddWithValue("", (info.SMTP_USER_NAME ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_USER_PASSWD ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_FROM ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_TO_OK ?? ""));
				cmd.Parameters.AddWithValue("", (info.SMTP_EMAIL_TO_ERROR ?? ""));
				cmd.Parameters.AddWithValue("", info.SMTP_DEL_AFTER_FORWARD);
				cmd.Parameters.AddWithValue("", info.OAUTH_CLIENT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_TENANT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_REDIRECT_URI ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_MAIL_SCOPE ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_MSALV3_TOKEN ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_ENABLED);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_CLIENT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_TENANT_ID ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_REDIRECT_URI ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_MAIL_SCOPE ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_MSALV3_TOKEN ?? (object)DBNull.Value);
				cmd.Parameters.AddWithValue("", info.OAUTH_SMTP_ENABLED);
				// If info.PKey is null, this throws inside the try and comes back as an error
				// Result, not as an exception.
				cmd.Parameters.AddWithValue("", info.PKey.ID);
				cmd.ExecuteNonQuery();
			} catch(Exception e) {
				return new Result(/*error=*/true, e.Message, info);
			}
			return new Result(/*error=*/false, "", info);
		}

		/// <summary>
		/// Returns a new info object carrying only the key's ID, not a loaded record. The other
		/// fields keep whatever defaults CPop3AccInfo gives them.
		/// </summary>
		protected override Result DeleteRecord(CPop3AccKey key, OdbcConnection con) {
			// Prepare dataset on which functions works on
			CPop3AccInfo inf = new CPop3AccInfo();
			inf.PKey.ID = key.ID;
			try {
				OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_POP3_ACCOUNTS WHERE ID = ?", con);
				cmd.Parameters.AddWithValue("", key.ID);
				cmd.ExecuteNonQuery();
			} catch(Exception e) {
				return new Result(/*error=*/true, e.Message, inf);
			}
			return new Result(/*error=*/false, "", inf);
		}

		/// <summary>
		/// sFilter is placed verbatim after WHERE, so it must be a complete SQL condition with any
		/// literals already quoted and escaped, as SelectByKey does. The Result holds an array of
		/// every matching row, or an empty array when nothing matches.
		/// </summary>
		protected override Result SelectByWhere(string sFilter, OdbcConnection con) {
			// Prepare dataset with which the query is filling
			List<CPop3AccInfo> lstChecks = new List<CPop3AccInfo>();
			try {
				// Columns are read by name below, so the position of columns in the table does not
				// matter for SELECT *.
				OdbcCommand cmd = new OdbcCommand(String.Format("SELECT * from SYS_POP3_ACCOUNTS WHERE {0}", sFilter), con);
				using(OdbcDataReader rdr = cmd.ExecuteReader()) {
					while(rdr.Read()) {
						CPop3AccInfo dest = new CPop3AccInfo();
						// fill in variables from query reader
						dest.PKey.ID = rdr["ID"].ToString();
						dest.BESCHREIBUNG = rdr["BESCHREIBUNG"].ToString();
						dest.NAME = rdr["NAME"].ToString();
						// PORT, IS_SSL and IS_IMAP are cast to int with no DBNull check. A NULL or
						// non-int value here throws InvalidCastException, which ends the read with
						// an error Result. The columns from IMAP_FOLDER_MOVING_ACTIVE on default
						// to 0 or "" instead.
						dest.PORT = (int)rdr["PORT"];
						dest.SSL = (int)rdr["IS_SSL"];
						dest.USER_NAME = rdr["USER_NAME"].ToString();
						dest.USER_PASSWD = rdr["USER_PASSWD"].ToString();
						dest.IS_IMAP = (int)rdr["IS_IMAP"];
						dest.IMAP_FOLDER = rdr["IMAP_FOLDER"].ToString();
						dest.IMAP_FOLDER_MOVING_ACTIVE = (rdr["IMAP_FOLDER_MOVING_ACTIVE"] == DBNull.Value) ? 0 : (int)rdr["IMAP_FOLDER_MOVING_ACTIVE"];
						dest.IMAP_FOLDER_OK = (rdr["IMAP_FOLDER_OK"] == DBNull.Value) ? "" : rdr["IMAP_FOLDER_OK"].ToString();
						dest.IMAP_FOLDER_ERROR = (rdr["IMAP_FOLDER_ERROR"] == DBNull.Value) ? "" : rdr["IMAP_FOLDER_ERROR"].ToString();
						dest.SMTP_HOST = (rdr["SMTP_HOST"] == DBNull.Value) ? "" : rdr["SMTP_HOST"].ToString();
						dest.SMTP_PORT = (rdr["SMTP_PORT"] == DBNull.Value) ? 0 : (int)rdr["SMTP_PORT"];
						dest.SMTP_IS_SSL = (rdr["SMTP_IS_SSL"] == DBNull.Value) ? 0 : (int)rdr["SMTP_IS_SSL"];
						dest.SMTP_USER_NAME = (rdr["SMTP_USER_NAME"] == DBNull.Value) ? "" : rdr["SMTP_USER_NAME"].ToString();
						dest.SMTP_USER_PASSWD = (rdr["SMTP_USER_PASSWD"] == DBNull.Value) ? "" : rdr["SMTP_USER_PASSWD"].ToString();
						dest.SMTP_EMAIL_FROM = (rdr["SMTP_EMAIL_FROM"] == DBNull.Value) ? "" : rdr["SMTP_EMAIL_FROM"].ToString();
						dest.SMTP_EMAIL_TO_OK = (rdr["SMTP_EMAIL_TO_OK"] == DBNull.Value) ? "" : rdr["SMTP_EMAIL_TO_OK"].ToString();
						dest.SMTP_EMAIL_TO_ERROR = (rdr["SMTP_EMAIL_TO_ERROR"] == DBNull.Value) ? "" : rdr["SMTP_EMAIL_TO_ERROR"].ToString();
						dest.SMTP_DEL_AFTER_FORWARD = (rdr["SMTP_DEL_AFTER_FORWARD"] == DBNull.Value) ? 0 : (int)rdr["SMTP_DEL_AFTER_FORWARD"];
						dest.OAUTH_CLIENT_ID = (rdr["OAUTH_CLIENT_ID"] == DBNull.Value) ? "" : rdr["OAUTH_CLIENT_ID"].ToString();
						dest.OAUTH_TENANT_ID = (rdr["OAUTH_TENANT_ID"] == DBNull.Value) ? "" : rdr["OAUTH_TENANT_ID"].ToString();
						dest.OAUTH_REDIRECT_URI = (rdr["OAUTH_REDIRECT_URI"] == DBNull.Value) ? "" : rdr["OAUTH_REDIRECT_URI"].ToString();
						dest.OAUTH_MAIL_SCOPE = (rdr["OAUTH_MAIL_SCOPE"] == DBNull.Value) ? "" : rdr["OAUTH_MAIL_SCOPE"].ToString();
						dest.OAUTH_MSALV3_TOKEN = (rdr["OAUTH_MSALV3_TOKEN"] == DBNull.Value) ? "" : rdr["OAUTH_MSALV3_TOKEN"].ToString();
						// True only when the value is not NULL and its text is exactly "1". For
						// example, 1 gives true, while 0, 2 and NULL give false.
						dest.OAUTH_ENABLED = rdr["OAUTH_ENABLED"] != DBNull.Value && rdr["OAUTH_ENABLED"].ToString() == "1";
						dest.OAUTH_SMTP_CLIENT_ID = (rdr["OAUTH_SMTP_CLIENT_ID"] == DBNull.Value) ? "" : rdr["OAUTH_SMTP_CLIENT_ID"].ToString();
						dest.OAUTH_SMTP_TENANT_ID = (rdr["OAUTH_SMTP_TENANT_ID"] == DBNull.Value) ? "" : rdr["OAUTH_SMTP_TENANT_ID"].ToString();
						dest.OAUTH_SMTP_REDIRECT_URI = (rdr["OAUTH_SMTP_REDIRECT_URI"] == DBNull.Value) ? "" : rdr["OAUTH_SMTP_REDIRECT_URI"].ToString();
						dest.OAUTH_SMTP_MAIL_SCOPE = (rdr["OAUTH_SMTP_MAIL_SCOPE"] == DBNull.Value) ? "" : rdr["OAUTH_SMTP_MAIL_SCOPE"].ToString();
						dest.OAUTH_SMTP_MSALV3_TOKEN = (rdr["OAUTH_SMTP_MSALV3_TOKEN"] == DBNull.Value) ? "" : rdr["OAUTH_SMTP_MSALV3_TOKEN"].ToString();
						dest.OAUTH_SMTP_ENABLED = rdr["OAUTH_SMTP_ENABLED"] != DBNull.Value && rdr["OAUTH_SMTP_ENABLED"].ToString() == "1";
						// store this very entry in the result
						lstChecks.Add(dest);
					}
				}
			} catch(Exception e) {
				// A failure partway through reading still returns the rows read before it,
				// together with the error flag.
				return new Result(/*error=*/true, e.Message, lstChecks.ToArray());
			}
			return new Result(/*error=*/false, "", lstChecks.ToArray());
		}

		protected override Result SelectByKey(CPop3AccKey key, OdbcConnection con) {
			// Doubling single quotes keeps the key inside the SQL literal. For example, ab'c
			// becomes ID = 'ab''c'. A null key becomes ID = '', which matches only rows with an
			// empty ID.
			return SelectByWhere(String.Format("ID = '{0}'", (key.ID ?? "").Replace("'", "''")), con);
		}
	}
}
