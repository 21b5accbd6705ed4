using System;

namespace L1
{
    public class CStatusMessageChangedEventArgs : EventArgs
    {
        private string _sMessage = string.Empty;
        private int _Value;
        private string _sCategory = string.Empty;
        private bool _bStatus;

        public string Category
        {
            get { return _sCategory; }
            set { _sCategory = value; }
        }

        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public string Message
        {
            get { return _sMessage; }
            private set { _sMessage = value; }
        }

        public bool Status
        {
            get { return _bStatus; }
            private set { _bStatus = value; }
        }

        /// <summary>
        /// Args class constructor
        /// </summary>
        /// <param name="sMsg">progressmessage</param>
        /// <param name="nValue">Maximum int value</param>
        /// <param name="sCategory">Progressestype (can be: JOB_NAME, BATCH_NAME...)</param>
        /// <param name="bStatus">true: should painted on Mainform, false: don`t painting.</param>
        /// <returns></returns>
        public CStatusMessageChangedEventArgs(string sMsg, int nValue, string sCategory, bool bStatus)
        {
            _sMessage = sMsg;
            _Value = nValue;
            _sCategory = sCategory;
            _bStatus = bStatus;
        }
    }
}
