/*
 * Serializable struct implementing IXMLTreeItem_V1 that stores a node index and an entry text
 * behind plain get/set properties.
 */
using System;
using UAManagement.Archiv;

namespace UAManagement.Archiv
{
    [Serializable]
    public struct TreeItem : IXMLTreeItem_V1
    {
        private string nodeIndex;
        
        public string NodeIndex
        {
            get { return nodeIndex; }
            set { nodeIndex = value; }
        }

        private string entry;
        public string Entry
        {
            get { return entry; }
            set { entry = value; }
        }
    }
}
