/*
 * A tree node for the HEFTUNG level. It holds the shared node flags, text, position, offset,
 * parent and child links, plus four status flags and a signal state.
 */
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;

namespace UAWebCommon.Models.TreeNodes;

public class DocTreeNode : ITreeNode
{
    public string ID { get; set; }

    public bool EXPANDED { get; set; }

    public bool VISIBLE { get; set; }

    public bool LOADED { get; set; }

    public bool BUSY { get; set; }

    public bool MENU_VISIBLE { get; set; }

    public bool SELECTED { get; set; }

    public bool ACTIVE { get; set; }

    public string TEXT { get; set; }

    public int POSITION { get; set; }

    public NodeType NODE_TYPE { get; set; }

    public int OFFSET { get; set; }

    public ITreeNode PARENT { get; set; }

    public ITreeNode[] CHILDREN { get; set; }

    public bool STAT_EXP_DMS { get; set; }

    public bool STAT_EXP_FIBU { get; set; }

    public bool STAT_GESP { get; set; }

    public bool STAT_ARC { get; set; }

    public Dralalio.UACommonUD.ThumbSLightState SIGNAL_STATE { get; set; }

    public DocTreeNode()
    {
        // Each new node starts as HEFTUNG, but the setter stays public, so callers can still
        // change it.
        NODE_TYPE = NodeType.HEFTUNG;
    }
}
