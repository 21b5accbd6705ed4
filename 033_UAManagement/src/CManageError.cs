/*
 * Carries one error message, and is marked Serializable so instances can be serialized.
 */
using System;

namespace UAManagement
{
    [Serializable]
    public class CManageError
    {
        public string ErrorMsg { get; set; }

        public CManageError()
        {
        }

        public CManageError(string sErrorMsg)
        {
            this.ErrorMsg = sErrorMsg;
        }
    }
}
