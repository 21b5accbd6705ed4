/*
 * Reports the outcome of data extraction for one node: its id, node type, success flag and error
 * text.
 */
using UAManagement.Capture;

namespace UAWebCommon.Models;

public class DataExtractionFinishedEventArgs : IFinishedEventArgs
{
    public string sNodeUID { get; set; }

    public NodeType nodeType { get; set; }

    public bool bResult { get; set; }

    public string sError { get; set; }
}
