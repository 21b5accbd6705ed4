/*
 * Resolves the paths of external executables from the [EXE] section of an INI file, once, inside
 * the constructor, and exposes each path through a read-only property. Every lookup is given a
 * default. A few defaults are built from the [DIR] BIN directory, P2TB, P2TC and P2TD default to
 * empty, and the rest use fixed absolute paths under a program-files install folder. Nothing reads
 * the file again later, so a change to the INI only takes effect in a new instance. Paths are
 * returned as read; none is checked for existence.
 */
using System.IO;

using UAManagement.Helpers;

namespace Dralalio.Context
{
    public class Exes
    {
        #region Properties

        public string UPDCPY
        {
            get { return _sUPDCPY; }
        }

        public string UPDLIV
        {
            get { return _sUPDLIV; }
        }

        public string UNIARC
        {
            get { return _sUNIARC; }
        }

        public string UNIAM
        {
            get { return _sUNIAM; }
        }

        public string UNIBM
        {
            get { return _sUNIBM; }
        }

        public string UNICAP
        {
            get { return _sUNICAP; }
        }

        public string UNIDES
        {
            get { return _sUNIDES; }
        }

        public string PRUEF
        {
            get { return _sPRUEF; }
        }

        public string UAINFO
        {
            get { return _sUAINFO; }
        }

        public string ADDIMP
        {
            get { return _sADDIMP; }
        }

        public string ARCEXP
        {
            get { return _sARCEXP; }
        }

        public string UNIHVE
        {
            get { return _sUNIHVE; }
        }

        public string AD2EDE
        {
            get { return _sAD2EDE; }
        }

        public string UNIMM
        {
            get { return _sUNIMM; }
        }

        /// <summary>
        /// Read from the PRNCON key, not from a key named UNIPRN.
        /// </summary>
        public string UNIPRN
        {
            get { return _sUAPrnConnect; }
        }

        public string WORKFLOWTRACKER
        {
            get { return _sWorkflowTracker; }
        }

        public string UAFILECONVERTER
        {
            get { return _sUAFileConverter; }
        }

        /// <summary>
        /// Read from the PADAEXT key and stored in _sPageDataExtractor.
        /// </summary>
        public string PAGE_DATA_EXTRACTOR
        {
            get { return _sPageDataExtractor; }
        }

        public string PFExt
        {
            get { return _sPFExt; }
        }

        public string PFCtr
        {
            get { return _sPFCtr; }
        }

        /// <summary>
        /// Defaults to P2TCPDF.exe inside an OCR5 subfolder of the BIN directory.
        /// </summary>
        public string P2TCPDF
        {
            get { return _sP2TCPDF; }
        }

        public string UAColorDetector
        {
            get { return _sUAColorDetector; }
        }

        public string UAFILEDESKEW
        {
            get { return _sUAFileDeskew; }
        }

        public string UAWebPage2PdfConv
        {
            get { return _sUAWebPage2PdfConv; }
        }

        public string ZUGFERDEXTRACTOR
        {
            get { return _sZUGFeRDExtractor; }
        }

        public string SearchablePDFCreator
        {
            get { return _sSearchablePDFCreator; }
        }

        public string DatevMandantenAbgleich
        {
            get { return _sDatevMandantenAbgleich; }
        }

        /// <summary>
        /// Has no default path: it stays empty unless the INI names a file.
        /// </summary>
        public string P2TB
        {
            get { return _P2TB; }
        }

        /// <summary>
        /// Gibt die Exe für den WCF P2T Server an
        /// </summary>
        public string P2TA
        {
            get { return _P2TA; }
        }

        /// <summary>
        /// Gibt die Exe für den P2T Server an
        /// </summary>
        public string P2TC
        {
            get { return _P2TC; }
        }


        /// <summary>
        /// Like P2TB and P2TC, it defaults to an empty string.
        /// </summary>
        public string P2TD
        {
            get { return _P2TD; }
        }

        public string UAMAILCONNECTOR
        {
            get { return _UAMAILCONNECTOR; }
        }

        public string ADATAUPD
        {
            get { return _sADATAUPD; }
        }

