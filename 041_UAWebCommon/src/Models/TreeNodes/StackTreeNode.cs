using UAManagement.Capture;

namespace UAWebCommon.Models.TreeNodes
{
    /// <summary>
    /// Tree node for a capture stack; its NODE_TYPE is STAPEL, as the other tree nodes carry
    /// their own kind (MAPPE, HEFTUNG, SEITE).
    /// </summary>
    public class StackTreeNode : ITreeNode
    {

        public string TEXT { get; set; }

        public int POSITION { get; set; }

        public NodeType NODE_TYPE { get; set; }

        public int OFFSET { get; set; }
        public string ID { get; set; }
        public bool EXPANDED { get; set; }
        public bool VISIBLE { get; set; }
        public bool LOADED { get; set; }
        public bool BUSY { get; set; }
        public bool MENU_VISIBLE { get; set; }
        public bool SELECTED { get; set; }
        public bool ACTIVE { get; set; }
        public ITreeNode PARENT { get; set; }
        public ITreeNode[] CHILDREN { get; set; }

        public StackTreeNode()
        {
            NODE_TYPE = NodeType.STAPEL;
        }
    }
}
