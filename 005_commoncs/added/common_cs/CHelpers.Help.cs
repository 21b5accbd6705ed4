// Added for the build: CHelpers.GetHelpSection and GetModuleHelpString, which the dialogs of 029,
// 038, 045 and 047 split at ';' and hand to getHelpFromHelpFile (INI section, help file below the
// help folder, entry). Built the way StartDlg2 opens the start help: the help file depends on the
// Fibu (Datev, Dorrinex, Adata), the INI section is MAIN_<module>, the module entry START<module>.
// The OEM edition has no help of its own in this installation, so it does not change the result.
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;

namespace common_cs
{
    public partial class CHelpers
    {
        // The help file of the Fibu, relative to the help folder.
        private static string GetHelpFileName(FIBU fibu)
        {
            switch (fibu)
            {
                case FIBU.DATEV:
                    return @"\Datev\dralalio.chm";
                case FIBU.DORRINEX:
                case FIBU.MANDANT:
                    return @"\Dorrinex\dralalio.chm";
                case FIBU.ADATA:
                    return @"\Adata\dralalio.chm";
                default:
                    return @"\dralalio.chm";
            }
        }

        /// <summary>"&lt;INI section&gt;;&lt;help file&gt;" of the module.</summary>
        public static string GetHelpSection(UniarchModul modul, OEM_TYPE oem, FIBU fibu)
        {
            return "MAIN_" + modul.ToString().ToUpperInvariant() + ";" + GetHelpFileName(fibu);
        }

        /// <summary>"&lt;INI section&gt;;&lt;help file&gt;;&lt;entry&gt;" of the module's start page.</summary>
        public static string GetModuleHelpString(UniarchModul modul, CSystemContext systemContext, Control parent)
        {
            FIBU fibu = systemContext != null ? systemContext.Data.Fibu : FIBU.NOFIBU;
            OEM_TYPE oem = systemContext != null ? systemContext.Data.OEM : OEM_TYPE.NONE;
            return GetHelpSection(modul, oem, fibu) + ";START" + modul.ToString().ToUpperInvariant();
        }
    }
}
