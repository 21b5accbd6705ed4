/*
 * Serializable addressee record holding a name, an ADRESSAT_ART kind and an e-mail address.
 */
using System;

namespace common_cs
{
    [Serializable]
    public class UA_Adressat
    {
        public  string          strName;
        public  ADRESSAT_ART    Art;
        public  string          strEMail;

        public  UA_Adressat()
        {
            
        }

        /// <summary>
        /// Name and EMail wrap the public fields strName and strEMail, so either route reads and
        /// writes the same value; Art has no property.
        /// </summary>
        public string Name
        {
            get { return this.strName; }
            set { this.strName = value; }
        }
        public string EMail
        {
            get { return this.strEMail; }
            set { this.strEMail = value; }
        }
    }
}
