/*
 * Manages archive folders, which are ORDNER rows addressed by a three-part ID of the form
 * "ANAME:RNAME:ONAME", over an ODBC connection. The code reads folders into OrdnerInfo objects and
 * creates, imports, updates, renames and deletes them, and it converts between internal IDs and
 * descriptive names. Creation checks the shelf and name conflicts, inserts the row, then adds
 * index fields, entry masks and administrator rights, and reports failure through oi.Error.
 * Folders in the Mandanten archive's BASISREGAL shelf act as templates: their rows, fields, rights
 * and descriptions are copied into the same-named folder of every other Mandanten shelf. SQL
 * parameters are positional "?" placeholders, and MSSQL uses "+" for concatenation while other
 * database types use CONCAT.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.FENSAREX;

using Context=Dralalio.Context;
using System.Text.RegularExpressions;

namespace UAManagement.Archiv
{
    /// <summary>
    /// Menegment Ordner
    /// </summary>
    public class Ordner
    {
        public const string STD_BU_MASK_NAME = "-Standard-";

        /// <summary>
        /// Finds a folder name that is free within one shelf, returning it in sName and its derived
        /// ID in sID. The candidate is free when no ORDNER row in the same archive and shelf has
        /// the derived ID as ONAME or the candidate as BESCHR. The first candidate is sNewName
        /// unchanged. After each collision a " Kopie (n)" suffix is tried, counting up from 1.
        /// </summary>
        public static void GetUniqueName(string sAName, string sRName,  string sNewName, OdbcConnection conn, out string sName, out string sID)
        {
            int i = 0;
            sName = sNewName;
            while (true)
            {
                sID = CManageInfo.BuildID(sName);

                // A new command is built on every pass, because both the ID and the name change
                // with each candidate.
                OdbcCommand test = new OdbcCommand("select count(*) from ORDNER where AName=? AND RName=? AND (OName = ? OR BESCHR = ?)", conn);
                test.Parameters.AddWithValue("", sAName);
                test.Parameters.AddWithValue("", sRName);
                test.Parameters.AddWithValue("", sID);
                test.Parameters.AddWithValue("", sName);

                object o = test.ExecuteScalar();

                int iResult;

                // The loop ends only when the count is read and parsed as zero or less. A null or
                // unparsable scalar does not end it; it moves on to the next suffix instead.
                if (o != null && int.TryParse(o.ToString(), out iResult) && iResult <= 0)
                    break;


                // The suffix is always added to the original sNewName, not to the previous
                // candidate. So the second collision gives "... Kopie (2)", not "... Kopie (1)
                // Kopie (2)".
                string sAddOn = string.Format(" Kopie ({0})", (i + 1));
                // The base is cut so that base plus suffix is at most 20 characters. For example,
                // "Eingangsrechnungen2024" (22 chars) with " Kopie (1)" (10 chars) keeps 10
                // characters: "Eingangsre Kopie (1)". From " Kopie (10)" on, the suffix has 11
                // characters and the base keeps 9.
                sName = sNewName.Substring(0, Math.Min(sNewName.Length, 20 - sAddOn.Length)) + sAddOn;
                i++;
            }
        }

        /// <summary>
        /// Imports a folder description into shelf ri under a free name. srcOrdnerInfo is changed
        /// in place: it gets the unique name, new IDs and a retargeted ARO on its index fields. Its
        /// index fields and entry-mask fields are then checked, and only if every check passes is
        /// the folder created. Creation runs with administrator rights, the type-mismatch check and
        /// the BASISREGAL conflict check all switched on. The result is false when
        /// srcOrdnerInfo.Error has been set.
        /// </summary>
        public static bool Import(
            RegalInfo ri, OrdnerInfo srcOrdnerInfo, 
            string sNewName, OdbcConnection conn,
            Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            string orgName, sID;
            // GetUniqueName runs before SetID, because the unique name also decides the ONAME part
            // of the new ID.
            GetUniqueName(ri.ANAME, ri.RNAME, sNewName, conn, out orgName, out sID);
            srcOrdnerInfo.Name = orgName;
            // SetID must come before the analysis, so that the fields already carry the new
            // folder's ARO when they are checked and created.
            SetID(srcOrdnerInfo, ri.ANAME, ri.RNAME, sID);

            // Analyse Ordner
            BoolResult anaResult = Ordner.AnalyseNewOrdner(srcOrdnerInfo, conn, type);
            if (!anaResult.Result)
            {
                srcOrdnerInfo.Error = anaResult.Error;
                return false;
            }

            return Ordner.Create(srcOrdnerInfo, conn, type, fibu, true, true, true);
        }

        /// <summary>
        /// Overload that opens its own connection from sConn and closes it again in the finally
        /// block.
        /// </summary>
        public static bool Import(
            RegalInfo ri, OrdnerInfo srcOrdnerInfo, 
            string sNewName, string sConn,
           Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu)
        {
            OdbcConnection oconn = null;

            try
            {
                oconn = new OdbcConnection(sConn);
                oconn.Open();

                return Ordner.Import(ri, srcOrdnerInfo, sNewName, oconn, type, fibu);
            }
            catch
            {
                // Any exception here yields false, including a failure to open the connection, and
                // the exception message is not kept. srcOrdnerInfo.Error is only filled when the
                // inner overload sets it.
                return false;
            }
            finally
            {
                if (oconn != null && oconn.State == System.Data.ConnectionState.Open)
                    oconn.Close();
            }
        }

        /// <summary>
        /// Checks a folder before it is created. It checks each index field first, then each field
        /// of each entry mask, and returns the first failing result. A null oi, null Felder or null
        /// ErfMasken are skipped, so they pass with a successful result and an empty message.
        /// </summary>
        public static BoolResult AnalyseNewOrdner(OrdnerInfo oi, OdbcConnection con, Dralalio.Context.DBType dbType, bool bCheckForFieldTypeMismatch = true)
        {
            if (oi != null)
            {
                if (oi.Felder != null)
                    foreach (FeldInfo fi in oi.Felder)
                    {
                        BoolResult boolResult = Feld.AnalyseNewIndexField(fi, con, false, bCheckForFieldTypeMismatch).Return;
                        if (!boolResult.Result)
                            return boolResult;
                    }

                if (oi.ErfMasken != null)
                    foreach (ErfMaskeInfo erfMaskeInfo in oi.ErfMasken)
                    {
                        if (erfMaskeInfo.Felder != null)
                            foreach (FeldInfo fi in erfMaskeInfo.Felder)
                            {
                                BoolResult boolResult = ErfFelder.AnalyseNewErfField(fi, con, dbType, bCheckForFieldTypeMismatch, true).Return;
                                if (!boolResult.Result)
                                    return boolResult;
                            }
                    }
            }

            return new BoolResult(true, "");
        }

        /// <summary>
        /// Sets the three name parts and the composed Id on oi, then sets every index field's ARO
        /// to that Id. For example, "MANDANTEN", "00000042" and "BELEGE" give
        /// "MANDANTEN:00000042:BELEGE". Fields inside ErfMasken are not retargeted here.
        /// </summary>
        public static void SetID(OrdnerInfo oi, string sAName, string sRName, string sOName)
        {
            oi.ANAME = sAName;
            oi.RNAME = sRName;
            oi.ONAME = sOName;
            oi.Id = String.Format("{0}:{1}:{2}", sAName, sRName, sOName);

            if (oi.Felder != null)
                foreach (FeldInfo fi in oi.Felder)
                    fi.ARO = oi.Id;
        }

        /// <summary>
        /// Lists the folders of one shelf, given the shelf's AR ID. An OrdnerInfos with Error comes
        /// back for a null connection, an invalid ID, a shelf that does not exist, or any exception
        /// while reading. Optional flags also load each folder's index fields and entry masks.
        /// </summary>
        public static OrdnerInfos GetByRegal(string regID, OdbcConnection con, bool bMitFeldern, bool bMitErfassungsFeldern = false)
        {
            OrdnerInfos ret = new OrdnerInfos();

            // Validation happens before the connection is used, so these error results need no
            // open database.
            if (con == null)
            {
                ret.Error = new CManageError("OdbcConnection con ist null.");
                return ret;
            }

            if (!Regal.IsValidId(regID))
            {
                ret.Error = new CManageError("RegalID ist ungültig.");
                return ret;
            }

            List<OrdnerInfo> list = new List<OrdnerInfo>();

            // prüfen ob Regal exisitiert
            OdbcCommand cmd = new OdbcCommand(@"select count(*) from REGALE where AR = ?", con);
            cmd.Parameters.AddWithValue("", regID);
            OdbcDataReader reader = null;
            try
            {
                // The connection is opened here if needed and left open afterwards; closing it is
                // up to the caller.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                object obj = cmd.ExecuteScalar();
                int iResult = -1;

                // Only a count that parses as zero or less stops the method. A null or unparsable
                // count lets the folder query run anyway.
                if (obj != null && int.TryParse(obj.ToString(), out iResult) && iResult < 1)
                {
                    ret.Error = new CManageError(string.Format("Regal mit ID {0} existiert nicht.", regID));
                    return ret;
                }


                // Ordner auslesen
                cmd.Parameters.Clear();
                // Folders are matched to the shelf through the join on RNAME and ANAME, and the
                // shelf is picked by REGALE.AR. The result therefore has the same folders as a
                // direct filter on the shelf.
                cmd.CommandText = @"select ARO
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
                cmd.Parameters.AddWithValue("", regID);


                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Create and fill OrdnerInfo
                    OrdnerInfo orderInfo = new OrdnerInfo();
                    orderInfo.Id = reader["ARO"].ToString();
                    orderInfo.ONAME = reader["ONAME"].ToString();
                    orderInfo.RNAME = reader["RNAME"].ToString();
                    orderInfo.ANAME = reader["ANAME"].ToString();
                    orderInfo.Name = reader["BESCHR"].ToString();
                    orderInfo.Path = reader["PATH"].ToString();

                    //Anzfelder
                    iResult = 0;
                    // NULL or non-numeric values leave the property at its current value. TryParse
                    // resets iResult on failure, but the assignment only runs when parsing
                    // succeeds.
                    if (!reader.IsDBNull(reader.GetOrdinal("ANZFELDER")) && int.TryParse(reader["ANZFELDER"].ToString(), out iResult))
                        orderInfo.ANZFELDER = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("FARBE")) && int.TryParse(reader["FARBE"].ToString(), out iResult))
                        orderInfo.FARBE = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("ANZDOK")) && int.TryParse(reader["ANZDOK"].ToString(), out iResult))
                        orderInfo.ANZDOK = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("GESP")) && int.TryParse(reader["GESP"].ToString(), out iResult))
                        orderInfo.GESP = iResult;

                    orderInfo.BITMAP = reader["BITMAP"].ToString();

                    // REPL keeps only the first character of the column, and an empty or NULL
                    // column leaves it unset.
                    if (!reader.IsDBNull(reader.GetOrdinal("REPL")) && reader["REPL"].ToString().Length > 0)
                        orderInfo.REPL = reader["REPL"].ToString()[0];

                    orderInfo.BENACHR = reader["BENACHR"].ToString();

                    if (!reader.IsDBNull(reader.GetOrdinal("AUTO_OCR")) && int.TryParse(reader["AUTO_OCR"].ToString(), out iResult))
                        orderInfo.AUTO_OCR = iResult;

                    list.Add(orderInfo);
                }

                // The reader is closed before the per-folder lookups below send further commands
                // on the same connection.
                reader.Close();

                // weitere Felder setzen
                if (bMitFeldern)
                    foreach (OrdnerInfo oInfo in list)
                        oInfo.Felder = Feld.GetByOrdner(oInfo.Id, con, true, true);

                // If loading the masks fails for any folder, the exception is caught below and the
                // whole list is dropped. The caller then gets only the error, not a partial
                // result.
                if (bMitErfassungsFeldern)
                    foreach (OrdnerInfo oInfo in list)
                    {
                        ErfMaskeInfo[] erfMaskeInfos;
                        BoolResult boolResult = ErfMaske.GetByOrdner(oInfo.Id, con, out erfMaskeInfos);
                        if (!boolResult.Result)
                            throw new Exception(boolResult.Error.ErrorMsg);

                        oInfo.ErfMasken = erfMaskeInfos;
                    }

            }
            catch (Exception ex)
            {
                // The list is cleared so that a partial list is never returned together with the
                // error.
                list.Clear();
                ret.Error = new CManageError(ex.Message);
                return ret;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }

            // Result is only assigned when at least one folder was read. An existing but empty
            // shelf therefore returns an OrdnerInfos with neither Result nor Error set by this
            // method.
            if (list.Count > 0)
            {
                ret.Result = list.ToArray();
            }

            return ret;
        }

        /// <summary>
        /// Creates the folder described by oi. The steps are: check that the shelf exists, check
        /// for name conflicts, insert the ORDNER row, add the index fields, add the entry masks,
        /// sync to the Mandanten shelves for a BASISREGAL template, and grant administrator rights.
        /// The return value is just whether oi.Error is null at the end. An error already set on oi
        /// before the call therefore makes it return false.
        /// </summary>
        public static bool Create(OrdnerInfo oi, OdbcConnection con, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu, bool bAutoAdminRights = true, bool bCheckForFieldTypeMismatch = true,
            bool bCheckBasisregalNameConflict = true)
        {
            // The shelf key is rebuilt from the folder's first two ID parts. This assumes
            // REGALE.AR holds "ANAME:RNAME".
            string regalID = oi.ANAME + ":" + oi.RNAME;
            OdbcCommand testCreateAbility = new OdbcCommand(@"select count(AR) from REGALE where AR = ?", con);
            testCreateAbility.Parameters.AddWithValue("", regalID);

            try
            {
                if (con.State != System.Data.ConnectionState.Open) 
                    con.Open();
                object testField = testCreateAbility.ExecuteScalar();
                int fieldCount = -1;

                // int.TryParse sets fieldCount to 0 when parsing fails. So a non-numeric scalar
                // reports that the shelf does not exist, and only a null scalar (fieldCount still
                // -1) gets the generic message.
                if (testField == null || !int.TryParse(testField.ToString(), out fieldCount) || fieldCount == 0)
                {
                    oi.Error = new CManageError();
                    oi.Error.ErrorMsg = fieldCount == 0 ? string.Format("Regal mit der ID '{0}' existiert nicht.", regalID) : "OrdnerlInfo kann nicht erstellt werden.";
                    return false;
                }
                // In the Mandanten archive the conflict check compares ONAME and not the full ID.
                // A BASISREGAL template clashes with the same ONAME in any Mandanten shelf. Any
                // other Mandanten folder clashes with the same ONAME in BASISREGAL or in its own
                // shelf. Outside this archive, or with the check off, only an identical ARO counts
                // as a clash.
                if (oi.ANAME.ToUpper() == "MANDANTEN" & bCheckBasisregalNameConflict)
                {
                    if (oi.RNAME.ToUpper() == "BASISREGAL")
                    {
                        testCreateAbility = new OdbcCommand(@"select count(*) from ORDNER where ANAME = 'MANDANTEN' and ONAME=?", con);
                        testCreateAbility.Parameters.AddWithValue("", oi.ONAME);
                    }
                    else
                    {
                        testCreateAbility = new OdbcCommand(@"select count(*) from ORDNER where ANAME = 'MANDANTEN' and (RNAME='BASISREGAL' or RNAME=?) and ONAME=?", con);
                        testCreateAbility.Parameters.AddWithValue("", oi.RNAME);
                        testCreateAbility.Parameters.AddWithValue("", oi.ONAME);
                    }
                }
                else
                {
                    testCreateAbility = new OdbcCommand(@"select count(ARO) from ORDNER where ARO = ? ", con);
                    testCreateAbility.Parameters.AddWithValue("", oi.Id);
                }

                testField = testCreateAbility.ExecuteScalar();
                fieldCount = -1;
                // Any count above zero, and any null or unparsable scalar, is treated as "already
                // exists" and stops the creation.
                if (testField == null || !int.TryParse(testField.ToString(), out fieldCount) || fieldCount > 0)
                {
                    oi.Error = new CManageError();
                    oi.Error.ErrorMsg = String.Format("Ordner mit der Bezeichnung '{0}' existiert bereits.", oi.ONAME);
                    return false;
                }

                // Ordner anlegen
                testCreateAbility = new OdbcCommand("INSERT INTO ORDNER(ARO, ANAME, RNAME, ONAME, BESCHR, PATH, ANZFELDER, FARBE, ANZDOK,GESP,BITMAP,REPL,BENACHR, AUTO_OCR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);
                testCreateAbility.Parameters.AddWithValue("", oi.Id);
                testCreateAbility.Parameters.AddWithValue("", oi.ANAME);
                testCreateAbility.Parameters.AddWithValue("", oi.RNAME);
                testCreateAbility.Parameters.AddWithValue("", oi.ONAME);
                testCreateAbility.Parameters.AddWithValue("", oi.Name);
                testCreateAbility.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.Path) ? DBNull.Value : (object)oi.Path);
                testCreateAbility.Parameters.AddWithValue("", oi.ANZFELDER == 0 ? DBNull.Value : (object)oi.ANZFELDER);
                testCreateAbility.Parameters.AddWithValue("", oi.FARBE == 0 ? DBNull.Value : (object)oi.FARBE);
                testCreateAbility.Parameters.AddWithValue("", oi.ANZDOK == 0 ? DBNull.Value : (object)oi.ANZDOK);
                testCreateAbility.Parameters.AddWithValue("", oi.GESP == 0 ? DBNull.Value : (object)oi.GESP);
                testCreateAbility.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.BITMAP) ? DBNull.Value : (object)oi.BITMAP);
                testCreateAbility.Parameters.AddWithValue("", oi.REPL == 0 ? DBNull.Value : (object)oi.REPL);
                testCreateAbility.Parameters.AddWithValue("", string.IsNullOrEmpty(oi.BENACHR) ? DBNull.Value : (object)oi.BENACHR);
                testCreateAbility.Parameters.AddWithValue("", oi.AUTO_OCR == 0 ? DBNull.Value : (object)oi.AUTO_OCR);


                // No transaction is opened. If a later field, mask, sync or rights step throws,
                // this ORDNER row stays in place while oi.Error reports the failure.
                testCreateAbility.ExecuteNonQuery();

                // Felder anlegen
                if (oi.Felder != null)
                    foreach (FeldInfo fi in oi.Felder)
                    {
                        // Index fields are added one at a time. The first failure throws with its
                        // message added to a fixed header, and the catch below turns that into
                        // oi.Error.
                        BoolResult boolResult = Feld.AddNewIndexField(fi, type, con, false, bCheckForFieldTypeMismatch);
                        if (!boolResult.Result)
                        {
                            string sExMsg = "Fehler beim Anlegen der Indexfelder!\n\n";
                            if (boolResult.Error != null)
                                sExMsg += boolResult.Error.ErrorMsg;

                            throw new Exception(sExMsg);
                        }

                    }

                // Erfassungsmasken anlegen
                if (oi.ErfMasken != null && oi.ErfMasken.Length > 0)
                {
                    // Erf.Masken anlegen
                    foreach (ErfMaskeInfo erfMaskeInfo in oi.ErfMasken)
                    {
                        // Each entry mask is created against the parent oi. The first failing mask
                        // throws with the mask error's message, which is empty if the result has
                        // no Error.
                        BoolResult boolResult = ErfMaske.Create(oi, erfMaskeInfo, con, type, fibu, true, false);
                        if (!boolResult.Result)
                        {
                            string sExMsg = string.Empty;

                            if (boolResult.Error != null)
                                sExMsg += boolResult.Error.ErrorMsg;

                            throw new Exception(sExMsg);
                        }
                    }
                }

                //M023
                if (oi.ANAME == "MANDANTEN" && oi.RNAME == "BASISREGAL")
                {
                    BoolResult result = SyncBasisOrdnerWithMandantenOrdner(oi.Id, type, fibu, con);
                    if (!result.Result)
                        throw new Exception(result.Error.ErrorMsg);
                }

                // Administrator rights are granted last, so they are only given for a folder whose
                // fields, masks and sync have already succeeded.
                if (bAutoAdminRights)
                {
                    // #1170
                    Rechte.UpdateGruppenRechte("Administratoren", new string[] { oi.Id }, true, true, true, con);
                }
            }
            catch (Exception ex)
            {
                // Every exception in the steps above ends here. The message is wrapped in the
                // creation error, and the method then returns false.
                oi.Error = new CManageError();
                oi.Error.ErrorMsg = string.Format("Ordner kann nicht erstellt werden. \n\n{0}", ex.Message);
            }

            return oi.Error == null;
        }

        /// <summary>
        /// Builds and creates a folder in regalInfo from a display name. The ONAME part of the ID
        /// is derived from sOrdnerName with CManageInfo.BuildID, while Name keeps the full text of
        /// up to 255 characters. oi is returned even when creation fails, so callers must check
        /// oi.Error.
        /// </summary>
        public static OrdnerInfo Create(RegalInfo regalInfo, string sOrdnerName, string sPath, OdbcConnection con, 
            Dralalio.Context.DBType dbType, Dralalio.Context.FIBU fibu, bool bAutoAdminRights = true, bool bCheckBasisregalNameConflict = true)
        {
            OrdnerInfo oi = new OrdnerInfo();
            // An empty name or one longer than 255 characters, or an invalid shelf, stops the
            // method before any database access.
            if (!Regal.IsValid(regalInfo) || string.IsNullOrEmpty(sOrdnerName) || sOrdnerName.Length > 255)
            {
                oi.Error = new CManageError("OrdnerInfo kann nicht erstellt werden. Ungültige Parameter");
                return oi;
            }

            Ordner.SetID(oi, regalInfo.ANAME, regalInfo.RNAME, CManageInfo.BuildID(sOrdnerName));

            oi.Name = sOrdnerName;
            oi.Path = sPath;
            
            // The type-mismatch check is forced on here. Only the admin-rights and
            // BASISREGAL-conflict flags come from the caller.
            Create(oi, con, dbType, fibu, bAutoAdminRights, true, bCheckBasisregalNameConflict);

            return oi;
        }

        /// <summary>
        /// Overload that opens its own connection and closes it in the finally block. It asks for
        /// an error result rather than null when the folder does not exist.
        /// </summary>
        public static OrdnerInfo GetById(string ID, string sConn, bool bWithStandadFields, bool bWithAppendedFields = false, bool bWithErfassungsFeldern = false)
        {
            OdbcConnection oconn = null;

            OrdnerInfo oi;
            try
            {
                oconn = new OdbcConnection(sConn);
                oconn.Open();
                oi = Ordner.GetById(ID, oconn, bWithStandadFields, bWithAppendedFields, true, bWithErfassungsFeldern);
               
            }
            catch
            {
                oi = new OrdnerInfo();
                oi.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung");
                return oi;
            }
            finally
            {
                if (oconn != null && oconn.State == System.Data.ConnectionState.Open)
                    oconn.Close();
            }
            return oi;
        }


        /// <summary>
        /// Loads one folder by its full ID, optionally with index fields and entry masks. A folder
        /// that does not exist gives null when bErrorIfNotExist is false. Otherwise it gives an
        /// OrdnerInfo with an Error. Exceptions are caught and reported through Error.
        /// </summary>
        public static OrdnerInfo GetById(string ID, OdbcConnection con, bool bWithStandadFields, bool bWithAppendedFields, bool bErrorIfNotExist = true, bool bMitErfMasken=false)
        {
            bool exOccured = false;
            OrdnerInfo returnValue = new OrdnerInfo();

            // 62 is the longest valid ID: three parts of 20 characters plus two separators.
            if (string.IsNullOrEmpty(ID) || ID.Length > 62)
            {
                returnValue.Error = new CManageError("OdrnerInfo kann nicht geliefert werden. Ungültige Parameter.");
                return returnValue;
            }

            // Setting Id before the query means that a folder which does not exist still comes
            // back carrying the requested ID.
            returnValue.Id = ID;

            OdbcCommand cmd = new OdbcCommand(
            @"select ARO, ANAME, RNAME, ONAME, BESCHR, PATH, ANZFELDER, FARBE, ANZDOK, GESP, BITMAP,REPL, BENACHR, AUTO_OCR from ORDNER where ARO = ?", con);
            cmd.Parameters.AddWithValue("", ID);

            OdbcDataReader reader = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    returnValue.Id = reader["ARO"].ToString();
                    returnValue.ONAME = reader["ONAME"].ToString();
                    returnValue.RNAME = reader["RNAME"].ToString();
                    returnValue.ANAME = reader["ANAME"].ToString();
                    returnValue.Name = reader["BESCHR"].ToString();
                    returnValue.Path = reader["PATH"].ToString();

                    int iResult = 0;
                    if (!reader.IsDBNull(reader.GetOrdinal("ANZFELDER")) && int.TryParse(reader["ANZFELDER"].ToString(), out iResult))
                        returnValue.ANZFELDER = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("FARBE")) && int.TryParse(reader["FARBE"].ToString(), out iResult))
                        returnValue.FARBE = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("ANZDOK")) && int.TryParse(reader["ANZDOK"].ToString(), out iResult))
                        returnValue.ANZDOK = iResult;
                    if (!reader.IsDBNull(reader.GetOrdinal("GESP")) && int.TryParse(reader["GESP"].ToString(), out iResult))
                        returnValue.GESP = iResult;
                    
                    returnValue.BITMAP = reader["BITMAP"].ToString();

                    if (!reader.IsDBNull(reader.GetOrdinal("REPL")) && reader["REPL"].ToString().Length > 0)
                        returnValue.REPL = reader["REPL"].ToString()[0];

                    if (!reader.IsDBNull(reader.GetOrdinal("AUTO_OCR")) && int.TryParse(reader["AUTO_OCR"].ToString(), out iResult))
                        returnValue.AUTO_OCR = iResult;

                    returnValue.BENACHR = reader["BENACHR"].ToString();
                }
                else if (!bErrorIfNotExist)
                    return null;

                reader.Close();

                // Check
                if (!IsValid(returnValue))
                {
                    returnValue.Error = new CManageError(string.Format("OrdnerInfo nicht validierbar.", ID));
                    exOccured = true;
                }


                // Felder einlesen
                if (!exOccured)
                {
                    // Index fields are loaded only when at least one field kind is requested, and
                    // both flags are passed on.
                    if (bWithStandadFields | bWithAppendedFields)
                        returnValue.Felder = Feld.GetByOrdner(ID, con, bWithStandadFields, bWithAppendedFields);

                    if (bMitErfMasken)
                    {
                        ErfMaskeInfo[] erfMaskeinfo;
                        BoolResult boolResult = ErfMaske.GetByOrdner(ID, con, out erfMaskeinfo);
                        if (!boolResult.Result)
                            throw new Exception(boolResult.Error.ErrorMsg);

                        returnValue.ErfMasken = erfMaskeinfo;
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue.Error = new CManageError(string.Format("OrdnerInfo kann nicht geliefert werden.\n{0}", ex.Message));
                exOccured = true;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Deletes a folder by ID. It first loads the folder with both field kinds, so that every
        /// index field gets deleted too. null means the folder does not exist and bErrorIfNotExist
        /// was false; nothing is done, and null is returned as "no error".
        /// </summary>
        public static CManageError Delete(string ID, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu, OdbcConnection con, bool bErrorIfNotExist=true)
        {
            OrdnerInfo oi = GetById(ID, con, true, true, bErrorIfNotExist);
            if (oi == null) return null; // OrdnerInfo existirt nicht und muss nicht gelöscht werden
            return Delete(oi, type, fibu, con);
        }

        /// <summary>
        /// Deletes the ORDNER row and then each index field of oi. The result is null on success
        /// and an error otherwise. An OrdnerInfo that carries an Error is not touched, and its
        /// error is passed on.
        /// </summary>
        public static CManageError Delete(OrdnerInfo oi, Dralalio.Context.DBType type, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            bool exOccured = false;
            CManageError error = null;
            if (oi.Error == null) // OrdnerInfo valide?
            {
                OdbcCommand cmd = new OdbcCommand("", con);
                try
                {
                    if (con.State != System.Data.ConnectionState.Open) 
                        con.Open();

                    // Only an Id with exactly three ':' parts is deleted. Any other Id silently
                    // does nothing and still returns null.
                    if (oi.Id.Split(':').Length == 3 && !exOccured)
                    {
                        cmd.CommandText = "delete from ORDNER where ARO = ?";
                        cmd.Parameters.AddWithValue("", oi.Id);

                        // The row is deleted before the fields, and there is no transaction. A
                        // field that fails to delete stops the loop, but the folder row is already
                        // gone.
                        cmd.ExecuteNonQuery();

                        if (oi.Felder != null)
                            foreach (FeldInfo fi in oi.Felder)
                            {
                                BoolResult boolResult = Feld.DeleteIndexField(fi, type, fibu, con, false);
                                if (!boolResult.Result)
                                    throw new Exception(boolResult.Error.ErrorMsg);
                            }
                    }
                }
                catch (Exception ex)
                {
                    error = new CManageError(string.Format("OrdnerInfo konnte nicht gelöscht werden.\n{0}", ex.Message));
                }
            }
            else // not valid => no action
            {
                error = new CManageError(string.Format("OrdnerInfo konnte nicht gelöscht werden.\n{0}", oi.Error.ErrorMsg));
            }

            return error;
        }

        /// <summary>
        /// Writes oi's descriptive and numeric columns back to its ORDNER row, found by Id. The
        /// name parts cannot change here. Returns null on success and an error when oi fails
        /// IsValid or the update throws.
        /// </summary>
        public static CManageError Update(OrdnerInfo ordnerInfo, OdbcConnection con)
        {
            CManageError returnValue = null;

            if (IsValid(ordnerInfo))
            {
                string additionalUpdateColumns = string.Empty;

                // additionalUpdateColumns
                if (char.IsLetterOrDigit(ordnerInfo.REPL))
                    additionalUpdateColumns = ", REPL = ?";

                // The optional ", REPL = ?" text goes between the BITMAP and BENACHR assignments.
                // The parameters below are added in exactly that order, so the placeholders and
                // values stay aligned.
                OdbcCommand updateOrdnerCommand = new OdbcCommand(
                string.Format(@"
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
" ,
 additionalUpdateColumns
 ), 
                  
                  
                  con);

                // Unlike Create, Update writes null strings as empty strings and zero numbers as
                // 0, not as NULL.
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.Name ?? string.Empty);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.Path ?? string.Empty);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.ANZFELDER);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.FARBE);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.ANZDOK);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.GESP);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.BITMAP ?? string.Empty);
                if (additionalUpdateColumns.Length > 0)
                    updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.REPL.ToString());
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.BENACHR ?? string.Empty);
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.AUTO_OCR.ToString());
                updateOrdnerCommand.Parameters.AddWithValue("", ordnerInfo.Id);

                try
                {
                    if (con.State != System.Data.ConnectionState.Open)
                        con.Open();

                    updateOrdnerCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    returnValue = new CManageError(string.Format("Regal konnte nicht aktualisiert werden.{0}", ex.Message));
                }
            }
            else
                returnValue = new CManageError(string.Format("OrdnerInfo konnte nicht aktualisiert werden,\n da das Objekt von OrdnerInfo nicht validierbar ist."));

            return returnValue;
        }

        /// <summary>
        /// #1271
        /// Benennt den Ordner mit dem Namen sOName (21.12.2019) um.
        /// Die Umbenennung wird für alle Mandantenordner und auch für  den BasisOrdner durchgeführt.
        /// Die Systemordner RECHNUNGEN,EINGANGSRECHNUNGEN, AUSGANGSRECHNUNGEN
        /// sind davon nicht betroffen.
        /// Vorausgesetzungen: es muss innerhalb des ARCHIV:MANDANTEN:* ein Regal namens BASISREGAL existieren.
        /// </summary>
        /// <param name="sOName"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static BoolResult RenameFolderForAllMandanten(string sOName, string sNewName, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            //BASISREGAL Systemordner
            if ((sOName == "RECHNUNGEN" ||sOName == "AUSGANGSRECHNUNGEN"||sOName== "EINGANGSRECHNUNGEN"))
                return  new BoolResult(false,"");
            // The three invoice system folders return a failed result with an empty message before
            // any SQL runs.
            try
            {
                string ss;
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    // For every Mandanten shelf except BASISREGAL, the subquery builds the ARO
                    // shelf + ':' + sOName and pairs it with the new description. Matching ORDNER
                    // rows get that description. For example, AR "MANDANTEN:00000042" and sOName
                    // "BELEGE" update "MANDANTEN:00000042:BELEGE". The first parameter is the
                    // ONAME and the second the new name. The template row itself is not changed
                    // here.
                    ss= @"
update ORDNER
set ORDNER.BESCHR=MAND_REGAL.BESCHR
from ORDNER
inner join 
(SELECT AR +':'+ ? as ARO, ? as BESCHR
  FROM REGALE 
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
 ) as MAND_REGAL
on 
ORDNER.ARO=MAND_REGAL.ARO";
                }
                else
                {
                    ss= @"
update ORDNER
set ORDNER.BESCHR=MAND_REGAL.BESCHR
from ORDNER
inner join 
(SELECT CONCAT(AR ,':',?) as ARO, ? as BESCHR
  FROM REGALE 
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
 ) as MAND_REGAL
on 
ORDNER.ARO=MAND_REGAL.ARO";
                }
                // The connection is not opened here, so it must already be open. Rename arranges
                // this through its GetById call before this method runs.
                OdbcCommand cmd = new OdbcCommand(ss, conn);
                cmd.Parameters.AddWithValue("", sOName);
                cmd.Parameters.AddWithValue("", sNewName);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Aktualisieren der ORDNER-Tabelle!\n\nFehler: {0}", ex.Message));
            }

            return new BoolResult(true, "");
        }

        /// <summary>
        /// Sets BESCHR of one folder. For a BASISREGAL template, the new name is first passed to
        /// the same folder in every other Mandanten shelf. Returns null on success and an error for
        /// bad parameters or any exception.
        /// </summary>
        public static CManageError Rename(string ID, string NewName, Dralalio.Context.DBType dbType, OdbcConnection con)
        {
            CManageError error = null;
            try
            {
                // ID length is limited to 62 characters (three parts of 20 plus two separators),
                // and NewName to 255 characters, the same limit that Create uses for descriptions.
                if (string.IsNullOrEmpty(ID) || ID.Length > 62 || string.IsNullOrEmpty(NewName) || NewName.Length > 255)
                    return new CManageError("Ordner konnte nicht umbenannt werden. Ungültige Parameter.");

                // A null connection is turned into an exception, so that the catch below reports
                // it like any other failure.
                if (con == null) throw new NullReferenceException();

                if (ID.StartsWith("MANDANTEN:BASISREGAL:"))
                {
                    // The template is loaded to get its ONAME, because the Mandanten copies are
                    // matched by ONAME. GetById also opens the connection, which
                    // RenameFolderForAllMandanten needs. If the template cannot be loaded,
                    // propagation is skipped and only this row is renamed.
                    OrdnerInfo orInfo = GetById(ID, con, false, false);

                    if (orInfo != null && orInfo.Error == null)
                    {
                        BoolResult result = RenameFolderForAllMandanten(orInfo.ONAME, NewName, dbType, con);

                        if (!result.Result)
                            throw new Exception(result.Error.ErrorMsg);
                    }
                }

                // The folder's own row is renamed after the copies, for templates and ordinary
                // folders alike.
                OdbcCommand cmd = new OdbcCommand(
                @"update ORDNER set BESCHR = ? where ARO = ?", con);
                cmd.Parameters.AddWithValue("", NewName);
                cmd.Parameters.AddWithValue("", ID);

                if (con.State != System.Data.ConnectionState.Open) 
                    con.Open();

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                error = new CManageError(string.Format("Ordner konnte nicht umbenannt werden.{0}", ex.Message));
            }

            return error;
        }

        /// <summary>
        /// A folder is valid when Id and each name part are non-empty, each part has at most 20
        /// characters, and Id equals "ANAME:RNAME:ONAME" ignoring case. For example, Id
        /// "mandanten:00000042:belege" with parts "MANDANTEN", "00000042" and "BELEGE" is valid. oi
        /// itself must not be null.
        /// </summary>
        public static bool IsValid(OrdnerInfo oi)
        {
            bool returnValue = true;

            if (string.IsNullOrEmpty(oi.Id) ||
                string.IsNullOrEmpty(oi.ANAME) || oi.ANAME.Length > 20 ||
                string.IsNullOrEmpty(oi.RNAME) || oi.RNAME.Length > 20 ||
                string.IsNullOrEmpty(oi.ONAME) || oi.ONAME.Length > 20)
            {
                returnValue = false;
            }
            else if (!String.Equals(oi.Id.ToUpper(), String.Format("{0}:{1}:{2}", oi.ANAME, oi.RNAME, oi.ONAME).ToUpper()))
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Stricter, string-only check: exactly three parts of 1 to 20 letters, digits or
        /// underscores. "MANDANTEN:BASISREGAL:RECHNUNGEN" passes, while "A:B" and "A-B:C:D" fail.
        /// </summary>
        public static bool IsValidId(string sID)
        {
            if (string.IsNullOrEmpty(sID))
                return false;
            string regEx = "^[A-Za-z0-9_]{1,20}:[A-Za-z0-9_]{1,20}:[A-Za-z0-9_]{1,20}$";
            return System.Text.RegularExpressions.Regex.IsMatch(sID, regEx);
        }

        /// <summary>
        /// Lists the folders the user can read, from the per-user view V_&lt;UserID&gt;_ORDNER_EXT
        /// sorted by AROEXT. Name is filled from AROEXT, Id and AUTO_OCR are not set, and fields
        /// and masks can be added. There is no catch, so database or mask errors reach the caller
        /// as exceptions. The connection must already be open.
        /// </summary>
        public static OrdnerInfos GetAROByUserWithReadRights(string UserID, OdbcConnection con, bool bWithStandardFields = false, bool bWithAppendedFields = false, bool bMitErfMasken = false)
        {
            OrdnerInfos returnValue = new OrdnerInfos();

            // UserID is pasted into the view name rather than passed as a parameter. That is why
            // it is limited to letters, digits and underscores, and why a null or empty ID is
            // refused.
            if (UserID == null || !Regex.IsMatch(UserID, "^[A-Za-z0-9_]+$"))
            {
                returnValue.Error = new CManageError("Ungültige Benutzer-ID.");
                return returnValue;
            }

            OdbcCommand cmd = new OdbcCommand(
                string.Format(@"select * from V_{0}_ORDNER_EXT order by AROEXT", UserID), con);

            List<OrdnerInfo> oiList = new List<OrdnerInfo>();

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Create and fill OrdnerInfo
                    OrdnerInfo orderInfo = new OrdnerInfo();
                    orderInfo.ONAME = reader["ONAME"].ToString();
                    orderInfo.RNAME = reader["RNAME"].ToString();
                    orderInfo.ANAME = reader["ANAME"].ToString();
                    orderInfo.Path = reader["PATH"].ToString();

                    // TryParse sets iResult to 0 when a value is NULL or non-numeric, so such
                    // columns come out as 0 and not as a stale value from an earlier row.
                    int iResult;
                    int.TryParse(reader["ANZFELDER"].ToString(), out iResult);
                    orderInfo.ANZFELDER = iResult;

                    int.TryParse(reader["FARBE"].ToString(), out iResult);
                    orderInfo.FARBE = iResult;

                    int.TryParse(reader["ANZDOK"].ToString(), out iResult);
                    orderInfo.ANZDOK = iResult;

                    int.TryParse(reader["GESP"].ToString(), out iResult);
                    orderInfo.GESP = iResult;

                    orderInfo.BITMAP = reader["BITMAP"].ToString();

                    char cResult;
                    // char.TryParse only succeeds for a one-character string. An empty or longer
                    // REPL value therefore becomes '\0'.
                    char.TryParse(reader["REPL"].ToString(), out cResult);
                    orderInfo.REPL = cResult;

                    orderInfo.BENACHR = reader["BENACHR"].ToString();

                    orderInfo.Name = reader["AROEXT"].ToString();

                    oiList.Add(orderInfo);
                }
            }

            foreach (OrdnerInfo oi in oiList)
            {
                // The folder key for the field and mask lookups is built from the three name
                // parts, because Id is not filled from this view.
                if (bWithStandardFields | bWithAppendedFields)
                    oi.Felder = Feld.GetByOrdner(oi.ANAME + ":" + oi.RNAME + ":" + oi.ONAME, con, bWithStandardFields, bWithAppendedFields);

                if (bMitErfMasken)
                {
                    ErfMaskeInfo[] erfMaskeInfo;
                    BoolResult boolResult = ErfMaske.GetByOrdner(oi.ANAME + ":" + oi.RNAME + ":" + oi.ONAME, con, out erfMaskeInfo);

                    if (!boolResult.Result)
                        throw new Exception(boolResult.Error.ErrorMsg);

                    oi.ErfMasken = erfMaskeInfo;
                }
            }

            returnValue.Result = oiList.ToArray();
            return returnValue;
        }

        /// <summary>
        /// Erzeigt ein AROInfo-Objekt für einen Mandantenordner
        /// </summary>
        /// <param name="iMandantenNr"></param>
        /// <param name="sFolderName"></param>
        /// <returns></returns>
        public static AROInfo BuildMandantAROInfo(int iMandantenNr, int iKanzlei, string sFolderName,  Dralalio.Context.FIBU fibu)
        {
            // Builds the descriptive and internal names of a client folder without touching the
            // database. The archive description is "Kanzlei" only for the FIBU value checked below
            // combined with iKanzlei == -1, and "Mandanten" otherwise. The internal names are
            // derived from the descriptions with CDbFunctions.NormElementNameVorSql and then
            // joined with ':'.
            AROInfo rEC = new AROInfo();

            // #981
            if (fibu == Dralalio.Context.FIBU.WAC && iKanzlei == -1)
                rEC.sABeschr = "Kanzlei";
            else
            {
                rEC.sABeschr = "Mandanten";
            }

            // The client number is zero-padded to 8 digits, so 42 becomes "00000042". This matches
            // the \d{8} shelf pattern that IsRechnung expects.
            rEC.sRBeschr = iMandantenNr.ToString("00000000");
            rEC.sOBeschr = sFolderName;

            rEC.sAName = CDbFunctions.NormElementNameVorSql(rEC.sABeschr);
            rEC.sRName = CDbFunctions.NormElementNameVorSql(rEC.sRBeschr);
            rEC.sOName = CDbFunctions.NormElementNameVorSql(rEC.sOBeschr);

            rEC.sARName = rEC.sAName + ":" + rEC.sRName;
            rEC.sAROName = rEC.sARName + ":" + rEC.sOName;

            return rEC;

        }

        /// <summary>
        /// Erstellt einen isolierten (Berapter-) Basisordner
        /// </summary>
        /// <param name="sFolderName"></param>
        /// <param name="iFibu"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static OrdnerInfo CreateBasisFolder(string sFolderName, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            // Makes sure that a template folder with the given name exists in the BASISREGAL shelf
            // and gives it the standard fields for the FIBU. The shelf is loaded or created first.
            // An existing folder is reused; otherwise a new one is created. Errors up to this
            // point come back as an OrdnerInfo that carries only Error.
            OrdnerInfo oiBasisOrdnerInfo;
            bool bFolderAlreadyExists;

            try
            {
                RegalInfo riBasisRegalInfo = Regal.LoadOrCreateBasisRegal(iFibu, dbType, conn);
                if (riBasisRegalInfo.Error != null)
                    throw new Exception(riBasisRegalInfo.Error.ErrorMsg);

                // The lookup key is built with the same name normalisation as BuildMandantAROInfo,
                // under the fixed prefix "MANDANTEN:BASISREGAL:".
                string sBasisAROName = string.Format("MANDANTEN:BASISREGAL:{0}", CDbFunctions.NormElementNameVorSql(sFolderName));

                bFolderAlreadyExists = true;
                // GetById returns an error object rather than null here, so a folder that does not
                // exist is detected through Error and not through null.
                oiBasisOrdnerInfo = Ordner.GetById(sBasisAROName, conn, false, false);

                if (oiBasisOrdnerInfo == null || oiBasisOrdnerInfo.Error != null)
                {
                    bFolderAlreadyExists = false;
                    oiBasisOrdnerInfo = Ordner.Create(riBasisRegalInfo, sFolderName, null, conn, dbType, iFibu);

                    if (oiBasisOrdnerInfo == null || oiBasisOrdnerInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Ordnerstruktur!");
                }
            }
            catch (Exception ex)
            {
                return new OrdnerInfo() { Error = new CManageError(ex.Message) };
            }

            // The standard fields are added outside the try block, so exceptions from these calls
            // reach the caller, and their results are not checked. Whether the folder already
            // existed is passed on to each routine. Two FIBU cases share one routine, and the
            // default case uses the same routine as the first case.
            switch (iFibu)
            {
                case Dralalio.Context.FIBU.DATEV:
                    Feld.AddDatevFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.DORRINEX:
                    Feld.AddDorrinexFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.INTEGRA:
                    Feld.AddDorrinexFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.ADATA:
                    Feld.AddAdataFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.WAC:
                    Feld.AddWACFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                default:
                    Feld.AddDatevFields(oiBasisOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
            }

            return oiBasisOrdnerInfo;
        } // public static OrdnerInfo CreateBasisFolder()

        /// <summary>
        /// Erstellt einen Mandantenordner mit Standardfeldern
        /// </summary>
        /// <param name="iMandantenNr"></param>
        /// <param name="sFolderName"></param>
        /// <param name="iFibu"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static OrdnerInfo CreateMandantFolder(string szKuerzel, int iMandantenNr, int iKanzlei, string sFolderName, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            // Makes sure that a client folder exists in the client's shelf, adds the FIBU standard
            // fields, and then copies the fields of the BASISREGAL template with the same ONAME
            // into it. Errors while loading or creating the shelf or folder come back as an
            // OrdnerInfo that carries only Error.
            OrdnerInfo newMandantOrdnerInfo;
            bool bFolderAlreadyExists;

            // Regal anlegen
            try
            {
                RegalInfo mandantenRegalInfo = Regal.LoadOrCreateMandantRegal(iMandantenNr, iKanzlei, iFibu, dbType, conn);
                if (mandantenRegalInfo.Error != null)
                    throw new Exception(mandantenRegalInfo.Error.ErrorMsg);

                // mandantenOrdnerInfo anlegen 
                AROInfo arInfo = BuildMandantAROInfo(iMandantenNr, iKanzlei, sFolderName, iFibu);

                bFolderAlreadyExists = true;
                newMandantOrdnerInfo = Ordner.GetById(arInfo.sAROName, conn, false, false);

                if (newMandantOrdnerInfo == null || newMandantOrdnerInfo.Error != null)
                {
                    bFolderAlreadyExists = false;
                    // The BASISREGAL name conflict check is switched off (last argument false). A
                    // client folder must be able to share its ONAME with a template, because the
                    // template's fields are copied into it below.
                    newMandantOrdnerInfo = Ordner.Create(mandantenRegalInfo, arInfo.sOBeschr, null, conn, dbType, iFibu, true, false);

                    if (newMandantOrdnerInfo == null || newMandantOrdnerInfo.Error != null)
                        throw new Exception("Fehler beim Anlegen der Ordnerstruktur!");
                }
            }
            catch (Exception ex)
            {
                newMandantOrdnerInfo = new OrdnerInfo();
                newMandantOrdnerInfo.Error = new CManageError(ex.Message);
                return newMandantOrdnerInfo;
            }

            // Felder anlegen
            switch (iFibu)
            {
                case Dralalio.Context.FIBU.DATEV:
                    Feld.AddDatevFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.DORRINEX:
                    Feld.AddDorrinexFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.INTEGRA:
                    Feld.AddDorrinexFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.ADATA:
                    Feld.AddAdataFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                case Dralalio.Context.FIBU.WAC:
                    Feld.AddWACFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
                default:
                    Feld.AddDatevFields(newMandantOrdnerInfo, bFolderAlreadyExists, conn, dbType);
                    break;
            }

            // The template is found by the new folder's ONAME and loaded with both field kinds.
            OrdnerInfo basisOrdnerInfo = Ordner.GetById(string.Format("MANDANTEN:BASISREGAL:{0}", newMandantOrdnerInfo.ONAME),
                conn, true, true);

            if (basisOrdnerInfo != null && basisOrdnerInfo.Error == null)
            {
                foreach (FeldInfo fi in basisOrdnerInfo.Felder)
                {
                    // Each template field is pointed at the client folder before it is added. The
                    // result of each add is ignored, so one failing field does not stop the
                    // others.
                    fi.ARO = newMandantOrdnerInfo.Id;
                    Feld.AddNewIndexField(fi, dbType, conn, true, true);
                }
            }

            return newMandantOrdnerInfo;

        } // public static OrdnerInfo CreateMandantFolder()

        // M023
        public static FolderTypeInfo[] GetFolderTypeInfo(string sAName, string sRName, string sOName, string sConn)
        {
            // A new FolderTypeInfoCollection is built on each call, and the lookup is passed to it
            // with the connection string.
            FolderTypeInfoCollection folderTypeInfoCollection = new FolderTypeInfoCollection();
            return folderTypeInfoCollection.GetFolderTypeInfo(sAName, sRName, sOName, sConn);
        }

        // M037
        public static bool IsAllowedModify(string sAName, string sRName, string sOName, string sConn)
        {
            // A folder may be changed unless at least one of its type entries forbids deleting or
            // renaming. A folder with no type entries counts as allowed.
            FolderTypeInfo[] folderTypeInfos = GetFolderTypeInfo(sAName, sRName, sOName, sConn);
            bool bResult = true;

            foreach (FolderTypeInfo fti in folderTypeInfos)
                if (!fti.AllowDeleteRenameFolder)
                {
                    bResult = false;
                    break;
                }

            return bResult;
        }

        // #616
        public static bool IsAllowedModify(string sARO, string sConn)
        {
            // An ARO that does not have exactly three parts is treated as changeable and never
            // reaches the type lookup.
            string[] sParts = sARO.Split(new char[] { ':' });
            if (sParts.Length != 3)
                return true;

            return IsAllowedModify(sParts[0], sParts[1], sParts[2], sConn);
        }

        // M023
        public static FolderTypeInfo[] GetFolderTypeInfo(string sARO, string sConn)
        {
            // An ARO that does not have exactly three parts gives an empty array. IsAllowedModify
            // treats such an array as allowed.
            string[] sParts = sARO.Split(new char[] { ':' });
            if (sParts.Length != 3)
                return new FolderTypeInfo[] { };

            return GetFolderTypeInfo(sParts[0], sParts[1], sParts[2], sConn);
        }

        // #884
        public static bool IsSEPA(string sMaskID, OdbcConnection con)
        {
            // A mask counts as SEPA only if its fields include every one of the seven EXT_ART
            // codes below. A single absent code gives false. The success flag returned by
            // GetByErfMaske is not checked.
            FeldInfo[] rgFi;
            ErfFelder.GetByErfMaske(sMaskID, con, out rgFi);
            foreach (int ext_art in new List<int>()
            {
             4304,// Überweisung
             4404, // Lastschrift
             4514, //  Sammelüberweisung
             4605, // Sammellastschrift
             4704, //  Mandatsdatei
             4804, //  Umsatzdatei
             5004 //  Zahlungsstatusdatei
            })
                if (!Array.Exists(rgFi, a => a.EXT_ART == ext_art))
                    return false;
            return true;
        }

        // #885
        /// <summary>
        /// Synchronisiert alle Zusatzfelder für einen Ordner (sTargetARO) basierend auf den Zusatzfelder 
        /// eines anderen Ordners (sSourceARO). sTargetARO wird somit überschrieben.
        /// </summary>
        /// <param name="sSourceARO"></param>
        /// <param name="sTargetARO"></param>
        /// <param name="dbType"></param>
        /// <param name="fibu"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static BoolResult SyncZusatzfelder(string sSourceARO, string sTargetARO, Dralalio.Context.DBType dbType, Dralalio.Context.FIBU fibu,
            OdbcConnection conn, bool bSyncBasisOrdnerWithMandantenOrdner=true)
        {
            // Replaces the appended fields of sTargetARO with copies of those of sSourceARO. The
            // target's existing fields are deleted first, then the source fields are added with
            // their ARO retargeted. Processing stops at the first failed delete or add, and
            // earlier steps stay done. If the target is a BASISREGAL template, the result is then
            // pushed to all Mandanten shelves unless that is switched off.
            try
            {
                // The source fields are read before anything is deleted. So even when source and
                // target are the same folder, the fields are recreated from the values read here
                // and not lost.
                FeldInfo[] rgFi = Feld.GetByOrdner(sSourceARO, conn, false, true);

                // bisherige Felder löschen
                foreach (FeldInfo fi in Feld.GetByOrdner(sTargetARO, conn, false, true))
                {
                    BoolResult delResult = Feld.DeleteIndexField(fi, dbType, fibu, conn,true);
                    if (!delResult.Result)
                        return delResult;
                }

                foreach (FeldInfo fi in rgFi)
                {
                    fi.ARO = sTargetARO;
                    BoolResult addResult = Feld.AddNewIndexField(fi, dbType, conn, true, true);
                    if (!addResult.Result)
                        return addResult;
                }

                // IsBasisordner checks the prefix case-sensitively, so only an upper-case
                // "MANDANTEN:BASISREGAL:" target triggers the copy to all clients.
                if(bSyncBasisOrdnerWithMandantenOrdner && IsBasisordner(sTargetARO))
                {
                    // Änderungen auf alle Mandanten übertragen
                    BoolResult result = SyncBasisOrdnerWithMandantenOrdner(sTargetARO, dbType, fibu, conn);
                    if(!result.Result)
                        return new  BoolResult(false, string.Format("Fehler beim Synchronisieren mit den Mandantenordnern!\nFehler:{0}", result.Error.ErrorMsg));
                }

                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }//   public static BoolResult SyncZusatzfelder()

        // M023
        /// <summary>
        /// Überträgt Felder und Ordner aus Basisordnder nach Mandantenregalen
        /// </summary>
        /// <param name="sBasisARO"></param>
        public static BoolResult SyncBasisOrdnerWithMandantenOrdner(string sBasisARO, Dralalio.Context.DBType dbType, Dralalio.Context.FIBU fibu, OdbcConnection conn)
        {
            // Copies one BASISREGAL template folder into every other Mandanten shelf. The order
            // matters: first the existing copies' ORDNER rows, FELDER rows and administrator
            // rights are removed. Then the rows are re-inserted in one INSERT...SELECT, the
            // administrator rights are re-inserted, and each template field is added for all
            // clients. Removing first keeps the inserts from hitting rows that already exist. Each
            // step returns its failure immediately, and earlier steps stay done.
            OrdnerInfo basisFolder = GetById(sBasisARO, conn, true, true);
            // GetById opens the connection if needed. The SQL steps below rely on this, because
            // they never open it themselves.
            if (basisFolder == null || basisFolder.Error != null)
                return new BoolResult(false, string.Format("Archivordner '{0}' nicht gefunden!", sBasisARO));

            // Mandantenordner löschen
            BoolResult boolResult = DeleteAllBasisordnerFromOrdnerTable(basisFolder, dbType, conn);
            if (!boolResult.Result)
                return boolResult;

            // Entferne Felder dazugehöriger Mandanten Ordner
            boolResult = DeleteAllBasisordnerFromFelderTable(basisFolder, dbType, conn);
            if (!boolResult.Result)
                return boolResult;

            // #1170 entferne UAA Rechte für Admins auf BasisOrdner, bevor diese in die anderen Ordner eingefügt werden
            string ss;
            try
            {
                // Only the Administratoren rights on the copies are removed here, because exactly
                // those are re-inserted below. Rights of other groups on the copies stay.
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    ss = @"
    delete  from GRUPPENRECHTE where NAME='Administratoren' and
    ARO in 
    (select AR +':'+ ? as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }

                else
                {
                    ss = @"
    delete  from GRUPPENRECHTE where NAME='Administratoren' and
    ARO in 
    (select CONCAT(AR ,':',?) as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Vorbereiten der GRUPPENRECHTE-Tabelle!\n\nFehler: {0}", ex.Message));
            }


            // ORDNER
            try
            {
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    // One ORDNER row is produced for each Mandanten shelf except BASISREGAL, with
                    // ARO shelf + ':' + template ONAME. For example, shelves "MANDANTEN:00000001"
                    // and "MANDANTEN:00000042" and template "BELEGE" give
                    // "MANDANTEN:00000001:BELEGE" and "MANDANTEN:00000042:BELEGE". There is no
                    // column list, so the SELECT list must follow ORDNER's column order.
                    ss = @"
insert into ORDNER
SELECT AR +':'+? as ARO,? as ONAME, RNAME,ANAME,? as BESCHR, ? as PATH, ? as ANZFELDER, ? AS FARBE, ? as ANZDOK, ? as GESP,  ? as BITMAP,  ? as REPL, ? as BENACHR,  ? as AUTO_OCR
  FROM REGALE
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
            ";
                }
                else
                {
                    ss = @"
insert into ORDNER
SELECT CONCAT(AR ,':',?) as ARO,? as ONAME, RNAME,ANAME,? as BESCHR, ? as PATH, ? as ANZFELDER, ? AS FARBE, ? as ANZDOK, ? as GESP,  ? as BITMAP,  ? as REPL, ? as BENACHR,  ? as AUTO_OCR
  FROM REGALE
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
            ";
                }
                OdbcCommand cmd = new OdbcCommand(ss, conn);
                // ONAME is passed twice: first for building the ARO, then as the ONAME column. The
                // remaining values follow the placeholder order and are copied from the template
                // unchanged.
                cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                cmd.Parameters.AddWithValue("", basisFolder.Name);
                cmd.Parameters.AddWithValue("", basisFolder.Path);
                cmd.Parameters.AddWithValue("", basisFolder.ANZFELDER);
                cmd.Parameters.AddWithValue("", basisFolder.FARBE);
                cmd.Parameters.AddWithValue("", basisFolder.ANZDOK);
                cmd.Parameters.AddWithValue("", basisFolder.GESP);
                cmd.Parameters.AddWithValue("", basisFolder.BITMAP);
                cmd.Parameters.AddWithValue("", basisFolder.REPL);
                cmd.Parameters.AddWithValue("", basisFolder.BENACHR);
                cmd.Parameters.AddWithValue("", basisFolder.AUTO_OCR);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Aktualisieren der ORDNER-Tabelle!\n\nFehler: {0}", ex.Message));
            }

            // #1170 Ordnerrechte setzen nach Ordnererstellung einzeln
            try
            {
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    // Each new copy gets write, read and delete rights ('J') for the
                    // Administratoren group, using the same ARO formula as the folder insert.
                    ss = @"
insert into GRUPPENRECHTE
SELECT 'Administratoren' as NAME, AR +':'+? as ARO, 'J' as SCHREIBEN, 'J' as LESEN, 'J' as LOESCHEN
  FROM REGALE
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
            ";
                }
                else
                {
                    ss = @"
insert into GRUPPENRECHTE
SELECT 'Administratoren' as NAME, CONCAT(AR ,':',?) as ARO, 'J' as SCHREIBEN, 'J' as LESEN, 'J' as LOESCHEN
  FROM REGALE
  where ANAME = 'Mandanten' and RNAME!='BASISREGAL'
            ";
                }
                OdbcCommand cmd = new OdbcCommand(ss, conn);
                cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Aktualisieren der ORDNER-Tabelle!\n\nFehler: {0}", ex.Message));
            }

            // FELDER
            foreach (FeldInfo field in basisFolder.Felder)
            {
                // einzelne Mandanten einlesen und Felder anlegen
                boolResult = Feld.AddIndexFieldForAllMandanten(field, dbType, fibu, conn);

                if (!boolResult.Result)
                    return boolResult;
            } // end: foreach (FeldInfo field in basisFolder.Felder)

            return new BoolResult(true, "");
        }

        /// <summary>
        /// Removes all client copies of a template folder: their ORDNER rows, the rights of every
        /// group on them, and their FELDER rows, in that order. It stops at the first failure. The
        /// template row in BASISREGAL is not deleted here.
        /// </summary>
        public static BoolResult DeleteBasisOrdner(OrdnerInfo basisFolder, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {

            // Mandantenordner löschen
            BoolResult boolResult = DeleteAllBasisordnerFromOrdnerTable(basisFolder, dbType, conn);
            if (!boolResult.Result)
                return boolResult;


            boolResult = DeleteAllBasisordnerFromGruppenrechte(basisFolder, dbType, conn);
            if (!boolResult.Result)
                return boolResult;

            // Entferne Felder dazugehöriger Mandanten Ordner
            boolResult = DeleteAllBasisordnerFromFelderTable(basisFolder, dbType, conn);

            return boolResult;
        }

        /// <summary>
        /// Löscht nach Ordnererstellung Zugriffsrechte auf übernommene Ordner
        /// </summary>
        /// <param name="basisFolder"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        private static BoolResult DeleteAllBasisordnerFromGruppenrechte(OrdnerInfo basisFolder, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            // Unlike the sync, this removes the rights of every group and not only
            // Administratoren, for the ARO shelf + ':' + ONAME in each Mandanten shelf except
            // BASISREGAL.
            string ss;
            try
            {
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    ss = @"
    delete  from GRUPPENRECHTE where 
    ARO in 
    (select AR +':'+ ? as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }

                else
                {
                    ss = @"
    delete  from GRUPPENRECHTE where 
    ARO in 
    (select CONCAT(AR ,':',?) as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Vorbereiten der GRUPPENRECHTE-Tabelle!\n\nFehler: {0}", ex.Message));
            }

            return new BoolResult(true, "");
        }

        /// <summary>
        /// Deletes the FELDER rows of the client copies, found with the same shelf + ':' + ONAME
        /// formula. The template's own fields in BASISREGAL are excluded by the RNAME filter.
        /// </summary>
        private static BoolResult DeleteAllBasisordnerFromFelderTable(OrdnerInfo basisFolder, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            string ss;
            try
            {
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    ss = @"
    delete  from FELDER where 
    ARO in 
    (select AR +':'+ ? as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }

                else
                {
                    ss = @"
    delete  from FELDER where 
    ARO in 
    (select CONCAT(AR ,':',?) as ARO from REGALE
     where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
                ";

                    OdbcCommand cmd = new OdbcCommand(ss, conn);
                    cmd.Parameters.AddWithValue("", basisFolder.ONAME);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Vorbereiten der FELDER-Tabelle!\n\nFehler: {0}", ex.Message));
            }
            return new BoolResult(true, "");
        }

        /// <summary>
        /// #1027
        /// lies den internen Ordnernamen anhand des externen Namens (der Ordner-Beschreibung) aus.
        /// </summary>
        /// <param name="folderNameExtern"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static StringResult GetInternFolderName(string folderNameExtern, OdbcConnection conn)
        {
            // Turns a descriptive path "ArchivBeschr:RegalBeschr:OrdnerBeschr" into the folder's
            // internal ARO. Each part is matched against the BESCHR of its table. No match gives
            // an empty string with no error, and a path without exactly three parts gives an error
            // result.
            string internalFolderName = "";
            try
            {
                string[] folderNameParts = folderNameExtern.Split(':');
                if (folderNameParts.GetLength(0) != 3)
                    throw new Exception("Der externe ARO-Name genügt nicht den formallen Anforderungen!");

                if (conn != null && conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                
                // The tables are joined on ANAME between ARCHIVE and ORDNER and on RNAME between
                // REGALE and ORDNER. Only the first row returned is used.
                OdbcCommand cmd = new OdbcCommand(
                "SELECT ORDNER.ARO FROM  ARCHIVE, REGALE, ORDNER WHERE ARCHIVE.BESCHR = ? " +
                "AND REGALE.BESCHR = ? " +
                "AND ORDNER.BESCHR = ? " +
                " AND ARCHIVE.ANAME = ORDNER.ANAME " +
                "AND REGALE.RNAME = ORDNER.RNAME",
                conn);
                cmd.Parameters.AddWithValue("", folderNameParts[0]);
                cmd.Parameters.AddWithValue("", folderNameParts[1]);
                cmd.Parameters.AddWithValue("", folderNameParts[2]);

                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    internalFolderName = Convert.ToString(reader[0]);
                    
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                return new StringResult("", ex.Message);
            }
            return new StringResult(internalFolderName, null);
        }


        /// <summary>
        /// #1027
        /// lies den externen Ordnernamen (die Ordner-Beschreibung) anhand des internen Namens aus.
        /// </summary>
        /// <param name="sInternARO"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static StringResult GetExternFolderName(string sInternARO, OdbcConnection conn)
        {
            // Turns an internal ARO into its descriptive path
            // "ArchivBeschr:RegalBeschr:OrdnerBeschr". No match gives an empty string with no
            // error.
            string sExternFolderName = "";
            try
            {
                string[] sInternFolderNameParts = sInternARO.Split(':');
                if (sInternFolderNameParts.GetLength(0) != 3)
                    throw new Exception("Der interne ARO-Name genügt nicht den formallen Anforderungen!");

                if (conn != null && conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                OdbcCommand cmd = new OdbcCommand(
                "SELECT ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB, ORDNER.BESCHR AS OB FROM  ARCHIVE, REGALE, ORDNER WHERE " +
                "ARCHIVE.ANAME = ? " +
                "AND REGALE.AR = ? " +
                "AND ORDNER.ARO = ? " +
                " AND ARCHIVE.ANAME = ORDNER.ANAME " +
                "AND REGALE.RNAME = ORDNER.RNAME",
                conn);
                // The shelf is looked up by its AR key, which is built from the first two parts.
                // For example, ARO "MANDANTEN:00000042:BELEGE" queries ANAME "MANDANTEN", AR
                // "MANDANTEN:00000042" and ARO "MANDANTEN:00000042:BELEGE".
                cmd.Parameters.AddWithValue("", sInternFolderNameParts[0]);
                cmd.Parameters.AddWithValue("", sInternFolderNameParts[0] + ":" + sInternFolderNameParts[1]);
                cmd.Parameters.AddWithValue("", sInternARO);

                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    sExternFolderName = Convert.ToString(reader[0]) + ":" +
                                        Convert.ToString(reader[1]) + ":" +
                                        Convert.ToString(reader[2]);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                return new StringResult("", ex.Message);
            }
            return new StringResult(sExternFolderName, null);
        }

        /// <summary>
        /// Runs the same lookup as GetExternFolderName but formats the result as three labelled
        /// lines ("Archiv: ", "Regal: ", "Ordner: ") for display.
        /// </summary>
        public static StringResult GetExternFolderNameView(string sInternARO, OdbcConnection conn)
        {
            string sExternFolderName = "";
            try
            {
                string[] sInternFolderNameParts = sInternARO.Split(':');
                if (sInternFolderNameParts.GetLength(0) != 3)
                    throw new Exception("Der externe ARO-Name genügt nicht den formallen Anforderungen!");

                if (conn != null && conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                OdbcCommand cmd = new OdbcCommand(
                "SELECT ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB, ORDNER.BESCHR AS OB FROM  ARCHIVE, REGALE, ORDNER WHERE " +
                "ARCHIVE.ANAME = ? " +
                "AND REGALE.AR = ? " +
                "AND ORDNER.ARO = ? " +
                " AND ARCHIVE.ANAME = ORDNER.ANAME " +
                "AND REGALE.RNAME = ORDNER.RNAME",
                conn);
                cmd.Parameters.AddWithValue("", sInternFolderNameParts[0]);
                cmd.Parameters.AddWithValue("", sInternFolderNameParts[0] + ":" + sInternFolderNameParts[1]);
                cmd.Parameters.AddWithValue("", sInternARO);

                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    sExternFolderName = "Archiv: " + Convert.ToString(reader[0]) +
                                        "\nRegal: " + Convert.ToString(reader[1]) +
                                        "\nOrdner: " + Convert.ToString(reader[2]);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                return new StringResult("", ex.Message);
            }
            return new StringResult(sExternFolderName, null);
        }

        /// <summary>Löscht alle Mandantenordner in der Ordner-Tabelle mit Namen basisFolder.ONAME</summary>
        /// <param name="basisFolder"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        private static BoolResult DeleteAllBasisordnerFromOrdnerTable(OrdnerInfo basisFolder, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            // The ARO of each copy is built as shelf + ':' + ONAME for every Mandanten shelf
            // except BASISREGAL, so the template row itself is never part of the deletion.
            string ss;
            try
            {
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    ss = @"
delete from ORDNER where 
ARO in 
(select AR + ':' + ? as ARO from REGALE
 where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
            ";

                }
                else
                {
                    ss = @"
delete from ORDNER where 
ARO in 
(select CONCAT(AR ,':',?) as ARO from REGALE
 where ANAME = 'Mandanten' and RNAME!='BASISREGAL')
            ";

                }
                OdbcCommand cmd = new OdbcCommand(ss, conn);
                cmd.Parameters.AddWithValue("", basisFolder.ONAME);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Vorbereiten der Ordner-Tabelle!\n\nFehler: {0}", ex.Message));
            }
            return new BoolResult(true, "");
        }

        /// <summary>
        /// Case-sensitive prefix test: "mandanten:basisregal:x" gives false, and a null sARO
        /// throws.
        /// </summary>
        public static bool IsBasisordner(string sARO)
        {
            return sARO.StartsWith("MANDANTEN:BASISREGAL:");
        }

        /// <summary>
        /// After upper-casing, this looks for a KANZLEI or MANDANTEN archive, an 8-digit shelf and
        /// an invoice folder name. The pattern is not anchored, so "mandanten:00000042:rechnungen"
        /// matches, and so does any ARO that merely contains such a sequence. BASISREGAL paths
        /// never match because their shelf is not eight digits.
        /// </summary>
        public static bool IsRechnung(string sAro)
        {
            if (string.IsNullOrEmpty(sAro))
                return false;

            return Regex.Match(sAro.ToUpper(), @"((KANZLEI)|(MANDANTEN)):\d{8}:((RECHNUNGEN)|(EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN))").Success;
        }

        /// <summary>
        /// Überprüft, ob die angegeben ARO ein Systemrechnungsordner ist
        /// </summary>
        /// <param name="sARO"></param>
        /// <returns></returns>
        public static bool IsSystemRechnungsordner(string sARO)
        {
            // Case-sensitive and anchored. Any shelf in the MANDANTEN archive matches, including
            // BASISREGAL, so "MANDANTEN:BASISREGAL:RECHNUNGEN" and
            // "MANDANTEN:00000042:EINGANGSRECHNUNGEN" both give true, while "KANZLEI:..." gives
            // false.
            if (string.IsNullOrEmpty(sARO))
                return false;

            // Match: MANDANTEN:{NAME}:{RECHNUNGSORDNER}
            return Regex.IsMatch(sARO, @"^MANDANTEN:.*:((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))$");
        }

        /// <summary>
        /// Überprüft, ob die angegeben ARO ein Systembasisordner ist
        /// </summary>
        public static bool IsSystemBasisRechnungsordner(string sARO)
        {
            // Matches only the three exact BASISREGAL invoice templates, case-sensitively and
            // anchored at both ends.
            if (string.IsNullOrEmpty(sARO))
                return false;

            // Match: MANDANTEN:BASISREGAL:{RECHNUNGSORDNER}
            return Regex.IsMatch(sARO, @"^MANDANTEN:BASISREGAL:((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))$");
        }

        /// <summary>
        /// Gibt eine Liste von Ordnern zurück, auf denen der User angegebene Rechte besitzt.
        /// Das Feld muss im Ordner vorhanden sein. Anschließend wird der Rückgabewert als Liste
        /// oder als Suchkriterium im Volltextindex benutzt
        /// </summary>
        public static List<string> GetUserFoldersToFieldNameByUser(string sFieldName, string sUserKuerzel, OdbcConnection conn)
        {
            // Returns each folder, once, in which the user with the given short name has read
            // rights ('J') and which has an index field named sFieldName. A null connection or an
            // empty name or field gives an empty list without querying. Database errors are thrown
            // to the caller.
            List<string> lstPermittedFolders = new List<string>();
            if (conn != null && !string.IsNullOrEmpty(sUserKuerzel) && !string.IsNullOrEmpty(sFieldName))
            {
                try
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();

                    StringBuilder query = new StringBuilder();
                    // V_BENUTZERRECHTE is joined to ORDNER and FELDER through ARO. DISTINCT
                    // removes repeats that arise when several rights rows exist for one user and
                    // folder.
                    query.Append("SELECT DISTINCT ORDNER.ARO FROM FELDER, ORDNER, V_BENUTZERRECHTE WHERE V_BENUTZERRECHTE.ARO = ORDNER.ARO AND V_BENUTZERRECHTE.KUERZEL = ?");
                    query.Append(" AND V_BENUTZERRECHTE.LESEN = 'J' ");
                    query.Append(" AND FELDER.ARO = V_BENUTZERRECHTE.ARO ");
                    query.Append(" AND FELDER.NAME = ?");

                    using (OdbcCommand cmd = new OdbcCommand(query.ToString(), conn))
                    {
                        cmd.Parameters.AddWithValue("", sUserKuerzel);
                        cmd.Parameters.AddWithValue("", sFieldName);

                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            string aro = "";
                            while (reader.Read())
                            {
                                aro = reader[0].ToString();

                                lstPermittedFolders.Add(aro);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return lstPermittedFolders;
        }
    }
}
