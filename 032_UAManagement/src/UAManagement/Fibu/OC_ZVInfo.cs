using System;
using System.Data.Odbc;
using System.Collections.ObjectModel;

using Dralalio.Context;
using UAManagement.SystemClasses;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Liste mit ZVInfo - Objekten
    /// </summary>
    public class OC_ZVInfo : ObservableCollection<ZVInfo>
    {
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public OC_ZVInfo() : base() { }

        /// <summary>
        /// Konstruktor. Erstellt eine Observable - Collection von den angegeben Infos
        /// </summary>
        /// <param name="infos">Array von ZVInfos</param>
        public OC_ZVInfo(ZVInfo[] infos) : this()
        {
            // A null array throws here; an empty array gives an empty collection.
            foreach (ZVInfo info in infos)
            {
                Add(info);
            }
        }
    }
}
