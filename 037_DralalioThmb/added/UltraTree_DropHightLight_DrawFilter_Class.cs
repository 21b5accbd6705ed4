// Own class of Dralalio.Thmb that the first commit lacks (UAThmbCtrl creates it and sets it as the
// DrawFilter of its tree): it keeps the node under the pointer during drag and drop and where on
// that node the drop would go (DropLinePositionEnum), and draws that as a frame around the node or
// a line above or below it.
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Dralalio.Thmb
{
    public class UltraTree_DropHightLight_DrawFilter_Class : IUIElementDrawFilter
    {
        /// <summary>Lets a handler narrow the drop positions a node accepts.</summary>
        public class QueryStateAllowedForNodeEventArgs : EventArgs
        {
            public UltraTreeNode Node { get; private set; }
            public DropLinePositionEnum DropLinePosition { get; private set; }
            public DropLinePositionEnum StatesAllowed { get; set; }

            public QueryStateAllowedForNodeEventArgs(UltraTreeNode node, DropLinePositionEnum dropLinePosition, DropLinePositionEnum statesAllowed)
            {
                Node = node;
                DropLinePosition = dropLinePosition;
                StatesAllowed = statesAllowed;
            }
        }

        public event EventHandler<QueryStateAllowedForNodeEventArgs> QueryStateAllowedForNode;

        private UltraTreeNode _dropHightLightNode;
        private DropLinePositionEnum _dropLinePosition = DropLinePositionEnum.None;

        /// <summary>Pixels at the top and bottom edge of a node that mean "above" or "below" it.</summary>
        public int EdgeSensitivity { get; set; }

        public UltraTreeNode DropHightLightNode { get { return _dropHightLightNode; } }

        public DropLinePositionEnum DropLinePosition { get { return _dropLinePosition; } }

        /// <summary>Highlights node for a drop at pt (client coordinates of the tree).</summary>
        public void SetDropHighlightNode(UltraTreeNode node, Point pt)
        {
            DropLinePositionEnum position = DropLinePositionEnum.None;
            if (node != null)
            {
                Rectangle bounds = node.Bounds;
                if (pt.Y < bounds.Top + EdgeSensitivity)
                    position = DropLinePositionEnum.AboveNode;
                else if (pt.Y > bounds.Bottom - EdgeSensitivity - 1)
                    position = DropLinePositionEnum.BelowNode;
                else
                    position = DropLinePositionEnum.OnNode;

                var args = new QueryStateAllowedForNodeEventArgs(node, position, DropLinePositionEnum.All);
                QueryStateAllowedForNode?.Invoke(this, args);
                if ((args.StatesAllowed & position) == 0)
                {
                    // A refused edge falls back to the node itself when that is allowed.
                    position = (args.StatesAllowed & DropLinePositionEnum.OnNode) != 0 ? DropLinePositionEnum.OnNode : DropLinePositionEnum.None;
                }
                if (position == DropLinePositionEnum.None)
                    node = null;
            }
            SetState(node, position);
        }

        public void ClearDropHighlight()
        {
            SetState(null, DropLinePositionEnum.None);
        }

        private void SetState(UltraTreeNode node, DropLinePositionEnum position)
        {
            if (node == _dropHightLightNode && position == _dropLinePosition)
                return;
            UltraTreeNode old = _dropHightLightNode;
            _dropHightLightNode = node;
            _dropLinePosition = position;
            Repaint(old);
            Repaint(node);
        }

        private static void Repaint(UltraTreeNode node)
        {
            if (node != null && node.Control != null)
                node.Control.Invalidate();
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (_dropHightLightNode != null && drawParams.Element is NodeTextUIElement
                && drawParams.Element.GetContext(typeof(UltraTreeNode)) == _dropHightLightNode)
                return DrawPhase.AfterDrawElement;
            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            Graphics g = drawParams.Graphics;
            Rectangle r = drawParams.ElementDrawingRect;
            if (g == null || r.IsEmpty)
                return false;
            using (var pen = new Pen(SystemColors.Highlight, 2))
            {
                if (_dropLinePosition == DropLinePositionEnum.OnNode)
                    g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
                else if (_dropLinePosition == DropLinePositionEnum.AboveNode)
                    g.DrawLine(pen, r.Left, r.Top + 1, r.Right, r.Top + 1);
                else if (_dropLinePosition == DropLinePositionEnum.BelowNode)
                    g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
            }
            return false;
        }
    }
}
