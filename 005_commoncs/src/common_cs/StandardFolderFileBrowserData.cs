using System;
using UAManagement.Interfaces;
using System.IO;
using UAManagement;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>
    /// Folder browsing on local disk, with paths relative to the application data directory
    /// DEF_DATA.
    /// </summary>
    public class StandardFolderFileBrowserData : IFolderFileBrowserData
    {
        private CSystemContext _sysContext = null;

        public StandardFolderFileBrowserData(CSystemContext sysContext)
        {
            _sysContext = sysContext;
        }

        #region IFolderFileBrowserData

        /// <summary>
        /// Loads the file contents of the specified path and search pattern.
        /// The path is relative to the application data path.
        /// </summary>
        /// <param name="sRelPath">Path relative to the application data path</param>
        /// <param name="sSearchPattern">Search pattern for the file names</param>
        /// <returns>Path names</returns>
        public StringArrayResult LoadFileContents(string sRelPath, string sSearchPattern)
        {
            StringArrayResult sAr = new StringArrayResult();

            string sAbsPath = string.Empty;

            // Path.Combine throws on illegal path characters; that is turned into an error result
            // instead of an exception.
            try
            {
                sAbsPath = Path.Combine(_sysContext.Data.DirectoryContext.DEF_DATA, sRelPath);
            }
            catch (Exception ex)
            {
                sAr.Error = new CManageError(ex.ToString());
                return sAr;
            }

            // A missing directory is an error, whereas an existing but empty directory yields an
            // empty array without error.
            if (!Directory.Exists(sAbsPath))
            {
                sAr.Error = new CManageError("Verzeichnis existiert nicht.");
                return sAr;
            }
            else
            {
                // Returns absolute paths, not paths relative to DEF_DATA.
                string[] saAllFiles = Directory.GetFiles(sAbsPath, sSearchPattern);

                sAr.Result = saAllFiles;
            }

            return sAr;
        }

        /// <summary>
        /// For keeping things consistent with other new methods in the document server.
        /// </summary>
        /// <param name="sRelPath"></param>
        /// <returns></returns>
        public StringArrayResult LoadFileContents(string sRelPath)
        {
            return LoadFileContents(sRelPath, "*.*");
        }


        /// <summary>
        /// A missing file gives a result with no error, so callers must check the content
        /// themselves.
        /// </summary>
        public ByteResult GetFileContent(string sFileContentName)
        {
            ByteResult br = new ByteResult();

            // An absolute file name, such as one returned by the listing, replaces DEF_DATA in
            // Path.Combine and is read only if it lies within DEF_DATA.
            string sFilePath = Path.GetFullPath(Path.Combine(_sysContext.Data.DirectoryContext.DEF_DATA, sFileContentName));
            string sDataRoot = Path.GetFullPath(_sysContext.Data.DirectoryContext.DEF_DATA).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            if (!sFilePath.StartsWith(sDataRoot, StringComparison.OrdinalIgnoreCase))
                return br;

            if (File.Exists(sFilePath))
            {
                br.Result = File.ReadAllBytes(sFilePath);
                return br;
            }
            else
                return br;
        }

        #endregion
    }
}
