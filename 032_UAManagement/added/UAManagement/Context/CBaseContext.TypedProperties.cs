// Part of CBaseContext for callers in common_cs (CSystemContextData): a typed SetProperty and the
// cached int read of a SYSPARA_ value, keyed "SYSTEM_<name>" like the other SYSTEM settings.
using System.Data.Odbc;

namespace UAManagement.Context
{
    public partial class CBaseContext
    {
        /// <summary>
        /// Stores the value in SYSPARA_: an int (or bool as 1/0) goes to INT_WERT, anything else
        /// as its text to CHAR_WERT.
        /// </summary>
        public bool SetProperty<T>(string sProperty, T value)
        {
            object o = value;
            if (o is int)
                return SetProperty(sProperty, (int)o);
            if (o is bool)
                return SetProperty(sProperty, (bool)o ? 1 : 0);
            return SetProperty(sProperty, o == null ? null : o.ToString());
        }

        /// <summary>
        /// Reads an int setting through the int cache under "SYSTEM_" + name, loading it from
        /// SYSPARA_ with the given default on a miss. A char entry under the same key wins.
        /// </summary>
        protected int GetSystemIntCacheProperty(string propertyName, int defaultValue = 0)
        {
            string sKey = "SYSTEM_" + propertyName;
            int returnValue;
            if (!this._dicFibuIntProperties.TryGetValue(sKey, out returnValue))
            {
                using (OdbcConnection con = new OdbcConnection(this._sBririvanConnStr))
                {
                    con.Open();
                    returnValue = LoadSysPara(propertyName, defaultValue, con);
                }
                this._dicFibuCharProperties.Remove(sKey);
                this._dicFibuIntProperties[sKey] = returnValue;
            }

            string sChar;
            if (this._dicFibuCharProperties.TryGetValue(sKey, out sChar))
                int.TryParse(sChar, out returnValue);
            return returnValue;
        }
    }
}
