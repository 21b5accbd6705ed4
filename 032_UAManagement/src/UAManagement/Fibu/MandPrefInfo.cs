using Dralalio.Context;
using System.Data.Odbc;
using UAManagement.SystemClasses;

namespace UAManagement.Fibu
{
    /// <summary>
    /// One SYS_MAND_PREF row. The property is spelled SCHLUSSEL while the column is SCHLUESSEL.
    /// </summary>
    public class MandPrefInfo : IManageInfo
    {
        /// <summary>
        /// Mandant dem die Option angehört.
        /// </summary>
        public int MANDANT { get; set; } = 0;

        /// <summary>
        /// Schlüssel der Option
        /// </summary>
        public string SCHLUSSEL { get; set; }

        /// <summary>
        /// Wert der Option
        /// </summary>
        public string WERT { get; set; }

        /// <summary>
        /// Kanzlei Nummer
        /// </summary>
        public int KANZLEI { get; set; } = 0;

        /// <summary>
        /// Zusätzliche Werte die bspw. als XML vorliegen können oder Binary
        /// </summary>
        public string XML_SETTINGS { get; set; } = null;

        /// <summary>
        /// Gibt den Fehler bei exzeptionel Fehlern
        /// </summary>
        public CManageError Error { get; set; } = null;
    }




}
