// Added for the build: Feld.IsInvalidOrdnerFieldName, called by SuchControlUltra (027) while it
// lists the fields shared by the selected folders. The names are the system and internal fields
// that Feld.GetByOrdner (033 Archiv/Feld.cs) skips: they have FELDER rows but are never handed out
// as index fields of a folder.
using System;
using System.Collections.Generic;

namespace UAManagement.Archiv
{
    public partial class Feld
    {
        private static readonly HashSet<string> _InvalidOrdnerFieldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "VOLLTEXT", "A_NAME", "A_DATUM", "A_ZEIT", "UID_THIS", "UID_PARENT", "UID_BASE",
            "ARO", "UID_HEFT", "SYS_USER", "CHILD_COUNT", "SEG", "OFFS"
        };

        public static bool IsInvalidOrdnerFieldName(string sFeldName)
        {
            return sFeldName != null && _InvalidOrdnerFieldNames.Contains(sFeldName);
        }
    }
}
