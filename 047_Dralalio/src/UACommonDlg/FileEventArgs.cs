/*
 * Bundles a file, a page number and a scan destination into event data, filled by the constructor
 * and read through public, writable fields.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;


using Infragistics.Win.UltraWinGrid;

using Dralalio.DB;

namespace Dralalio.UACommonDlg
{
    public class FileEventArgs : EventArgs
    {
        public FileInfo fi;
        public int PageNr;
        public ScanDestination Dest;

        /// <summary>
        /// Copies each argument as given without checks, so a null file or destination reaches
        /// handlers unchanged.
        /// </summary>
        public FileEventArgs(FileInfo fi, int PageNr, ScanDestination Dest)
        {
            this.fi = fi;
            this.PageNr = PageNr;
            this.Dest = Dest;
        }
    }
}
