/*
 * A tree node for the SEITE level that adds a thumbnail and flags for whether full text and
 * annotations exist.
 */
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;

namespace UAWebCommon.Models.TreeNodes;

public class PageTreeNode : ITreeNode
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

    public ThumbItem THUMB { get; set; }

    public bool FULLTEXT { get; set; }

    public bool ANNOTATION { get; set; }

    public PageTreeNode()
    {
        // Starts as SEITE; CHILDREN stays null unless a caller sets it.
        NODE_TYPE = NodeType.SEITE;
    }
}
