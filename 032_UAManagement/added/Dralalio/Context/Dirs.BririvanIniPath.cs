// Added for the build: Dirs.BririvanIniPath, which callers in 047 read for the INI file of the
// installation. That file is the one Dirs keeps as UnidesIniPath (CHelpFunctions.GetUnidesIniPath
// gives GetBririvanIniPath), so both names give the same path.
namespace Dralalio.Context
{
    public partial class Dirs
    {
        /// <summary>Pfad zur Bririvan.ini (the same file as UnidesIniPath).</summary>
        public string BririvanIniPath
        {
            get { return _sUnidesIniPath; }
        }
    }
}
