/*
 * Combines full-text search parameters with a search type and a date range from dtFrom to dtTo.
 */
using System;
using Dralalio.ApproveService;

namespace UAWebCommon.Models;

public class WFMonitorSearchQuery
{
    public FullTextSearchQueryParams SearchParams;

    public FullTextSearchSearchTypes type;

    public DateTime dtFrom;

    public DateTime dtTo;
}
