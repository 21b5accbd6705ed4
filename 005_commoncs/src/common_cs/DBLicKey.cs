/*
 * Holds one license key row read from the database with its key data, code, activation flag,
 * insert time and subject assignments, which callers can filter by subject name.
 */
using System;

namespace common_cs
{
    /// <summary>
    /// Repräsentiert einen vom Backend direkt aus der Datenbank gelesenen DMS-Lizenzschlüssel
    /// </summary>
    public class DBLicKey
    {
        private string _SN;
        public string SN { get => _SN; set => _SN = value; }

        private LicKeyData _KeyData;
        public LicKeyData KeyData { get => _KeyData; set => _KeyData = value; }

        private string _CODE;
        public string CODE { get => _CODE; set => _CODE = value; }


        private DBAssignInfo[] _Assigns;
        public DBAssignInfo[] Assigns { get => _Assigns; set => _Assigns = value; }

        public DBAssignInfo[] GetAssignsBySubject(string sSubjectName)
        {
            // Upper-cases both names, so "abc" matches "ABC"; no match yields an empty array,
            // while an unset Assigns or a null name throws.
            return Array.FindAll(_Assigns, i => i.SubjectName.ToUpper() == sSubjectName.ToUpper());
        }

        private bool _bAktivated;
        public bool Aktivated { get => _bAktivated; set => _bAktivated = value; }

        private DateTime _InsertTime;


        public DateTime InsertTime { get => _InsertTime; set => _InsertTime = value; }
    }
}
