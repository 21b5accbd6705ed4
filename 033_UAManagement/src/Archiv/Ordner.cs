/*
 * Manages folder rows of the ORDNER table over ODBC: creating them, importing them under a unique
 * name, loading them by ID or by shelf, updating, renaming, deleting and validating them. A folder
 * ID has the form ANAME:RNAME:ONAME. SetID keeps that ID, the three name parts and every field's
 * ARO in step, and IsValid later checks that agreement. Create and Delete also add or drop the
 * folder's index fields through Feld; for the MANDANTEN:BASISREGAL shelf they, like Rename, mirror
 * the change to all clients through MandFolderSync. CreateBasisFolder and CreateMandantFolder load
 * or create a shelf, reuse or create the folder, then add the fields chosen by the FIBU value.
 * Methods that receive an OdbcConnection open it when it is closed, except GetUniqueName, which
 * expects it open, and do not close it themselves; the connection-string overloads open and close
 * their own.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dralalio;

using UAManagement.Helpers;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.FENSAREX;

namespace UAManagement.Archiv
{
    /// <summary>
    /// All members are static; state lives only in the database and in the OrdnerInfo objects
    /// passed through.
    /// </summary>
    public class Ordner
    {
        /// <summary>
        /// Finds a description and ONAME not yet used by a folder in the given archive and shelf.
        /// Each round builds the ID from the candidate name and counts rows whose ONAME equals that
        /// ID or whose BESCHR equals the name. The loop ends only when that count parses and is
        /// zero or less; otherwise the next copy suffix is tried. sName and sID return the accepted
        /// name and its ID.
        /// </summary>
        public static void GetUniqueName(string sAName, string sRName, string sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            int index = 0;
            sName = sNewName;
            while(true)
            {
                sID = CManageInfo.BuildID(sName);
                OdbcCommand cmd= new OdbcCommand("select count(*) from ORDNER where AName=? AND RName=? AND (OName = ? OR BESCHR = ?)", conn);
                cmd.Parameters.AddWithValue("", sAName);
                cmd.Parameters.AddWithValue("", sRName);
                cmd.Parameters.AddWithValue("", sID);
                cmd.Parameters.AddWithValue("", sName);
                object objCount = cmd.ExecuteScalar();
                int iCount;
                if (objCount != null && int.TryParse(objCount.ToString(), out iCount) == true && iCount <= 0)
                    break;

                // The suffix is always added to the original sNewName, cut so the result fits 20
                // characters. For a 25-character name, " Kopie (1)" is 10 characters, so 10
                // original characters remain and the candidate is 20 long. From " Kopie (10)" on,
                // the 11-character suffix leaves 9. Shorter names stay whole.
                string szCopy = string.Format(" Kopie ({0})", index + 1);
                sName = sNewName.Substring(0, Math.Min(sNewName.Length, 20 - szCopy.Length)) + szCopy;
                index++;
            }
        }

        /// <summary>
        /// Prepares a folder for a target shelf: the requested name is made unique first, then the
        /// name, the ID and each field's ARO are rewritten in place on srcOrdnerInfo. Create then
        /// inserts it with administrator rights.
        /// </summary>
        public static bool Import(RegalInfo ri, OrdnerInfo srcOrdnerInfo, string sNewName, OdbcConnection conn, Context.DBType type, Context.FIBU fibu)
        {
            string id;
            Ordner.GetUniqueName(ri.ANAME, ri.RNAME, sNewName, conn, out sNewName, out id);
            srcOrdnerInfo.Name = sNewName;
            SetID(srcOrdnerInfo, ri.ANAME, ri.RNAME, id);


            return Create(srcOrdnerInfo, conn, type, fibu, true);
        }

        /// <summary>
        /// Opens its own connection for the import and closes it afterwards. Any exception,
        /// including one from opening, yields false with no message; failures inside Create are
        /// reported through srcOrdnerInfo.Error instead.
        /// </summary>
        public static bool Import(RegalInfo ri, OrdnerInfo srcOrdnerInfo, string sNewName, string sConn, Context.DBType type, Context.FIBU fibu)
        {
            OdbcConnection conn = null;
            try
            {
                conn = new OdbcConnection(sConn);
                conn.Open();
                return Import(ri, srcOrdnerInfo, sNewName, conn, type, fibu);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }


        /// <summary>
        /// Composes Id from the three parts, e.g. "A", "R", "O" gives "A:R:O", the form IsValid
        /// checks. Each field's ARO is set to the same ID so the fields follow the folder; a null
        /// Felder is skipped.
        /// </summary>
        public static void SetID(OrdnerInfo oi, string sAName, string sRName, string sOName)
        {
            oi.ANAME = sAName;
            oi.RNAME = sRName;
            oi.ONAME = sOName;
            oi.Id = string.Format("{0}:{1}:{2}", sAName, sRName, sOName);

            if (oi.Felder != null)
            {
                foreach (FeldInfo fi in oi.Felder)
                    fi.ARO = oi.Id;
            }
        }

        /// <summary>
        /// Loads all folders of one shelf, given by its "ANAME:RNAME" ID, optionally with their
        /// fields. Problems come back on the returned object's Error rather than being thrown: a
        /// null connection, an ID rejected by Regal.IsValidId, a missing shelf or any database
        /// exception. Result stays null when the shelf has no folders.
        /// </summary>
        public static OrdnerInfos GetByRegal(string regID, OdbcConnection con, bool bMitFeldern)
        {
            OrdnerInfos odis = new OrdnerInfos();
            if (con == null)
            {
                odis.Error = new CManageError("OdbcConnection con ist null.");
                return odis;
            }
            if (Regal.IsValidId(regID) == false)
            {
                odis.Error = new CManageError("RegalID ist ungültig.");
                return odis;
            }

            List<OrdnerInfo> list = new List<OrdnerInfo>();

            // The shelf check fails only when the count parses and is below one; a null or
            // unparsable count lets the folder query run.
            string szReg = "select count(*) from REGALE where AR = ?";
            OdbcCommand cmdReg = new OdbcCommand(szReg, con);
            cmdReg.Parameters.AddWithValue("", regID);

            OdbcDataReader rd = null;
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                object objCount = cmdReg.ExecuteScalar();
                int iCount = -1;
                if (objCount != null && int.TryParse(objCount.ToString(), out iCount) == true && iCount < 1)
                {
                    odis.Error = new CManageError(string.Format("Regal mit ID {0} existiert nicht.", regID));
                    return odis;
                }

                // The same command object is reused, so the shelf-ID parameter must be cleared
                // before the join query adds its own.
                cmdReg.Parameters.Clear();
                cmdReg.CommandText = @"select ARO
,ORDNER.ONAME
,ORDNER.RNAME
,ORDNER.ANAME
,ORDNER.BESCHR
,ORDNER.PATH
,ANZFELDER
,FARBE
,ANZDOK
,GESP
,BITMAP
,REPL
,BENACHR
,AUTO_OCR FROM ORDNER INNER JOIN REGALE ON (REGALE.RNAME = ORDNER.RNAME AND REGALE.ANAME=ORDNER.ANAME)
WHERE REGALE.AR  = ?";
                cmdReg.Parameters.AddWithValue("", regID);

                rd = cmdReg.ExecuteReader();
                while (rd.Read())
                {
                    OrdnerInfo new_info = new OrdnerInfo();
                    new_info.Id = rd["ARO"].ToString();
                    new_info.ONAME = rd["ONAME"].ToString();
                    new_info.RNAME = rd["RNAME"].ToString();
                    new_info.ANAME = rd["ANAME"].ToString();
                    new_info.Name = rd["BESCHR"].ToString();
                    new_info.Path = rd["PATH"].ToString();

                    // Numeric columns are set only when they are non-NULL and parse as int;
                    // otherwise the property keeps 0, the value Create writes as NULL.
                    int iValue = 0;
                    if (rd.IsDBNull(rd.GetOrdinal("ANZFELDER")) == false && int.TryParse(rd["ANZFELDER"].ToString(), out iValue) == true)
                        new_info.ANZFELDER = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("FARBE")) == false && int.TryParse(rd["FARBE"].ToString(), out iValue) == true)
                        new_info.FARBE = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("ANZDOK")) == false && int.TryParse(rd["ANZDOK"].ToString(), out iValue) == true)
                        new_info.ANZDOK = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("GESP")) == false && int.TryParse(rd["GESP"].ToString(), out iValue) == true)
                        new_info.GESP = iValue;
                    new_info.BITMAP = rd["BITMAP"].ToString();
                    // REPL holds one character, so only the first character of a non-empty value
                    // is kept.
                    if (rd.IsDBNull(rd.GetOrdinal("REPL")) == false && rd["REPL"].ToString().Length > 0)
                        new_info.REPL = rd["REPL"].ToString()[0];
                    new_info.BENACHR = rd["BENACHR"].ToString();
                    if (rd.IsDBNull(rd.GetOrdinal("AUTO_OCR")) == false && int.TryParse(rd["AUTO_OCR"].ToString(), out iValue) == true)
                        new_info.AUTO_OCR = iValue;

                    list.Add(new_info);
                }
                // The reader is closed before fields are loaded, because Feld.GetByOrdner runs
                // further commands on the same connection.
                rd.Close();

                if (bMitFeldern == true)
                {
                    foreach (OrdnerInfo oi in list)
                        oi.Felder = Feld.GetByOrdner(oi.Id, con, false, 0);
                }
            }
            catch (Exception e)
            {
                // On any failure, folders already read are dropped and only the error is returned.
                list.Clear();
                odis.Error = new CManageError(e.Message);
                return odis;
            }
            finally
            {
                if (rd != null && rd.IsClosed == false)
                    rd.Close();
            }
            if (list.Count > 0)
                odis.Result = list.ToArray();

            return odis;
        }

        /// <summary>
        /// Inserts a folder from an OrdnerInfo whose ID and name parts are already set, e.g. by
        /// SetID. It then adds its index fields, syncs the MANDANTEN base shelf and, by default,
        /// grants administrator rights. Exceptions from these steps are caught here and written to
        /// oi.Error; the method returns true only when oi.Error is null at the end.
        /// </summary>
        public static bool Create(OrdnerInfo oi, OdbcConnection con, Context.DBType type, Context.FIBU fibu, bool bAutoAdminRights = true)
        {
            // The shelf ID comes from the folder's own parts, e.g. ANAME "A" and RNAME "R" give
            // "A:R".
            string szRegalID = oi.ANAME + ":" + oi.RNAME;

            OdbcCommand cmd = new OdbcCommand("select count(AR) from REGALE where AR = ?", con);
            cmd.Parameters.AddWithValue("", szRegalID);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                object objCount = cmd.ExecuteScalar();
                int iCount = -1;
                // A null count keeps iCount at -1 and selects the generic message. A count of 0,
                // or an unparsable one (TryParse then sets iCount to 0), selects the missing-shelf
                // message.
                if (objCount == null || int.TryParse(objCount.ToString(), out iCount) == false || iCount == 0)
                {
                    oi.Error = new CManageError();
                    oi.Error.ErrorMsg = (iCount == 0) ? string.Format("Regal mit der ID '{0}' existiert nicht.", szRegalID) : "OrdnerlInfo kann nicht erstellt werden.";
                    return false;
                }

                cmd = new OdbcCommand("select count(ARO) from ORDNER where ARO = ? ", con);
                cmd.Parameters.AddWithValue("", oi.Id);
                objCount = cmd.ExecuteScalar();
                iCount = -1;
                // Any existing row with this ID stops the insert. The "already exists" text is
                // used only for a count of exactly 1; a null, unparsable or higher count gets the
                // generic text.
                if (objCount == null || int.TryParse(objCount.ToString(), out iCount) == false || iCount > 0)
                {
                    oi.Error = new CManageError();
                    oi.Error.ErrorMsg = (iCount == 1) ? string.Format("Ordner mit der ID '{0}' existiert schon.", oi.Id) : "OrdnerInfo kann nicht erstellt werden.";
                    return false;
                }

                // Zero numbers, a zero REPL and empty strings are written as NULL. Reading them
                // back through ToString therefore gives 0 or an empty string.
                cmd = new OdbcCommand("INSERT INTO ORDNER(ARO, ANAME, RNAME, ONAME, BESCHR, PATH, ANZFELDER, FARBE, ANZDOK,GESP,BITMAP,REPL,BENACHR, AUTO_OCR) "
                + "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);
                cmd.Parameters.AddWithValue("", oi.Id);
                cmd.Parameters.AddWithValue("", oi.ANAME);
                cmd.Parameters.AddWithValue("", oi.RNAME);
                cmd.Parameters.AddWithValue("", oi.ONAME);
                cmd.Parameters.AddWithValue("", oi.Name);
                cmd.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.Path) ? (object)DBNull.Value : (object)oi.Path);
                cmd.Parameters.AddWithValue("", oi.ANZFELDER == 0 ? (object)DBNull.Value : (object)oi.ANZFELDER);
                cmd.Parameters.AddWithValue("", oi.FARBE == 0 ? (object)DBNull.Value : (object)oi.FARBE);
                cmd.Parameters.AddWithValue("", oi.ANZDOK == 0 ? (object)DBNull.Value : (object)oi.ANZDOK);
                cmd.Parameters.AddWithValue("", oi.GESP == 0 ? (object)DBNull.Value : (object)oi.GESP);
                cmd.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.BITMAP) ? (object)DBNull.Value : (object)oi.BITMAP);
                cmd.Parameters.AddWithValue("", oi.REPL == 0 ? (object)DBNull.Value : (object)oi.REPL);
                cmd.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.BENACHR) ? (object)DBNull.Value : (object)oi.BENACHR);
                cmd.Parameters.AddWithValue("", oi.AUTO_OCR == 0 ? (object)DBNull.Value : (object)oi.AUTO_OCR);
                cmd.ExecuteNonQuery();

                // Index fields are added in list order. The first failure throws, and the catch
                // below turns it into oi.Error with the field's own error text appended.
                if (oi.Felder != null)
                {
                    foreach (FeldInfo fi in oi.Felder)
                    {
                        BoolResult br = Feld.AddNewIndexField(fi, type, con, false);
                        if (br.Result == false)
                        {
                            String szErrorMsg = "Fehler beim Anlegen der Indexfelder!\n\n";
                            if (br.Error != null)
                                szErrorMsg += br.Error.ErrorMsg;

                            throw new Exception(szErrorMsg);
                        }
                    }
                }

                // Folders on the MANDANTEN:BASISREGAL shelf are also created for all clients. The
                // sync result replaces oi.Error and so decides the return value.
                if (oi.ANAME == "MANDANTEN" && oi.RNAME == "BASISREGAL")
                    oi.Error = MandFolderSync.CreateFolderForAllMandanten(oi, false, fibu, type, con);

                // Grants the Administratoren group rights on the new folder ID unless the caller
                // opts out.
                if (bAutoAdminRights == true)
                    Rechte.UpdateGruppenRechte("Administratoren", new string[] { oi.Id }, true, true, true, con);
            }
            catch (Exception e)
            {
                oi.Error = new CManageError();
                oi.Error.ErrorMsg = string.Format("Ordner kann nicht erstellt werden. \n\n{0}", e.Message);
            }

            return oi.Error == null;
        }


        /// <summary>
        /// Builds a new OrdnerInfo for a shelf from a display name and an optional path, then
        /// stores it through Create. Invalid shelf info, or an empty name or one over 255
        /// characters, returns an object with Error set and writes nothing. ONAME comes from
        /// CManageInfo.BuildID of the name. Whether Create succeeded is visible only through the
        /// returned object's Error.
        /// </summary>
        public static OrdnerInfo Create(RegalInfo regalInfo, string sOrdnerName, string sPath, OdbcConnection con, Context.DBType dbType, Context.FIBU fibu, bool bAutoAdminRights = true)
        {
            OrdnerInfo oi = new OrdnerInfo();

            if (Regal.IsValid(regalInfo) == false || string.IsNullOrEmpty(sOrdnerName) || sOrdnerName.Length > 255)
            {
                oi.Error = new CManageError("OrdnerInfo kann nicht erstellt werden. Ungültige Parameter");
                return oi;
            }

            SetID(oi, regalInfo.ANAME, regalInfo.RNAME, CManageInfo.BuildID(sOrdnerName));
            oi.Name = sOrdnerName;
            oi.Path = sPath;
            Ordner.Create(oi, con, dbType, fibu, bAutoAdminRights);

            return oi;
        }

        /// <summary>
        /// Opens its own connection for one lookup and closes it again. The inner overload catches
        /// its own database errors, so this catch mainly sees failures creating or opening the
        /// connection, all reported as a connection-opening error.
        /// </summary>
        public static OrdnerInfo GetById(string ID, string sConn, bool bMitFeldern)
        {
            OdbcConnection con = null;
            OrdnerInfo ordner = null;
            try
            {
                con = new OdbcConnection(sConn);
                con.Open();

                ordner = GetById(ID, con, bMitFeldern);
            }
            catch
            {
                ordner = new OrdnerInfo();
                ordner.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung");
                return ordner;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                    con.Close();
            }

            return ordner;
        }

        /// <summary>
        /// Loads one folder by its full ID, optionally with its fields. The returned object is
        /// never null; problems are reported in Error.
        /// </summary>
        public static OrdnerInfo GetById(string ID, OdbcConnection con, bool bMitFeldern)
        {
            bool blError = false;
            OrdnerInfo oi = new OrdnerInfo();

            // 62 is the longest ID that three 20-character parts and two colons can form (20 + 1 +
            // 20 + 1 + 20).
            if (string.IsNullOrEmpty(ID) || ID.Length > 62)
            {
                oi.Error = new CManageError("OdrnerInfo kann nicht geliefert werden. Ungültige Parameter.");
                return oi;
            }
            oi.Id = ID;

            string szSelect = "select ARO, ANAME, RNAME, ONAME, BESCHR, PATH, ANZFELDER, FARBE, ANZDOK, GESP, BITMAP,REPL, BENACHR, AUTO_OCR from ORDNER where ARO = ?";
            OdbcCommand cmd = new OdbcCommand(szSelect, con);
            cmd.Parameters.AddWithValue("", ID);
            OdbcDataReader rd = null;
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                rd = cmd.ExecuteReader();

                // When no row matches, the name parts stay null, so the IsValid check below fails
                // and sets Error. CreateBasisFolder and CreateMandantFolder rely on that error to
                // detect a missing folder.
                if (rd.Read() == true)
                {
                    oi.Id = rd["ARO"].ToString();
                    oi.ONAME = rd["ONAME"].ToString();
                    oi.RNAME = rd["RNAME"].ToString();
                    oi.ANAME = rd["ANAME"].ToString();
                    oi.Name = rd["BESCHR"].ToString();
                    oi.Path = rd["PATH"].ToString();

                    int iValue = 0;
                    if (rd.IsDBNull(rd.GetOrdinal("ANZFELDER")) == false && int.TryParse(rd["ANZFELDER"].ToString(), out iValue) == true)
                        oi.ANZFELDER = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("FARBE")) == false && int.TryParse(rd["FARBE"].ToString(), out iValue) == true)
                        oi.FARBE = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("ANZDOK")) == false && int.TryParse(rd["ANZDOK"].ToString(), out iValue) == true)
                        oi.ANZDOK = iValue;
                    if (rd.IsDBNull(rd.GetOrdinal("GESP")) == false && int.TryParse(rd["GESP"].ToString(), out iValue) == true)
                        oi.GESP = iValue;
                    oi.BITMAP = rd["BITMAP"].ToString();
                    if (rd.IsDBNull(rd.GetOrdinal("REPL")) == false && rd["REPL"].ToString().Length > 0)
                        oi.REPL = rd["REPL"].ToString()[0];
                    if (rd.IsDBNull(rd.GetOrdinal("AUTO_OCR")) == false && int.TryParse(rd["AUTO_OCR"].ToString(), out iValue) == true)
                        oi.AUTO_OCR = iValue;
                    oi.BENACHR = rd["BENACHR"].ToString();
                }
                rd.Close();

                // IsValid also rejects a stored row whose ARO differs, ignoring case, from
                // ANAME:RNAME:ONAME.
                if (IsValid(oi) == false)
                {
                    oi.Error = new CManageError(string.Format("OrdnerInfo nicht validierbar.", new object[] { }));
                    blError = true;
                }

                if (blError == false)
                {
                    // Fields are loaded only for a valid folder, and only when the caller asks for
                    // them.
                    if (bMitFeldern == true)
                        oi.Felder = Feld.GetByOrdner(ID, con, false, 0);
                }
            }
            catch (Exception e)
            {
                oi.Error = new CManageError(string.Format("OrdnerInfo kann nicht geliefert werden.\n{0}", e.Message));
                blError = true;
            }
            finally
            {
                if (rd != null && rd.IsClosed == false)
                    rd.Close();
            }

            return oi;
        }

        /// <summary>
        /// Loads the folder with its fields so Delete can drop their index fields too; a load error
        /// becomes the returned error.
        /// </summary>
        public static CManageError Delete(string ID, Context.DBType type, Context.FIBU fibu, OdbcConnection con)
        {
            OrdnerInfo oi = GetById(ID, con, true);
            return Delete(oi, type, fibu, con);
        }

        /// <summary>
        /// Deletes the folder row, then each of its index fields, then its client copies when the
        /// folder is on MANDANTEN:BASISREGAL. Returns null on success and a CManageError otherwise.
        /// An Error already set on oi is wrapped, and nothing is deleted.
        /// </summary>
        public static CManageError Delete(OrdnerInfo oi, Context.DBType type, Context.FIBU fibu, OdbcConnection con)
        {
            bool blError = false;
            CManageError ce = null;
            if (oi.Error == null)
            {
                OdbcCommand comand = new OdbcCommand("", con);
                try
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    // Only IDs with exactly three colon-separated parts are deleted; any other ID
                    // leaves the database unchanged and returns null.
                    string[] ids = oi.Id.Split(new char[] { ':' });

                    if (ids.Length == 3)
                    {
                        if (blError == false)
                        {
                            comand.CommandText = "delete from ORDNER where ARO = ?";
                            comand.Parameters.AddWithValue("", oi.Id);
                            comand.ExecuteNonQuery();

                            // The first failing field deletion throws, skipping the remaining
                            // fields and the client sync; the folder row is already deleted by
                            // then.
                            if (oi.Felder != null)
                            {
                                BoolResult br;
                                foreach (FeldInfo fi in oi.Felder)
                                {
                                    br = Feld.DeleteIndexField(fi, type, con);
                                    if (br.Result == false)
                                    {
                                        throw new Exception(br.Error.ErrorMsg);
                                    }
                                }
                            }

                            // The client sync result is stored on oi.Error, not in the returned
                            // error, so callers must check both.
                            if (oi.ANAME == "MANDANTEN" && oi.RNAME == "BASISREGAL")
                                oi.Error = MandFolderSync.DeleteFolderForAllMandanten(oi, fibu, type, con);
                        }
                    }
                }
                catch (Exception e)
                {
                    ce = new CManageError(string.Format("OrdnerInfo konnte nicht gelöscht werden.\n{0}", e.Message));
                }
            }
            else
            {
                ce = new CManageError(string.Format("OrdnerInfo konnte nicht gelöscht werden.\n{0}", oi.Error.ErrorMsg));
            }

            return ce;
        }

        /// <summary>
        /// Writes all editable columns of an existing folder selected by Id and requires IsValid to
        /// pass first. Unlike Create, zero numbers are written as 0 and null strings as empty
        /// strings, not NULL. Returns null on success.
        /// </summary>
        public static CManageError Update(OrdnerInfo ordnerInfo, OdbcConnection con)
        {
            CManageError ce = null;
            if (IsValid(ordnerInfo) == true)
            {
                // REPL is updated only when it holds a letter or digit; otherwise its column is
                // left out of the statement and keeps its stored value.
                string szReplacement = string.Empty;
                if (char.IsLetterOrDigit(ordnerInfo.REPL))
                    szReplacement = ", REPL = ?";

                string szUpdate = string.Format(@"
update ORDNER set 
BESCHR = ?,
PATH = ?,
ANZFELDER = ?,
FARBE = ?,
ANZDOK = ?,
GESP = ?,
BITMAP = ?
{0},
BENACHR = ?,
AUTO_OCR = ?
where ARO = ?
", szReplacement);
                OdbcCommand cmd = new OdbcCommand(szUpdate, con);
                cmd.Parameters.AddWithValue("", ordnerInfo.Name ?? string.Empty);
                cmd.Parameters.AddWithValue("", ordnerInfo.Path ?? string.Empty);
                cmd.Parameters.AddWithValue("", ordnerInfo.ANZFELDER);
                cmd.Parameters.AddWithValue("", ordnerInfo.FARBE);
                cmd.Parameters.AddWithValue("", ordnerInfo.ANZDOK);
                cmd.Parameters.AddWithValue("", ordnerInfo.GESP);
                cmd.Parameters.AddWithValue("", ordnerInfo.BITMAP ?? string.Empty);
                // The REPL parameter is added only when its placeholder was inserted, at the same
                // position, because ODBC matches "?" placeholders by order.
                if (szReplacement.Length > 0)
                    cmd.Parameters.AddWithValue("", ordnerInfo.REPL.ToString());
                cmd.Parameters.AddWithValue("", ordnerInfo.BENACHR ?? string.Empty);
                cmd.Parameters.AddWithValue("", ordnerInfo.AUTO_OCR);
                cmd.Parameters.AddWithValue("", ordnerInfo.Id);
                try
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    ce = new CManageError(string.Format("Regal konnte nicht aktualisiert werden.{0}", e.Message));
                }
            }
            else
            {
                ce = new CManageError(string.Format("OrdnerInfo konnte nicht aktualisiert werden,\n da das Objekt von OrdnerInfo nicht validierbar ist.", new object[] { }));
            }
            return ce;
        }

        /// <summary>
        /// Changes only the BESCHR description; ARO and ONAME stay the same, so the folder ID does
        /// not change. A null connection throws instead of returning an error.
        /// </summary>
        public static CManageError Rename(string ID, string NewName, Context.FIBU fibu, OdbcConnection con)
        {
            if (con == null)
                throw new NullReferenceException();

            CManageError ce = null;

            // Ordner für Mandanten BASISREGAL wird synchon für alle Mandanten umbenannt
            if (ID.StartsWith("MANDANTEN:BASISREGAL:") == true)
            {
                // For base-shelf folders the client copies are renamed first. A sync error is
                // thrown rather than returned, leaving this row unrenamed. If the folder cannot be
                // loaded, the sync is skipped and only this row is renamed.
                OrdnerInfo oi = Ordner.GetById(ID, con, false);
                if (oi != null && oi.Error == null)
                {
                    CManageError syncCE = MandFolderSync.RenameFolderForAllMandanten(oi, NewName, fibu, con);
                    if (syncCE != null)
                        throw new Exception(syncCE.ErrorMsg);
                }
            }

            // The limits match GetById (62 characters for the ID) and Create (255 for the name).
            if (string.IsNullOrEmpty(ID) || ID.Length > 62 || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
            {
                return new CManageError("Ordner konnte nicht umbennant werden. Ungültige Parameter.");
            }


            string szSelect = "update ORDNER set BESCHR = ? where ARO = ?";
            OdbcCommand cmd = new OdbcCommand(szSelect, con);
            cmd.Parameters.AddWithValue("", NewName);
            cmd.Parameters.AddWithValue("", ID);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ce = new CManageError(string.Format("Ordner konnte nicht umbennant werden.{0}", e.Message));
            }

            return ce;
        }

        /// <summary>
        /// Checks that all three parts are present and at most 20 characters long, and that Id
        /// equals "ANAME:RNAME:ONAME" ignoring case. Id "a:r:o" with parts "A", "R", "O" passes;
        /// "A:R:X" does not.
        /// </summary>
        public static bool IsValid(OrdnerInfo oi)
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(oi.Id) || string.IsNullOrEmpty(oi.ANAME) || oi.ANAME.Length > 20 || string.IsNullOrEmpty(oi.RNAME) || oi.RNAME.Length > 20 || string.IsNullOrEmpty(oi.ONAME) || oi.ONAME.Length > 20)
                isValid = false;
            else
            {
                if (string.Equals(oi.Id.ToUpper(), string.Format("{0}:{1}:{2}", oi.ANAME, oi.RNAME, oi.ONAME).ToUpper()) == false)
                    isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Checks only the text shape of an ID, without any database lookup: three parts of 1 to 20
        /// letters, digits or underscores, joined by colons. "MANDANTEN:BASISREGAL:X" matches,
        /// while "A:B" and "A-B:C:D" do not.
        /// </summary>
        public static bool IsValidId(string sID)
        {
            if (string.IsNullOrEmpty(sID))
                return false;

            string szPattern = "^[A-Za-z0-9_]{1,20}:[A-Za-z0-9_]{1,20}:[A-Za-z0-9_]{1,20}$";
            return Regex.IsMatch(sID, szPattern);
        }

        /// <summary>
        /// Holds the descriptions and the name parts of a client's archive, shelf and folder, plus
        /// the composed shelf ID sARName and folder ID sAROName.
        /// </summary>
        public struct AROInfo
        {
            public string sARName;
            public string sAROName;

            public string sAName;
            public string sABeschr;

            public string sRName;
            public string sRBeschr;

            public string sOName;
            public string sOBeschr;
        }
        /// <summary>
        /// Derives these names for a client folder without touching the database. For WAC with
        /// iKanzlei -1 the archive description is "Kanzlei", otherwise "Mandanten". The shelf
        /// description is the client number padded to eight digits, e.g. 42 gives "00000042". Each
        /// description goes through CDbFunctions.NormElementNameVorSql to give its name part, and
        /// the parts are joined with colons.
        /// </summary>
        public static AROInfo BuildMandantAROInfo(int iMandantenNr, int iKanzlei, string sFolderName, Context.FIBU fibu)
        {
            AROInfo arois = new AROInfo();

            if (fibu == Context.FIBU.WAC && iKanzlei == -1)
                arois.sABeschr = "Kanzlei";
            else
                arois.sABeschr = "Mandanten";

            arois.sRBeschr = iMandantenNr.ToString("00000000");
            arois.sOBeschr = sFolderName;

            arois.sAName = CDbFunctions.NormElementNameVorSql(arois.sABeschr);
            arois.sRName = CDbFunctions.NormElementNameVorSql(arois.sRBeschr);
            arois.sOName = CDbFunctions.NormElementNameVorSql(arois.sOBeschr);

            arois.sARName = arois.sAName + ":" + arois.sRName;

            arois.sAROName = arois.sARName + ":" + arois.sOName;
            return arois;
        }

        /// <summary>
        /// Makes sure a folder with the given name exists on the MANDANTEN:BASISREGAL shelf and
        /// carries the fields for the given FIBU. The shelf is loaded or created first; an existing
        /// folder is reused, otherwise one is created. Errors up to that point return an OrdnerInfo
        /// with Error set, while the field step below runs outside the try.
        /// </summary>
        public static OrdnerInfo CreateBasisFolder(string sFolderName, Context.FIBU iFibu, Context.DBType dbType, OdbcConnection conn)
        {
            OrdnerInfo oi;
            bool bRegalVorhanden = true;
            try
            {
                RegalInfo ri = Regal.LoadOrCreateBasisRegal(iFibu, dbType, conn);
                if (ri.Error != null)
                    throw new Exception(ri.Error.ErrorMsg);

                string szAROID = string.Format("MANDANTEN:BASISREGAL:{0}", CDbFunctions.NormElementNameVorSql(sFolderName)); //Basisordner legt 3-Ordner unter Mandanten:Basisregal an 

                oi = Ordner.GetById(szAROID, conn, false);
                // GetById sets Error when the row is missing, which is how absence is detected
                // here. bRegalVorhanden then becomes false and is passed to the field step.
                if (oi == null || oi.Error != null) // wenn der Ordner nicht vorhanden ist, wird er erstellt
                {
                    bRegalVorhanden = false;

                    oi = Ordner.Create(ri, sFolderName, null, conn, dbType, iFibu);
                    if (oi == null || oi.Error != null)
                        throw new Exception("Fehler beim Anlegen der Ordnerstruktur!");
                }
            }
            catch (Exception err)
            {
                return new OrdnerInfo() { Error = new CManageError(err.Message) };
            }

            // DORRINEX and INTEGRA share one field set, and any other FIBU value gets the DATEV
            // fields.
            switch (iFibu)
            {
                case Context.FIBU.DATEV:
                    Feld.AddDatevFields(oi, bRegalVorhanden, conn, dbType);
                    break;
                case Context.FIBU.DORRINEX:
                case Context.FIBU.INTEGRA:
                    Feld.AddDorrinexFields(oi, bRegalVorhanden, conn, dbType);
                    break;
                case Context.FIBU.ADATA:
                    Feld.AddAdataFields(oi, bRegalVorhanden, conn, dbType);
                    break;
                case Context.FIBU.WAC:
                    Feld.AddWACFields(oi, bRegalVorhanden, conn, dbType);
                    break;
                default:
                    Feld.AddDatevFields(oi, bRegalVorhanden, conn, dbType);
                    break;
            }

            return oi;
        }

        /// <summary>
        /// Client counterpart of CreateBasisFolder. It loads or creates the client's shelf and
        /// reuses or creates the folder whose ID BuildMandantAROInfo derives. It then adds the
        /// FIBU-specific fields, and finally the field descriptions selected as APPENDED for this
        /// folder.
        /// </summary>
        public static OrdnerInfo CreateMandantFolder(string szKuerzel, int iMandantenNr, int iKanzlei, string sFolderName, Context.FIBU iFibu, Context.DBType dbType, OdbcConnection conn)
        {
            OrdnerInfo oi = null;
            bool bRegalExists = true;

            try
            {
                RegalInfo ri = Regal.LoadOrCreateMandantRegal(iMandantenNr, iKanzlei, iFibu, dbType, conn);
                if (ri.Error != null)
                    throw new Exception(ri.Error.ErrorMsg);

                AROInfo aroi = BuildMandantAROInfo(iMandantenNr, iKanzlei, sFolderName, iFibu);

                oi = Ordner.GetById(aroi.sAROName, conn, false);
                // A missing folder shows up as an Error from GetById; bRegalExists then becomes
                // false, which tells the field step that the folder is new.
                if (oi == null || oi.Error != null)
                {
                    bRegalExists = false;
                    oi = Ordner.Create(ri, aroi.sOBeschr, null, conn, dbType, iFibu);
                    if (oi == null || oi.Error != null)
                        throw new Exception("Fehler beim Anlegen der Ordnerstruktur!");
                }
            }
            catch (Exception err)
            {
                oi = new OrdnerInfo();
                oi.Error = new CManageError(err.Message);
                return oi;
            }

            switch (iFibu)
            {
                case Context.FIBU.DATEV:
                    Feld.AddDatevFields(oi, bRegalExists, conn, dbType);
                    break;
                case Context.FIBU.DORRINEX:
                case Context.FIBU.INTEGRA:
                    Feld.AddDorrinexFields(oi, bRegalExists, conn, dbType);
                    break;
                case Context.FIBU.ADATA:
                    Feld.AddAdataFields(oi, bRegalExists, conn, dbType);
                    break;
                case Context.FIBU.WAC:
                    Feld.AddWACFields(oi, bRegalExists, conn, dbType);
                    break;
                default:
                    Feld.AddDatevFields(oi, bRegalExists, conn, dbType);
                    break;
            }



            // zusätzliche Felder anlegen
            List<Feldbeschreibung> feldbeschreibungs = CAROFieldHelpers.GetFildsDescriptionListSorted(oi.Id, conn, false, CAROFieldHelpers.FieldSelectType.APPENDED);
            // Each appended description is turned into a FeldInfo for this folder's ID and added
            // as an index field, after the FIBU-specific fields.
            foreach (var feldb in feldbeschreibungs)
            {
                FeldInfo feldInfo = Feld.BuildFeldInfo(oi.Id, feldb, conn);

                Feld.AddNewIndexField(feldInfo, dbType, conn, true);
            }
            return oi;            
        }
    }
}
