// Missing own members: Archive.CheckOut, CheckIn and CheckOutCancel, called by DlgCheckInOut
// (UACommonDlg). Written from that dialog, ArcDocLock and the tables it reads:
// - CheckOut locks the document for the user (SYS_ARC_DOC_LOCKS via ArcDocLock, unless the user
//   already holds a lock on it), writes the page into the work file and records the work file in
//   SYS_OUTSOURCED_DOCS (LOCK_DOC_UID, KUERZEL, POS = page number, FILE_PATH).
// - CheckIn takes the user's work files back as the pages of a new version of the document
//   (archived under a new UID, handed back), then deletes the work files, their rows and the lock.
// - CheckOutCancel deletes the user's work files and rows and releases the lock; the archive is
//   not changed.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using common_cs;
using Dralalio.UACommon;
using UAManagement;

namespace Dralalio.Common
{
    public partial class Archive
    {
        public BoolResult CheckOut(string sDocUID, int nSeite, ArcDocLock.LOCK_TYPE lockType, string sFilePath, out FileInfo fileResult)
        {
            fileResult = null;
            if (!SuccessfullRegistered)
                return new BoolResult(false, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");
            if (string.IsNullOrEmpty(sDocUID) || string.IsNullOrEmpty(sFilePath))
                return new BoolResult(false, "Bitte überprüfen Sie die übergebenen Parameter!");

            string sKuerzel = _UserContext.Data.StrKuerzel;
            string sTmp = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
            bool bLockedHere = false;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                    // A page of a document the user has already checked out reuses that lock.
                    if (ArcDocLock.GetLockState(sDocUID, con, sKuerzel).Length == 0)
                    {
                        if (!ArcDocLock.LockDocument(sDocUID, sKuerzel, lockType, Path.GetDirectoryName(sFilePath), _SystemContext.Data.DBContext.DbType, con))
                            return new BoolResult(false, "Die Heftung konnte nicht gesperrt werden. Sie ist bereits von einem anderen Benutzer ausgecheckt oder existiert nicht.");
                        bLockedHere = true;
                    }

                    UADocument doc;
                    ResultAt<ARC_ACCESS_STATE> res = GetDocument(sDocUID, sTmp, out doc);
                    if (res.Result != ARC_ACCESS_STATE.OK || doc == null)
                        throw new Exception(res.Error != null ? res.Error.ErrorMsg : "Die Heftung konnte nicht geladen werden.");
                    // SEITE counts from 1.
                    if (nSeite < 1 || nSeite > doc.DocPages.Count)
                        throw new Exception(string.Format("Die Seite {0} existiert in der Heftung nicht.", nSeite));

                    File.Copy(doc.DocPages[nSeite - 1].fDocFile.strPath, sFilePath, true);

                    using (OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_OUTSOURCED_DOCS WHERE LOCK_DOC_UID=? AND KUERZEL=? AND POS=?", con))
                    {
                        cmd.Parameters.AddWithValue("", sDocUID);
                        cmd.Parameters.AddWithValue("", sKuerzel);
                        cmd.Parameters.AddWithValue("", nSeite);
                        cmd.ExecuteNonQuery();
                    }
                    using (OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_OUTSOURCED_DOCS (LOCK_DOC_UID, KUERZEL, POS, FILE_PATH) VALUES (?, ?, ?, ?)", con))
                    {
                        cmd.Parameters.AddWithValue("", sDocUID);
                        cmd.Parameters.AddWithValue("", sKuerzel);
                        cmd.Parameters.AddWithValue("", nSeite);
                        cmd.Parameters.AddWithValue("", sFilePath);
                        cmd.ExecuteNonQuery();
                    }

                    fileResult = new FileInfo(sFilePath);
                    return new BoolResult(true);
                }
                catch (Exception ex)
                {
                    if (bLockedHere)
                    {
                        try { ArcDocLock.UnlockDocument(sDocUID, sKuerzel, con); } catch { }
                    }
                    return new BoolResult(false, "Fehler beim Auschecken der Heftung!\n\n" + ex.Message);
                }
                finally
                {
                    try { if (Directory.Exists(sTmp)) Directory.Delete(sTmp, true); } catch { }
                }
            }
        }

        public BoolResult CheckIn(string sDocUID, out string sNewDocUID)
        {
            sNewDocUID = sDocUID;
            if (!SuccessfullRegistered)
                return new BoolResult(false, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");

            string sKuerzel = _UserContext.Data.StrKuerzel;
            string sTmp = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                    Dictionary<int, string> outsourced = ReadOutsourcedDocs(sDocUID, sKuerzel, con);
                    if (outsourced.Count == 0)
                        return new BoolResult(false, "Es sind keine ausgecheckten Dateien zu dieser Heftung vorhanden.");

                    UADocument doc;
                    ResultAt<ARC_ACCESS_STATE> res = GetDocument(sDocUID, sTmp, out doc);
                    if (res.Result != ARC_ACCESS_STATE.OK || doc == null)
                        return new BoolResult(false, res.Error != null ? res.Error.ErrorMsg : "Die Heftung konnte nicht geladen werden.");

                    // The work files replace the pages they were checked out from.
                    foreach (KeyValuePair<int, string> kv in outsourced)
                    {
                        if (kv.Key < 1 || kv.Key > doc.DocPages.Count)
                            return new BoolResult(false, string.Format("Die Seite {0} existiert in der Heftung nicht.", kv.Key));
                        if (!File.Exists(kv.Value))
                            return new BoolResult(false, string.Format("Die Datei '{0}' wurde nicht gefunden!", kv.Value));
                        File.Copy(kv.Value, doc.DocPages[kv.Key - 1].fDocFile.strPath, true);
                    }

                    // Archived under the old UID, the entry gets a new UID (a new version); the
                    // user's own lock lets ArchiveNewDocument go on.
                    ArchiveNewDocumentResult arcRes = ArchiveNewDocument(doc);
                    if (arcRes != ArchiveNewDocumentResult.OK)
                        return new BoolResult(false, "Die Heftung konnte nicht eingecheckt werden: " + arcRes.ToString());
                    sNewDocUID = doc.GetDocIndex().DocUID;

                    if (con.State != System.Data.ConnectionState.Open) con.Open();
                    ReleaseCheckOut(sDocUID, sKuerzel, outsourced, con);
                    return new BoolResult(true);
                }
                catch (Exception ex)
                {
                    return new BoolResult(false, "Fehler beim Einchecken der Heftung!\n\n" + ex.Message);
                }
                finally
                {
                    try { if (Directory.Exists(sTmp)) Directory.Delete(sTmp, true); } catch { }
                }
            }
        }

