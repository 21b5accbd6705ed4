/*
 * Reads and writes per-user search mask definitions over ODBC. Each mask is a set of rows keyed by
 * mask name and user abbreviation in two tables: SYS_SUCHMASKE holds the search fields with preset
 * values and flags, and SYS_ANZEIGEMASKE holds the result columns. The static CUASearchMask
 * methods each open their own connection from the passed connection string, so they share no state
 * and need no call order. SEARCH_FIELD arrays come out of the readers and go back into
 * SaveSearchMask, and header infos from GetAllMaskNamesByUser feed SaveAs. Errors are swallowed
 * and show up only as empty arrays, null or false.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Text;


namespace UAMaskSearch
{

 
    /// <summary>
    /// One row of a mask as moved between the tables and callers. Label is filled with the same
    /// FELDNAME text as Feldname by both readers, and the three flags map to integer columns where
    /// only 1 counts as true.
    /// </summary>
    public class SEARCH_FIELD
    {
      public string Feldname { get; set; }
      public string Label { get; set; }
      public string Value { get; set; }
      /// <summary>
      /// SaveSearchMask writes this into the POS column. The readers return fields already sorted
      /// by POS but do not copy the column into this property.
      /// </summary>
      public int Pos { get; set; }
      public bool IstDatum { get; set; }
      public bool IstComboBox { get; set; }
      public bool IstBaum { get; set; }
    }

    /// <summary>
    /// Pairs the AROEXT column (ExternName) with the ARO column (InternName) of the user's
    /// V_&lt;user&gt;_ORDNER_EXT view.
    /// </summary>
    public class ARO_LIST_ITEM
    {
        public   string ExternName { get; set; } 
        public string InternName { get; set; }
    }
    
   /// <summary>
   /// Carries a filled-in search request: which mask and owner, the entered field values keyed by
   /// field name, and the result columns to show.
   /// </summary>
   public   class SearchEventArgs : EventArgs
    {
        string _MaskName;

        public string MaskName
        {
            get { return _MaskName; }
            set { _MaskName = value; }
        }
        string _MaskOwner;

        public string MaskOwner
        {
            get { return _MaskOwner; }
            set { _MaskOwner = value; }
        }
        Dictionary<string,string> _SearchEntries;
        List<string> _ResultFieldNames;

        /// <summary>
        /// Defaults to true, so an instance built with the parameterless constructor shows system
        /// fields unless a caller sets ShowSysFields to false.
        /// </summary>
        private bool _bShowSysFieldsInResult =true;
        bool _ShowRevision;
        public bool ShowRevision
        {
            get { return _ShowRevision; }
            set { _ShowRevision = value; }
        }
        
        public bool ShowSysFields
        {
            get { return _bShowSysFieldsInResult; }
            set { _bShowSysFieldsInResult = value; }
        }


        public List<string> ResultFieldNames
        {
            get { return _ResultFieldNames; }
            set { _ResultFieldNames = value; }
        }

        public Dictionary<string,string> SearchEntries
        {
            get { return _SearchEntries; }
            set { _SearchEntries = value; }
        }

        public SearchEventArgs()
        {
            _SearchEntries = new Dictionary<string, string>();
            _ResultFieldNames = new List<string>();
        }

        /// <summary>
        /// Stores the passed dictionary and list references as they are, so they may be null.
        /// ToString checks for that case.
        /// </summary>
        public SearchEventArgs(string sMaskName, string sMaskOwner, Dictionary<string, string> dicSearchEntries,
        List<string> lResultFieldNames, bool bShowRevision, bool bShowSysFieldsInResult )
        {
            _MaskName = sMaskName;
            _MaskOwner = sMaskOwner;
            _SearchEntries = dicSearchEntries;
            _ResultFieldNames = lResultFieldNames;
            _ShowRevision = bShowRevision;
            _bShowSysFieldsInResult = bShowSysFieldsInResult;
        }
    
    /// <summary>
    /// Produces a debug dump with one line per value. For example, ShowRevision false and one entry
    /// Mandant=01 give the ShowRevision line, the ShowSysFelder line, "-=Suchfelder=-" and "Mandant
    /// - 01", followed by the result field names.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sbOut = new StringBuilder();
        sbOut.AppendLine(string.Format("-=ShowRevision=- {0}", _ShowRevision.ToString()));
        sbOut.AppendLine(string.Format("-=ShowSysFelder=- {0}",_bShowSysFieldsInResult.ToString()));
        if (_SearchEntries != null)
        {
            sbOut.AppendLine("-=Suchfelder=-");
            foreach (KeyValuePair<string, string> item in _SearchEntries)
            {
                sbOut.AppendLine(string.Format("{0} - {1}", item.Key, item.Value));
            }
        }
        if (_ResultFieldNames != null)
        {
            sbOut.AppendLine("-=Anzeigerfelder=-");
            foreach (string item in _ResultFieldNames)
            { 
                sbOut.AppendLine(string.Format("{0} ", item));
            }
        }
        return sbOut.ToString();
    }
    
    }

    public class CUASearchMask
    {
        public const string MANDANT_FIELD_NAME = "Mandant";
        public const string ARCHIVAR_FIELD_NAME = "Archivar";
        public const string STATUS_FIELD_NAME = "Sys.-Status";
        public const string SPERRE_FIELD_NAME = "Sperre";
        public const string ARO_FIELD_NAME = "Archivordner";
        public const string ORIGINAL_FIELD_NAME = "Original";

        /// <summary>
        /// Name of a marker row in SYS_ANZEIGEMASKE. GetDisplayFields4Mask leaves this row out of
        /// its result when system fields are not requested.
        /// </summary>
        public const string SHOW_SYSFIELDS_FLAG = "SHOW_SYSFIELDS";

        public const string VOLLTEXT_MASKNAME = "Volltextsuche";
        public const string VOLLTEXTFELD = "VOLLTEXT_FIELD";


        public const char DATE_DELIMITER = '|';

        /// <summary>
        /// Gibt alle Felder (SEARCH_FIELD[]) aus der Tabelle SYS_SUCHMASKE zurück, filtert nach User Kuerzel und MaskenName.
        /// </summary>
        /// <param name="sMaskName"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnString"></param>
        /// <returns></returns>
        public static SEARCH_FIELD[] GetSearchFields4Mask(string sMaskName, string sUserKuerzel, string sConnString)
        {
            List<SEARCH_FIELD> lSearchFelder = new List<SEARCH_FIELD>();
            // Without a user abbreviation there is no key to filter by, so the method returns an
            // empty array without touching the database.
            if (string.IsNullOrEmpty(sUserKuerzel)) { return lSearchFelder.ToArray(); }


            string sCid = Guid.NewGuid().ToString();

            OdbcConnection myConn = null;
            String cSQLString = @"
SELECT FELDNAME, VALUE, IST_DATUM, IST_COMBOBOX, IST_BAUM
  FROM SYS_SUCHMASKE
WHERE MASKNAME = ? AND KUERZEL = ?
ORDER BY POS
";
            OdbcDataReader myReader = null;
            try
            {
                myConn = new OdbcConnection(sConnString);
               
                OdbcCommand myCmd = new OdbcCommand(cSQLString, myConn);
                // ODBC binds "?" markers by position in the order parameters are added, and the
                // empty names are ignored. A null mask name is sent as an empty string.
                myCmd.Parameters.AddWithValue("", (object)sMaskName ?? string.Empty);
                myCmd.Parameters.AddWithValue("", sUserKuerzel);
                myConn.Open();
                myReader = myCmd.ExecuteReader();
                while (myReader.Read())
                {
                    SEARCH_FIELD myField = new SEARCH_FIELD();
                    myField.Feldname = myReader["FELDNAME"].ToString();
                    myField.Label = myReader["FELDNAME"].ToString();
                    myField.Value = myReader["VALUE"].ToString();
                    
                    int nispDatum = 0;
                    myField.IstDatum = false;
                    // The column text is parsed, so a DBNull (empty text) or a non-number leaves
                    // the flag false. Only the value 1 sets it to true; for example, "2" gives
                    // false.
                    if (int.TryParse(myReader["IST_DATUM"].ToString(), out nispDatum))
                    {
                        myField.IstDatum = (nispDatum==1);
                    }

                    myField.IstComboBox = false;
                    if (int.TryParse(myReader["IST_COMBOBOX"].ToString(), out nispDatum))
                    {
                        myField.IstComboBox = (nispDatum == 1);
                    }
                   
                    myField.IstBaum = false;
                    if (int.TryParse(myReader["IST_BAUM"].ToString(), out nispDatum))
                    {
                        myField.IstBaum = (nispDatum == 1);
                    }

                    lSearchFelder.Add(myField);
                }
            }
            catch (Exception )
            {
                // A database error and a mask with no rows both come back as an empty array, so
                // callers cannot tell them apart.
                return new SEARCH_FIELD[0];
            }
            finally
            {
                if (myReader != null)
                {
                    myReader.Close();
                }
                if (myConn != null && myConn.State != System.Data.ConnectionState.Closed)
                {
                    myConn.Close();
                }
            }
            return lSearchFelder.ToArray();
        }


        /// <summary>
        /// Gibt alle Felder (SEARCH_FIELD[]) aus der Tabelle SYS_ANZEIGEMASKE zurück, filtert nach User Kuerzel und MaskenName.
        /// </summary>
        /// <param name="sMaskName"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnString"></param>
        /// <returns></returns>
        public static SEARCH_FIELD[] GetDisplayFields4Mask(string sMaskName,bool bWhithSysFields, string sUserKuerzel, string sConnString)
        {
            List<SEARCH_FIELD> lSearchFelder = new List<SEARCH_FIELD>();
            if (string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString)) { return lSearchFelder.ToArray(); }

            string sCid = Guid.NewGuid().ToString();


            OdbcConnection myConn = new OdbcConnection(sConnString);
            // The extra filter is spliced in only when system fields are excluded. For example,
            // with bWhithSysFields false the query becomes "... AND KUERZEL = ? and FELDNAME <> ?
            // ORDER BY POS" and needs a third parameter.
            String cSQLString = string.Format( @"
SELECT FELDNAME
  FROM SYS_ANZEIGEMASKE
WHERE MASKNAME = ? AND KUERZEL = ?
{0}
ORDER BY POS
", bWhithSysFields ?"":" and FELDNAME <> ? ");
            OdbcCommand myCmd = null;
            OdbcDataReader myReader = null;
            try
            {
              myConn.Open();
              myCmd = new OdbcCommand(cSQLString, myConn);
              myCmd.Parameters.AddWithValue("", sMaskName);
              myCmd.Parameters.AddWithValue("", sUserKuerzel);
              // This must stay in step with the format argument above, because the positional
              // markers and the added parameters have to match in count and order.
              if (!bWhithSysFields) { myCmd.Parameters.AddWithValue("", SHOW_SYSFIELDS_FLAG); }
                
              myReader = myCmd.ExecuteReader();
                while (myReader.Read())
                {
                    SEARCH_FIELD myField = new SEARCH_FIELD();
                    myField.Feldname = myReader["FELDNAME"].ToString();
                    myField.Label = myReader["FELDNAME"].ToString();
                    lSearchFelder.Add(myField);
                }
            }
            catch (Exception)
            {
                return new SEARCH_FIELD[0];
            }
            finally
            {
                if (myReader != null)
                {
                    myReader.Close();
                }
                if (myConn != null && myConn.State != System.Data.ConnectionState.Closed)
                {
                    myConn.Close();
                }
            } 
            return lSearchFelder.ToArray();
        }

        /// <summary>
        /// Löscht den Eintrag der Suchmaske in der Tabelle SYS_SUCHMASKE
        /// </summary>
        /// <param name="sMaskName"></param>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnString"></param>
        /// <returns>true wenn OK</returns>
        public static bool DeleteSearchMask(string sMaskName, string sUserKuerzel, string sConnString)
        {
            // Both guards must pass before anything runs: empty user, connection string or mask
            // name returns false right away.
            bool bOK= true;
                if (string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString)) { return false; }
                if (string.IsNullOrEmpty(sMaskName) || string.IsNullOrEmpty(sUserKuerzel)){ return false; }
                string sCid = Guid.NewGuid().ToString();


                OdbcConnection myConn = new OdbcConnection(sConnString);
                  string cCommandPattern = "DELETE FROM {0} WHERE MASKNAME =? and KUERZEL = ?;";
                 OdbcCommand myCmd = new OdbcCommand(string.Format(cCommandPattern, "SYS_SUCHMASKE"), myConn);
                try
                {
                    myConn.Open();
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("", sMaskName);
                    myCmd.Parameters.AddWithValue("", sUserKuerzel);
                     myCmd.ExecuteNonQuery();
                     // The same command object is reused, and only the table name changes. The two
                     // mask parameters stay bound, so the second DELETE hits the same mask and
                     // user in SYS_ANZEIGEMASKE after SYS_SUCHMASKE.
                     myCmd.CommandText = string.Format(cCommandPattern, "SYS_ANZEIGEMASKE");
                     myCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    bOK = false;
                }
                finally
                {
                    if (myConn != null && myConn.State != System.Data.ConnectionState.Closed)
                    {
                        myConn.Close();
                    }
                }
            return bOK;
        }



        /// <summary>
        /// Speichert die Suchmaske unter einem anderen Namen Namen ab.
        /// </summary>
        /// <param name="sourceMaskHeader"></param>
        /// <param name="sTargetMaskName"></param>
        /// <param name="sTargetOwner"></param>
        /// <param name="sConnString"></param>
        /// <returns>true wenn OK</returns>
        public static bool SaveAs(CUASearchMaskHeaderInfo sourceMaskHeader, string sTargetMaskName, string sTargetOwner, string sConnString)  
        {
        // Copies both tables' rows of the source mask under a new name and owner by INSERT ...
        // SELECT. Rows already stored under the target key are not removed first.
        bool bOK = true;
            if (string.IsNullOrEmpty(sTargetOwner) || string.IsNullOrEmpty(sConnString)) { return false; }
            if (string.IsNullOrEmpty(sourceMaskHeader.Name) || string.IsNullOrEmpty(sTargetMaskName)) { return false; }

            //copy search mask
            string command1 = @"INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX,IST_BAUM) 
select ?,?,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX,IST_BAUM from SYS_SUCHMASKE  where MASKNAME = ? and KUERZEL = ?;";
            //copy display mask
            string Command2 = @"INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) 
select ?, ?,FELDNAME,POS from SYS_ANZEIGEMASKE  where MASKNAME = ? and KUERZEL = ?";

            try
            {
                using (OdbcConnection myConn = new OdbcConnection(sConnString))
                {
                    myConn.Open();

                    OdbcCommand myCmd1 = new OdbcCommand(command1, myConn);
                    // The parameter order matches the markers: the target name and owner fill the
                    // two selected constants, and the source name and owner fill the WHERE clause.
                    myCmd1.Parameters.AddWithValue("", sTargetMaskName);
                    myCmd1.Parameters.AddWithValue("", sTargetOwner);
                    myCmd1.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    myCmd1.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    // The search mask copy runs before the display mask copy. Both use one
                    // connection but no transaction, so each statement commits on its own.
                    myCmd1.ExecuteNonQuery();

                    OdbcCommand myCmd2 = new OdbcCommand(Command2, myConn);
                    myCmd2.Parameters.AddWithValue("", sTargetMaskName);
                    myCmd2.Parameters.AddWithValue("", sTargetOwner);
                    myCmd2.Parameters.AddWithValue("", sourceMaskHeader.Name);
                    myCmd2.Parameters.AddWithValue("", sourceMaskHeader.Owner);
                    myCmd2.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                bOK = false;
            }
            return bOK;
        }



        // Erwartet ein Array von SEARCH_FIELD Objekten (Objekte mit allen Informationen der Suchfelder)
        public static bool SaveSearchMask(string sMaskName, SEARCH_FIELD[] sfSearchFelder, SEARCH_FIELD[] sfDispFelder,
            string sUserKuerzel, string sConnString)
        {
                bool bOK = true;
                if (string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString)) { return false; }
                if (string.IsNullOrEmpty(sMaskName)) { return false; }
                
                OdbcConnection myConn = new OdbcConnection(sConnString);

                String DELSearchMask = "DELETE FROM {0} WHERE MASKNAME = ? AND KUERZEL= ?";
                String INSSearchMask = "INSERT INTO SYS_SUCHMASKE (MASKNAME,KUERZEL,FELDNAME,POS,VALUE,IST_DATUM,IST_COMBOBOX, IST_BAUM) values(?,?,?,?,?,?,?,?);";
                String INSDispMask = "INSERT INTO SYS_ANZEIGEMASKE (MASKNAME,KUERZEL,FELDNAME,POS) values(?,?,?,?)";

                // Saving is delete-then-insert: all rows of this mask and user are removed from
                // both tables and rewritten. All of it runs in one transaction, so a failure partway
                // keeps the saved mask as it was, and the method returns false.
                OdbcCommand myCmd = new OdbcCommand(string.Format(DELSearchMask, "SYS_SUCHMASKE"), myConn);
                OdbcTransaction tx = null;
                try
                {
                    myConn.Open();
                    tx = myConn.BeginTransaction();
                    myCmd.Transaction = tx;
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("", sMaskName);
                    myCmd.Parameters.AddWithValue("", sUserKuerzel);
                    // The mask name and user parameters bound here carry over to the second
                    // DELETE, because only CommandText changes before it runs.
                    myCmd.ExecuteNonQuery();

                    myCmd.CommandText = string.Format(DELSearchMask, "SYS_ANZEIGEMASKE");
                    myCmd.ExecuteNonQuery();

                    myCmd.CommandText = INSSearchMask;
                    foreach (SEARCH_FIELD so in sfSearchFelder)
                    {
                        myCmd.Parameters.Clear();
                        myCmd.Parameters.AddWithValue("", sMaskName);
                        myCmd.Parameters.AddWithValue("", sUserKuerzel);
                        myCmd.Parameters.AddWithValue("", so.Feldname);
                        myCmd.Parameters.AddWithValue("", so.Pos);
                        // A null or empty Value is stored as an empty string. Reading it back
                        // gives "" either way.
                        if (string.IsNullOrEmpty(so.Value)) { myCmd.Parameters.AddWithValue("", string.Empty); }
                        else { myCmd.Parameters.AddWithValue("", so.Value); }
                        // The flags are stored as 1/0, which matches the readers, where only an
                        // integer 1 becomes true.
                        myCmd.Parameters.AddWithValue("", so.IstDatum ? 1 : 0);
                        myCmd.Parameters.AddWithValue("", so.IstComboBox ? 1 : 0);
                        myCmd.Parameters.AddWithValue("", so.IstBaum ? 1 : 0);
                        myCmd.ExecuteNonQuery();
                    }

                    myCmd.CommandText = INSDispMask;
                    // Each display field is written with its own Pos, and GetDisplayFields4Mask
                    // returns them ordered by that column. If either array is null, the loop
                    // throws inside the try, which rolls back and returns false.
                    foreach (SEARCH_FIELD so in sfDispFelder)
                    {
                        myCmd.Parameters.Clear();
                        myCmd.Parameters.AddWithValue("", sMaskName);
                        myCmd.Parameters.AddWithValue("", sUserKuerzel);
                        myCmd.Parameters.AddWithValue("", so.Feldname);
                        myCmd.Parameters.AddWithValue("", so.Pos);
                        myCmd.ExecuteNonQuery();
                    }

                    tx.Commit();
                }
                catch (Exception)
                {
                    bOK = false;
                    if (tx != null)
                    {
                        // The rollback is wrapped separately so that a failing rollback cannot
                        // raise out of the catch. The method still returns false.
                        try { tx.Rollback(); }
                        catch (Exception) { }
                    }
                }
                finally
                {
                    if (myConn != null && myConn.State != System.Data.ConnectionState.Closed)
                    {
                        myConn.Close();
                    }
                }
            return bOK;
        }
        
        /// <summary>
        ///  Alle möglichen Suchmasken für einen User bzw. für alle User bestimmen
        /// </summary>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnString"></param>
        /// <returns></returns>
        public static CUASearchMaskHeaderInfo[] GetAllMaskNamesByUser(string sUserKuerzel, string sConnString)
        {
            CUASearchMaskHeaderInfo[] cRetVal = new CUASearchMaskHeaderInfo[0];

            if (string.IsNullOrEmpty(sUserKuerzel)) { return cRetVal; }

            // DISTINCT is needed because SYS_SUCHMASKE stores one row per field, so a mask would
            // otherwise appear once per field. The second marker brings in masks owned by "**".
            string cSQL = @"SELECT DISTINCT MASKNAME, KUERZEL FROM SYS_SUCHMASKE WHERE KUERZEL = ? or KUERZEL = ? order by MASKNAME";

            List<CUASearchMaskHeaderInfo> items = new List<CUASearchMaskHeaderInfo>();

            try
            {
                using (OdbcConnection myConn = new OdbcConnection(sConnString))
                {
                    myConn.Open();

                    using (OdbcCommand myCmd = new OdbcCommand(cSQL, myConn))
                    {
                        //Parameter Mask Owner
                        myCmd.Parameters.AddWithValue("", sUserKuerzel);
                        //fallback mask owner: all users
                        myCmd.Parameters.AddWithValue("", "**");

                        using (OdbcDataReader myReader = myCmd.ExecuteReader())
                        {
                            while (myReader.Read())
                            {
                                var item = new CUASearchMaskHeaderInfo
                                {
                                    Name = myReader["MASKNAME"].ToString(),
                                    Owner = myReader["KUERZEL"].ToString()
                                };
                                item.DisplayName = item.Name;

                                // Builds the label shown for each mask. For user "AB", the rows
                                // (Rechnung, AB) and (Rechnung, **) become "Rechnung" and
                                // "Rechnung (*)". Any other owner is appended in brackets, as in
                                // "Rechnung (CD)".
                                if (item.Owner != sUserKuerzel)
                                {
                                    if (item.Owner == "**")
                                    {
                                        item.DisplayName = string.Format("{0} (*)", item.DisplayName);
                                    }
                                    else
                                    {
                                        item.DisplayName = string.Format("{0} ({1})", item.DisplayName, item.Owner);
                                    }
                                }
                                items.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return cRetVal;
            }

            // On no rows, and on error, the preset empty array is returned rather than null.
            if(items.Count >= 1)
            {
                cRetVal = items.ToArray();
            }
            return cRetVal;
        }


        /// <summary>
        /// Returns true only when every character is a letter, digit or underscore (Unicode letters
        /// included). This matters because the user abbreviation is formatted into a view name
        /// instead of being bound as a parameter. Callers check for null or empty first, since an
        /// empty string passes this test.
        /// </summary>
        private static bool IsSafeIdentifierPart(string sValue)
        {
            return sValue.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
        }

        public static ARO_LIST_ITEM[] GetUserAROs(string sUserKuerzel, string sConnString)
        {



            List<ARO_LIST_ITEM> myYearList = new List<ARO_LIST_ITEM>();
            // The user abbreviation must be non-empty and pass the identifier check; otherwise the
            // method skips the query and returns an empty array.
            if (!(string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString)) && IsSafeIdentifierPart(sUserKuerzel))
            {
                try
                {
                    using (OdbcConnection myConn = new OdbcConnection(sConnString))
                    {
                        myConn.Open();
                        // The view name is built per user. For example, user AB queries
                        // V_AB_ORDNER_EXT, and the rows are sorted by their external name.
                        OdbcCommand myCmd = new OdbcCommand(string.Format(@"select ARO, AROEXT from V_{0}_ORDNER_EXT order by AROEXT"
                               , sUserKuerzel), myConn);


                        using (OdbcDataReader myReader = myCmd.ExecuteReader())
                        {
                            while (myReader.Read())
                            {
                                myYearList.Add(new ARO_LIST_ITEM()
                                {
                                    ExternName = myReader["AROEXT"].ToString(),
                                    InternName = myReader["ARO"].ToString()
                                });
                            }
                        }
                    }
                }
                catch (Exception )
                {
                }
            }
            if (myYearList == null) { return null; }
            return myYearList.ToArray();
        }

        /// <summary>
        /// Looks up the external name of one internal ARO in the user's view. It returns null when
        /// the checks fail, no row matches or the query throws.
        /// </summary>
        public static string GetAroDescription(string sUserKuerzel, string sConnString,string sAROIntern)
        {
            string sRetVal=null;
            if (!(string.IsNullOrEmpty(sUserKuerzel) || string.IsNullOrEmpty(sConnString)) && IsSafeIdentifierPart(sUserKuerzel))
            {
                try
                {
                    using (OdbcConnection myConn = new OdbcConnection(sConnString))
                    {
                        myConn.Open();
                        OdbcCommand myCmd = new OdbcCommand(string.Format(@"select  AROEXT from V_{0}_ORDNER_EXT where ARO = ?"
                              , sUserKuerzel), myConn);
                        myCmd.Parameters.AddWithValue("",sAROIntern);

                        using (OdbcDataReader myReader = myCmd.ExecuteReader())
                        {
                            // If several rows match, each overwrites the last, so the final row's
                            // AROEXT is returned.
                            while (myReader.Read())
                            {
                                sRetVal = myReader["AROEXT"].ToString(); 
                            }
                        }
                    }
                }
                catch (Exception )
                {
                }
            }
            return sRetVal;
        }
    }

    /// <summary>
    /// Name and Owner together form the key of a stored mask, matching MASKNAME and KUERZEL.
    /// DisplayName is the decorated label built in GetAllMaskNamesByUser.
    /// </summary>
    public class CUASearchMaskHeaderInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Owner { get; set; }
    }
}
