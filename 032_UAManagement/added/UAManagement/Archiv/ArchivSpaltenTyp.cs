// Added for the build: UAManagement.Archiv.ArchivSpaltenTyp, the column kind WorkflowManager gives
// the UID columns (UID_THIS, UID_BASE) of SYS_SUCHTAB when it searches all revisions of a document.
// The value is read as an ART (enumMaskenElemente) by SuchTabTypedExt. The UIDs are text (GUIDs,
// bound as VarChar; other callers give UID_THIS ART 4), so NFT_Long takes the text ART: a numeric
// ART would make the search convert the GUIDs to numbers.
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    public enum ArchivSpaltenTyp
    {
        NFT_Long = enumMaskenElemente.ARC_FELD_STRING
    }
}
