/*
 * Defines the serializable info and error types for managed items, plus result wrappers that pair
 * a bool, int, string or long value with an optional error. Each wrapper's two-argument
 * constructor creates an L1CManageError only for a non-empty message, so a null Error means no
 * message was given.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Data.Common;


namespace Dralalio.L1
{
    #region Structure

        [Serializable()]
        public class L1CManageInfo : Dralalio.L1.L1IManageInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Path { get; set; }
            public L1CManageError Error { get; set; }

            /// <summary>
            /// Uppercases the value, replaces each character outside A-Z and 0-9 with an
            /// underscore, and keeps at most the first 20 characters. For example, "my file.txt"
            /// becomes "MY_FILE_TXT" (11 characters), while a 30-character value is cut to 20. A
            /// null value throws.
            /// </summary>
            public static string BuildID(string sValue)
            {
                return System.Text.RegularExpressions.Regex.Replace(sValue.ToUpper(), "[^A-Z0-9]", "_").Substring(0, Math.Min(sValue.Length, 20));
            }
        }

        [Serializable()]
        public class L1CManageError
        {
            public string ErrorMsg { get; set; }

            /// <summary>
            /// This parameterless constructor lets serializers create an instance and then fill
            /// ErrorMsg.
            /// </summary>
            public L1CManageError()
            {
            }

            public L1CManageError(string sErrorMsg)
            {
                ErrorMsg = sErrorMsg;
            }
        }

        public class L1BoolResult
        {
            /// <summary>
            /// Stays false unless a constructor or the setter changes it.
            /// </summary>
            private bool m_Result = false;
            private L1CManageError _Error;

            public bool Result
            {
                get { return m_Result; }
                set { m_Result = value; }
            }

            public L1CManageError Error
            {
                get { return _Error; }
                set { _Error = value; }
            }

            public L1BoolResult()
            {
            }

            public L1BoolResult(bool result, string sErrorMsg)
            {
                m_Result = result;
                // A null or empty message leaves Error null rather than holding an empty error.
                if (!string.IsNullOrEmpty(sErrorMsg))
                {
                    _Error = new L1CManageError(sErrorMsg);
                }
            }
        }

        public class L1IntResult
        {
            /// <summary>
            /// Defaults to -1, so an instance built with the parameterless constructor reports -1
            /// until Result is set.
            /// </summary>
            private int _Result = -1;
            private L1CManageError _Error;

            public int Result
            {
                get { return _Result; }
                set { _Result = value; }
            }

            public L1CManageError Error
            {
                get { return _Error; }
                set { _Error = value; }
            }

            public L1IntResult(int result, string sErrorMsg)
            {
                _Result = result;
                // An empty message gives no error object, so callers test Error for null to see
                // whether a message was given.
                if (!string.IsNullOrEmpty(sErrorMsg))
                {
                    _Error = new L1CManageError(sErrorMsg);
                }
            }

            public L1IntResult()
            {
            }
        }

        public class L1StringResult
        {
            /// <summary>
            /// Starts as an empty string rather than null, so reading Result after the
            /// parameterless constructor returns "".
            /// </summary>
            private string _Result = string.Empty;
            private L1CManageError _Error;

            public string Result
            {
                get { return _Result; }
                set { _Result = value; }
            }

            public L1CManageError Error
            {
                get { return _Error; }
                set { _Error = value; }
            }

            public L1StringResult()
            {
            }

            public L1StringResult(string result, string sErrorMsg)
            {
                _Result = result;
                if (!string.IsNullOrEmpty(sErrorMsg))
                {
                    _Error = new L1CManageError(sErrorMsg);
                }
            }
        }

        public class L1LongResult
        {
            /// <summary>
            /// Defaults to -1, as the int wrapper does, when no value is supplied.
            /// </summary>
            private long _Result = -1;
            private L1CManageError _Error;

            public long Result
            {
                get { return _Result; }
                set { _Result = value; }
            }

            public L1CManageError Error
            {
                get { return _Error; }
                set { _Error = value; }
            }

            public L1LongResult(long result, string sErrorMsg)
            {
                _Result = result;
                // An error is attached only for a non-empty message; the value is stored either
                // way.
                if (!string.IsNullOrEmpty(sErrorMsg))
                {
                    _Error = new L1CManageError(sErrorMsg);
                }
            }

            public L1LongResult()
            {
            }
        }
    #endregion
}
