/*
 * Describes event data carrying a node UID, node type, result flag and error text.
 */
using System.Web;
using UAManagement;
using UAManagement.Capture;

namespace UAWebCommon.Models
{
    interface IFinishedEventArgs
    {
        string sNodeUID { get; set; }

        NodeType nodeType { get; set; }

        bool bResult { get; set; }

        string sError { get; set; }
    }
}
