// Missing own types: KoSITValidationIndex imports the namespace
// Dralalio.UACommonUD.XRechnung.XRValidator for KoSITValidationInfo, the info block of one KoSIT
// validation that it (de)serializes as XML; CStack.AddFiles.cs (namespace Dralalio.UACommonUD) creates an
// XRValidator with the working folder, the archive connection string and the database type before it
// validates e-invoices (the validation itself runs through CHelpers.RunKoSITValidatorC). The class
// sits in Dralalio.UACommonUD, where CStack finds it; a class of that name in
// Dralalio.UACommonUD.XRechnung would clash with the namespace of the same name.
using System.IO;
using Dralalio.Context;

namespace Dralalio.UACommonUD.XRechnung.XRValidator
{
    /// <summary>Result of one KoSIT validation of an e-invoice.</summary>
    public class KoSITValidationInfo
    {
        public string HEFT_ID { get; set; }
        public bool Accepted { get; set; }
        public int CountErrors { get; set; }
        public int CountWarnings { get; set; }
        public string[] Messages { get; set; }
    }
}

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Holds the settings of a KoSIT validation run: the working folder (created if missing), the
    /// archive connection string and the database type.
    /// </summary>
    public class XRValidator
    {
        public string WorkingPath { get; private set; }
        public string ConnStr { get; private set; }
        public DBType DbType { get; private set; }

        public XRValidator(string workingPath, string connStr, DBType dbType)
        {
            WorkingPath = workingPath;
            ConnStr = connStr;
            DbType = dbType;
            if (!string.IsNullOrEmpty(workingPath) && !Directory.Exists(workingPath))
                Directory.CreateDirectory(workingPath);
        }
    }
}
