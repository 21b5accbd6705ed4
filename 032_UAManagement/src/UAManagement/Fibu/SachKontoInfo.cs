/*
 * SachKontoInfo adds KST, KTR and keyword and Unterkonten arrays to KontoInfoBase; SachKontoInfos
 * pairs an array of them with an error, as returned by SachKonto's list methods.
 */
using System.Data.Odbc;


using ua=UAManagement;

namespace UAManagement.Fibu
{
    public class SachKontoInfo : KontoInfoBase
    {
        public string KST { get; set; }
        public string KTR { get; set; }
        public CSys_SchlagwortInfo[] SCHLAGWOERTER { get; set; }
        public UKNRInfo[] Unterkonten { get; set; }
    }
    public class SachKontoInfos : IManageInfo
    {

        public SachKontoInfo[] Result { get; set; }
        public ua.CManageError Error { get; set; }
    }

}
