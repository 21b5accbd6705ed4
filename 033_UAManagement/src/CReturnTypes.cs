/*
 * Four result wrappers pair a value with an optional CManageError, so methods can report failure
 * without throwing. The constructor that takes a message creates an Error only for a non-empty
 * message, and callers test Error for null to detect failure. Defaults differ: false for
 * BoolResult, -1 for IntResult and LongResult, and an empty string for StringResult. The value
 * alone therefore does not show whether an error occurred.
 */
namespace UAManagement
{
    public class BoolResult
    {
        private bool m_Result = false;
        private CManageError _Error;

        public bool Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public BoolResult()
        { }

        public BoolResult(bool result, string sErrorMsg)
        {
            m_Result = result;
            // A null or empty message leaves Error null, which callers read as success. For
            // example, new BoolResult(false, null) is a plain false, not a failure.
            if(!string.IsNullOrEmpty(sErrorMsg))
                _Error = new CManageError(sErrorMsg);
        }
    }

    public class IntResult
    {
        /// <summary>
        /// -1 is the value of a result built with the parameterless constructor.
        /// </summary>
        private int _Result = -1;
        private CManageError _Error;

        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public IntResult(int result, string sErrorMsg)
        {
            _Result = result;
            if (!string.IsNullOrEmpty(sErrorMsg))
                _Error = new CManageError(sErrorMsg);
        }

        public IntResult()
        {
        }
    }

    public class StringResult
    {
        private string _Result = string.Empty;
        private CManageError _Error;

        public string Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public StringResult()
        {
        }

        public StringResult(string result, string sErrorMsg)
        {
            _Result = result;
            if (!string.IsNullOrEmpty(sErrorMsg))
                _Error = new CManageError(sErrorMsg);
        }
    }

    public class LongResult
    {
        private long _Result = -1;
        private CManageError _Error;

        public long Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        public LongResult(long result, string sErrorMsg)
        {
            _Result = result;
            if (!string.IsNullOrEmpty(sErrorMsg))
                _Error = new CManageError(sErrorMsg);
        }

        public LongResult()
        {
        }
    }
}
