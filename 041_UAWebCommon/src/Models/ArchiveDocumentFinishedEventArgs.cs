/*
 * Carries the result of archiving one node, with the same four members as
 * AnalyseFinishedEventArgs.
 */
namespace UAWebCommon.Models;

public class ArchiveDocumentFinishedEventArgs : IFinishedEventArgs
{
    public string sNodeUID { get; set; }

    public UAManagement.Capture.NodeType nodeType { get; set; }

    public bool bResult { get; set; }

    public string sError { get; set; }
}
