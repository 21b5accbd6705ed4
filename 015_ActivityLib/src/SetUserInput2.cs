/*
 * Reads the values a user or the workflow's sender has stored as steps for this workflow instance
 * and document, and copies them into the matching workflow variables. Each copied row is then
 * deleted. Kuerzel names the user; the literal "SYSTEMVAR.ABSENDER" is replaced by the sender from
 * the system variable set. Rows are read on one ODBC connection while deletes run on a second, so
 * both can be active at once. A later query looks for a view-type row; if one exists, its value
 * drives CWFDataHelper.SetWFMainValues2Workflow on the first connection.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace ActivityLib
{
    #region Custom Activity-Icon for ToolBox
    [ToolboxBitmap(typeof(SetUserInput),
    "ua30w_klein.bmp")]
    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    [System.ComponentModel.Designer(typeof(SetUserInputDesigner2))]
    #endregion
    public class SetUserInput2 : NativeActivity
    {
        #region Properties

        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }


        #endregion

        #region Constructor

        public SetUserInput2()
        {
            DisplayName = "Datenübernahme";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// An empty Kuerzel becomes a validation error in the designer.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Kuerzel_Empty));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            string username = Kuerzel;
            string strThisStepGuid = Guid.NewGuid().ToString("N");




            Types.CWFData sysVarSet = Types.CWFDataHelper.GetSystemVar(context);

            // The comparison ignores case, so "SystemVar.Absender" also switches to
            // sysVarSet.Absender.
            if (username.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                username = sysVarSet.Absender;

            #region DB-Connection
            System.Data.Odbc.OdbcConnection dblocalDataProvider = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
            // The second connection carries the deletes while reader2 keeps the first one busy.
            System.Data.Odbc.OdbcConnection dblocalDataProvider2 = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
            try
            {
                dblocalDataProvider.Open();
                dblocalDataProvider2.Open();
            }
            catch (Exception e)
            {
            }

            #endregion

            #region ALTE WFSTEPS bestimmten Benutzer löschen

            System.Data.Odbc.OdbcDataReader reader2 = null;
            #region betrifft Eintrag
            // The LEFT JOIN supplies each step's field NAME and ART type code; rows come back in
            // ASK order.
            System.Data.Odbc.OdbcCommand cmd2 = new System.Data.Odbc.OdbcCommand(@"SELECT WFDataFields.NAME , WFSteps.DF_ID, WFDataFields.ART, WFSteps.WF_ID, WFSteps.KUERZEL, WFSteps.ASK, WFSteps.DOC_ID, WFSteps.DF_VALUE, WFSteps.TIME_STAMP, WFSteps.TEMPLATE_ID, WFSteps.STACKID   FROM WFSTEPS
                                LEFT JOIN WFDataFields
                                ON WFDataFields.SYS_ID = WFSteps.DF_ID
                                WHERE WF_ID = ?
                                AND DOC_ID = ?  AND KUERZEL=? ORDER BY WFSteps.ASK", dblocalDataProvider);
            // ODBC binds "?" placeholders by position, so these three AddWithValue calls must stay
            // in the order WF_ID, DOC_ID, KUERZEL.
            cmd2.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
            cmd2.Parameters.AddWithValue("", sysVarSet.DocumentGuid);
            cmd2.Parameters.AddWithValue("", username);


            reader2 = cmd2.ExecuteReader();
            string strName = string.Empty;

            while (reader2.Read())
            {
                // For every row, all workflow variables are scanned and the one whose name matches
                // NAME exactly, including case, receives the value.
                foreach (System.ComponentModel.PropertyDescriptor descriptor in context.DataContext.GetProperties())
                {

                    if (descriptor.Name.Equals(reader2["NAME"].ToString()))
                    {
                        string arttype = reader2["ART"].ToString();
                        switch (arttype)
                        {
                            // These codes store the raw DF_VALUE text unchanged.
                            case "4":
                            case "11":
                            case "9":
                            case "10":
                                descriptor.SetValue(context.DataContext, reader2["DF_VALUE"].ToString());
                                break;
                            case "6": // Integer
                                int iNumber = 0;
                                // TryParse leaves 0 when the text does not parse, e.g. "12a" is
                                // stored as 0.
                                int.TryParse(reader2["DF_VALUE"].ToString(), out iNumber);
                                descriptor.SetValue(context.DataContext, iNumber);
                                break;
                            case "7":
                            case "14": // Datum
                                DateTime dtDate = DateTime.Now;
                                // When parsing fails, TryParse sets dtDate to DateTime.MinValue,
                                // overwriting the Now initializer.
                                DateTime.TryParse(reader2["DF_VALUE"].ToString(), out dtDate);

                                descriptor.SetValue(context.DataContext, dtDate);
                                break;
                            case "5":
                                float iNumber2 = 0.0f;
                                // The value is parsed with the current culture, and 0 is used when
                                // parsing fails.
                                float.TryParse(reader2["DF_VALUE"].ToString(), out iNumber2);

                                descriptor.SetValue(context.DataContext, iNumber2);
                                break;
                            // Code 100 sets no variable, but it still breaks to the delete below,
                            // so its row is removed.
                            case "100":
                                break;
                            default:
                                // For any other code, continue moves on to the next variable and
                                // skips the delete, so that row stays in WFSTEPS.
                                continue;
                        }

                        // The delete matches instance, field and user only, so it removes every
                        // row of that field for this user in the instance, whatever its DOC_ID.
                        System.Data.Odbc.OdbcCommand cmdDelete = new System.Data.Odbc.OdbcCommand(@"delete from  WFSTEPS  WHERE WF_ID = ?  AND DF_ID =  ? AND KUERZEL = ?", dblocalDataProvider2);
                        cmdDelete.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                        cmdDelete.Parameters.AddWithValue("", reader2["DF_ID"].ToString());
                        cmdDelete.Parameters.AddWithValue("", username);
                        cmdDelete.ExecuteNonQuery();
                    }
                }
            }

            if (reader2.IsClosed == false)
                reader2.Close();
            #endregion

            #endregion

            #region WFDisplayTYP holen mit der  Benutzer-Login-Infos
            System.Data.Odbc.OdbcDataReader reader3 = null;

            // Same lookup, limited to rows whose field type code is 101.
            System.Data.Odbc.OdbcCommand cmd3 = new System.Data.Odbc.OdbcCommand(@"SELECT WFDataFields.NAME , WFSteps.DF_ID, WFDataFields.ART, WFSteps.WF_ID, WFSteps.KUERZEL, WFSteps.ASK, WFSteps.DOC_ID, WFSteps.DF_VALUE, WFSteps.TIME_STAMP, WFSteps.TEMPLATE_ID, WFSteps.STACKID   FROM WFSTEPS
                                LEFT JOIN WFDataFields
                                ON WFDataFields.SYS_ID = WFSteps.DF_ID
                                WHERE WF_ID = ? AND WFDataFields.ART = 101 
                                AND DOC_ID = ?  AND KUERZEL=?  ORDER BY WFSteps.ASK", dblocalDataProvider);

            cmd3.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
            cmd3.Parameters.AddWithValue("", sysVarSet.DocumentGuid);
            cmd3.Parameters.AddWithValue("", username);

            reader3 = cmd3.ExecuteReader();

            Boolean isSetWFMainValue = false;
            string strWFMView = string.Empty;

            // Only the first such row, by ASK order, is used.
            if (reader3.Read())
            {
                isSetWFMainValue = true;
                strWFMView = reader3["DF_VALUE"].ToString();
            }

            if (reader3.IsClosed == false)
                reader3.Close();
            #endregion

            #region WFMainValues an das Workflow 
            if (isSetWFMainValue)
            {
                // Runs on the first connection, which is still open at this point.
                Types.CWFDataHelper.SetWFMainValues2Workflow(context, strWFMView, dblocalDataProvider);
            }
            #endregion


            #region Connection schließen
            if (dblocalDataProvider.State == System.Data.ConnectionState.Open)
                dblocalDataProvider.Close();

            if (dblocalDataProvider2.State == System.Data.ConnectionState.Open)
                dblocalDataProvider2.Close();

            #endregion


        }
        /// <summary>
        /// Can activity idle within state functions
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }


        #region Custom Activity-Designer for WorkflowDesigner

        /// <summary>
        /// Returns a new collection holding 1 through 30 on every call.
        /// </summary>
        public ObservableCollection<int> GetStackIds()
        {

            ObservableCollection<int> newStackIds = new ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                newStackIds.Add(i);
            }
            return newStackIds;
        }

        #endregion

        #endregion
    }

}
