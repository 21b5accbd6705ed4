/*
 * Requests to move one or several tree nodes. Each MovingParameters gives the source node, its
 * parent and position, and the target node and position. NodeType covers the whole request, even
 * when it moves several nodes.
 */
using UAManagement.Capture;

namespace UAWebCommon.Models;

public class MovingMultiRequest
{
    public MovingParameters[] MovingParameters { get; set; }

    public NodeType NodeType { get; set; }
}

public class MovingSingleRequest
{
    public MovingParameters MovingParameters { get; set; }

    public NodeType NodeType { get; set; }
}

public class MovingParameters
{
    public string SourceNodeID { get; set; }

    public string SourceNodeParentID { get; set; }

    public int SourcePos { get; set; }

    public string TargetNodeID { get; set; }

    public int TargetPos { get; set; }
}
