using System.ComponentModel.Design;
using System.Data.Odbc;
using System.Management.Instrumentation;
using UAManagement;

namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Container- Objekt für FENSAREX-StellvertreterBeziehungen
    /// </summary>
    public class CStellvertreterInfos : IManageInfo
    {
        /// <summary>
        /// Stays null unless a caller assigns it. A null value means no error has been recorded.
        /// </summary>
        private CManageError _Error;

        /// <summary>
        /// FENSAREXStellvertreterInfo Member
        /// </summary>
        public CStellvertreterInfo[] StellvertreterInfo { get; set; }

        /// <summary>
        /// Error- Klasseninstanz
        /// </summary>
        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
    }
}
