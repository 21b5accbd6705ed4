/*
 * Lets a workflow register a field-entry step for an external user. At validation, CacheMetadata
 * rejects an empty FeldName. At run time Execute reads the workflow's system data and opens an
 * ODBC connection with its connection string. It then passes the field name, the execution type
 * and a fresh GUID to CWFDataHelper.SetWorkflowStep. The activity creates no bookmark, so it
 * completes as soon as Execute returns.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using Types;
using System.Data.Odbc;
using System.Activities.Statements;
using Dralalio.Context;
using UAManagement.Logging;
using UAManagement.Fibu;
using UAManagement.Viewer;
using UAManagement.Email;
using UAManagement.Helpers;
using common_cs.WFJobManagment;
using UAManagement.Jobs;

namespace ActivityLib.Externe
{
    [ToolboxBitmap(typeof(ExternFieldInput), "ua30w_klein.bmp")]
    [Designer(typeof(ExternFieldInputDesigner))]
    public sealed class ExternFieldInput : NativeActivity
    {
        [Browsable(false), RequiredArgument]
        public string FeldName { get; set; }

        [Browsable(false), RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

        public ExternFieldInput()
            : base()
        {
            this.DisplayName = "Externer Benutzer FeldEingabe";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // CacheMetadata runs when the workflow is prepared or validated, so an empty field
            // name is reported there and the activity never starts with one.
            if (string.IsNullOrEmpty(FeldName)) 
            {
                metadata.AddValidationError(string.Format("{0} : {1}.", this.DisplayName, Resource.RS_Feld_Empty ));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            string sFeldName = FeldName;
            // The "N" format gives 32 hex digits with no hyphens; a new value is made on every
            // execution.
            string sTemp = System.Guid.NewGuid().ToString("N");            
            ExecutionType execType = ExecutionTyp;

            CWFData wfData = CWFDataHelper.GetSystemVar(context);

            // With no system data the activity does nothing and completes normally.
            if (wfData != null)
            {                    
                using (OdbcConnection conn = new OdbcConnection(wfData.UnidesConnStr))
                {
                    try
                    {
                        // If Open throws, the error is dropped and SetWorkflowStep still receives
                        // the connection, whatever its state.
                        conn.Open();
                    }
                    catch (Exception)
                    {
                    }
                    // The user argument is "E:" followed by ExternUserID, the same form ExternUser
                    // uses when it deletes an invited-user entry after a timeout.
                    CWFDataHelper.SetWorkflowStep(context, wfData, "E:" + wfData.ExternUserID, sFeldName, 0, sTemp, execType, conn);
                }
            }

        }

    }
}
