/*
 * Lists file contents under a relative path, optionally filtered by a search pattern, and fetches
 * one content's bytes.
 */
namespace UAManagement.Interfaces
{
    public interface IFolderFileBrowserData
    {
        StringArrayResult LoadFileContents(string sRelPath);
        StringArrayResult LoadFileContents(string sRelPath, string sSearchPattern);
        ByteResult GetFileContent(string sFileContentName);
    }
}
