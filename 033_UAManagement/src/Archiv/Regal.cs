/*
 * Manages shelf records (rows of the REGALE table) inside an archive over an ODBC connection:
 * finding a free name, importing, creating, loading, listing, renaming and deleting shelves, plus
 * getting or creating the client shelf and the base shelf on demand. A shelf ID has the form
 * "ANAME:RNAME". SetID spreads that ID to the shelf's folders, so it must run before Create or
 * Import writes them. Create and Delete also create or delete the shelf's folders through Ordner.
 * Load and create methods report failure through the RegalInfo.Error field rather than by
 * throwing.
 */
using System.Text.RegularExpressions;
using System;
using System.Data;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Managers;
using UAManagement.Helpers;
using Dralalio.Management;
using Dralalio.Context;
using System.Collections.Generic;
using UAManagement.Expectionfactories;

namespace UAManagement.Archiv
{
    //===========================================================================
    public class Regal
    {
        /// <summary>
        /// Finds a shelf name that is still free in archive sAName and returns it in sName, with
        /// its derived ID in sID. A name counts as taken when a shelf in that archive already has
        /// the derived ID as RNAME or the name as its description.
        /// </summary>
        public static void GetUniqueName(string sAName, String sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            int iCopy=0;
            sName = sNewName;
            // The loop ends only when the query returns a parsable count of zero or less. The
            // first pass tests sNewName unchanged, and later passes test numbered copies.
            while ( true )
            {
                sID = UAManagement.CManageInfo.BuildID(sName);

                // Matches on the ID as well as the description, so two names that derive the same
                // ID count as a clash.
                OdbcCommand cmd = new OdbcCommand(@"select count(*) from REGALE where ANAME=? AND (RNAME=? OR BESCHR = ?)", conn);
                cmd.Parameters.AddWithValue("", sAName);
                cmd.Parameters.AddWithValue("", sID);
                cmd.Parameters.AddWithValue("", sName);
                object count = cmd.ExecuteScalar();
                int iCount;

                if ( count != null && int.TryParse(count.ToString(), out iCount) && iCount <= 0 )
                    break;                    
                
                // The suffix and the prefix together are capped at 20 characters. For "Steuerakten
                // Archiv" the first copy is the first 10 characters plus " Kopie (1)", giving
                // "Steuerakte Kopie (1)". From copy 10 on the suffix is 11 characters long, so
                // only 9 are kept.
                string sCopy = String.Format(" Kopie ({0})",iCopy+1);
                sName = sNewName.Substring(0, Math.Min(sNewName.Length, 20 - sCopy.Length)) + sCopy;
                iCopy++;                
            }
        }

