/*
 * Reads the index fields stored for the stack manager's active document and keeps the values of
 * the configured field names, in the order those names are listed, then raises DataChanged.
 * Assigning Visible or DocIndexFieldNames reruns this lookup at once.
 */
using System;
using Dralalio.UACommonUD;
using Dralalio.Common;

namespace Dralalio
{
    public class DocIndexHighlight
    {
        public DocIndexHighlight(CStackManager stackManager)
        {
            _StackManager = stackManager;

            // Sets the field directly, so no lookup runs during construction.
            _DocIndexFieldNames = new string[] { "UMSATZ", "DATUM", "U.ST.ID" };
        }

        private CStackManager _StackManager;

        private Boolean _Visible;
        public Boolean Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                // Every assignment, even of an unchanged value, reloads the index and can raise
                // DataChanged.
                UpdateIndexValues();
            }
        }

        private String[] _DocIndexFieldNames;
        public String[] DocIndexFieldNames
        {
            get { return _DocIndexFieldNames; }
            set
            {
                _DocIndexFieldNames = value;
                UpdateIndexValues();
            }
        }

        private String[] _DocIndexFieldValue;
        public String[] DocIndexFieldValue
        {
            get { return _DocIndexFieldValue; }
        }

        public event System.EventHandler<EventArgs> DataChanged;

        public void UpdateIndexValues(bool bSupressChangeEvent = false)
        {
            // Cleared first so that an early return leaves an empty array instead of the previous
            // document's values.
            _DocIndexFieldValue = new string[0];

            var doc = _StackManager.GetDocumentFromID(_StackManager.ActiveDocumentUid);
            if (doc == null)
                return;

            var docIndex = new UADocIndex();
            docIndex.LoadFromDB(_StackManager.SystemContext, doc.Guid);
            if (docIndex == null)
                return;

            var fieldList = new System.Collections.Generic.List<string>();

            // Keys compare case-insensitively, so when two keys differ only in case, Add throws,
            // the empty catch drops the later one, and the first wins.
            var indexFields = new System.Collections.Generic.Dictionary<String, String>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var kvp in docIndex.IndexFields)
            {
                try
                {
                    indexFields.Add(kvp.Key, kvp.Value);
                }
                catch
                {
                }
            }

            // Names absent from the index are skipped, so positions need not match
            // DocIndexFieldNames; with only DATUM present, the result holds one element.
            foreach (var indexFieldName in DocIndexFieldNames)
            {
                if (indexFields.ContainsKey(indexFieldName))
                {
                    fieldList.Add(indexFields[indexFieldName]);
                }
            }

            _DocIndexFieldValue = fieldList.ToArray();

            // Not raised on the early returns above.
            if ((!bSupressChangeEvent) && DataChanged != null)
                DataChanged(this, new EventArgs());
        }
    }
}
