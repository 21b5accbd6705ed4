/*
 * Carries the NoteInfo entries found on one page of one document.
 */
using Dralalio.UAAnnotations;

namespace Dralalio.UACommon
{
    public class DocPageNoteInfo
    {
        public string DocUID { get; set; }
        public int PageIndex { get; set; }
        public NoteInfo[] NoteInfos;

    }

}
