/*
 * Keeps one standard-workflow setting per accepted module as a row of the SYSPARA_ table. The row
 * is named "STD_WORKFLOW_" plus the module name and holds the module number in INT_WERT, the notes
 * flag as "1" or "0" in CHAR_WERT, and the workflow name in XML_SETTINGS. StdWorkflowInfo carries
 * these values, or an Error in their place. The static StdWorkflow methods read, insert, update
 * and delete that row. Each of them first runs CheckDbConnection and then CheckModul before
 * building the row name.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.WorkflowManagment
{
    /// <summary>
    /// Holds one module's settings; a failed operation returns an instance whose only meaningful
    /// member is Error.
    /// </summary>
    public class StdWorkflowInfo : IManageInfo
    {
        #region "Members"

        private CManageError _Error;

        public string WorkflowName { get; set; }

        public UniarchModulInternal Modul { get; set; }

        public bool EnableNotes { get; set; }

        #endregion

        #region IManageInfo Member

        /// <summary>
        /// Non-null only when a StdWorkflow call failed; callers should check it before using the
        /// other properties.
        /// </summary>
        public CManageError Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }
        }

        #endregion
    }

    public class StdWorkflow
    {
        /// <summary>
        /// Returns null when no row exists, an error instance when a column is NULL or the read
        /// throws, and otherwise the filled settings.
        /// </summary>
        public static StdWorkflowInfo GetByModul(UniarchModulInternal modul, OdbcConnection con)
        {
            CheckDbConnection(con);

            StdWorkflowInfo stdInfo = new StdWorkflowInfo();

            if (!CheckModul(modul))
            {
                return new StdWorkflowInfo() { Error = new CManageError("Modul wird nicht Unterstützt. Module : UD, UC") };
            }

            // Builds the row key from the enum name, so renaming an enum member orphans existing
            // rows.
            string sName = "STD_WORKFLOW_" + modul.ToString();

            try
            {

                OdbcCommand odCommand = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?;", con);
                odCommand.Parameters.AddWithValue("", sName);
                // The using has no braces, so it wraps the whole if/else and disposes the reader
                // on every return path.
                using (OdbcDataReader odReader = odCommand.ExecuteReader())

                if (odReader.Read())
                {
                    if (odReader.IsDBNull(0))
                    {
                        return new StdWorkflowInfo() { Error = new CManageError("Fehler beim lesen der Standard Workflow Einstellungen für das Modul : " + modul.ToString()) };
                    }

                    // Modul comes from INT_WERT rather than from the parameter, so a row whose
                    // number differs yields that stored module.
                    stdInfo.Modul = (UniarchModulInternal)(int)odReader["INT_WERT"];

                    if (odReader.IsDBNull(1))
                    {
                        return new StdWorkflowInfo() { Error = new CManageError("Fehler beim lesen der Standard Workflow Einstellungen für das Modul : " + modul.ToString()) };
                    }

                    // Only the exact text "1" counts as enabled; any other value, such as "true",
                    // reads as false.
                    stdInfo.EnableNotes = odReader["CHAR_WERT"].ToString() == "1";


                    if (odReader.IsDBNull(2))
                    {
                        return new StdWorkflowInfo() { Error = new CManageError("Fehler beim lesen der Standard Workflow Einstellungen für das Modul : " + modul.ToString()) };
                    }

                    String sSettings = odReader["XML_SETTINGS"].ToString();
                    stdInfo.WorkflowName = sSettings;

                    odReader.Close();
                }
                else
                {
                    // Parameter sind nicht vorhanden...
                    return null;
                }
            }
            catch (Exception)
            {
                // Catches failures of the query and of the int cast. Failures from
                // CheckDbConnection happen before the try and still propagate.
                return new StdWorkflowInfo() { Error = new CManageError("Fehler beim lesen der Standard Workflow Einstellungen für das Modul : " + modul.ToString()) };
            }

            return stdInfo;
        }

        /// <summary>
        /// Unlike the other methods, this one throws on an unsupported module instead of returning
        /// an error instance. It returns the number of deleted rows, which is 0 when no setting
        /// existed.
        /// </summary>
        public static Int32 Delete(UniarchModulInternal modul, OdbcConnection con)
        {
            CheckDbConnection(con);

            if (!CheckModul(modul))
            {
                throw new ArgumentException("Modul wird nicht Unterstützt. Module : UD, UC");
            }

            string sName = "STD_WORKFLOW_" + modul.ToString();

            OdbcCommand odCommand = new OdbcCommand("", con);
            odCommand.CommandText = "delete from SYSPARA_ WHERE NAME = ?";
            odCommand.Parameters.AddWithValue("", sName);

            return odCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Mutates and returns the caller's own instance, and an Error already set on it is kept.
        /// </summary>
        public static StdWorkflowInfo Update(StdWorkflowInfo stdInfo, OdbcConnection con)
        {
            CheckDbConnection(con);

            if (!CheckModul(stdInfo.Modul))
            {
                return new StdWorkflowInfo() { Error = new CManageError("Modul wird nicht Unterstützt. Module : UD, UC") };
            }

            string sName = "STD_WORKFLOW_" + stdInfo.Modul.ToString();

            OdbcCommand odCommand = new OdbcCommand("", con);
            odCommand.CommandText = "update SYSPARA_ set INT_WERT=?, CHAR_WERT=?, XML_SETTINGS=?  WHERE NAME = ?";
            odCommand.Parameters.AddWithValue("", (int)stdInfo.Modul);
            odCommand.Parameters.AddWithValue("", (stdInfo.EnableNotes ? "1" : "0"));
            odCommand.Parameters.AddWithValue("", stdInfo.WorkflowName);
            odCommand.Parameters.AddWithValue("", sName);


            // Zero affected rows means no row with this name exists; Update never inserts one.
            if (odCommand.ExecuteNonQuery() == 0)
            {
                stdInfo.Error = new CManageError("Fehler beim aktualisieren des Datensatzes");
            }

            return stdInfo;
        }

        /// <summary>
        /// Returns an error instance for an unsupported module and null when the insert reports no
        /// rows. Database errors from the insert propagate as exceptions.
        /// </summary>
        public static StdWorkflowInfo Create(UniarchModulInternal modul, Boolean bEnableNotes, string sWorkflowName, OdbcConnection con)
        {
            CheckDbConnection(con);

            if (!CheckModul(modul))
            {
                return new StdWorkflowInfo() { Error = new CManageError("Modul wird nicht Unterstützt. Module : UD, UC") };
            }

            string sName = "STD_WORKFLOW_" + modul.ToString();

            OdbcCommand odCommand = new OdbcCommand("", con);
            odCommand.CommandText = "insert into SYSPARA_ (NAME,INT_WERT, CHAR_WERT, XML_SETTINGS) values (?,?,?,?)";
            odCommand.Parameters.AddWithValue("", sName);
            odCommand.Parameters.AddWithValue("", (int)modul);
            odCommand.Parameters.AddWithValue("", (bEnableNotes ? "1" : "0"));
            odCommand.Parameters.AddWithValue("", sWorkflowName);



            if (odCommand.ExecuteNonQuery() == 0)
            {
                return null;
            }

            return new StdWorkflowInfo() { Modul = modul, EnableNotes = bEnableNotes, WorkflowName = sWorkflowName };
        }

        /// <summary>
        /// Throws when the connection is null. It opens the connection when it is not Open and
        /// leaves it open afterwards, so closing it stays with the caller.
        /// </summary>
        private static void CheckDbConnection(OdbcConnection con)
        {
            if (con == null)
            {
                throw new ArgumentNullException("Der Parameter \"con\" darf nicht NULL sein");
            }

            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
        }

        /// <summary>
        /// Accepts UC and whichever member has the underlying value 0, and rejects every other
        /// value. For example, a module cast from 5 returns false unless it equals UC.
        /// </summary>
        private static Boolean CheckModul(UniarchModulInternal modul)
        {
            if (((modul != UniarchModulInternal.UC) && ((int)modul != 0)))
            {
                return false;
            }

            return true;
        }
    }
}
