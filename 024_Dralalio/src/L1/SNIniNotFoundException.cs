/*
 * Exception type with an optional message; ToString returns the base Exception text unchanged.
 */
using System;

namespace L1
{
    public class SNIniNotFoundException : Exception
    {
        public SNIniNotFoundException()
            : base()
        { }

        public SNIniNotFoundException(string sMessage)
            : base(sMessage)
        { }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
