/*
 * Looks up rows of the SYS_LKZ table over ODBC, either by LKZ code, by COUNTRY, or all rows sorted
 * by COUNTRY, and returns the COUNTRY text or LKZInfo pairs. Each method builds its own command
 * with a positional ? parameter, and the connection must already be open, since none of these
 * methods opens it.
 */
using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Linq;

namespace UAManagement
{
	public class CLKZ
	{
		/// <summary>
		/// Returns the COUNTRY of the first matching row, or String.Empty when no row matches.
		/// </summary>
		public static String GetCountry(String sLKZ, OdbcConnection con)
		{
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYS_LKZ where LKZ=?";
			cmd.Parameters.AddWithValue("", sLKZ);
			using (OdbcDataReader sqlReader = cmd.ExecuteReader())
			{
				if (sqlReader.Read())
				{
					return sqlReader["COUNTRY"].ToString();
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Returns null, not an empty LKZInfo, when the code is not found.
		/// </summary>
		public static LKZInfo GetLKZInfo(String sLKZ, OdbcConnection con)
		{
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYS_LKZ where LKZ=?";
			cmd.Parameters.AddWithValue("", sLKZ);
			using (OdbcDataReader sqlReader = cmd.ExecuteReader())
			{
				if (sqlReader.Read())
				{
					return new LKZInfo(sqlReader["LKZ"].ToString(),sqlReader["COUNTRY"].ToString());
				}
			}
			return null;
		}
		/// <summary>
		/// Returns an empty array, not null, when the table has no rows.
		/// </summary>
		public static LKZInfo[] GetLKZInfos( OdbcConnection con)
		{
			List<LKZInfo> lLkzInfo = new List<LKZInfo>();
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYS_LKZ order by COUNTRY";
			using (OdbcDataReader sqlReader = cmd.ExecuteReader())
			{
				while (sqlReader.Read())
				{
					lLkzInfo.Add( new LKZInfo(sqlReader["LKZ"].ToString(), sqlReader["COUNTRY"].ToString()) );
				}
			}
			return lLkzInfo.ToArray();
		}



		public class LKZInfo
		{
			public String LKZ { get; }
			public String Country { get; }
			public LKZInfo(string sLKZ, string sCountry)
			{
				LKZ = sLKZ;
				Country = sCountry; 
			}

		}


		/// <summary>
		/// When several rows share a COUNTRY, only the first row read is used.
		/// </summary>
		public static LKZInfo GetFromCountry(String land, OdbcConnection con)
		{
			OdbcCommand cmd = new OdbcCommand("", con);
			cmd.CommandText = "select * from SYS_LKZ where COUNTRY=?";
			cmd.Parameters.AddWithValue("", land);
			using (OdbcDataReader sqlReader = cmd.ExecuteReader())
			{
				if (sqlReader.Read())
				{
					return new LKZInfo(sqlReader["LKZ"].ToString(), sqlReader["COUNTRY"].ToString());
				}
			}
			return null;
		}


	}
}
