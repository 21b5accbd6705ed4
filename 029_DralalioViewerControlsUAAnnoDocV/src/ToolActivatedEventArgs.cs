/*
 * Event data holding the Tool that became active; handlers can also replace it through the
 * ActiveTool setter.
 */
using System;
using Dralalio.Common;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    public class ToolActivatedEventArgs : EventArgs
    {
        private Tool _ActiveTool;

        public ToolActivatedEventArgs(Tool activeTool)
        {
            _ActiveTool = activeTool;
        }

        public Tool ActiveTool
        {
            get { return _ActiveTool; }
            set { _ActiveTool = value; }
        }
    }
}
