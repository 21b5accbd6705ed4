/*
 * Launches the external HVEXTERN executable for a document, passing the user's abbreviation and
 * password in one encrypted argument. LockAndStartHVExtern first checks locks, offers the
 * check-in/out dialog when the document holds files other than TIF or PDF, and asks the user to
 * lock the document before starting it with --edit=true. StartProcess and StartProcessNewLink only
 * check that the executable exists before starting it, and add a timestamp to the encrypted text;
 * StartHVExtern wraps StartProcess and waits for the new process to become idle.
 */
using System;
using Dralalio.Context;
using UAManagement.Helpers;
using System.Diagnostics;
using System.Data.Odbc;
using System.IO;
using Dralalio.UACommonDlg;
using System.Windows.Forms;
using System.Linq;

namespace Dralalio.UACommon
{
	public static class HVExternStarter
	{
        public static void LockAndStartHVExtern(string sUID, CUserContext userContext)
        {
            // An empty UID does nothing.
            if (!sUID.Equals(""))
            {
                // prüfen, ob heftung bereits gesperrt ist
                string sHeftUID = sUID;

                try
                {

                    OdbcConnection objConnection = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD);
                    objConnection.Open();
                    ArcDocLock.LockState[] lockStates = ArcDocLock.GetLockState(sHeftUID, objConnection, userContext.Data.StrKuerzel);
                    // Blocks the start when the current user already holds a lock on the document
                    // under any checkout path other than HVEXTERN.
                    if (Array.Exists(lockStates, (ArcDocLock.LockState element) => element.Kuerzel == userContext.Data.StrKuerzel && element.CheckOutPath != "HVEXTERN"))
                    {
                        MessageBox.Show("Die Heftung ist momentan in der externen Bearbeitung!", "Dralalio", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Lists the file names of the ART=0 documents whose HEFT_ID matches the
                    // search-table row with UID_THIS equal to sUID.
                    OdbcCommand cmdArchivsuche = new OdbcCommand("select SYS_DOKUMENTE.DATEINAME from SYS_SUCHTAB left join SYS_DOKUMENTE on (SYS_SUCHTAB.UID_HEFT=SYS_DOKUMENTE.HEFT_ID) where  SYS_SUCHTAB.UID_THIS=? and SYS_DOKUMENTE.ART=0", objConnection);
                    cmdArchivsuche.Parameters.AddWithValue("", (object)sUID);
                    bool sameTypes = true;
                    using (OdbcDataReader reader = cmdArchivsuche.ExecuteReader())
                    {
                        // Stops at the first file whose extension is neither .TIF nor .PDF, case
                        // ignored; with no rows sameTypes stays true. For a.pdf then b.docx it
                        // ends false after b.
                        while (reader.Read() && sameTypes)
                        {
                            string sFilename = reader["DATEINAME"].ToString();
                            sameTypes = false;
                            var ext = Path.GetExtension(sFilename).ToUpper();
                            switch (ext)
                            {
                                case ".TIF":
                                case ".PDF":
                                    sameTypes = true;
                                    break;
                            }
                        }
                    }
                    objConnection.Close();

                    // Only a mixed set of file types, with the user's offer setting on, leads to
                    // the offer dialog.
                    if (sameTypes == false && userContext.Data.ShowDlgExternEditOffer)
                    {
                        DlgShowExternEditOffer externEditOffer = new DlgShowExternEditOffer();
                        try
                        {
                            if (externEditOffer.ShowDialog() == DialogResult.Yes)
                            {
                                DlgCheckInOut dlgCheckInOut = new DlgCheckInOut();
                                if (dlgCheckInOut.LoadData(sUID, userContext.Data.SystemContext, userContext))
                                    dlgCheckInOut.ShowDialog();
                                // Choosing Yes replaces the HVEXTERN start with the check-in/out
                                // dialog, even if its data fails to load.
                                return;
                            }
                        }
                        finally
                        {
                            // Stores the dialog's AskAgain value whatever the answer, so the offer
                            // stays off once it comes back false.
                            userContext.Data.ShowDlgExternEditOffer = externEditOffer.AskAgain;
                        }
                    }

                    DlgLockDocument lockDocument = new DlgLockDocument();
                    lockDocument.LoadData(sHeftUID, userContext.Data.SystemContext, userContext);
                    DialogResult dialogResult = lockDocument.ShowDialog();
                    // Cancelling the lock dialog aborts the start.
                    if (dialogResult != DialogResult.OK)
                        return;
                }
                catch
                {
                    // Any failure in the checks or dialogs abandons the start without a message.
                    return;
                }

                // HVEXTERN starten im Modus "EDIT-ONLY"
                Blowfish blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                string EncryptedPassWd = string.Empty;
                if (userContext.Data.StrPasswd == null)
                    EncryptedPassWd = "";

                // entschlüsseltes Passwort
                string sKuerzelPasswd = userContext.Data.StrKuerzel + ";" + userContext.Data.StrPasswd;
                string EncryptedKuerzelPasswd = blowfish.Encrypt(sKuerzelPasswd);

                // HVEXTERN aufrufen
                Process.Start(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIHVE, string.Format("--uid={0} --user={1} --edit={2} --unidesini={3}", sHeftUID, EncryptedKuerzelPasswd, "true", userContext.Data.StrUserIni));
            }
        }

        public static int StartHVExtern(string sUID, CUserContext userContext)
            {
                // Returns -1 when the executable is missing or no process comes back.
                Process p = StartProcess(sUID, userContext);
                if (p == null)
                    return -1;
                // Blocks until the new process's message loop is idle; a process without a
                // graphical interface makes this throw.
                p.WaitForInputIdle();
                return 0;
				}

		public static Process StartProcess(string sUID, CUserContext userContext)
		{
			// Prüfen, ob HVEXTERN existiert
			if (!File.Exists(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIHVE))
			{
				// No file at the configured path means no process and a null result.
				return null;
			}

			Blowfish blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
			string EncryptedPassWd = string.Empty;
			if (userContext.Data.StrPasswd == null)
				EncryptedPassWd = "";

			// entschlüsseltes Passwort
			string sKuerzelPasswd = string.Format("{0};{1};{2}", userContext.Data.StrKuerzel, userContext.Data.StrPasswd, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
			// The payload is abbreviation;password;local time as yyyy-MM-dd-HH-mm-ss, encrypted
			// with the same Blowfish key as the other starts.
			string EncryptedKuerzelPasswd = blowfish.Encrypt(sKuerzelPasswd);

			// HVEXTERN aufrufen
			Process process = Process.Start(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIHVE, string.Format("--uid={0} --user={1} --edit={2} --unidesini={3}", sUID, EncryptedKuerzelPasswd, "false", userContext.Data.StrUserIni));
			return process;
		}

		public static Process StartProcessNewLink(CUserContext userContext ,out string sTimeStamp)
		{
			// Stays empty when the executable is missing, so callers get an empty timestamp with a
			// null process.
			sTimeStamp = "";
			// Prüfen, ob HVEXTERN existiert
			if (!File.Exists(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIHVE))
			{
				return null;
			}

			Blowfish blowfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
			string EncryptedPassWd = string.Empty;
			if (userContext.Data.StrPasswd == null)
				EncryptedPassWd = "";

			// entschlüsseltes Passwort
			sTimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
			string sKuerzelPasswd = string.Format("{0};{1};{2}", userContext.Data.StrKuerzel, userContext.Data.StrPasswd, sTimeStamp);
			string EncryptedKuerzelPasswd = blowfish.Encrypt(sKuerzelPasswd);

			// HVEXTERN aufrufen
			string arguments = string.Format("--AddLinkArc={0} --user={1} --edit={2} --unidesini={3}", "true", EncryptedKuerzelPasswd, "true", userContext.Data.StrUserIni);
			Process process = Process.Start(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIHVE, arguments);

			return process;
		}
	}
}
