/*
 * A tree node for the MAPPE level, with the same shared node members as the other node types plus
 * a FOLDER_TYPE.
 */
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;

namespace UAWebCommon.Models.TreeNodes;

public class FolderTreeNode : ITreeNode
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

    public FolderTypes FOLDER_TYPE { get; set; }

    public FolderTreeNode()
    {
        // Sets the node type at creation, so a fresh node already reports MAPPE before any other
        // field is filled.
        NODE_TYPE = NodeType.MAPPE;
    }
}
