/*
 * Reads and writes per-user search masks over ODBC, where each mask is a set of rows keyed by mask
 * name and owner abbreviation. SYS_SUCHMASKE holds the search fields with position, preset value
 * and type flags, SYS_ANZEIGEMASKE holds the result columns, and the owner '**' marks a published
 * mask. Each static method of CUASearchMask opens its own connection from the passed connection
 * string, so no state is shared between calls. SaveSearchMask replaces a mask inside one
 * transaction, SaveAs copies it to a new name and owner, Publish moves it to '**', and the readers
 * turn rows into SEARCH_FIELD and CUASearchMaskHeaderInfo objects. Most methods catch failures and
 * answer with an empty array, null or false, but IsMaskNameWasPublished and SetMaskDefault let
 * exceptions propagate. SearchEventArgs bundles a mask's entered values and chosen result columns
 * as EventArgs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
namespace UAMaskSearch
{
    public class CUASearchMask
    {
        public const string MANDANT_FIELD_NAME = "Mandant";
        public const string ARCHIVAR_FIELD_NAME = "Archivar";
        public const string STATUS_FIELD_NAME = "Sys.-Status";
        public const string SPERRE_FIELD_NAME = "Sperre";
        public const string ARO_FIELD_NAME = "Archivordner";
        public const string ORIGINAL_FIELD_NAME = "Original";
        public const string DOC_LINK_FELD_NAME = "Verlinkungen";
        public const string KONTO_FIELD_NAME = "Konto";
        public const string LIEFERANT_FIELD_NAME = "Lieferant";
        public const string GEGENKONTO_FIELD_NAME = "Gegenkonto";
        public const string GEGENKONTO_ADATA_FIELD_NAME = @"G-Konto";
        public const string KOST_1_FIELD_NAME = @"Kost 1";
        public const string KOST_2_FIELD_NAME = @"Kost 2";

        /// <summary>
        /// Stored as a FELDNAME value in SYS_ANZEIGEMASKE rows; GetDisplayFields4Mask leaves that
        /// row out when system fields are not requested, so it acts as a marker row rather than a
        /// real result column.
        /// </summary>
        public const string SHOW_SYSFIELDS_FLAG = @"SHOW_SYSFIELDS";
        /// <summary>
        /// DeleteSearchMask compares mask names against the upper-cased form of this name and
        /// refuses to delete that mask.
        /// </summary>
        public const string VOLLTEXT_MASKNAME = @"Volltextsuche";
        public const string VOLLTEXTFELD = @"VOLLTEXT_FIELD";
        public const char DATE_DELIMITER = '|';

        /// <summary>
        /// Returns the search fields of mask sMaskName owned by sUserKuerzel in POS order, or an
        /// empty array for an empty user or any failure. The type flags are read from SYS_SUCHMASKE
        /// first and are then overridden by FELDER's ART whenever FELDER has a row for the field.
        /// </summary>
        public static SEARCH_FIELD[] GetSearchFields4Mask(string sMaskName, string sUserKuerzel, string sConnString)
        {
            List<SEARCH_FIELD> lSearchFields = new List<SEARCH_FIELD>();

            if (string.IsNullOrEmpty(sUserKuerzel))
                return lSearchFields.ToArray();

            String strSQL;
            string sGuid = Guid.NewGuid().ToString();
            sGuid.ToString();


            // The two subqueries fetch ART and the smallest TAB from FELDER for the row's
            // FELDNAME; both come back NULL when FELDER has no entry of that name.
            strSQL =
            @"
SELECT  FELDNAME, VALUE, IST_DATUM, IST_COMBOBOX, IST_BAUM, (SELECT distinct ART FROM FELDER  where NAME=FELDNAME) AS ART, (SELECT distinct min(TAB) FROM FELDER  where NAME=FELDNAME) AS TAB
  FROM SYS_SUCHMASKE
WHERE MASKNAME = ? AND KUERZEL = ?
ORDER BY POS
";

            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();
                    using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                    {
                        // ODBC binds positional ? markers, so parameter names stay empty and the
                        // order must match the placeholders: mask name, then user.
                        cmd.Parameters.AddWithValue("", sMaskName);
                        cmd.Parameters.AddWithValue("", sUserKuerzel);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                SEARCH_FIELD field = new SEARCH_FIELD();
                                field.Feldname = reader["FELDNAME"].ToString();
                                field.Label = reader["FELDNAME"].ToString();
                                field.Value = reader["VALUE"].ToString();

                                int nRes = 0;

                                // Each flag starts false and becomes true only when its column
                                // parses as the integer 1; NULL or non-numeric text leaves it
                                // false.
                                field.IstDatum = false;
                                if (int.TryParse(reader["IST_DATUM"].ToString(), out nRes))
                                {
                                    field.IstDatum = (nRes == 1);
                                }

                                field.IstComboBox = false;
                                if (int.TryParse(reader["IST_COMBOBOX"].ToString(), out nRes))
                                {
                                    field.IstComboBox = (nRes == 1);
                                }
                                field.IstBaum = false;
                                if (int.TryParse(reader["IST_BAUM"].ToString(), out nRes))
                                {
                                    field.IstBaum = (nRes == 1);
                                }
                                #region Work-Around für die Unterscheidung zw Pickliste und Checkbox C31154
                                // When FELDER knows the field, its ART replaces all three stored
                                // flags: ART 1 or 14 gives a date, 9 or 10 a combo box, 15 a tree.
                                // Without a FELDER row, ART stays 0 and the flags from
                                // SYS_SUCHMASKE stand.
                                if (reader["ART"] != DBNull.Value)
                                {
                                    int nART = (int)reader["ART"], nTAB = (int)reader["TAB"];

                                    if (int.TryParse(reader["ART"].ToString(), out nRes))
                                    {
                                        field.IstDatum = nRes == 1 || nRes == 14;
                                        field.IstComboBox =  nRes == 9 || nRes == 10;
                                        field.IstBaum = nRes == 15;

                                        // ART 4 is remapped by TAB bits, with bit 2 tested first.
                                        // TAB 10 (binary 1010) has bit 2 set and yields 6 even
                                        // though bit 8 is set too, TAB 8 yields 17, and TAB 1
                                        // leaves 4. Every other ART, 5 included, is copied
                                        // unchanged.
                                        if (nRes == 4 && (nTAB & 2) != 0)
                                            field.ART = 6;
                                        else if (nRes == 4 && (nTAB & 8) != 0)
                                            field.ART = 17;
                                        else if(nRes == 5)
                                            field.ART = 5;
                                        else
                                            field.ART = nRes;
                                    }
                                }
                                #endregion
                                lSearchFields.Add(field);
                            }
                        }
                    }

                    // Runs after the reader and command are disposed, on the still-open
                    // connection. Each ART 16 field gets Info from
                    // SEARCH_FIELD_Helper.GetGeneralFieldInfo; when that returns null or empty, it
                    // gets the string CheckBoxInfo.GetFromInfoObject builds from a fresh
                    // CheckBoxInfo.
                    SEARCH_FIELD[] sfB = lSearchFields.Where(f => f.ART == 16).ToArray();
                    if (sfB.Length > 0)
                    {
                        foreach (SEARCH_FIELD sf in sfB)
                        {
                            string strInfo = SEARCH_FIELD_Helper.GetGeneralFieldInfo(sf.Feldname, sf.ART, conn);
                            if (!string.IsNullOrEmpty(strInfo))
                                sf.Info = strInfo;
                            else
                            {
                                sf.Info = UAManagement.Archiv.CheckBoxInfo.GetFromInfoObject(new UAManagement.Archiv.CheckBoxInfo());
                            }

                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any failure, including one in the ART 16 lookups, discards the fields already
                // read and returns an empty array.
                return new SEARCH_FIELD[0];
            }

            return lSearchFields.ToArray();

        }

        /// <summary>
        /// Returns a mask's result columns in POS order as SEARCH_FIELDs with only Feldname and
        /// Label set. An empty user or connection string gives an empty array.
        /// </summary>
        public static SEARCH_FIELD[] GetDisplayFields4Mask(string sMaskName,bool bWhithSysFields, string sUserKuerzel, string sConnString)
        {
            List<SEARCH_FIELD> lDisplayFields = new List<SEARCH_FIELD>();

            if (string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString))
                return lDisplayFields.ToArray();

            string sGuid = Guid.NewGuid().ToString();
            sGuid.ToString();

            OdbcConnection conn = new OdbcConnection(sConnString);

            // {0} is either empty or an extra condition with its own placeholder, and the third
            // parameter is added below only in that case, so the two must change together.
            string strSQL =
            string.Format(
                        @"
SELECT FELDNAME
  FROM SYS_ANZEIGEMASKE
WHERE MASKNAME = ? AND KUERZEL = ?
{0}
ORDER BY POS
"
 
                        ,(bWhithSysFields ? "" : " and FELDNAME <> ? ")                        
                        );

            OdbcCommand cmd = null;
            OdbcDataReader reader = null;

            try
            {
                
                conn.Open();
                cmd = new OdbcCommand(strSQL, conn);
                cmd.Parameters.AddWithValue("", sMaskName);
                cmd.Parameters.AddWithValue("", sUserKuerzel);
                if (!bWhithSysFields) cmd.Parameters.AddWithValue("", SHOW_SYSFIELDS_FLAG);

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SEARCH_FIELD field = new SEARCH_FIELD();
                    field.Feldname = reader["FELDNAME"].ToString();
                    field.Label = reader["FELDNAME"].ToString();
                    lDisplayFields.Add(field);
                }

                if (reader != null) reader.Close();
            }
            catch (Exception)
            {
                // The finally block still runs after this return and closes the reader and the
                // connection.
                return new SEARCH_FIELD[0];
            }
            finally
            {
                if(reader!=null) reader.Close();
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                    conn.Close();
            }

            return lDisplayFields.ToArray();

        }

        /// <summary>
        /// Deletes the user's rows for the mask from both tables. It returns false for empty input,
        /// for the full-text mask, or on a database error, and true even when no rows matched.
        /// </summary>
        public static bool DeleteSearchMask(string sMaskName, string sUserKuerzel, string  sConnString)
        {
            bool isSaveOk = true;
            if (string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString))
                return false;

            if (string.IsNullOrEmpty(sMaskName) || string.IsNullOrEmpty(sUserKuerzel))
                return false;

            // Trimming and upper-casing make, for example, " volltextsuche " match too, so the
            // full-text mask cannot be deleted under any casing.
            if (sMaskName.Trim().ToUpper() == "VOLLTEXTSUCHE")
                return false;


            string sGuid = Guid.NewGuid().ToString();
            sGuid.ToString();

            OdbcConnection conn = new OdbcConnection(sConnString);
            #region delete mask-data
            string strSQL = @"DELETE FROM {0} WHERE MASKNAME =? and KUERZEL = ?;";
            OdbcCommand cmd = new OdbcCommand(string.Format(strSQL, "SYS_SUCHMASKE"), conn);
            #endregion
            
            
            try
            {
                conn.Open();
                #region SYS_SUCHMASKE
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", sMaskName);
                cmd.Parameters.AddWithValue("", sUserKuerzel);
                cmd.ExecuteNonQuery();
                #endregion

                #region SYS_ANZEIGEMASKE
                // Only the table name changes; the two parameters bound for the first delete are
                // reused as they are.
                cmd.CommandText = string.Format(strSQL, "SYS_ANZEIGEMASKE");
                cmd.ExecuteNonQuery();
                #endregion

            }
            catch (Exception )
            {
                isSaveOk = false;
            }
            finally
            {
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                    conn.Close();
            }
            return isSaveOk;
        }

        /// <summary>
        /// Copies the source mask's rows of both tables under a new name and owner with INSERT ...
        /// SELECT, leaving the source untouched. Existing target rows are not removed first, so
        /// copying onto a name that already exists adds rows beside the old ones. A null
        /// sourceMaskHeader throws before the try block is reached.
        /// </summary>
        public static bool SaveAs(CUASearchMaskHeaderInfo sourceMaskHeader, string sTargetMaskName, string sTargetOwner, string sConnString)
        {
            bool isSaveOk = true;
            if ( string.IsNullOrEmpty(sTargetOwner) || string.IsNullOrEmpty(sConnString))
                return false;

            if (string.IsNullOrEmpty(sourceMaskHeader.Name) || string.IsNullOrEmpty(sTargetMaskName))
                return false;

            #region SQLs
            string strSQL = 
@"INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX) 
select ?,?,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX from SYS_SUCHMASKE  where MASKNAME = ? and KUERZEL = ?;";

            string strSQL1 = 
@"INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) 
select ?, ?,FELDNAME,POS from SYS_ANZEIGEMASKE  where MASKNAME = ? and KUERZEL = ?";
            #endregion
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand(strSQL, conn);
                    // The order follows the placeholders: the target name and owner fill the
                    // SELECT list, then the source name and owner fill the WHERE clause.
                    cmd.Parameters.AddWithValue("", sTargetMaskName);
                    cmd.Parameters.AddWithValue("", sTargetOwner);
                    cmd.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    cmd.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    cmd.ExecuteNonQuery();


                    // The two inserts run without a transaction, so if this second one fails, the
                    // copied search rows remain and the method returns false.
                    OdbcCommand cmd1 = new OdbcCommand(strSQL1, conn);
                    cmd1.Parameters.AddWithValue("", sTargetMaskName);
                    cmd1.Parameters.AddWithValue("", sTargetOwner);
                    cmd1.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    cmd1.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    cmd1.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                isSaveOk = false;
            }

            return isSaveOk;
        }

        /// <summary>
        /// True when at least one row exists for the name with owner '**', the owner that Publish
        /// writes. Connection and query errors are not caught.
        /// </summary>
        public static bool IsMaskNameWasPublished(string sMaskNemeToPublish, string sConnString)
        {
            bool rv = false;
            string strSQL = "select * from SYS_SUCHMASKE where MASKNAME =? and KUERZEL = '**'";
            using (OdbcConnection conn = new OdbcConnection(sConnString))
            {
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                {
                    cmd.Parameters.AddWithValue("", sMaskNemeToPublish);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        rv = reader.Read();
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// With isDefault true, MASK_DEFAULT is first cleared on every published row and then set
        /// to 1 on the named mask's published rows, so that mask ends up as the only published
        /// default. With false, only the named mask is set to 0. Errors propagate to the caller.
        /// </summary>
        public static void SetMaskDefault(bool isDefault, string maskName, string sConnString)
        {
            string strSQLClearDefault = "UPDATE SYS_SUCHMASKE SET MASK_DEFAULT = 0 WHERE KUERZEL = '**'";
            string strSQLSetDefault = "UPDATE SYS_SUCHMASKE SET MASK_DEFAULT = ? WHERE MASKNAME = ? and KUERZEL = '**'";
            using (OdbcConnection conn = new OdbcConnection(sConnString))
            {
                conn.Open();
                if (isDefault)
                {
                    using (OdbcCommand cmd = new OdbcCommand(strSQLClearDefault, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }




                using (OdbcCommand cmd = new OdbcCommand(strSQLSetDefault, conn))
                {
                    cmd.Parameters.AddWithValue("", isDefault? 1:0);
                    cmd.Parameters.AddWithValue("", maskName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Publishes by rewriting the owner of the mask's rows in both tables to '**'. This moves
        /// the rows rather than copying them, so the private version disappears. If a mask of that
        /// name is already published, both sets of rows end up under '**'.
        /// </summary>
        public static bool Publish(CUASearchMaskHeaderInfo sourceMaskHeader, string sConnString)
        {
            bool isSaveOk = true;
            if ( string.IsNullOrEmpty(sourceMaskHeader.Name))
                return false;

            #region SQLs

            string strSQL =
 @"update SYS_SUCHMASKE set KUERZEL = '**' where MASKNAME = ? and KUERZEL = ?";

            string strSQL1 =
@"update SYS_ANZEIGEMASKE set KUERZEL = '**' where MASKNAME = ? and KUERZEL = ?";
            #endregion
            
            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand(strSQL, conn);
                    cmd.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    cmd.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    cmd.ExecuteNonQuery();


                    OdbcCommand cmd1 = new OdbcCommand(strSQL1, conn);
                    cmd1.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    cmd1.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    cmd1.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                isSaveOk = false;
            }


            return isSaveOk;
        }


        /// <summary>
        /// Replaces a mask in one transaction: it deletes the user's rows from both tables, inserts
        /// one SYS_SUCHMASKE row per search field and one SYS_ANZEIGEMASKE row per display field,
        /// then commits. Any failure rolls back, so the old mask survives and false is returned;
        /// null arrays throw inside the try and take that path too.
        /// </summary>
        public static bool SaveSearchMask(string sMaskName, SEARCH_FIELD[] sfSearchFelder, SEARCH_FIELD[] sfDispFelder, string sUserKuerzel, string sConnString)
        {
            bool isSaveOk = true;
            if ( string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString))
                return false;

            if (string.IsNullOrEmpty(sMaskName))
                return false;

            
            OdbcConnection conn = new OdbcConnection(sConnString);
            #region delete mask-data
            string strSQL = "DELETE FROM {0} WHERE MASKNAME = ? AND KUERZEL= ?"; 
            
            OdbcCommand cmd = new OdbcCommand(string.Format(strSQL, "SYS_SUCHMASKE"), conn);
            #endregion

            OdbcTransaction tx = null;
            #region insert SQLs
            string strSQLInsert = "INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX, IST_BAUM) values(?,?,?,?,?,?,?,?);";
            string strSQLInsert1 = "INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) values(?,?,?,?)"; 
            #endregion

            try
            {
                conn.Open();
                // The transaction is assigned to the single command object before its first
                // execution, and every later statement reuses that command, so all of them run in
                // the transaction.
                tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                #region SYS_SUCHMASKE
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("", sMaskName);
                cmd.Parameters.AddWithValue("", sUserKuerzel);
                cmd.ExecuteNonQuery();
                #endregion

                #region SYS_ANZEIGEMASKE
                cmd.CommandText = string.Format(strSQL, "SYS_ANZEIGEMASKE");
                cmd.ExecuteNonQuery();
                #endregion

                #region Sucheintragungen
                cmd.CommandText = strSQLInsert;

                foreach (SEARCH_FIELD sf in sfSearchFelder)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", sMaskName);
                    cmd.Parameters.AddWithValue("", sUserKuerzel);
                    cmd.Parameters.AddWithValue("", sf.Feldname);
                    // Pos is stored as the caller set it, with no renumbering; the readers later
                    // order by it.
                    cmd.Parameters.AddWithValue("", sf.Pos);

                    // A null or empty Value is stored as an empty string, so reading it back
                    // yields "" rather than null.
                    if (string.IsNullOrEmpty(sf.Value))
                    {
                        cmd.Parameters.AddWithValue("", string.Empty);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", sf.Value);
                    }
                    cmd.Parameters.AddWithValue("", (sf.IstDatum) ? 1 : 0);
                    cmd.Parameters.AddWithValue("", (sf.IstComboBox) ? 1 : 0);
                    cmd.Parameters.AddWithValue("", (sf.IstBaum) ? 1 : 0);
                    
                    cmd.ExecuteNonQuery();
                }
                #endregion

                #region Anzeigeeintragungen
                cmd.CommandText = strSQLInsert1;
                foreach (SEARCH_FIELD sf in sfDispFelder)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", sMaskName);
                    cmd.Parameters.AddWithValue("", sUserKuerzel);
                    cmd.Parameters.AddWithValue("", sf.Feldname);
                    cmd.Parameters.AddWithValue("", sf.Pos);
                    
                    cmd.ExecuteNonQuery();
                }
                #endregion

                
                tx.Commit();
            }
            catch (Exception)
            {
                isSaveOk = false;
                if (tx != null)
                {
                    // Rollback errors are swallowed so the method still returns false instead of
                    // throwing from the catch block.
                    try { tx.Rollback(); }
                    catch (Exception) { }
                }
            }
            finally
            {
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                    conn.Close();
            }

            
            return isSaveOk;
        }

        /// <summary>
        /// Lists the masks visible to a user: the user's own and the published ones. DISTINCT
        /// collapses the per-field rows to one entry per name, owner and default flag. An empty
        /// user, no rows or an error all give a zero-length array.
        /// </summary>
        public static CUASearchMaskHeaderInfo[] GetAllMaskNamesByUser(string sUserKuerzel, string sConnString)
        {
            CUASearchMaskHeaderInfo[] lMaskNames = new CUASearchMaskHeaderInfo[0];

            if (string.IsNullOrEmpty(sUserKuerzel))
                return lMaskNames;

            string strSQL = "SELECT DISTINCT MASKNAME, KUERZEL, MASK_DEFAULT FROM SYS_SUCHMASKE WHERE KUERZEL = ? or KUERZEL = ? order by MASKNAME";
            List<CUASearchMaskHeaderInfo> lMaskNamesTmp = new List<CUASearchMaskHeaderInfo>();

            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();
                    using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("", sUserKuerzel);
                        cmd.Parameters.AddWithValue("", "**");
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                CUASearchMaskHeaderInfo mh = new CUASearchMaskHeaderInfo()
                                { Name = reader["MASKNAME"].ToString(), Owner = reader["KUERZEL"].ToString(), IsDefault = reader["MASK_DEFAULT"].ToString() == "1" };
                                mh.DisplayName = mh.Name;
                                // Own masks show their bare name, while published ones get " (*)",
                                // so "Rechnungen" becomes "Rechnungen (*)". Any other owner is
                                // appended in parentheses. A name held both by the user and by
                                // '**' appears twice.
                                if (mh.Owner != sUserKuerzel)
                                {
                                    if (mh.Owner == "**")
                                        mh.DisplayName = string.Format("{0} (*)", mh.DisplayName);
                                    else
                                        mh.DisplayName = string.Format("{0} ({1})", mh.DisplayName, mh.Owner);
                                }
                                lMaskNamesTmp.Add(mh);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return lMaskNames;
            }

            if(lMaskNamesTmp.Count>=1) lMaskNames =  lMaskNamesTmp.ToArray();

            return lMaskNames;
        }

        /// <summary>
        /// Finds a mask by name regardless of owner and returns the first row's name and owner. It
        /// returns null when no row matches, the name is empty, or an error occurs. Without ORDER
        /// BY, the database decides which owner is returned when several share the name. IsDefault
        /// stays false.
        /// </summary>
        public static CUASearchMaskHeaderInfo GetMaskByName(string sName, string sConnString)
        {
            CUASearchMaskHeaderInfo maskNameInfo = null;

            if (string.IsNullOrEmpty(sName))
                return maskNameInfo;

            string strSQL = "SELECT DISTINCT MASKNAME, KUERZEL FROM SYS_SUCHMASKE WHERE MASKNAME=?";


            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();
                    using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("", sName);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                CUASearchMaskHeaderInfo mh = new CUASearchMaskHeaderInfo()
                                {Name = reader["MASKNAME"].ToString(), Owner = reader["KUERZEL"].ToString()};
                                mh.DisplayName = mh.Name;
                                maskNameInfo = mh;
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
                return maskNameInfo;
            }

            return maskNameInfo;
        }

        /// <summary>
        /// Like GetMaskByName but restricted to one owner, so the result names exactly that mask or
        /// is null.
        /// </summary>
        public static CUASearchMaskHeaderInfo GetMaskByNameAndKuerzel(string sName, string sKuerzel, string sConnString)
        {
            CUASearchMaskHeaderInfo maskNameInfo = null;

            if (string.IsNullOrEmpty(sName))
                return maskNameInfo;

            string strSQL = "SELECT DISTINCT MASKNAME, KUERZEL FROM SYS_SUCHMASKE WHERE MASKNAME=? AND KUERZEL=?";


            try
            {
                using (OdbcConnection conn = new OdbcConnection(sConnString))
                {
                    conn.Open();
                    using (OdbcCommand cmd = new OdbcCommand(strSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("", sName);
                        cmd.Parameters.AddWithValue("", sKuerzel);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                CUASearchMaskHeaderInfo mh = new CUASearchMaskHeaderInfo()
                                { Name = reader["MASKNAME"].ToString(), Owner = reader["KUERZEL"].ToString() };
                                mh.DisplayName = mh.Name;
                                maskNameInfo = mh;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return maskNameInfo;
            }

            return maskNameInfo;
        }

        /// <summary>
        /// Reads ARO and AROEXT pairs from the per-user view V_&lt;abbreviation&gt;_ORDNER_EXT,
        /// ordered by AROEXT; for example, "AB" reads V_AB_ORDNER_EXT. The abbreviation is written
        /// into the SQL text rather than bound as a parameter, which is why IsValidKuerzel gates
        /// it. Errors are swallowed, so rows read before a failure are kept and the result may be
        /// partial.
        /// </summary>
        public static ARO_LIST_ITEM[] GetUserAROs(string sUserKuerzel, string sConnString)
        {
            List<ARO_LIST_ITEM> lRes = new List<ARO_LIST_ITEM>();
            
            if (!string.IsNullOrEmpty(sUserKuerzel) && !string.IsNullOrEmpty(sConnString) && IsValidKuerzel(sUserKuerzel))
            {
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(sConnString))
                    {
                        conn.Open();
                        string query = string.Format("select ARO, AROEXT from V_{0}_ORDNER_EXT order by AROEXT", sUserKuerzel);
                        OdbcCommand cmd = new OdbcCommand(query, conn);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                lRes.Add(new ARO_LIST_ITEM() { ExternName = reader["AROEXT"].ToString(), InternName = reader["ARO"].ToString() });
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            if (lRes == null) return null;
            return lRes.ToArray();
        }

        /// <summary>
        /// Returns the AROEXT for one ARO from the same per-user view. If several rows match, the
        /// last one read wins; there is null for no match, invalid input or an error.
        /// </summary>
        public static string GetAroDescription(string sUserKuerzel, string sConnString, string sAROIntern)
        {
            string res = null;

            if (!string.IsNullOrEmpty(sUserKuerzel) && !string.IsNullOrEmpty(sConnString) && IsValidKuerzel(sUserKuerzel))
            {
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(sConnString))
                    {
                        conn.Open();
                        string query = string.Format("select  AROEXT from V_{0}_ORDNER_EXT where ARO = ?", sUserKuerzel);
                        OdbcCommand cmd = new OdbcCommand(query, conn);
                        cmd.Parameters.AddWithValue("", sAROIntern);
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                res = reader["AROEXT"].ToString();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return res;
        }

        /// <summary>
        /// Accepts only letters, digits and underscore; char.IsLetterOrDigit also admits non-ASCII
        /// letters such as 'ä'. An empty string passes, but both callers reject empty input
        /// beforehand.
        /// </summary>
        private static bool IsValidKuerzel(string sKuerzel)
        {
            foreach (char ch in sKuerzel)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                    return false;
            }
            return true;
        }

        
    }

    /// <summary>
    /// Identifies a mask by Name plus Owner, with DisplayName as the text to list. IsDefault is
    /// filled only by GetAllMaskNamesByUser.
    /// </summary>
    public class CUASearchMaskHeaderInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Owner { get; set; }
        public bool IsDefault { get; set; }
    }

    [System.Diagnostics.DebuggerDisplay(@"Feldname = {Feldname} - IstDatum = {IstDatum} - IstComboBox = {IstComboBox} - IstBaum = {IstBaum} - ART = {ART}")]
    public class SEARCH_FIELD
    {
        public string Feldname { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public int Pos { get; set; }
        public bool IstDatum { get; set; }
        public bool IstComboBox { get; set; }
        public bool IstBaum { get; set; }
        /// <summary>
        /// 0 when FELDER has no entry for the field; otherwise FELDER's ART, or 6 or 17 after the
        /// ART 4 remapping.
        /// </summary>
        public int ART { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Set only by GetSearchFields4Mask, and only for fields whose ART is 16.
        /// </summary>
        public string Info { get; set; }
    }

    public class SEARCH_FIELD_WEB : SEARCH_FIELD
    {
        public SEARCH_FIELD_WEB() { }

        /// <summary>
        /// Copies every SEARCH_FIELD property and starts DisplayValue equal to Value; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public SEARCH_FIELD_WEB(SEARCH_FIELD searchField)
        {
            ART = searchField.ART;
            DisplayName = searchField.DisplayName;
            Feldname = searchField.Feldname;
            Info = searchField.Info;
            IstBaum = searchField.IstBaum;
            IstComboBox = searchField.IstComboBox;
            IstDatum = searchField.IstDatum;
            Label = searchField.Label;
            Pos = searchField.Pos;
            Value = searchField.Value;
            DisplayValue = searchField.Value;
        }
 
       public string DisplayValue { get; set; }
    }

    public class ARO_LIST_ITEM
    {
        public string ExternName { get; set; }

        public string InternName { get; set; }
    }

    public class SearchEventArgs : EventArgs
    {
        private string _MaskName;
        private string _MaskOwner;
        private Dictionary<string, string> _SearchEntries;
        private List<string> _ResultFieldNames;
        private bool _ShowRevision;
        /// <summary>
        /// Defaults to true, so an instance built with the parameterless constructor asks for
        /// system fields.
        /// </summary>
        private Boolean _bShowSysFieldsInResult = true;

        /// <summary>
        /// Starts with empty collections so handlers can add to them directly; MaskName and
        /// MaskOwner stay null.
        /// </summary>
        public SearchEventArgs():base()
        {
            _SearchEntries = new Dictionary<string, string>();
            _ResultFieldNames = new List<string>();
        }
        /// <summary>
        /// Stores the given dictionary and list references as they are, so later changes by the
        /// caller show through; nulls are accepted, and ToString skips them.
        /// </summary>
        public SearchEventArgs(string sMaskName, string sMaskOwner, Dictionary<string,string> dicSearchEntries, List<string> lResultFieldNames, bool bShowRevision, bool bShowSysFieldsInResult):base()
        {
            _MaskName = sMaskName;
            _MaskOwner = sMaskOwner;
            _SearchEntries = dicSearchEntries;
            _ResultFieldNames = lResultFieldNames;
            _ShowRevision = bShowRevision;
            _bShowSysFieldsInResult = bShowSysFieldsInResult;
        }

        public string MaskName
        {
            get { return _MaskName; }
            set { _MaskName = value; }
        }

        public string MaskOwner
        {
            get { return _MaskOwner; }
            set { _MaskOwner = value; }
        }

        public bool ShowRevision
        {
            get { return _ShowRevision; }
            set { _ShowRevision = value; }
        }
        public bool ShowSysFields
        {
            get { return _bShowSysFieldsInResult; }
            set {  _bShowSysFieldsInResult = value;
            }
        }

        public List<string> ResultFieldNames
        {
            get { return _ResultFieldNames; }
            set { _ResultFieldNames = value; }
        }

        public Dictionary<string, string> SearchEntries
        {
            get { return _SearchEntries; }
            set { _SearchEntries = value; }
        }

        /// <summary>
        /// Builds multi-line debug text: first the revision and system-field flags, then "Key -
        /// Value" per search entry, then each result field name followed by a space. Sections for
        /// null collections are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sRes = new StringBuilder();
            sRes.AppendLine(string.Format(@"-=ShowRevision=- {0}", _ShowRevision.ToString()));
            sRes.AppendLine(string.Format(@"-=ShowSysFelder=- {0}", _bShowSysFieldsInResult.ToString()));

            if (_SearchEntries != null)
            {
                sRes.AppendLine(@"-=Suchfelder=-");
                foreach (KeyValuePair<string, string> kvp in _SearchEntries)
                {
                    sRes.AppendLine(string.Format(@"{0} - {1}", kvp.Key, kvp.Value));
                }
            }
            if (_ResultFieldNames != null)
            {
                sRes.AppendLine(@"-=Anzeigerfelder=-");

                foreach (string sfn in _ResultFieldNames)
                {
                    sRes.AppendLine(string.Format(@"{0} ", sfn));
                }
            }
            return sRes.ToString();
        }

    }

}
