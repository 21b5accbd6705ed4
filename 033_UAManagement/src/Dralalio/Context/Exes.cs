/*
 * Looks up executable paths under the "EXE" section of the ini file whose path the constructor
 * receives, and exposes each one through a read-only property. All lookups happen once, in the
 * constructor, and no member writes the fields afterwards. A change to the ini file is therefore
 * seen only by a new instance. Callers get each path from its property; this code never starts a
 * process.
 */
using UAManagement.Helpers;

namespace Dralalio.Context
{
    public class Exes
    {
        #region "Member Variables"

        private string _sUPDCPY = string.Empty;
        private string _sUPDLIV = string.Empty;
        private string _sUNIARC = string.Empty;
        private string _sUNIAM = string.Empty;
        private string _sUNIBM = string.Empty;
        private string _sUNICAP = string.Empty;
        private string _sUNIDES = string.Empty;
        private string _sPRUEF = string.Empty;
        private string _sUAINFO = string.Empty;
        private string _sADDIMP = string.Empty;
        private string _sARCEXP = string.Empty;
        private string _sUNIHVE = string.Empty;
        private string _sUNIMM = string.Empty;
        /// <summary>
        /// Holds the ini path given to the constructor; it is used only by the lookups there.
        /// </summary>
        private string _sUnidesIniPath = string.Empty;
        /// <summary>
        /// Field, ini key and property use three different names here: the key "PRNCON" fills this
        /// field, which the UNIPRN property returns.
        /// </summary>
        private string _sUAPrnConnect = string.Empty;

        #endregion //"MemberVariables"

        public Exes(string sUnidesIniPath)
        {
            _sUnidesIniPath = sUnidesIniPath;

            // Each call passes the section "EXE", a key, a hard-coded default path and the ini
            // path. The default therefore decides the value whenever the helper falls back to it.
            _sUPDCPY = CHelpFunctions.GetValueFromUnidesIni("EXE", "UPDCPY", @"C:\Programme\TORDALIO\Dralalio\bin\UpdCopy.exe", _sUnidesIniPath);
            _sUPDLIV = CHelpFunctions.GetValueFromUnidesIni("EXE", "UPDLIV", @"C:\Programme\TORDALIO\Dralalio\bin\UpdLive.exe", _sUnidesIniPath);
            _sUNIARC = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIARC", @"C:\Programme\TORDALIO\Dralalio\bin\uniarch.exe", _sUnidesIniPath);
            _sUNIAM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIAM", @"C:\Programme\TORDALIO\Dralalio\bin\IniArc.exe", _sUnidesIniPath);
            _sUNIBM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIBM", @"C:\Programme\TORDALIO\Dralalio\bin\BenMan.exe", _sUnidesIniPath);
            _sUNICAP = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNICAP", @"C:\Programme\TORDALIO\Dralalio\bin\unicap.exe", _sUnidesIniPath);
            _sUNIDES = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIDES", @"C:\Programme\TORDALIO\Dralalio\bin\unides.exe", _sUnidesIniPath);
            _sPRUEF = CHelpFunctions.GetValueFromUnidesIni("EXE", "PRUEF", @"C:\Programme\TORDALIO\Dralalio\bin\PruefBer1.exe", _sUnidesIniPath);
            _sUAINFO = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAINFO", @"C:\Programme\TORDALIO\Dralalio\bin\uainfo.exe", _sUnidesIniPath);
            _sADDIMP = CHelpFunctions.GetValueFromUnidesIni("EXE", "ADDIMP", @"C:\Programme\TORDALIO\Dralalio\bin\addimp.exe", _sUnidesIniPath);
            _sARCEXP = CHelpFunctions.GetValueFromUnidesIni("EXE", "ARCEXP", @"C:\Programme\TORDALIO\Dralalio\bin\arcexp.exe", _sUnidesIniPath);
            // UNIHVE and UNIMM pass the same default path as ARCEXP. If the helper falls back to
            // the default for all three keys, the three properties return the same executable.
            _sUNIHVE = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIHVE", @"C:\Programme\TORDALIO\Dralalio\bin\arcexp.exe", _sUnidesIniPath);
            _sUNIMM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIMM", @"C:\Programme\TORDALIO\Dralalio\bin\arcexp.exe", _sUnidesIniPath);
            // The key here is "PRNCON", which matches neither this field's name nor the property
            // UNIPRN.
            _sUAPrnConnect = CHelpFunctions.GetValueFromUnidesIni("EXE", "PRNCON", @"C:\Programme\TORDALIO\Dralalio\bin\prnconnect.exe", _sUnidesIniPath);
        }

        /// <summary>
        /// The properties are get-only and just return the strings fetched during construction.
        /// </summary>
        public string UPDCPY { get => _sUPDCPY; }
        public string UPDLIV { get => _sUPDLIV; }
        public string UNIARC { get => _sUNIARC; }
        public string UNIAM { get => _sUNIAM; }
        public string UNIBM { get => _sUNIBM; }
        public string UNICAP { get => _sUNICAP; }
        public string UNIDES { get => _sUNIDES; }
        public string PRUEF { get => _sPRUEF; }
        public string UAINFO { get => _sUAINFO; }
        public string ADDIMP { get => _sADDIMP; }
        public string ARCEXP { get => _sARCEXP; }
        public string UNIHVE { get => _sUNIHVE; }
        public string UNIMM { get => _sUNIMM; }
        public string UNIPRN { get => _sUAPrnConnect; }
    }
}
