/*
 * Workflow activity that waits until a user confirms having taken note, and returns that
 * confirmation as its bool result. Execute resolves the user, invites them via CWFDataHelper,
 * checks that the instance store is reachable and creates a bookmark named after the user. The
 * workflow stays idle until a host resumes that bookmark. OnReadComplete then converts the resume
 * value, tracks it and sets Result. Validation requires both a Kuerzel and a bound Result.
 */
using Activities.Properties;
using System;
using System.Activities;
using System.Activities.Presentation.Metadata;
using System.Activities.Tracking;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using Types;
using UAManagement.FENSAREX;
using UAManagement.Logging;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(Kenntnisnahme), "Resources.ua30w_klein.bmp")]
    [Designer(typeof(KenntnisnahmeDesigner))]
    public class Kenntnisnahme : NativeActivity<bool>
    {
        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }

        [Browsable(false)]
        public UserInfo Description { get; set; }

        public Kenntnisnahme()
        {
            DisplayName = "Warten auf Kenntnisnahme";
        }

        protected override void CacheMetadata(System.Activities.NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Kuerzel_Empty));
            }

            // Result must be bound because OnReadComplete writes the confirmation into it.
            if (this.Result == null)
            {
                metadata.AddValidationError(string.Format("Kenntnisnahme Ergebnis nicht gesetzt."));
            }

        }

        protected override void Execute(NativeActivityContext context)
        {
            string sKuerzel = Kuerzel;

            // A fresh id per execution, passed to InviteUser.
            string sFreigabeInstanzId = Guid.NewGuid().ToString("N");
            Console.WriteLine("Warte auf Kenntnisnahme von : {0}", sKuerzel);
            
            // Argument auf Leerstring prüfen
            if (sKuerzel == String.Empty)
            {
                throw new Exception("Kürzel wurde nicht angegeben.");
            }

            CWFData data = CWFDataHelper.GetSystemVar(context);

            // Absender gefunden?
            if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
            {
                // Ersetze Kuerzel mit Bediener
                sKuerzel = data.Absender;
            }

            OdbcConnection conn = new OdbcConnection(data.UnidesConnStr);
            try
            {
                conn.Open();
            }
            catch (Exception exe)
            {
                Console.WriteLine("Freigabe Exception : " + exe.ToString());
            }

            // A failed invitation aborts the activity with an exception naming the user.
            if (!CWFDataHelper.InviteUser(context, sKuerzel, sFreigabeInstanzId, "Kenntnisnahme", string.Empty, string.Empty, CONTAINERTYPE.USER, conn))
            {
                throw new Exception(string.Format("Benutzer \"{0}\" konnte nicht eingeladen werden.", sKuerzel));
            }

            // On failure, an error entry naming the instance and the ApproveService.config file to
            // check is logged, and the activity throws before any bookmark exists.
            if (!CWFDataHelper.CheckInstanceStoreConnectivity())
            {
                LogPool.Get(ProductName.UniView).WriteLogEntry(LogEntryType.Error, string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", context.WorkflowInstanceId.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\ApproveService.config"));
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId.ToString(), sKuerzel));
            }

            // Example: Kuerzel "ABC" gives bookmark "approveWaitFor_ABC"; the host must resume
            // exactly this name for the workflow to continue.
            context.CreateBookmark(string.Format("approveWaitFor_{0}", sKuerzel), new BookmarkCallback(OnReadComplete));

            if (conn.State == ConnectionState.Open)
            { conn.Close(); }

            Console.WriteLine("DbEintrag :  WFInvitedUser\n\tWorkflow Id : {0}\n\tUser : {1}\n", context.WorkflowInstanceId.ToString(), sKuerzel);
        }

        void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            // Convert.ToBoolean turns true or "True" into true and null into false.
            bool resumeData = Convert.ToBoolean(state);
            // Tracking record carrying the result as text for tracking participants.
            CustomTrackingRecord record = new CustomTrackingRecord("SetDataFromFreigabe");

            record.Data.Add("Result", resumeData.ToString());
            context.Track(record);
            
            context.SetValue<bool>(this.Result, resumeData);
        }

        /// <summary>
        /// Must be true because Execute creates a bookmark that leaves the workflow idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

    }
}
