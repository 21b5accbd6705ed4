/*
 * Small state types for the service: an immutable record of a job file and whether it was
 * reinitialized, a duplicate-free list of data entry ids being edited, and a per-directory
 * registry of files still waiting on their last write time. Only WaitingFilesCounter guards its
 * state with a lock; DataEntryEditMode has no synchronization, so concurrent callers must
 * coordinate outside it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UAJCService
{
    [DebuggerDisplay("Filename = {Filename}, Reinitialized = {Reinitialized}")]
    public class JobTask
    {
        private bool _bReinitialized;

        public string Filename
        {
            get { return _sFilename; }
        }

        public bool Reinitialized
        {
            get { return _bReinitialized; }
        }

        private string _sFilename = String.Empty;

        public JobTask(string sFilename, bool bReinitialized)
        {
            this._sFilename = sFilename;
            this._bReinitialized = bReinitialized;
        }
    }

    [DebuggerDisplay("_dataEntrysInEditMode = {_dataEntrysInEditMode.Count}")]
    public class DataEntryEditMode
    {
        /// <summary>
        /// Ids are compared with ordinal string equality, and Add keeps at most one copy of each.
        /// </summary>
        private List<string> _dataEntrysInEditMode = new List<string>();
        public bool Remove(string dataEntryId)
        {
            var iIndex = this._dataEntrysInEditMode.FindIndex(r => r == dataEntryId);
            if (iIndex != -1)
            {
                this._dataEntrysInEditMode.RemoveAt(iIndex);
            }
            // Returns true whether or not the id was present.
            return true;
        }

        public bool Add(string dataEntryId)
        {
            if (this._dataEntrysInEditMode.FindIndex(r => r == dataEntryId) == -1)
            {
                this._dataEntrysInEditMode.Add(dataEntryId);
            }
            return true;
        }

        public int FindIndex(string sId)
        {
            // Returns -1 when the id is not in edit mode.
            return this._dataEntrysInEditMode.FindIndex(r => r == sId);
        }
    }

    [DebuggerDisplay("_filesInWaitForLastWriteTime = {_filesInWaitForLastWriteTime.Count}")]
    public class WaitingFilesCounter
    {
        readonly object _listLocker = new object();
        /// <summary>
        /// Keys are directory paths from Path.GetDirectoryName, and each list holds the full file
        /// names in that directory. Lists are never removed, so an emptied directory stays with a
        /// count of zero.
        /// </summary>
        private ConcurrentDictionary<string, List<string>> _filesInWaitForLastWriteTime = new ConcurrentDictionary<string, List<string>>();

        public bool AddFile(string sFullname)
        {
            // The lock makes the check-then-add on the dictionary and the non-thread-safe List
            // updates one atomic step.
            lock (_listLocker)
            {
                if (!_filesInWaitForLastWriteTime.ContainsKey(Path.GetDirectoryName(sFullname)))
                {
                    _filesInWaitForLastWriteTime.TryAdd(Path.GetDirectoryName(sFullname), new List<string>());
                }

                if (!_filesInWaitForLastWriteTime[Path.GetDirectoryName(sFullname)].Contains(sFullname))
                {
                    _filesInWaitForLastWriteTime[Path.GetDirectoryName(sFullname)].Add(sFullname);
                }
            }
            return true;
        }
        public bool RemoveFile(string sFile)
        {
            lock (_listLocker)
            {
                if (_filesInWaitForLastWriteTime.ContainsKey(Path.GetDirectoryName(sFile)))
                {
                    _filesInWaitForLastWriteTime[Path.GetDirectoryName(sFile)].Remove(sFile);
                }
            }
            return true;
        }

        /// <summary>
        /// sPath must match the key exactly as Path.GetDirectoryName produced it: after adding
        /// C:\in\a.txt and C:\in\b.txt, C:\in gives 2 but C:\in\ gives 0.
        /// </summary>
        public int GetCountFromPath(string sPath)
        {
            int iResult = 0;
            lock (_listLocker)
            {
                if (_filesInWaitForLastWriteTime.ContainsKey(sPath))
                {
                    iResult = _filesInWaitForLastWriteTime[sPath].Count;
                }
            }
            return iResult;
        }
    }
}
