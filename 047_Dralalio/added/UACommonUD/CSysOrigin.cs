// Own code that the tree lacks: the originals of scanned/imported pages (the file a page was made
// from, e.g. a PDF or Office file before conversion). The callers show where they live:
// SYS_ORIGINS links an original (ORIGIN_ID) to the pages (PAGE_POS) of an archived document
// (CHILD_ID = UID_THIS of SYS_SUCHTAB); CPage.Data.ORGINAL holds the original's id; callers
// that have no context fetch an original by id alone (new CSysOrigin(null).GetOriginFilePath).
// So the originals are kept as files in one origin folder of the installation: [ORIGINALE]
// PFAD of the ini file, by default ...\ProgramData\TORDALIO\Originale, one subfolder per
// original id holding the file under its original name. GetOriginFilePath/ShowOrigin hand out a
// copy in the work folder of this object (callers move that copy away); Clean/Dispose remove
// what is left there. Storing (Store) is in CSysOrigin.Store.cs.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using common_cs;
using Dralalio.Context;
using UAManagement.Archiv;
using UAManagement.Helpers;

namespace Dralalio.UACommonUD
{
    /// <summary>One page of an archived document that was made from an original.</summary>
    public class SysOriginInfo
    {
        public string Origin_Id { get; set; }
        public string Child_Id { get; set; }
        /// <summary>Position of the page in the document, from 1.</summary>
        public int Page_Pos { get; set; }
        /// <summary>File name of the original ("" when the file is not in the origin folder).</summary>
        public string OrginalName { get; set; }
    }

    /// <summary>The pages of one document made from one original, sorted by page.</summary>
    public class SysOriginInfos
    {
        public string Origin_Id { get; set; }
        public SysOriginInfo[] Result { get; set; }
    }

    public partial class CSysOrigin : IDisposable
    {
        private readonly string _sWorkPath;
        private readonly List<string> _handedOut = new List<string>();

        /// <param name="sWorkPath">Folder for the copies handed out; null: a folder under the temp path.</param>
        public CSysOrigin(string sWorkPath)
        {
            _sWorkPath = string.IsNullOrEmpty(sWorkPath) ? Path.Combine(Path.GetTempPath(), "Orginale") : sWorkPath;
        }

        /// <summary>The folder that holds all originals.</summary>
        public static string OriginRoot
        {
            get
            {
                string sDefault = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO", "Originale");
                string sPath = CHelpFunctions.GetValueFromUnidesIni("ORIGINALE", "PFAD", sDefault);
                return string.IsNullOrEmpty(sPath) ? sDefault : sPath;
            }
        }

        /// <summary>The stored file of the original, null when there is none.</summary>
        protected static FileInfo GetStoredFile(string sOriginId)
        {
            if (string.IsNullOrEmpty(sOriginId) || sOriginId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(OriginRoot, sOriginId));
            if (!dir.Exists)
                return null;
            return dir.GetFiles().OrderBy(f => f.CreationTimeUtc).FirstOrDefault();
        }

