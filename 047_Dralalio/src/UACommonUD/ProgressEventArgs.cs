/*
 * Carries a progress value and the name of the file being processed to progress event handlers;
 * both are plain read-write properties that start at 0 and an empty string.
 */
using System;

namespace Dralalio.UACommonUD
{
    public  class ProgressEventArgs : EventArgs
    {
        private int _nValue = 0;
        private string _strCurrentFile = string.Empty;

        public ProgressEventArgs()
        {
        }
        #region public Properties

        public int Value
        {
            get
            {
                return _nValue;
            }

            set
            {
                _nValue = value;
            }
        }


        public string StrCurrentFile
        {
            get
            {
                return _strCurrentFile;
            }

            set
            {
                _strCurrentFile = value;
            }
        }

        #endregion
    }
}
