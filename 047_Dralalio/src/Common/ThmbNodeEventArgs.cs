/*
 * Defines the argument objects passed with thumbnail-view events. DocClickedEventArgs carries only
 * a thumbnail image. ThmbNodeEventArgs copies a node's name, id, child count, type and position,
 * and its parent's id and type, when it is built. Later changes to the nodes therefore do not
 * reach the event. Because it derives from CancelEventArgs, a handler can set Cancel to stop the
 * action.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Infragistics.Win;

namespace Dralalio.Common
{
    public class DocClickedEventArgs : EventArgs
    {
        /// <summary>
        /// A public field that may hold null.
        /// </summary>
        public System.Drawing.Image docThmb = null;

        public DocClickedEventArgs(System.Drawing.Image docThmb)
        {
            this.docThmb = docThmb;
        }
    }

    public class ThmbNodeEventArgs : CancelEventArgs
    {

        private string m_NodeName;
        private UAContainerType m_NodeArt = UAContainerType.NONE;
        private string m_NodeUID = "";
        private int m_ChildCount = 0;
        private int m_AtPosition = -1;
        private string m_UIdParent = null;
        private UAContainerType m_ParentNodeType = UAContainerType.NONE;
        private MODE m_EventArt;
				private string m_PageImagePath = null;

        // New Node name:
        private string m_NewName = string.Empty;

        // UA-Container zugehörige Stapel-Hochlader ID:
        private int m_iStapelLoId = 0;

        // create an object
        public ThmbNodeEventArgs(IEventNode eNode, IEventNode eParentNode, MODE eEventArt, int iPosition)
        {
            // Fehler-Prüfung
            if (eNode == null)
                throw new System.ArgumentNullException("eNode");

            // Event-Parent is not null but keine Stapel
            if (!eNode.GetType().Name.Equals("StapelNode"))
            {
                // The check uses the simple runtime type name. Only a class named exactly
                // "StapelNode" may come without a parent.
                if (eParentNode == null)
                    throw new System.ArgumentNullException("eParentNode");
            }

            this.m_EventArt = eEventArt;
            this.m_NodeName = eNode.NodeName;
            this.m_NodeUID = eNode.DBUId;
            this.m_ChildCount = eNode.ChildCount;
            // The position is stored unchecked. The field initializer of -1 is always overwritten
            // here.
            this.m_AtPosition = iPosition;
            this.m_NodeArt = eNode.EventNodeType; // type of the node the action took place

            if (!eNode.GetType().Name.Equals("StapelNode"))
            {
                this.m_UIdParent = eParentNode.DBUId;
                this.m_ParentNodeType = eParentNode.EventNodeType;
            }
            else
            {
                // Stack nodes get an empty parent id rather than null, so UIdParent is never null
                // after construction.
                this.m_UIdParent = "";
                this.m_ParentNodeType = UAContainerType.NONE;
            }

            // EventData Initialisieren je nach EventNodeType:
            switch (m_NodeArt)
            {
                case UAContainerType.Page:
                    // This cast needs any node that reports Page to be a PageNode instance.
                    // Otherwise it throws InvalidCastException. Nodes of other types leave
                    // PageImagePath null.
                    this.m_PageImagePath = ((Dralalio.Common.PageNode)eNode).PagesDocFileName;
                    break;
                default:
                    break;
            }
        }

        public string NodeName {
            get { return m_NodeName; }
            set { m_NodeName = value; }
        }
        public UAContainerType NodeArt {
            get { return m_NodeArt; }
            set { m_NodeArt = value; }
        }
        public string NodeUID {
            get { return m_NodeUID; }
            set { m_NodeUID = value; }
        }
        /// <summary>
        /// ChildCount and AtPosition have no setters, so they keep the values taken in the
        /// constructor.
        /// </summary>
        public int ChildCount {
            get { return m_ChildCount; }
        }
        public int AtPosition {
            get { return m_AtPosition; }
        }
        public string UIdParent {
            get { return m_UIdParent; }
            set { m_UIdParent = value; }
        }
        public UAContainerType ParentNodeType {
            get { return m_ParentNodeType; }
            set { m_ParentNodeType = value; }
        }
        public MODE EventArt {
            get { return m_EventArt; }
            set { m_EventArt = value; }
        }
        public string PageImagePath {
            get {
                return m_PageImagePath;
            }
            set {
                m_PageImagePath = value;
            }
        }

        /// <summary>
        /// The constructor does not set this. It stays empty until a handler assigns it.
        /// </summary>
        public string NewName {
            get {
                return m_NewName;
            }
            set {
                m_NewName = value;
            }
        }

        /// <summary>
        /// Defaults to 0, and the constructor does not set it.
        /// </summary>
        public int StapelLoId {
            get {
                return m_iStapelLoId;
            }
            set {
                m_iStapelLoId = value;
            }
        }

        public override string ToString()
        {
            StringBuilder sbInfo = new StringBuilder();
            switch (m_NodeArt)
            {
                case UAContainerType.Stack:
                    break;
                case UAContainerType.Folder:
                    break;
                case UAContainerType.Document:
                    break;
                case UAContainerType.Page:
                    break;
                default:
                    break;
            }

            // Whatever NodeArt holds, the result is the inherited Object.ToString.
            return base.ToString();
        }
    }


}