        public string UAXRVIEWER
        {
            get { return _sUAXRVIEWER; }
        }


        #endregion //Properties

        #region Members

        private string _sUPDCPY = string.Empty;
        private string _P2TB = string.Empty;
        private string _UAMAILCONNECTOR = string.Empty;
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
        private string _sAD2EDE = string.Empty;
        private string _sUNIMM = string.Empty;
        /// <summary>
        /// Only the constructor reads this INI path; it is kept but not used again.
        /// </summary>
        private string _sUnidesIniPath = string.Empty;
        private string _sUAPrnConnect = string.Empty;
        private string _sWorkflowTracker = string.Empty;
        private string _sUAFileConverter = string.Empty;
        private string _sPageDataExtractor = string.Empty;
        private string _sPFExt = string.Empty;
        private string _sPFCtr = string.Empty;
        private string _sP2TCPDF = string.Empty;
        private string _sUAColorDetector = string.Empty;
        private string _sUAFileDeskew = string.Empty;
        private string _sUAWebPage2PdfConv = string.Empty;
        private string _sZUGFeRDExtractor = string.Empty;
        private string _sSearchablePDFCreator = string.Empty;
        private string _sDatevMandantenAbgleich = string.Empty;
        private string _P2TA = string.Empty;
        private string _P2TC = string.Empty;
        private string _P2TD = string.Empty;
        private string _sADATAUPD = string.Empty;
        private string _sUAXRVIEWER = string.Empty;

        #endregion //Members

