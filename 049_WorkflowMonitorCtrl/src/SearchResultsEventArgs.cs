/*
 * Packages an array of full-text search results with the search type that produced them as event
 * data; both are set once in the constructor and only read afterwards.
 */
using System;
using Dralalio.ApproveService;

namespace WorkflowMonitorCtrl
{
    public class SearchResultsEventArgs : EventArgs
    {
        private FulltextSearchResult[] _workflowIds;
        private FullTextSearchSearchTypes _type;

        /// <summary>
        /// Returns the same array reference the constructor received, so a null input stays null.
        /// </summary>
        public FulltextSearchResult[] Results
        {
            get { return _workflowIds; }
        }
        public FullTextSearchSearchTypes SearchType
        {
            get { return _type; }
        }

        public SearchResultsEventArgs(FulltextSearchResult[] workflowIds, FullTextSearchSearchTypes type)
        {
            _workflowIds = workflowIds;
            _type = type;
        }
    }
}
