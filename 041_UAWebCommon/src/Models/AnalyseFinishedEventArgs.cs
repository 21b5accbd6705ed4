/*
 * Reports the outcome of an analysis for one node: its id, node type, success flag and error text.
 */
namespace UAWebCommon.Models;

public class AnalyseFinishedEventArgs : IFinishedEventArgs
{
    public string sNodeUID { get; set; }

    public UAManagement.Capture.NodeType nodeType { get; set; }

    public bool bResult { get; set; }

    public string sError { get; set; }
}
