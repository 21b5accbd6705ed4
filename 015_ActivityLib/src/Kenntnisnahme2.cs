/*
 * Waits for one user to acknowledge, with the answer delivered as the activity's bool result.
 * Execute resolves the user, opens an ODBC connection, invites the user through
 * CWFDataHelper.InviteUser and checks that the persistence store is reachable. It then creates a
 * bookmark named after the user and goes idle. When the host resumes that bookmark, OnReadComplete
 * converts the payload to bool, emits a tracking record and sets Result, after which the activity
 * completes. A failed invitation or an unreachable store ends execution with an exception before
 * any bookmark exists.
 */
using System;
using System.Activities;
using UAManagement;
using UAManagement.Logging;
using Types;
using System.ComponentModel;
using System.Drawing;
using Types.Configuration;
using System.Data.Odbc;
using System.Activities.Tracking;

namespace ActivityLib
{
	[ToolboxBitmap(typeof(Kenntnisnahme), "Resources.ua30w_klein.bmp")]
    [Designer(typeof(KenntnisnahmeDesigner2))]
    public class Kenntnisnahme2 : NativeActivity<bool>
	{
        [Browsable(false)]
		[RequiredArgument]
		public string Kuerzel { get; set; }

		public Kenntnisnahme2()
		{
			this.DisplayName = "Warten auf Kenntnisnahme";
		}
		
        /// <summary>
        /// Reports a missing Kuerzel and an unbound Result separately, so both can appear together.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

			if (string.IsNullOrEmpty(this.Kuerzel))
			{
			    metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, Resource.RS_Kuerzel_Empty));
			}

			if (null == this.Result)
            {
                metadata.AddValidationError(string.Format("Kenntnisnahme Ergebnis nicht gesetzt."));
            }
        }
		
        protected override void Execute(NativeActivityContext context)
        {
            string sUser = Kuerzel;
			// A new hyphen-free 32-hex-digit id per execution identifies this invitation.
			string sGuid = Guid.NewGuid().ToString("N");
			
            Console.WriteLine("Warte auf Kenntnisnahme von : {0}", sUser);
            // Validation already rejects null or empty Kuerzel; this guards the empty string at
            // run time.
            if (sUser == string.Empty)
            {
                throw new Exception("Kürzel wurde nicht angegeben.");
			}

			// The next lines read sysData without a null check, so system data must be present in
			// the context for this activity to run.
			CWFData sysData = CWFDataHelper.GetSystemVar(context);
			//  SYSTEMVAR.ABSENDER copy value from CWFData.Absender
			if (sUser.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
				sUser = sysData.Absender;

            OdbcConnection conn = new OdbcConnection(sysData.UnidesConnStr);
			try
			{
				conn.Open();
            }
			catch (Exception ex)
			{
                // A failed Open is only written to the console; InviteUser is still called with
                // the connection in whatever state it is in.
                Console.WriteLine("Freigabe Exception : " + ex.ToString());
			}


            // The invitation is of kind "Kenntnisnahme" with two empty text arguments and
            // container type USER. A false return stops execution with an exception naming the
            // user.
            if (!CWFDataHelper.InviteUser(context, sUser, sGuid,
                                          "Kenntnisnahme", string.Empty, string.Empty,
                                          CONTAINERTYPE.USER,
                                          conn))
            {
                throw new Exception(string.Format("Benutzer \"{0}\" konnte nicht eingeladen werden.",sUser));
            }
            //  check Connection before proceed so the bookmark waiting is never reached if persistence store fails
            if (!CWFDataHelper.CheckInstanceStoreConnectivity())
            {
                // The log entry gives the instance id and the path of ApproveService.config under
                // the common application data folder, pointing to its persistence section.
                LogPool.Get(ProductName.Client)
                          .WriteLogEntry(LogEntryType.Error,
                                         string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".",
                                                        context.WorkflowInstanceId.ToString(),
                                                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\ApproveService.config"));
                throw new Exception(string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.", context.WorkflowInstanceId.ToString(), sUser));
            }
            // Create bookmark and wait for user input
            context.CreateBookmark("approveWaitFor_" + sUser, OnReadComplete);

            // The bookmark is "approveWaitFor_" plus the resolved user, e.g. "approveWaitFor_ABC",
            // so the host must resume with that exact name. The connection is closed after the
            // bookmark is created, while the activity stays pending.
            if (conn.State == System.Data.ConnectionState.Open)
                conn.Close();

            Console.WriteLine("DbEintrag :  WFInvitedUser" +
							  "\n\tWorkflow Id : {0}" +
							  "\n\tUser : {1}\n",
                               context.WorkflowInstanceId.ToString(), sUser);
		}

        /// <summary>
        /// Convert.ToBoolean accepts, for example, true or the string "True", and throws for a
        /// payload it cannot convert. The tracking record "SetDataFromFreigabe" carries the result
        /// as text and is emitted before Result is set.
        /// </summary>
        void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            bool bResult = System.Convert.ToBoolean(state);

            CustomTrackingRecord customTrackingRecord = new CustomTrackingRecord("SetDataFromFreigabe");
            customTrackingRecord.Data.Add("Result", bResult.ToString());
            context.Track(customTrackingRecord);

            context.SetValue(this.Result, bResult);
        }

        /// <summary>
        /// Must be true because Execute creates a bookmark; otherwise the runtime would not allow
        /// the workflow to idle and persist while waiting.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get { return true;  }
        }
    }
}
