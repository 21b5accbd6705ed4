/*
 * Copies values stored for a group in the WFSTEPS table into the running workflow's variables and
 * removes the rows it consumes. Execute looks up rows for the current workflow instance, document
 * and the key "G:" plus Gruppe. It matches each row's field name to a variable in the data
 * context, converts the value by the field's ART code and deletes the copied row through a second
 * connection. A separate query then fetches the first ART 101 row and hands its value to
 * CWFDataHelper. The converted values are sent as one custom tracking record.
 */
using System;
using System.Activities;
using System.Linq;
using System.Data.Odbc;
using System.ComponentModel;
using Types;
using System.Activities.Tracking;
using System.Activities.Hosting;
using Dralalio.ApproveService;
using System.Drawing;

namespace ActivityLib
{
    /// <summary>
    /// Workflow activity with its toolbox icon resource and designer; it keeps no state between
    /// runs beyond the Gruppe property.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(SetGroupInput), "ua30w_klein.bmp")]
    [Designer(typeof(SetGroupInputDesigner))]
    public class SetGroupInput : NativeActivity
    {
        /// <summary>
        /// Group name set through the designer and hidden from the property grid; Execute prefixes
        /// it with "G:" to form the KUERZEL key.
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        /// <summary>
        /// Sets the name shown in the designer and in validation messages.
        /// </summary>
        public SetGroupInput()
            : base()
        {
            this.DisplayName = "Gruppen Datenübernahme";
        }

