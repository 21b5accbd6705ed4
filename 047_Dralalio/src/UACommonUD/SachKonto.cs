/*
 * Plain property bags that implement ISachKontoInfoViewBase and hold the data of a Sachkonto. The
 * data consists of mandate, office, FIBU and company numbers, the account number, cost centre and
 * cost unit strings, and an array of UKNRInfo entries. SachKontoInfoViewAll adds BEZEICHNUNG on
 * top of the base. Both types are internal, so only code in this assembly can create them.
 */
using UAManagement.Fibu;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Kapselt die Eigenschaften eines Sachkontos inkl. der 
    /// Eigenschaften der Unterkonten des Sachkontos.
    /// Wird als Ergebnis insbesondere in CSachKontoData verwendet.
    /// </summary>
    internal class SachKontoInfoViewBase : ISachKontoInfoViewBase
    {

        #region ISachKontoInfoViewBase Members

        public int MANDNR
        {
            get;
            set;
        }

        public int KANZLEI
        {
            get;
            set;
        }

        public int FIBU
        {
            get;
            set;
        }

        public int BETRIEBNR
        {
            get;
            set;
        }

        public long NR
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only nullable number, so it can hold no value at all, which is different
        /// from 0.
        /// </summary>
        public long? UKNR
        {
            get;
            set;
        }

        public string KST
        {
            get;
            set;
        }

        public string KTR
        {
            get;
            set;
        }

        public string V_ID
        {
            get;
            set;
        }

        public string SCHLAGWOERTER
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until someone assigns it. Readers should expect null as well as an empty
        /// array.
        /// </summary>
        public UKNRInfo[] Unterkonten
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Keeps every member of the base and adds one string property, so it can be used anywhere an
    /// ISachKontoInfoViewBase is expected.
    /// </summary>
    internal class SachKontoInfoViewAll: SachKontoInfoViewBase
    {
        #region ISachKontoInfoViewAll Members

        public string BEZEICHNUNG
        {
            get;
            set;
        }

        #endregion
    }
}
