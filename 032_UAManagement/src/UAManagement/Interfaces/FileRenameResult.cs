/*
 * Reports the outcome of a file rename as one of four codes, alongside the error data inherited
 * from CManageError.
 */
namespace UAManagement.Interfaces
{
    public class FileRenameResult : CManageError
    {
        public enum FileRenameResults
        {
            OK,
            FILE_NOT_EXISTS,
            ALLREADY_EXIST,
            COPY_ERROR
        }

        private FileRenameResults _result;

        public FileRenameResults Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
