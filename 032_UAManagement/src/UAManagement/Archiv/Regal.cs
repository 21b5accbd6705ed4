/*
 * Manages shelf rows in the REGALE table over ODBC: reading them by the composite key
 * "ANAME:RNAME", listing them per archive, creating them with existence checks, importing copies
 * under a unique name, renaming, deleting, and finding or creating the client and base shelves.
 * SetID builds the shelf key and pushes archive and shelf names into every folder through
 * Ordner.SetID, so it runs before AnalyseNewRegal and Create. Folder work goes to Ordner: Create
 * inserts the shelf row and then each folder, while Delete removes the shelf row and then each
 * folder. Most failures are reported through an Error property, a returned CManageError or false
 * rather than thrown. Overloads taking a connection string open and close their own connection;
 * the others use the passed connection, opening it if needed and leaving it open.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Data.Odbc;
using UAManagement.Archiv;
using UAManagement;
using Dralalio.Context;

namespace UAManagement.Archiv
{
    public class Regal
	{

        /// <summary>
        /// Searches for a name and key that collide with no shelf in archive sAName. A collision is
        /// a REGALE row whose RNAME equals the key built from the candidate or whose BESCHR equals
        /// the candidate itself. The first candidate is sNewName unchanged; later candidates append
        /// " Kopie (n)", with n counting up from 1, to a prefix of the original sNewName, never to
        /// an earlier candidate.
        /// </summary>
        public static void GetUniqueName(string sAName, string sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            sName = sNewName;
            int nUniqueCounter = 0;

            while(true)
            {
                sID = CManageInfo.BuildID(sName);

                //Regal mit der RNAME bzw BESCHR schon im selben Archiv vorhanden?
                OdbcCommand cmd1 = new OdbcCommand("select count(*) from REGALE where ANAME=? AND (RNAME=? OR BESCHR = ?)", conn);
                cmd1.Parameters.AddWithValue("", sAName);
                cmd1.Parameters.AddWithValue("", sID);
                cmd1.Parameters.AddWithValue("", sName);
                object o = cmd1.ExecuteScalar();
                int nExists;
                // A null or non-numeric count does not break the loop, so it is handled like a
                // collision and the next suffix is tried.
                if(o != null && int.TryParse(o.ToString(), out nExists) && nExists <= 0)
                {   //eindeutige ID gefunden!
                    break;
                }

                //update counter suffix and check for unique ID
                string sID_suffix = System.String.Format(" Kopie ({0})", nUniqueCounter + 1);
                // The prefix is cut so that prefix plus suffix fits in 20 characters. For example,
                // " Kopie (1)" is 10 characters, so "Rechnungsarchiv" becomes "Rechnungsa Kopie
                // (1)", which is exactly 20 characters.
                sName = sNewName.Substring(0, System.Math.Min(sNewName.Length, 20 - sID_suffix.Length)) + sID_suffix;
                nUniqueCounter++;
            }
        }

        /// <summary>
        /// Imports a shelf under a unique name that serves as both the key source and the
        /// description. Renaming and re-keying happen before analysis, because SetID rewrites the
        /// folder IDs that the analysis and Create work with. The folder analysis runs with its own
        /// default mismatch check, and only Create receives bCheckForFieldTypeMismatch.
        /// </summary>
        public static bool Import(ArchivInfo ai, RegalInfo srcRegInfo, string sNewName, OdbcConnection conn, DBType type, FIBU fibu, bool bCheckForFieldTypeMismatch = true)
        {
            string sID, sName;
            GetUniqueName(ai.Id, sNewName, conn, out sName, out sID);
            srcRegInfo.Name = sName;
            SetID(srcRegInfo, ai.Id, sID);
            BoolResult bres = AnalyseNewRegal(srcRegInfo, conn, type);
            if(!bres.Result)
            {
                srcRegInfo.Error = bres.Error; return false;
            }

            return Create(srcRegInfo, conn, type, fibu, bCheckForFieldTypeMismatch);
        }

        /// <summary>
        /// Runs Ordner.AnalyseNewOrdner on each folder in array order and returns the first failing
        /// result unchanged. If the folder array is null, or if every folder passes, the result is
        /// true with an empty message.
        /// </summary>
        public static BoolResult AnalyseNewRegal(RegalInfo ri, OdbcConnection con, DBType dbType, bool bCheckForFieldTypeMismatch = true)
        {
            BoolResult bres;
            if (ri.Ordner != null)
            {
                foreach (OrdnerInfo oi in ri.Ordner)
                {
                    bres = Ordner.AnalyseNewOrdner(oi, con, dbType, bCheckForFieldTypeMismatch);
                    if (!bres.Result)
                        return bres;
                }
            }
            return new BoolResult(true, "");
        }

        /// <summary>
        /// Differs from the other connection overload in two ways. The key still comes from the
        /// uniquified sNewName, but the stored description is sNewDecription exactly as given.
        /// GetUniqueName compares BESCHR only against the candidate name, so a duplicate
        /// description is not detected here.
        /// </summary>
        public static bool Import(ArchivInfo ai, RegalInfo srcRegInfo, string sNewName, string sNewDecription, OdbcConnection conn, DBType type, FIBU fibu, bool bCheckForFieldTypeMismatch = true,bool bCheckBasisregalNameConflict = true)
        {
            //Unique Schlüssel aus eingegebener Bezeichnung bilden
            string sID;string sName;
            GetUniqueName( ai.Id,sNewName,conn,out sName,out sID); 
            srcRegInfo.Name = sNewDecription;
            SetID(srcRegInfo, ai.Id, sID);
            BoolResult bres = AnalyseNewRegal(srcRegInfo, conn, type);
            if(!bres.Result)
            {
                srcRegInfo.Error = bres.Error; return false;
            }

            return Create(srcRegInfo, conn, type, fibu, bCheckForFieldTypeMismatch,bCheckBasisregalNameConflict);
        }

        /// <summary>
        /// Erstellt ein Regal und alle darunterliegenden Strukturen.
        /// Eindeutigkeit des Namens wird intern geprüft.
        /// </summary>
        /// <param name="ai"></param>
        /// <param name="srcRegInfo"></param>
        /// <param name="sNewName"></param>
        /// <param name="sConn"></param>
        /// <returns></returns>
        public static bool Import(ArchivInfo ai, RegalInfo srcRegInfo, string sNewName, string sConn, DBType type, FIBU fibu)
        {
            // Opens a private connection for a single import. The finally block closes that
            // connection whether the import succeeded or failed.
            OdbcConnection cn = null;
            try
            {
                cn = new OdbcConnection(sConn);
                cn.Open();
                return Import(ai, srcRegInfo, sNewName, cn, type, fibu, true);
            }
            catch
            {
                // Any exception, including a failed Open, is reduced to false without setting
                // srcRegInfo.Error.
                return false;
            }
            finally
            {
                if (cn != null && cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Erstellt ein Regal mit abweichendem Kuerzel und Bezeichnung.
        /// </summary>
        /// <param name="ai"></param>
        /// <param name="srcRegInfo"></param>
        /// <param name="sNewName"></param>
        /// <param name="sNewDecription"></param>
        /// <param name="sConn"></param>
        /// <returns></returns>
        public static bool Import(ArchivInfo ai, RegalInfo srcRegInfo, string sNewName, string sNewDecription, string sConn, DBType type, FIBU fibu)
        {
            OdbcConnection cn = null;
            try
            {
                cn = new OdbcConnection(sConn);
                cn.Open();
                return Import(ai, srcRegInfo, sNewName, sNewDecription, cn, type, fibu, true, true);
            }
            catch
            {
                // As in the other connection-string overload, exceptions are turned into false,
                // and the connection is closed in finally.
                return false;
            }
            finally
            {
                if (cn != null && cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }
        }


        /// <summary>
        /// Compares the upper-cased ID against the fixed base-shelf key that LoadOrCreateBasisRegal
        /// uses. A null sID throws.
        /// </summary>
        public static bool IsBasisRegal(string sID)
        {
            return sID.ToUpper() == "MANDANTEN:BASISREGAL";
        }
        /// <summary>
        /// Finds or creates the archive and shelf for one client, using the names returned by
        /// Ordner.BuildMandantAROInfo. Each level is created only when the lookup returns null or
        /// an Error. Any exception, including the ones thrown here when creation fails, comes back
        /// as a new RegalInfo that carries only Error.
        /// </summary>
        public static RegalInfo LoadOrCreateMandantRegal(int iMandantenNr, int iKanzlei, FIBU iFibu , DBType dbType,OdbcConnection conn)
        {
            RegalInfo ri;
            AROInfo info = Ordner.BuildMandantAROInfo(iMandantenNr, iKanzlei, "", iFibu);
            try
            {
                //Mandantenarchiv suchen (ContentTable /ARCHIVE)
                ArchivInfo ai = Archiv.GetById(info.sAName, conn, false, false, false, false);
                if (ai == null || ai.Error != null)
                {
                    ai = Archiv.Create(info.sABeschr, null, conn, dbType, iFibu);
                    if (ai == null || ai.Error != null)
                        throw new System.Exception("Fehler beim Anlegen der Archivstruktur!");
                }
                //Regal Basisregal im Archiv
                ri = Regal.GetById(info.sARName, conn, false, false);
                if (ri == null || ri.Error != null)
                {
                    ri = Regal.Create(ai, info.sRBeschr, null, conn, dbType, iFibu);
                    if (ri == null || ri.Error != null)
                        throw new System.Exception("Fehler beim Anlegen der Regalstruktur!");

                    // Only a newly created shelf gets the client name written into its
                    // description. For WAC with Kanzlei -1 this step is skipped, and the shelf
                    // keeps the description passed to Create.
                    if (!(iFibu == Dralalio.Context.FIBU.WAC && iKanzlei == -1))
                    {
                        //Mandantenname zum Regal schreiben
                        OdbcCommand cmd = new OdbcCommand("select BESCHR from MANDANTEN where MANDANTENNR=? and KANZLEI=? and FIBU=?", conn);
                        cmd.Parameters.AddWithValue("", iMandantenNr);
                        cmd.Parameters.AddWithValue("", iKanzlei);
                        cmd.Parameters.AddWithValue("", iFibu);
                        OdbcDataReader reader = cmd.ExecuteReader();
                        string sMandantenName = "";
                        try
                        {
                            // Without a matching MANDANTEN row the name stays empty, and the
                            // description becomes "[sRName] " with nothing after the bracket.
                            if (reader.Read())
                                sMandantenName = reader["BESCHR"].ToString();
                        }
                        finally
                        {
                            reader.Close();
                        }

                        // For example, an sRName of "1001" and the client name "Muster" give
                        // "[1001] Muster".
                        string sRegalBeschr = string.Format("[{0}] {1}", info.sRName, sMandantenName);
                        OdbcCommand cmd2 = new OdbcCommand("update REGALE set BESCHR=? where AR=?", conn);
                        cmd2.Parameters.AddWithValue("", sRegalBeschr);
                        cmd2.Parameters.AddWithValue("", ri.Id);
                        cmd2.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                ri = new RegalInfo();
                ri.Error = new CManageError(ex.Message);
                return ri;
            }

            return ri;
        }

		/// <summary>
		/// Sets the key to "ANAME:RNAME" and re-keys every folder with its current ONAME. ri.Ordner
		/// is iterated without a null check, so the caller needs a non-null folder array.
		/// </summary>
		public static void SetID(RegalInfo ri, string sAName,string sRName)
		{
            ri.ANAME = sAName;
			ri.RNAME = sRName;
			ri.Id = String.Format("{0}:{1}", ri.ANAME, ri.RNAME);
			foreach(OrdnerInfo oi in ri.Ordner)
			{
				Ordner.SetID(oi,ri.ANAME, ri.RNAME,oi.ONAME);
			}
		}

		/// <summary>
		/// Returns the shelves of one archive, each loaded through GetById with the requested depth
		/// of folders and fields. A null connection or an archID that fails Archiv.IsValidId is
		/// reported in Error without any query being run.
		/// </summary>
		public static RegalInfos GetByArchiv(string archID, OdbcConnection con,bool bMitOrdnern, bool bMitFeldern, bool bMitErfassungsFeldern = false)
		{
			RegalInfos ris = new RegalInfos();
			if(con == null)
			{
				ris.Error = new CManageError("Der Parameter con ist null.");
				return ris;
			}
			if(!Archiv.IsValidId(archID))
			{
				ris.Error = new CManageError(string.Format("Der Parameter archID '{0}' ist ungültig.",archID));
				return ris;
			}


			List<RegalInfo> lstRegalInfos = new List<RegalInfo>();
			OdbcCommand cmd = new OdbcCommand("select count(*) from REGALE where ANAME = ?", con);
			cmd.Parameters.AddWithValue("", archID);
            OdbcDataReader reader = null;
			try
			{
				if(con.State != ConnectionState.Open)
				{
					con.Open();
				}
				//prüfen, ob Archiv überhaupt vorhanden ist
				object oCount = cmd.ExecuteScalar();
				int iCount = -1;
				// The existence check counts shelves, not archives, so an archive with no shelf
				// rows is reported as missing. An unparseable count lets the method continue.
				if (oCount != null && int.TryParse(oCount.ToString(), out iCount) && iCount < 1)
				{
					ris.Error = new CManageError(string.Format("Archiv mit ID {0} existiert nicht.", archID));
					return ris;
				}

				cmd.Parameters.Clear();
				cmd.CommandText = "select RNAME FROM REGALE \r\n" +
								"WHERE ANAME = ?";
				cmd.Parameters.AddWithValue("", archID);
                reader = cmd.ExecuteReader();
                List<string> lstRegalIds = new List<string>();

                while (reader.Read())
                {
                    lstRegalIds.Add(reader["RNAME"].ToString());
                }

                // All keys are collected and the reader is closed before the per-shelf GetById
                // calls run their own commands on the same connection.
                reader.Close();

                foreach (string regalId in lstRegalIds)
                {
                    RegalInfo regInfo = Regal.GetById(archID + ":" + regalId, con, bMitOrdnern,bMitFeldern, bMitErfassungsFeldern);
                    // Shelves whose lookup sets Error are dropped silently instead of failing the
                    // whole list.
                    if (regInfo.Error == null)
                    {
                        lstRegalInfos.Add(regInfo);
                    }
                }
			}
            catch (Exception ex)
			{
				// Any failure throws away results collected so far, and Error stays unset, so the
				// caller gets neither Result nor Error.
				lstRegalInfos.Clear();
			}
            finally
			{
                if (reader != null && !reader.IsClosed)
				{
                    reader.Close();
				}
			}

			// When no shelf was loaded, Result stays null rather than becoming an empty array.
			if(lstRegalInfos.Count > 0)
			{
				ris.Result = lstRegalInfos.ToArray();
			}

			return ris;
		}

		/// <summary>
		/// Builds a new shelf from a name. The key comes from CManageInfo.BuildID(sRegalName), and
		/// the name is stored as the description. Names that are empty or longer than 255
		/// characters, and archives without an Id, are rejected before anything touches the
		/// database.
		/// </summary>
		public static RegalInfo Create(ArchivInfo archInfo, string sRegalName, string sPath, OdbcConnection con,DBType type, FIBU fibu)
		{
			RegalInfo regInfo = new RegalInfo();
			if(string.IsNullOrEmpty(archInfo.Id) || string.IsNullOrEmpty(sRegalName) || sRegalName.Length > 255)
			{
				regInfo.Error = new CManageError("RegalInfo kann nicht erstellt werden. Ungültige Parameter");
				return regInfo;
			}

			SetID(regInfo,archInfo.Id,CManageInfo.BuildID(sRegalName));
			regInfo.Name = sRegalName;
			regInfo.Path = sPath;
            // The boolean result is ignored. Callers check regInfo.Error to learn whether the
            // insert and the folder creation succeeded.
            Create(regInfo, con, type, fibu);
			return regInfo;
		}

		/// <summary>
		/// Inserts the shelf row and then creates each folder through Ordner.Create. Both existence
		/// checks always run, so a failed shelf check overwrites the archive message. Null key
		/// parts and texts are written as empty strings.
		/// </summary>
		public static bool Create(RegalInfo ri, OdbcConnection con, DBType type, FIBU fibu, bool bCheckForFieldTypeMismatch = true, bool bCheckBasisregalNameConflict = true)
		{
			bool bErr = false;
			OdbcCommand cmd = new OdbcCommand("select count(ANAME) from ARCHIVE where ANAME = ?",con);
			cmd.Parameters.AddWithValue("", ri.ANAME ?? "");
			try
			{
				if(con.State != ConnectionState.Open)
				{
					con.Open();
				}
				//ob Regalverzeichnis bereits vorhanden ist
				object oCount = cmd.ExecuteScalar();
				int iCount = -1;
				// A count of 0 gives the specific "archive does not exist" message. A null or
				// non-numeric count gives the generic message.
				if(oCount == null || !int.TryParse(oCount.ToString(),out iCount) || iCount == 0)
				{
					ri.Error = new CManageError();
					ri.Error.ErrorMsg = (iCount == 0) ? string.Format("Archiv mit der ID '{0}' existiert nicht.",ri.ANAME) : "RegalInfo kann nicht erstellt werden.";
					bErr = true;
				}

				cmd.Parameters.Clear();
				cmd.CommandText = "\r\n" +
					"select count(AR) from REGALE where AR = ? \r\n";
				cmd.Parameters.AddWithValue("", ri.Id ?? "");
				oCount = cmd.ExecuteScalar();
				iCount = -1;
				// Only a count of exactly 1 names the existing key. A larger or unparseable count
				// gives the generic message.
				if(oCount == null || !int.TryParse(oCount.ToString(), out iCount) || iCount > 0)
				{
					ri.Error = new CManageError();
					ri.Error.ErrorMsg = (iCount == 1) ? string.Format("Regal mit der ID '{0}' existiert schon.",ri.Id) : "RegalInfo kann nicht erstellt werden.";
					bErr = true;
				}

				if(!bErr)
				{
					cmd.Parameters.Clear();
					cmd.CommandText = "INSERT INTO " +
						"REGALE(AR, ANAME, RNAME, BESCHR, PATH)" +
						" VALUES (?,?,?, ?, ?)";
					cmd.Parameters.AddWithValue("", ri.Id ?? "");
					cmd.Parameters.AddWithValue("", ri.ANAME ?? "");
					cmd.Parameters.AddWithValue("", ri.RNAME ?? "");
					cmd.Parameters.AddWithValue("", ri.Name ?? "");
					cmd.Parameters.AddWithValue("", ri.Path ?? "");
					cmd.ExecuteNonQuery();

					if(ri.Ordner != null)
					{
						foreach(OrdnerInfo oi in ri.Ordner)
						{
							// The first folder that fails stops the loop, and its message is
							// rethrown so the catch below wraps it. This method does not remove
							// the shelf row or the folders already inserted.
							if (!Ordner.Create(oi,con, type, fibu,true,bCheckForFieldTypeMismatch,bCheckBasisregalNameConflict))
							{
								string sErr = "";
								if(oi.Error != null)
								{
									sErr += oi.Error.ErrorMsg;
								}
								throw new Exception(sErr);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				ri.Error = new CManageError();
				ri.Error.ErrorMsg = string.Format("RegalInfo kann nicht erstellt werden. \n\n{0}",ex.Message);
				bErr = true;
			}

			return !bErr;
		}

		/// <summary>
		/// Opens and closes a private connection around the connection overload. It can return null
		/// for an unknown key, because that overload's null is passed through unchanged.
		/// </summary>
		public static RegalInfo GetById(string ID, string sConn, bool bMitOrdnern, bool bMitFeldern, bool bMitErfassungsFeldern = false)
		{
			OdbcConnection con = null;
			RegalInfo ri = null;
			
			if(string.IsNullOrEmpty(sConn))
			{
				ri = new RegalInfo();
				ri.Error = new CManageError("Der Parameter sConn ist null oder leer.");
				return ri;
			}
			try
			{
				con = new OdbcConnection(sConn);
				con.Open();
				ri = GetById(ID, con,bMitOrdnern,bMitFeldern, bMitErfassungsFeldern);
			}
			catch
			{
				// This message is used for any exception in the try block, not only for a failed
				// Open.
				ri = new RegalInfo();
				ri.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung");
				return ri;
			}
			finally
			{
				if(con != null && con.State == ConnectionState.Open)
				{
					con.Close();
				}
			}
			return ri;
		}

		/// <summary>
		/// Loads one shelf by key and optionally its folders, and with the folders their fields and
		/// entry fields. The limit of 41 is two 20-character parts plus the colon, as in IsValidId.
		/// </summary>
		public static RegalInfo GetById(string ID, OdbcConnection con, bool bMitOrdnern, bool bMitFeldern, bool bMitErfassungsFeldern = false)
		{
			bool bErr = false;
			RegalInfo ri = new RegalInfo();
			if(string.IsNullOrEmpty(ID) || ID.Length > 41)
			{
				ri.Error = new CManageError("RegalInfo kann nicht geliefert werden. Ungültige Parameter.");
				return ri;
			}
			else
			{
				string sCommand = "select ANAME,BESCHR, PATH, RNAME "+ 
"from REGALE where AR = ?";
				// Id keeps the argument exactly as passed, while the other properties come from
				// the row.
				ri.Id = ID;
				OdbcCommand cmd = new OdbcCommand(sCommand,con);
				cmd.Parameters.AddWithValue("", ID);
				OdbcDataReader reader = null;
				try
				{
					if(con.State != ConnectionState.Open)
					{
						con.Open();
					}
					reader = cmd.ExecuteReader();
					if(reader.Read())
					{
                        ri.Name = reader["BESCHR"].ToString();
                        ri.Path = reader["PATH"].ToString();
                        ri.ANAME = reader["ANAME"].ToString();
                        ri.RNAME = reader["RNAME"].ToString();
                    }
					else
					{
						// An unknown key is signalled by returning null, not by setting Error.
						// Delete and the LoadOrCreate methods test for that null.
						ri = null;
						bErr = true;
					}

					reader.Close();
				}
				catch(Exception ex)
				{
					ri.Error = new CManageError(String.Format("RegalInfo kann nicht geliefert werden.\n{0}",ex.Message));
					bErr = true;
				}
				finally
				{
					if(reader != null && !reader.IsClosed)
					{
						reader.Close();
					}
				}

				// Folders are loaded only after the shelf row was read without error.
				if(!bErr & bMitOrdnern)
				{
					OrdnerInfos ois = Ordner.GetByRegal(ID, con, bMitFeldern, bMitErfassungsFeldern);
					if(ois.Error == null)
					{
						if(ois.Result != null)
						{
							ri.Ordner = ois.Result;
						}
					}
					else
					{
						// When folder loading fails, the shelf properties that were already read
						// are kept, and only Error is set.
						ri.Error = new CManageError(String.Format("Ordner konnten nicht erstellt werden.{0}{1}",Environment.NewLine, ois.Error.ErrorMsg));
					}
				}
			}
			return ri;
		}

		/// <summary>
		/// Loads the shelf with its folders and fields, so that every folder delete receives the
		/// full folder data.
		/// </summary>
		public static CManageError Delete(string ID, DBType type, FIBU fibu, OdbcConnection con)
		{
			// GetById can return null for an unknown ID, which is reported as an error here.
			RegalInfo ri = GetById(ID,con,true,true);
			if(ri == null)
			{
				return new CManageError(string.Format("RegalInfo konnte nicht gelöscht werden.\nRegal mit der ID '{0}' existiert nicht.",ID));
			}
			return Delete(ri, type, fibu, con);
		}

		/// <summary>
		/// Deletes the shelf row by ANAME and RNAME and then each loaded folder. A RegalInfo that
		/// arrives with an Error is not touched, and its message is returned wrapped. The return
		/// value is null on success.
		/// </summary>
		public static CManageError Delete(RegalInfo ri, DBType type, FIBU fibu, OdbcConnection con)
		{
			bool bErr = false;
			CManageError ce = null;
			if(ri.Error == null)
			{
				OdbcCommand cmd = new OdbcCommand("",con);
				try
				{
					if(con.State != ConnectionState.Open)
					{
						con.Open();
					}
					// A key that does not split into exactly two parts deletes nothing and returns
					// null, the same result as success.
					if(ri.Id.Split(':').Length == 2 && !bErr)
					{
						cmd.CommandText = "\r\n"+
							"delete from REGALE \r\n" +
							"where ANAME = ? AND RNAME=?\r\n";
						cmd.Parameters.AddWithValue("", ri.ANAME ?? "");
						cmd.Parameters.AddWithValue("", ri.RNAME ?? "");
						cmd.ExecuteNonQuery();

						if(ri.Ordner != null)
						{
							foreach (OrdnerInfo oi in ri.Ordner)
							{
                                // The first error of the folder deletes is returned. The shelf row is
                                // already gone when they run.
                                CManageError ordnerError = Ordner.Delete(oi, type, fibu, con);
                                if (ordnerError != null && ce == null)
                                {
                                    ce = ordnerError;
                                }
							}
						}
					}
				}
				catch(Exception ex)
				{
					ce = new CManageError(string.Format("RegalInfo konnte nicht gelöscht werden.\n{0}",ex.Message));
				}
			}
			else
			{
				ce = new CManageError(string.Format("RegalInfo konnte nicht gelöscht werden.\n{0}",ri.Error.ErrorMsg));
			}
			return ce;
		}

		/// <summary>
		/// Changes only the description BESCHR. The key AR stays the same, so the shelf ID and the
		/// folder IDs do not change. A null connection throws NullReferenceException instead of
		/// returning an error.
		/// </summary>
		public static CManageError Rename(string ID, string NewName, OdbcConnection con)
		{
			if(con == null)
			{
				throw new System.NullReferenceException();
			}

			CManageError ce = null;
			if(string.IsNullOrEmpty(ID) || ID.Length > 41 || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
			{
				return new CManageError("Regal konnte nicht umbenannt werden. Ungültige Parameter.");
			}
			else
			{
				string sCmd = @"update REGALE set BESCHR = ? where AR = ?";
				OdbcCommand cmd = new OdbcCommand(sCmd,con);
				cmd.Parameters.AddWithValue("", NewName);
				cmd.Parameters.AddWithValue("", ID);
				try
				{
					if(con.State != ConnectionState.Open)
					{
						con.Open();
					}
					// The affected row count is not checked, so an unknown ID also returns null.
					cmd.ExecuteNonQuery();
				}
                catch(Exception ex)
				{
					ce = new CManageError("Regal konnte nicht umbenannt werden." + ex.Message);
				}
			}
			return ce;
		}

        /// <summary>
        /// Retrieves or creates the ("Mandanten","Basisregal") RegalInfo.
        /// In case of a RegalInfo Error, the error message is contained.
        /// </summary>
        /// <param name="iFibu"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static RegalInfo LoadOrCreateBasisRegal(FIBU iFibu, DBType dbType, OdbcConnection conn)
        {
            RegalInfo ri;
            try
            {
                //Mandantenarchiv suchen (ContentTable /ARCHIVE)
                ArchivInfo ai = Archiv.GetById("MANDANTEN", conn, false, false, false, false);
                if (ai == null || ai.Error != null)
                {
                    ai = Archiv.Create("Mandanten", null, conn, dbType, iFibu);
                    if (ai == null || ai.Error != null)
                        throw new System.Exception("Fehler beim Anlegen der Archivstruktur!");
                }
                //Regal Basisregal im Archiv
                ri = Regal.GetById("MANDANTEN:BASISREGAL", conn, false, false);
                if (ri == null || ri.Error != null)
                {
                    ri = Regal.Create(ai, "Basisregal", null, conn, dbType, iFibu);
                    if (ri == null || ri.Error != null)
                        throw new System.Exception("Fehler beim Anlegen der Regalstruktur!");
                }
            }
            catch (Exception ex)
            {
                return new RegalInfo { Error = new CManageError(ex.Message) };
            }

            return ri;
        }

        /// <summary>
        /// Accepts exactly two parts separated by a colon, each made of 1 to 20 ASCII letters,
        /// digits or underscores. "MANDANTEN:BASISREGAL" matches, while "A:B:C", "A-1:B" and ":B"
        /// do not.
        /// </summary>
        public static bool IsValidId(string sID)
        {
            if (string.IsNullOrEmpty(sID))
            {
                return false;
            }
            string sPattern = @"^[A-Za-z0-9_]{1,20}:[A-Za-z0-9_]{1,20}$";
            return System.Text.RegularExpressions.Regex.IsMatch(sID, sPattern);
        }
		/// <summary>
		/// Checks that the key parts are present and within their lengths, then compares the
		/// upper-cased Id with "ANAME:RNAME" built as stored. ANAME and RNAME must therefore
		/// already be upper case: Id "a:b" with ANAME "a" and RNAME "b" gives "A:B" against "a:b",
		/// which is invalid.
		/// </summary>
		public static bool IsValid(RegalInfo ri)
		{
			bool bRes = true;
			if(string.IsNullOrEmpty(ri.Id) || string.IsNullOrEmpty(ri.ANAME) || string.IsNullOrEmpty(ri.RNAME) 
				|| ri.Id.Length > 41 || ri.ANAME.Length > 20 
				|| ri.RNAME.Length > 20)
			{
				bRes = false;
			}
			else if(!string.Equals(ri.Id.ToUpper(), string.Format("{0}:{1}",ri.ANAME,ri.RNAME)))
				{
				bRes = false;
			}
			return bRes;
		}

        /// <summary>
        /// A key that does not split into exactly two parts is allowed without asking Ordner.
        /// Otherwise the check is delegated with an empty folder name, which covers the shelf as a
        /// whole.
        /// </summary>
        public static bool IsAllowedModify(string sAR, string sConn)
        {
            string[] values = sAR.Split(':');
            if (values.Length != 2) return true;

            return Ordner.IsAllowedModify(values[0], values[1], "", sConn);
        }

        /// <summary>
        /// A key that does not split into two parts yields an empty array, never null.
        /// </summary>
        public static FolderTypeInfo[] GetFolderTypeInfo(string sAR, string sConn)
        {
            string[] values = sAR.Split(':');
            if (values.Length != 2) return new FolderTypeInfo[0];

            return Ordner.GetFolderTypeInfo(values[0], values[1], "", sConn);
        }
    }
}
