/*
 * Works through due follow-up entries and delivers each one in one of three ways: as an email
 * carrying a viewer link, as an email with the document's page files attached, or as a new folder
 * in a system stack plus a DMS entry. Each public Send method follows the same steps. It builds a
 * system user context, then fetches the due entries of one kind through GetWiedervorlagen4Now and
 * marks all of them READ_FOR_TASK. It then handles them in order, setting each one to READ_SUCCESS
 * or READ_ERROR. Its finally block removes the temp folder, puts untouched entries back to
 * UNPROCESSED, copies every other entry to the archive table and deletes it, and returns all
 * collected failures as one CManageError. The Canceled flag is shared state that stops a run
 * between entries. Two static helpers delete all rows for one client from the live and archive
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Newtonsoft.Json;
using common_cs;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Email;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Viewer;
using UAManagement.Wiedervorlage;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using GdPicture14;
using System.Linq;
using Mandant = UAManagement.Fibu.Mandant;

namespace Dralalio.UACommon.Wiedervorlage
{
  /// <summary>
  /// Holds the system context used by every database and archive call, plus the cancel flag that
  /// the three Send methods read between steps.
  /// </summary>
  public class CWiedervorlage
  {
    /// <summary>
    /// Supplies the connection string, database type, feature switches, web host and Fibu value
    /// read by every instance method.
    /// </summary>
    private CSystemContext _SystemContext = null;
    /// <summary>
    /// Set through Canceled. Checked only at fixed points, so an entry that is already being
    /// processed always finishes.
    /// </summary>
    private bool _Canceled = false;

    /// <summary>
    /// Stores the context only. No connection is opened until one of the Send methods runs.
    /// </summary>
    public CWiedervorlage(CSystemContext sysContext)
    {
      this._SystemContext = sysContext;
    }

    /// <summary>
    /// Deletes every live follow-up row that matches the client number, firm number and Fibu value.
    /// It reports failure as a false BoolResult that carries the full exception text, and it never
    /// throws.
    /// </summary>
    public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
    {
      // Leaves the connection open afterwards. The caller owns it and must close or dispose it.
      CDbFunctions.OpenDatabaseConnectionIfClosed(con);
      try
      {
        // ODBC binds the ? placeholders by position, so the three AddWithValue calls must stay in
        // the same order as MANDANTNR, KANZLEI, FIBU in the SQL, and their names are ignored.
        OdbcCommand odbcCommand = new OdbcCommand("DELETE FROM SYS_WIEDERVORLAGE where MANDANTNR=? and KANZLEI=? and FIBU=?", con);
        odbcCommand.Parameters.AddWithValue("", nMandNr);
        odbcCommand.Parameters.AddWithValue("", nKanzlei);
        // The Fibu enum is sent as its underlying integer, which is the value the FIBU column is
        // compared against.
        odbcCommand.Parameters.AddWithValue("", (int) fibu);
        odbcCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        // ex.ToString() adds the stack trace to the message, so the caller gets more detail here
        // than from the Send methods, which keep only ex.Message.
        return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Wiedervorlagen.\nDetails: " + ex.ToString());
      }
      return new BoolResult(true, (string) null);
    }

    /// <summary>
    /// The same delete as DeleteByMandant, aimed at the archive table that the Send methods'
    /// finally blocks fill. Calling both clears a client's entries completely.
    /// </summary>
    public static BoolResult DeleteByMandantFromArc(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
    {
      CDbFunctions.OpenDatabaseConnectionIfClosed(con);
      try
      {
        OdbcCommand odbcCommand = new OdbcCommand("DELETE FROM SYS_WIEDERVORLAGE_ARC where MANDANTNR=? and KANZLEI=? and FIBU=?", con);
        odbcCommand.Parameters.AddWithValue("", nMandNr);
        odbcCommand.Parameters.AddWithValue("", nKanzlei);
        odbcCommand.Parameters.AddWithValue("", (int) fibu);
        odbcCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Wiedervorlagen aus dem Archiv.\nDetails: " + ex.ToString());
      }
      return new BoolResult(true, (string) null);
    }

    /// <summary>
    /// Returns the entries of the given kind that the database server reports as due now. It uses
    /// its own short-lived connection, so the row set is read before any state is changed.
    /// </summary>
    private SysWiedervorlageInfos GetWiedervorlagen4Now(SysWiedervorlage.WIEDERVORLAGE_ART art)
    {
      SysWiedervorlageInfos byDbSrvDateNow;
      using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
      {
        byDbSrvDateNow = SysWiedervorlage.GetByDBSrvDateNow(this._SystemContext.Data.DBContext.DbType, sysDb, true, art);
        // Throwing instead of returning the error sends control to the caller's catch. The
        // caller's entry list is still null at that point, so its finally block touches no rows.
        if (byDbSrvDateNow.Error != null)
          throw new Exception(string.Format("CWiedervorlage: Ein Fehler ist in GetByDBSrvDateNow aufgetreten. {0}{1}", Environment.NewLine, byDbSrvDateNow.Error.ErrorMsg));
      }
      return byDbSrvDateNow;
    }

    /// <summary>
    /// Sends a mail with a viewer link for each due DLINK entry. It returns null when there is
    /// nothing to report, otherwise one error that combines the exception, per-entry failures and
    /// cleanup failures.
    /// </summary>
    public CManageError SendArcDocsAsDeepLink()
    {
      // Used only for the dd.MM.yyyy and HH:mm strings. The fixed patterns give, for example,
      // 05.03.2024 and 14:30 whatever the culture.
      CultureInfo cultureInfo = CultureInfo.CurrentCulture;
      CManageError cmanageError = null;
      // Per-entry failures are appended here and the loop moves on, so one bad entry never stops
      // the others.
      StringBuilder sbDistMailFailursLog = new StringBuilder();

      // A null result means no error, so a disabled feature looks like a run with nothing to do.
      if (!_SystemContext.Data.Allow_Wiedervorlage)
        return null;

      // Stays null until the fetch succeeds. The finally block resets or archives rows only when
      // this holds a non-empty list.
      SysWiedervorlageInfos dueEntries = null;
      CUserContext cuserContext;
      string tempDir = "";
      // Tracks the entry reached most recently, so an exception message can be prefixed with its
      // UID.
      SysWiedervorlageInfo sysWiedervorlageInfo = null;
      try
      {
        string viewerLink = string.Empty;
        cuserContext = new CUserContext();
        // Any result other than SUCCESSFUL becomes an exception, which the catch turns into the
        // returned error before any entry is fetched.
        if (cuserContext.Build(this._SystemContext, "5973916284575656", "SU", "", LicenseModel.UACLOUD) != CUserContext.Result.SUCCESSFUL)
          throw new Exception("CWiedervorlage Mail versenden: Das Einloggen des Systemusers ist fehlgeschlagen.");
        dueEntries = this.GetWiedervorlagen4Now(SysWiedervorlage.WIEDERVORLAGE_ART.DLINK);
        // Setting dueEntries to null before leaving makes sure the finally block neither resets
        // nor archives anything on this path.
        if (dueEntries.Result == null || dueEntries.Result.Length < 1 || this._Canceled)
        {
          dueEntries = null;
          cuserContext = null;
          CManageError cmanageError2 = null;
          return CManageError.EmptyToNull(cmanageError2);
        }
        using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
        {
          // Every entry is flagged before any work starts. In the finally block, an entry still
          // carrying READ_FOR_TASK means it was never reached, so it goes back to UNPROCESSED
          // instead of into the archive.
          foreach (SysWiedervorlageInfo sysWiedervorlageInfo1 in dueEntries.Result)
          {
            sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_FOR_TASK;
            SysWiedervorlage.Update(sysWiedervorlageInfo1, sysDb);
          }
          // Cancelling here leaves every entry at READ_FOR_TASK, so the finally block restores all
          // of them to UNPROCESSED.
          if (this._Canceled)
          {
            CManageError cmanageError2 = null;
            return CManageError.EmptyToNull(cmanageError2);
          }
          // A fresh uniquely named folder under the system temp path. The finally block deletes it
          // recursively.
          tempDir = CHelpers.CreateUniquePath(Path.GetTempPath());
          if (!Directory.Exists(tempDir))
            Directory.CreateDirectory(tempDir);
          // Holds the entry whose final STATE still has to be written. It is saved at the start of
          // the next iteration, or after the loop for the last one.
          SysWiedervorlageInfo info = null;
          foreach (SysWiedervorlageInfo sysWiedervorlageInfo1 in dueEntries.Result)
          {
            // Entries after the break keep READ_FOR_TASK and are reset in the finally block. The
            // pending entry in info is still saved after the loop.
            if (this._Canceled)
              break;
            sysWiedervorlageInfo = sysWiedervorlageInfo1;
            // If saving the pending entry fails, the current entry is skipped and info keeps its
            // value. The next iteration retries the same save, and the skipped entry, still
            // READ_FOR_TASK, is reset later.
            if (info != null)
            {
              BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
              if (boolResult.Error != null || !boolResult.Result)
              {
                string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
                sbDistMailFailursLog.AppendLine(str3);
                continue;
              }
              info = null;
            }
            UniarchModul result;
            // MODUL must convert to a UniarchModul name or number. If it does not, the entry is
            // marked READ_ERROR and queued, and because it is no longer READ_FOR_TASK the finally
            // block archives it like a success.
            if (!Enum.TryParse<UniarchModul>(sysWiedervorlageInfo1.MODUL.ToString(), out result))
            {
              sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_ERROR;
              string str4 = string.Format("WVID{0}: Das Zielmodul konnte nicht bestimmt werden.", sysWiedervorlageInfo1.UID);
              sbDistMailFailursLog.AppendLine(str4);
              info = sysWiedervorlageInfo1;
              continue;
            }

            // Cleared for every entry, so a link built for an earlier entry never ends up in a
            // later mail.
            viewerLink = string.Empty;
            // Without a HEFT_ID no link record is stored, and the mail is sent with an empty link
            // section.
            if (!string.IsNullOrEmpty(sysWiedervorlageInfo1.HEFT_ID))
            {

                DeepLinkInfo info2 = new DeepLinkInfo();
                info2.Hostname = _SystemContext.Data.UAWebHostUri;
                info2.IssuedFrom = SysWiedervorlage.GetUserKuerzelFromOldCombinedUserString(sysWiedervorlageInfo1.VON_WEM);
                info2.IssuedTo = "";
                info2.ValidFrom = DateTime.Now;
                info2.DocUID = sysWiedervorlageInfo1.HEFT_ID;
                // The N format gives 32 hex digits with no dashes, upper-cased here. This value is
                // the only key in the link.
                info2.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                info2.Source = DL_DOC_SOURCE.ARCHIVE;
                info2.IssueType = ISSUE_TYPE.DOCUMENT_VIEW;
                // The link record must be stored before the URL is handed out, because the URL
                // carries only the PublishUID.
                DeepLinkMng.SavePublishDeepLinkToDB(info2, sysDb);
                // The resulting link is the web host, then /PDV?PID=, then the 32-digit
                // PublishUID.
                viewerLink = info2.Hostname + "/PDV?PID=" + info2.PublishUID;
            }

            Dralalio.Common.Archive archive = new Dralalio.Common.Archive(this._SystemContext, cuserContext);
            // The index fields are read straight from the archive by HEFT_ID. Nothing is exported
            // to disk for this kind of entry.
            Dictionary<string, string> indexFields = archive.GetDocIndex(sysWiedervorlageInfo1.HEFT_ID).IndexFields;
            // docBox is the SYS_ARO value, or empty when the field is missing. It is used to look
            // up the folder name shown in the mail.
            string docBox = indexFields.ContainsKey("SYS_ARO") ? indexFields["SYS_ARO"] : "";
            // Three outcomes are possible: A_NAME missing gives an empty string, A_NAME present
            // but empty gives Beleg_, and any other A_NAME is used as is.
            string paramValue = indexFields.ContainsKey("A_NAME") ? string.IsNullOrEmpty(indexFields["A_NAME"]) ? "Beleg_" : indexFields["A_NAME"] : "";
            CHelpFunctions.LogIfNotRunAsService(string.Format("{0}Wiedervorlage DeepLink erstellt:{0}{1}{0}{2}{0}{3}", Environment.NewLine, docBox, paramValue, sysWiedervorlageInfo1.HEFT_ID), ConsoleColor.Gray);

            // An EMPFAENGERART of 0 treats AN_WEN as a group and mails every member. A value of 1
            // treats AN_WEN as one user id. Any other value sends nothing, yet the entry is still
            // marked READ_SUCCESS.
            switch (sysWiedervorlageInfo1.EMPFAENGERART)
            {
              case 0:
                // If the group lookup fails, no mail is sent and nothing is logged. The entry
                // still counts as successful.
                UserInfos userInfos = User.GetInGroup(sysWiedervorlageInfo1.AN_WEN, sysDb);
                if (userInfos.Error == null)
                {
                  foreach (UserInfo userInfo in userInfos.Result)
                  {
                    // The folder name depends only on docBox, so every member gets the same value.
                    // A failed lookup leaves the folder line empty.
                    StringResult externFolderNameView = Ordner.GetExternFolderNameView(docBox, sysDb);
                    string groupFolderName = string.Empty;
                    if (externFolderNameView.Error == null)
                      groupFolderName = externFolderNameView.Result;
                    // Addresses that are empty or lack an @ are skipped silently, with no failure
                    // entry.
                    if (!string.IsNullOrEmpty(userInfo.EMAIL) && userInfo.EMAIL.Contains('@'))
                    {
                      string infoBlock = string.Empty;
                      if (!string.IsNullOrEmpty(sysWiedervorlageInfo1.INFO))
                        infoBlock = "Zusätzliche Informationen:\n\n" + sysWiedervorlageInfo1.INFO;
                      // Placeholders map as follows: 0 sender, 1 date, 2 time, 3 folder name, 4
                      // document name, 5 group, 6 optional info block, 7 viewer link.
                      string mailBody = string.Format("Das anhängende Dokument wurde für die Gruppe {5} zur Wiedervorlage abgestellt.\n\nInitiiert von {0} am {1} um {2}.\n{3}\nDokument: {4}\n\n\n{6}\n\n\n{7}", sysWiedervorlageInfo1.VON_WEM, sysWiedervorlageInfo1.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), sysWiedervorlageInfo1.WV_DATUM.ToString("HH:mm", cultureInfo), groupFolderName, paramValue, sysWiedervorlageInfo1.AN_WEN, infoBlock, viewerLink);
                      // A null attachment array means the document reaches the recipient only
                      // through the link.
                      StandardSMTPMail.Send(userInfo.EMAIL, sysWiedervorlageInfo1.BETREFF, mailBody, sysDb, (string[]) null, false);
                    }
                  }
                }
                break;
              case 1:
                // The single recipient is looked up by the id in AN_WEN. The folder-name and
                // address checks then work as in the group case.
                UserInfo userInfo1 = User.GetById(sysWiedervorlageInfo1.AN_WEN, sysDb);
                StringResult externFolderNameView1 = Ordner.GetExternFolderNameView(docBox, sysDb);
                string userFolderName = string.Empty;
                if (externFolderNameView1.Error == null)
                  userFolderName = externFolderNameView1.Result;
                if (!string.IsNullOrEmpty(userInfo1.EMAIL) && userInfo1.EMAIL.Contains('@'))
                {
                  string infoBlock = string.Empty;
                  if (!string.IsNullOrEmpty(sysWiedervorlageInfo1.INFO))
                    infoBlock = "Zusätzliche Informationen:\n\n" + sysWiedervorlageInfo1.INFO;

                  string mailBody = string.Format("Das anhängende Dokument wurde zur Wiedervorlage für Sie abgestellt.\n\nInitiiert von {0} am {1} um {2}.\n{3}\nDokument: {4}\n\n\n{5}\n\n\n{6}", sysWiedervorlageInfo1.VON_WEM, sysWiedervorlageInfo1.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), sysWiedervorlageInfo1.WV_DATUM.ToString("HH:mm", cultureInfo), userFolderName, paramValue, infoBlock, viewerLink);
                  StandardSMTPMail.Send(userInfo1.EMAIL, sysWiedervorlageInfo1.BETREFF, mailBody, sysDb, (string[]) null, false);
                }
                break;
            }
            // The state is only set in memory here. It is written to the database one iteration
            // later, or after the loop.
            sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_SUCCESS;
            info = sysWiedervorlageInfo1;
          }
          // Writes the state of the final handled entry, which no further iteration would save.
          if (info != null)
          {
            BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
            if (boolResult.Error != null || !boolResult.Result)
            {
              string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
              sbDistMailFailursLog.AppendLine(str3);
            }
            info = null;
          }
        }
        cuserContext = null;
      }
      catch (Exception ex)
      {
        // Only the message is kept. The finally block below still runs its cleanup and adds this
        // message to the combined error.
        cmanageError = new CManageError(ex.Message);
      }
      finally
      {
        // Cleanup failures are collected separately from the per-entry log, so the two parts
        // appear under different headings.
        StringBuilder executingErrorMessages = new StringBuilder();
        try
        {
          // A failed delete is recorded instead of thrown, so the row handling below still runs.
          if (!string.IsNullOrEmpty(tempDir) && Directory.Exists(tempDir))
            Directory.Delete(tempDir, true);
        }
        catch (Exception ex)
        {
          executingErrorMessages.AppendLine(string.Format("Der Auslagerungsort konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.ToString()));
        }
        // Skipped when the fetch failed or an early return set the list to null, so no row changes
        // state in those cases.
        if (dueEntries != null && dueEntries.Result != null && dueEntries.Result.Length > 0)
        {
          using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
          {
            foreach (SysWiedervorlageInfo info in dueEntries.Result)
            {
              // Entries never reached go back to UNPROCESSED with their row kept, so a later run
              // can pick them up again.
              if (info.STATE == SysWiedervorlage.Status.READ_FOR_TASK)
              {
                info.STATE = SysWiedervorlage.Status.UNPROCESSED;
                BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
                if (boolResult.Error != null || !boolResult.Result)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
                  executingErrorMessages.AppendLine(newValue);
                }
                continue;
              }
              // Every other entry, whether READ_SUCCESS or READ_ERROR, is copied to the archive
              // table by UID. The live row is deleted only if the copy worked, so a failed copy
              // leaves the row where it is.
              SysWiedervorlageArcInfo arcInfo = SysWiedervorlage.SaveInArcTable(info.UID, this._SystemContext.Data.DBContext.DbType, sysDb);
              if (arcInfo.Error != null)
              {
                string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.SaveInArcTable aufgetreten. {0}{1}", Environment.NewLine, arcInfo.Error.ErrorMsg);
                executingErrorMessages.AppendLine(newValue);
              }
              else
              {
                CManageError cmanageError2 = SysWiedervorlage.Delete(info.UID, sysDb, true);
                if (cmanageError2 != null)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Delete aufgetreten. {0}{1}", Environment.NewLine, cmanageError2.ErrorMsg);
                  executingErrorMessages.AppendLine(newValue);
                }
              }
            }
          }
        }

        // The prefix and the exception text are used only when the catch produced an error.
        string str1 = string.Empty;
        string newValue1 = string.Empty;
        if (cmanageError != null)
        {
          // For example, an exception while handling entry 17 gives the prefix WVID17 followed by
          // a line break.
          str1 = sysWiedervorlageInfo != null ? string.Format("WVID{0}{1}", sysWiedervorlageInfo.UID, Environment.NewLine) : "";
          newValue1 = cmanageError.ErrorMsg;
        }
        // If nothing failed, cmanageError is still null and the method returns null.
        if (!string.IsNullOrEmpty(newValue1) || sbDistMailFailursLog.Length > 0 || executingErrorMessages.Length > 0)
        {
          newValue1 = !string.IsNullOrEmpty(newValue1) ? string.Format("{0}{1}{2}", str1, newValue1, Environment.NewLine) : "";
          string str2 = sbDistMailFailursLog.Length > 0 ? string.Format("Gesammelte Fehler:{0}", sbDistMailFailursLog.ToString()) : "";
          string str3 = executingErrorMessages.Length > 0 ? string.Format("In Abschluss Gesammelte Fehler:{0}", executingErrorMessages.ToString()) : "";
          // The pieces are joined in order: prefixed exception text, then Gesammelte Fehler with
          // per-entry failures, then In Abschluss Gesammelte Fehler with cleanup failures.
          // Sections that are empty are left out.
          cmanageError = new CManageError(string.Format("{0}{1}{2}", newValue1, str2, str3));
        }
      }
      return cmanageError;
    }

    /// <summary>
    /// Handles due MAIL entries. Each document is exported into a temp folder and its page files
    /// are mailed as attachments. The fetch, marking, deferred state writes and finally block match
    /// SendArcDocsAsDeepLink.
    /// </summary>
    public CManageError SendArcDocsAsMail()
    {
      CultureInfo cultureInfo = CultureInfo.CurrentCulture;
      CManageError cmanageError = null;
      // Collects per-entry failures, such as an unresolved module, a failed client lookup or a
      // failed export, while the loop goes on.
      StringBuilder sbDistMailFailursLog = new StringBuilder();

      if (!_SystemContext.Data.Allow_Wiedervorlage)
        return null;

      SysWiedervorlageInfos dueEntries = null;
      CUserContext cuserContext;
      string tempDir = "";
      SysWiedervorlageInfo sysWiedervorlageInfo = null;
      try
      {
        cuserContext = new CUserContext();
        if (cuserContext.Build(this._SystemContext, "5973916284575656", "SU", "", LicenseModel.UACLOUD) != CUserContext.Result.SUCCESSFUL)
          throw new Exception("CWiedervorlage Mail versenden: Das Einloggen des Systemusers ist fehlgeschlagen.");
        dueEntries = this.GetWiedervorlagen4Now(SysWiedervorlage.WIEDERVORLAGE_ART.MAIL);
        if (dueEntries.Result == null || dueEntries.Result.Length < 1 || this._Canceled)
        {
          dueEntries = null;
          cuserContext = null;
          CManageError cmanageError2 = null;
          return CManageError.EmptyToNull(cmanageError2);
        }
        using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
        {
          foreach (SysWiedervorlageInfo sysWiedervorlageInfo1 in dueEntries.Result)
          {
            sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_FOR_TASK;
            SysWiedervorlage.Update(sysWiedervorlageInfo1, sysDb);
          }
          if (this._Canceled)
          {
            CManageError cmanageError2 = null;
            return CManageError.EmptyToNull(cmanageError2);
          }
          // This run's exported page files are written to this folder and attached from it, so it
          // has to exist until all mails are sent.
          tempDir = CHelpers.CreateUniquePath(Path.GetTempPath());
          if (!Directory.Exists(tempDir))
            Directory.CreateDirectory(tempDir);
          SysWiedervorlageInfo info = null;
          foreach (SysWiedervorlageInfo sysWiedervorlageInfo1 in dueEntries.Result)
          {
            if (this._Canceled)
              break;
            sysWiedervorlageInfo = sysWiedervorlageInfo1;
            if (info != null)
            {
              BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
              if (boolResult.Error != null || !boolResult.Result)
              {
                string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
                sbDistMailFailursLog.AppendLine(str3);
                continue;
              }
              info = null;
            }
            UniarchModul result;
            if (!Enum.TryParse<UniarchModul>(sysWiedervorlageInfo1.MODUL.ToString(), out result))
            {
              sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_ERROR;
              string str4 = string.Format("WVID{0}: Das Zielmodul konnte nicht bestimmt werden.", sysWiedervorlageInfo1.UID);
              sbDistMailFailursLog.AppendLine(str4);
              // An entry with an unresolved module skips everything below and is queued with
              // READ_ERROR.
              info = sysWiedervorlageInfo1;
            }
            else
            {
              Dralalio.Common.Archive archive = new Dralalio.Common.Archive(this._SystemContext, cuserContext);
              MandantInfo mandantInfo = (MandantInfo) null;
              // For FIBU the client record is loaded from the entry's numbers and the system-wide
              // Fibu value. If that fails, the entry is marked READ_ERROR and skipped. Other
              // modules carry no such check.
              if (result == UniarchModul.FIBU)
              {
                mandantInfo = Mandant.GetById(sysWiedervorlageInfo1.MANDANTNR, sysWiedervorlageInfo1.KANZLEI, (int) this._SystemContext.Data.Fibu, sysDb);
                if (mandantInfo.Error != null)
                {
                  sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_ERROR;
                  string str3 = string.Format("WVID{5}: SendArcDocsAsMail: Fehler beim Initialisieren des Mandanten mit ID {{MANDANTENNUMMER {0}, KANZLEI {1}, FIBU {2} }} {3}{4}", sysWiedervorlageInfo1.MANDANTNR, sysWiedervorlageInfo1.KANZLEI, (int) this._SystemContext.Data.Fibu, Environment.NewLine, mandantInfo.Error.ErrorMsg, sysWiedervorlageInfo1.UID);
                  sbDistMailFailursLog.AppendLine(str3);
                  info = sysWiedervorlageInfo1;
                  continue;
                }
              }
              else if (result == UniarchModul.DATEV)
                mandantInfo = new MandantInfo()
                {
                  MANDANTENNR = -1,
                  KANZLEI = 0,
                  FIBU = (int) this._SystemContext.Data.Fibu,
                  BESCHR = ""
                };

              // Exports the document into tempDir. A null result marks the entry READ_ERROR, and
              // nothing is mailed for it.
              UDDocument udDocument = archive.GetAsUDDocument(sysWiedervorlageInfo1.HEFT_ID, tempDir);
              if (udDocument == null)
              {
                sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_ERROR;
                string str3 = string.Format("WVID{0}: SendArcDocsAsMail : Dokument konnte nicht ausgelagert werden: {1} ", sysWiedervorlageInfo1.UID, sysWiedervorlageInfo1.HEFT_ID);
                sbDistMailFailursLog.AppendLine(str3);
                info = sysWiedervorlageInfo1;
                continue;
              }
              List<string> stringList = new List<string>();
              // Only pages whose file exists on disk are attached. Missing files are dropped
              // without a log line.
              foreach (PAGE_UNION page_union in udDocument.DocPages)
              {
                PAGE_UNION pageUnion = page_union;
                if (File.Exists(pageUnion.fDocFile.strPath))
                  stringList.Add(pageUnion.fDocFile.strPath);
              }
              // The index fields here come from the exported document, not from a separate archive
              // lookup.
              Dictionary<string, string> indexFields = udDocument.GetDocIndex().IndexFields;
              string docBox = indexFields.ContainsKey("SYS_ARO") ? indexFields["SYS_ARO"] : "";
              string paramValue = indexFields.ContainsKey("A_NAME") ? string.IsNullOrEmpty(indexFields["A_NAME"]) ? "Beleg_" : indexFields["A_NAME"] : "";
              CHelpFunctions.LogIfNotRunAsService(string.Format("{0}Wiedervorlage Mail erstellt:{0}{1}{0}{2}{0}{3}", Environment.NewLine, docBox, paramValue, sysWiedervorlageInfo1.HEFT_ID), ConsoleColor.Gray);
              
              switch (sysWiedervorlageInfo1.EMPFAENGERART)
              {
                case 0:
                  UserInfos userInfos = User.GetInGroup(sysWiedervorlageInfo1.AN_WEN, sysDb);
                  if (userInfos.Error == null)
                  {
                    foreach (UserInfo userInfo in userInfos.Result)
                    {
                      StringResult externFolderNameView = Ordner.GetExternFolderNameView(docBox, sysDb);
                      string groupFolderName = string.Empty;
                      if (externFolderNameView.Error == null)
                        groupFolderName = externFolderNameView.Result;
                      if (!string.IsNullOrEmpty(userInfo.EMAIL) && userInfo.EMAIL.Contains('@'))
                      {
                        string infoBlock = string.Empty;
                        if (!string.IsNullOrEmpty(sysWiedervorlageInfo1.INFO))
                          infoBlock = "Zusätzliche Informationen:\n\n" + sysWiedervorlageInfo1.INFO;
                        // Placeholders match the link mail up to 6, the optional info block. No
                        // link is added because the pages travel as attachments.
                        string mailBody = string.Format("Das anhängende Dokument wurde für die Gruppe {5} zur Wiedervorlage abgestellt.\n\nInitiiert von {0} am {1} um {2}.\n{3}\nDokument: {4}\n\n\n{6}", sysWiedervorlageInfo1.VON_WEM, sysWiedervorlageInfo1.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), sysWiedervorlageInfo1.WV_DATUM.ToString("HH:mm", cultureInfo), groupFolderName, paramValue, sysWiedervorlageInfo1.AN_WEN, infoBlock);
                        // Each group member receives the same attachment paths, all taken from the
                        // shared temp folder.
                        StandardSMTPMail.Send(userInfo.EMAIL, sysWiedervorlageInfo1.BETREFF, mailBody, sysDb, stringList.ToArray(), false);
                      }
                    }
                  }
                  break;
                case 1:
                  UserInfo userInfo1 = User.GetById(sysWiedervorlageInfo1.AN_WEN, sysDb);
                  StringResult externFolderNameView1 = Ordner.GetExternFolderNameView(docBox, sysDb);
                  string userFolderName = string.Empty;
                  if (externFolderNameView1.Error == null)
                    userFolderName = externFolderNameView1.Result;
                  if (!string.IsNullOrEmpty(userInfo1.EMAIL) && userInfo1.EMAIL.Contains('@'))
                  {
                    string infoBlock = string.Empty;
                    if (!string.IsNullOrEmpty(sysWiedervorlageInfo1.INFO))
                      infoBlock = "Zusätzliche Informationen:\n\n" + sysWiedervorlageInfo1.INFO;
                    string mailBody = string.Format("Das anhängende Dokument wurde zur Wiedervorlage für Sie abgestellt.\n\nInitiiert von {0} am {1} um {2}.\n{3}\nDokument: {4}\n\n\n{5}", sysWiedervorlageInfo1.VON_WEM, sysWiedervorlageInfo1.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), sysWiedervorlageInfo1.WV_DATUM.ToString("HH:mm", cultureInfo), userFolderName, paramValue, infoBlock);
                    StandardSMTPMail.Send(userInfo1.EMAIL, sysWiedervorlageInfo1.BETREFF, mailBody, sysDb, stringList.ToArray(), false);
                  }
                  break;
              }
              // Set whether or not any mail was sent or accepted. The value is saved through info
              // one step later.
              sysWiedervorlageInfo1.STATE = SysWiedervorlage.Status.READ_SUCCESS;
              info = sysWiedervorlageInfo1;
            }
          }
          // Saves the state of the final handled entry, as in the link method.
          if (info != null)
          {
            BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
            if (boolResult.Error != null || !boolResult.Result)
            {
              string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
              sbDistMailFailursLog.AppendLine(str3);
            }
            info = null;
          }
        }
        cuserContext = null;
      }
      catch (Exception ex)
      {
        cmanageError = new CManageError(ex.Message);
      }
      finally
      {
        StringBuilder executingErrorMessages = new StringBuilder();
        // Mail sending may still be holding the exported files, so the delete is retried instead
        // of tried once.
        if (!string.IsNullOrEmpty(tempDir) && Directory.Exists(tempDir))
        {
          Exception ex = (Exception) null;
          int failedDeletes = 0;
          // At most five attempts. After the fifth failure the count reaches 5, the last exception
          // is recorded, and the loop ends, so the wait is at most about five seconds.
          while (Directory.Exists(tempDir) && failedDeletes < 5)
          {
            try
            {
              Directory.Delete(tempDir, true);
            }
            catch (Exception ex1)
            {
              ex = ex1;
              ++failedDeletes;
              Thread.Sleep(1000);//kann sein das da noch nachträglich dateizugriffe auf dem lock entstehen. granularere verwaltung wäre SEHR aufwendig
            }
            // The check runs on every pass but matches only after the fifth failure, so the
            // message is added exactly once.
            if (failedDeletes == 5)
              executingErrorMessages.AppendLine(string.Format("Der Auslagerungsort konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.ToString()));
          }
        }
        // Same row handling as in the link method: never-reached entries return to UNPROCESSED and
        // all others are archived and then deleted.
        if (dueEntries != null && dueEntries.Result != null && dueEntries.Result.Length > 0)
        {
          using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
          {
            foreach (SysWiedervorlageInfo info in dueEntries.Result)
            {
              if (info.STATE == SysWiedervorlage.Status.READ_FOR_TASK)
              {
                info.STATE = SysWiedervorlage.Status.UNPROCESSED;
                BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
                if (boolResult.Error != null || !boolResult.Result)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
                  executingErrorMessages.AppendLine(newValue);
                }
                continue;
              }
              SysWiedervorlageArcInfo arcInfo = SysWiedervorlage.SaveInArcTable(info.UID, this._SystemContext.Data.DBContext.DbType, sysDb);
              if (arcInfo.Error != null)
              {
                string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.SaveInArcTable aufgetreten. {0}{1}", Environment.NewLine, arcInfo.Error.ErrorMsg);
                executingErrorMessages.AppendLine(newValue);
              }
              else
              {
                CManageError cmanageError2 = SysWiedervorlage.Delete(info.UID, sysDb, true);
                if (cmanageError2 != null)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Delete aufgetreten. {0}{1}", Environment.NewLine, cmanageError2.ErrorMsg);
                  executingErrorMessages.AppendLine(newValue);
                }
              }
            }
          }
        }

        string str1 = string.Empty;
        string newValue1 = string.Empty;
        if (cmanageError != null)
        {
          str1 = sysWiedervorlageInfo != null ? string.Format("WVID{0}{1}", sysWiedervorlageInfo.UID, Environment.NewLine) : "";
          newValue1 = cmanageError.ErrorMsg;
        }
        // Builds the same three-part message as the link method, with a space after each heading.
        if (!string.IsNullOrEmpty(newValue1) || sbDistMailFailursLog.Length > 0 || executingErrorMessages.Length > 0)
        {
          newValue1 = !string.IsNullOrEmpty(newValue1) ? string.Format("{0}{1}{2}", str1, newValue1, Environment.NewLine) : "";
          string str2 = sbDistMailFailursLog.Length > 0 ? string.Format("Gesammelte Fehler: {0}", sbDistMailFailursLog.ToString()) : "";
          string str3 = executingErrorMessages.Length > 0 ? string.Format("In Abschluss Gesammelte Fehler: {0}", executingErrorMessages.ToString()) : "";
          cmanageError = new CManageError(string.Format("{0}{1}{2}", newValue1, str2, str3));
        }
      }
      return cmanageError;
    }

    //NODELESS: Vorgänge gehen direkt in die Vorgangsbox
    public CManageError SendArcDocsAsVorgang()
    {
      // Handles due INTERN entries. Each exported document is placed in a new folder on the
      // module's system stack, and a DMS entry points to that folder. Recipients can optionally
      // get a notification mail. State handling and the finally block match the other two Send
      // methods.
      CManageError errMng = null;
      // Collects every per-entry failure, including a missing stack, a failed conversion and a
      // failed DMS write.
      StringBuilder errorsInFetching = new StringBuilder();

      if (!_SystemContext.Data.Allow_Wiedervorlage)
        return null;

      SysWiedervorlageInfos wiedervorlageList = null;
      CUserContext userContext;
      // Stays empty until the folder is created, so the finally block deletes nothing when the run
      // stops earlier.
      string randomTempPath = "";
      SysWiedervorlageInfo lastProcessdWiedervorlage = null;
      try
      {
        userContext = new CUserContext();
        if (userContext.Build(this._SystemContext, "5973916284575656", "SU", "", LicenseModel.UACLOUD) != CUserContext.Result.SUCCESSFUL)
          throw new Exception("CWiedervorlage: Das Einloggen des Systemusers ist fehlgeschlagen.");
        // Only INTERN entries are fetched here, so the three methods never handle the same entry
        // kind.
        wiedervorlageList = this.GetWiedervorlagen4Now(SysWiedervorlage.WIEDERVORLAGE_ART.INTERN);
        if (wiedervorlageList.Result == null || wiedervorlageList.Result.Length < 1 || this._Canceled)
        {
          wiedervorlageList = null;
          userContext = null;
          CManageError cmanageError2 = null;
          return CManageError.EmptyToNull(cmanageError2);
        }
        using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
        {
          // Flagging every entry first lets the finally block separate untouched entries from
          // handled ones, as in the mail methods.
          foreach (SysWiedervorlageInfo wv in wiedervorlageList.Result)
          {
            wv.STATE = SysWiedervorlage.Status.READ_FOR_TASK;
            SysWiedervorlage.Update(wv, sysDb);
          }
          if (this._Canceled)
          {
            CManageError cmanageError2 = null;
            return CManageError.EmptyToNull(cmanageError2);
          }
          randomTempPath = CHelpers.CreateUniquePath(Path.GetTempPath());
          if (!Directory.Exists(randomTempPath))
            Directory.CreateDirectory(randomTempPath);
          SysWiedervorlageInfo info = null;
          foreach (SysWiedervorlageInfo wv in wiedervorlageList.Result)
          {
            if (this._Canceled)
              break;

            // Recorded before anything can throw, so an exception message names the entry that was
            // being handled.
            lastProcessdWiedervorlage = wv;

            //bearbeitung des letzen datensatzes (wg. STATUS-Speicher)
            if (info != null)
            {
              BoolResult rstSysWvStateUpdate = SysWiedervorlage.Update(info, sysDb);
              if (rstSysWvStateUpdate.Error != null || !rstSysWvStateUpdate.Result)
              {
                string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, rstSysWvStateUpdate.Error.ErrorMsg, info.UID);
                errorsInFetching.AppendLine(str3);
                continue;//einfach als nicht bearbeitet speichern
              }
              info = null;
            }

            UniarchModul result;
            if (!Enum.TryParse<UniarchModul>(wv.MODUL.ToString(), out result))
            {
              wv.STATE = SysWiedervorlage.Status.READ_ERROR;
              string err1 = string.Format("WVID{0}: Das Zielmodul konnte nicht bestimmt werden.", wv.UID);
              errorsInFetching.AppendLine(err1);
              info = wv;
              continue;
            }

            var archive = new Dralalio.Common.Archive(this._SystemContext, userContext);
            MandantInfo mandantInfo = (MandantInfo) null;
            // For FIBU a client lookup error sends the entry to READ_ERROR. For DATEV a
            // placeholder client with number -1 and an empty description is used. For other
            // modules mandantInfo stays null, so the DMS entry gets an empty description.
            if (result == UniarchModul.FIBU)
            {
              mandantInfo = Mandant.GetById(wv.MANDANTNR, wv.KANZLEI, (int) this._SystemContext.Data.Fibu, sysDb);
              if (mandantInfo.Error != null)
              {
                wv.STATE = SysWiedervorlage.Status.READ_ERROR;
                string err2 = string.Format("WVID{5}: SendArcDocsAsVorgang: Fehler beim Initialisieren des Mandanten mit ID {{MANDANTENNUMMER {0}, KANZLEI {1}, FIBU {2} }} {3}{4}", wv.MANDANTNR, wv.KANZLEI, (int) this._SystemContext.Data.Fibu, Environment.NewLine, mandantInfo.Error.ErrorMsg, wv.UID);
                errorsInFetching.AppendLine(err2);
                info = wv;
                continue;
              }
            }
            else if (result == UniarchModul.DATEV)
              mandantInfo = new MandantInfo()
              {
                MANDANTENNR = -1,
                KANZLEI = 0,
                FIBU = (int) this._SystemContext.Data.Fibu,
                BESCHR = ""
              };

            // The document must be exported before a stack folder is created, so a failed export
            // leaves no folder behind.
            UDDocument udDocument = archive.GetAsUDDocument(wv.HEFT_ID, randomTempPath);
            if (udDocument == null)
            {
              wv.STATE = SysWiedervorlage.Status.READ_ERROR;
              string err2 = string.Format("WVID{0}: SendArcDocsAsVorgang : Dokument konnte nicht ausgelagert werden: {1} ", wv.UID, wv.HEFT_ID);
              errorsInFetching.AppendLine(err2);
              info = wv;
              continue;
            }
            //vorgang einstellen:
            CSystemStackManager stackManager = new CSystemStackManager(this._SystemContext, "5973916284575656", result);
            //auslesen des stapelobj
            Dralalio.UACommonUD.CStack systemStack = stackManager.GetSystemStack(false);
            // The entry is marked READ_ERROR but info is not set, so its state is not saved in the
            // loop. The finally block still archives it because it is no longer READ_FOR_TASK.
            if (systemStack == null)
            {
              wv.STATE = SysWiedervorlage.Status.READ_ERROR;
              string err2 = string.Format("WVID{0}: SYSTEM Stapel konnte nicht initialisiert werden.", wv.UID);
              errorsInFetching.AppendLine(err2);
            }
            else
            {
              // The system stack is registered and made active before the folder is added to it.
              stackManager.Add(systemStack, true);
              stackManager.ActiveStackUid = systemStack.Guid;

              Dictionary<string, string> indexFields = udDocument.GetDocIndex().IndexFields;
              string docBox = indexFields.ContainsKey("SYS_ARO") ? indexFields["SYS_ARO"] : "";
              string paramValue = indexFields.ContainsKey("A_NAME") ? string.IsNullOrEmpty(indexFields["A_NAME"]) ? "Beleg_" : indexFields["A_NAME"] : "";
              CHelpFunctions.LogIfNotRunAsService(string.Format("{0}Wiedervorlage Vorgang erstellt:{0}{1}{0}{2}{0}{3}", Environment.NewLine, docBox, paramValue, wv.HEFT_ID), ConsoleColor.Gray);

              // Pairs are joined as "key: value" with no separator. For example, A_NAME x and
              // SYS_ARO y give A_NAME: xSYS_ARO: y.
              StringBuilder sbIndexFields = new StringBuilder();
              foreach (KeyValuePair<string, string> keyValuePair in indexFields)
                sbIndexFields.AppendFormat("{0}: {1}", keyValuePair.Key, keyValuePair.Value);
              // A string longer than CVorgang.SYS_DMS_INFO2_LEN is cut to its first 1020
              // characters followed by "...". For example, 1500 characters become 1023.
              string str = sbIndexFields.Length > CVorgang.SYS_DMS_INFO2_LEN ? string.Format("{0}...", sbIndexFields.ToString().Substring(0, 1020)) : sbIndexFields.ToString();
              CultureInfo cultureInfo = CultureInfo.CurrentCulture;
              // These limits set the length of shortened texts. A text over the limit keeps limit
              // minus 3 characters, followed by "...".
              int charLimitIFOrdner = 64;
              int charLimitIFBetreff = 29;
              // For example, a 40-character sender becomes its first 26 characters plus "...",
              // which is 29 characters.
              string from = wv.VON_WEM.Length > charLimitIFBetreff ? string.Format("{0}...", wv.VON_WEM.Substring(0, charLimitIFBetreff - 3)) : wv.VON_WEM;
              string wvDate = wv.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo);
              string wvTime = wv.WV_DATUM.ToString("HH:mm", cultureInfo);
              // The folder title takes the form "Wiedervorlage von", then the sender, the date and
              // the time.
              string ifOrdnerVon = $"Wiedervorlage von {wv.VON_WEM} {wvDate} {wvTime}";
              // For example, a 70-character title is cut to 61 characters plus "...", which is
              // exactly 64.
              if (ifOrdnerVon.Length > charLimitIFOrdner)
                  ifOrdnerVon = string.Format("{0}...", ifOrdnerVon.Substring(0, charLimitIFOrdner - 3));
              //target folder
              CFolder vorgangsOrdner = (CFolder) null;
              // Every entry gets a new folder of type NORMAL on the system stack.
              vorgangsOrdner = new CFolder(null, ifOrdnerVon, systemStack.Guid, 1, systemStack, result);
              vorgangsOrdner.FolderType = FolderTypes.NORMAL;
              // The folder is attached to the stack before the document is converted into it.
              systemStack.AddFolder(vorgangsOrdner, -1);
              
              // The document is converted into a form that belongs to the new folder. A null
              // result means conversion failed.
              CCapUDDocument ccapUDDoc = vorgangsOrdner.GetAsCCapUDDocument(udDocument, paramValue, true);
              if (ccapUDDoc != null)
              {
                // The document is saved first. The archived, locked and green-light flags are then
                // set before it is added to the folder.
                ccapUDDoc.SaveToDB();
                ccapUDDoc.ArchivStatus = ArchivingState.ARCHIVED;
                ccapUDDoc.GesperrtStatus = EditingState.LOCKED;
                ccapUDDoc.SignalLightState = ThumbSLightState.GREEN;
                vorgangsOrdner.Add(ccapUDDoc, true);
              }
              else
              { //fehler
                // The entry is marked READ_ERROR and the loop moves on without queueing it in
                // info. The finally block archives it based on the in-memory state.
                wv.STATE = SysWiedervorlage.Status.READ_ERROR;
                string err2 = string.Format("WVID{0}: SendArcDocsAsVorgang: Das Dokument konnte nicht konvertiert werden: HEFT_ID{1}", wv.UID, wv.HEFT_ID);
                errorsInFetching.AppendLine(err2);
                continue;
              }
              string errmsg;
              // The DMS entry links the new folder by its Guid. Its subject is the entry subject
              // prefixed with (WV), and it takes the shortened index text and the client
              // description, or an empty string when there is no client.
              CManageError cmanageError = CVorgang.WriteDMSEntry(out errmsg, "(WV) " + wv.BETREFF, wv.VON_WEM, wv.AN_WEN, vorgangsOrdner.Guid, wv.WV_DATUM, 0, false, wv.EMPFAENGERART, (int) result, wv.MANDANTNR, wv.KANZLEI, wv.BETRIEBNR, mandantInfo != null ? mandantInfo.BESCHR : "", docBox, str, wv.WV_DATUM, sysDb);
              if (cmanageError != null)
              {
                // If the DMS write fails, the folder just added to the stack is removed and the
                // entry is marked READ_ERROR.
                stackManager.DeleteFolderFromID(vorgangsOrdner.Guid);
                wv.STATE = SysWiedervorlage.Status.READ_ERROR;
                string err2 = string.Format("WVID{0}: Das Dokument mit GUID:{1} konnte nicht als Vorgang verschickt werden.", wv.UID, wv.HEFT_ID);
                errorsInFetching.AppendLine(err2);
              }
              else
              {
                // Notification mail is optional here, because the main delivery is the DMS entry.
                // It carries neither a link nor attachments.
                if (_SystemContext.Data.WV_Needs_Mail)
                {
                  switch (wv.EMPFAENGERART)
                  {
                    case 0:
                      UserInfos userInfos = User.GetInGroup(wv.AN_WEN, sysDb);
                      if (userInfos.Error == null)
                      {
                        foreach (UserInfo userInfo in userInfos.Result)
                        {
                          StringResult externFolderNameView = Ordner.GetExternFolderNameView(docBox, sysDb);
                          string groupFolderName = string.Empty;
                          if (externFolderNameView.Error == null)
                            groupFolderName = externFolderNameView.Result;
                          if (!string.IsNullOrEmpty(userInfo.EMAIL) && userInfo.EMAIL.Contains('@'))
                          {
                            // INFO is inserted as is, without the extra-information heading that
                            // the mail methods add.
                            string body = string.Format("Für die Gruppe {5} wurde ein Dokument zur Wiedervorlage abgestellt.\n\nInitiiert von {0} am {1} um {2}\n{3}\nDokument: {4}\n\n{6}", wv.VON_WEM, wv.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), wv.WV_DATUM.ToString("HH:mm", cultureInfo), groupFolderName, paramValue, wv.AN_WEN, wv.INFO);
                            StandardSMTPMail.Send(userInfo.EMAIL, wv.BETREFF, body, sysDb, (string[])null, false);
                          }
                        }
                      }
                      break;
                    case 1:
                      UserInfo userInfo1 = User.GetById(wv.AN_WEN, sysDb);
                      StringResult externFolderNameView1 = Ordner.GetExternFolderNameView(docBox, sysDb);
                      string userFolderName = string.Empty;
                      if (externFolderNameView1.Error == null)
                        userFolderName = externFolderNameView1.Result;
                      if (!string.IsNullOrEmpty(userInfo1.EMAIL) && userInfo1.EMAIL.Contains('@'))
                      {
                        string body = string.Format("Es wurde ein Dokument zur Wiedervorlage für Sie abgestellt.\n\nInitiiert von {0} am {1} um {2}\n{3}\nDokument: {4}\n\n{5}", wv.VON_WEM, wv.WV_DATUM.ToString("dd.MM.yyyy", cultureInfo), wv.WV_DATUM.ToString("HH:mm", cultureInfo), userFolderName, paramValue, wv.INFO);
                        StandardSMTPMail.Send(userInfo1.EMAIL, wv.BETREFF, body, sysDb, (string[])null, false);
                      }
                      break;
                  }
                }
                // Only entries whose DMS write succeeded reach READ_SUCCESS through this path.
                wv.STATE = SysWiedervorlage.Status.READ_SUCCESS;
                info = wv;
              }
            }
          }
          if (info != null)
          {//falls last element success / wird nicht geprozesst, ja richtig es wird der STATUSwert nur gespeichert
            BoolResult rstInt = SysWiedervorlage.Update(info, sysDb);
            if (rstInt.Error != null || !rstInt.Result)
            {
              string str3 = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, rstInt.Error.ErrorMsg, info.UID);
              errorsInFetching.AppendLine(str3);
            }
            info = null;
          }
        }
        userContext = null;
      }
      catch (Exception ex)
      {
        errMng = new CManageError(ex.Message);
      }
      finally
      {
        StringBuilder executingErrorMessages = new StringBuilder();
        try
        {
          if (!string.IsNullOrEmpty(randomTempPath) && Directory.Exists(randomTempPath))
            Directory.Delete(randomTempPath, true);
        }
        catch (Exception ex)
        {
          executingErrorMessages.AppendLine(string.Format("Der Auslagerungsort konnte nicht gelöscht werden.{0}{1}", Environment.NewLine, ex.ToString()));
        }
        // Same row handling as in the mail methods: entries still marked READ_FOR_TASK are reset,
        // and all others are copied to the archive table and removed.
        if (wiedervorlageList != null && wiedervorlageList.Result != null && wiedervorlageList.Result.Length > 0)
        {
          using (OdbcConnection sysDb = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
          {
            foreach (SysWiedervorlageInfo info in wiedervorlageList.Result)
            {
              // These entries were never reached because of cancellation, an exception or a
              // skipped iteration. Their rows stay in the live table.
              if (info.STATE == SysWiedervorlage.Status.READ_FOR_TASK)
              {
                info.STATE = SysWiedervorlage.Status.UNPROCESSED;
                BoolResult boolResult = SysWiedervorlage.Update(info, sysDb);
                if (boolResult.Error != null || !boolResult.Result)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Update aufgetreten(WVID:{2}). {0}{1}", Environment.NewLine, boolResult.Error.ErrorMsg, info.UID);
                  executingErrorMessages.AppendLine(newValue);
                }
                continue;
              }
              // The live row is deleted only after a successful copy, so a failed copy never loses
              // an entry.
              SysWiedervorlageArcInfo arcInfo = SysWiedervorlage.SaveInArcTable(info.UID, this._SystemContext.Data.DBContext.DbType, sysDb);
              if (arcInfo.Error != null)
              {
                string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.SaveInArcTable aufgetreten. {0}{1}", Environment.NewLine, arcInfo.Error.ErrorMsg);
                executingErrorMessages.AppendLine(newValue);
              }
              else
              {
                CManageError cmanageError2 = SysWiedervorlage.Delete(info.UID, sysDb, true);
                if (cmanageError2 != null)
                {
                  string newValue = string.Format("Ein Fehler ist in SysWiedervorlage.Delete aufgetreten. {0}{1}", Environment.NewLine, cmanageError2.ErrorMsg);
                  executingErrorMessages.AppendLine(newValue);
                }
              }
            }
          }
        }
        string str = string.Empty;
        string newValue1 = string.Empty;
        if (errMng != null)
        {
          str = lastProcessdWiedervorlage != null ? string.Format("WVID{0}{1}", lastProcessdWiedervorlage.UID, Environment.NewLine) : "";
          newValue1 = errMng.ErrorMsg;
        }
        // Returns null when no exception occurred and neither log has content. Otherwise it
        // returns one error made of the same three sections as the other methods.
        if (!string.IsNullOrEmpty(newValue1) || errorsInFetching.Length > 0 || executingErrorMessages.Length > 0)
        {
          newValue1 = !string.IsNullOrEmpty(newValue1) ? string.Format("{0}{1}{2}", str, newValue1, Environment.NewLine) : "";
          string str1 = errorsInFetching.Length > 0 ? string.Format("Gesammelte Fehler: {0}", errorsInFetching.ToString()) : "";
          string str2 = executingErrorMessages.Length > 0 ? string.Format("In Abschluss Gesammelte Fehler: {0}", executingErrorMessages.ToString()) : "";
          errMng = new CManageError(string.Format("{0}{1}{2}", newValue1, str1, str2));
        }
      }
      return errMng;
    }

    /// <summary>
    /// Setting this to true stops a run at the next check: right after the fetch, after every entry
    /// is marked, or at the top of each loop pass.
    /// </summary>
    public bool Canceled
    {
      get
      {
        return this._Canceled;
      }
      set
      {
        this._Canceled = value;
      }
    }
  }
}
