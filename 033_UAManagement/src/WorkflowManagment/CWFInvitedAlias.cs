/*
 * Manages workflow aliases over ODBC. Create hands an invited entry in WFINVITEDUSER to a new
 * alias, renames that participant in WFSTEPS and records the delegation in WFINVITED_ALIASES.
 * GetSelectedAlias reads back the submitter for an alias, and DeleteAlias and CleanAliases remove
 * one or all alias rows of an instance. All methods are static, run on the caller's open
 * connection and bind values positionally to '?' marks, so parameter order must match the SQL.
 */
using System;
using System.Linq;
using System.Data.Odbc;

namespace UAManagement.WorkflowManagment
{
	public class CWFInvitedAlias
	{
		/// <summary>
		/// Returns 0 on success or a negative code for the step that failed: -2 means no invited
		/// row, -3 means the update touched nothing, -4 means the alias update missed and -5 means
		/// the insert failed. Early returns do not undo statements already run here.
		/// </summary>
		public static int Create(String sWFInstanceId, String sWFInvitedKuerzel,
			String sEditor, String sAlias, Boolean IsGroup, OdbcConnection con)
		{
			System.Console.WriteLine("InstanzId: {0} InvitedKuerzel : {1} Kuerzel: {2} UAMember : {3}",
										sWFInstanceId, sWFInvitedKuerzel, sEditor, sAlias);
			OdbcCommand cmd = new OdbcCommand("", con);

			// check if entry exist
			cmd.CommandText = "select * from  WFINVITEDUSER where WF_INSTANCEID=? and EDITOR=?";
			cmd.Parameters.AddWithValue("", sWFInstanceId);
			cmd.Parameters.AddWithValue("", sEditor);
			using (OdbcDataReader dr = cmd.ExecuteReader())
			{
                if (!dr.Read())
                    return -2;
			}

			// update User
			cmd = new OdbcCommand("", con);
			// Clears EDITOR to an empty string, unlocks the row and stores the alias in KUERZEL;
			// the WHERE clause still matches on the old editor value from sEditor.
			cmd.CommandText = "update WFINVITEDUSER set EDITOR=?, LOCKED=0, LOCKEDTIMESTAMP=?, KUERZEL=? where WF_INSTANCEID=? and EDITOR=?";
			cmd.Parameters.AddWithValue("", "");
			cmd.Parameters.AddWithValue("", DBNull.Value);
			// Group aliases are stored with a G: prefix, e.g. alias Team becomes G:Team.
			cmd.Parameters.AddWithValue("", IsGroup ? "G:" + sAlias : sAlias);
			cmd.Parameters.AddWithValue("", sWFInstanceId);
			cmd.Parameters.AddWithValue("", sEditor);

			if (cmd.ExecuteNonQuery() == 0)
                return -3;

			// update Steps
			cmd = new OdbcCommand("", con);
			cmd.CommandText = "update WFSTEPS set KUERZEL=? where WF_ID=? and KUERZEL=?";
			cmd.Parameters.AddWithValue("", sAlias);
			cmd.Parameters.AddWithValue("", sWFInstanceId);
            cmd.Parameters.AddWithValue("", sWFInvitedKuerzel);
			// The affected-row count is ignored, so an instance with no matching step still
			// succeeds; steps receive sAlias without the G: prefix.
			cmd.ExecuteNonQuery();

            // insert Alias
		   String strSubmitter = sWFInvitedKuerzel;
		   // Strips every G: occurrence to get the plain submitter, e.g. G:Sales becomes Sales.
		   if ((strSubmitter.IndexOf("G:")) > -1)
		   {
			   strSubmitter = sWFInvitedKuerzel.Replace("G:", "");
		   }
		   cmd = new OdbcCommand("", con);
		   cmd.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
		   cmd.Parameters.AddWithValue("", sWFInstanceId);
		   cmd.Parameters.AddWithValue("", strSubmitter);
		   using (OdbcDataReader dr = cmd.ExecuteReader())
		   {
			   // Matching on ALIAS makes a chain of delegations collapse: after A delegates to B
			   // the row is (A, B), and when B delegates to C this branch rewrites it to (A, C),
			   // keeping the first submitter.
			   if (dr.Read())
			   {
                   string strAliasID = dr["ID"].ToString();
				   // The reader is closed before the next command runs on the same connection,
				   // which keeps only one open reader at a time.
				   dr.Close();
				   // update entry in WFINVITED_ALIASES
				   cmd = new OdbcCommand("", con);
				   cmd.CommandText = "update WFINVITED_ALIASES set ALIAS=? where ID=?";
				   cmd.Parameters.AddWithValue("", sAlias);
                   cmd.Parameters.AddWithValue("", strAliasID);
				   if (cmd.ExecuteNonQuery() == 0)
                    return -4;
			   }
			   else
			   {
				   // insert new entry for alias
                   string strID = Guid.NewGuid().ToString("N");
				   cmd = new OdbcCommand("", con);
				   cmd.CommandText = "insert into WFINVITED_ALIASES(ID, WF_INSTANCEID, SUBMITTER_ID, ALIAS,  ISGROUP) values (?,?,?,?,?)";
				   cmd.Parameters.AddWithValue("", strID);
				   cmd.Parameters.AddWithValue("", sWFInstanceId);
				   cmd.Parameters.AddWithValue("", strSubmitter);
				   cmd.Parameters.AddWithValue("", sAlias);
				   cmd.Parameters.AddWithValue("", IsGroup ? 1 : 0);
				   if (cmd.ExecuteNonQuery() == 0)
						return -5;
			   }
		   }          
		   return 0;                        
		}

		#region GetSelectedAlias
		/// <summary>
		/// Returns the SUBMITTER_ID of the first row whose ALIAS equals sSubmitter, without any G:
		/// prefix, or an empty string when no row matches.
		/// </summary>
		public static String GetSelectedAlias(String sSubmitter, String sWFInstanceID, OdbcConnection con)
		{
			String strResult = String.Empty;
			OdbcCommand cmd = new OdbcCommand("", con);

			// check if enty exist
			cmd.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
			cmd.Parameters.AddWithValue("", sWFInstanceID);
			cmd.Parameters.AddWithValue("", sSubmitter);
			using (OdbcDataReader dr = cmd.ExecuteReader())
			{
				if (dr.Read())
				{
					strResult = dr["SUBMITTER_ID"].ToString();
				}
			}

			return strResult.Replace("G:", "");
		}
		#endregion

		/// <summary>
		/// Returns false when no row matched all three values, and true when at least one row was
		/// deleted.
		/// </summary>
		public static Boolean DeleteAlias(String sSubmitter, String sAlias, String sWFInstanceID, OdbcConnection con)
		{
			Boolean ret = true;

			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "delete from WFINVITED_ALIASES where WF_INSTANCEID=? and SUBMITTER_ID=? and ALIAS=?";
			cmd.Parameters.AddWithValue("", sWFInstanceID);
			cmd.Parameters.AddWithValue("", sSubmitter);
			cmd.Parameters.AddWithValue("", sAlias);
			if (cmd.ExecuteNonQuery() == 0)
				return false;

			return ret;
		}

		/// <summary>
		/// Removes every alias row of the instance; returns false only when none existed.
		/// </summary>
		public static Boolean CleanAliases(String sWFInstanceID, OdbcConnection con)
		{
			Boolean ret = true;

			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "delete from WFINVITED_ALIASES where WF_INSTANCEID=? ";
			cmd.Parameters.AddWithValue("", sWFInstanceID);
			if (cmd.ExecuteNonQuery() == 0)
				return false;

			return ret;
		}
	}
}
