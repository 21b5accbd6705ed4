/*
 * Holds a key, its insert and update command strings, and existence, completion and timestamp
 * fields.
 */
using System;

namespace common_cs.Classification
{
    internal class CacheItem
    {
        public string sKey;
        public string sInsertCmd;
        public string sUpdateCmd;
        public bool bIsExist;

        public bool bIsCompletedAction;
        public DateTime dtCommandTimeStamp;
    }
}
