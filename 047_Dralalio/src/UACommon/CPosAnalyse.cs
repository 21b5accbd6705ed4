/*
 * Checks whether a line of text looks like the header row of an item table by counting how many of
 * a fixed set of column labels it contains.
 */
using System;
using System.Linq;

namespace Dralalio.UACommon
{
    internal class CPosAnalyse
    {
        private const int MinTags = 3;

        private string[] text;

        private string[] BlockBeginTags = new string[]
            { 
                "Menge", 
                "Artikel", 
                "Bezeichnung ", 
                "Preis", 
                "Einheit", 
                "Art-Nr.", 
                "Pos"
            };

        

        private CPosAnalyse(string[] text)
        {
            this.text = text;
        }
        
        /// <summary>
        /// Matches labels as case-insensitive substrings and returns true as soon as MinTags labels
        /// are found. Example: "Pos Menge Artikel" matches Menge, Artikel and Pos, which makes 3.
        /// The label "Bezeichnung " has a trailing space, so that word at the end of a line does
        /// not count.
        /// </summary>
        private bool HasBlockKennung(string zeile)
        {
            int counter = 0;
            foreach(string kennung in BlockBeginTags)
            {
                if(zeile.ToUpper().Contains(kennung.ToUpper()))
                {
                    ++counter;
                    if (counter >= MinTags)
                        return true;
                }
            }

            return false;
        }

        private bool Analyse()
        { 
            foreach(string zeile in text)
            {
                if(HasBlockKennung(zeile))
                { }
            }
            return true;
        }
    }
}
