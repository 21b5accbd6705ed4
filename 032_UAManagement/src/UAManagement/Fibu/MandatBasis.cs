/*
 * Holds the identity fields shared by client records (number, Kanzlei, Fibu, description and
 * address) plus an Error slot. MandatBasisInfos pairs an array of them with a single error.
 */
using Dralalio.Context;
using System.Data.Odbc;
using UAManagement.SystemClasses;

namespace UAManagement.Fibu
{
    public class MandatBasisInfo : IManageInfo
    {
        // Basic Mandanteninformationen (X)

        public int MANDANTENNR { get; set; } = 0;

        public int KANZLEI { get; set; } = 0;

        public int FIBU { get; set; } = 0;

        public string BESCHR { get; set; } = null;

        /// <summary>
        /// StrassenName
        /// </summary>
        public string STRASSE { get; set; }

        public string PLZ { get; set; }

        public string ORT { get; set; }

        /// <summary>
        /// Pads the number to five digits: MANDANTENNR 42 with BESCHR "Test" gives "00042 - Test".
        /// </summary>
        public string VolleBezeichnung { get { return $"{MANDANTENNR.ToString("00000")} - {BESCHR}"; } }

        public CManageError Error { get; set; } = null;
    }
   

    public class MandatBasisInfos
    {
        /// <summary>
        /// Gibt den Fehler bei exzeptionel Fehlern
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Ergebnistab
        /// </summary>
        public MandatBasisInfo[] Result { get; set; }
    }
}
