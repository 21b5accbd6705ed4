/*
 * Holds the connection and job-server settings for the WiaDok connector as an XML-serialisable
 * object. The properties carry default values, and the constructor starts an empty list of
 * per-client transaction codes. SaveData and LoadData write and read the whole object through
 * CXmlSerializer, at a path that defaults to WiaDokSettings.xml.
 */
using System.Collections.Generic;
using UAManagement.Serializer;

namespace JobSrvWiaDokCon
{
    public class WiaDokSettings
    {
        public WiaDokSettings ()
        {
            MANDANT_TRANSACTION_CODES = new List<MANDANT_TRANSACTION_CODE>();
        }
        /// <summary>
        /// Pairs a client number with its transaction code; as a struct, an item read from the list
        /// is a copy, so changing its fields does not change the list entry.
        /// </summary>
        public struct MANDANT_TRANSACTION_CODE
        {
            public int MAND_NR { get; set; }
            public string TRANSACTION_CODE{ get; set; }
        }
        #region Properties
        public List<MANDANT_TRANSACTION_CODE> MANDANT_TRANSACTION_CODES { get; set; }
        
        /// <summary>
        /// The value contains a {0} placeholder, so it must go through string.Format before use.
        /// </summary>
        private string _BASE_URL = "https://publisher-api.wiadok.de/rest/{0}";
        public string BASE_URL { get { return _BASE_URL; } set { _BASE_URL = value; } }


        private string _WIA_DOK_USER = "scanuser@mail.example";
        public string WIA_DOK_USER { get { return _WIA_DOK_USER; } set { _WIA_DOK_USER = value; } }

        private string _WIA_DOK_PWD = "<password>";
        public string WIA_DOK_PWD { get { return _WIA_DOK_PWD; } set { _WIA_DOK_PWD = value; } }

        private int _WIA_DOK_LOCATION_ID = 3641654;
        public int WIA_DOK_LOCATION_ID { get { return _WIA_DOK_LOCATION_ID; } set { _WIA_DOK_LOCATION_ID = value; } }

        private string _JOB_SRV_SENDER_KUERZEL = "SU";
        public string JOB_SRV_SENDER_KUERZEL { get { return _JOB_SRV_SENDER_KUERZEL; } set { _JOB_SRV_SENDER_KUERZEL = value; } }

        private string _JOB_SRV_WORKFLOW_NAME = "Analysieren und Leerseiten entfernen";
        public string JOB_SRV_WORKFLOW_NAME { get { return _JOB_SRV_WORKFLOW_NAME; } set { _JOB_SRV_WORKFLOW_NAME = value; } }

        private common_cs.WF_MODUL _JOB_SRV_WF_MODUL = common_cs.WF_MODUL.DOK;
        public common_cs.WF_MODUL JOB_SRV_WF_MODUL { get { return _JOB_SRV_WF_MODUL; } set { _JOB_SRV_WF_MODUL = value; } }

        /// <summary>
        /// The default addressee is a role (ADRESSAT_ART.ROLLE) identified by its Name, not a
        /// single user.
        /// </summary>
        private common_cs.UA_Adressat  _JOB_SRV_ADRESSAT = new common_cs.UA_Adressat { Art = common_cs.ADRESSAT_ART.ROLLE, Name = "Administratoren" };
        public common_cs.UA_Adressat JOB_SRV_ADRESSAT { get { return _JOB_SRV_ADRESSAT; } set { _JOB_SRV_ADRESSAT = value; } }

        #endregion Properties

        #region Data IO
        public bool SaveData(string sPath = "WiaDokSettings.xml")
        {
            // Returns the bool from CXmlSerializer.Serialize unchanged, with no exception handling
            // here.
            return CXmlSerializer.Serialize<WiaDokSettings>(this, sPath);
        }

        public static WiaDokSettings LoadData(string sPath= "WiaDokSettings.xml")
        {
            // No fallback here: whatever Deserialize returns for a missing or bad file is passed
            // on unchanged.
            return CXmlSerializer.Deserialize<WiaDokSettings>(sPath);
        } 
        #endregion Data IO
    }
}
