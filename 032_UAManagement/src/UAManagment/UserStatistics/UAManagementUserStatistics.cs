/*
 * Declares WCF data contracts for statistics. CBenStatistics and CMandStatistics carry three
 * separate counters (Vorgaenge, Workflows, Jobs), while CBenStatistic and CMandStatistic carry a
 * single Count. Each CBen* class nests an array of its matching CMand* type, plus a Kuerzel string
 * and a CManageError. Only members marked DataMember are serialized; public fields and properties
 * are both included.
 */
using System.Data.Odbc;
using System.Runtime.Serialization;

namespace UAManagment.UserStatistics
{
    [DataContract]
    public class CBenStatistics
    {
        /// <summary>
        /// Backs Error and is not a DataMember itself, so the error is serialized once, through the
        /// property.
        /// </summary>
        private UAManagement.CManageError _Error;

        [DataMember]
        public string Kuerzel { get; set; }
        [DataMember]
        public int Vorgaenge;
        [DataMember]
        public int Workflows;
        [DataMember]
        public int Jobs;
        /// <summary>
        /// An array of per-entry rows using the same three counters; it is null unless a caller
        /// fills it.
        /// </summary>
        [DataMember]
        public UAManagment.MandantStatistics.CMandStatistics[] MandStats;
        [DataMember]
        public UAManagement.CManageError Error
        {
            get { return this._Error; }
            set { this._Error = value; }
        }
    }

    [DataContract]
    public class CBenStatistic
    {
        private UAManagement.CManageError _Error;

        [DataMember]
        public string Kuerzel { get; set; }
        [DataMember]
        public int Count;
        /// <summary>
        /// The single-counter counterpart of the nested array above.
        /// </summary>
        [DataMember]
        public UAManagment.MandantStatistics.CMandStatistic[] MandStats;
        [DataMember]
        public UAManagement.CManageError Error
        {
            get { return this._Error; }
            set { this._Error = value; }
        }
    }

}

namespace UAManagment.MandantStatistics
{

    /// <summary>
    /// Identifies an entry by a description and four integer numbers, then holds the same three
    /// counters as CBenStatistics.
    /// </summary>
    [DataContract]
    public class CMandStatistics
    {
        [DataMember]
        public string sDescription;
        [DataMember]
        public int nMandNr;
        [DataMember]
        public int nKanzlei;
        [DataMember]
        public int nBetriebNr;
        [DataMember]
        public int nFibu;
        [DataMember]
        public int Vorgaenge;
        [DataMember]
        public int Workflows;
        [DataMember]
        public int Jobs;
    }

    /// <summary>
    /// Same identifying fields as CMandStatistics, with one Count in place of the three counters.
    /// </summary>
    [DataContract]
    public class CMandStatistic
    {
        [DataMember]
        public string sDescription;
        [DataMember]
        public int nMandNr;
        [DataMember]
        public int nKanzlei;
        [DataMember]
        public int nBetriebNr;
        [DataMember]
        public int nFibu;
        [DataMember]
        public int Count;
    }

}
