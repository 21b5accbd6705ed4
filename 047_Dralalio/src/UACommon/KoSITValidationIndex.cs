/*
 * Keeps e-invoice validation results (XML text, HTML report, warning and error counts) in
 * SYS_KOSIT_VALIDATION_INDEX and its archive table SYS_KOSIT_VALIDATION_INDEX_ARC, keyed by
 * HEFT_ID. An instance holds one row in _Data. Load or TransferFromArchive fill it, SetInfoData
 * replaces it, and Save, SaveAs and TransferToArchive write it out. Static helpers read reports
 * straight from either table and cut the HTML block out of the stored text.
 * InitVisualisationKositValidation turns a loaded row into display flags and a short report.
 */
using System;
using System.Text;
using UAManagement.Context;
using UAManagement.Serializer;
using UAManagement.Helpers;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using Dralalio.UACommonUD.XRechnung.XRValidator;
using UAManagement;
using Dralalio.UACommon.ExtendedDocIndex;

namespace Dralalio.UACommon
{
  /// <summary>
  /// Plain carrier for one table row; property names equal the column names, and the two counts
  /// must come back from the database as Int32 because the readers cast them directly.
  /// </summary>
  public class KoSITValidationIndexInfo
  {
    public string HEFT_ID { get; set; }
    public string XML_DATA { get; set; }
    public string HTML_DATA { get; set; }
    public int COUNT_WARNINGS { get; set; }
    public int COUNT_ERRORS { get; set; }
  }

  /// <summary>
  /// Index fuer E-Rechnungsvalidierung
  /// </summary>
  public class KoSITValidationIndex : IExtendedDocIndex, IArchiveTransfer, IInfoData<KoSITValidationIndexInfo>
  {
    /// <summary>
    /// Stays null until Load or TransferFromArchive finds a row or SetInfoData is called; Save then
    /// writes nothing and TransferToArchive returns true at once.
    /// </summary>
    private KoSITValidationIndexInfo _Data = null;
    public KoSITValidationIndex(CBaseSystemContext baseSystemContext, string docUID)
      : base(baseSystemContext, docUID)
    {}


    /// <summary>
    /// Kopiert ausgehend von "docUID" zu "sNewUID" in die selbe Tabelle SYS_KOSIT_VALIDATION_INDEX.
    /// </summary>
    public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
    {
      // Counts the source rows first so the insert result can be checked against it; with no
      // source rows the copy is reported as successful without touching the table.
      int iCountRows = 0;
      using (OdbcCommand cmd = new OdbcCommand("select count(HEFT_ID) from SYS_KOSIT_VALIDATION_INDEX where HEFT_ID =?", conn))
      {
        cmd.Parameters.AddWithValue("", DocUID);
        object result = cmd.ExecuteScalar();
        // A scalar whose text is not an integer is treated as zero rows.
        if (!int.TryParse(result.ToString(), out iCountRows)) iCountRows = 0;
      }
      if (iCountRows == 0) return true;

      string sId = _BaseSystemContext.GetSqlGuidGenerator();
      // INSERT ... SELECT copies every value column and swaps in the new key; ODBC binds the ?
      // markers by position, so sNewUID must be added before DocUID.
      string sSql = @"insert into SYS_KOSIT_VALIDATION_INDEX(HEFT_ID, XML_DATA, COUNT_WARNINGS, COUNT_ERRORS, HTML_DATA)
  select ?, XML_DATA, COUNT_WARNINGS, COUNT_ERRORS, HTML_DATA from SYS_KOSIT_VALIDATION_INDEX
  where HEFT_ID = ?";
      bool bSuccess = false;
      try
      {
        using (OdbcCommand cmdSql = new OdbcCommand(sSql, conn))
        {
          cmdSql.Parameters.AddWithValue("", sNewUID);
          cmdSql.Parameters.AddWithValue("", DocUID);
          // Success means exactly as many rows were inserted as were counted, e.g. one source row
          // gives one insert and true.
          bSuccess = (cmdSql.ExecuteNonQuery() == iCountRows);
        }
      }
      catch (Exception Ex)
      {
        String s1 = "Fehler in KoSITValidationIndex.DB_CopyTo." + Environment.NewLine + Ex.ToString();
        bSuccess = false;
      }
      return bSuccess;
    }

