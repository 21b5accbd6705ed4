using UAManagement.Interfaces;
using UAManagement;
using Dralalio.Context;
using UADocSrv;

namespace common_cs
{
    /// <summary>
    /// Folder browsing against the document server; paths are relative to its data path.
    /// </summary>
    public class DocServerFolderFileBrowserData : IFolderFileBrowserData
    {
        private CSystemContext _sysContext = null;

        public DocServerFolderFileBrowserData(CSystemContext sysContext)
        {
            _sysContext = sysContext;
        }

        #region IFolderFileBrowserData Members

        /// <summary>
        /// Loads all file contents of the specified path.
        /// </summary>
        /// <param name="sRelPath"></param>
        /// <returns></returns>
        public StringArrayResult LoadFileContents(string sRelPath)
        {
            return LoadFileContents(sRelPath, "*.*");
        }

        /// <summary>
        /// Loads the file contents of the specified path and the search pattern.
        /// The path is relative to the global document server data path.
        /// </summary>
        /// <param name="sRelPath"></param>
        /// <param name="sSearchPattern"></param>
        /// <returns></returns>
        public StringArrayResult LoadFileContents(string sRelPath, string sSearchPattern)
        {
            return _sysContext.Data.DocSrvManager.GetFileNamesRel2DataPath(sRelPath, sSearchPattern);
        }

        /// <summary>
        /// The file name is passed unchanged to the server, so it must be relative to the same data
        /// path as the listing.
        /// </summary>
        public ByteResult GetFileContent(string sFileContentName)
        {
            return _sysContext.Data.DocSrvManager.GetGeneralFileItem(sFileContentName);
        }

        #endregion
    }
}
