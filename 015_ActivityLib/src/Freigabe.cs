/*
 * Waits for an internal user's approval and yields a boolean. Execute resolves Kuerzel, replacing
 * SYSTEMVAR.ABSENDER with the workflow's sender. It invites that user, checks that the instance
 * store is reachable, and creates a bookmark named approveWaitFor_ plus the resolved Kuerzel. The
 * host resumes that bookmark with the answer, and OnReadComplete turns it into Result and emits a
 * tracking record. No timer is registered, so the wait has no deadline.
 */
using System;
using System.Activities;
using System.Activities.Presentation.PropertyEditing;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.ComponentModel;
using System.Activities.Statements;
using Types;
using System.Collections.ObjectModel;
using UAManagement.Logging;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.Activities.Tracking;
namespace ActivityLib
{     
    [ToolboxBitmap(typeof(Freigabe), "Resources.ua30w_klein.bmp")]
    [Designer(typeof(FreigabeDesigner))]
    public class Freigabe : NativeActivity<bool>     
    {

        [Browsable(false), RequiredArgument]
        public string Kuerzel { get; set; }               

        [Browsable(false)]
        public UAManagement.FENSAREX.UserInfo Description { get; set; }        

        public Freigabe()
            : base()
        {
            this.DisplayName = "Warten auf Freigabe";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata) 
        { 
            base.CacheMetadata(metadata);            

            if (string.IsNullOrEmpty(Kuerzel)) 
            {
                metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, Resource.RS_Kuerzel_Empty ));
            }           
            if (this.Result == null)
            {
                metadata.AddValidationError(string.Format("Freigabe Ergebnis nicht gesetzt."));
            }

        }

        protected override void Execute(NativeActivityContext context)
        {
            string sKuerzel = Kuerzel;            
            string sTemp = System.Guid.NewGuid().ToString("N");

            Console.WriteLine("Warte auf Antwort von : {0}", sKuerzel);
            
            // CacheMetadata already rejects an empty Kuerzel at validation; this repeats the check
            // at run time.
            if (sKuerzel == string.Empty)
            {                
                throw new Exception("Kuerzel wurde nicht angegeben.");                
            }

            CWFData wfData = CWFDataHelper.GetSystemVar(context);            
            OdbcConnection uniicon = new OdbcConnection(wfData.UnidesConnStr);

            try
            {
                // An Open failure is only written to the console, and InviteUser below still
                // receives the connection.
                uniicon.Open();
            }
            catch(Exception ex)
            {
                Console.WriteLine("Freigabe Exception : " + ex.ToString());
            }


            // The match ignores case, so "systemvar.absender" is also replaced; the bookmark then
            // uses the sender's name.
            if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
            {
                sKuerzel = wfData.Absender;
            }

            if (!CWFDataHelper.InviteUser(context, sKuerzel, sTemp, "Genehmigung", string.Empty, string.Empty, CONTAINERTYPE.USER, uniicon))
            {
                throw new Exception(String.Format("Benutzer \"{0}\" konnte nicht eingeladen werden.", sKuerzel));
            }
            // The store is checked after the invite and before the bookmark; on failure the
            // activity logs the problem and throws without ever going idle.
            if (!CWFDataHelper.CheckInstanceStoreConnectivity())
            {
                LogPool.Get(ProductName.WFConsole).WriteLogEntry(LogEntryType.Failure, string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", context.WorkflowInstanceId.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\ApproveService.config"));
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId.ToString(), sKuerzel));
            }
            // The host must resume the workflow with exactly this name, including the resolved
            // Kuerzel.
            context.CreateBookmark("approveWaitFor_" + sKuerzel, OnReadComplete);

            // The connection is closed before the workflow idles; OnReadComplete does not use it.
            if (uniicon.State == System.Data.ConnectionState.Open)
            {
                uniicon.Close();
            }
            
            Console.WriteLine("DbEintrag :  WFInvitedUser\n\tWorkflow Id : {0}\n\tUser : {1}\n", context.WorkflowInstanceId.ToString(), sKuerzel);

            return;

        }
        private void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            // Convert.ToBoolean maps null to false, "true" in any case to true and a number to
            // true when it is nonzero; any other string throws FormatException.
            bool bResult = System.Convert.ToBoolean(state);
            CustomTrackingRecord rec = new CustomTrackingRecord("SetDataFromFreigabe");
            // Result is recorded as the string "True" or "False".
            rec.Data.Add("Result", bResult.ToString());
            context.Track(rec);
            context.SetValue(this.Result, bResult);

        }

        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// A new collection holding 1 through 30 is built on every call.
        /// </summary>
        public ObservableCollection<int> GetStackIds()
        {
            ObservableCollection<int> stackIds = new ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
                stackIds.Add(i);
            return stackIds;
        }

        

    }     
}
