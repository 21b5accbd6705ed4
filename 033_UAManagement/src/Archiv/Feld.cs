/*
 * Keeps the index-field definitions of archive folders in step with the database. Each field is a
 * FELDER row keyed by ARO and NAME. All folders that use a name share one SYS_SUCHTAB column, and
 * list and tree fields also share a CMB_ or TRE_ entry table. Adding a field inserts the row, and
 * only the first folder to use a name gets the column, its index and the entry table, in SQL
 * written per database type. Deleting a field removes the row, and the shared objects go only once
 * no folder uses the name. Overloads taking a connection string open and close their own
 * connection; most errors come back as BoolResult, CManageError or null.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;

using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Helpers;
using System.Text.RegularExpressions;
namespace UAManagement.Archiv
{
	/// <summary>
	/// Zusammenfassende Beschreibung für CArchivFeld.
	/// </summary>

	public partial class Feld
	{
        /// <summary>
        /// Delegates to CAROFieldHelpers with FieldSelectType.WHITHOUT_APPENDED and copies the
        /// sorted list into an array; whether system fields appear is decided there from
        /// bWithSysFields.
        /// </summary>
        public static Feldbeschreibung[]
            GetFeldbeschreibungById(string ID, OdbcConnection conn, bool bWithSysFields)
        {
                return CAROFieldHelpers.GetFildsDescriptionListSorted(ID, conn, bWithSysFields, CAROFieldHelpers.FieldSelectType.WHITHOUT_APPENDED).ToArray();
        }

        /// <summary>
        /// The outcome of SQLSend is dropped, so a failing CREATE TABLE, for example when the table
        /// already exists, passes silently to the caller.
        /// </summary>
        private static void SQLSafeCreateTable(string sTableName, string szSQL, OdbcConnection conn, bool bShowError)
        {
                SQLSend(szSQL, conn, bShowError);
        }

        /// <summary>
        /// Runs one statement and reports only success or failure: any driver exception becomes
        /// false and its message is lost. ODBC binds values by position to the ? markers and
        /// ignores the empty names, so the order of values must match the marker order in sSQL.
        /// ExecuteScalar is used for DDL and UPDATE alike, and its return value is ignored.
        /// </summary>
        private static bool SQLSend(string sSQL, OdbcConnection conn, bool bShowError, params object[] values)
        {
            bool bRes = true;

            OdbcCommand odbcIndexCommand = new OdbcCommand(sSQL, conn);
            foreach (object v in values)
                odbcIndexCommand.Parameters.AddWithValue("", v);
            try
            {
                odbcIndexCommand.ExecuteScalar();
            }
            catch (Exception)
            {
                bRes = false;
            }
            return bRes;
        }

		/// <summary>
		/// Returns all index fields of the given aronode ID.
		/// </summary>
		/// <param name="sId">The ID</param>
		/// <param name="conn">The connection</param>
		public static FeldInfo[] GetByOrdner(string sId, OdbcConnection conn, bool bWithSysFields, int nAppendedFlag = -1)
		{
            // With bWithSysFields false the WHERE clause also excludes A_ZEIT, A_DATUM, A_NAME and
            // VOLLTEXT in SQL.
            string addtext = string.Empty;
            if (!bWithSysFields)
            {
                 addtext = " and FELDER.NAME <> 'A_ZEIT' and FELDER.NAME <> 'A_DATUM' and FELDER.NAME <> 'A_NAME' and FELDER.NAME <> 'VOLLTEXT'";
            }
			// A negative nAppendedFlag (the default) reads the fields of every APPENDED_FLAG.
			string sQuery = string.Format("select * from FELDER where FELDER.ARO = ? {0}{1}",
				nAppendedFlag < 0 ? "" : "and APPENDED_FLAG = " + nAppendedFlag + " ", addtext);
			List<FeldInfo> feldInfos = new List<FeldInfo>();
			try
			{
				// Only the folder ID is bound as a parameter; the appended flag and the name
				// filter are part of the SQL text. Example: flag 2 with system fields wanted gives
				// "select * from FELDER where FELDER.ARO = ? and APPENDED_FLAG = 2 ".
				OdbcCommand odbcIndexCommand = new OdbcCommand(sQuery,conn);
				odbcIndexCommand.Parameters.AddWithValue("",sId);
				OdbcDataReader odbcindexRs = odbcIndexCommand.ExecuteReader();
				while (odbcindexRs.Read())
				{
					
					FeldInfo fi  =new FeldInfo();
					fi.ARO = sId;
					fi.Name = odbcindexRs["NAME"].ToString();
					// The direct (int) casts throw if a column arrives as DBNull or as another
					// numeric type, and the catch below then turns the whole call into null rather
					// than a partial list.
					fi.XA = (int) odbcindexRs["XA"];
					fi.YA = (int) odbcindexRs["YA"];
					fi.XE = (int) odbcindexRs["XE"];
					fi.YE = (int) odbcindexRs["YE"];
					fi.ART = (int) odbcindexRs["ART"];
					fi.INFO = odbcindexRs["INFO"].ToString();
					fi.BESCHREIBUNG = odbcindexRs["BESCHREIBUNG"].ToString();
					fi.DBUSER = odbcindexRs["DBUSER"].ToString();
					fi.DBPWD = odbcindexRs["DBPWD"].ToString();
					fi.TAB = (int) odbcindexRs["TAB"];
                    fi.APPENDED_FLAG = (int)odbcindexRs["APPENDED_FLAG"];
					// Rows with these reserved names are never returned, whatever bWithSysFields
					// says. This list is wider than the SQL filter and also covers the UID_
					// columns, ARO, SYS_USER, CHILD_COUNT, SEG and OFFS.
					switch (fi.Name.ToUpper())
					{
						case "VOLLTEXT":
						case "A_NAME":
						case "A_DATUM":
						case "A_ZEIT":
						case "UID_THIS":
						case "UID_PARENT":
						case "UID_BASE":
						case "ARO":
						case "UID_HEFT":
						case "SYS_USER":
						case "CHILD_COUNT":
                        case "SEG":
                        case "OFFS":
							continue;
					}

					feldInfos.Add(fi);
				}
				// The reader is closed before the second loop because the list and tree lookups
				// run further commands on the same connection, and many ODBC drivers allow only
				// one open result set per connection.
				odbcindexRs.Close();
				// lade listen und baumeinträge
				foreach (FeldInfo fi in feldInfos)
				{
					// ART 9 or 10 loads the list entries and ART 15 the tree entries; fields of
					// any other type get neither array set here.
					if(fi.ART == 9 || fi.ART == 10)
						fi.LIST_ENTRIES = GetListFieldEntries(conn,fi.Name);
					else if(fi.ART == 15)
						fi.TREE_ENTRIES = GetTreeFieldEntries(conn,fi.Name);
				}
            }
			catch
			{
				// Any failure, from the query, a cast or an entry lookup, returns null, so callers
				// must tell null (error) from an empty array (a folder without user fields).
				return null;
			}
			return feldInfos.ToArray();
		}

        /// <summary>
        /// Builds an index name of exactly 15 characters: "I_", up to five characters of the name,
        /// "_", then the upper-case 32-digit GUID hex cut at the limit. Example: "Betrag" gives
        /// "I_Betra_" (8 characters) plus 7 GUID digits, and "BU" gives "I_BU_" plus 10 digits.
        /// Because the GUID always has 32 digits, the result is never shorter than 15.
        /// </summary>
        private static string BuildNewIdxName(string sFeldName)
        {
            string sFieldPrefix = sFeldName.Substring(0, Math.Min(sFeldName.Length, 5)); //5 ist maximale Länge
            string sIdxName = string.Format("I_{0}_{1}", sFieldPrefix, System.Guid.NewGuid().ToString("N").ToUpper());
            string s = sIdxName.Substring(0, Math.Min(sIdxName.Length, 15)); //Indexname wird auf 15 Zeichen begrenzt
            return s;
        }

        /// <summary>
        /// Opens a connection for this one call and closes it in finally; any exception, from
        /// opening or from building, yields null instead of a FeldInfo.
        /// </summary>
        public static FeldInfo BuildFeldInfo(string sARO, Feldbeschreibung fb, string sConn)
        {
            OdbcConnection conn = null;
            try
            {
                conn = new OdbcConnection(sConn);
                conn.Open();

                return BuildFeldInfo(sARO, fb, conn);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Maps a Feldbeschreibung to a FeldInfo for folder sARO without writing anything; the
        /// database is only read, for the list or tree entries.
        /// </summary>
        public static FeldInfo BuildFeldInfo(string sARO, Feldbeschreibung fb, OdbcConnection conn)
        {
            FeldInfo fi = new FeldInfo();
            // TAB packs three flags as bits: 1 for bOhneNullen, 2 for bNumWert, 4 for
            // bPflichtFeld. Example: a numeric, mandatory field without bOhneNullen gives 0 + 2 +
            // 4 = 6; all three flags give 7.
            int nTag = (fb.bOhneNullen ? 1 : 0) +
                (fb.bNumWert ? 2 : 0) +
                (fb.bPflichtFeld ? 4 : 0);
            string encUser = "";
            string encPwd = "";

            // User and password are stored encrypted with a Blowfish instance built from the key
            // given here. Null or empty values are not encrypted and stay empty strings.
            Blowfish bCrypt = new Blowfish("<BLOWFISH_KEY_PLACEHOLDER>");

            if (!string.IsNullOrEmpty(fb.szDBUser))
            {
                encUser = bCrypt.Encrypt(fb.szDBUser);
            }

            if (!string.IsNullOrEmpty(fb.szDBpwd))
            {
                encPwd = bCrypt.Encrypt(fb.szDBpwd);
            }

            fi.ARO = sARO;
            fi.Name = fb.szName;
            fi.XA = fb.xa;
            fi.YA = fb.ya;
            fi.XE = fb.xe;
            fi.YE = fb.ye;
            fi.ART = fb.art;
            fi.TAB = nTag;
            fi.INFO = fb.szInfo;
            fi.BESCHREIBUNG = fb.szBeschreibung;
            fi.DBUSER = encUser;
            fi.DBPWD = encPwd;
            fi.APPENDED_FLAG = fb.Appended_Flag;

            // Entries come from the existing CMB_ or TRE_ table named after fi.Name, so a field
            // whose table does not exist yet gets an empty array rather than an error.
            if (fi.ART == (int)DocField.Type.LIST_DETAIL || fi.ART == (int)DocField.Type.LIST)
                fi.LIST_ENTRIES = GetListFieldEntries(conn, fi.Name);
            else if (fi.ART == (int)DocField.Type.TREE)
                fi.TREE_ENTRIES = GetTreeFieldEntries(conn, fi.Name);

            return fi;

        }

        /// <summary>
        /// Opens its own connection and closes it afterwards. The catch sees mainly a failed open,
        /// because the connection overload turns its own errors into a CManageError; a null result
        /// means success.
        /// </summary>
        public static CManageError RenameFeld(string sOldFeldName, string sNewFeldName, string sARO, Dralalio.Context.DBType dbType, string sConn)
        {
            OdbcConnection conn = null;
            try
            {
                conn = new OdbcConnection(sConn);
                conn.Open();

                return RenameFeld(sOldFeldName, sNewFeldName, sARO, dbType, conn);
            }
            catch (Exception)
            {
                return new CManageError("Fehler beim Öffnen der Datenbank");
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Renames a field wherever it is stored: the FELDER rows, the SYS_SUCHTAB column and, for
        /// list and tree fields, the CMB_ or TRE_ table. The WHERE clauses match on NAME only, so
        /// the row of every folder using the old name is renamed, not just the one in sARO. Returns
        /// null on success, otherwise a CManageError with a fixed message.
        /// </summary>
        public static CManageError RenameFeld(string sOldFeldName, string sNewFeldName, string sARO, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {


            string szSQL = string.Empty;
            int art = 0;


            CManageError ret = null;
            try
            {
                // Both names go through FelderbeschrBase.GetFieldname2Description, the conversion
                // AddNewIndexField uses to name the SYS_SUCHTAB column and the entry tables, so
                // these are the physical names of the old and new objects.
                string sData = FelderbeschrBase.GetFieldname2Description(sOldFeldName);
                string sIndex = FelderbeschrBase.GetFieldname2Description(sNewFeldName);

                //Open connection
                if (conn.State != ConnectionState.Open)
                {
                    // A closed connection is opened here but not closed again; closing stays with
                    // whoever owns the connection.
                    conn.Open();
                }

                // ART is read from the first row matching the old name. If there is none, the
                // thrown exception ends in the generic error message and nothing is changed.
                OdbcCommand odbcIndexCommand = new OdbcCommand("select ART from FELDER where NAME = ?", conn);
                odbcIndexCommand.Parameters.AddWithValue("", sOldFeldName);
                using (OdbcDataReader odbcindexRs = odbcIndexCommand.ExecuteReader())
                {
                    if (odbcindexRs.Read())
                    {
                        art = (int)odbcindexRs[0];
                    }
                    else
                    {
                        throw new Exception("Der Name konnte nicht gefunden werden");
                    }
                }


                //Update Index section
                szSQL = "UPDATE FELDER SET NAME = ? WHERE NAME = ?";
                // FELDER is updated before the physical rename, with no transaction around the
                // steps, so if the column rename fails afterwards the FELDER rows already carry
                // the new name.
                if (!SQLSend(szSQL, conn, false, sNewFeldName, sOldFeldName))
                {
                    throw new Exception("Fehler beim Aktualisieren der Tabelle 'FELDER'");
                }


                // SQL Server renames with sp_rename; the other path uses ALTER TABLE ... CHANGE
                // COLUMN. Both splice the names into the statement text, so they need to be valid
                // identifiers as GetFieldname2Description produces them.
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    szSQL = string.Format("EXEC sp_rename 'SYS_SUCHTAB.{0}', '{1}', 'COLUMN'", sData, sIndex);
                }
                else
                {
                    // On this path the column is redefined with the type that AddNewIndexField
                    // gives a field of this ART.
                    string sColType = art == (int)DocField.Type.MEMO ? "MEDIUMTEXT" : (art == (int)DocField.Type.OCR ? "TEXT" : "VARCHAR(255)");
                    szSQL = string.Format("ALTER TABLE SYS_SUCHTAB CHANGE COLUMN {0} {1} {2}", sData, sIndex, sColType);
                }

                if (!SQLSend(szSQL, conn, false))
                {
                    throw new Exception("Fehler beim Aktualisieren der Tabelle 'SYS_SUCHTAB'");
                }


                //Listen und Baumfelder
                switch (art)
                {
                    // Only list and tree fields own an extra table, so for every other ART the
                    // rename is finished after the column.
                    default:
                        break;

                    case (int)DocField.Type.LIST_DETAIL:
                    case (int)DocField.Type.LIST:

                        if (dbType == Dralalio.Context.DBType.MSSQL)
                        {
                            szSQL = string.Format("EXEC sp_rename 'CMB_{0}', 'CMB_{1}'", sData, sIndex);
                        }
                        else
                        {
                            szSQL = string.Format("ALTER TABLE CMB_{0} RENAME TO CMB_{1}", sData, sIndex);
                        }
                        // The result of renaming the CMB_ table is not checked, so a missing list
                        // table does not turn the rename into an error.
                        SQLSend(szSQL, conn, false);
                        break;


                    case (int)DocField.Type.TREE:

                        if (dbType == Dralalio.Context.DBType.MSSQL)
                        {
                            szSQL = string.Format("EXEC sp_rename 'TRE_{0}', 'TRE_{1}'", sData, sIndex);
                        }
                        else
                        {
                            szSQL = string.Format("ALTER TABLE TRE_{0} RENAME TO TRE_{1}", sData, sIndex);
                        }
                        SQLSend(szSQL, conn, false);
                        break;

                }


            }
            catch (Exception)
            {
                // Every failure above, including a name that was not found, ends here with the
                // same message; the exception text is dropped.
                ret = new CManageError("Fehler beim Umbenennen des Archivfeldes.");
            }




            return ret;
        }



		
		/// <summary>
		/// Opens a connection just for this update and closes it in finally; the catch sees mainly
		/// a failed open, since the connection overload returns its own errors as BoolResult.
		/// </summary>
		public static BoolResult UpdateIndexField(FeldInfo fi, string sConn)
		{
			OdbcConnection conn = new OdbcConnection(sConn);
			try
			{
				conn.Open();
				return UpdateIndexField(fi, conn);
			}
            catch (Exception e)
			{
				return new BoolResult(false, "Fehler beim Zugriff auf die Datenbank! " + e.Message);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Overwrites every stored attribute of the FELDER row with key ARO and NAME with the
		/// values in fi. The name is part of the key and cannot change here; RenameFeld does that.
		/// No SYS_SUCHTAB column or entry table is touched, even if ART changes.
		/// </summary>
		public static BoolResult UpdateIndexField(FeldInfo fi, OdbcConnection conn)
		{
			try
			{
				OdbcCommand odbcIndexCommand = new OdbcCommand("update FELDER set XA=?,YA=?,XE=?,YE=?,ART=?,TAB=?,INFO=?,BESCHREIBUNG=?,DBUSER=?,DBPWD=?,APPENDED_FLAG=? where ARO=? AND NAME=?",conn);
				// The 13 values bind in marker order: the eleven SET columns from XA to
				// APPENDED_FLAG first, then ARO and NAME for the WHERE clause.
				odbcIndexCommand.Parameters.AddWithValue("",fi.XA);
				odbcIndexCommand.Parameters.AddWithValue("",fi.YA);
				odbcIndexCommand.Parameters.AddWithValue("",fi.XE);
				odbcIndexCommand.Parameters.AddWithValue("",fi.YE);
				odbcIndexCommand.Parameters.AddWithValue("",fi.ART);
				odbcIndexCommand.Parameters.AddWithValue("",fi.TAB);
				odbcIndexCommand.Parameters.AddWithValue("",fi.INFO);
				odbcIndexCommand.Parameters.AddWithValue("",fi.BESCHREIBUNG);
				odbcIndexCommand.Parameters.AddWithValue("",fi.DBUSER);
				odbcIndexCommand.Parameters.AddWithValue("",fi.DBPWD);
                odbcIndexCommand.Parameters.AddWithValue("", fi.APPENDED_FLAG);
				odbcIndexCommand.Parameters.AddWithValue("",fi.ARO);
				odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
				// Zero affected rows means the field does not exist in that folder and is reported
				// as an error. DBUSER and DBPWD are written as given; BuildFeldInfo produces them
				// already encrypted.
				if ((odbcIndexCommand.ExecuteNonQuery()) == 0)
                    throw new Exception("Abfrage wurde nicht ausgeführt!");
			}
			catch(Exception e)
			{
				return new BoolResult(false, "Fehler beim Aktualisieren der Felddefinition!\n" + e.Message);
			}
			return new BoolResult(true, "");
		}

        /*
         * Deletes the index field.
         * Returns true if the field has been deleted from the database, otherwise false.
		 * bFieldDeleted true, wenn Feld aus DB entfernt, sonst false
         */
		public static BoolResult DeleteIndexField(FeldInfo fi, Dralalio.Context.DBType type,string sConn)
		{
			// Opens its own connection, runs the delete and closes the connection in finally; the
			// catch sees mainly a failed open.
			OdbcConnection conn = new OdbcConnection(sConn);
			try
			{
				conn.Open();
				return DeleteIndexField(fi, type, conn);
			}
            catch (Exception e)
			{
				return new BoolResult(false, "Fehler beim Zugriff auf die Datenbank! " + e.Message);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Entfernt das Feld 'fieldName' aus der Tabelle 'property' und/oder
		/// der Datenbanktabelle, falls das Feld nicht mehr von den anderen
		/// Ordnern verwendet wird.
		/// </summary>
		/// <param name="fi"></param>
        /// <returns>true falls ok, ansonsten false => Listen-/Baumtabelle kann nicht gelöscht werden</returns>
		public static BoolResult DeleteIndexField(FeldInfo fi, Dralalio.Context.DBType type,OdbcConnection conn)
		{
			try
			{
				// Delete
				switch (fi.Name.ToUpper())
				{
					// Reserved system names are never deleted; the method reports success without
					// touching the database.
					case "VOLLTEXT":
					case "A_NAME":
					case "A_DATUM":
					case "A_ZEIT":
					case "UID_THIS":
					case "UID_PARENT":
					case "UID_BASE":
					case "ARO":
					case "UID_HEFT":
					case "SYS_USER":
					case "CHILD_COUNT":
                    case "SEG":
                    case "OFFS":
						return new BoolResult(true, "");
				}

                // Only this folder's row is removed here; the shared column and entry table are
                // dealt with further down, and only once no folder uses the name any more.
                OdbcCommand odbcIndexCommand = new OdbcCommand("delete from FELDER where ARO=? AND NAME=?", conn);

				odbcIndexCommand.Parameters.AddWithValue("",fi.ARO);
				odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
				// If no row was deleted, the field was not in this folder, and the method still
				// reports success without further checks.
				if ((odbcIndexCommand.ExecuteNonQuery()) != 0)
				{
					// Schauen, ob das Feld überhaupt noch von den anderen Ordnern verwendet wird!
					odbcIndexCommand = new OdbcCommand("select count(*) from FELDER where NAME=?", conn);
					odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
					object o = odbcIndexCommand.ExecuteScalar(); //Datensätze
					int count;
					// A count of zero means this was the last folder using the name. The entry
					// table is dropped first, and if that drop fails the method returns an error
					// after the FELDER row has already been removed.
					if (int.TryParse(o.ToString(), out count) && count == 0)
					{
                        if (fi.ART == (int)DocField.Type.LIST_DETAIL || fi.ART == (int)DocField.Type.LIST)
						{
							if(!DeleteListFieldTable(conn, fi.Name))
								throw new Exception("Fehler beim Löschen der Listenfeldtabelle!");
						}
                        else if (fi.ART == (int)DocField.Type.TREE)
						{
							if(!DeleteTreeFieldTable(conn, fi.Name))
								throw new Exception("Fehler beim Löschen der Baumfeldtabelle!");
						}
						//Feld in SUCHTAB entfernen
						try 
						{
							// entferne Felder
							string szFieldName = Regex.Replace(fi.Name.ToUpper(),@"[^A-Z0-9]","_");
							// The column name is the field name in upper case with every character
							// outside A-Z and 0-9 turned into '_'. Example: "Kost 1" becomes
							// KOST_1 and "U.St.Id" becomes U_ST_ID. The name is spliced into the
							// SQL text.
							OdbcCommand odbcIndexCommand2 = new OdbcCommand("select count(*) from SYS_SUCHTAB where " + szFieldName + " is not null and " + szFieldName + " <> ''", conn);
							o = odbcIndexCommand2.ExecuteScalar(); //Datenätze
							// While any row still holds a non-null, non-empty value in the column,
							// or the count cannot be parsed, the column is kept and the call still
							// counts as success.
							if (!int.TryParse(o.ToString(), out count) || count > 0)
								return new BoolResult(true, "");
							string szSQL = "";
							// MySQL and Oracle use DROP COLUMN and Informix uses plain DROP; every
							// other database type takes the SQL Server path.
							if(type == Dralalio.Context.DBType.MYSQL || type == Dralalio.Context.DBType.ORACLE)
							{
								szSQL = string.Format("alter table SYS_SUCHTAB drop column {0}", szFieldName);
							}
							else if(type == Dralalio.Context.DBType.INFORMIX)
							{
								szSQL = string.Format("alter table SYS_SUCHTAB drop {0}", szFieldName);
							}
							else
							{
								// finde constraint in tabelle sysconstraint und entferne constraint und index.
								const string szFindConstraintNameCmd = "SELECT sys.indexes.name FROM sys.indexes\r\nINNER JOIN sys.index_columns ON sys.indexes.object_id = sys.index_columns.object_id AND sys.indexes.index_id = sys.index_columns.index_id \r\nINNER JOIN sys.columns ON sys.index_columns.object_id = sys.columns.object_id AND sys.index_columns.column_id = sys.columns.column_id\r\nINNER JOIN sys.objects ON sys.columns.object_id = sys.objects.object_id\r\nWHERE sys.objects.name = 'SYS_SUCHTAB' AND sys.columns.name = ?";
								// SQL Server refuses to drop a column that an index still covers.
								// The catalog views are therefore searched for an index on this
								// column of SYS_SUCHTAB, and the first name ExecuteScalar returns
								// is dropped before the column.
								OdbcCommand odbcCommand3 = new OdbcCommand(szFindConstraintNameCmd, conn);
								odbcCommand3.Parameters.AddWithValue("",szFieldName);
								string szUniqueConstraintName = odbcCommand3.ExecuteScalar().ToString();
								odbcCommand3 = new OdbcCommand(string.Format("DROP INDEX SYS_SUCHTAB.{0}", szUniqueConstraintName), conn);
								odbcCommand3.ExecuteNonQuery();
								szSQL = string.Format("alter table SYS_SUCHTAB drop column {0}", szFieldName);
							}
							OdbcCommand odbcIndexCommand1 = new OdbcCommand(szSQL, conn);
							odbcIndexCommand1.ExecuteNonQuery();
						}
						catch(Exception ex)
						{
							// Errors in this block are rethrown with the full exception text and
							// wrapped again by the outer catch, which adds the field name.
							throw new Exception("Fehler beim Aktualisieren der SYS_SUCHTAB!\n\n" + ex.ToString());
						}
					}
				}
			}
			catch(Exception e)
			{
				return new BoolResult(false, $"Fehler beim Löschen des Indexfeldes '{fi.Name}'\n\n{e.ToString()}");
			}
			return new BoolResult(true, "");
		}

		/// <summary>
		/// Inserts a new index field into the database for all folders.
		/// bIgnoreIfExist: falls true, wird kein Fehler zurückgegeben, wenn das Feld im Ordner bereits existiert; 
		/// </summary>
		/// <param name="sIndexName"></param>
		public static BoolResult AddNewIndexField(FeldInfo fi, Dralalio.Context.DBType nGlbDBType,OdbcConnection conn, bool bIgnoreIfExist = false)
		{
			// Adds fi to folder fi.ARO in two stages. A FELDER row is always written, while the
			// SYS_SUCHTAB column, its index and any CMB_ or TRE_ table come only for the first
			// folder to use the name. Because that column is shared, a name may be reused only
			// with the same ART. Failures come back as a BoolResult instead of an exception.
			try
			{
				//Only insert into index if field is new
                switch (fi.Name.ToUpper())
                {
                    // Reserved system names are accepted as success without any change to the
                    // database.
                    case "VOLLTEXT":
                    case "A_NAME":
                    case "A_DATUM":
                    case "A_ZEIT":
                    case "UID_THIS":
                    case "UID_PARENT":
                    case "UID_BASE":
                    case "ARO":
                    case "UID_HEFT":
                    case "SYS_USER":
                    case "CHILD_COUNT":
                    case "SEG":
                    case "OFFS":
                        return new BoolResult(true, "");
                }

				OdbcCommand odbcIndexCommand = new OdbcCommand("select count(*) from FELDER where NAME=?",conn);
				odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
				object o = odbcIndexCommand.ExecuteScalar(); //Datensätze
				int count;
				// True when any folder already has a FELDER row with this name; an unparsable
				// count counts as not existing.
				bool bExistsInSearchTab = int.TryParse(o.ToString(), out count) && count > 0;

				//wichtig ist, dass es KEIN gleichnamiges archivfeld f-er einen anderen ordner gibt mit anderem datentyp
				if (bExistsInSearchTab)
				{
					// Example: "Datum" stored with ART 14 in another folder and requested here
					// with ART 4 gives a count of 1 and the conflict error. An unparsable count is
					// also treated as a conflict.
					odbcIndexCommand = new OdbcCommand("select count(*) from FELDER where NAME = ? and ART <> ?", conn);
					odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
					odbcIndexCommand.Parameters.AddWithValue("",fi.ART);
					o = odbcIndexCommand.ExecuteScalar();

					//wenn es ein solches feld bereits gibt muss rückgabewert false signalisieren, so dass Nutzer alert
					//empfängt
					if (!int.TryParse(o.ToString(), out count) || count > 0)
					{
						return new BoolResult(false, $"Der Feldname '{fi.Name}' im Ordner '{fi.ARO}' steht im Konflikt mit bereits vorhandenem Indexfeld, das einen inkompatiblen Datentyp aufweist!\n");
					}

					//nun noch prüfen, ob dieses Archivfeld im Ordner bereits existiert
					//FAZIT => check durchführen, ob das Feld zur Ordnerinfo orz im DB Feld existiert
					odbcIndexCommand = new OdbcCommand("select count(*) from FELDER where NAME=? AND ARO=?", conn);
					odbcIndexCommand.Parameters.AddWithValue("", fi.Name);
					odbcIndexCommand.Parameters.AddWithValue("", fi.ARO);
					o = odbcIndexCommand.ExecuteScalar();
					bool bExistsInOrdner = int.TryParse(o.ToString(), out count) && count > 0;
					// A name already in this folder is never inserted twice: bIgnoreIfExist turns
					// it into success, otherwise it is reported as an error.
					if (bExistsInOrdner)
					{
						if (bIgnoreIfExist)
							return new BoolResult(true, "");

						return new BoolResult(false, $"Das Indexfeld '{fi.Name}' ist im Ordner '{fi.ARO}' bereits vorhanden!");
					}

				}

				// exisitert im Ordner noch nicht > in Datenbank einfügen
				odbcIndexCommand = new OdbcCommand("insert into FELDER(ARO,NAME,XA,YA,XE,YE,ART,TAB,INFO,BESCHREIBUNG,DBUSER,DBPWD, APPENDED_FLAG) values (?,?,?,?,?,?,?,?,?,?,?,?,?)", conn);
				// The 13 values bind in the order of the insert column list. INDEX_BEZ is not part
				// of the insert and is filled later, only where a branch below creates an index.
				odbcIndexCommand.Parameters.AddWithValue("",fi.ARO);
				odbcIndexCommand.Parameters.AddWithValue("",fi.Name);
				odbcIndexCommand.Parameters.AddWithValue("",fi.XA);
				odbcIndexCommand.Parameters.AddWithValue("",fi.YA);
				odbcIndexCommand.Parameters.AddWithValue("",fi.XE);
				odbcIndexCommand.Parameters.AddWithValue("",fi.YE);
				odbcIndexCommand.Parameters.AddWithValue("",fi.ART);
				odbcIndexCommand.Parameters.AddWithValue("",fi.TAB);
				odbcIndexCommand.Parameters.AddWithValue("",fi.INFO);
				odbcIndexCommand.Parameters.AddWithValue("",fi.BESCHREIBUNG);
				odbcIndexCommand.Parameters.AddWithValue("",fi.DBUSER);
				odbcIndexCommand.Parameters.AddWithValue("",fi.DBPWD);
                odbcIndexCommand.Parameters.AddWithValue("", fi.APPENDED_FLAG);
				odbcIndexCommand.ExecuteNonQuery();
		
				//wenn bereits existierte > fertsch
				if (bExistsInSearchTab)
				{
					// The name already had a row in another folder, so the column, index and entry
					// table already exist and the method stops here; fi.LIST_ENTRIES and
					// fi.TREE_ENTRIES are then not written.
					return new BoolResult(true, "");
				}

				//*******************************************************

				// 2. SYS_SUCHTAB nachverarbeiten
				string sFeldName2 = FelderbeschrBase.GetFieldname2Description(fi.Name);
				string szFieldName = fi.Name;
				string szTableName = "SYS_SUCHTAB";
				string szArchiv = fi.ARO;
				// VARCHAR length for text, list and tree columns, the same 255 used for the ENTRY
				// and TREEINDEX columns of the entry tables.
				const int nColWidth = 255;
				// One index name is generated per call and used by every index statement and
				// INDEX_BEZ update of the chosen branch.
				string szIdxName = BuildNewIdxName(sFeldName2);
				string szSQL;

				// Create feld and index
				if(nGlbDBType == Dralalio.Context.DBType.ORACLE)
				{
					// In each Oracle case a failed ALTER TABLE breaks out of the switch, so no
					// index, INDEX_BEZ update or entry table follows, though the entry rows after
					// the switch are still attempted. MEMO columns are CLOB, OCR columns
					// VARCHAR(2000) and all others VARCHAR(255), each with a CTXSYS.CONTEXT index
					// whose name is stored in FELDER.INDEX_BEZ.
					switch (fi.ART)
					{
						case (int) DocField.Type.MEMO:
							{
								// Memo
								szSQL = string.Format("ALTER TABLE {0} ADD {1} CLOB", szTableName, sFeldName2);
								if(!SQLSend(szSQL, conn, bShowError: true))
									break;
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, bShowError: true);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							}
							break;
						case (int) DocField.Type.OCR:
							{
								// Memo (eigentlich OCR)
								szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR(2000)", szTableName, sFeldName2);
                                if (!SQLSend(szSQL, conn, true))
									break;
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, true);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							}
							break;

						case (int) DocField.Type.LIST_DETAIL:
						case (int) DocField.Type.LIST: 
							{
								// Liste 
								szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
                                if (!SQLSend(szSQL, conn, true))
									break;
								// Making columns searchable directly
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT", szIdxName, szTableName, sFeldName2);
								// Only the ALTER TABLE result decides whether a case goes on; the
								// results of the index and INDEX_BEZ statements are ignored.
								SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);

								// Create list table
                                string szListTableName = "CMB_" + sFeldName2;
								// The list table holds one ENTRY per value, and its primary key
								// makes a repeated value fail on insert.
								szSQL = string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", szListTableName);
								SQLSafeCreateTable(szListTableName, szSQL, conn, false);
								break;
							}
						case (int) DocField.Type.TREE: 
							{
								// Baum
								szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
								if(!SQLSend(szSQL, conn, bShowError: true))
									break;
								// Making columns searchable directly
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);

								// Create tree table
								string szListTableName = "TRE_" + sFeldName2;
								// Tree rows are keyed by TREEINDEX, so each node index can appear
								// only once; the column order TREEINDEX, ENTRY is what
								// SetTreeFieldEntries inserts into.
								szSQL = string.Format("CREATE TABLE {0} ( TREEINDEX VARCHAR(255) NOT NULL, ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (TREEINDEX) )", szListTableName);
								SQLSafeCreateTable(szListTableName, szSQL, conn, false);
								break;
							}
						default: 
							{
								// Text
								szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
                                if (!SQLSend(szSQL, conn, true))
									break;

								// Making columns searchable directly
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
								break;
							}
					}
				}
				else if (nGlbDBType == Dralalio.Context.DBType.MYSQL)
				{
					// MySQL stores no INDEX_BEZ. MEMO columns get MEDIUMTEXT and no index, OCR
					// columns TEXT with a FULLTEXT index, and all others VARCHAR(255) with an
					// ordinary index named IDX_ plus the column name.
					switch (fi.ART)
					{
						case (int) DocField.Type.MEMO:
							{
								// Memo
								szSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} MEDIUMTEXT", szTableName, sFeldName2);
								SQLSend(szSQL, conn, bShowError: false);
							}
							break;
						case (int) DocField.Type.OCR:
							{
								// Memo (eigentlich OCR)
								szSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} TEXT", szTableName, sFeldName2);
								if(!SQLSend(szSQL, conn, bShowError: false))
									break;
								szSQL = string.Format("ALTER TABLE {0} ADD FULLTEXT ({1})", szTableName, sFeldName2);
								SQLSend(szSQL, conn, bShowError: false);
							}
							break;

						case (int) DocField.Type.LIST_DETAIL:
						case (int) DocField.Type.LIST: 
							{
								// Feld hinzufügen
								szSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
								if(!SQLSend(szSQL, conn, bShowError: false))
									break;
								// Only the table name is quoted with backticks; the index and
								// column names go in bare, so sFeldName2 has to be a valid
								// unquoted identifier.
								szSQL = string.Format("ALTER TABLE `{0}` ADD INDEX IDX_{1} ({2})",szTableName,sFeldName2,sFeldName2);
								SQLSend(szSQL, conn, bShowError: false);

								// Create list table
								string szListTableName = "CMB_" + sFeldName2;
								// CREATE TABLE IF NOT EXISTS keeps a CMB_ table left from an
								// earlier field of the same physical name, rows included, and new
								// entries are added to it.
								szSQL = string.Format("CREATE TABLE IF NOT EXISTS {0} ( ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", szListTableName);
								SQLSend(szSQL, conn, bShowError: false);
							}
							break;
						case (int) DocField.Type.TREE: 
							{
								// Add coloumn
								szSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
								if(!SQLSend(szSQL, conn, bShowError: false))
									break;
								szSQL = string.Format("ALTER TABLE `{0}` ADD INDEX IDX_{1} ({2})",szTableName,sFeldName2,sFeldName2);
								SQLSend(szSQL, conn, bShowError: false);

								// Create tree table
								string szListTableName = "TRE_" + sFeldName2;
								szSQL = string.Format("CREATE TABLE IF NOT EXISTS {0} ( TREEINDEX VARCHAR(255) NOT NULL, ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (TREEINDEX) )", szListTableName);
								SQLSend(szSQL, conn, bShowError: false);
							}
							break;
						default: 
						{
							// Ansonsten als TEXT hinzufügen
							szSQL = string.Format("ALTER TABLE {0} ADD COLUMN {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
							if (!SQLSend(szSQL, conn, bShowError: false))
							{
							  break;
							}

							szSQL = string.Format("ALTER TABLE `{0}` ADD INDEX IDX_{1} ({2})",szTableName,sFeldName2,sFeldName2);
							SQLSend(szSQL, conn, bShowError: false);
							break;
						}
					}
				}
				else if (nGlbDBType == Dralalio.Context.DBType.INFORMIX)
				{
					// The Informix branch issues the same column types, CTXSYS index statements
					// and INDEX_BEZ updates as the Oracle branch, with a trailing semicolon on the
					// index and update statements.
					switch (fi.ART)
					{
						case (int) DocField.Type.MEMO:
							{
								// Memo
								szSQL = string.Format("ALTER TABLE {0} ADD {1} CLOB", szTableName, sFeldName2);
                                if (!SQLSend(szSQL, conn, true))
									break;
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL;", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, true);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							}
							break;
						case (int) DocField.Type.OCR:
							{
								// Memo (eigentlich OCR)
								szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR(2000)", szTableName, sFeldName2);
                                if (!SQLSend(szSQL, conn, true))
									break;
								szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL;", szIdxName, szTableName, sFeldName2);
								SQLSend(szSQL, conn, true);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
								SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							}
							break;

						case (int) DocField.Type.LIST_DETAIL:
						case (int) DocField.Type.LIST: 
						{
							// Liste 
							szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
						    if (!SQLSend(szSQL, conn, true))
						        break;

                            // Making columns searchable directly
						    szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT;", szIdxName, szTableName, sFeldName2);
						    SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
							SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);

							// Create list table
                            string szListTableName = "CMB_" + sFeldName2;
							szSQL = string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", szListTableName);
							SQLSafeCreateTable(szListTableName, szSQL, conn, false);
							break;
						}
						case (int) DocField.Type.TREE: 
						{
							// Baum
							szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
							if(!SQLSend(szSQL, conn, bShowError: true))
								break;

                            // Making columns searchable directly
						    szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT;", szIdxName, szTableName, sFeldName2);
						    SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
							SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							// Create tree table
                            string szListTableName = "TRE_" + sFeldName2;
							szSQL = string.Format("CREATE TABLE {0} ( TREEINDEX VARCHAR(255) NOT NULL, ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (TREEINDEX) )", szListTableName);
							SQLSafeCreateTable(szListTableName, szSQL, conn, false);
							break;
						}
						default: 
						{
							// Ansonsten als TEXT hinzufügen
							szSQL = string.Format("ALTER TABLE {0} ADD {1} VARCHAR({2})", szTableName, sFeldName2, nColWidth);
							if(!SQLSend(szSQL, conn, bShowError: true))
								break;
							// Making columns searchable directly
							szSQL = string.Format("CREATE INDEX {0} ON {1}({2}) INDEXTYPE IS CTXSYS.CONTEXT PARALLEL;", szIdxName, szTableName, sFeldName2);
							SQLSend(szSQL, conn, false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
							SQLSend(szSQL, conn, true, szIdxName, szArchiv, szFieldName);
							break;
						}
					}
				}
				else if (nGlbDBType == Dralalio.Context.DBType.MSSQL)
				{
					// Each SQL Server statement is wrapped in IF EXISTS on sysobjects, so if
					// SYS_SUCHTAB is missing the batch does nothing and still counts as success.
					// szFullTextCatalogName names the full-text catalog the memo column joins; the
					// catalog itself is not created here.
					string szFullTextCatalogName = "VOLLTEXT_CATALOG";

					// bSuccessfull, nAttempt and sAttemptIdxName belong to the index-creation
					// loops of the OCR, list and default cases; only one case runs per call, so
					// each loop starts from these initial values.
					bool bSuccessfull = false;
					int nAttempt = 0;
					//für fall nAttempt > 0 variable für nachname, ansonsten ist schon in szIdxName
					string sAttemptIdxName = szIdxName;

					switch (fi.ART)
					{
						// Memo columns become TEXT and join full-text search through
						// sp_fulltext_table and sp_fulltext_column in this order: register the
						// table with the catalog and szIdxName as key index, add the column,
						// activate, start change tracking, start background index updates. None of
						// their results are checked.
						case (int) DocField.Type.MEMO:
							{
								// Memo
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') ALTER TABLE {1} ADD {2} TEXT", szTableName, szTableName, sFeldName2);
								if(!SQLSend(szSQL, conn, bShowError: false))
									break;
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') EXEC sp_fulltext_table '{1}','CREATE','{2}','{3}';",szTableName,szTableName,szFullTextCatalogName,szIdxName);
								SQLSend(szSQL, conn, bShowError: false);
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') EXEC sp_fulltext_column '{1}','{2}','add';",szTableName,szTableName,sFeldName2);
								SQLSend(szSQL, conn, bShowError: false);
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') EXEC sp_fulltext_table '{1}','ACTIVATE';",szTableName,szTableName);
								SQLSend(szSQL, conn, bShowError: false);
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') EXEC sp_fulltext_table '{1}','Start_change_tracking';",szTableName,szTableName);
								SQLSend(szSQL, conn, bShowError: false);
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') EXEC sp_fulltext_table '{1}','Start_background_updateindex';",szTableName,szTableName);
								SQLSend(szSQL, conn, bShowError: false);
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
								SQLSend(szSQL, conn, false, szIdxName, szArchiv, szFieldName);
							}
							break;
						case (int) DocField.Type.OCR:
							{
								// Memo (eigentlich OCR)
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') ALTER TABLE {1} ADD {2} VARCHAR(2000)", szTableName, szTableName, sFeldName2);
                                // OCR columns become VARCHAR(2000) with an ordinary index rather
                                // than a full-text one; if the column cannot be added, the case
                                // ends here.
                                if (!SQLSend(szSQL, conn, bShowError: false))
									break;

								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3});", szTableName, szIdxName, szTableName, sFeldName2);
								//Falls gesamter Name zu lang ist
								while (!bSuccessfull)
								{
									try
									{
										SQLSend(szSQL, conn, bShowError: false);
										bSuccessfull = true;
									}
									catch
									{
										szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3}{4});", szTableName, sAttemptIdxName, szTableName, sFeldName2, nAttempt);
										nAttempt++;
									}
								}

								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
								SQLSend(szSQL, conn, false, szIdxName, szArchiv, szFieldName);
							}
							break;

						case (int) DocField.Type.LIST_DETAIL:
						case (int) DocField.Type.LIST: 
						{
							// Liste 
							szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') ALTER TABLE {1} ADD {2} VARCHAR({3})", szTableName, szTableName, sFeldName2, nColWidth);
						    if (!SQLSend(szSQL, conn, bShowError: false))
						        break;

                            // Making columns searchable directly
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3});",szTableName, szIdxName,szTableName,sFeldName2);
							while (!bSuccessfull)
							{
								try
								{
									SQLSend(szSQL, conn, bShowError: false);
									bSuccessfull = true;
								}
								catch
								{
									szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3}{4});",szTableName, sAttemptIdxName, szTableName, sFeldName2, nAttempt);
									nAttempt++;
								}
							}
							szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
							SQLSend(szSQL, conn, false, szIdxName, szArchiv, szFieldName);
							// Create list table
							string szListTableName = "CMB_" + sFeldName2;
							szSQL = string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", szListTableName);
							SQLSafeCreateTable(szListTableName, szSQL, conn, bShowError: false);
							break;
						}
						case (int) DocField.Type.TREE: 
						{
							// Baum
							szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') ALTER TABLE {1} ADD {2} VARCHAR({3})", szTableName, szTableName, sFeldName2, nColWidth);
						    if (!SQLSend(szSQL, conn, bShowError: false))
						        break;
                            // Making columns searchable directly
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3});",szTableName,szIdxName,szTableName,sFeldName2);
						    // The tree column's index is created with a single statement and no
						    // loop; its result is ignored.
						    SQLSend(szSQL, conn, bShowError: false);
							szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
							SQLSend(szSQL, conn, false, szIdxName, szArchiv, szFieldName);

							// Create tree table
							string szListTableName = "TRE_" + sFeldName2;
							szSQL = string.Format("CREATE TABLE {0} ( TREEINDEX VARCHAR(255) NOT NULL, ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY (TREEINDEX) )", szListTableName);
							SQLSafeCreateTable(szListTableName, szSQL, conn, bShowError: false);
							break;
						}
						default:
						{
							// Ansonsten als TEXT hinzufügen
							szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') ALTER TABLE {1} ADD {2} VARCHAR({3})", szTableName, szTableName, sFeldName2, nColWidth);
							// For plain text fields the index and INDEX_BEZ follow only when the
							// column was added; here that is tested directly instead of with an
							// early break.
							if(SQLSend(szSQL, conn, bShowError: false))
							{
								szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3});", szTableName, szIdxName, szTableName, sFeldName2);
								while (!bSuccessfull)
								{
									try
									{
										SQLSend(szSQL, conn, bShowError: false);
										bSuccessfull = true;
									}
									catch
									{
										szSQL = string.Format("IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name ='{0}') CREATE INDEX {1} ON {2}({3}{4});", szTableName, sAttemptIdxName, szTableName, sFeldName2, nAttempt);
										nAttempt++;
									}
								}
								szSQL = "UPDATE FELDER SET INDEX_BEZ=? WHERE ARO=? AND NAME=?;";
								SQLSend(szSQL, conn, false, szIdxName, szArchiv, szFieldName);
							}
							break;
						}
					}
				}

				// Entry rows are written only on this first-creation path and only when fi carries
				// them. Their insert results are not checked and do not change the returned
				// success.
				if(fi.ART == (int) DocField.Type.LIST_DETAIL || fi.ART == (int) DocField.Type.LIST)
				{
					if(fi.LIST_ENTRIES != null)
						SetListFieldEntries(conn, fi.Name, fi.LIST_ENTRIES);
				}
				else if(fi.ART == (int) DocField.Type.TREE)
				{
					if(fi.TREE_ENTRIES != null)
						SetTreeFieldEntries(conn, fi.Name, fi.TREE_ENTRIES);
				}
			}
			catch(Exception e)
			{
				// Failures of the FELDER checks or the insert land here with the exception
				// message; DDL failures do not, because SQLSend reports them as false.
				return new BoolResult(false, string.Format("Fehler beim Hinzufügen des Indexfeldes '{0}' zum Ordner '{1}'!\nBeschreibung: {2}", fi.Name, fi.ARO, e.Message));
			}
			return new BoolResult(true, "");
		}


        /// <summary>
        /// Opens its own connection, calls the main overload with bIgnoreIfExist false and closes
        /// the connection in finally.
        /// </summary>
        public static BoolResult AddNewIndexField(FeldInfo fi, Dralalio.Context.DBType nGlbDBType, string sConn)
		{
            OdbcConnection conn = new OdbcConnection(sConn);
			try
			{
				conn.Open();
				return AddNewIndexField(fi, nGlbDBType, conn);
			}
            catch (Exception e)
			{
				return new BoolResult(false, "Fehler beim Zugriff auf die Datenbank! " + e.Message);
			}
			finally
			{
				conn.Close();
			}
		} 
        
		/// <summary>
		/// Returns all field entries for the given list index field.
		/// </summary>
		/// <param name="sIndexName"></param>
		public static string[] GetListFieldEntries(string sDSN, string fieldName)
		{
			// Returns null when the connection cannot be opened, whereas the connection overload
			// returns an empty array when the table cannot be read.
			string[] ret = null;
            OdbcConnection conn = new OdbcConnection(sDSN);
			try
			{
				conn.Open();
				ret = GetListFieldEntries(conn, fieldName);
			}
			catch {}
			finally
			{
				conn.Close();
			}
			return ret;
		}

		/// <summary>
		/// Löscht die Tabelle für ein Archivfeld, falls vorhanden.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="fieldName"></param>
        /// <returns>true falls ok, ansonsten false => Listen-/Baumtabelle kann nicht gelöscht werden</returns>
		private static bool DeleteListFieldTable(OdbcConnection conn, string fieldName)
		{
            // Table name: "cmb_" plus the field name, in upper case, with every character outside
            // A-Z and 0-9 turned into '_'. Example: "Mandant-Name" gives CMB_MANDANT_NAME and
            // "Währung" gives CMB_W_HRUNG, since Ä is outside A-Z. SetListFieldEntries and
            // GetListFieldEntries use the same rule.
            string sTableName = "cmb_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(), @"[^A-Z0-9]", "_");
            bool bRes = false;

			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				// Any failure, including a table that never existed, returns false, and
				// DeleteIndexField then reports an error.
				OdbcCommand odbcCommand = new OdbcCommand(string.Format("drop table {0}",sTableName), conn);
				// Success means DROP TABLE ran without an exception. The row count reported for
				// DDL differs between drivers and is not used.
				odbcCommand.ExecuteNonQuery();
				bRes = true;
			}
			catch (Exception)
			{
                bRes = false;
			}
			return bRes;
		}

		/// <summary>
		/// Löscht die dem Feld gehörige Tabelle.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="fieldName"></param>
        /// <returns>true falls ok, ansonsten false => Listen-/Baumtabelle kann nicht gelöscht werden</returns>
		private static bool DeleteTreeFieldTable(OdbcConnection conn, string fieldName)
		{
            // Same naming rule as the list table, with prefix "tre_": "Kost 1" gives TRE_KOST_1.
            // Returns true only when DROP TABLE ran without an exception.
            string sTableName = "tre_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(), @"[^A-Z0-9]", "_");
            bool bRes = false;

			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				OdbcCommand odbcCommand = new OdbcCommand(string.Format("drop table {0}",sTableName), conn);
                odbcCommand.ExecuteNonQuery();
                bRes = true;
			}
			catch (Exception)
			{
                bRes = false;
			}

			return bRes;
		}

		/// <summary>
		/// Setzt die Einträge für das Listenfeld 'fieldName'.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="fieldName"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public static bool SetListFieldEntries(OdbcConnection conn, string fieldName, string[] values)
		{
			// Appends values to the list table; rows already there are kept, so this adds entries
			// rather than replacing them.
			string sTableName = "cmb_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(),@"[^A-Z0-9]","_");
			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				// Each insert has its own try, so a value that breaks the ENTRY primary key, such
				// as a duplicate, is skipped and the rest go on, and the method still returns
				// true. It returns false only when opening fails or values is null, since foreach
				// on null throws inside the outer try.
				foreach(string v in values)
				{
					try
					{
						OdbcCommand odbcCommand = new OdbcCommand(string.Format("insert into {0} values (?)",sTableName), conn);
						odbcCommand.Parameters.AddWithValue("",v);
						odbcCommand.ExecuteNonQuery();
					}
					catch
					{
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Setzt die Einträge für das Treefeld 'fieldName'.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="fieldName"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public static bool SetTreeFieldEntries(OdbcConnection conn, string fieldName, TreeItem[] values)
		{
			// Unlike the list variant, the first failing insert, for example a repeated NodeIndex,
			// stops the loop and returns false; rows inserted before it stay in the table.
			string sTableName = "tre_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(),@"[^A-Z0-9]","_");
			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				foreach(TreeItem tItem in values)
				{
					// The insert names no columns, so NodeIndex and Entry bind to the table's
					// column order TREEINDEX, ENTRY as AddNewIndexField creates it.
					OdbcCommand odbcCommand = new OdbcCommand(string.Format("insert into {0} values (?,?)",sTableName), conn);
					odbcCommand.Parameters.AddWithValue("",tItem.NodeIndex);
					odbcCommand.Parameters.AddWithValue("",tItem.Entry);
					odbcCommand.ExecuteNonQuery();
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns all field entries for the given list index field.
		/// </summary>
		/// <param name="sIndexName"></param>
		public static string[] GetListFieldEntries(OdbcConnection conn, string fieldName)
		{
			// Reads the ENTRY column of every row in whatever order the database returns, since
			// there is no ORDER BY. Any error, such as a missing table, is swallowed and the
			// entries read so far are returned, so a missing table gives an empty array.
			List<string> ret = new List<string>();
			string sTableName = "cmb_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(),@"[^A-Z0-9]","_");
			string sSql = "select * from " + sTableName;
			OdbcCommand odbcCommand = new OdbcCommand(sSql, conn);
			OdbcDataReader reader = null;
			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				reader = odbcCommand.ExecuteReader();
				while(reader.Read())
				{
					ret.Add(reader["ENTRY"].ToString());
				}
				reader.Close();
			}
			catch{}
			return ret.ToArray();
		}

		/// <summary>
		/// Returns all field entries for the given tree index field.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public static TreeItem[] GetTreeFieldEntries(string sDSN, string fieldName)
		{
			// Returns null when the connection cannot be opened; the connection overload returns
			// an empty array on read errors.
			TreeItem[] ret = null;
            OdbcConnection conn = new OdbcConnection(sDSN);
			try
			{
				conn.Open();
				ret = GetTreeFieldEntries(conn, fieldName);
			}
			catch {}
			finally
			{
				conn.Close();
			}
			return ret;
		}

		/// <summary>
		/// Returns all field entries for the given tree index field.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public static TreeItem[] GetTreeFieldEntries(OdbcConnection conn, string fieldName)
		{
			// Builds one TreeItem per row from TREEINDEX and ENTRY. Errors are swallowed and the
			// reader is closed in finally, so a missing table yields an empty array.
			List<TreeItem> ret = new List<TreeItem>();
			string sTableName = "tre_" + fieldName.ToLower();
			sTableName = Regex.Replace(sTableName.ToUpper(),@"[^A-Z0-9]","_");
			string sSql = "select * from " + sTableName;
			OdbcCommand odbcCommand = new OdbcCommand(sSql, conn);
			OdbcDataReader reader = null;
			try
			{
				// Open connection if not open
				if(conn.State != ConnectionState.Open)
					conn.Open();		
				reader = odbcCommand.ExecuteReader();
				while(reader.Read())
				{
					TreeItem titem = new TreeItem();
					titem.Entry = reader["ENTRY"].ToString();
					titem.NodeIndex = reader["TREEINDEX"].ToString();
					ret.Add(titem);
				}
			}
			catch(Exception) {}
			finally
			{
				if(reader != null)
					reader.Close();
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Inserts a new index field into the database for the given folder.
		/// </summary>
		public static void AddNewIndexField(string szFeldName,int nArt, int xa, int ya, int xe, int ye, string szARO, Dralalio.Context.DBType nDBType, OdbcConnection conn) 
		{
			// Wraps the values in a FeldInfo with empty text and credential fields; TAB,
			// APPENDED_FLAG and the entry arrays are not set here. The BoolResult is discarded, so
			// a name conflict or a field already in the folder goes unnoticed by the caller.
			FeldInfo fi = new FeldInfo();
			fi.Name = szFeldName;
			fi.ART = nArt;
			fi.XA = xa;
			fi.YA = ya;
			fi.XE = xe;
			fi.YE = ye;
			fi.ARO = szARO;
			fi.BESCHREIBUNG = "";
			fi.DBUSER = "";
			fi.DBPWD = "";
			fi.INFO = "";

		    Feld.AddNewIndexField(fi, nDBType, conn);
		}

		/// <summary>
		/// Adds all fields from PC an to the given folder info object.
		/// NOTICE: connection must be open.
		/// </summary>
		/// <param name="ordnerInfo"></param>
		public static void AddFieldsForAll(OrdnerInfo ordnerInfo, bool bUpdateModus, OdbcConnection con, Dralalio.Context.DBType dbType)
		{
			// Adds six fields with ART 4; each call stands alone, so a refused field does not stop
			// the others. The four numbers after ART go into XA, YA, XE and YE.
			AddNewIndexField("Mandant",4,10,535,255,555,ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Mandant-Name",4,10,575,255,595, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Gegenkonto-Name",4,10,615,255,635, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Konto-Name",4,10,655,255,675, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Kost1-Name",4,10,695,255,715, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Kost2-Name",4,10,735,255,755, ordnerInfo.Id, dbType, con);  
		}

		/// <summary>
		/// Adds all fields from Dorrinex to the given folder info object.
		/// NOTICE: connection must be open.
		/// </summary>
		/// <param name="ordnerInfo"></param>
		/// <param name="bUpdateModus">aktualisiert nur das feld FAELLIGKEIT</param>
		public static void AddDorrinexFields(OrdnerInfo ordnerInfo,bool bUpdateModus, OdbcConnection con, Dralalio.Context.DBType dbType)
		{
			
			// In update mode only Fälligkeit is added; otherwise the 16 fields below come first
			// and Fälligkeit last. AddNewIndexField refuses names already in the folder, so
			// repeating the call adds only the missing ones.
			if(!bUpdateModus)
			{
				AddNewIndexField("Währung",4,10,15,70,35,ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Umsatz",5,10,50,100,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("BU",4,105,50,135,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Gegenkonto",4,140,50,255,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegfeld 1",4,10,85,95,105, ordnerInfo.Id, dbType, con);
				AddNewIndexField("Datum",14,100,85,175,105, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Konto",4,180,85,255,105, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Text",4,10,120,150,140, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("U.St.Id",4,155,120,255,140, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("St.Satz",4,10,155,60,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost 1",4,65,155,125,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost 2",4,130,155,190,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost Wert",4,195,155,255,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegfeld 2",4,10,190,150,210, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Skonto",4,235,190,255,210, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Bemerkung",11,10,225,255,280, ordnerInfo.Id, dbType, con);  
			}
			AddNewIndexField("Fälligkeit",14,155,190,230,210, ordnerInfo.Id, dbType, con);  
		}

		/// <summary>
		/// Adds all fields from Adata to the given folder info object.
		/// NOTICE: connection must be open.
		/// </summary>
		/// <param name="ordnerInfo"></param>
		/// <param name="bUpdateModus">fügt keine Felder hinzu</param>
		public static void AddAdataFields(OrdnerInfo ordnerInfo,bool bUpdateModus, OdbcConnection con, Dralalio.Context.DBType dbType)
		{
			
			// In update mode this method adds nothing; otherwise it adds the 33 fields below in
			// order.
			if(!bUpdateModus)
			{

				// The account field's name depends on the folder name: "Eingangsrechnungen" gives
				// Kreditor, "Ausgangsrechnungen" gives Debitor, anything else Konto. The
				// comparison is exact and case-sensitive.
				string sehrWichtigeVariableName = "Konto";
				if (ordnerInfo.Name == "Eingangsrechnungen")
					sehrWichtigeVariableName = "Kreditor";
				if (ordnerInfo.Name == "Ausgangsrechnungen")
					sehrWichtigeVariableName = "Debitor";

				AddNewIndexField("SA",4,10,15,55,35, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("BKZ",4,65,15,105,35, ordnerInfo.Id, dbType, con);  
				AddNewIndexField(sehrWichtigeVariableName,4,115,15,180,35, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Brutto",5,190,15,255,35, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegdatum",14,10,55,75,75, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Eing.Datum",14,85,55,145,75, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Beleg/2",4,155,55,255,75, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Mw1",4,10,95,50,115, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("MwSt-Betrag 1",5,60,95,130,115, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Mw2",4,140,95,180,115, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("MwSt-Betrag 2",5,190,95,255,115, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Netto",5,10,135,105,155, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("MW",4,115,135,150,155, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("G-Konto",4,165,135,255,155, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("KST",4,10,175,90,195, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("KTR",4,100,175,255,195, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Buchungstext",4,10,215,255,235, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("WKZ",4,10,255,60,275, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("ZKZ",4,70,255,105,275, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("N-T",4,140,255,180,275, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Fälligkeit",14,190,255,255,275, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Sk-%",4,10,295,60,315, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Skontoabzug",5,70,295,130,315, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("SK-T",4,140,295,180,315, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Sk-Frist",14,190,295,255,315, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("RA",4,10,335,60,355, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Auftr.Nr.",4,70,335,255,355, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("BLZ",4,10,375,120,395, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Bankkonto",4,130,375,255,395, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Verwendungszweck",4,10,415,255,435, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Betrieb",4,10,455,55,475, ordnerInfo.Id, dbType, con);  
				// Mandant is also added by AddFieldsForAll with other numbers; on the same folder,
				// whichever call runs first wins and the later one is refused as already present.
				AddNewIndexField("Mandant",4,65,455,255,475, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegnummer",4,10,495,255,515, ordnerInfo.Id, dbType, con);  
			}
		}

		/// <summary>
		/// Adds all fields from Datev to the given folder info object.
		/// </summary>
		/// <param name="ordnerInfo"></param>
		public static void AddDatevFields(OrdnerInfo ordnerInfo,bool bUpdateModus, OdbcConnection con, Dralalio.Context.DBType dbType)
		{
			

			// Adds the same 16 fields, with the same values, as the non-update part of
			// AddDorrinexFields, but without Fälligkeit; update mode adds nothing.
			if(!bUpdateModus)
			{
				AddNewIndexField("Währung",4,10,15,70,35,ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Umsatz",5,10,50,100,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("BU",4,105,50,135,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Gegenkonto",4,140,50,255,70, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegfeld 1",4,10,85,95,105, ordnerInfo.Id, dbType, con);
				AddNewIndexField("Datum",14,100,85,175,105, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Konto",4,180,85,255,105, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Text",4,10,120,150,140, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("U.St.Id",4,155,120,255,140, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("St.Satz",4,10,155,60,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost 1",4,65,155,125,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost 2",4,130,155,190,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Kost Wert",4,195,155,255,175, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Belegfeld 2",4,10,190,150,210, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Skonto",4,235,190,255,210, ordnerInfo.Id, dbType, con);  
				AddNewIndexField("Bemerkung",11,10,225,255,280, ordnerInfo.Id, dbType, con);
			}
		}

		/// <summary>
		/// Adds all fields from WAC to the given folder info object.
		/// </summary>
		/// <param name="ordnerInfo"></param>
		public static void AddWACFields(OrdnerInfo ordnerInfo, bool bUpdateModus, OdbcConnection con, Dralalio.Context.DBType dbType)
		{
			
			// Update mode adds only Fälligkeit, with the numbers AddDorrinexFields uses, and
			// returns. The full set of 14 fields differs from that method: SL instead of BU,
			// Kostenart instead of Kost Wert, no St.Satz, Skonto or Bemerkung, and Fälligkeit at
			// 170,190,255,210. Which numbers a folder keeps depends on which mode added Fälligkeit
			// first.
			if(bUpdateModus)
			{
				AddNewIndexField("Fälligkeit",14,155,190,230,210, ordnerInfo.Id, dbType, con);  
				return;
			}
			AddNewIndexField("Währung",4,10,15,70,35, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Umsatz",5,10,50,100,70, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("SL",4,105,50,135,70, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Gegenkonto",4,140,50,255,70, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Belegfeld 1",4,10,85,95,105, ordnerInfo.Id, dbType, con);
			AddNewIndexField("Datum",14,100,85,175,105, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Konto",4,180,85,255,105, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Text",4,10,120,150,140, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("U.St.Id",4,155,120,255,140, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Kost 1",4,10,155,85,175, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Kost 2",4,90,155,165,175, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Kostenart",4,170,155,255,175, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Belegfeld 2",4,10,190,165,210, ordnerInfo.Id, dbType, con);  
			AddNewIndexField("Fälligkeit",14,170,190,255,210, ordnerInfo.Id, dbType, con);
		}
	}
}
