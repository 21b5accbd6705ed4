/*
 * Workflow activity that invites a group to acknowledge something and then suspends the workflow
 * until the host answers. Execute opens an ODBC connection and invites the group through
 * CWFDataHelper.InviteUser as a group container. It then verifies that the instance store is
 * reachable and creates a bookmark named after the group. When the host resumes that bookmark,
 * OnReadComplete converts the payload to a bool, sends it in a custom tracking record and stores
 * it as the activity's Result.
 */
using System;
using System.Activities;
using System.Data.Odbc;
using Types;
using System.Drawing;
using System.ComponentModel;
using UAManagement.Logging;
using System.Activities.Tracking;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(GruppenKenntnisnahme), "Resources.ua30w_klein.bmp")]
    [Designer(typeof(GruppenKenntnisnahmeDesigner))]
    public class GruppenKenntnisnahme : NativeActivity<bool>
    {
        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        public GruppenKenntnisnahme()
            : base()
        {
            this.DisplayName = "Warten auf Gruppen-Kenntnisnahme";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Gruppe muss angegeben sein.
            if (string.IsNullOrEmpty(this.Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Gruppe_Empty));
            }

            // Result muss angegeben sein.
            if (this.Result == null)
            {
                // Result must be bound because OnReadComplete writes the acknowledgement into it;
                // an unbound Result fails validation here.
                metadata.AddValidationError(string.Format("Gruppe-Kenntnisnahme Ergebnis nicht gesetzt."));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            string user = this.Gruppe;
            string instId = Guid.NewGuid().ToString("N");

            Console.WriteLine("Warte auf Gruppen-Kenntnisnahme von : {0}", user);

            // Only the empty string is rejected at run time; a null Gruppe is already stopped by
            // the validation in CacheMetadata.
            if (user == string.Empty)
            {
                throw new Exception("Gruppe wurde nicht angegeben.");
            }

            OdbcConnection conn = new OdbcConnection(Types.CWFDataHelper.GetSystemVar(context).UnidesConnStr);
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Kenntnisnahme Exception : " + ex.ToString());
            }

            // A false return from InviteUser aborts the activity with an exception naming the
            // group.
            if (CWFDataHelper.InviteUser(context, user, instId, "Kenntnisnahme", string.Empty, string.Empty, CONTAINERTYPE.GROUP, conn) == false)
            {
                throw new Exception(string.Format("Gruppe \"{0}\" konnte nicht eingeladen werden.", user));
            }

            // Persistenz-Verbindungstest ...
            if (CWFDataHelper.CheckInstanceStoreConnectivity() == false)
            {
                // On failure, a warning is logged with the instance id and the path of the service
                // configuration file under the common application data folder. The activity then
                // throws before any bookmark is created.
                LogPool.Get(ProductName.ApproveService).WriteLogEntry(LogEntryType.Warning, string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", context.WorkflowInstanceId.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config"));
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nGruppe \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId.ToString(), user));
            }

            // The host must resume this exact name, e.g. group "Einkauf" gives
            // "approveWaitFor_Einkauf"; creating a bookmark is why CanInduceIdle has to return
            // true.
            context.CreateBookmark("approveWaitFor_" + user, new BookmarkCallback(OnReadComplete));

            if (conn.State == System.Data.ConnectionState.Open) conn.Close();

            Console.WriteLine("DbEintrag :  WFInvitedUser\n\tWorkflow Id : {0}\n\tUser : {1}\n", context.WorkflowInstanceId.ToString(), user);
        }

        private void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            // Convert.ToBoolean accepts a bool or strings such as "True" or "false"; a null state
            // gives false, and any other string throws a FormatException.
            bool res = Convert.ToBoolean(state);
            CustomTrackingRecord customRecord = new CustomTrackingRecord("SetDataFromFreigabe");
            customRecord.Data.Add("Result", res.ToString());
            context.Track(customRecord);

            context.SetValue(this.Result, res);
        }

        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }
    }
}
