// Own code that the tree lacks: the data of UDInstance.BeforeImportMandantChanged, raised when an
// exchange file to import belongs to another client than the current one; the handler decides
// (Cancel) whether the import goes on into the import's client.
using System;

namespace Dralalio
{
    public class BeforeImportMandantChangedEventArgs : EventArgs
    {
        /// <summary>Client number of the data to import.</summary>
        public int ImpotMandantNummer { get; set; }

        /// <summary>Client number the user works in now.</summary>
        public int AktuelleMandantNummer { get; set; }

        public bool Cancel { get; set; }
    }
}