        /// <summary>Copies the original into the work folder and returns the copy's path.
        /// Throws FileNotFoundException when the original is not stored.</summary>
        public string GetOriginFilePath(string sOriginId)
        {
            FileInfo stored = GetStoredFile(sOriginId);
            if (stored == null)
                throw new FileNotFoundException(string.Format("Das Original '{0}' ist nicht vorhanden.", sOriginId));

            string sDir = Path.Combine(_sWorkPath, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            string sCopy = Path.Combine(sDir, stored.Name);
            stored.CopyTo(sCopy, true);
            _handedOut.Add(sDir);
            return sCopy;
        }

        /// <summary>Opens a copy of the original with the program registered for its type.</summary>
        public void ShowOrigin(string sOriginId)
        {
            string sFile = GetOriginFilePath(sOriginId);
            CHelpers.StartProcess(sFile);
        }

        /// <summary>Removes the copies handed out (those still in use by a program stay).</summary>
        public void Clean()
        {
            foreach (string sDir in _handedOut.ToArray())
            {
                try
                {
                    if (Directory.Exists(sDir))
                        Directory.Delete(sDir, true);
                    _handedOut.Remove(sDir);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public void Dispose()
        {
            Clean();
        }

        /// <summary>The originals of a document, one entry per original, pages sorted.</summary>
        public static SysOriginInfos[] GetById(string sDocUID, OdbcConnection conn)
        {
            List<SysOriginInfo> rows = new List<SysOriginInfo>();
            using (OdbcCommand cmd = new OdbcCommand("SELECT ORIGIN_ID, CHILD_ID, PAGE_POS FROM SYS_ORIGINS WHERE CHILD_ID = ? ORDER BY ORIGIN_ID, PAGE_POS", conn))
            {
                cmd.Parameters.AddWithValue("", sDocUID ?? string.Empty);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        rows.Add(new SysOriginInfo
                        {
                            Origin_Id = Convert.ToString(rd[0]),
                            Child_Id = Convert.ToString(rd[1]),
                            Page_Pos = rd.IsDBNull(2) ? 0 : Convert.ToInt32(rd[2]),
                        });
                    }
                }
            }

            List<SysOriginInfos> result = new List<SysOriginInfos>();
            foreach (var group in rows.GroupBy(r => r.Origin_Id))
            {
                FileInfo stored = GetStoredFile(group.Key);
                string sName = stored == null ? string.Empty : stored.Name;
                SysOriginInfo[] pages = group.OrderBy(r => r.Page_Pos).ToArray();
                foreach (SysOriginInfo page in pages)
                    page.OrginalName = sName;
                result.Add(new SysOriginInfos { Origin_Id = group.Key, Result = pages });
            }
            return result.ToArray();
        }

        /// <summary>True when at least one page of the document has an original.</summary>
        public static bool IsOriginStored(string sDocUID, OdbcConnection conn)
        {
            using (OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM SYS_ORIGINS WHERE CHILD_ID = ?", conn))
            {
                cmd.Parameters.AddWithValue("", sDocUID ?? string.Empty);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>True when the user shows the originals column (system field "Original").</summary>
        public static bool CanViewOrigins(CUserContext userContext)
        {
            if (userContext == null || userContext.Data == null)
                return false;
            return (userContext.Data.UVStandardFieldSettings & UV_SYSFIELDS.SYS_ORIGINALE) == UV_SYSFIELDS.SYS_ORIGINALE;
        }

        /// <summary>The rule for keeping originals that applies to the module.</summary>
        public static KeepOrigin GetOrigin(UniarchModul modul, CSystemContext systemContext)
        {
            if (systemContext == null || systemContext.Data == null)
                return KeepOrigin.NONE;
            switch (modul)
            {
                case UniarchModul.UD:
                    return systemContext.Data.AutoStoreOriginUD;
                case UniarchModul.UC:
                    return systemContext.Data.AutoStoreOriginUC;
                default:
                    return systemContext.Data.AutoStoreOriginOther;
            }
        }

        /// <summary>ALL keeps every file, CONVERTED only files that are not already images (they are
        /// converted into page images, so the original is lost otherwise), NONE none.</summary>
        public static bool MustKeepOrigin(UniarchModul modul, string sFilePath, KeepOrigin keepOrigin)
        {
            switch (keepOrigin)
            {
                case KeepOrigin.ALL:
                    return true;
                case KeepOrigin.CONVERTED:
                    return !CHelpers.IsPicture(Path.GetExtension(sFilePath ?? string.Empty));
                default:
                    return false;
            }
        }

        /// <summary>Links the originals of the pages to the archived document: originIds[i] is the
        /// original of page i + 1 (empty: none).</summary>
        public static void LinkOriginWithPages(CSystemContext systemContext, string[] originIds, string sArchivId)
        {
            if (originIds == null || string.IsNullOrEmpty(sArchivId) || originIds.All(string.IsNullOrEmpty))
                return;
            using (OdbcConnection conn = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                for (int i = 0; i < originIds.Length; i++)
                {
                    if (string.IsNullOrEmpty(originIds[i]))
                        continue;
                    using (OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_ORIGINS (ORIGIN_ID, CHILD_ID, PAGE_POS) VALUES (?, ?, ?)", conn))
                    {
                        cmd.Parameters.AddWithValue("", originIds[i]);
                        cmd.Parameters.AddWithValue("", sArchivId);
                        cmd.Parameters.AddWithValue("", i + 1);
                        cmd.ExecuteNonQuery();
                    }
                }
                using (OdbcCommand cmd = new OdbcCommand("UPDATE SYS_SUCHTAB SET HAS_ORIGIN = 1 WHERE UID_THIS = ?", conn))
                {
                    cmd.Parameters.AddWithValue("", sArchivId);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
