/*
 * Pauses a workflow until an external user answers or a deadline passes, and yields an int result.
 * Execute builds a deep link valid for Days plus Hours and finds the archive ID of the workflow's
 * folder. It saves the link, ties it to the external user and invites them. It then creates a
 * bookmark named approveWaitFor_ plus ExternUserID, registers a timer on it for the same span, and
 * mails the link. OnReadComplete runs on resumption: a null state is treated as a timeout giving
 * -1, and otherwise the state becomes Result. It then cancels the timer, archives the deep link
 * data and emits a tracking record. Cancel also cancels the timer.
 */
using System;
using System.Activities;
using UAManagement.FENSAREX;
using System.Activities.Statements;
using System.ComponentModel;
using System.Drawing;
using UAManagement.Logging;
using UAManagement.Helpers;
using Dralalio.Context;
using UAManagement.Viewer;
using UAManagement.Email;
using UAManagement.Fibu;
using System.Data.Odbc;
using Types;
using System.Text.RegularExpressions;
using common_cs.WFJobManagment;
using UAManagement.Jobs;

namespace ActivityLib.Externe
{
    [ToolboxBitmap(typeof(ExternUser), "ua30w_klein.bmp")]
    [Designer(typeof(ExternUserDesigner))]
    public sealed class ExternUser : NativeActivity<int>
    {
        /// <summary>
        /// Only Subject is evaluated at run time; Body, Days and Hours are fixed values set in the
        /// designer.
        /// </summary>
        [RequiredArgument]
        public InArgument<string> Subject { get; set; }        
        [RequiredArgument]
        public string Body { get; set; }
        [RequiredArgument]
        public int Days { get; set; }
        [RequiredArgument]
        public int Hours { get; set; }

