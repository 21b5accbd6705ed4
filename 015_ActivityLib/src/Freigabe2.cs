/*
 * Workflow activity that suspends the workflow until one user answers an approval and returns that
 * answer as its bool result. Execute resolves the abbreviation, replacing SYSTEMVAR.ABSENDER with
 * the workflow's sender, and invites the user through CWFDataHelper over an ODBC connection. It
 * then checks that the instance store is reachable and creates a bookmark named approveWaitFor_
 * followed by the abbreviation. When the host resumes that bookmark, OnReadComplete converts the
 * passed state to bool, emits a tracking record and stores the value in Result. CanInduceIdle
 * returns true so the workflow may go idle while the bookmark is open.
 */
using System;
using System.Activities;
using System.Drawing;
using Types;
using System.Activities.Statements;
using Dralalio;
using System.Data.Odbc;
using System.Data;
using System.Activities.Tracking;
using System.Activities.Hosting;
using UAManagement;
using System.ComponentModel;
using UAManagement.Logging;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(Freigabe), "Resources.ua30w_klein.bmp")]
    [Designer(typeof(FreigabeDesigner2))]
    public class Freigabe2 : NativeActivity<bool>
    {
        /// <summary>
        /// Kürzel
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }

        /// <summary>
        /// Freigabe
        /// </summary>
        public Freigabe2()
        {
            this.DisplayName = "Warten auf Freigabe";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // Design-time validation reports an error for a null or empty Kuerzel and for an
            // unbound Result, so the activity is flagged until both are set.
            if (string.IsNullOrEmpty(this.Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, Resource.RS_Kuerzel_Empty));
            }
            if (this.Result == null)
            {
                metadata.AddValidationError(string.Format("Freigabe Ergebnis nicht gesetzt."));
            }
        }

        /// <summary>
        /// Ablauf
        /// </summary>
        /// <param name="context"></param>
        protected override void Execute(NativeActivityContext context)
        {
            string sKuerzel = Kuerzel;
            // The "N" format gives 32 hex digits without dashes. The value is passed on to
            // InviteUser.
            string username = Guid.NewGuid().ToString("N");

            Console.WriteLine("Warte auf Antwort von : {0}", sKuerzel);
            // This run-time guard checks only the empty string. Null is already reported by the
            // IsNullOrEmpty check in CacheMetadata.
            if (sKuerzel == string.Empty)
            {
                throw new Exception("Kuerzel wurde nicht angegeben.");
            }

            CWFData data = CWFDataHelper.GetSystemVar(context);
            OdbcConnection unidesConn = new OdbcConnection(data.UnidesConnStr);
            // A failed Open is only written to the console. InviteUser still receives the
            // connection in whatever state it is in.
            try
            {
                unidesConn.Open();
            }
            catch (Exception e) { Console.WriteLine("Freigabe Exception : " + e.ToString()); }
            // The comparison uses ToUpper, so the placeholder in any casing is replaced by the
            // sender stored in the workflow's system data.
            if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
            {
                sKuerzel = data.Absender;
            }
            if(!CWFDataHelper.InviteUser(context, sKuerzel, username, "Genehmigung", string.Empty, string.Empty, CONTAINERTYPE.USER, unidesConn))
            {
                throw new Exception(string.Format("Benutzer \"{0}\" konnte nicht eingeladen werden.", sKuerzel));
            }

            // Persistenter Speicher Test
            if (!CWFDataHelper.CheckInstanceStoreConnectivity())
            {
                // The store check runs after the invitation. On failure the user has already been
                // invited but no bookmark exists. The critical log entry names the
                // ApproveService.config path under CommonApplicationData.
                string info =
                    string.Format("InstanzId : {0}\n\n", context.WorkflowInstanceId) +
                    string.Format("Fehler beim Zugriff auf den persistenten Speicher. \n\n") +
                    string.Format("Details : \n" +
                        "Bitte überprüfen Sie die {0} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config");
                LogPool.Get(ProductName.ActivityLib).WriteLogEntry(LogEntryType.Critical, info);
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId, sKuerzel));
            }

            // The bookmark name uses the resolved abbreviation, so the host must resume it under
            // the real user rather than the placeholder. For example, Kuerzel "ABC" gives
            // approveWaitFor_ABC.
            context.CreateBookmark("approveWaitFor_" + sKuerzel, new BookmarkCallback(this.OnReadComplete));
            if (unidesConn.State == ConnectionState.Open)
            {
                unidesConn.Close();
            }
            Console.WriteLine("DbEintrag :  WFInvitedUser\n\tWorkflow Id : {0}\n\tUser : {1}\n", context.WorkflowInstanceId, sKuerzel);
        }

        /// <summary>
        /// RÜckgabe
        /// </summary>
        /// <param name="context"></param>
        /// <param name="bookmark"></param>
        /// <param name="state"></param>
        private void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            // Convert.ToBoolean accepts a bool or text such as "True" or "false", and a null state
            // converts to false.
            bool Value = System.Convert.ToBoolean(state);
            // The tracking record SetDataFromFreigabe carries the answer as text under the key
            // Result before the value is written to the activity's Result.
            CustomTrackingRecord tr = new CustomTrackingRecord("SetDataFromFreigabe");
            tr.Data.Add("Result", Value.ToString());
            context.Track(tr);
            context.SetValue(Result, Value);
        }

        protected override bool CanInduceIdle
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the integers 1 through 30 in ascending order, 30 items in all.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> GetStackIds()
        {
            System.Collections.ObjectModel.ObservableCollection<int> lstStackIds = new System.Collections.ObjectModel.ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                lstStackIds.Add(i);
            }
            return lstStackIds;
        }
    }
}
