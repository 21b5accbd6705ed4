// Added for the build: the kind of file event the document server reports (FileItemEventArgs,
// FileItemCancelableEventArgs in FileWatcher.cs, raised by DocServerManager); not in the snapshot.
// Members are the ones the callers use.
namespace UADocSrv
{
    public enum FileAction
    {
        NONE = 0,
        ADD,
        DELETE
    }
}
