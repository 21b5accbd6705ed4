/*
 * Lists standard zoom modes for fitting to width, height or both; the values are 0, 2 and 3, so 1
 * is not a defined member.
 */
using System.Drawing.Imaging;
using System.Web;
using System.Windows.Forms;
using UAAnnotations;
using UAManagement;
using UAManagement.Context;
using UAManagement.User;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using Dralalio;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;

namespace UAWebCommon.Models
{
    public enum STD_ZOOM_MODE
    {
        FIT_WIDTH = 0,
        FIT_HEIGHT = 2,
        FIT_BOTH = 3,
    }
}
