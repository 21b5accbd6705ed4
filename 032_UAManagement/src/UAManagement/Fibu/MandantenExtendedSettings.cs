/*
 * Reads and writes one client's DMS export settings, which are stored as columns of that client's
 * MANDANTEN row, and converts between the row's integer flags and the boolean properties of
 * MandantenDmsSettingsInfo. Get loads the row through Mandant.GetById and copies the DMS columns
 * into a new settings object. Set loads the same row, overwrites only its DMS columns and saves it
 * back with Mandant.Update. Failures are reported through an Error property on the returned object
 * rather than thrown. AnyMandantCanOverwrite runs its own SQL count over MANDANTEN for one FIBU
 * value.
 */
using System;
using Dralalio.Context;
using System.Data.Odbc;
using System.Data;
using System.Diagnostics.Contracts;
using UAManagement.SystemClasses;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Exakt für die Fibu-DMS - Einstellungen bestimmt. 
    /// Liegt hier auf der Mandanten-Ebene und überschreibt nur einzelne Bereiche
    /// </summary>
    public class MandantenDmsSettingsInfo : IManageInfo
    {
        //Überschreiben/Änderung der Mandanten-Einstellungen global erlaubt ? 
        // ist diese Einstellung auf true wird verwendet was hier steht, sonst werden die Globalen - Einstellungen verwendet
        public bool AllowOverwriteGlobalSettings { get; set; } = false;

        // Export erlaubt ? 
        public bool AllowExport { get; set; }

        // Exportierte DMS-Dateien im XML-Format ohne pdf-Dateien
        public int OutFileFormat { get; set; } = 0;

        /// <summary>
        /// Copied unchanged to and from DMS_EXPORT_FOLDER; no path check is made in this code.
        /// </summary>
        public string ExportFolder { get; set; }

        /// <summary>
        /// Get fills this whenever it succeeds, while Set writes the post-executing columns only
        /// when it is non-null, so passing null keeps the stored values.
        /// </summary>
        public PostExecutingInfo DMSPostExecutingInfo { get; set; } = null;

        /// <summary>
        /// A non-null Error marks a failed call; the other properties then keep their defaults and
        /// carry no data.
        /// </summary>
        public CManageError Error { get; set; } = null;

        /// <summary>
        /// Sollen die Original - einzelnen Dokumente mitexportiert werden?
        /// </summary>
        public bool WithOrigins { get; set; } = false;

        /// <summary>
        /// Sollen die einzelnen Dokumente nicht als PDF sondern direkt im vorhandenen Format (zb. *.rtf *.txt *.jpg etc.) exportiert werden?
        /// </summary>
        public bool WithAnnoBranding { get; set; } = false;

        /// <summary>
        /// Soll nur die *.xml - Datei und keine Unterdateien exportiert werden?
        /// </summary>
        public bool XmlOnly { get; set; } = false;

    }

    /// <summary>
    /// Stateless static helpers; each overload taking a MandatBasisInfo only unpacks MANDANTENNR,
    /// KANZLEI and FIBU and delegates to the integer overload.
    /// </summary>
    public class MandantenDmsSettings
    {
        /// <summary>
        /// Liefert die Einstellungen von der angegebenen Mandanten
        /// </summary>
        /// <param name="mandBasisInf"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static MandantenDmsSettingsInfo Get(MandatBasisInfo mandBasisInf, OdbcConnection con)
        {
            // Returns an object carrying an Error rather than null, so callers must check Error
            // before using the settings.
            if (mandBasisInf == null)
            {
                return new MandantenDmsSettingsInfo { Error = new CManageError($"Der Parameter {nameof(mandBasisInf)} ist null.") };
            }

            return Get(mandBasisInf.MANDANTENNR, mandBasisInf.KANZLEI, mandBasisInf.FIBU, con);
        }

        /// <summary>
        /// Liefert die Einstellungen von der angegebenen Mandanten
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static MandantenDmsSettingsInfo Get(int nMandNr, int nKanzlei, int nFibu, OdbcConnection con)
        {
            MandantenDmsSettingsInfo mandDmsSettingsInf = null;

            if (con == null)
            {
                return new MandantenDmsSettingsInfo { Error = new CManageError($"Der Parameter {nameof(con)} ist null.") };
            }

            // Die konkrete Mandantenbezogene DMS-Einstellungen (aus MANDANTEN Eintrag)
            MandantInfo mandInf = Mandant.GetById(nMandNr, nKanzlei, nFibu, con);
            // An unknown client yields null here, not an Error object, so callers of Get must
            // handle both null and a set Error.
            if (mandInf == null)
            {
                return null;
            }

            if (mandInf.Error == null)
            {
                // Only the value 1 maps to true, so a stored 0, 2 or -1 all read as false.
                mandDmsSettingsInf = new MandantenDmsSettingsInfo
                {
                    AllowOverwriteGlobalSettings = mandInf.DMS_OVERWRITEGLOBAL_ALLOWED == 1,
                    AllowExport = mandInf.DMS_EXPORT_ALLOWED == 1,
                    OutFileFormat = mandInf.DMS_EXPORT_OUTFILEFORMAT,
                    ExportFolder = mandInf.DMS_EXPORT_FOLDER,
                    WithAnnoBranding = mandInf.DMS_WITHANNOBRANDING == 1,
                    WithOrigins = mandInf.DMS_WITHORIGINS == 1,
                    XmlOnly = mandInf.DMS_XML_ONLY == 1,
                    DMSPostExecutingInfo = new PostExecutingInfo
                    {
                        AllowStartApplication = mandInf.DMS_POSTEXECUTING_ALLOW == 1,
                        ApplicationPath = mandInf.DMS_POSTEXECUTINGAPP_PATH,
                    }
                };
            }
            else
            {
                // The client lookup's own message is appended on a new line after this method's
                // text, keeping the cause visible.
                mandDmsSettingsInf = new MandantenDmsSettingsInfo
                {
                    Error = new CManageError($"{nameof(MandantenDmsSettingsInfo)} konnte nicht erstellt werden. {Environment.NewLine}{mandInf.Error.ErrorMsg}"),
                };
            }

            return mandDmsSettingsInf;
        }

        /// <summary>
        /// Same null handling as Get, but the failure comes back as a BoolResult with Error set.
        /// </summary>
        public static BoolResult Set(MandatBasisInfo mandBasisInf, MandantenDmsSettingsInfo mandDmsSettingsInf, OdbcConnection con)
        {
            BoolResult brRes = new BoolResult();

            if (mandBasisInf == null)
            {
                brRes.Error = new CManageError($"Der Parameter {nameof(mandBasisInf)} ist null.");
                return brRes;
            }

            return Set(mandBasisInf.MANDANTENNR, mandBasisInf.KANZLEI, mandBasisInf.FIBU, mandDmsSettingsInf, con);
        }

        public static BoolResult Set(int nMandNr, int nKanzlei, int nFibu, MandantenDmsSettingsInfo mandDmsSettingsInf, OdbcConnection con)
        {
            BoolResult brRes = new BoolResult();

            if (mandDmsSettingsInf == null)
            {
                brRes.Error = new CManageError($"Der Parameter {nameof(mandDmsSettingsInf)} ist null.");
                return brRes;
            }

            if (con == null)
            {
                brRes.Error = new CManageError($"Der Parameter {nameof(con)} ist null.");
                return brRes;
            }

            // Prefix for every failure message built further down, so all save errors start with
            // the same text.
            string sErrMsg = "DMS-Einstellungen wurden nicht gespeichert.";

            // Die konkrete Mandantenbezogene DMS-Einstellungen (aus MANDANTEN Eintrag)
            MandantInfo mandInf = Mandant.GetById(nMandNr, nKanzlei, nFibu, con);
            if (mandInf == null)
            {
                // For client 5, office 2, FIBU 1 this reads "Mandantnummer: 5, Kanzlei: 2, Fibu:
                // 1" inside the error text.
                string sNr = string.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}", nMandNr, nKanzlei, nFibu);
                brRes.Error = new CManageError($"{sErrMsg} Zugehöriger Mandant '{sNr}' existiert nicht.");
                return brRes;
            }

            if (mandInf.Error != null)
            {
                brRes.Error = new CManageError($"{sErrMsg}{Environment.NewLine}{mandInf.Error.ErrorMsg}");
                return brRes;
            }

            // The values are written into the row just loaded, so every non-DMS column keeps what
            // GetById returned when Update writes the row back; true becomes 1 and false becomes
            // 0.
            mandInf.DMS_OVERWRITEGLOBAL_ALLOWED = mandDmsSettingsInf.AllowOverwriteGlobalSettings ? 1 : 0;
            mandInf.DMS_EXPORT_ALLOWED = mandDmsSettingsInf.AllowExport ? 1 : 0;
            mandInf.DMS_EXPORT_FOLDER = mandDmsSettingsInf.ExportFolder;
            mandInf.DMS_EXPORT_OUTFILEFORMAT = mandDmsSettingsInf.OutFileFormat;
            mandInf.DMS_WITHANNOBRANDING = mandDmsSettingsInf.WithAnnoBranding ? 1 : 0;
            mandInf.DMS_WITHORIGINS = mandDmsSettingsInf.WithOrigins ? 1 : 0;
            mandInf.DMS_XML_ONLY = mandDmsSettingsInf.XmlOnly ? 1 : 0;
            if (mandDmsSettingsInf.DMSPostExecutingInfo != null)
            {
                mandInf.DMS_POSTEXECUTING_ALLOW = mandDmsSettingsInf.DMSPostExecutingInfo.AllowStartApplication ? 1 : 0;
                mandInf.DMS_POSTEXECUTINGAPP_PATH = mandDmsSettingsInf.DMSPostExecutingInfo.ApplicationPath;
            }

            // Update receives mandInf by reference and may attach its own Error, which is appended
            // to the base message; on success brRes is returned as first created, with no Error.
            if (!Mandant.Update(ref mandInf, con))
            {
                if (mandInf.Error != null)
                {
                    sErrMsg = string.Format("{0}{1}{2}", sErrMsg, Environment.NewLine, mandInf.Error.ErrorMsg);
                }

                brRes = new BoolResult
                {
                    Error = new CManageError(sErrMsg)
                };
            }

            return brRes;
        }

        /// <summary>
        /// Gibt zurück ob irgendein Mandant von der angegebenen FIBU das Überschreiben des Globalen DMS-Eintrags erlaubt hat
        /// </summary>
        /// <param name="eFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult AnyMandantCanOverwrite(FIBU eFibu, OdbcConnection con)
        {
            if (con == null)
            {
                return new BoolResult { Error = new CManageError($"Der Parameter {nameof(con)} ist null.") };
            }

            BoolResult brRes = new BoolResult();

            // The ? is a positional ODBC placeholder, filled by the single parameter added below.
            string sSqlCmd = "select COUNT(*) from MANDANTEN where FIBU = ? and DMS_OVERWRITEGLOBAL_ALLOWED = 1";

            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sSqlCmd, con))
                {
                    // The connection is opened here when needed and is not closed afterwards, so
                    // it stays open for the caller.
                    if (con.State != ConnectionState.Open) { con.Open(); }

                    // view filter
                    cmd.Parameters.AddWithValue("", (int)eFibu);

                    object oFind = cmd.ExecuteScalar();
                    // -1 stays when the scalar is null or cannot be parsed, and since it fails the
                    // > 0 test the result stays false without an Error.
                    int nCount = -1;
                    int nTemp = 0;
                    if (oFind != null)
                    {
                        if (int.TryParse(oFind.ToString(), out nTemp))
                        {
                            nCount = nTemp;
                        }
                    }

                    // A count of 3 sets Result to true; a count of 0 leaves brRes unchanged.
                    if (nCount > 0)
                    {
                        brRes.Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string sErrorMsg = $"Die Prüfung ist fehlgeschlagen.{Environment.NewLine}{ex.Message}";
                // Only the exception message goes into Error, and Result is not set on this path.
                brRes = new BoolResult { Error = new CManageError(ex.Message) };
            }

            return brRes;
        }
    }
}
