/*
 * Rebuilds the SYS_INDEX name/value rows of one HEFT_ID from a booking row, and holds a set of
 * database update steps, each tagged with an UpdateUID identifier. FillHeftIndexFromSys_BU_Main
 * first loads the existing SYS_INDEX pairs into a dictionary. It then overwrites, blanks or
 * removes entries from the columns of the passed reader row, and finally replaces every SYS_INDEX
 * row for that HEFT_ID inside one transaction. Most update steps pick statement text for an MS SQL
 * or MySQL connection, run it through CL1.RunCommandUD, and treat a result of -1 as failure by
 * posting a status message, logging an error and throwing. Create_GroupWFArchivRecherche instead
 * works directly over ODBC to create a group and its rights row where they are missing.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Windows.Forms;
using UAManagement.Logging;
using Dralalio.Context;


namespace Dralalio.L1
{
  public partial class CL1_UID_Updater
  {
    /// <summary>
    /// Expects dr to be positioned on a row that has every column read below, because GetOrdinal
    /// and the indexer throw when a name is missing. Values from dr win over what SYS_INDEX held
    /// before. The ci culture only shapes how numbers are written; parsing uses the thread's
    /// current culture.
    /// </summary>
    public void FillHeftIndexFromSys_BU_Main(  OdbcDataReader dr, string sConnectionString, CultureInfo ci  )
    {
      // The HEFT_ID text keys the initial read and the later delete and insert; a DBNull id
      // becomes an empty string.
      string sHEFT_ID = dr["HEFT_ID"].ToString();

      // Holds the index as name to value. The default comparer is ordinal and case-sensitive, so
      // names that differ only in case stay separate entries and are written back separately.
      Dictionary<string, string> value = new Dictionary<string, string>();
      // Reads the existing pairs on their own connection, which is closed before any edits. Keys
      // the code below never touches, such as SYS_ARO, are therefore carried unchanged into the
      // rewrite.
      using ( OdbcConnection cn = new OdbcConnection(sConnectionString) )
      {
        cn.Open();
        using (
            OdbcCommand cmd = new OdbcCommand(
              "select NAME, WERT from SYS_INDEX where HEFT_ID = ?",
              cn
            )
          )
        {
          cmd.Parameters.AddWithValue("",  sHEFT_ID );
          OdbcDataReader m_dr;

          using ( m_dr = cmd.ExecuteReader() )
          {
            while ( m_dr.Read() )
            {
              string sName = m_dr["NAME"].ToString();
              // Where SYS_INDEX holds a name more than once, the first row the reader returns is
              // kept and later ones are dropped, so the rewrite leaves one row per name.
              if ( !value.ContainsKey( sName ) )
              {
                value.Add( sName, m_dr["WERT"].ToString() );
              }
            }
          }
        }
      }
      // This pattern repeats throughout. A NULL column removes the key, so no row is written for
      // it, and a non-NULL value overwrites it. Several columns feed two key spellings, which are
      // kept equal by setting or removing both together.
      if ( dr.IsDBNull( dr.GetOrdinal( "WKZ" ) ) )
      {
        value.Remove( "Währung" );
        value.Remove( "WKZ" );
      }
      else
      {
        string s = dr["WKZ"].ToString();
        value[ "Währung" ] = s;
        value[ "WKZ" ] = s;
      }

      double dOut = 0;
      // Double.TryParse reads with the current culture, while output uses ci with two decimals;
      // for example, 1234.5 with a German ci becomes "1234,50". On a parse failure the previous
      // Umsatz and Brutto values stay as they were.
      if ( Double.TryParse( dr["BRUTTO"].ToString(), out dOut ) )
      {
        value[ "Umsatz" ] = dOut.ToString( "F02", ci );
        // Brutto copies Umsatz, so both keys carry the same formatted amount whenever BRUTTO
        // parsed.
        value[ "Brutto" ] = value[ "Umsatz" ];
      }
      if ( Double.TryParse( dr["NETTO"].ToString(), out dOut ) )
      {
        value[ "Netto" ] = dOut.ToString( "F02", ci );
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SH" ) ) )
      {
        value.Remove( "SH" );
      }
      else
      {
        value[ "SH" ] = dr["SH"].ToString();
      }
      
      if ( dr.IsDBNull( dr.GetOrdinal( "BELEGFELD1" ) ) )
      {
        value.Remove( "Belegfeld 1" );
        value.Remove( "Belegfeld1" );
      }
      else
      {
        string s = dr["BELEGFELD1"].ToString();
        value[ "Belegfeld 1" ] = s;
        value[ "Belegfeld1" ] = s;
      }

      // dtOut is shared by every date column below, and each branch reads it only right after its
      // own successful TryParse.
      DateTime dtOut = new DateTime( 1900, 1, 1 );
      if ( dr.IsDBNull( dr.GetOrdinal( "BELEGDATUM" ) ) )
      {
        value.Remove( "Datum" );
        value.Remove( "Belegdatum" );
      }
      else if ( DateTime.TryParse( dr["BELEGDATUM"].ToString(), out dtOut ) )
      {
        // Dates are rewritten as yyyy-MM-dd. A value that is not NULL but fails to parse is
        // treated like NULL and removes both keys.
        string s = dtOut.ToString( "yyyy-MM-dd" );
        value[ "Datum" ] = s;
        value[ "Belegdatum" ] = s;
      }
      else
      {
        value.Remove( "Datum" );
        value.Remove( "Belegdatum" );
      }

      // Assigned unconditionally, so a NULL KONTO yields an empty string instead of removing the
      // key. Belegart, SA, BKZ, Mw1, Mw2, ZKZ, N-T, SK_T and RA follow the same rule.
      value[ "Konto" ] = dr["KONTO"].ToString();

      if ( dr.IsDBNull( dr.GetOrdinal( "UST_ID" ) ) )
      {
        value.Remove( "U.St.Id" );
      }
      else
      {
        value[ "U.St.Id" ] = dr["UST_ID"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "FAELLIGKEIT" ) ) )
      {
        // Fälligkeit has a single key, but the same three cases apply: NULL removes it, a parsable
        // date is written as yyyy-MM-dd, and unparsable text also removes it.
        value.Remove( "Fälligkeit" );
      }
      else if ( DateTime.TryParse( dr["FAELLIGKEIT"].ToString(), out dtOut ) )
      {
        value[ "Fälligkeit" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "Fälligkeit" );
      }

      int uknr = -1 ;
      Int32.TryParse( dr[ "UKNR" ].ToString(), out uknr );
      if ( uknr == -1 )
      {
        value.Remove( "UKNR" );
      }

      Int64 GKonto = -1;
      // TryParse writes 0 on failure, so a NULL, empty or non-numeric GKONTO takes the <= 0 branch
      // together with zero and negative numbers.
      Int64.TryParse( dr["GKONTO"].ToString(), out GKonto );
      // In this branch the counter-account keys are blanked, not removed, and only if they already
      // exist, so a row with an empty value is still written. For example, GKONTO 0 with a stored
      // Gegenkonto of 4400 writes Gegenkonto as empty.
      if ( GKonto <= 0 )
      {
        if ( value.ContainsKey( "GKonto Bez." ) )
        {
          // GKonto Bez. is only touched here; in the positive branch its stored text stays as it
          // was.
          value[ "GKonto Bez." ] = "";
        }
        if ( value.ContainsKey( "Gegenkonto" ) )
        {
          value[ "Gegenkonto" ] = "";
        }
        if ( value.ContainsKey( "G-Konto" ) )
        {
          value[ "G-Konto" ] = "";
        }
      }
      else
      {
        // G-Konto is set together with Gegenkonto here and blanked with it in the other branch.
        value[ "Gegenkonto" ] = GKonto.ToString();
        value[ "G-Konto" ] = GKonto.ToString();
      }
      
      if ( dr.IsDBNull( dr.GetOrdinal( "BUTEXT" ) ) )
      {
        value.Remove( "Text" );
        value.Remove( "Buchungstext" );
      }
      else
      {
        string s = dr["BUTEXT"].ToString();
        value[ "Text" ] = s;
        value[ "Buchungstext" ] = s;
      }
      
      // KOST1, KOST2 and KOSTMENGE are copied as plain text without number parsing, so their
      // formatting is whatever the provider's ToString gives.
      if ( dr.IsDBNull( dr.GetOrdinal( "KOST1" ) ) )
      {
        value.Remove( "Kost 1" );
      }
      else
      {
        value[ "Kost 1" ] = dr["KOST1"].ToString();
      }
      if ( dr.IsDBNull( dr.GetOrdinal( "KOST2" ) ) )
      {
        value.Remove( "Kost 2" );
      }
      else
      {
        value[ "Kost 2" ] = dr["KOST2"].ToString();
      }
      
      if ( dr.IsDBNull( dr.GetOrdinal( "KOSTMENGE" ) ) )
      {
        value.Remove( "Kost Wert" );
      }
      else
      {
        value[ "Kost Wert" ] = dr["KOSTMENGE"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "BELEGFELD2" ) ) )
      {
        value.Remove( "Belegfeld 2" );
        value.Remove( "Beleg/2" );
      }
      else
      {
        string s = dr["BELEGFELD2"].ToString();
        value[ "Belegfeld 2" ] = s;
        value[ "Beleg/2" ] = s;
      }

      double dMWST = 0;
      // A NULL or unparsable MWST leaves dMWST at 0, so MWST and MWST_INT are always written, as
      // zero in that case.
      Double.TryParse(dr["MWST"].ToString(), out dMWST);
      value["MWST"] = dMWST.ToString("F01", ci);
      
      // Scales the rate by ten and drops the fraction: 19 gives 190, 7 gives 70 and 16.25 gives
      // 162.
      int mwstint = ( int ) Math.Truncate( dMWST * 10 );
      value[ "MWST_INT" ] = mwstint.ToString();
      
      value["Belegart"] = dr["BELEGART"].ToString();

      if ( dr.IsDBNull( dr.GetOrdinal( "SL_BU" ) ) )
      {
        value.Remove( "BU" );
      }
      else
      {
        value[ "BU" ] = dr["SL_BU"].ToString();
      }



      // SA and BKZ are always written, as empty text when the column is NULL.
      value["SA"] = dr["SA"].ToString();
      value["BKZ"] = dr["BKZ"].ToString();
      
      if ( dr.IsDBNull( dr.GetOrdinal( "EING_DATUM" ) ) )
      {
        value.Remove( "Eing.Datum" );
      }
      else if (
          DateTime.TryParse(dr["EING_DATUM"].ToString(), out dtOut) == true )
      {
        value[ "Eing.Datum" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "Eing.Datum" );
      }

      value["Mw1"] = dr["MW1"].ToString();

      // dOut is reused here. TryParse sets it to 0 on failure, so a missing amount is written as
      // zero with two decimals, never as a value left over from NETTO.
      Double.TryParse(dr["MWST_BETRAG_1"].ToString(), out dOut);
      value["MwSt-Betrag 1"] = dOut.ToString("F02", ci);

      value["Mw2"] = dr["MW2"].ToString();

      Double.TryParse(dr["MWST_BETRAG_2"].ToString(), out dOut);
      value["MwSt-Betrag 2"] = dOut.ToString("F02", ci);

      if ( dr.IsDBNull( dr.GetOrdinal( "KST" ) ) )
      {
        value.Remove( "KST" );
      }
      else
      {
        value[ "KST" ] = dr["KST"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "KTR" ) ) )
      {
        value.Remove( "KTR" );
      }
      else
      {
        value[ "KTR" ] = dr["KTR"].ToString();
      }

      value["ZKZ"] = dr["ZKZ"].ToString();
      value["N-T"] = dr["N_T"].ToString();
      
      // The Skonto percent and deduction follow the same rule: they are always written, as zero
      // when the column is missing or unparsable.
      Double.TryParse(dr["SK_PERCENT"].ToString(), out dOut);
      value["Sk-%"] = dOut.ToString("F02", ci);
      
      Double.TryParse(dr["SK_SKONTOABZUG"].ToString(), out dOut);
      value["Skontoabzug"] = dOut.ToString("F02", ci);
      
      value["SK_T"] = dr["SK_T"].ToString();
      value["RA"] = dr["RA"].ToString();

      // BLZ, Bankkonto and Verwendungszweck are copied as text when present and removed when NULL.
      if ( dr.IsDBNull( dr.GetOrdinal( "BLZ" ) ) )
      {
       value.Remove( "BLZ" );
      }
      else
      {
        value[ "BLZ" ] = dr["BLZ"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "BANKKONTO" ) ) )
      {
        value.Remove( "Bankkonto" );
      }
      else
      {
        value[ "Bankkonto" ] = dr["BANKKONTO"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "VERWENDUNGSZWECK" ) ) )
      {
        value.Remove( "Verwendungszweck" );
      }
      else
      {
        value[ "Verwendungszweck" ] = dr["VERWENDUNGSZWECK"].ToString();
      }

      // Sk-Frist is a date and follows the same rule as the other dates: NULL or unparsable
      // removes the key, otherwise it is written as yyyy-MM-dd.
      if ( dr.IsDBNull( dr.GetOrdinal( "SK_FRIST" ) ) )
      {
        value.Remove( "Sk-Frist" );
      }
      else if (
          DateTime.TryParse(dr["SK_FRIST"].ToString(), out dtOut) == true )
      {
        value[ "Sk-Frist" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "Sk-Frist" );
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "AUFTR_NR_" ) ) )
      {
        value.Remove( "Auftr.Nr." );
      }
      else
      {
        value[ "Auftr.Nr." ] = dr["AUFTR_NR_"].ToString();
      }

      //now fill all SYSSTRINGS, from 1 to 10, same for 5 SYSDATUM
      #region the remaining indexfields from sysindex that may not exist in sys_bu
      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_01" ) ) )
      {
        // The SYS_STRING fields are copied as text, with NULL removing the key. The SYS_DATUM
        // fields after them are normalised to yyyy-MM-dd like the other dates.
        value.Remove( "SYS_STRING_01" );
      }
      else
      {
        value[ "SYS_STRING_01" ] = dr["SYS_STRING_01"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_02" ) ) )
      {
        value.Remove( "SYS_STRING_02" );
      }
      else
      {
        value[ "SYS_STRING_02" ] = dr["SYS_STRING_02"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_03" ) ) )
      {
        value.Remove( "SYS_STRING_03" );
      }
      else
      {
        value[ "SYS_STRING_03" ] = dr["SYS_STRING_03"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_04" ) ) )
      {
        value.Remove( "SYS_STRING_04" );
      }
      else
      {
        value[ "SYS_STRING_04" ] = dr["SYS_STRING_04"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_05" ) ) )
      {
        value.Remove( "SYS_STRING_05" );
      }
      else
      {
        value[ "SYS_STRING_05" ] = dr["SYS_STRING_05"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_06" ) ) )
      {
        value.Remove( "SYS_STRING_06" );
      }
      else
      {
        value[ "SYS_STRING_06" ] = dr["SYS_STRING_06"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_07" ) ) )
      {
        value.Remove( "SYS_STRING_07" );
      }
      else
      {
        value[ "SYS_STRING_07" ] = dr["SYS_STRING_07"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_08" ) ) )
      {
        value.Remove( "SYS_STRING_08" );
      }
      else
      {
        value[ "SYS_STRING_08" ] = dr["SYS_STRING_08"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_09" ) ) )
      {
        value.Remove( "SYS_STRING_09" );
      }
      else
      {
        value[ "SYS_STRING_09" ] = dr["SYS_STRING_09"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_09" ) ) )
      {
        value.Remove( "SYS_STRING_09" );
      }
      else
      {
        value[ "SYS_STRING_09" ] = dr["SYS_STRING_09"].ToString();
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_STRING_10" ) ) )
      {
        value.Remove( "SYS_STRING_10" );
      }
      else
      {
        value[ "SYS_STRING_10" ] = dr["SYS_STRING_10"].ToString();
      }
      
      // As with the other dates, a SYS_DATUM value that does not parse is dropped rather than kept
      // in its old form.
      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_DATUM_01" ) ) )
      {
        value.Remove( "SYS_DATUM_01" );
      }
      else if (
          DateTime.TryParse(dr["SYS_DATUM_01"].ToString(), out dtOut ) == true )
      {
        value[ "SYS_DATUM_01" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "SYS_DATUM_01" );
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_DATUM_02" ) ) )
      {
        value.Remove( "SYS_DATUM_02" );
      }
      else if (
          DateTime.TryParse( dr[ "SYS_DATUM_02" ].ToString(), out dtOut ) == true )
      {
        value[ "SYS_DATUM_02" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "SYS_DATUM_02" );
      }

      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_DATUM_03" ) ) )
      {
        value.Remove( "SYS_DATUM_03" );
      }
      else if (
          DateTime.TryParse(dr["SYS_DATUM_03"].ToString(), out dtOut) == true )
      {
        value[ "SYS_DATUM_03" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "SYS_DATUM_03" );
      }

      //datum4
      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_DATUM_04" ) ) )
      {
        value.Remove( "SYS_DATUM_04" );
      }
      else if (
          DateTime.TryParse(dr["SYS_DATUM_04"].ToString(), out dtOut) == true )
      {
        value[ "SYS_DATUM_04" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "SYS_DATUM_04" );
      }

      //datum5
      if ( dr.IsDBNull( dr.GetOrdinal( "SYS_DATUM_05" ) ) )
      {
        value.Remove( "SYS_DATUM_05" );
      }
      else if (
          DateTime.TryParse(dr["SYS_DATUM_05"].ToString(), out dtOut) == true )
      {
        value[ "SYS_DATUM_05" ] = dtOut.ToString( "yyyy-MM-dd" );
      }
      else
      {
        value.Remove( "SYS_DATUM_05" );
      }

      #endregion

      // WERTE in SQLle
      using ( OdbcConnection cn = new OdbcConnection( sConnectionString ) )
      {
        // The write runs on a fresh connection under one transaction. All rows for the HEFT_ID are
        // deleted and the dictionary is inserted again, so the table ends up holding exactly the
        // dictionary contents plus possibly a SYS_ARO row. If any statement throws, Commit is
        // never reached.
        cn.Open();
        OdbcTransaction tx = cn.BeginTransaction();
        string
          sSql = "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?;";
        OdbcCommand cmd = new OdbcCommand( sSql, cn );
        // The command is bound to tx because ADO.NET rejects a command that runs on a connection
        // with a pending local transaction without being enlisted in it.
        cmd.Transaction = tx;
        // ODBC uses positional ? markers, so parameter names are empty and the order of the
        // AddWithValue calls must match the order of the markers.
        cmd.Parameters.AddWithValue( "", sHEFT_ID );
        cmd.ExecuteNonQuery();

        sSql =
            "INSERT INTO SYS_INDEX(HEFT_ID, NAME, WERT ) VALUES (?,?,?);";

        // One INSERT per entry, each on a new command so that it gets its own three parameters in
        // HEFT_ID, NAME, WERT order.
        foreach ( KeyValuePair< string, string > kvp in  value )
        {         
          OdbcCommand cmdceo = new OdbcCommand( sSql, cn );
          cmdceo.Transaction = tx;
          cmdceo.Parameters.AddWithValue( "", sHEFT_ID );
          cmdceo.Parameters.AddWithValue( "", kvp.Key );
          cmdceo.Parameters.AddWithValue( "", kvp.Value );
          cmdceo.ExecuteNonQuery();
        }

        // set new INSIDE ID if nothing is present
        if ( !value.ContainsKey( "SYS_ARO" ) )
        {
          OdbcCommand cmdARO = new OdbcCommand( sSql, cn );
          cmdARO.Transaction = tx;
          cmdARO.Parameters.AddWithValue( "", sHEFT_ID );
          cmdARO.Parameters.AddWithValue( "", "SYS_ARO" );
          cmdARO.Parameters.AddWithValue( "", DBNull.Value );
          cmdARO.ExecuteNonQuery();
        }
        tx.Commit();
      }
    }

    #region library updater functions
    /// <summary>
    /// Renames a SYSPARA_ entry in place. One statement serves both supported database types; for
    /// any other type nothing runs and result stays 0.
    /// </summary>
    [ UpdateUID( "A875068A-6D47-475B-B4DC-646FCA311F9E") ]
    private void UpdateSysParaWF_RightMode(CL1 l1)
    {
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL || l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD("update SYSPARA_ set NAME = 'WORKFLOW_RIGHTS_MODE'\r\n  where NAME = 'WORKFLOW_GROUP_RIGHTS_ACTIVE_FLAG'"
            , "UpdateSysParaWF_RightMode", this._sCategory, 600);
      }

      // -1 from RunCommandUD is the only result treated as failure. It is sent to the status
      // message and the error log, then thrown as a plain Exception with the same text.
      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: A875068A-6D47-475B-B4DC-646FCA311F9E - UpdateSysParaWF_RightMode";
        l1.FireStausMessage(sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }        
    }

        /// <summary>
        /// Runs a stored create script for MAND_WF. The MS SQL or MySQL resource text is chosen and
        /// passed through CL1.RemoveGoAndUseStatements first.
        /// </summary>
        [ UpdateUID( "0E256EC6-CE62-425C-A768-FEA53A776307") ]
    private void CreateTable_MAND_WF(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_MAND_WF), "Create table MAND_WF", this._sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD(CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_MAND_WF), "Create table MAND_WF", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: 0E256EC6-CE62-425C-A768-FEA53A776307 - CreateTable_MAND_WF";
        l1.FireStausMessage(sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }

    /// <summary>
    /// Sets GROUPTYPE to 1 on every group, then to 2 on three named groups. The order matters
    /// because the second update overrides the first for those rows. Only MS SQL connections run
    /// it.
    /// </summary>
    [ UpdateUID( "A44BA347-0DAA-45E0-BA72-3734FC57C1B8") ]
    private void UpdateTable_GRUPPE_Set_GROUPTYPE(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "UPDATE GRUPPE set GROUPTYPE=1;", "Alter Table GRUPPE add GROUPTYPE", this._sCategory, 600 );
        result = l1.RunCommandUD( "UPDATE GRUPPE set GROUPTYPE=2 where NAME='Original-Leser' OR NAME='Archivierte Jobs' OR NAME='WF-Archivrecherche';", "Alter Table GRUPPE add GROUPTYPE", this._sCategory, 600 );
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: A44BA347-0DAA-45E0-BA72-3734FC57C1B8 - GROUPTYPE";
        l1.FireStausMessage( sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr );
        throw ( new Exception( sErr ) );
      }
    }

    /// <summary>
    /// Adds the GROUPTYPE int column to GRUPPE. Each dialect gets its own ALTER text, and the MySQL
    /// form names the column explicitly.
    /// </summary>
    [ UpdateUID( "BC1267F9-6304-4B3F-896D-B66EC795D8FF") ]
    private void AlterTable_GRUPPE_AddGROUPTYPE(CL1 l1)
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "ALTER TABLE GRUPPE add GROUPTYPE int;", "Alter Table GRUPPE add GROUPTYPE", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( "ALTER TABLE GRUPPE add Column GROUPTYPE int;", "Alter Table GRUPPE add GROUPTYPE", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: BC1267F9-6304-4B3F-896D-B66EC795D8FF - GROUPTYPE";
        l1.FireStausMessage(sErr, this._sCategory, false);
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }

    /// <summary>
    /// Adds a varchar(64) WF_BASE_ID column to SYS_WF_ARC; the error handling is the same as in the
    /// other ALTER steps.
    /// </summary>
    [ UpdateUID( "EC5E2E51-DEC8-42EC-B259-D6ECDA2DFC09") ]
    private void AlterTable_SYS_WF_ARC_AddWF_BASE_ID(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "alter table SYS_WF_ARC add WF_BASE_ID varchar(64);", "Alter Table SYS_WF_ARC add WF_BASE_ID", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( "alter table SYS_WF_ARC add Column WF_BASE_ID varchar(64);", "Alter Table SYS_WF_ARC add WF_BASE_ID", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: EC5E2E51-DEC8-42EC-B259-D6ECDA2DFC09 - WF_BASE_ID";
        l1.FireStausMessage(sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }

    /// <summary>
    /// Adds the same varchar(64) WF_BASE_ID column to SYS_DMS_JOBS.
    /// </summary>
    [ UpdateUID( "EDCED39D-5BB4-48B3-913A-D35D222906EC") ]
    private void AlterTable_SYS_DMS_JOBS_AddWF_BASE_ID(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "alter table SYS_DMS_JOBS add WF_BASE_ID varchar(64);", "Alter Table SYS_DMS_JOBS add WF_BASE_ID", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( "alter table SYS_DMS_JOBS add Column WF_BASE_ID varchar(64);", "Alter Table SYS_DMS_JOBS add WF_BASE_ID", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: EDCED39D-5BB4-48B3-913A-D35D222906EC - WF_BASE_ID";
        l1.FireStausMessage(sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }

    /// <summary>
    /// Ensures the WF-Archivrecherche group exists and that its rights row for
    /// SYSTEM:WORKFLOWS:WF-ARCHIVRECHERCHE holds N for SCHREIBEN, LESEN and LOESCHEN. Unlike the
    /// other steps it uses the connection string directly and signals failure only by exception.
    /// </summary>
    [ UpdateUID( "E5837474-E6D7-4AF5-802C-4B0DB8A11CF6") ]
    private void Create_GroupWFArchivRecherche(CL1 l1)
    {
      try
      {
        using (
            OdbcConnection cn =
                new OdbcConnection( l1.ConnectionContext.UnidesConnectionString ) )
        {
          cn.Open();
          OdbcCommand cmd = new OdbcCommand( "", cn )
          {
            CommandText = "select NAME from GRUPPE where NAME = ?"
          };
          cmd.Parameters.AddWithValue( "", "WF-Archivrecherche" );

          using ( OdbcDataReader dr = cmd.ExecuteReader() )
          {
            // No row means the group is missing. The reader is closed first because the insert
            // reuses the same connection, which the open reader would still be holding.
            if ( !dr.Read() )
            {
              if ( !dr.IsClosed ) dr.Close();
              //create
              cmd = new OdbcCommand( "", cn ) { CommandText = "INSERT INTO GRUPPE(NAME, BESCHR, RECHTE) VALUES (?,?,?)" };

              cmd.Parameters.AddWithValue( "", "WF-Archivrecherche" );

              cmd.Parameters.AddWithValue( "",
                  "Ermöglicht Benutzern, ohne Rechte auf Ordnerebene, Zugriff auf die Workflowrecherche zu erlangen." );
              
              // The rights string is 255 characters, all '0'.
              string sRechte = new string( '0', 255 );
              cmd.Parameters.AddWithValue( "", sRechte );

              // Zero affected rows is turned into an exception, which the catch below wraps again.
              if ( cmd.ExecuteNonQuery() == 0 )
              {
                throw ( new Exception( " Create Gruppe" ) );
              }
            }
          }

          cmd = new OdbcCommand( "", cn ){
            CommandText = "select ARO from GRUPPENRECHTE  where NAME = ? and ARO = ?"
          };
          cmd.Parameters.AddWithValue( "", "WF-Archivrecherche" );
          cmd.Parameters.AddWithValue( "", "SYSTEM:WORKFLOWS:WF-ARCHIVRECHERCHE" );
         
          using ( OdbcDataReader dr = cmd.ExecuteReader() )
          {
            // An existing rights row is updated and a missing one is inserted, so running the step
            // again still leaves one row with N, N, N.
            if ( dr.Read() )
            {
              if ( !dr.IsClosed ) dr.Close();
              cmd = new OdbcCommand( "", cn ) { CommandText = "update GRUPPENRECHTE set SCHREIBEN = ?, LESEN = ?, LOESCHEN = ? where NAME = ? and ARO = ?" };

              cmd.Parameters.AddWithValue( "", "N" );
              cmd.Parameters.AddWithValue( "", "N" );
              cmd.Parameters.AddWithValue( "", "N" );
              cmd.Parameters.AddWithValue( "", "WF-Archivrecherche" );
              cmd.Parameters.AddWithValue( "", "SYSTEM:WORKFLOWS:WF-ARCHIVRECHERCHE" );          

              if ( cmd.ExecuteNonQuery() == 0 )
              {
                throw ( new Exception( " Update GruppenRechte" ) );
              }
            }
            else
            {
              if ( !dr.IsClosed ) dr.Close();
              cmd = new OdbcCommand( "", cn ) { CommandText = "insert into GRUPPENRECHTE (NAME,ARO, SCHREIBEN,LESEN,LOESCHEN) values (?,?,?,?,?)" };

              cmd.Parameters.AddWithValue( "", "WF-Archivrecherche" );
              cmd.Parameters.AddWithValue( "", "SYSTEM:WORKFLOWS:WF-ARCHIVRECHERCHE" );
              cmd.Parameters.AddWithValue( "", "N" );
              cmd.Parameters.AddWithValue( "", "N" );
              cmd.Parameters.AddWithValue( "", "N" );

              if ( cmd.ExecuteNonQuery() == 0 )
              {
                throw ( new Exception( " Insert GruppenRechte" ) );
              }
            }

          }        
        }
      }
      catch ( Exception ex)
      {
        // Any failure inside, including driver errors, is replaced by an Exception carrying only
        // the identifier text. The original message reaches only the status message, appended to
        // the category, and not the log entry.
        string sErr = "Fehler beim Updatevorgang: E5837474-E6D7-4AF5-802C-4B0DB8A11CF6";
        l1.FireStausMessage( sErr, this._sCategory + " " + ex.Message, false);
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }
    }

    /// <summary>
    /// Runs the stored SYS_JOB_START_OPTION create script for MS SQL or MySQL, each taken from its
    /// own resource and passed through CL1.RemoveGoAndUseStatements.
    /// </summary>
    [ UpdateUID( "9BC37950-3BEF-49F4-9700-672EAE56C811") ]
    private void CreateTable_SYS_JOB_START_OPTION(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( CL1.RemoveGoAndUseStatements(global::L1.MSSQL.MSSQL_SYS_JOB_START_OPTION_Table), "Create Table SYS_JOB_START_OPTION", this._sCategory, 600);
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( CL1.RemoveGoAndUseStatements(global::L1.MYSQL.MYSQL_SYS_JOB_START_OPTION), "Create Table SYS_JOB_START_OPTION", this._sCategory, 600 );
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: 9BC37950-3BEF-49F4-9700-672EAE56C811 - Create Table SYS_JOB_START_OPTION";
        l1.FireStausMessage(sErr, this._sCategory, false);
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }    
    
    /// <summary>
    /// Runs a stored script, chosen per dialect, that fills DATEV_INTERN_MANDNR in MANDANTEN, with
    /// the same -1 failure handling.
    /// </summary>
    [ UpdateUID( "EAF0BDF4-AF59-4699-BFF3-7F91C37901FB") ]
    private void FillTable_Mandanten_DATEV_INTERN_MANDNR(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( CL1.RemoveGoAndUseStatements( global::L1.MSSQL.MSSQL_FillTable_Mandanten_DATEV_INTERN_MANDNR ), "Fill Table MANDANTEN with DATEV_INTERN_MANDNR", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( CL1.RemoveGoAndUseStatements( global::L1.MYSQL.MYSQL_FillTable_Mandanten_DATEV_INTERN_MANDNR), "Fill Table MANDANTEN with DATEV_INTERN_MANDNR", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: EAF0BDF4-AF59-4699-BFF3-7F91C37901FB - Fill Table MANDANTEN with DATEV_INTERN_MANDNR";
        l1.FireStausMessage(sErr, this._sCategory, false);
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }
    }

    /// <summary>
    /// Adds DATEV_INTERN_MANDNR to MANDANTEN as an int column.
    /// </summary>
    [ UpdateUID( "81B1C0AA-9AB1-4ADF-80DF-EB470C02E9D8") ]
    private void AlterTable_AddColumn_MANDANTEN_Add_DATEV_INTERN_MANDNR(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "alter table MANDANTEN add DATEV_INTERN_MANDNR int;", "Alter Table MANDANTEN add DATEV_INTERN_MANDNR", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( "alter table MANDANTEN add Column DATEV_INTERN_MANDNR int;", "Alter Table MANDANTEN add DATEV_INTERN_MANDNR", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: 81B1C0AA-9AB1-4ADF-80DF-EB470C02E9D8 - MANDANTEN_Add_DATEV_INTERN_MANDNR";
        l1.FireStausMessage(sErr, this._sCategory, false );
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }

    /// <summary>
    /// Adds DATEV_CLIENT_ID to MANDANTEN as varchar(64); other database types run nothing and pass.
    /// </summary>
    [ UpdateUID( "A5B4BF96-D96C-4572-BE00-6807A31E682E") ]
    private void AlterTable_AddColumn_MANDANTEN_Add_DATEV_CLIENT_ID(CL1 l1 )
    {     
      int result = 0;

      if ( l1.ConnectionContext.DbType == DBType.DbTypeMsSQL )
      {
        result = l1.RunCommandUD( "alter table MANDANTEN add DATEV_CLIENT_ID varchar(64);", "Alter Table MANDANTEN add DATEV_CLIENT_ID", this._sCategory, 600 );
      }
      else if (l1.ConnectionContext.DbType == DBType.DbTypeMySQL)
      {
        result = l1.RunCommandUD( "alter table MANDANTEN add Column DATEV_CLIENT_ID varchar(64);", "Alter Table MANDANTEN add DATEV_CLIENT_ID", this._sCategory, 600);
      }

      if ( result == -1 )
      {
        string sErr = "Fehler beim Updatevorgang: A5B4BF96-D96C-4572-BE00-6807A31E682E - MANDANTEN_Add_DATEV_CLIENT_ID";
        l1.FireStausMessage(sErr, this._sCategory, false);
        CLogger.WriteLogEntry( LogEntryType.LOGENTTYPE_ERROR, sErr);
        throw (new Exception(sErr));
      }

     }
    #endregion
  } //end class CL1_UID_Updater
}
