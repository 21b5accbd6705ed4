/*
 * Three exception types: one with a fixed German message for methods that VALLERA mode does not
 * support, and two for missing INI files.
 */
using System;

namespace UAManagement.Exceptions
{
    public class VALLERAMethodNotSupportedException : Exception
    {
        public VALLERAMethodNotSupportedException() : base("Die Methode ist mit dem VALLERA-Modus(Kontennummererweiterung von Int32 auf Int64) nicht kompatibel.")
        {

        }
    }
    public class SNIniNotFoundException : System.Exception
    {
        public SNIniNotFoundException()
        {

        }
        public SNIniNotFoundException(string sMessage):base(sMessage)
        {

        }

        public override string ToString()
        {


            return base.ToString();
        }
    }
    public class UnidesIniNotFoundException : System.Exception
    {
        public UnidesIniNotFoundException()
        {

        }
        public UnidesIniNotFoundException(string sMessage)
            : base(sMessage)
        {

        }

        /// <summary>
        /// With no inner exception this returns only Message, with no type name or stack trace.
        /// Otherwise it joins the messages from this exception down to the innermost one with
        /// newlines; an outer A wrapping an inner B gives "A", a newline, then "B".
        /// </summary>
        public override string ToString()
        {

            String sMsg = String.Empty;
            if (InnerException == null)
            {
                return Message;
            }

            Exception ex = this;
            while (ex.InnerException != null)
            {
                sMsg += ex.Message + Environment.NewLine;
                ex = ex.InnerException;
            }
            sMsg += ex.Message;
           

            return sMsg;


        }
    }
}
