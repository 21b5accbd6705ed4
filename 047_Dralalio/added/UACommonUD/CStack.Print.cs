// Added for the build: the print overloads of Dralalio.UACommonUD.CStack that UDInstance.PrintStack
// (031) calls, as the folder and the document have them: print with the given filter, or (none
// given) with the filter the user picks in the print options.
using System;
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        public void PrintStapling(IntPtr Handle, PrintingModus? PrintFilter)
        {
            PrintStapling(Handle, PrintFilter, new System.Drawing.Printing.PrinterSettings(), false);
        }

        public void PrintStapling(IntPtr Handle)
        {
            PrintStapling(Handle, (PrintingModus?)null);
        }
    }
}
