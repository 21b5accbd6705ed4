/*
 * Copies values that an external user entered from the WFSTEPS table into the variables of the
 * running workflow, then removes each consumed row. Execute reads the system variables from the
 * context and queries the rows for this workflow instance, document and user. For each row it
 * looks for a workflow variable with the same name as the joined data field. Depending on the
 * field's type code, the value is converted and assigned, and a delete on a second connection
 * removes the step rows for that field. Rows with no matching variable or an unlisted type code
 * stay in the table.
 */
namespace ActivityLib.Externe
{
    using System;
    using System.Activities;
    using System.Activities.Presentation.Metadata;
    using System.ComponentModel;
    using System.Drawing;

    using Types;

    /// <summary>
    /// Sets the toolbox icon and the custom designer for the activity. It does all its work
    /// synchronously inside Execute and schedules no children.
    /// </summary>
    [ToolboxBitmap(typeof(ExternUserSetUserInput), "ua30w_klein.bmp")]
    [Designer(typeof(ExternUserSetUserInputDesigner))]
    public class ExternUserSetUserInput : NativeActivity
    {
        public ExternUserSetUserInput()
        {
            DisplayName = "Externer Benutzer Datenübernahme";
        }

        /// <summary>
        /// Runs the whole transfer in one call. The reader and both connections are opened and
        /// closed within it, so nothing stays open between executions.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            // The system variable supplies the connection string, the document GUID and the
            // external user ID that scope every query below.
            CWFData systemVar = CWFDataHelper.GetSystemVar(context);

            // Rows written for an external user carry this key, used both to select and to delete.
            // For example, user ID 42 gives "E:42".
            string ext = "E:" + systemVar.ExternUserID;

            System.Data.Odbc.OdbcConnection Con;
            Con = new System.Data.Odbc.OdbcConnection(systemVar.UnidesConnStr);

            // A second connection is kept for the deletes because the first one stays busy with
            // the open reader for the whole loop.
            System.Data.Odbc.OdbcConnection Con2;
            Con2 = new System.Data.Odbc.OdbcConnection(systemVar.UnidesConnStr);

            try
            {
                Con.Open();
                Con2.Open();
            }
            catch (Exception )
            {
            }
            // ODBC uses positional ? markers, so the three parameters must be added in the order
            // WF_ID, DOC_ID, KUERZEL. The left join supplies NAME and ART. Ordering by ASK means
            // that if two rows carry the same name, the later one overwrites the earlier value.
            System.Data.Odbc.OdbcCommand oCmd = new System.Data.Odbc.OdbcCommand(@"SELECT WFDataFields.NAME , WFSteps.DF_ID, WFDataFields.ART, WFSteps.WF_ID, WFSteps.KUERZEL, WFSteps.ASK, WFSteps.DOC_ID, WFSteps.DF_VALUE, WFSteps.TIME_STAMP, WFSteps.TEMPLATE_ID, WFSteps.STACKID   FROM WFSTEPS
                                LEFT JOIN WFDataFields
                                ON WFDataFields.SYS_ID = WFSteps.DF_ID
                                WHERE WF_ID = ?
                                AND DOC_ID = ?  AND KUERZEL=? ORDER BY WFSteps.ASK", Con);
            oCmd.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
            oCmd.Parameters.AddWithValue(string.Empty, systemVar.DocumentGuid);
            oCmd.Parameters.AddWithValue(string.Empty, ext);

            System.Data.Odbc.OdbcDataReader odr = null;
            try
            {
            odr = oCmd.ExecuteReader();

            while (odr.Read())
            {
                // Each row is compared against every workflow variable by exact, case-sensitive
                // name.
                foreach (PropertyDescriptor currentProp in context.DataContext.GetProperties())
                {
                    if (currentProp.Name.Equals(odr["NAME"].ToString()))
                    {
                        string svar = odr["ART"].ToString();
                        switch (svar)
                        {
                            case "4": // String
                            case "11": //Combo
                            case "9": // email
                            case "10": // link
                                {
                                    // Text-like types are assigned unchanged as strings.
                                    currentProp.SetValue(context.DataContext, odr["DF_VALUE"].ToString());

                                    // The delete is keyed on instance, field and user but not on
                                    // the document, so it removes all rows for that field and user
                                    // within this workflow instance. It runs on Con2 while the
                                    // reader on Con is still positioned on the current row.
                                    System.Data.Odbc.OdbcCommand oCmdW = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", Con2);
                                    oCmdW.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, odr["DF_ID"].ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, ext);
                                    oCmdW.ExecuteNonQuery();
                                }
                                break;
                            case "6":  //INT
                                {
                                    int res;
                                    // A value that does not parse leaves res at 0, so "12a"
                                    // assigns 0, and the row is still deleted.
                                    int.TryParse(odr["DF_VALUE"].ToString(), out res);
                                    currentProp.SetValue(context.DataContext, res);

                                    System.Data.Odbc.OdbcCommand oCmdW = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", Con2);
                                    oCmdW.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, odr["DF_ID"].ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, ext);
                                    oCmdW.ExecuteNonQuery();
                                }
                                break;
                            case "7": //Date
                            case "14":
                                {
                                    DateTime res = System.DateTime.Now;
                                    // The text is parsed with the current culture's date format.
                                    DateTime.TryParse(odr["DF_VALUE"].ToString(), out res);
                                    currentProp.SetValue(context.DataContext, res);

                                    System.Data.Odbc.OdbcCommand oCmdW = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", Con2);
                                    oCmdW.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, odr["DF_ID"].ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, ext);
                                    oCmdW.ExecuteNonQuery();
                                }
                                break;
                            case "5":
                                { //float
                                    float res;
                                    // Parsing also follows the current culture, so whether "1,5"
                                    // or "1.5" is read as one and a half depends on the server
                                    // settings; an unparseable value gives 0.
                                    float.TryParse(odr["DF_VALUE"].ToString(), out res);
                                    currentProp.SetValue(context.DataContext, res);

                                    System.Data.Odbc.OdbcCommand oCmdW = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", Con2);
                                    oCmdW.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, odr["DF_ID"].ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, ext);
                                    oCmdW.ExecuteNonQuery();
                                }
                                break;
                            // Images assign nothing to the variable; the row is only removed.
                            case "100": //Image
                                {
                                    System.Data.Odbc.OdbcCommand oCmdW = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", Con2);
                                    oCmdW.Parameters.AddWithValue(string.Empty, context.WorkflowInstanceId.ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, odr["DF_ID"].ToString());
                                    oCmdW.Parameters.AddWithValue(string.Empty, ext);
                                    oCmdW.ExecuteNonQuery();
                                }
                                break;
                        }
                    }
                }
            }
            }
            finally
            {
            // Cleanup runs on every path, so reader and connections are closed even after an
            // exception.
            if (odr != null && !odr.IsClosed)
            {
                odr.Close();
            }

            // Each connection is closed only if it actually reached the Open state.
            if (Con.State == System.Data.ConnectionState.Open) Con.Close();
            if (Con2.State == System.Data.ConnectionState.Open) Con2.Close();
            }
        }
    }
}