        /// <summary>
        /// Adds a validation error when Gruppe is null or empty, formatted as "DisplayName :
        /// message", so the workflow cannot start without a group.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Gruppe muss angegeben sein.
            if (string.IsNullOrEmpty(this.Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Gruppe_Empty));
            }
        }

        /// <summary>
        /// Runs synchronously: reads the rows, assigns the variables, deletes the rows and tracks
        /// the result, all in one call.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            string user = this.Gruppe;
            // Supplies the ODBC connection string and the document GUID used as the DOC_ID filter.
            CWFData systemVar = Types.CWFDataHelper.GetSystemVar(context);

            // For example, Gruppe "Einkauf" gives the key "G:Einkauf".
            user = "G:" + user;

            // UniDes connection
            OdbcConnection conn1 = new OdbcConnection(systemVar.UnidesConnStr);
            // A second connection is opened so the deletes do not run on conn1 while its reader is
            // still open.
            OdbcConnection conn2 = new OdbcConnection(systemVar.UnidesConnStr);
            try
            {
                conn1.Open();
                conn2.Open();
            }
            catch (Exception)
            {
            }

            // Rows are selected by instance, document and key, ordered by ASK; the LEFT JOIN
            // supplies the variable NAME and the ART type code.
            String queryString0 = "SELECT WFDataFields.NAME , WFSteps.DF_ID, WFDataFields.ART, WFSteps.WF_ID, WFSteps.KUERZEL, WFSteps.ASK, WFSteps.DOC_ID, WFSteps.DF_VALUE, WFSteps.TIME_STAMP, WFSteps.TEMPLATE_ID, WFSteps.STACKID   FROM WFSTEPS\r\n                                LEFT JOIN WFDataFields\r\n                                ON WFDataFields.SYS_ID = WFSteps.DF_ID\r\n                                WHERE WF_ID = ?\r\n                                AND DOC_ID = ?  AND KUERZEL=? ORDER BY WFSteps.ASK";

            OdbcCommand command0 = new OdbcCommand(queryString0, conn1);

            // ODBC binds "?" markers by position, so the parameters must be added in the order
            // WF_ID, DOC_ID, KUERZEL.
            command0.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
            command0.Parameters.AddWithValue("", systemVar.DocumentGuid);
            command0.Parameters.AddWithValue("", user);
            OdbcDataReader dr0 = command0.ExecuteReader();
            // Collects every assigned value under its variable name; a later row for the same name
            // overwrites the earlier entry.
            CustomTrackingRecord customRecord = new CustomTrackingRecord("SetDataFromGroup");
            while (dr0.Read())
            {
                // Each row is checked against every data-context property. A row whose NAME
                // matches no property is neither assigned nor deleted.
                foreach (PropertyDescriptor pd in context.DataContext.GetProperties())
                {
                    if (pd.Name.Equals(dr0["NAME"].ToString()))
                    {
                        String art = dr0["ART"].ToString();

                        switch (art)
                        {
                            // Code 4 has no body of its own and is handled like 11, 9 and 10: the
                            // value is assigned as a string.
                            case "4":		//check 

                            case "11":
                            case "9":
                            case "10":
                                pd.SetValue(context.DataContext, dr0["DF_VALUE"].ToString());
                                customRecord.Data[pd.Name] = dr0["DF_VALUE"].ToString();

                                // The delete filters on WF_ID, DF_ID and KUERZEL but not DOC_ID,
                                // so it removes every row for that field and key in this instance.
                                OdbcCommand command1 = new OdbcCommand("", conn2);
                                command1.CommandText = "delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?";
                                command1.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                command1.Parameters.AddWithValue("", dr0["DF_ID"].ToString());
                                command1.Parameters.AddWithValue("", user);
                                command1.ExecuteNonQuery();
                                break;

                            // An unparsable value leaves df_int at 0 because TryParse writes 0 on
                            // failure; for example, "abc" gives 0.
                            case "6":		//check 
                                int df_int = 0;
                                int.TryParse(dr0["DF_VALUE"].ToString(), out df_int);
                                pd.SetValue(context.DataContext, df_int);
                                customRecord.Data[pd.Name] = df_int;

                                OdbcCommand command11 = new OdbcCommand("", conn2);
                                command11.CommandText = "delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?";
                                command11.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                command11.Parameters.AddWithValue("", dr0["DF_ID"].ToString());
                                command11.Parameters.AddWithValue("", user);
                                command11.ExecuteNonQuery();

                                break;

                            // Codes 7 and 14 share the date conversion.
                            case "7": 

                            case "14": 
                                DateTime df_date = DateTime.Now;
                                // TryParse always assigns df_date; an unparsable value yields
                                // DateTime.MinValue.
                                DateTime.TryParse(dr0["DF_VALUE"].ToString(), out df_date);
                                pd.SetValue(context.DataContext, df_date);
                                customRecord.Data[pd.Name] = df_date;

                                OdbcCommand command20 = new OdbcCommand("", conn2);
                                command20.CommandText = "delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?";
                                command20.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                command20.Parameters.AddWithValue("", dr0["DF_ID"].ToString());
                                command20.Parameters.AddWithValue("", user);
                                command20.ExecuteNonQuery();

                                break;

                            // Parsed with float.TryParse using the current culture; a failure
                            // gives 0.
                            case "5": 
                                float df_decimal = 0;
                                float.TryParse(dr0["DF_VALUE"].ToString(), out df_decimal);
                                pd.SetValue(context.DataContext, df_decimal);
                                customRecord.Data[pd.Name] = df_decimal;

                                OdbcCommand command2 = new OdbcCommand("", conn2);
                                command2.CommandText = "delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?";
                                command2.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                command2.Parameters.AddWithValue("", dr0["DF_ID"].ToString());
                                command2.Parameters.AddWithValue("", user);
                                command2.ExecuteNonQuery();

                                break;

                            // The row is deleted without assigning any variable or adding a
                            // tracking entry.
                            case "100": // Objekt
                                //Datenbankwerte aus Tabelle entfernen
                                OdbcCommand command21 = new OdbcCommand("", conn2);
                                command21.CommandText = "delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?";
                                command21.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                command21.Parameters.AddWithValue("", dr0["DF_ID"].ToString());
                                command21.Parameters.AddWithValue("", user);
                                command21.ExecuteNonQuery();

                                break;


                            // Other ART codes leave both the variable and the row unchanged.
                            default:
                                break;
                        }
                    }

                }
            }

            // The reader is closed before conn1 runs the next query and before it is passed to the
            // helper.
            if (dr0.IsClosed == false)
            {
                dr0.Close();
            }

            // 101 steht für Workflowhauptfeld
            String queryString3 = "SELECT WFDataFields.NAME , WFSteps.DF_ID, WFDataFields.ART, WFSteps.WF_ID, WFSteps.KUERZEL, WFSteps.ASK, WFSteps.DOC_ID, WFSteps.DF_VALUE, WFSteps.TIME_STAMP, WFSteps.TEMPLATE_ID, WFSteps.STACKID   FROM WFSTEPS\r\n                                LEFT JOIN WFDataFields\r\n                                ON WFDataFields.SYS_ID = WFSteps.DF_ID\r\n                                WHERE WF_ID = ? AND WFDataFields.ART = 101 \r\n                                AND DOC_ID = ?  AND KUERZEL=?  ORDER BY WFSteps.ASK";

            // Only the first row of this result is used, even if several match.
            OdbcCommand command3 = new OdbcCommand(queryString3, conn1);
            command3.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
            command3.Parameters.AddWithValue("", systemVar.DocumentGuid);
            command3.Parameters.AddWithValue("", user);
            dr0 = command3.ExecuteReader();

            bool hasWfData = false;
            String wfMainValueString = string.Empty;
            if (dr0.Read())
            {
                hasWfData = true;
                wfMainValueString = dr0["DF_VALUE"].ToString();
            }

            if (dr0.IsClosed == false)
            {
                dr0.Close();
            }

            // The helper receives conn1, which is still open at this point, and is called only
            // when an ART 101 row was found.
            if (hasWfData)
                CWFDataHelper.SetWFMainValues2Workflow(context, wfMainValueString, conn1);

            // Wenn Felder gefüllt , zuweisen und ins tracing senden.
            if (customRecord.Data.Count > 0)
                context.Track(customRecord);

            // Both connections are closed on normal completion; an exception thrown earlier skips
            // these lines.
            if (conn1.State == System.Data.ConnectionState.Open) conn1.Close();
            if (conn2.State == System.Data.ConnectionState.Open) conn2.Close();
        }

        /// <summary>
        /// Returning true allows this activity to let the workflow go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a new collection of the integers 1 to 30 on each call; for example, the first
        /// entry is 1 and the last is 30.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetStackIds()
        {
            System.Collections.ObjectModel.ObservableCollection<int> stackids = new System.Collections.ObjectModel.ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                stackids.Add(i);
            }
            return stackids;
        }
    }
}