    /// <summary>
    /// Removes all rows under DocUID; deleting nothing still returns true, and only an exception
    /// gives false.
    /// </summary>
    public override bool Delete(OdbcConnection conn)
    {
      OdbcCommand cmd = new OdbcCommand("", conn);
      cmd.CommandText = "delete from SYS_KOSIT_VALIDATION_INDEX where HEFT_ID=?";
      cmd.Parameters.AddWithValue("", base.DocUID);
      try
      {
        cmd.ExecuteNonQuery();
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    public KoSITValidationIndexInfo GetInfoData()
    {
      return _Data;
    }

    public override bool Load(OdbcConnection conn)
    {
      // Cleared first so that a missing row leaves GetInfoData returning null.
      _Data = null;
      // False is returned only when the connection cannot be opened; a missing row is not a
      // failure.
      if (CDbFunctions.OpenDatabaseConnectionIfClosed(conn))
      {
        #region LoadDBIndex3
  
  
        OdbcCommand cmdGetDBInfo = new OdbcCommand("", conn);
        cmdGetDBInfo.CommandText = "select * from SYS_KOSIT_VALIDATION_INDEX where HEFT_ID=?";
        cmdGetDBInfo.Parameters.AddWithValue("", base.DocUID);

        using (OdbcDataReader dr = cmdGetDBInfo.ExecuteReader())
        {
          // Only the first matching row is read.
          if (dr.Read())
          {
            if (_Data == null)
            {
              _Data = new KoSITValidationIndexInfo();
            }
            _Data.HEFT_ID = dr["HEFT_ID"].ToString();            
            _Data.XML_DATA = dr["XML_DATA"].ToString();
            // Direct casts throw if the column is NULL or comes back as another numeric type.
            _Data.COUNT_WARNINGS = (int) dr["COUNT_WARNINGS"];
            _Data.COUNT_ERRORS = (int) dr["COUNT_ERRORS"];
            _Data.HTML_DATA = dr["HTML_DATA"].ToString();
     
            _IsLoaded = true;
            return true;
          }
          else
          {
            // No row still yields true with _Data null; callers tell the cases apart through
            // GetInfoData.
            return true;
          }
        }
        #endregion
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Schreibt die Infodaten zum betreffenden HEFT in die Datenbank
    /// </summary>
    /// <returns>true bei Erfolg</returns>
    public override bool Save(OdbcConnection conn)
    {
      if (_Data != null)
      {
        // The result of this parameterless Delete call is ignored; the insert runs regardless.
        Delete();
        OdbcCommand cmd = new OdbcCommand("", conn);
        cmd.CommandText = "insert into SYS_KOSIT_VALIDATION_INDEX(HEFT_ID, XML_DATA, COUNT_WARNINGS, COUNT_ERRORS, HTML_DATA) values (?,?,?,?,?)";
        // The key written is _Data.HEFT_ID, not DocUID, so the row lands under whatever id the
        // info object carries.
        cmd.Parameters.AddWithValue("", _Data.HEFT_ID);
        cmd.Parameters.AddWithValue("", _Data.XML_DATA);
        cmd.Parameters.AddWithValue("", _Data.COUNT_WARNINGS);
        cmd.Parameters.AddWithValue("", _Data.COUNT_ERRORS);
        cmd.Parameters.AddWithValue("", _Data.HTML_DATA);
        try
        {
          // Zero affected rows or an exception gives false; a null _Data skips the insert and
          // gives true.
          if (cmd.ExecuteNonQuery() == 0)
          {
            return false;
          }
        }
        catch (Exception)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Replaces the rows under sDocUID with the current _Data; if _Data is null the delete has
    /// already run before the insert throws and false is returned.
    /// </summary>
    public override bool SaveAs(OdbcConnection conn, string sDocUID)
    {
      try
      {
        string str = "DELETE FROM SYS_KOSIT_VALIDATION_INDEX WHERE HEFT_ID=?";
        OdbcCommand command = new OdbcCommand(str, conn);
        // The parameter name is ignored by ODBC; only its position matters.
        command.Parameters.AddWithValue("HEFT_ID", sDocUID);
        command.ExecuteNonQuery();
        OdbcCommand cmd = new OdbcCommand("", conn);
        cmd.CommandText = "insert into SYS_KOSIT_VALIDATION_INDEX(HEFT_ID, XML_DATA, COUNT_WARNINGS, COUNT_ERRORS, HTML_DATA) values (?,?,?,?,?)";
        cmd.Parameters.AddWithValue("", sDocUID);
        cmd.Parameters.AddWithValue("", _Data.XML_DATA);
        cmd.Parameters.AddWithValue("", _Data.COUNT_WARNINGS);
        cmd.Parameters.AddWithValue("", _Data.COUNT_ERRORS);
        cmd.Parameters.AddWithValue("", _Data.HTML_DATA);
        if (cmd.ExecuteNonQuery() == 0)
        {
          return false;
        }
      }
      catch
      {
        return false;
      }
      return true;
    }

    public void SetInfoData(KoSITValidationIndexInfo infoData)
    {
      _Data = infoData;
    }

    public bool TransferFromArchive(string archiveDocUID)
    {
      // Opens its own connection from ConnStrUD instead of using a passed one.
      using (OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
      {
        con.Open();
        OdbcCommand cmdGetDBInfo = new OdbcCommand("", con);

        #region GetInfoFromDatabase
        cmdGetDBInfo.CommandText = "select * from SYS_KOSIT_VALIDATION_INDEX_ARC where HEFT_ID=?";
        cmdGetDBInfo.Parameters.AddWithValue("", archiveDocUID);
        using (OdbcDataReader dr = cmdGetDBInfo.ExecuteReader())
        {
          if (dr.Read())
          {
            if (_Data == null)
            {
              _Data = new KoSITValidationIndexInfo();
            }
            // HEFT_ID is taken from the archive row, so _Data afterwards carries the archive id.
            _Data.HEFT_ID = dr["HEFT_ID"].ToString();
            _Data.XML_DATA = dr["XML_DATA"].ToString();
            _Data.COUNT_WARNINGS = (int) dr["COUNT_WARNINGS"];
            _Data.COUNT_ERRORS = (int) dr["COUNT_ERRORS"];
            _Data.HTML_DATA = dr["HTML_DATA"].ToString();
                          
            _IsLoaded = true;
            return true;
          }
        }
        #endregion
        // True is returned even when no archive row exists; _Data is not reset here, so on a fresh
        // instance GetInfoData stays null.
        _IsLoaded = false;
        return true;
      }
    }

    public bool TransferToArchive(string archiveDocUID)
    {
      // Nothing loaded means nothing to archive, which counts as success.
      if(_Data == null)
      {
        return true;
      }
      using (OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
      {
        con.Open();
        // Old archive rows for the id are removed first; this delete and the connection open are
        // outside the try block, so their exceptions reach the caller.
        string sql = "DELETE FROM SYS_KOSIT_VALIDATION_INDEX_ARC WHERE HEFT_ID=?";
        OdbcCommand command = new OdbcCommand(sql, con);
        command.Parameters.AddWithValue("ID", archiveDocUID);
        command.ExecuteNonQuery();
        // The insert lists no target columns, so it depends on the archive table's column order:
        // id, warnings, errors, HTML, XML.
        string sIns = @"insert into SYS_KOSIT_VALIDATION_INDEX_ARC

select ?, SYS_KOSIT_VALIDATION_INDEX.COUNT_WARNINGS
, SYS_KOSIT_VALIDATION_INDEX.COUNT_ERRORS, SYS_KOSIT_VALIDATION_INDEX.HTML_DATA, SYS_KOSIT_VALIDATION_INDEX.XML_DATA 
from SYS_KOSIT_VALIDATION_INDEX
where HEFT_ID = ?";

        OdbcCommand cmd = new OdbcCommand("", con);
        cmd.CommandText = sIns;
        cmd.Parameters.AddWithValue("ID", archiveDocUID);
        // The source key is bound before the next line reassigns HEFT_ID; the parameter keeps the
        // old string.
        cmd.Parameters.AddWithValue("HEFT_ID", _Data.HEFT_ID);
        _Data.HEFT_ID = archiveDocUID;

        try
        {
          cmd.ExecuteNonQuery();
        }
        catch (Exception)
        {
          return false;
         
        }
      }
      return true;

    }

    /// <summary>
    /// Fills the outputs for display from the live or archived row; an empty id leaves every output
    /// false and the report empty.
    /// </summary>
    public static void InitVisualisationKositValidation(CBaseSystemContext baseSystemContext, string sDocUID, out string sHtmlShortReport, out bool bHasError, out bool bHasWarning, out bool bHasValue, bool bArchivModus=false)
    {
      bHasError = false;
      bHasWarning = false;
      bHasValue = false;
      sHtmlShortReport = "";

      if (!string.IsNullOrEmpty(sDocUID))
      {
        KoSITValidationIndex kositIndex = new KoSITValidationIndex(baseSystemContext, sDocUID);
        KoSITValidationInfo kositInfo = null;
        bool bIsLoaded = false;

        try
        {
          // Both loaders return true when no row is found, so a missing row ends in the null-info
          // branch below, not in the failure branch.
          if (bArchivModus)
            bIsLoaded = kositIndex.TransferFromArchive(sDocUID);
          else
            bIsLoaded = kositIndex.Load();

          
        }
        catch (Exception ex)
        {
          // This message is overwritten further down: bIsLoaded stays false after an exception, so
          // the final else branch replaces it with its own text.
          bHasError = false;
          bHasWarning = false;
          sHtmlShortReport = @"<p><font color = ""red"">KoSIT-Validierung konnte nicht durchgeführt werden.</font></p>
                                          <p><font color = ""black"">" + ex.Message + @"</font></p>";
        }

        if (bIsLoaded)
        {
          KoSITValidationIndexInfo info = kositIndex.GetInfoData();
          if (info != null)
          {
            try
            {
              bHasValue = true;
              // For example 0 errors and 3 warnings give bHasError false and bHasWarning true.
              bHasError = info.COUNT_ERRORS > 0;
              bHasWarning = info.COUNT_WARNINGS > 0;
              // The short report shown is the XML_DATA column; the HTML report is read by
              // GetKoSITReport.
              sHtmlShortReport = info.XML_DATA;
            }
            catch (Exception ex)
            {
              sHtmlShortReport = @"<p><font color = ""red"">Die Deserializierung von Ergebnissen der KoSIT-Validierung dieser E-Rechnung schlug fehl.</font></p>";
            }
          }
          else
          {
            bHasError = false;
            bHasWarning = false;
            sHtmlShortReport = @"<p><font color = ""red"">KoSIT-Validierung wurde nicht durchgeführt.</font></p>";
          }
        }
        else
        {
          bHasError = false;
          bHasWarning = false;
          sHtmlShortReport = @"<p><font color = ""red"">KoSIT-Validierung konnte nicht durchgeführt werden.</font></p>";
        }
      }
    }
    
    #region static utility functions

    /// <summary>
    /// Serialisiert einen KoSIT-Infoblock in eine XML-Repraesentation als String
    /// </summary>
    public static string GetStringFromKoSITObject(KoSITValidationInfo info)
    {
      string xmlString = "";
      // A failed serialisation yields an empty string, never partial XML.
      if (CXmlSerializer.Serialise<KoSITValidationInfo>(info, out xmlString, Encoding.Unicode))
      {
        return xmlString;
      }
      return string.Empty;
    }

    /// <summary>
    /// Deserialisiert die XML-Repraesentation eines KoSIT-Infoblocks
    /// </summary>
    public static KoSITValidationInfo GetKoSITObjectFromString(string sKoSITObjectString)
    {
      // Uses Unicode to match the encoding used in GetStringFromKoSITObject.
      KoSITValidationInfo info = CXmlSerializer.DeserializeFromString<KoSITValidationInfo>(sKoSITObjectString, Encoding.Unicode);
      return info;
    }
    #endregion


    /// <summary>
    /// Ruft aus Kosit_Index_ARC den zum HEFT-Eintrag gehoerenden Bericht ab
    /// (Polymorph als alternative zu GetKoSITReport)
    /// </summary>
    public static UAManagement.StringResult GetKoSITReportFromArc(string sUID_THIS, OdbcConnection con)
    {
      // With no matching row Result is left as the StringResult constructor sets it and no Error
      // is attached.
      UAManagement.StringResult rc = new UAManagement.StringResult();
      OdbcCommand cmdGetDBInfo = new OdbcCommand("", con);
      cmdGetDBInfo.CommandText = "select * from SYS_KOSIT_VALIDATION_INDEX_ARC where HEFT_ID=?";
      cmdGetDBInfo.Parameters.AddWithValue("", sUID_THIS);
      try
      {
        using (OdbcDataReader dr = cmdGetDBInfo.ExecuteReader())
        {
          if (dr.Read())
          {
            // Reads the HTML_DATA column and strips it down to its html element.
            rc.Result = extractHtmlSnippet(dr["HTML_DATA"].ToString());
          }
        }
      }
      catch (Exception ex)
      {
        rc.Result = "";
        rc.Error = new CManageError(string.Format("Fehler beim Ermitteln des KoSIT-Prüfberichts. Details: {0}", ex));
      }
      return rc;
    }


    /// <summary>
    /// Ermittelt den zu der (aktuellen) HEFT-ID gehoerenden KoSIT-Prueflog
    /// </summary>
    public static UAManagement.StringResult GetKoSITReport(string sHEFT_ID, OdbcConnection con)
    {
      // Same lookup as GetKoSITReportFromArc, against the live table.
      UAManagement.StringResult rc = new UAManagement.StringResult();
      OdbcCommand cmdGetDBInfo = new OdbcCommand("", con);
      cmdGetDBInfo.CommandText = "select * from SYS_KOSIT_VALIDATION_INDEX where HEFT_ID=?";
      cmdGetDBInfo.Parameters.AddWithValue("", sHEFT_ID);
      try
      {
        using (OdbcDataReader dr = cmdGetDBInfo.ExecuteReader())
        {
          if (dr.Read())
          {
            rc.Result = extractHtmlSnippet(dr["HTML_DATA"].ToString());
          }
        }
      }
      catch(Exception ex)
      {
        rc.Result = "";
        rc.Error = new CManageError(string.Format("Fehler beim Ermitteln des KoSIT-Prüfberichts. Details: {0}", ex));
      }

      return rc;
    }
    public static async System.Threading.Tasks.Task<KoSITValidationSnippet> GetKoSITReportSnippets(string sHEFT_ID, OdbcConnection con, bool isArchivData)
    {

      // Only this fixed suffix is put into the SQL text; the id remains a bound parameter.
      string prefix = isArchivData ? "_ARC" : "";
      OdbcCommand cmdGetDBInfo = new OdbcCommand($"select * from SYS_KOSIT_VALIDATION_INDEX{prefix} where HEFT_ID=?", con);
      cmdGetDBInfo.Parameters.AddWithValue("", sHEFT_ID);
      try
      {
        using (var dr = await cmdGetDBInfo.ExecuteReaderAsync())
        {
          KoSITValidationSnippet rc = null;
          // If several rows match, the loop keeps the last one.
          while (await dr.ReadAsync())
            rc = new KoSITValidationSnippet { HtmlReport = extractHtmlSnippet(dr["HTML_DATA"].ToString()),
                                              ErrorCount = (int)dr["COUNT_ERRORS"],
                                              WarningCount = (int)dr["COUNT_WARNINGS"],
              HtmlSnippet = dr["XML_DATA"].ToString()};
          // Null here means no row was found; null below means an exception was swallowed, and
          // callers cannot tell the two apart.
          return rc;
        }
      }
      catch
      {
      }
      return null;
    }


    /// <summary>
    /// Returns the first &lt;html ... &lt;/html&gt; block, tags included; Singleline lets the match
    /// span line breaks and the lazy quantifier stops at the first closing tag. For example
    /// "&lt;r&gt;&lt;html&gt;&lt;b/&gt;&lt;/html&gt;&lt;/r&gt;" gives
    /// "&lt;html&gt;&lt;b/&gt;&lt;/html&gt;". Text without a match is returned unchanged, and the
    /// match is case-sensitive.
    /// </summary>
    public static string extractHtmlSnippet(string xml)
    {
      if (string.IsNullOrEmpty(xml))
      {
        return string.Empty;
      }
      string pattern = @"<html(.*?)</html>";
      Match m = Regex.Match(xml, pattern, RegexOptions.Singleline);
      if (m.Success)
      {
        return m.Value;
      }
      return xml;
    }

  }
}
