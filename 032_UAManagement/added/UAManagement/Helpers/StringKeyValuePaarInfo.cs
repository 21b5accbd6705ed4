// Missing own type: callers in 039, 040, 041 and 047 use
// UAManagement.Helpers.StringKeyValuePaarInfo. A class of that name and shape is nested in
// Dralalio.L1.CL1_UID_Updater (024), but 024 references this assembly, not the other way round,
// so the callers' type is written here once, with the same members: a key (empty until set) and
// a value (null until set). Web callers (de)serialize it as JSON with the names DicKey/DicValue.
using System;

namespace UAManagement.Helpers
{
    public class StringKeyValuePaarInfo
    {
        private string _dicKey = String.Empty;
        public string DicKey
        {
            set { _dicKey = value; }
            get { return _dicKey; }
        }

        private string _dicValue;
        public string DicValue
        {
            set { _dicValue = value; }
            get { return _dicValue; }
        }
    }
}
