/*
 * Holds seven settable string properties, one per named job function, for a parameter object;
 * nothing here validates or defaults them, so each stays null until a caller assigns it and any
 * string is accepted unchanged.
 */
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgParamExtJobFunctions
    {
        public string JNameAnalyse
        {
            get;
            set;
        }

        public string JNameOcr
        {
            get;
            set;
        }

        public string JNameArchiv
        {
            get;
            set;
        }

        public string JNameDatenextration
        {
            get;
            set;
        }

        public string JNameAddFile
        {
            get;
            set;
        }

        public string JNameXmlExport
        {
            get;
            set;
        }

        public string JNameSaveAs
        {
            get;
            set;
        }

    }
}
