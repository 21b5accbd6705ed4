/*
 * A full-text query carries an on/off flag, a search string and an array of field-value
 * conditions, each with an integer IndexFieldArt.
 */
namespace UAWebCommon.Models;

public class FullTextSearchQueryParams
{
    public bool IsFulltextSearch { get; set; }

    public string FullTextSearchString { get; set; }

    public FullTextSearchParam[] FullTextSearchParams { get; set; }
}

public class FullTextSearchParam
{
    public string IndexField { get; set; }

    public string IndexFieldValue { get; set; }

    public int IndexFieldArt { get; set; }
}