        public ExternUser()
            : base()
        {
            this.DisplayName = "Warten auf Ext. Benutzer Freigabe";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // This equals Days <= 0 && Hours == 0: Days=0, Hours=0 fails validation, while Days=0,
            // Hours=3 passes.
            if ((Days == 0 || Days < 0) && (Hours == 0))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, "Einer der Werte für Tage oder Stunden muss größer 0 sein."));
            }

            // Result must be bound because OnReadComplete writes the outcome into it.
            if (this.Result == null)
            {
                metadata.AddValidationError(string.Format("Ext. Benutzer Freigabe Ergebnis nicht gesetzt."));
            }

            // DurableTimerExtension is created only when the host has not supplied its own
            // TimerExtension.
            metadata.AddDefaultExtensionProvider<TimerExtension>(() =>
            {
                return new DurableTimerExtension();
            });
        }

        protected override void Execute(NativeActivityContext context)
        {
            CSystemContext csctx = new CSystemContext(false);
            string sTemp = System.Guid.NewGuid().ToString("N");
            CWFData wfData = CWFDataHelper.GetSystemVar(context);
            TimerExtension t = context.GetExtension<TimerExtension>();

            // ValidTo uses the same Days and Hours as the timer: Days=2, Hours=6 gives now plus 2
            // days 6 hours.
            var oDeep = new DeepLinkInfo()
            {
                IssuedFrom = wfData.Absender,
                IssuedTo = "",
                Hostname = csctx.Data.UAWebHostUri,
                ValidFrom = DateTime.Now,
                ValidTo = DateTime.Now.AddDays(Days).AddHours(Hours)
            };
            // The upper-case 32-digit PublishUID becomes the PID in the mailed link and is passed
            // to LinkDeepLink2WorkflowExternUser.
            oDeep.PublishUID = System.Guid.NewGuid().ToString("N").ToUpper();
            oDeep.Source = DL_DOC_SOURCE.ARCHIVE;
            oDeep.IssueType = ISSUE_TYPE.WORKFLOW_VIEW;
            using (var con = new OdbcConnection(wfData.UnidesConnStr))
            {
                con.Open();
                var rCmd = new OdbcCommand("", con);
                // ODBC binds the single ? marker by position, so the empty parameter name is
                // enough; only the first row is read, and with no row DocUID stays empty.
                rCmd.CommandText = @"select sys_dms_heft.ARCHIVID from SYS_DMS_HEFT
left join SYS_MAPPEN on sys_mappen.ID=sys_dms_heft.MAPPEN_ID
where SYS_MAPPEN.ID=?";
                rCmd.Parameters.AddWithValue("", wfData.FolderID);
                using (var r = rCmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        oDeep.DocUID = r["ARCHIVID"].ToString();
                    }
                    else
                        oDeep.DocUID = "";
                }

                // The order is save link, link it to the user, then invite; a failed invite throws
                // before any bookmark, timer or mail exists.
                DeepLinkMng.SavePublishDeepLinkToDB(oDeep, con);
                WorkflowExternUser.LinkDeepLink2WorkflowExternUser(wfData.ExternUserID, wfData.ExternUser, wfData.ExternUserEMail, context.WorkflowInstanceId.ToString(), oDeep.PublishUID, con);
                
                if (!CWFDataHelper.InviteUser(context, wfData.ExternUserID, sTemp, "Genehmigung", string.Empty, string.Empty, CONTAINERTYPE.EXTERNUSER, con))
                {
                    throw new Exception(String.Format("Externer Benutzer \"{0}\" konnte nicht eingeladen werden.", wfData.ExternUser));
                }
            }
            
            // The bookmark name carries ExternUserID: CancelTimer rebuilds the same name, and
            // OnReadComplete strips the prefix to get the ID back.
            string name = "approveWaitFor_" + wfData.ExternUserID;
            var b = context.CreateBookmark(name, this.OnReadComplete);           
            // TimeSpan(days, hours, minutes, seconds): Days=2, Hours=6 gives a 54-hour timer.
            t.RegisterTimer(new TimeSpan(Days, Hours, 0, 0), b);

            string strMailSubject = Subject.Get(context);
            string strMailBody = Body;
            var sDeepLink = csctx.Data.UAWebHostUri + "/PDV?PID=" + oDeep.PublishUID;
            // The dollar signs are escaped, so the pattern matches the literal text $LINK$;
            // Replace substitutes every occurrence, and without a match the link is appended after
            // a blank line.
            Regex rex = new Regex(@"\$LINK\$");

            if (rex.Match(strMailBody).Success)
                strMailBody = rex.Replace(strMailBody, sDeepLink + string.Format("    (gültig bis {0})", oDeep.ValidTo.ToString()));
            else
                strMailBody = strMailBody + "\n\n" + sDeepLink + string.Format("    (gültig bis {0})", oDeep.ValidTo.ToString());

            // The mail is sent after the bookmark and timer exist; if it fails, the exception
            // thrown below faults the activity.
            var res = StandardSMTPMail.Send(wfData.ExternUserEMail, strMailSubject, strMailBody, wfData.UnidesConnStr);
            if (!res.Result)
            {
                try
                {
                    var jstore = new DBJobStore(csctx);
                    var jinfo = jstore.GetJobInfo(context.WorkflowInstanceId.ToString());
                    // The note is added only when the job has no error recorded; if reading or
                    // updating the job throws, the same text goes to the log instead.
                    if (jinfo.Error == null)
                    {
                        jinfo.Info = JobInfoMessageHelper.AddInfo(jinfo.Info, $"Fehler beim Senden der E-Mail an den Externen Benutzer : {wfData.ExternUser} {(res.Error != null ? res.Error.ErrorMsg : "")}");
                        jstore.UpdateJob(jinfo);
                    }
                }
                catch (Exception)
                {
                    LogPool.Get(ProductName.WFConsole).WriteLogEntry(LogEntryType.Failure, $"Fehler beim Senden der E-Mail an den Externen Benutzer : {wfData.ExternUser} {(res.Error != null ? res.Error.ErrorMsg : "")}");
                }
                throw new Exception(res.Error != null ?  res.Error.ErrorMsg :  "ExternUser: Fehler beim Senden der E-Mail.");
            }
        }

        protected override void Cancel(NativeActivityContext context)
        {
            // The base cancellation runs first, then the timer registered in Execute is cancelled.
            base.Cancel(context);
            CancelTimer(context);
        }

        private void CancelTimer(NativeActivityContext context)
        {
            CWFData wfData = CWFDataHelper.GetSystemVar(context);
            // The bookmark is rebuilt from the same name as in Execute rather than taken from the
            // instance CreateBookmark returned.
            Bookmark b = new Bookmark("approveWaitFor_" + wfData.ExternUserID);
            TimerExtension te = context.GetExtension<TimerExtension>();

            if (b != null)
            {
                try
                {
                    te.CancelTimer(b);
                }
                catch (System.Exception ex)
                {
                    // A failed timer cancel is only logged, so Cancel and OnReadComplete carry on.
                    LogPool.Get(ProductName.WFConsole).WriteLogEntry(LogEntryType.Failure, $"Fehler beim Abbrechen des Timers für den Externen Benutzer : {wfData.ExternUser} {ex.ToString()}");
                }
            }
        }

        private void OnReadComplete(NativeActivityContext context, Bookmark bookmark, object state)
        {
            CSystemContext csctx = new CSystemContext(false);
            // For a bookmark named approveWaitFor_17 this gives "17", which is then used as "E:17"
            // below.
            string extUserName = bookmark.Name.Replace("approveWaitFor_", "");
            CWFData wfData = CWFDataHelper.GetSystemVar(context);

            // This connection string comes from the system context, not from wfData.UnidesConnStr
            // as in Execute.
            using (OdbcConnection conn = new OdbcConnection(csctx.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                int result = -1;

                // The code treats a null state as the timer expiring rather than an answer from
                // the user.
                if (state == null)
                {
                    /* time limit exceeded */
                    result = -1;
                    CWFDataHelper.DeleteInvitedUserEntry(context.WorkflowInstanceId.ToString(), "E:"+ extUserName, conn);
                    try
                    {
                        // A failure writing the history note is ignored, so the timeout still
                        // yields -1.
                        string szNote = "Zeitraum abgelaufen";
                        szNote = szNote + ": " + String.Format("Externer Benutzer {0} hat in der angegebenen Zeitspanne nicht geantwortet.", wfData.ExternUser);
                        CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), szNote, wfData.ExternUserEMail, WFHistoryEntryType.WorkflowInfo, conn);
                    }
                    catch (Exception)
                    {
                        
                    }
                }
                else
                {
                    // Convert.ToInt32 turns "1" or 1 into 1; a non-numeric string throws
                    // FormatException.
                    result = Convert.ToInt32(state);
                }
                Console.WriteLine("===> Result : " + result.ToString());
                // Result is set before the timer is cancelled and the deep link data is archived.
                context.SetValue(this.Result, result);
                CancelTimer(context);
                
                WorkflowExternUser.ArchiveDeepLinkData(context.WorkflowInstanceId.ToString(), conn);


                // This uses the same record name as Freigabe, so tracking sees both kinds of
                // approval under one name.
                System.Activities.Tracking.CustomTrackingRecord rec = new System.Activities.Tracking.CustomTrackingRecord("SetDataFromFreigabe");
                rec.Data.Add("Result", result.ToString());
                context.Track(rec);
            }
        }

        /// <summary>
        /// A NativeActivity that creates bookmarks must return true here, or the runtime rejects
        /// the bookmark.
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