        /// <summary>
        /// Does all of the INI reading here; each property only returns the value stored at this
        /// point.
        /// </summary>
        public Exes(string sUnidesIniPath)
        {
            _sUnidesIniPath = sUnidesIniPath;

            // BIN defaults to empty. Path.Combine with an empty first part returns just the file
            // name, so the BIN-based defaults then become relative names such as "p2ta.exe".
            string sBinPath = CHelpFunctions.GetValueFromUnidesIni("DIR", "BIN", "", _sUnidesIniPath);

            // For example, BIN = C:\x\bin gives a default of C:\x\bin\p2ta.exe.
            _P2TA = CHelpFunctions.GetValueFromUnidesIni("EXE", "P2TA", Path.Combine(sBinPath, "p2ta.exe"), _sUnidesIniPath);
            // These three lookups get an empty default, so a missing entry leaves the property
            // empty instead of pointing at a file.
            _P2TB = CHelpFunctions.GetValueFromUnidesIni("EXE", "P2TB", "", _sUnidesIniPath);
            _P2TC = CHelpFunctions.GetValueFromUnidesIni("EXE", "P2TC", "", _sUnidesIniPath);
            _P2TD = CHelpFunctions.GetValueFromUnidesIni("EXE", "P2TD", "", _sUnidesIniPath);
            // From here on, the defaults are fixed absolute paths that ignore BIN, so a different
            // install folder is picked up only through explicit INI entries.
            _sUPDCPY = CHelpFunctions.GetValueFromUnidesIni("EXE", "UPDCPY", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UpdCopy.exe", _sUnidesIniPath);
            _sUPDLIV = CHelpFunctions.GetValueFromUnidesIni("EXE", "UPDLIV", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UpdLive.exe", _sUnidesIniPath);
            _sUNIARC = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIARC", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\uniarch.exe", _sUnidesIniPath);
            _sUNIAM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIAM", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\IniArc.exe", _sUnidesIniPath);
            _sUNIBM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIBM", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\BenMan.exe", _sUnidesIniPath);
            _sUNICAP = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNICAP", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\unicap.exe", _sUnidesIniPath);
            _sUNIDES = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIDES", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\unides.exe", _sUnidesIniPath);
            _sPRUEF = CHelpFunctions.GetValueFromUnidesIni("EXE", "PRUEF", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\PruefBer1.exe", _sUnidesIniPath);
            _sUAINFO = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAINFO", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\uainfo.exe", _sUnidesIniPath);
            _sADDIMP = CHelpFunctions.GetValueFromUnidesIni("EXE", "ADDIMP", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\addimp.exe", _sUnidesIniPath);
            _sARCEXP = CHelpFunctions.GetValueFromUnidesIni("EXE", "ARCEXP", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\arcexp.exe", _sUnidesIniPath);
            _sUNIHVE = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIHVE", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\arcexp.exe", _sUnidesIniPath);
            _sAD2EDE = CHelpFunctions.GetValueFromUnidesIni("EXE", "AD2EDE", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\ad2ede.exe", _sUnidesIniPath);
            _sUNIMM = CHelpFunctions.GetValueFromUnidesIni("EXE", "UNIMM", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\arcexp.exe", _sUnidesIniPath);
            // The key name PRNCON differs from the UNIPRN property that exposes the value.
            _sUAPrnConnect = CHelpFunctions.GetValueFromUnidesIni("EXE", "PRNCON", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\prnconnect.exe", _sUnidesIniPath);
            _sWorkflowTracker = CHelpFunctions.GetValueFromUnidesIni("EXE", "WORKFLOWTRACKER", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\WorkflowTracker.exe", _sUnidesIniPath);
            _sUAFileConverter = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAFileConverter", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UAFileConverter.exe", _sUnidesIniPath);
            _sSearchablePDFCreator = CHelpFunctions.GetValueFromUnidesIni("EXE", "SearchablePDFCreator", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\SearchablePDFCreator.exe", _sUnidesIniPath);
            _sUAWebPage2PdfConv = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAWEBPAGE2PDFCONV", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UAWebPage2PdfConv.exe", _sUnidesIniPath);
            _sDatevMandantenAbgleich = CHelpFunctions.GetValueFromUnidesIni("EXE", "DatevMandantenAbgleich", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\DatevMandantenAbgleich.exe", _sUnidesIniPath);
            _sZUGFeRDExtractor = CHelpFunctions.GetValueFromUnidesIni("EXE", "ZUGFeRDExtractor", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\ZUGFeRDExtractor.exe", _sUnidesIniPath);
            _UAMAILCONNECTOR = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAMAILCONNECTOR", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UAMailConnector.exe", _sUnidesIniPath);
            _sADATAUPD = CHelpFunctions.GetValueFromUnidesIni("EXE", "ADATAUPD", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\ADATAUpd.exe", _sUnidesIniPath);
            _sUAXRVIEWER = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAXRVIEWER", "C:\\Programme\\TORDALIO\\Dralalio\\bin\\UAXRViewer.exe", _sUnidesIniPath);
            // The remaining tools go back to defaults built from the BIN directory.
            _sUAFileDeskew = CHelpFunctions.GetValueFromUnidesIni("EXE", "UAFileDeskew", Path.Combine(sBinPath, "UAFileDeskew.exe"), _sUnidesIniPath);
            _sPFExt = CHelpFunctions.GetValueFromUnidesIni("EXE", "PFExt", Path.Combine(sBinPath, "PFExt.exe"), _sUnidesIniPath);
            _sPFCtr = CHelpFunctions.GetValueFromUnidesIni("EXE", "PFCtr", Path.Combine(sBinPath, "PFCtr.exe"), _sUnidesIniPath);
            // Looked up under PADAEXT, with PaDaExt.exe in BIN as the default.
            _sPageDataExtractor = CHelpFunctions.GetValueFromUnidesIni("EXE", "PADAEXT", Path.Combine(sBinPath, "PaDaExt.exe"), _sUnidesIniPath);
            _sUAColorDetector = CHelpFunctions.GetValueFromUnidesIni("EXE", "UACOLORDETECTOR", Path.Combine(sBinPath, "UAColorDetector.exe"), _sUnidesIniPath);
            // The two nested Path.Combine calls give <BIN>\OCR5\P2TCPDF.exe, or the relative path
            // OCR5\P2TCPDF.exe when BIN is empty.
            _sP2TCPDF = CHelpFunctions.GetValueFromUnidesIni("EXE", "P2TCPDF", Path.Combine(Path.Combine(sBinPath, "OCR5"), "P2TCPDF.exe"), _sUnidesIniPath);
        }
    }
}
