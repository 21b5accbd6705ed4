using System.Collections.Generic;

namespace common_cs
{
    /// <summary>
    /// Data of a licence serial number (licence type, model, count, running time). The way a
    /// serial number carries these data is not in the snapshot and is not made up here: no
    /// serial number can be read, ReadSNKeyData returns null and ReadSNKeyDataCode refuses, so
    /// LicMan grants no licence from a key (the licence checks stay in force).
    /// </summary>
    public class LicKeyData
    {
        public LicenseType LicType { get; set; }
        public LicenseModel LicModel { get; set; }
        public int LicCount { get; set; }
        public int DayCount { get; set; }
        public bool IsServiceLicense { get; set; }
        public bool ManagedVersion { get; set; }

        /// <summary>The editions, modules and functions the licence grants beside its model.</summary>
        public List<LicenseModel> GrantedModels { get; set; } = new List<LicenseModel>();

        /// <summary>True when the licence grants one of the models (its own model or a granted one).</summary>
        public bool Grants(ICollection<LicenseModel> models)
        {
            return models.Contains(LicModel) || GrantedModels.Exists(models.Contains);
        }

        /// <summary>Reads the data of serial number sSNKey with the system key; null when it cannot be read.</summary>
        public static LicKeyData ReadSNKeyData(string sSNKey, string sSysKey)
        {
            return null;
        }

        /// <summary>Code of an activation key; the key format is not available.</summary>
        public static uint ReadSNKeyDataCode(string sICKey, string sDecryptKey)
        {
            throw new System.NotSupportedException("Das Format der Aktivierungsschlüssel ist nicht verfügbar.");
        }
    }
}
