// Added for the build: CAROFieldHelpers.AroModul, the modules whose folders get their index
// defaults completed (WorkflowManager.CompleteIndexFieldsWithDefaults compares it with the MODUL of
// the folder's SYS_STAPEL row, a common_cs.UniarchModul number). AROMODUL_STEUERAKTEN has the
// number of UniarchModul.Steueraktenarchiv (198). UniarchModul has no KAOA module, so
// AROMODUL_KAOA gets the next number after the last UniarchModul member (274); no stack carries
// it until such a module exists.
namespace UAManagement.Archiv.AROFieldFunction
{
    public partial class CAROFieldHelpers
    {
        public enum AroModul : short
        {
            AROMODUL_STEUERAKTEN = 198,
            AROMODUL_KAOA = 274
        }
    }
}
