/*
 * Adds, reads and deletes split lines in the SYS_BU_SPLIT table, all keyed by HEFT_ID. Each method
 * works over a caller-supplied ODBC connection, opens it when it is not already open and never
 * closes it. Add numbers each new line one above the current maximum SPLITNR of its HEFT_ID,
 * checks string lengths with IsValid, then inserts. GetByHeftId reads every line of a HEFT_ID back
 * into a SysBuSplitInfos, and DeleteByHeftId removes them all after a count check. Failures come
 * back as CManageError values rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
	public class SysBuSplit
	{
		/// <summary>
		/// Returns the stored line on success. When the numbering query, the validation or the
		/// insert fails, it returns a fresh SysBuSplitInfo carrying only Error, so the caller's
		/// values are not echoed back.
		/// </summary>
		public static SysBuSplitInfo Add(string sHEFT_ID, string sSL_BU,	int nGKONTO,	string sBUTEXT,	string sKOST1,	string sKOST2,	string sKOSTMENGE,	string sBELEGFELD2,	double dBRUTTO,	double dNETTO,	double dMWST,	int nBUCHFLAG,	string sKST,	string sKTR, OdbcConnection con)
		{
			SysBuSplitInfo _SysBuSplitInfo = null;
			int nSPLITNR = 0;

			string c = "select MAX(SPLITNR) as MAX_SPLITNR from SYS_BU_SPLIT where HEFT_ID =?";
			try
			{
				using (OdbcCommand cmd = new OdbcCommand(c, con))
				{
					if (con.State != System.Data.ConnectionState.Open)
					{
						con.Open();
					}
					cmd.Parameters.AddWithValue("", sHEFT_ID);
					using (OdbcDataReader reader = cmd.ExecuteReader())
					{
						// SPLITNR is one above the highest number already used under this HEFT_ID:
						// existing 0, 1, 2 give MAX 2 and a new SPLITNR of 3. With no lines, MAX
						// returns NULL, so the else branch starts numbering at 0.
						int nMaxNr = -1;
						if (reader.Read())
						{
							if (!reader.IsDBNull(0) && int.TryParse(reader[0].ToString(), out nMaxNr))
							{
								nSPLITNR = nMaxNr + 1;
							}
							else
							{
								nSPLITNR = 0;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				_SysBuSplitInfo = new SysBuSplitInfo();
				_SysBuSplitInfo.Error = new CManageError(e.Message);
				return _SysBuSplitInfo;
			}

			c = @"insert into SYS_BU_SPLIT 
(HEFT_ID ,SL_BU ,GKONTO ,BUTEXT ,KOST1
,KOST2 ,KOSTMENGE ,BELEGFELD2 ,BRUTTO ,NETTO
,MWST ,BUCHFLAG ,SPLITNR ,KST ,KTR)
values (?,?,?,?,?, ?,?,?,?,?, ?,?,?,?,?)";
			try
			{
				SysBuSplitInfo _SysBuSplitInfoData = new SysBuSplitInfo
				{
					HEFT_ID = sHEFT_ID,
					SL_BU = sSL_BU,
					GKONTO = nGKONTO,
					BUTEXT = sBUTEXT,
					KOST1 = sKOST1,
					KOST2 = sKOST2,
					KOSTMENGE = sKOSTMENGE,
					BELEGFELD2 = sBELEGFELD2,
					BRUTTO = dBRUTTO,
					NETTO = dNETTO,
					MWST = dMWST,
					BUCHFLAG = nBUCHFLAG,
					SPLITNR = nSPLITNR,
					KST = sKST,
					KTR = sKTR,
				};
				_SysBuSplitInfo = _SysBuSplitInfoData;

				// IsValid reports the first over-long field through g. Throwing it sends the
				// message into the catch below, which wraps it in a CManageError, and nothing is
				// inserted.
				string g = "";
				if (!IsValid(_SysBuSplitInfoData, ref g))
				{
					throw new Exception(g);
				}

				using (OdbcCommand cmd = new OdbcCommand(c, con))
				{
					if (con.State != System.Data.ConnectionState.Open)
					{
						con.Open();
					}
					// ODBC binds parameters by position, not by name, so these values must follow
					// the column order of the insert statement exactly.
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.HEFT_ID);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.SL_BU);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.GKONTO);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.BUTEXT);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.KOST1);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.KOST2);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.KOSTMENGE);

					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.BELEGFELD2);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.BRUTTO);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.NETTO);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.MWST);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.BUCHFLAG);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.SPLITNR);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.KST);
					cmd.Parameters.AddWithValue("", _SysBuSplitInfoData.KTR);
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				_SysBuSplitInfo = new SysBuSplitInfo();
				_SysBuSplitInfo.Error = new CManageError(e.Message);
				return _SysBuSplitInfo;
			}
			return _SysBuSplitInfo;
		}

		public static SysBuSplitInfos GetByHeftId(string sHeft_ID, OdbcConnection con)
		{
			SysBuSplitInfos _SysBuSplitInfos = new SysBuSplitInfos();
			if (string.IsNullOrEmpty(sHeft_ID))
			{
				_SysBuSplitInfos.Error = new CManageError("Der Parameter sHeft_ID ist ungültig.");
				return _SysBuSplitInfos;
			}

			// Lines come back ordered by BUCHFLAG, not by SPLITNR.
			string c = @"
select BU_SPLIT_ID, HEFT_ID ,SL_BU ,GKONTO ,BUTEXT ,KOST1
    ,KOST2 ,KOSTMENGE ,BELEGFELD2 ,BRUTTO ,NETTO
    ,MWST ,BUCHFLAG ,SPLITNR ,KST ,KTR 
from SYS_BU_SPLIT
where HEFT_ID = ?
order by BUCHFLAG";
			try
			{
				using (OdbcCommand cmd = new OdbcCommand(c, con))
				{
					if (con.State != System.Data.ConnectionState.Open)
					{
						con.Open();
					}
					cmd.Parameters.AddWithValue("", sHeft_ID);
					List<SysBuSplitInfo> _SysBuSplitInfosList = new List<SysBuSplitInfo>();
					using (OdbcDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							// BU_SPLIT_ID and SPLITNR are cast directly, so a NULL or non-Int32
							// value throws. The catch then discards every line read so far and
							// returns only the error.
							SysBuSplitInfo _SBSI = new SysBuSplitInfo
							{
								BU_SPLIT_ID = (int)reader["BU_SPLIT_ID"],
								HEFT_ID = reader["HEFT_ID"].ToString(),
								SPLITNR = (int)reader["SPLITNR"],
								SL_BU = reader["SL_BU"].ToString(),
							};

							// Nullable numeric columns fall back to 0 when they are NULL or cannot
							// be parsed. String columns that are NULL become empty strings through
							// DBNull.ToString.
							int nGKONTO = 0;
							_SBSI.GKONTO = !reader.IsDBNull(reader.GetOrdinal("GKONTO")) && int.TryParse(reader["GKONTO"].ToString(), out nGKONTO) ? nGKONTO : 0;
							_SBSI.BUTEXT = reader["BUTEXT"].ToString();
							_SBSI.KOST1 = reader["KOST1"].ToString();
							_SBSI.KOST2 = reader["KOST2"].ToString();
							_SBSI.KOSTMENGE = reader["KOSTMENGE"].ToString();
							_SBSI.BELEGFELD2 = reader["BELEGFELD2"].ToString();
							double dWert = 0.0;
							_SBSI.BRUTTO = !reader.IsDBNull(reader.GetOrdinal("BRUTTO")) && double.TryParse(reader["BRUTTO"].ToString(), out dWert) ? dWert : 0.0;
							_SBSI.NETTO = !reader.IsDBNull(reader.GetOrdinal("NETTO")) && double.TryParse(reader["NETTO"].ToString(), out dWert) ? dWert : 0.0;
							_SBSI.MWST = !reader.IsDBNull(reader.GetOrdinal("MWST")) && double.TryParse(reader["MWST"].ToString(), out dWert) ? dWert : 0.0;
							// nGKONTO is reused here only as scratch for parsing BUCHFLAG; GKONTO
							// was already assigned above.
							_SBSI.BUCHFLAG = !reader.IsDBNull(reader.GetOrdinal("BUCHFLAG")) && int.TryParse(reader["BUCHFLAG"].ToString(), out nGKONTO) ? nGKONTO : 0;
							_SBSI.KST = reader["KST"].ToString();
							_SBSI.KTR = reader["KTR"].ToString();
							_SysBuSplitInfosList.Add(_SBSI);
						}
					}
					// With no matching rows, Result is an empty array and Error stays null.
					_SysBuSplitInfos.Result = _SysBuSplitInfosList.ToArray();
				}
			}
			catch (Exception ce)
			{
				_SysBuSplitInfos = new SysBuSplitInfos();
				_SysBuSplitInfos.Error = new CManageError(ce.Message);
				return _SysBuSplitInfos;
			}

			return _SysBuSplitInfos;
		}

		/// <summary>
		/// Returns null when the lines were deleted. Otherwise it returns a CManageError whose
		/// message starts with prefixErrMsg, except in the empty-parameter case.
		/// </summary>
		public static CManageError DeleteByHeftId(string sHeft_ID, OdbcConnection con)
		{
			CManageError _SysBuSplitInfo = null;
			string prefixErrMsg = "SysBuSplit DB-Einträge können nicht gelöscht werden.";
			if (string.IsNullOrEmpty(sHeft_ID))
			{
				return new CManageError("Der Parameter sHeft_ID ist ungültig.");
			}

			try
			{
				if (con.State != System.Data.ConnectionState.Open)
				{
					con.Open();
				}

				// Counting first turns a HEFT_ID without lines into an error instead of a silent
				// delete of nothing.
				string c = "select count(*) from SYS_BU_SPLIT where HEFT_ID = ? ";
				using (OdbcCommand cmd = new OdbcCommand(c, con))
				{
					cmd.Parameters.AddWithValue("", sHeft_ID);
					object countResult = (object)cmd.ExecuteScalar();
					int nCount = 0;
					if (countResult == null || !int.TryParse(countResult.ToString(), out nCount))
					{
						_SysBuSplitInfo = new CManageError(prefixErrMsg);
						return _SysBuSplitInfo;
					}
					else if (nCount == 0)
					{
						_SysBuSplitInfo = new CManageError(prefixErrMsg + Environment.NewLine + "Es existiert kein zugehöriger Eintrag in DB.");
						return _SysBuSplitInfo;
					}
				}

				c = "delete from SYS_BU_SPLIT where HEFT_ID = ?";
				using (OdbcCommand cmd = new OdbcCommand(c, con))
				{
					cmd.Parameters.AddWithValue("", sHeft_ID);
					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Exception e)
			{
				return new CManageError(prefixErrMsg + Environment.NewLine + e.Message);
			}

			return _SysBuSplitInfo;
		}

		/// <summary>
		/// Checks the length limits in order and stops at the first breach, writing its message to
		/// sNoValidMsg and returning false. A null string field makes Length throw, and that
		/// exception's message is reported the same way.
		/// </summary>
		public static bool IsValid(SysBuSplitInfo sbsi, ref string sNoValidMsg)
		{
			bool bResult = true;
			try
			{
				if (sbsi.HEFT_ID.Length > 64)
				{
					throw new Exception("HEFT_ID ist länger als 64 Zeichen");
				}
				if (sbsi.BUTEXT.Length > 255)

				{
					throw new Exception("BUTEXT ist länger als 255 Zeichen");
				}
				if (sbsi.KOST1.Length > 255)

				{
					throw new Exception("KOST1 ist länger als 255 Zeichen");
				}
				if (sbsi.KOST2.Length > 255)

				{
					throw new Exception("KOST2 ist länger als 255 Zeichen");
				}
				if (sbsi.KOSTMENGE.Length > 255)

				{
					throw new Exception("KOSTMENGE ist länger als 255 Zeichen");
				}
				if (sbsi.BELEGFELD2.Length > 255)

				{
					throw new Exception("BELEGFELD2 ist länger als 255 Zeichen");
				}
				if (sbsi.KST.Length > 255)

				{
					throw new Exception("KST ist länger als 255 Zeichen");
				}

				if (sbsi.KTR.Length > 255)

				{
					throw new Exception("KTR ist länger als 255 Zeichen");
				}
			}
			catch (Exception e)
			{
				bResult = false;
				sNoValidMsg = e.Message;
			}

			return bResult;
		}
	}
}
