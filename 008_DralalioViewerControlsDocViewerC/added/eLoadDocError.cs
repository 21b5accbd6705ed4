// Own enum that the first commit lacks (DocViewer.LoadStapling): why a stapling could not be
// loaded; LoadStapling returns 0 when it was loaded and one of these values otherwise, and
// ShowDoc(docUID, out nErrorStatus) hands the value on (-1 and -2 there are its own errors).
namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public enum eLoadDocError
    {
        /// <summary>The stapling is open already (same user) or its folder could not be set up.</summary>
        NoWriteAccess = 1,
        /// <summary>The document is not in the archive's database.</summary>
        IsMissingInDB = 2,
        /// <summary>The user may not see the document (field/folder rights) or the look-up failed.</summary>
        NotSuccessfullRegistered = 3
    }
}
