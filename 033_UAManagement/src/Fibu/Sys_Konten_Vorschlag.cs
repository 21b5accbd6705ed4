/*
 * Creates, reads, updates and deletes rows of SYS_KONTEN_VORSCHLAG keyed by a string UID over a
 * caller-supplied ODBC connection, and builds composite UIDs from numeric parts. GetByID is the
 * hub: Create calls it to refuse duplicates, Update to require an existing row, and the first
 * GetDescriptionByID to resolve the row before a join query. GetByID answers null for a missing
 * row, an object with only Error set for bad input or a failed query, and a filled object
 * otherwise. Most failures come back in Error fields, but Delete and GetDescriptionByID can let
 * exceptions escape.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
	public class Sys_Konten_Vorschlag
	{
		/// <summary>
		/// Shared prefix for the error messages of Create and GetByID.
		/// </summary>
		static string CREATE_MSG_ERR_PREFIX = "Das Objekt Sys_Konten_VorschlagInfo konnte nicht erzeugt werden.";

		/// <summary>
		/// Copies the loose values into a new info object and hands it to the object overload of
		/// Create, which does the duplicate check and the insert.
		/// </summary>
		public static Sys_Konten_VorschlagInfo Create(string sUID, int nKonto, int nBU,string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, OdbcConnection con)
		{
			Sys_Konten_VorschlagInfo _Sys_Konten_VorschlagInfo = new Sys_Konten_VorschlagInfo();
			_Sys_Konten_VorschlagInfo.UID= sUID;
			_Sys_Konten_VorschlagInfo.KONTO = nKonto;
			_Sys_Konten_VorschlagInfo.BU = nBU;
			_Sys_Konten_VorschlagInfo.KOST1 = sKost1;
			_Sys_Konten_VorschlagInfo.KOST2 = sKost2;
			_Sys_Konten_VorschlagInfo.BETRAG_TYP = nBetragTyp;
			_Sys_Konten_VorschlagInfo.STEUER_SATZ = nSteuersatz;
			_Sys_Konten_VorschlagInfo.MINUS_GUTSCHRIFT = nMinusGutschrift;
			return Create(_Sys_Konten_VorschlagInfo, con);
		}

		public static Sys_Konten_VorschlagInfo Create(int nKonto, int nBU, string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, OdbcConnection con)
		{
		   // Guid.ToString gives 36 characters with hyphens. Dropping the four hyphens and
		   // uppercasing leaves a 32-digit uppercase hex UID.
		   return	Create(Guid.NewGuid().ToString().Replace("-","").ToUpper(), nKonto, nBU, sKost1, sKost2, nBetragTyp, nSteuersatz, nMinusGutschrift,con);
		
		}

		/// <summary>
		/// Result is 0 on success, -1 when GetByID finds no row for kvInfo.UID, and -2 when the
		/// update statement throws. Error carries a message in both failure cases.
		/// </summary>
		public static IntResult Update(Sys_Konten_VorschlagInfo kvInfo, OdbcConnection con)
		{
			IntResult retVal = new IntResult();

			Sys_Konten_VorschlagInfo dbInfo = GetByID(kvInfo.UID, con);
			if (dbInfo == null)
			{
				retVal.Result = -1;
				retVal.Error = new CManageError(
					String.Format("Kontenvorschlag {0} existiert nicht", kvInfo.UID));
				return retVal;
			}

			// There is no Open call here: the connection is open only if GetByID above got as far
			// as opening it.
			using (OdbcCommand cmd = new OdbcCommand("", con))
			{
				cmd.CommandText = "update SYS_KONTEN_VORSCHLAG set KONTO=?, BU=?,KOST1=?,KOST2=?,BETRAG_TYP=?,STEUER_SATZ=?,MINUS_GUTSCHRIFT=? where UID=?";
				cmd.Parameters.AddWithValue("", kvInfo.KONTO);
				cmd.Parameters.AddWithValue("", kvInfo.BU);
				// Empty cost strings are written as empty text, whereas Create writes NULL for
				// them. GetByID reads the two back differently, as an empty string versus null.
				if (string.IsNullOrEmpty(kvInfo.KOST1))
				{
					cmd.Parameters.AddWithValue("", "");
				}
				else
				{
					cmd.Parameters.AddWithValue("", kvInfo.KOST1);
				}

				if (string.IsNullOrEmpty(kvInfo.KOST2))
				{
					cmd.Parameters.AddWithValue("", "");
				}
				else
				{
					cmd.Parameters.AddWithValue("", kvInfo.KOST2);
				}
				cmd.Parameters.AddWithValue("", kvInfo.BETRAG_TYP);
				cmd.Parameters.AddWithValue("", kvInfo.STEUER_SATZ);
				cmd.Parameters.AddWithValue("", kvInfo.MINUS_GUTSCHRIFT);
				cmd.Parameters.AddWithValue("", kvInfo.UID);
				try
				{
					cmd.ExecuteNonQuery();
					retVal.Result = 0;
				}
				catch (System.Exception)
				{
					retVal.Result = -2;
					retVal.Error = new CManageError(
						String.Format("Fehler beim aktualisieren des Kontenvorschlag {0}", kvInfo.UID));
				}
			}
			return retVal;
		}

		/// <summary>
		/// Inserts only when GetByID finds no row, and then returns the very object passed in. An
		/// existing row is returned as read, with an already-exists Error. An exception yields a
		/// fresh object holding only Error.
		/// </summary>
		public static Sys_Konten_VorschlagInfo Create(Sys_Konten_VorschlagInfo sysKontenVorschlagInfo, OdbcConnection con)
		{
			string prefixErrMsg = CREATE_MSG_ERR_PREFIX;
			if (sysKontenVorschlagInfo == null)
			{
				string errMsg = string.Format("{0} Der Parameter sysKontenVorschlagInfo ist ungültig.", prefixErrMsg);
				return new Sys_Konten_VorschlagInfo { Error = new CManageError(errMsg) };
			}

			Sys_Konten_VorschlagInfo _Sys_Konten_VorschlagInfo = null;

			try
			{
				_Sys_Konten_VorschlagInfo = GetByID(sysKontenVorschlagInfo.UID, con);
				if (_Sys_Konten_VorschlagInfo == null)
				{
					if (con.State != System.Data.ConnectionState.Open)
					{
						con.Open();
					}

					string c = "insert into SYS_KONTEN_VORSCHLAG (UID,KONTO,BU, KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT) values (?,?,?,?,?,?,?,?)";
					OdbcCommand cmd = new OdbcCommand(c, con);
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.UID);
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KONTO);
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.BU);
					if (string.IsNullOrEmpty(sysKontenVorschlagInfo.KOST1))
					{
						cmd.Parameters.AddWithValue("", System.DBNull.Value);
					}
					else
					{
						cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST1);
					}

					if (string.IsNullOrEmpty(sysKontenVorschlagInfo.KOST2))
					{
						cmd.Parameters.AddWithValue("", System.DBNull.Value);
					}
					else
					{
						cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST2);
					}
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.BETRAG_TYP);
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.STEUER_SATZ);
					cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.MINUS_GUTSCHRIFT);
					cmd.ExecuteNonQuery();

					_Sys_Konten_VorschlagInfo = sysKontenVorschlagInfo;
				}
				else if (_Sys_Konten_VorschlagInfo.Error == null)
				{
					_Sys_Konten_VorschlagInfo.Error = new CManageError(string.Format("{0} Der Kontenvorschlag mit Id: '{1}' existiert schon", prefixErrMsg, sysKontenVorschlagInfo.UID));
				}
			}
			catch (System.Exception e)
			{
				_Sys_Konten_VorschlagInfo = new Sys_Konten_VorschlagInfo();
				_Sys_Konten_VorschlagInfo.Error = new CManageError(string.Format("{0}{1}Create_Exception: {2}", prefixErrMsg, Environment.NewLine, e.Message));
			}

			return _Sys_Konten_VorschlagInfo;
		}

		/// <summary>
		/// Returns an empty string when GetByID finds no row or reports an error; otherwise the
		/// joined lookup decides the result.
		/// </summary>
		public static string GetDescriptionByID(string sUID, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
		{
			string ret = string.Empty;
			Sys_Konten_VorschlagInfo kvInfo = GetByID(sUID, con);
			if (kvInfo != null && kvInfo.Error == null)
			{
				return GetDescriptionByID(kvInfo, con);
			}
			return ret;
		}

		/// <summary>
		/// Joins the suggestion to a supplier row that references its UID, and to the account whose
		/// number is the suggestion's KONTO and whose FIBU, MANDNR, KANZLEI and BETRIEBNR match the
		/// supplier's. Only the first row's BESCHREIBUNG is used, and no row gives an empty string.
		/// The connection is not opened here, and query errors are not caught.
		/// </summary>
		public static string GetDescriptionByID(Sys_Konten_VorschlagInfo kvInfo, OdbcConnection con)
		{
			string ret = string.Empty;

			using (OdbcCommand cmd = new OdbcCommand("", con))
			{
				cmd.CommandText = @"select KONTEN.BESCHREIBUNG from KONTEN, LIEFERANTEN, SYS_KONTEN_VORSCHLAG
 where SYS_KONTEN_VORSCHLAG.UID=? and LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID 
and (KONTEN.NR=SYS_KONTEN_VORSCHLAG.KONTO and LIEFERANTEN.FIBU=KONTEN.FIBU and KONTEN.MANDNR=LIEFERANTEN.MANDNR and KONTEN.KANZLEI=LIEFERANTEN.KANZLEI and 
KONTEN.BETRIEBNR=LIEFERANTEN.BETRIEBNR)";
				cmd.Parameters.AddWithValue("", kvInfo.UID);
				using (OdbcDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						ret = reader["BESCHREIBUNG"].ToString();
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns null when no row has this UID, and an object holding only Error for a null
		/// connection, an empty UID or a failed query. Otherwise it returns the row's values, with
		/// UID taken from the argument.
		/// </summary>
		public static Sys_Konten_VorschlagInfo GetByID(string sUID, OdbcConnection con)
		{

			if (con == null)
			{
				return new Sys_Konten_VorschlagInfo { Error = new CManageError(string.Format("{0} Der Parameter con ist ungültig.", CREATE_MSG_ERR_PREFIX)) };
			}

			if (string.IsNullOrEmpty(sUID))
			{
				return new Sys_Konten_VorschlagInfo { Error = new CManageError(string.Format("{0} Der Parameter UID ist ungültig.", CREATE_MSG_ERR_PREFIX)) };
			}

			Sys_Konten_VorschlagInfo _Sys_Konten_VorschlagInfo = null;
			OdbcDataReader rdr = null;
			try
			{
				if (con.State != System.Data.ConnectionState.Open)
				{
					con.Open();
				}

				string c = "select KONTO, BU, KOST1, KOST2, BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT FROM SYS_KONTEN_VORSCHLAG where UID = ?";
				OdbcCommand cmd = new OdbcCommand(c, con);
				cmd.Parameters.AddWithValue("", sUID);
				rdr = cmd.ExecuteReader();
				if (rdr.Read())
				{
					_Sys_Konten_VorschlagInfo = new Sys_Konten_VorschlagInfo { UID = sUID };

					// KONTO, BU and the cost strings are optional: on NULL they keep their initial
					// values of 0 and null. The last three columns are cast directly, so a NULL
					// there throws and ends in the catch.
					int value = 0;
					if (!rdr.IsDBNull(rdr.GetOrdinal("KONTO")) && int.TryParse(rdr["KONTO"].ToString(), out value))
					{
						_Sys_Konten_VorschlagInfo.KONTO = value;
					}
					if (!rdr.IsDBNull(rdr.GetOrdinal("BU")) && int.TryParse(rdr["BU"].ToString(), out value))
					{
						_Sys_Konten_VorschlagInfo.BU = value;
					}
					if (!rdr.IsDBNull(rdr.GetOrdinal("KOST1")))
					{
						_Sys_Konten_VorschlagInfo.KOST1 = rdr["KOST1"].ToString();
					}
					if (!rdr.IsDBNull(rdr.GetOrdinal("KOST2")))
					{
						_Sys_Konten_VorschlagInfo.KOST2 = rdr["KOST2"].ToString();
					}

					_Sys_Konten_VorschlagInfo.BETRAG_TYP = (int)rdr["BETRAG_TYP"];
					_Sys_Konten_VorschlagInfo.STEUER_SATZ = (int)rdr["STEUER_SATZ"];
					_Sys_Konten_VorschlagInfo.MINUS_GUTSCHRIFT = (int)rdr["MINUS_GUTSCHRIFT"];
				}
				else
					return _Sys_Konten_VorschlagInfo;
			}
			catch (System.Exception e)
			{
				_Sys_Konten_VorschlagInfo = new Sys_Konten_VorschlagInfo();
				_Sys_Konten_VorschlagInfo.Error = new CManageError(string.Format("{0}{1}GetById_Exception: {2}", CREATE_MSG_ERR_PREFIX, Environment.NewLine, e.Message));
			}
			finally
			{
				// Runs on every exit, including the early null return, so no reader is left open
				// on the shared connection.
				if (rdr != null && !rdr.IsClosed)
				{
					rdr.Close();
					rdr = null;
				}
			}
			return _Sys_Konten_VorschlagInfo;
		}

		/// <summary>
		/// Result starts true and is never set to false on a normal return, so a failed count shows
		/// only through Error. An exception is rethrown instead of being returned.
		/// </summary>
		public static BoolResult Delete(string sUID, OdbcConnection con)
		{
			string prefixErrMsg = "Der Eintrag in SYS_KONTEN_VORSCHLAG konnte nicht gelöscht werden.";
			if (con == null)
			{
				string errMsg = string.Format("{0} Der Parameter con ist ungültig.", prefixErrMsg);
				return new BoolResult { Error = new CManageError(errMsg) };
			}

			if (string.IsNullOrEmpty(sUID))
			{
				return new BoolResult { Error = new CManageError(string.Format("{0} Der Parameter UID ist ungültig.", prefixErrMsg)) };
			}

			BoolResult bRes = new BoolResult();
			bRes.Result = true;

			try
			{
				if (con.State != System.Data.ConnectionState.Open)
				{
					con.Open();
				}

				string c = "select count(*) from SYS_KONTEN_VORSCHLAG where UID = ? ";
				OdbcCommand cmd = new OdbcCommand(c, con);
				cmd.Parameters.AddWithValue("", sUID);
				object countResult = (object)cmd.ExecuteScalar();
				// TryParse sets nCount to 0 when it fails, so an unparsable count reports that the
				// entry does not exist. Only a null scalar keeps -1 and gets the prefix message.
				int nCount = -1;
				if (countResult == null || !int.TryParse(countResult.ToString(), out nCount) || nCount == 0)
				{
					bRes.Error = new CManageError();
					if (nCount == 0)
					{
						bRes.Error.ErrorMsg = "Der Eintrag in SYS_KONTEN_VORSCHLAG existiert nicht";
					}
					else
					{
						bRes.Error.ErrorMsg = prefixErrMsg;
					}
				}

				// The count outcome does not stop this: the delete runs in every case, reusing the
				// UID parameter already bound to the command.
				cmd.CommandText = "delete from SYS_KONTEN_VORSCHLAG where UID = ?";
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				bRes.Result = false;
				bRes.Error = new CManageError(string.Format("{0}{1}Delete_Exception: {2}", prefixErrMsg, Environment.NewLine, e.Message));
				throw;
			}

			return bRes;
		}

		/// <summary>
		/// Builds a UID from zero-padded parts joined by underscores: 123, 1, 4567, 2, 70001, 3
		/// give 00000123_01_00004567_02_000070001_03. Padding only widens, so a value longer than
		/// its pattern, or a negative one, makes a longer key.
		/// </summary>
		public static string GetFibuUID(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, int nPersonenKontoNr,
				int nAusgRechVariante)
		{
			return string.Format("{0}_{1}_{2}_{3}_{4}_{5}",
				MandNr.ToString("00000000"),
				nFibu.ToString("00"),
				nKanzlei.ToString("00000000"),
				nBetriebNr.ToString("00"),
				nPersonenKontoNr.ToString("000000000"),
				nAusgRechVariante.ToString("00")
				);
		}
	
	}
}
