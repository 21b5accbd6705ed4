/*
 * Reads and writes a client's DMS settings by mapping between the integer DMS_* fields of a
 * MandantInfo record and a MandantenDmsSettingsInfo object. The MandatBasisInfo overloads of Get
 * and Set only forward the number, Kanzlei and Fibu to the int overloads. Both int overloads load
 * the record through Mandant.GetById. Set then overwrites only the DMS fields and writes the whole
 * record back with Mandant.Update. Argument and lookup failures come back in the returned object's
 * Error property instead of as exceptions.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using Dralalio.Context;

namespace UAManagement.Fibu
{
    public class MandantenDmsSettings
    {
        #region Get

        /// <summary>
        /// Only mandBasisInf is checked here; the connection is checked by the int overload.
        /// </summary>
        public static MandantenDmsSettingsInfo Get(MandatBasisInfo mandBasisInf, OdbcConnection con)
        {
            if (mandBasisInf == null)
            {
                return new MandantenDmsSettingsInfo() { Error = new CManageError("Der Parameter mandBasisInf ist null.") };
            }
            return Get(mandBasisInf.MANDANTENNR, mandBasisInf.KANZLEI, mandBasisInf.FIBU, con);
        }

        public static MandantenDmsSettingsInfo Get(int nMandNr, int nKanzlei, int nFibu, OdbcConnection con)
        {
            MandantenDmsSettingsInfo info = null;
            if (con == null)
            {
                info = new MandantenDmsSettingsInfo() { Error = new CManageError("Der Parameter con ist null.") };
                return info;
            }

            MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei, nFibu, con);

            // A missing client yields null rather than an info carrying an Error, so callers must
            // test for null as well as for Error.
            if (mandInfo == null)
            {
                return null;
            }

            if (mandInfo.Error == null) // kein Fehler
            {
                // The flags are stored as ints and only the exact value 1 counts as true, e.g. a
                // stored 2 gives AllowExport = false.
                info = new MandantenDmsSettingsInfo()
                {
                    AllowOverwriteGlobalSettings = mandInfo.DMS_OVERWRITEGLOBAL_ALLOWED == 1,
                    AllowExport = mandInfo.DMS_EXPORT_ALLOWED == 1,
                    OutFileFormat = mandInfo.DMS_EXPORT_OUTFILEFORMAT,
                    ExportFolder = mandInfo.DMS_EXPORT_FOLDER,
                    DMSPostExecutingInfo = new UAManagement.SystemClasses.PostExecutingInfo()
                    {
                        AllowStartApplication = mandInfo.DMS_POSTEXECUTING_ALLOW == 1,
                        ApplicationPath = mandInfo.DMS_POSTEXECUTINGAPP_PATH
                    }
                };
            }
            else // es gab einen Fehler
            {
                // The outer message and GetById's message are joined with a line break so both
                // reach the caller.
                info = new MandantenDmsSettingsInfo()
                {
                    Error = new CManageError(string.Format("MandantenDmsSettingsInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, mandInfo.Error.ErrorMsg))
                };
            }

            return info;
        }

        #endregion Get

        #region Set

        /// <summary>
        /// mandDmsSettingsInf and con are not checked here; the int overload checks them before it
        /// touches the database.
        /// </summary>
        public static BoolResult Set(MandatBasisInfo mandBasisInf, MandantenDmsSettingsInfo mandDmsSettingsInf, OdbcConnection con)
        {
            BoolResult info = new BoolResult();
            if (mandBasisInf == null)
            {
                info.Error = new CManageError("Der Parameter mandBasisInf ist null.");
                return info;
            }

            return Set(mandBasisInf.MANDANTENNR, mandBasisInf.KANZLEI, mandBasisInf.FIBU, mandDmsSettingsInf, con);
        }

        public static BoolResult Set(int nMandNr, int nKanzlei, int nFibu, MandantenDmsSettingsInfo mandDmsSettingsInf, OdbcConnection con)
        {
            BoolResult info = new BoolResult();
            if (mandDmsSettingsInf == null)
            {
                info.Error = new CManageError("Der Parameter mandDmsSettingsInf ist null.");
                return info;
            }
            if (con == null)
            {
                info.Error = new CManageError("Der Parameter con ist null.");
                return info;
            }

            string strErrorMsg = "DMS-Einstellungen wurden nicht gespeichert.";

            // The full record is loaded first so that Update writes every non-DMS field back with
            // its current value.
            UAManagement.Fibu.MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei, nFibu, con);

            // Unlike Get, a missing client is reported as an Error naming the three key values,
            // e.g. "Mandantnummer: 5, Kanzlei: 1, Fibu: 0".
            if (mandInfo == null)
            {
                string strMandant = string.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}", nMandNr, nKanzlei, nFibu);
                info.Error = new CManageError(string.Format("{0} Zugehöriger Mandant '{1}' existiert nicht.", strErrorMsg, strMandant));
                return info;
            }

            if (mandInfo.Error != null)
            {
                info.Error = new CManageError(string.Format("{0}{1}{2}", strErrorMsg, Environment.NewLine, mandInfo.Error.ErrorMsg));
                return info;
            }

            // info auf mandant übertragen

            mandInfo.DMS_OVERWRITEGLOBAL_ALLOWED = mandDmsSettingsInf.AllowOverwriteGlobalSettings ? 1 : 0;
            mandInfo.DMS_EXPORT_ALLOWED = mandDmsSettingsInf.AllowExport ? 1 : 0;
            mandInfo.DMS_EXPORT_FOLDER = mandDmsSettingsInf.ExportFolder;
            mandInfo.DMS_EXPORT_OUTFILEFORMAT = mandDmsSettingsInf.OutFileFormat;

            // If no post-executing info is supplied, the stored DMS_POSTEXECUTING_* values are
            // kept unchanged.
            if (mandDmsSettingsInf.DMSPostExecutingInfo != null)
            {
                mandInfo.DMS_POSTEXECUTING_ALLOW = mandDmsSettingsInf.DMSPostExecutingInfo.AllowStartApplication ? 1 : 0;
                mandInfo.DMS_POSTEXECUTINGAPP_PATH = mandDmsSettingsInf.DMSPostExecutingInfo.ApplicationPath;
            }

            // Update receives mandInfo by ref and may set its Error; that text is appended to the
            // generic message.
            if (!UAManagement.Fibu.Mandant.Update(ref mandInfo, con))
            {
                if (mandInfo.Error != null)
                {
                    strErrorMsg = string.Format("{0}{1}{2}", strErrorMsg, Environment.NewLine, mandInfo.Error.ErrorMsg);
                }
                // A fresh BoolResult carrying only the Error replaces info; on success the
                // original info is returned with no Error.
                info = new BoolResult() { Error = new CManageError(strErrorMsg) };
            }
            return info;
        }

        #endregion Set

        #region Weitere Methoden

        public static BoolResult AnyMandantCanOverwrite(Dralalio.Context.FIBU eFibu, OdbcConnection con)
        {
            if (con == null)
            {
                return new BoolResult() { Error = new CManageError("Der Parameter con ist null.") };
            }
            BoolResult result = new BoolResult();

            // Counts the clients of one Fibu whose overwrite flag is exactly 1.
            string strSql = "select COUNT(*) from MANDANTEN where FIBU = ? and DMS_OVERWRITEGLOBAL_ALLOWED = 1";

            try
            {
                using (OdbcCommand cmd = new OdbcCommand(strSql, con))
                {
                    // The connection is opened on demand and is not closed afterwards, so it stays
                    // open for the caller.
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // ODBC binds "?" placeholders by position, so the parameter name is empty; the
                    // enum is passed as its int value.
                    cmd.Parameters.AddWithValue("", (int)eFibu);
                    object obj = cmd.ExecuteScalar();
                    // -1 stands for a null or unparsable scalar, and then Result is not set.
                    // Example: a count of 3 gives "3", parses to 3 > 0, so Result = true; a count
                    // of 0 leaves Result unset.
                    int nValue = -1;
                    int nParamValue;
                    if (obj != null)
                    {
                        if (int.TryParse(obj.ToString(), out nParamValue))
                        {
                            nValue = nParamValue;
                        }
                    }
                    if (nValue > 0)
                    {
                        result.Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from con.Open, discards the partial result and
                // returns only its message.
                result = new BoolResult() { Error = new CManageError(ex.Message) };
            }
            return result;
        }

        #endregion Weitere Methoden
    }
}
