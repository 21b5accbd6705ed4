/*
 * Creates, updates, deletes and reads named XML export settings profiles in the
 * SYS_XMLEXPORT_SETTING_PROFILE table over a connection the caller supplies. Each static method
 * opens the connection only if it is not already open and never closes it, so the caller owns the
 * connection and its lifetime. The profile name is the key for Create, Delete, Update and
 * GetByPKey. Settings travel as an ArcExportUDSettings object, written as positional ? parameters
 * and read back column by column. Exceptions never reach the caller: each method catches them and
 * reports a CManageError, by return value or out parameter, with null meaning success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.UACommonUD.ArcExportUDD2;
using UAManagement;
using System.Data;
using System.Data.Odbc;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Holds no instance state; every call goes straight to the database, so two calls see each
    /// other's changes only through the table.
    /// </summary>
    public class XMLExport_Setting_Profile
    {
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_ARC_STANDARD = "Archiv Standard-Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_ARC_TIFF = "Archiv TIFF Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_ARC_MULTI_TIFF = "Archiv Multi-TIFF Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_ARC_PDF = "Archiv PDF Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_DMS_TIFF = "TIFF Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_DMS_MULTI_TIFF = "Multi-TIFF Format";
        /// <summary>
        /// Bezeichnung für das Exportprofil für den Dokumentenmanagementexport
        /// </summary>
        public const string PROFNAME4_DMS_PDF = "PDF Format";
        /// <summary>
        /// Erstellt ein neues ExportProfil mittels der übergebenen Parameter.
        /// </summary>
        /// <returns>
        /// CManageError
        /// </returns>
        public static CManageError Create(string sProfilName, ArcExportUDSettings ExpSettings, OdbcConnection con)
        {
            // Stays null unless the catch block runs, so a null result is the only sign of
            // success.
            CManageError error = null;
            try
            {
                // The check throws inside the try, so a null or empty name comes back as a
                // CManageError rather than as an exception.
                if (String.IsNullOrEmpty(sProfilName))
                    throw new Exception("Der Parameter sPrifilname darf nicht leer sein.");

                // String.Format without arguments returns the text unchanged because it has no
                // braces. The 23 placeholders bind by position, so the AddWithValue calls below
                // must follow the column list exactly.
                string strSQL = String.Format(
@"INSERT INTO SYS_XMLEXPORT_SETTING_PROFILE
      (NAME
      ,OUTPUTFILENAME
      ,EMBEDDED_XML_SCHEMA
      ,NESTEDXMLFORMAT
      ,MAXPACKAGEDDOCCOUNT
      ,MANDANTENINFOEXPORT
      ,PERSONENKONTENEXPORT
      ,SACHKONTENEXPORT
      ,INDEXEXPORT
      ,DMSHISTORYEXPORT
      ,BUCHUNGSEXPORT
      ,USEABSOLUTEFILEPATH
      ,USEORIGINALDOCFILENAME
      ,DOCOUTPUT
      ,DOCVIEWOUTPUT
      ,DOCANNOBRANDINGVIEWOUTPUT
      ,THUMBOUTPUT
      ,THUMBVIEWOUTPUT
      ,ANNOTATIONOUTPUT
      ,VOLLTEXTOUTPUT
      ,EXPORTASZIPFILE
      ,ZIPMAXOUTPUTSEGEMENTSIZE
      ,SHOWPROGRESSBAR)
VALUES
      (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)");

                // An already open connection is reused as is, and none of these methods close it,
                // so several calls can share one open connection.
                if (con.State != ConnectionState.Open)
                    con.Open();
                // The using block disposes only the command; the connection stays open for the
                // caller.
                using (OdbcCommand CMD = new OdbcCommand(strSQL, con))
                {
                    // ODBC binds ? placeholders by position and ignores the parameter name, which
                    // is why every name here is empty.
                    CMD.Parameters.AddWithValue("", sProfilName);
                    // A null OutputFileName is stored as an empty string rather than NULL, so
                    // GetByPKey reads it back as "".
                    CMD.Parameters.AddWithValue("", ExpSettings.OutputFileName == null? "": ExpSettings.OutputFileName);
                    // Flags are written as 1 or 0 because GetByPKey treats only the text "1" as
                    // true: true is stored as 1, read as "1", and becomes true again.
                    CMD.Parameters.AddWithValue("", ExpSettings.Embedded_XML_Schema? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.NestedXMLFormat? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.MaxPackagedDocCount);
                    CMD.Parameters.AddWithValue("", ExpSettings.MandantenInfoExport? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.PersonenkontenExport? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.SachkontenExport? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.IndexExport? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.DmsHistoryExport? 1 : 0);
                    // Enum values are stored as their underlying int; GetByPKey casts the parsed
                    // int back to the same enum type.
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.BuchungsExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.UseAbsoluteFilePath? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.UseOriginalDocFileName? 1 : 0);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.DocOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.DocViewOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.DocAnnoBrandingViewOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.ThumbOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.ThumbViewOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.AnnotationOutput);
                    CMD.Parameters.AddWithValue("", (int)ExpSettings.VolltextOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.ExportAsZipFile ? 1 : 0);
                    CMD.Parameters.AddWithValue("", ExpSettings.ZipMaxOutputSegmentSize);
                    CMD.Parameters.AddWithValue("", ExpSettings.ShowProgressBar ? 1 : 0);
                    // The affected row count is not checked. Any database error raised here, such
                    // as a rejected insert, is turned into the returned CManageError.
                    CMD.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept inside the CManageError, and the name in the
                // message may be empty when the name check failed.
                error = new CManageError(String.Format("Das Erstellen von dem ExportProfil {0} ist fehlgeschlagen.", sProfilName), ex);
            }
            return error;
        }
        /// <summary>
        /// Löscht ein vorhandes Exportprofils anhand des PK
        /// </summary>
        /// <returns>
        /// CManageError
        /// </returns>
        public static CManageError Delete(string sProfilName, OdbcConnection con)
        {
            // Null on return means the delete statement ran without an exception.
            CManageError error = null;
            try
            {
                if (String.IsNullOrEmpty(sProfilName))
                    throw new Exception("Der Parameter sPrifilname darf nicht leer sein.");

                // NAME is the only filter, so at most the rows with exactly this name are removed.
                string strSQL = String.Format(
@"delete from SYS_XMLEXPORT_SETTING_PROFILE
where NAME = ?");

                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand CMD = new OdbcCommand(strSQL, con))
                {
                    CMD.Parameters.AddWithValue("", sProfilName);
                    // A name that matches no row deletes nothing and still returns null, unlike
                    // Update, which treats zero rows as an error.
                    CMD.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Wraps the exception with the profile name so the caller can report which delete
                // failed.
                error = new CManageError(String.Format("Das Löschen von dem ExportProfil {0} ist fehlgeschlagen.", sProfilName), ex);
            }
            return error;
        }

        /// <summary>
        /// Aktualisiert den Datensatz gemäß PK mittels der via Parametern angegebenen Parameter.
        /// </summary>
        /// <returns>
        /// CManageError
        /// </returns>
        public static CManageError Update(string sProfilName, ArcExportUDSettings ExpSettings, OdbcConnection con)
        {
            // Null on return means at least one row with this name was updated.
            CManageError error = null;
            try
            {
                if (String.IsNullOrEmpty(sProfilName))
                    throw new Exception("Der Parameter sPrifilname darf nicht leer sein.");

                // The 22 SET placeholders come first and the NAME placeholder for the WHERE clause
                // comes last, so the name must be bound after all setting values.
                string strSQL = String.Format(
@"update SYS_XMLEXPORT_SETTING_PROFILE set
      
      OUTPUTFILENAME                = ?
      ,EMBEDDED_XML_SCHEMA          = ?
      ,NESTEDXMLFORMAT              = ?
      ,MAXPACKAGEDDOCCOUNT          = ?
      ,MANDANTENINFOEXPORT          = ?
      ,PERSONENKONTENEXPORT         = ?
      ,SACHKONTENEXPORT             = ?
      ,INDEXEXPORT                  = ?
      ,DMSHISTORYEXPORT             = ?
      ,BUCHUNGSEXPORT               = ?
      ,USEABSOLUTEFILEPATH          = ?
      ,USEORIGINALDOCFILENAME       = ?
      ,DOCOUTPUT                    = ?
      ,DOCVIEWOUTPUT                = ?
      ,DOCANNOBRANDINGVIEWOUTPUT    = ?
      ,THUMBOUTPUT                  = ?
      ,THUMBVIEWOUTPUT              = ?
      ,ANNOTATIONOUTPUT             = ?
      ,VOLLTEXTOUTPUT               = ?
      ,EXPORTASZIPFILE              = ?
      ,ZIPMAXOUTPUTSEGEMENTSIZE     = ?
      ,SHOWPROGRESSBAR             = ?
where NAME = ?");

                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand CMD = new OdbcCommand(strSQL, con))
                {
                    // As in Create, a null file name is written as an empty string.
                    CMD.Parameters.AddWithValue("", ExpSettings.OutputFileName == null ? "" : ExpSettings.OutputFileName);
                    // Here the bool and enum values are passed as they are, so the ODBC provider
                    // chooses the parameter types from the .NET types instead of receiving the
                    // ints that Create builds.
                    CMD.Parameters.AddWithValue("", ExpSettings.Embedded_XML_Schema);
                    CMD.Parameters.AddWithValue("", ExpSettings.NestedXMLFormat);
                    CMD.Parameters.AddWithValue("", ExpSettings.MaxPackagedDocCount);
                    CMD.Parameters.AddWithValue("", ExpSettings.MandantenInfoExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.PersonenkontenExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.SachkontenExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.IndexExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.DmsHistoryExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.BuchungsExport);
                    CMD.Parameters.AddWithValue("", ExpSettings.UseAbsoluteFilePath);
                    CMD.Parameters.AddWithValue("", ExpSettings.UseOriginalDocFileName);
                    CMD.Parameters.AddWithValue("", ExpSettings.DocOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.DocViewOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.DocAnnoBrandingViewOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.ThumbOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.ThumbViewOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.AnnotationOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.VolltextOutput);
                    CMD.Parameters.AddWithValue("", ExpSettings.ExportAsZipFile);
                    CMD.Parameters.AddWithValue("", ExpSettings.ZipMaxOutputSegmentSize);
                    CMD.Parameters.AddWithValue("", ExpSettings.ShowProgressBar);
                    // Bound last to match the single placeholder in the WHERE clause.
                    CMD.Parameters.AddWithValue("", sProfilName);
                    // Zero affected rows means no profile has this name; throwing turns that into
                    // an error result instead of a silent success.
                    if (CMD.ExecuteNonQuery() <= 0)
                    {
                        throw new Exception("Die Update-Anweisung hat keine Änderung bewirkt.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Both a missing profile and a database failure end up here with the same message;
                // the inner exception tells them apart.
                error = new CManageError(String.Format("Das Aktualisieren von dem ExportProfil {0} ist fehlgeschlagen.", sProfilName), ex);
            }
            return error;
        }

        /// <summary>
        /// Liest alle Felder eines Datansatzes anhand des PKs aus.
        /// </summary>
        /// <returns>
        /// ArcExportUDSettings oder null als Rückgabewert
        /// </returns>
        public static ArcExportUDSettings GetByPKey(string sProfilName, OdbcConnection con, out CManageError err)
        {
            // Null is returned both on error and when no row matches, so callers must check err to
            // tell a missing profile from a failure.
            err = null;
            ArcExportUDSettings exportSettings = null;
            try
            {
                if (String.IsNullOrEmpty(sProfilName))
                    throw new Exception("Der Parameter sPrifilname darf nicht leer sein.");

                // The interpolated string has no holes, so it is plain text; the ? is an ODBC
                // placeholder, not interpolation.
                string strSQL = $@"select OUTPUTFILENAME
    ,EMBEDDED_XML_SCHEMA
    ,NESTEDXMLFORMAT
    ,MAXPACKAGEDDOCCOUNT
    ,MANDANTENINFOEXPORT
    ,PERSONENKONTENEXPORT
    ,SACHKONTENEXPORT
    ,INDEXEXPORT
    ,DMSHISTORYEXPORT
    ,BUCHUNGSEXPORT
    ,USEABSOLUTEFILEPATH
    ,USEORIGINALDOCFILENAME
    ,DOCOUTPUT
    ,DOCVIEWOUTPUT
    ,DOCANNOBRANDINGVIEWOUTPUT
    ,THUMBOUTPUT
    ,THUMBVIEWOUTPUT
    ,ANNOTATIONOUTPUT
    ,VOLLTEXTOUTPUT
    ,EXPORTASZIPFILE
    ,ZIPMAXOUTPUTSEGEMENTSIZE
    ,SHOWPROGRESSBAR
from SYS_XMLEXPORT_SETTING_PROFILE
where NAME = ?";

                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand CMD = new OdbcCommand(strSQL, con))
                {
                    CMD.Parameters.AddWithValue("", sProfilName);
                    using (OdbcDataReader dr = CMD.ExecuteReader())
                    {
                        // Only the first matching row is read. With no row, exportSettings stays
                        // null and err stays null.
                        if (dr.Read())
                        {
                            // Reused for every numeric column. When a parse fails, the property
                            // keeps the value set by the ArcExportUDSettings constructor.
                            int iValue = -1;

                            ArcExportUDSettings s = new ArcExportUDSettings();
                            // A NULL column is returned as DBNull, whose ToString gives "", so
                            // NULL becomes an empty file name.
                            s.OutputFileName = dr["OUTPUTFILENAME"].ToString();
                            // Only the exact text "1" yields true; "0", NULL and any other text
                            // yield false.
                            s.Embedded_XML_Schema = dr["EMBEDDED_XML_SCHEMA"].ToString() == "1";
                            s.NestedXMLFormat = dr["NESTEDXMLFORMAT"].ToString() == "1";
                            // A NULL column gives "", which fails TryParse, so MaxPackagedDocCount
                            // keeps its default.
                            if (int.TryParse(dr["MAXPACKAGEDDOCCOUNT"].ToString(), out iValue))
                                s.MaxPackagedDocCount = iValue;
                            s.MandantenInfoExport = dr["MANDANTENINFOEXPORT"].ToString() == "1";
                            s.PersonenkontenExport = dr["PERSONENKONTENEXPORT"].ToString() == "1";
                            s.SachkontenExport = dr["SACHKONTENEXPORT"].ToString() == "1";
                            s.IndexExport = dr["INDEXEXPORT"].ToString() == "1";
                            s.DmsHistoryExport = dr["DMSHISTORYEXPORT"].ToString() == "1";
                            if (int.TryParse(dr["BUCHUNGSEXPORT"].ToString(), out iValue))
                                s.BuchungsExport = (ArcExportUDSettings.BUCHUNG_EXPORT)iValue;
                            s.UseAbsoluteFilePath = dr["USEABSOLUTEFILEPATH"].ToString() == "1";
                            s.UseOriginalDocFileName = dr["USEORIGINALDOCFILENAME"].ToString() == "1";
                            if (int.TryParse(dr["DOCOUTPUT"].ToString(), out iValue))
                                s.DocOutput = (ArcExportUDSettings.ArcDocFileOutput)iValue;
                            if (int.TryParse(dr["DOCVIEWOUTPUT"].ToString(), out iValue))
                                s.DocViewOutput = (ArcExportUDSettings.ArcDocFileOutput)iValue;
                            if (int.TryParse(dr["DOCANNOBRANDINGVIEWOUTPUT"].ToString(), out iValue))
                                s.DocAnnoBrandingViewOutput = (ArcExportUDSettings.ArcDocFileOutput)iValue;
                            if (int.TryParse(dr["THUMBOUTPUT"].ToString(), out iValue))
                                s.ThumbOutput = (ArcExportUDSettings.ArcThumbFileOutput)iValue;
                            if (int.TryParse(dr["THUMBVIEWOUTPUT"].ToString(), out iValue))
                                s.ThumbViewOutput = (ArcExportUDSettings.ArcThumbFileOutput)iValue;
                            if (int.TryParse(dr["ANNOTATIONOUTPUT"].ToString(), out iValue))
                                s.AnnotationOutput = (ArcExportUDSettings.ArcAnnotationFileOutput)iValue;
                            if (int.TryParse(dr["VOLLTEXTOUTPUT"].ToString(), out iValue))
                                s.VolltextOutput = (ArcExportUDSettings.ArcVolltextFileOutput)iValue;
                            s.ExportAsZipFile = dr["EXPORTASZIPFILE"].ToString() == "1";
                            if (int.TryParse(dr["ZIPMAXOUTPUTSEGEMENTSIZE"].ToString(), out iValue))
                                s.ZipMaxOutputSegmentSize = iValue;
                            s.ShowProgressBar = dr["SHOWPROGRESSBAR"].ToString() == "1";

                            // Assigned only after every field is set, so an exception partway
                            // through leaves the result null.
                            exportSettings = s;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Ensures a failure never hands back a half-filled object.
                exportSettings = null;
                // The message is formatted with the requested name so the caller can tell which
                // profile could not be read.
                err = new CManageError(String.Format("Das Erstellen von dem ExportProfil- {0} ist fehlgeschlagen.", sProfilName), ex);
            }
            return exportSettings;
        }
        /// <summary>
        /// Liefert alle Profilnamen aus der Datebasis.
        /// Als Rückgabwert erhält man die Liste der Profilnamen.
        /// </summary>
        /// <returns>
        /// string Liste oder aber null
        /// </returns>
        public static string[] GetAllProfileNames(OdbcConnection con, out CManageError err)
        {
            err = null;
            List<string> nameList = null;
            try
            {
                // Sorted by NAME in the database's collation, so the returned array is already in
                // display order.
                string strSQL = $@"select NAME from SYS_XMLEXPORT_SETTING_PROFILE order by NAME";

                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand CMD = new OdbcCommand(strSQL, con))
                {
                    using (OdbcDataReader dr = CMD.ExecuteReader())
                    {
                        // The list is created only when a first row exists, so an empty table
                        // yields null with err still null rather than an empty array.
                        if (dr.Read())
                        {
                            nameList = new List<string>();
                            nameList.Add(dr["NAME"].ToString());
                            // Continues after the first row already added above, so each row
                            // appears exactly once.
                            while (dr.Read())
                            {
                                nameList.Add(dr["NAME"].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Discards names collected before the failure so that a partial list is never
                // returned.
                nameList = null;
                err = new CManageError("Die Lieste mit Profilnamen konnte nicht erstellt werden.", ex);
            }
            // Null here means either an empty table or an error; err distinguishes the two.
            if (nameList != null)
                return nameList.ToArray();
            return null;
        }
    }
}
