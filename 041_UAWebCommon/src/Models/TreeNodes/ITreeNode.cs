/*
 * Describes a tree node with text, position, node type, offset and ID, display state flags, and
 * parent and child links that let a tree be walked both ways.
 */
using System.Web;
using UAManagement.Capture;

namespace UAWebCommon.Models.TreeNodes
{
    public interface ITreeNode
    {
        string TEXT { get; set; }
        int POSITION { get; set; }
        NodeType NODE_TYPE { get; set; }
        int OFFSET { get; set; }

        string ID { get; set; }
        bool EXPANDED { get; set; }
        bool VISIBLE { get; set; }
        bool LOADED { get; set; }
        bool BUSY { get; set; }
        bool MENU_VISIBLE { get; set; }
        bool SELECTED { get; set; }
        bool ACTIVE { get; set; }

        ITreeNode PARENT { get; set; }

        ITreeNode[] CHILDREN { get; set; }
        
    }
}