        //---------------------------------------------------------------------------
        public static Boolean Import(ArchivInfo ai, RegalInfo srcRegInfo, String sNewName, OdbcConnection conn, DBType type, FIBU fibu)
        {
            // Renames the given shelf to a free name in the target archive and rewrites its IDs
            // and its folders' IDs before inserting it. The passed RegalInfo is changed in place.
            string sRName, sRID;
            GetUniqueName(ai.Id, sNewName, conn, out sRName, out sRID);

            srcRegInfo.Name = sRName;
            Regal.SetID(srcRegInfo, ai.Id, sRID);

            // Returns Create's result, so a clash or a folder failure gives false, with details in
            // srcRegInfo.Error.
            return Regal.Create(srcRegInfo, conn, type, fibu);
        }
        /// <summary>
        /// Same as the overload above, but opens and closes its own connection from the connection
        /// string.
        /// </summary>
        public static Boolean Import(ArchivInfo ai, RegalInfo srcRegInfo, String sNewName, String sConn, DBType type, FIBU fibu)
        {
            OdbcConnection conn = null;
            try
            {
                conn = new OdbcConnection(sConn);
                conn.Open();
                return Import(ai, srcRegInfo, sNewName, conn, type, fibu);
            }
            catch
            {
                // Any exception, including a failure to open the connection, gives false without
                // an error message.
                return false;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }

        //***************************************************************************
        public static RegalInfo LoadOrCreateMandantRegal(int iMandantenNr, int iKanzlei, FIBU iFibu, DBType dbType, System.Data.Odbc.OdbcConnection conn)
        {
            RegalInfo regInfo;
            // Derives the archive and shelf names and descriptions for this client, office and
            // bookkeeping type. All lookups and creations below use them.
            AROInfo aroInfo = Ordner.BuildMandantAROInfo(iMandantenNr, iKanzlei, String.Empty, iFibu);            

            try
            {
                // Gets the archive or creates it. A null result or one with Error counts as
                // missing.
                ArchivInfo archInfo = Archiv.GetById(aroInfo.sAName, conn, false, false, false); 
                if (archInfo == null || archInfo.Error != null)
                {
                    archInfo = Archiv.Create(aroInfo.sABeschr, null, conn, dbType, iFibu);
                    if (archInfo == null || archInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Archivstruktur!");
                }

                // The shelf description is only set on a shelf this call creates. An existing
                // shelf is returned as loaded.
                regInfo = GetById(aroInfo.sARName, conn, false, false);
                if (regInfo == null || regInfo.Error != null)
                {
                    regInfo = Regal.Create(archInfo, aroInfo.sRBeschr, null, conn, dbType, iFibu);
                    if (regInfo == null || regInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Regalstruktur!");

                    //Unterscheidung nach Kanzlei und Mandant - Beschriftung hinzufügen
                    if (iFibu != FIBU.WAC || iKanzlei != -1)
                    {
                        // The description gets the client's name from MANDANTEN for every case
                        // except WAC with office -1. If no client row matches, the name stays
                        // empty.
                        System.Data.Odbc.OdbcCommand cmd = new OdbcCommand(@"select BESCHR from MANDANTEN where MANDANTENNR=? and KANZLEI=? and FIBU=?", conn);
                        cmd.Parameters.AddWithValue("", iMandantenNr);
                        cmd.Parameters.AddWithValue("", iKanzlei);
                        cmd.Parameters.AddWithValue("", iFibu);
                        OdbcDataReader dr = cmd.ExecuteReader();
                        String sMandantName = String.Empty;
                        try
                        {
                            if (dr.Read())
                                sMandantName = dr["BESCHR"].ToString();
                        }
                        finally
                        {
                            dr.Close();
                        }

                        // For example, an sRName of "M1001" and a client name "Client A" give the
                        // description "[M1001] Client A".
                        String sNewName = String.Format("[{0}] {1}", aroInfo.sRName, sMandantName);

                        // The update targets the shelf just created, by its AR key. The returned
                        // regInfo still holds the description it was created with.
                        cmd = new OdbcCommand(@"update REGALE set BESCHR=? where AR=?", conn);
                        cmd.Parameters.AddWithValue("", sNewName);
                        cmd.Parameters.AddWithValue("", regInfo.Id);
                        cmd.ExecuteNonQuery();
                    }
                    //Unterscheidung nach Kanzlei und Mandant - Ende
                }
            }
            catch (Exception ex)
            {
                // Both thrown creation failures and database exceptions end here and become a
                // fresh RegalInfo whose Error carries the message.
                regInfo = new RegalInfo();
                regInfo.Error = new UAManagement.CManageError(ex.Message);
                return regInfo;
            }

            return regInfo;
        }

        //---------------------------------------------------------------------------
        public static void SetID(RegalInfo ri, String sAName, String sRName)
        {
            // Writes the archive and shelf name parts, rebuilds the combined ID, and then passes
            // the new names to every folder so their IDs stay consistent with the shelf.
            ri.ANAME = sAName;
            ri.RNAME = sRName;
            ri.Id = String.Format("{0}:{1}", ri.ANAME, ri.RNAME);

            foreach (OrdnerInfo oi in ri.Ordner)
            { 
                Ordner.SetID(oi, ri.ANAME, ri.RNAME, oi.ONAME);
            }
        }

        //###########################################################################
        //---------------------------------------------------------------------------
        public static RegalInfos GetByArchiv(String archID, OdbcConnection con, bool bMitOrdnern, bool bMitFeldern)
        {
            // Loads every shelf of an archive through GetById. Argument problems are reported in
            // the returned RegalInfos.Error instead of by throwing.
            var infos = new RegalInfos();
            if (con == null)
            {
                infos.Error = new CManageError("Der Parameter con ist null.");
                return infos;
            }
            // The archive ID is checked for format only here. Whether the archive exists is not
            // checked.
            if (!Archiv.IsValidId(archID))
            {
                infos.Error = new CManageError(String.Format("Der Parameter archID '{0}' ist ungültig.", archID));
                return infos;
            }

            List<RegalInfo> lstResult = new List<RegalInfo>();

            String sQuery = "select count(*) from REGALE where ANAME = ?";

            System.Data.Odbc.OdbcCommand command = new OdbcCommand(sQuery, con);
            command.Parameters.AddWithValue("", archID);
            System.Data.Odbc.OdbcDataReader dataReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                // If the archive has no shelves, an error result is returned. A count that does
                // not parse falls through to the listing.
                var obj = command.ExecuteScalar();
                int count = -1;
                if (obj != null && int.TryParse(obj.ToString(), out count))
                {
                    if (count < 1)
                    {
                        infos.Error = new CManageError(String.Format("Archiv mit ID {0} existiert nicht.", archID));
                        return infos;
                    }
                }

                // The same command object is reused for the name query, so its parameters are
                // cleared and added again.
                command.Parameters.Clear();
                command.CommandText =
                @"select RNAME FROM REGALE 
WHERE ANAME = ?";
                command.Parameters.AddWithValue("", archID);

                dataReader = command.ExecuteReader();
                List<String> listRegale = new List<String>();
                while (dataReader.Read())
                {
                    listRegale.Add(dataReader["RNAME"].ToString());
                }
                // The reader is closed before GetById is called, so no reader is open while
                // further commands run on the same connection.
                dataReader.Close();

                foreach (var sRegal in listRegale)
                {
                    var regalID = String.Format("{0}:{1}", archID, sRegal);
                    // Each shelf is loaded on its own. Shelves that load with an Error are left
                    // out without being reported.
                    var regInfo = Regal.GetById(regalID, con, bMitOrdnern, bMitFeldern);
                    if (regInfo.Error == null)
                    {
                        lstResult.Add(regInfo);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception discards shelves already loaded, so the result is all or nothing.
                lstResult.Clear();
            }
            finally
            {
                if (dataReader != null && !dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }

            // Result is only set when at least one shelf loaded. Otherwise it keeps its default,
            // and Error may stay null.
            if (lstResult.Count > 0)
                infos.Result = lstResult.ToArray();

            return infos;
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Anlage eines neuen Regales in einem bestehenden Archiv.
        /// </summary>
        /// <param name="archInfo">Die ArchivInfo in der das Regal angelegt werden soll.</param>
        /// <param name="sRegalName">Der Regalname.</param>
        /// <param name="sPath">Der Regalpfad.</param>
        /// <param name="con">Eine Systemverbindung zum Unidesdb.</param>
        /// <returns>Die RegalInfo.</returns>
        public static RegalInfo Create(ArchivInfo archInfo, String sRegalName, String sPath, OdbcConnection con, DBType type, FIBU fibu)
        {
            // Checks that the archive has an ID and that the name is 1 to 255 characters long. It
            // then derives the shelf ID from the name and inserts the shelf through the overload
            // below.
            RegalInfo ri = new RegalInfo();
            if (String.IsNullOrEmpty(archInfo.Id) ||
                String.IsNullOrEmpty(sRegalName) ||
                sRegalName.Length > 255)
            {
                ri.Error = new CManageError("RegalInfo kann nicht erstellt werden. Ungültige Parameter");
                return ri;
            }
            // The RNAME part comes from BuildID, while the unchanged name is stored as the
            // description.
            SetID(ri, archInfo.Id, UAManagement.CManageInfo.BuildID(sRegalName));
            ri.Name = sRegalName;
            ri.Path = sPath;

            // The boolean result is dropped. Callers read success from ri.Error.
            Create(ri, con, type, fibu);
            return ri;
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Anlage eines neuen Regales in einem bestehenden Archiv.
        /// </summary>
        /// <param name="ri">Eine RegalInfo.</param>
        /// <param name="con">Eine Systemverbindung zum Unidesdb.</param>
        /// <returns>True falls Erfolgreich, falls Fehler False.</returns>
        public static bool Create(RegalInfo ri, OdbcConnection con, DBType type, FIBU fibu)
        {
            // Inserts the shelf and then its folders. Two checks run first, and the insert happens
            // only if both pass: the archive must exist and the AR key must be unused. Returns
            // true only on full success.
            Boolean bError = false;
            string sQuery = "select count(ANAME) from ARCHIVE where ANAME = ?";
            System.Data.Odbc.OdbcCommand command = new OdbcCommand(sQuery, con);
            command.Parameters.AddWithValue("", ri.ANAME ?? String.Empty);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                var obj = command.ExecuteScalar();
                int count = -1;
                // A missing archive gives a specific message when the count is 0. A null or
                // unparsable count gives a generic one. The duplicate check still runs afterwards.
                if (obj == null || !int.TryParse(obj.ToString(), out count) || count == 0)
                {
                    ri.Error = new CManageError();
                    ri.Error.ErrorMsg = count == 0 ? string.Format("Archiv mit der ID '{0}' existiert nicht.", ri.ANAME) : "RegalInfo kann nicht erstellt werden.";
                    bError = true;
                }

                command.Parameters.Clear();
                // If both checks fail, the second error replaces the first in ri.Error.
                command.CommandText = "select count(AR) from REGALE where AR = ?";
                command.Parameters.AddWithValue("", ri.Id ?? String.Empty);
                obj = command.ExecuteScalar();
                count = -1;
                // Only a count of exactly 1 gives the "already exists" message. Any higher count
                // gives the generic message.
                if (obj == null || !int.TryParse(obj.ToString(), out count) || count > 0)
                {
                    ri.Error = new CManageError();
                    ri.Error.ErrorMsg = count == 1 ? string.Format("Regal mit der ID '{0}' existiert schon.", ri.Id) : "RegalInfo kann nicht erstellt werden.";
                    bError = true;
                }

                if (bError == false)
                {
                    command.Parameters.Clear();
                    command.CommandText = "INSERT INTO REGALE(AR, ANAME, RNAME, BESCHR, PATH) VALUES (?, ?, ?, ?, ?)";
                    command.Parameters.AddWithValue("", ri.Id ?? String.Empty);
                    command.Parameters.AddWithValue("", ri.ANAME ?? String.Empty);
                    command.Parameters.AddWithValue("", ri.RNAME ?? String.Empty);
                    command.Parameters.AddWithValue("", ri.Name ?? String.Empty);
                    command.Parameters.AddWithValue("", ri.Path ?? String.Empty);
                    command.ExecuteNonQuery();

                    if (ri.Ordner != null)
                    {
                        foreach (OrdnerInfo oi in ri.Ordner)
                        {
                            // A folder that cannot be created throws with its own error text. The
                            // shelf row inserted above and any folders created earlier stay in
                            // place.
                            if (!Ordner.Create(oi, con, type, fibu, true))
                            {
                                string s = "";
                                if (oi.Error != null)
                                {
                                    s += oi.Error.ErrorMsg;
                                }
                                throw new Exception(s);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception replaces an earlier error message with a message that includes the
                // exception text.
                ri.Error = new CManageError();
                ri.Error.ErrorMsg = string.Format("RegalInfo kann nicht erstellt werden. \n\n{0}", ex.Message);
                bError = true;
            }
            return !bError;
        }        

        //---------------------------------------------------------------------------
        /// <summary>
        /// Liefert die RegalInfo eines angegebenen Regal.
        /// </summary>
        /// <param name="ID">Die Regal ID.</param>
        /// <param name="sConn">Der sConn-String einer gültigen Systemdatenbankverbindung.</param>
        /// <param name="bMitOrdnern">Angabe ob die Ordner erstellt werden sollen.</param>
        /// <returns>Eine gültige RegalInfo oder eine mit Fehler.</returns>
        public static RegalInfo GetById(String ID, String sConn, bool bMitOrdnern, bool bMitFeldern)
        {
            System.Data.Odbc.OdbcConnection con = null;
            RegalInfo ri = null;
            // Opens its own connection from the string and delegates to the connection overload.
            // Like that overload, it returns null for an unknown ID.
            if (string.IsNullOrEmpty(sConn))
            {
                ri = new RegalInfo();
                ri.Error = new CManageError("Der Parameter sConn ist null oder leer.");
                return ri;
            }
            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                ri = Regal.GetById(ID, con, bMitOrdnern, bMitFeldern);
            }
            catch
            {
                // Every exception becomes the connection-opening message, including ones raised
                // while loading.
                ri = new RegalInfo();
                ri.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung");
                return ri;
            }
            finally
            {
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return ri;
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Liefert die RegalInfo Reagls anhand des Regal IDs.
        /// </summary>
        /// <param name="ID">Regal ID.</param>
        /// <param name="con">Eine gültige Systemdatenbankverbindung.</param>
        /// <param name="bMitOrdnern">Angabe ob die Ordner erstellt werden sollen.</param>
        /// <returns>Eine gültige RegalInfo oder eine mit Fehler.</returns>
        public static RegalInfo GetById(String ID, OdbcConnection con, bool bMitOrdnern, bool bMitFeldern)
        {
            Boolean bError = false;
            RegalInfo ri = new RegalInfo();
            // Up to 41 characters are allowed, which is two 20-character parts joined by a colon.
            // The format itself is not checked.
            if (String.IsNullOrEmpty(ID) ||
                ID.Length > (20 + 1 + 20))
            {
                ri.Error = new CManageError("RegalInfo kann nicht geliefert werden. Ungültige Parameter.");
                return ri;
            }
            ri.Id = ID;
            string sQuery = "select ANAME,BESCHR, PATH, RNAME  from REGALE where AR = ?";
            System.Data.Odbc.OdbcCommand command = new OdbcCommand(sQuery, con);
            command.Parameters.AddWithValue("", ID);
            System.Data.Odbc.OdbcDataReader dataReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                dataReader = command.ExecuteReader();
                // Only the first matching row is read. With no row, the method returns null and
                // not a RegalInfo with Error, so callers must check for both.
                if (dataReader.Read())
                {
                    ri.Name = dataReader["BESCHR"].ToString();
                    ri.Path = dataReader["PATH"].ToString();
                    ri.ANAME = dataReader["ANAME"].ToString();
                    ri.RNAME = dataReader["RNAME"].ToString();
                }
                else
                {
                    ri = null;
                    bError = true;
                }
                dataReader.Close();
            }
            catch (Exception ex)
            {
                ri.Error = new CManageError(String.Format("RegalInfo kann nicht geliefert werden.\n{0}", ex.Message));
                bError = true;
            }
            finally
            {
                if (dataReader != null && !dataReader.IsClosed)
                {
                    dataReader.Close();
                }
            }

            if (bError == false)
            {
                // Folders are loaded only when the shelf row was found and read without error.
                // bMitFeldern is passed on to the folder loader.
                if (bMitOrdnern == true)
                {
                    var ordnerInfos = Ordner.GetByRegal(ID, con, bMitFeldern);
                    if (ordnerInfos.Error == null)
                    {
                        if (ordnerInfos.Result != null)
                        {
                            ri.Ordner = ordnerInfos.Result;
                        }
                    }
                    else
                    {
                        // A folder loading error is stored in ri.Error, but the shelf data already
                        // read is still returned.
                        ri.Error = new CManageError(String.Format("Ordner konnten nicht erstellt werden.{0}{1}", Environment.NewLine, ordnerInfos.Error.ErrorMsg));
                    }
                }
            }

            return ri;
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Löscht ein Regal.
        /// </summary>
        /// <param name="ID">Eine gültige Regal ID.</param>
        /// <param name="type">Datenbanktyp.</param>
        /// <param name="fibu">Fibutyp.</param>
        /// <param name="con">Eine Systemverbindung zum Unidesdb.</param>
        /// <returns>Gibt Null zurück falls das löschen des Regales erfolgreich war, falls ein Fehler auftrat wird ein Fehlerobjekt zurückgegeben.</returns>
        public static CManageError Delete(String ID, DBType type, FIBU fibu, OdbcConnection con)
        {
            // Loads the shelf with folders and fields so that Delete can also remove the folders.
            // An unknown ID gives null from GetById, which is returned as an error.
            RegalInfo rInfo = GetById(ID, con, true, true);
            if (rInfo == null)
                return new CManageError(String.Format("RegalInfo konnte nicht gelöscht werden.\nRegal mit der ID '{0}' existiert nicht.", ID));
            return Delete(rInfo, type, fibu, con);
        }

        public static CManageError Delete(RegalInfo ri, DBType type, FIBU fibu, OdbcConnection con)
        {
            Boolean bError = false;
            CManageError err = null;
            // A RegalInfo that already carries an Error is not deleted, and its message is wrapped
            // into the returned error.
            if (ri.Error == null)
            {
                System.Data.Odbc.OdbcCommand registralCommand = new OdbcCommand("", con);
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    // The ID must split into exactly two parts. Otherwise nothing is deleted, and
                    // null (success) is returned.
                    string[] ss = ri.Id.Split(':');
                    if (ss.Length == 2 && bError == false)
                    {
                        // The row is matched by the ANAME and RNAME fields, not by the AR key
                        // itself.
                        registralCommand.CommandText = @"
delete from REGALE 
where ANAME = ? AND RNAME = ?
";
                        registralCommand.Parameters.AddWithValue("", ri.ANAME ?? String.Empty);
                        registralCommand.Parameters.AddWithValue("", ri.RNAME ?? String.Empty);
                        registralCommand.ExecuteNonQuery();

                        if (ri.Ordner != null)
                        {
                            foreach (OrdnerInfo oi in ri.Ordner)
                            {
                                // Folders are deleted only after the shelf row. Their individual
                                // results are not checked.
                                Ordner.Delete(oi, type, fibu, con);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    err = new CManageError(String.Format("RegalInfo konnte nicht gelöscht werden.\n{0}", ex.Message));
                }
            }
            else
            {
                err = new CManageError(String.Format("RegalInfo konnte nicht gelöscht werden.\n{0}", ri.Error.ErrorMsg));
            }
            // Null means success.
            return err;
        }

        //---------------------------------------------------------------------------
        public static CManageError Rename(String ID, String NewName, OdbcConnection con)
        {
            // Unlike the other methods, a null connection throws here instead of returning an
            // error.
            if (con == null)
            {
                throw new NullReferenceException();
            }
            CManageError err = null;
            if (string.IsNullOrEmpty(ID) || ID.Length > (20 + 1 + 20)
                || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
            {
                return new CManageError("Regal konnte nicht umbennant werden. Ungültige Parameter.");
            }
            // Only the description (BESCHR) changes. AR and RNAME keep the old ID. If no row
            // matches, the method still returns null (success).
            string sQuery = "update REGALE set BESCHR = ? where AR = ?";
            System.Data.Odbc.OdbcCommand command = new OdbcCommand(sQuery, con);
            command.Parameters.AddWithValue("", NewName);
            command.Parameters.AddWithValue("", ID);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                err = new CManageError(String.Format("Regal konnte nicht umbennant werden.{0}", ex.Message));
            }
            return err;
        }

        //***************************************************************************
        public static RegalInfo LoadOrCreateBasisRegal(FIBU iFibu, DBType dbType, System.Data.Odbc.OdbcConnection conn)
        {
            // Gets or creates the fixed base shelf "MANDANTEN:BASISREGAL" and its archive
            // "MANDANTEN".
            RegalInfo regInfo;
            try
            {
                // Lookup uses the fixed archive ID, while creation passes the description
                // "Mandanten". The IDs of the created archive come from that description.
                ArchivInfo archInfo = Archiv.GetById("MANDANTEN", conn, false, false, false); 
                if (archInfo == null || archInfo.Error != null)
                {
                    archInfo = Archiv.Create("Mandanten", null, conn, dbType, iFibu);
                    if (archInfo == null || archInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Archivstruktur!");
                }
                                
                // If the shelf is not found, it is created from the name "Basisregal". Its RNAME
                // is derived by BuildID.
                regInfo = GetById("MANDANTEN:BASISREGAL", conn, false, false);
                if (regInfo == null || regInfo.Error != null)
                {
                    regInfo = Regal.Create(archInfo, "Basisregal", null, conn, dbType, iFibu);
                    if (regInfo == null || regInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Regalstruktur!");
                }
            }
            catch (Exception ex)
            {
                // Creation failures and database exceptions become a RegalInfo whose Error holds
                // the message.
                return new RegalInfo() { Error = new CManageError(ex.Message) };
            }
            return regInfo;
        }
        //************************************

        /// <summary>
        /// Liefert TRUE falls sID gültige Regal ID ist.
        /// </summary>
        public static bool IsValidId(String sID)
        {
            // Null or empty IDs are rejected before the regular expression runs.
            if (String.IsNullOrEmpty(sID))
                return false;

            // Both parts must be 1 to 20 uppercase ASCII letters, digits or underscores. For
            // example, "MANDANTEN:BASISREGAL" matches, but "Mandanten:X" does not.
            String pattern = "^[A-Z0-9_]{1,20}:[A-Z0-9_]{1,20}$";
            return Regex.IsMatch(sID, pattern);
        }

        public static bool IsValid(RegalInfo ri)
        {
            // Returns true when the ID and both name parts are present, within their length
            // limits, and consistent. The local variable holds the result, not an error flag.
            Boolean bError = true;
            if (string.IsNullOrEmpty(ri.Id)
                || string.IsNullOrEmpty(ri.ANAME)
                || string.IsNullOrEmpty(ri.RNAME)
                || ri.Id.Length > (20 + 20 + 1)
                || ri.ANAME.Length > 20
                || ri.RNAME.Length > 20)
            {
                bError = false;
            }
            else if (!String.Equals(ri.Id.ToUpper(), String.Format("{0}:{1}", ri.ANAME, ri.RNAME)))
            {
                // Only the ID is uppercased before comparing. So an ID "a:b" with ANAME "A" and
                // RNAME "B" passes, while lowercase name parts always fail.
                bError = false;
            }
            return bError;
        }
    }
    //***************************************************************************
}
