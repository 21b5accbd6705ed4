/*
 * Keeps a retry counter in a file named TryCount inside a given directory. The constructor reads
 * the stored value once if the file exists. After that, the value lives in memory, and each
 * assignment to Count rewrites the file straight away, creating it if needed.
 */
using System;
using System.IO;

namespace WELTADOR.Services.JCService
{
    public class TryCount
    {
        private string _Dir = String.Empty;
        private bool _bExists = false;
        private int _nTryCount = 0;
        public string UsedDir
        {
            get { return _Dir; }
        }
        public bool Exists
        {
            get { return _bExists; }
        }
        public int Count
        {
            get { return _nTryCount; }
            set
            {
                _nTryCount = value;
                WriteCountValue();
            }
        }
        public TryCount(string sDir)
        {
            _Dir = sDir;
            // The file name is used as a search pattern, and Directory.GetFiles throws if the
            // directory does not exist.
            if (Directory.GetFiles(_Dir, "TryCount").Length > 0)
            {
                _bExists = true;
                _nTryCount = ReadCountValue();
            }
        }
        private int ReadCountValue()
        {
            var nCount = 0;
            using (var fs = new FileStream(Path.Combine(_Dir, "TryCount"), FileMode.Open))
            {
                using (var tr = new StreamReader(fs))
                {
                    var sCntValue = tr.ReadLine();
                    // If the first line is missing or is not an integer, TryParse leaves nCount at
                    // zero, so zero is returned.
                    if (int.TryParse(sCntValue, out nCount))
                    {
                        _nTryCount = nCount;
                    }
                }
            }
            return nCount;
        }
        private int WriteCountValue()
        {
            const int nRet = 0;
            using (var fs = new FileStream(Path.Combine(_Dir, "TryCount"), FileMode.Create))
            {
                using (var tw = new StreamWriter(fs))
                {
                    tw.WriteLine(_nTryCount);
                }
            }
            return nRet;
        }
    }
}
