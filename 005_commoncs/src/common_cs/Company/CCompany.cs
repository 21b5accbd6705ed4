/*
 * Holds one company record as read-only values: the constructor stores id, name, description,
 * contact person and e-mail exactly as passed, and the private setters keep outside code from
 * changing them.
 */
using System;

namespace common_cs.Company
{
    public class CCompany
    {
        private String _gId = String.Empty;
        public String Id
        {
            get { return _gId; }
            private set { _gId = value; }
        }
        private String _sName = String.Empty;
        public String Name
        {
            get { return _sName; }
            private set { _sName = value;  }
        }
        private String _sDescription = String.Empty;
        public String Description
        {
            get { return _sDescription; }
            private set { _sDescription = value; }
        }
        private String _sContactPerson = String.Empty;
        public String ContactPerson
        {
            get { return _sContactPerson; }
            private set { _sContactPerson = value; }
        }
        private String _sEmail = String.Empty;
        public String Email
        {
            get { return _sEmail; }
            private set { _sEmail = value; }
        }

        /// <summary>
        /// CCompanyManager passes the ToString of each column here, so a database NULL arrives as
        /// an empty string.
        /// </summary>
        public CCompany(String gCompanyId, String sName, String sDescription, String sContactPerson, String sEmail)
        {
            _gId = gCompanyId;
            _sName = sName;
            _sDescription = sDescription;
            _sContactPerson = sContactPerson;
            _sEmail = sEmail;
        }

    }
}
