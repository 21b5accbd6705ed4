/*
 * Holds entries that pair a display text with an identifier and a selection flag, in an observable
 * collection. It renders the selected entries as delimited strings: display texts joined by
 * commas, identifiers joined by semicolons.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

namespace ActivityLib.Allgemein
{
    public class SelectableNodeObject
    {
        public SelectableNodeObject(string sDisplayText, string sIdentifier)
        {
            DisplayText = sDisplayText;
            Identifier = sIdentifier;
        }

        public string Identifier { get; set; }
        public string DisplayText { get; set; }
        public bool IsSelected { get; set; }
    }

    public class ObservableSelectableNodeObjectList : ObservableCollection<SelectableNodeObject>
    {
        public ObservableSelectableNodeObjectList() { }

        /// <summary>
        /// Walks the items in collection order and appends each selected DisplayText plus a comma,
        /// then trims the trailing commas. With nothing selected the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            foreach (SelectableNodeObject obj in this.Items)
            {
                if (obj.IsSelected)
                {
                    SB.Append(obj.DisplayText);
                    SB.Append(',');
                }
            }
            return SB.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works like ToString but uses Identifier and ';', so selected ids A and C give "A;C".
        /// </summary>
        public string GetSelected()
        {
            StringBuilder SB = new StringBuilder();
            foreach (SelectableNodeObject obj in this.Items)
            {
                if (obj.IsSelected)
                {
                    SB.Append(obj.Identifier);
                    SB.Append(';');
                }
            }
            return SB.ToString().TrimEnd(new char[] { ';' });
        }
    }
}