        public BoolResult CheckOutCancel(string sDocUID)
        {
            string sKuerzel = _UserContext.Data.StrKuerzel;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                    ReleaseCheckOut(sDocUID, sKuerzel, ReadOutsourcedDocs(sDocUID, sKuerzel, con), con);
                    return new BoolResult(true);
                }
                catch (Exception ex)
                {
                    return new BoolResult(false, "Fehler beim Verwerfen der ausgecheckten Dateien!\n\n" + ex.Message);
                }
            }
        }

        /// <summary>Page number -> work file of the user's checked-out pages of sDocUID.</summary>
        private static Dictionary<int, string> ReadOutsourcedDocs(string sDocUID, string sKuerzel, OdbcConnection con)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            using (OdbcCommand cmd = new OdbcCommand("SELECT POS, FILE_PATH FROM SYS_OUTSOURCED_DOCS WHERE LOCK_DOC_UID=? AND KUERZEL=?", con))
            {
                cmd.Parameters.AddWithValue("", sDocUID);
                cmd.Parameters.AddWithValue("", sKuerzel);
                using (OdbcDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        result[Convert.ToInt32(r["POS"])] = r["FILE_PATH"].ToString();
                }
            }
            return result;
        }

        /// <summary>Deletes the work files and their rows and releases the user's lock.</summary>
        private static void ReleaseCheckOut(string sDocUID, string sKuerzel, Dictionary<int, string> outsourced, OdbcConnection con)
        {
            foreach (string sFile in outsourced.Values)
            {
                try { if (File.Exists(sFile)) File.Delete(sFile); } catch { }
            }
            using (OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_OUTSOURCED_DOCS WHERE LOCK_DOC_UID=? AND KUERZEL=?", con))
            {
                cmd.Parameters.AddWithValue("", sDocUID);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.ExecuteNonQuery();
            }
            ArcDocLock.UnlockDocument(sDocUID, sKuerzel, con);
        }
    }
}
