/*
 * Extends an Infragistics radial menu so that it opens centred on a point, kept vertically within
 * the screen, and closes when the mouse moves too far from that point. A static list records which
 * menus are open: showing one closes every other listed menu, and closing or disposing a menu
 * removes it. The wedge count follows the visible level. It is reset to the root tool's child
 * count on show and close, set to the child count on drill-down, and restored on drill-up from the
 * remembered tool's siblings, which is why the last drilled tool is tracked back up the tree.
 */
using Infragistics.Win.UltraWinRadialMenu;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Controls
{
    public class UARadialMenu : UltraRadialMenu 
    {
        /// <summary>
        /// Shared by all instances, so after UAShow only the menu just shown remains in the list.
        /// </summary>
        private static List<UARadialMenu> _ShownControls = new List<UARadialMenu>();

        private RadialMenuTool _LastDrillDownTool = null;
        /// <summary>
        /// Requested centre point, null while closed; UACheckForCloseAnnoContext measures against
        /// it.
        /// </summary>
        private Point? _RadialMenuPos;

        public UARadialMenu()
        {
            this.Initialze();
        }

        public UARadialMenu(System.ComponentModel.IContainer container) : base(container)
        {
            this.Initialze();
        }


        private void Initialze()
        {
            // extend the RM with AnnoContext events - the DrillDownButtonClick Event is always 
            // raised when the location of a clicked menu item has children.
            this.DrillDownButtonClick += annoRadialMenu_DrillDownButtonClick;
            this.CenterButtonClick += annoRadialMenu_CenterButtonClick;
            this.Disposed += UARadialMenu_Disposed;
        }

        private void UARadialMenu_Disposed(object sender, EventArgs e)
        {
            _ShownControls.Remove(this);
        }

        public System.Nullable<Point> UAMenuPosition => _RadialMenuPos;

        public void UAShow(Point location, System.Windows.Forms.Form parentForm)
        {
            _RadialMenuPos = location;

            // Shifts from centre to top-left, e.g. a 200x200 menu at (300,300) gives (200,200);
            // the next checks clamp the top to y=20 and the bottom to the screen height.
            Point pos = new Point(location.X - this.MenuSettings.Size.Width/2, location.Y - this.MenuSettings.Size.Height/2);
            if (parentForm.PointToScreen(pos).Y < 0)
                pos = new Point(pos.X, 20);

            var screen = System.Windows.Forms.Screen.FromHandle(parentForm.Handle);
            var screenHeight = screen.Bounds.Height;
            if (parentForm.PointToScreen(pos).Y + this.MenuSettings.Size.Height > screenHeight)
                pos = new Point(pos.X, screenHeight - this.MenuSettings.Size.Height);

            this.MenuSettings.WedgeCount = this.FindRootTool().Tools.Count;
            this.Expanded = true;
            this.Show(parentForm, parentForm.PointToClient(pos));

            //close all other context menus to avoid that if move the mouse over another  
            // menu-tree(form) it's visibe as the same 
            var shownCopy = new List<UARadialMenu>(_ShownControls);;
            for (int i = 0; i < shownCopy.Count; i++)
            {
                if (shownCopy[i] != this)
                    shownCopy[i].UAClose();
            }
            if (!_ShownControls.Contains(this))
                _ShownControls.Add(this);
        }

        /// <summary>
        /// Depth-first search returning the tool whose Tools directly contain child, or null if
        /// child is nowhere below parent.
        /// </summary>
        private RadialMenuTool FindParentTool(RadialMenuTool parent, RadialMenuTool child)
        {
            foreach (RadialMenuTool tool in parent.Tools)
            {
                if (tool == child)
                    return parent;
                var found = FindParentTool(tool, child);
                if (found != null)
                    return found;
            }
            return null;
        }


        private void annoRadialMenu_DrillDownButtonClick(object sender, RadialMenuToolDrillDownButtonClickEventArgs e)
        {
            _LastDrillDownTool = e.Tool;

            // The null-conditional makes the comparison false for a null tool or collection,
            // leaving the wedge count unchanged.
            if (e.Tool?.Tools?.Count > 0)
                this.MenuSettings.WedgeCount = e.Tool.Tools.Count;

            _LastDrillDownTool = e.Tool;

            this.PerformAction(Infragistics.Win.UltraWinRadialMenu.UltraRadialMenuAction.DrillDownMenuItem);
        }

        private void annoRadialMenu_CenterButtonClick(object sender, CenterButtonClickEventArgs e)
        {
            if (e.Action == CenterButtonClickAction.CenterAction)
            {
                this.PerformAction(Infragistics.Win.UltraWinRadialMenu.UltraRadialMenuAction.Close);
                this.UAClose();
            }
            if (e.Action == CenterButtonClickAction.DrillUpAction)
            {
                // Restores the wedge count to the siblings of the level being left, then moves the
                // remembered tool up one level so repeated drill-ups keep walking toward the root.
                this.MenuSettings.WedgeCount = _LastDrillDownTool.ParentCollection.Count;
                _LastDrillDownTool = FindParentTool(this.FindRootTool(), _LastDrillDownTool);
            }
        }

        public void UACheckForCloseAnnoContext(Point mouseLocation, int maxDist = 150)
        {
            //If the MenuItem is on the screen and the distance from the focus of the mouse 
            // is higher than some px, close the AnnoContext
            if (this.Expanded && _RadialMenuPos.HasValue)
            {
                // Euclidean distance, e.g. centre (100,100) and mouse (190,220) give 150, which is
                // not above the default 150, so the menu stays open.
                double distMouseToItem = Math.Sqrt(Math.Pow(_RadialMenuPos.Value.X - mouseLocation.X, 2) + Math.Pow(_RadialMenuPos.Value.Y - mouseLocation.Y, 2));
                if (distMouseToItem > maxDist)
                {
                    this.UAClose();
                }
            }            
        }

        public void UAClose()
        {
            this.Expanded = false;
            // Resets to the root level so the next show starts with the top-level wedge count.
            this.MenuSettings.WedgeCount = this.FindRootTool().Tools.Count;
            this.PerformAction(Infragistics.Win.UltraWinRadialMenu.UltraRadialMenuAction.Close);
            this.Hide();
            _RadialMenuPos = null;
            _ShownControls.Remove(this);
        }
    }
}
