/*
 * Carries one KOSTENSTELLE record with its BEZEICHNUNG and ART, the four mandant key fields
 * required by IMandantIdentification, a string ID, attached CSys_SchlagwortInfo entries and,
 * through IManageInfo, a CManageError slot.
 */
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class KostenStelleInfo : IMandantIdentification, IManageInfo
    {
        #region IMandantIdentification Members

        public int MANDNR { get; set; }

        public int KANZLEI { get; set; }

        public int FIBU { get; set; }

        public int BETRIEBNR { get; set; }

        #endregion

        public string KOSTENSTELLE { get; set; }
        public string BEZEICHNUNG { get; set; }
        public int ART { get; set; }

        public string ID { get; set; }
        public CSys_SchlagwortInfo[] SCHLAGWOERTER { get; set; }

        #region IManageInfo Members

        public CManageError Error { get; set; }

        #endregion
    }
}
