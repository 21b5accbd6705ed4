/*
 * Carries the document id, file name, maximum and current step of a data transfer to event
 * handlers. Because it extends CancelEventArgs, a handler can set Cancel, and the code that raised
 * the event can read it back. All four values are fixed at construction.
 */
using System.ComponentModel;

namespace Dralalio
{
    public class DataTransferEventArgs : CancelEventArgs
    {
        public int Max
        {
            get { return _nMax; }
        }

        public int ProgressStep
        {
            get { return _nProgressStep; }
        }

        public string DocId
        {
            get { return _sDocId; }
        }

        public string Filename
        {
            get { return _sFilename; }
        }

        private int _nMax = 0;
        private int _nProgressStep = 0;
        private string _sDocId = string.Empty;
        private string _sFilename = string.Empty;
        public DataTransferEventArgs(string sDocId, string sFilename, int nMax, int nProgressStep)
        {
            _nMax = nMax;
            _nProgressStep = nProgressStep;
            _sDocId = sDocId;
            _sFilename = sFilename;
        }
    }
}
