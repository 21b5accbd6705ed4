/*
 * Groups one account suggestion and its booking suggestions under a UID, with an Error slot for
 * failures.
 */
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class SysVorschlagInfo : IManageInfo
    {

        public CManageError Error { get; set; }

        private string _UID;
        public string UID
        {
            get
            {
                return _UID;
            }

            // Only the KontoVorschlag present at assignment time gets the new UID.
            // Buchungsvorschlaege entries are not updated.
            set
            {
                _UID = value;

                if (KontoVorschlag != null)
                {
                    KontoVorschlag.UID = _UID;
                }
            }
        }

        public Sys_Konten_VorschlagInfo KontoVorschlag { get; set; }
        public SysBuVorschlagInfo[] Buchungsvorschlaege { get; set; }
    }

}
