/*
 * Provides a workflow activity that invites a group to approve, suspends the workflow until an
 * answer arrives, and yields that answer as its bool Result. Execute opens an ODBC connection from
 * the system variable set and invites the group as a group container for an approval step. It then
 * checks that the instance store is reachable and creates the bookmark "approveWaitFor_" plus the
 * group name before closing the connection. The host resumes that bookmark with the decision as
 * its payload, and OnReadComplete converts it to bool, emits a tracking record and stores it in
 * Result. A failed invitation or an unreachable instance store ends Execute with an exception
 * before any bookmark exists.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using Types;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Windows.Controls;

namespace ActivityLib
{
    #region Custom Activity-Icon for ToolBox
    [ToolboxBitmap(typeof(Freigabe),
    "Resources.ua30w_klein.bmp")]
    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    [System.ComponentModel.Designer(typeof(GruppenFreigabeDesigner))]
    #endregion
    public class GruppenFreigabe : NativeActivity<bool>
    {
        #region Properties

        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }


        #endregion

        #region Constructor 

        public GruppenFreigabe()
        {
            DisplayName = "Warten auf Gruppen-Freigabe";
        }


        #endregion

        #region Overrides

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Gruppe_Empty));
            }
            // Result must be bound at design time so the approval outcome has somewhere to go, and
            // an unbound Result is reported as a validation error.
            if (Result == null)
            {
                metadata.AddValidationError(string.Format("Gruppen-Freigabe Ergebnis nicht gesetzt.", DisplayName, ActivityLib.Resource.RS_Gruppe_Empty));
            }

        }



        protected override void Execute(NativeActivityContext context)
        {
            string username = Gruppe;
            // The step id passed to InviteUser is a new 32-digit hex GUID without hyphens.
            string strThisStepGuid = Guid.NewGuid().ToString("N");

            Console.WriteLine("Warte auf Gruppen-Freigabe von : {0}", username);
            // A run-time guard for an empty group name; CacheMetadata already flags a null or
            // empty group during validation.
            if (username == String.Empty)
            {
                throw new Exception("Gruppe wurde nicht angegeben.");
            }

            Types.CWFData sysVarSet = Types.CWFDataHelper.GetSystemVar(context);

            System.Data.Odbc.OdbcConnection dblocalDataProvider = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
            try
            {
                dblocalDataProvider.Open();
            }
            catch (Exception e)
            {
                // An open failure is only written to the console; execution continues and
                // InviteUser receives the connection as it is.
                Console.WriteLine("Gruppen-Freigabe Exception : " + e.ToString());
            }

            // The invitation comes first, and the instance store is checked only when the
            // invitation succeeded; either failure throws before the bookmark is created.
            if (!Types.CWFDataHelper.InviteUser(context, username, strThisStepGuid, "Genehmigung", string.Empty, string.Empty, CONTAINERTYPE.GROUP, dblocalDataProvider))
            {
                throw new Exception(string.Format("Gruppe \"{0}\" konnte nicht eingeladen werden.", username));
            }
            else if (!Types.CWFDataHelper.CheckInstanceStoreConnectivity())
            {
                // The log entry carries the instance id and the path of the config file to check
                // under the common application data folder.
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService)
                .WriteLogEntry(UAManagement.Logging.LogEntryType.Error,
                string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".",
                context.WorkflowInstanceId.ToString(),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\ApproveService.config"));
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nGruppe \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId.ToString(), username));
            }

            /// WaitForAppReview Approval (Bookmark)
            context.CreateBookmark("approveWaitFor_" + username, new BookmarkCallback(OnReadComplete));

            #region Connection schließen
            // The connection is needed only for the invitation, so it is closed right after the
            // bookmark is set and the wait itself holds no connection.
            if (dblocalDataProvider.State == System.Data.ConnectionState.Open)
                dblocalDataProvider.Close();
            #endregion

            Console.WriteLine("DbEintrag :  WFInvitedUser\n\tWorkflow Id : {0}\n\tGruppe : {1}\n", context.WorkflowInstanceId.ToString(), username);
        }



        /// <summary>
        /// Runs when the host resumes the bookmark. Convert.ToBoolean accepts a bool or a string
        /// such as "True" or "false"; a null payload gives false, and other strings raise a
        /// FormatException.
        /// </summary>
        private void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            bool result = System.Convert.ToBoolean(state);
            // The tracking record named "SetDataFromFreigabe" carries the outcome as text, for
            // example "True", so tracking participants can see the decision.
            System.Activities.Tracking.CustomTrackingRecord tracker = new System.Activities.Tracking.CustomTrackingRecord("SetDataFromFreigabe");
            tracker.Data.Add("Result", result.ToString());
            context.Track(tracker);
            // Once Result is set and no bookmark remains, the activity finishes.
            context.SetValue(Result, result);
        }

        /// <summary>
        /// That said, most sensible activities will override this method to return true. This tells the WF Runtime that the activity is allowed to cause the 
        /// workflow instance to go idle. While it does the work, the activity can in turn call into other activities that do things 
        /// like set up bookmarks or create timers.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                // This must be true because Execute creates a bookmark, and the runtime rejects
                // bookmarks from activities that cannot induce idle.
                return true;//setzt den worklow auf idle
            }
        }

        #endregion
    }
}
