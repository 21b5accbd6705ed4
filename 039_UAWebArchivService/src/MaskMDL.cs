/*
 * Defines two property bags with no logic: a column profile for a search result grid (header, key,
 * data type, format, width and visibility, filter and sort flags) and a search mask with a name,
 * an owner and two SEARCH_FIELD arrays.
 */
using UAManagement;
using UAMaskSearch;

namespace UAWebArchivService
{
    public class ArcSearchColumnProfile
    {
        public string headerText { get; set; }
        public string key { get; set; }
        public string dataType { get; set; }
        public string format { get; set; }
        public int width { get; set; }
        public bool hidden { get; set; }
        public bool filterable { get; set; }
        public bool sortable { get; set; }
    }

    public class SearchMaskDefinition
    {
        public string MaskName { get; set; }
        public SEARCH_FIELD[] SearchFields { get; set; }
        public SEARCH_FIELD[] DisplayFields { get; set; }
        public string Owner { get; set; }
    }
}
