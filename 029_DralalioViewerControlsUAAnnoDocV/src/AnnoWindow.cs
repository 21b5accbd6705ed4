/*
 * Wires an annotation toolbar to a viewer. The constructor builds a UAAnnoManagement for the
 * viewer from the combined user string and the AnnoFixed system setting. It then creates the
 * default toolbar, attaches user stamps from a UserStamps folder under DEF_DATA, and subscribes to
 * toolbar and viewer input. When the mouse enters the toolbar, AnnoWndSelected is raised. In the
 * viewer, Delete removes the selected notes, and holding Control turns on multi-selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UAAnnotations;
using UAManagement.Interfaces;
using Dralalio.Common;
using common_cs;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    
    public class AnnoWindow
    {
        public delegate void AnnotationWndSelected(Object sender);
        private UAGdViewer _viewer;                                                     // Viewer the annotations are displayed on. (-> The Page that is hold in this viewer).
        private UAAnnoManagement _AnnoManagement;                   // Management object for the This Annotation window. (This toolbar...)
        private UAAnnoToolBar _AnnoToolBar;               // Toolbar object that holds the annotations for this page.
        private CSystemContext _SystemContext;
        private CUserContext _UserContext;

        public UAAnnoManagement AnnoManagement
        {
            get { return _AnnoManagement; }
            set { _AnnoManagement = value; }
        }


        public UAAnnoToolBar AnnoToolBar
        {
            get { return _AnnoToolBar; }
        }
        /// <summary>
        /// Raised with this AnnoWindow as sender each time the mouse enters the toolbar; with no
        /// subscriber nothing happens.
        /// </summary>
        public event AnnotationWndSelected AnnoWndSelected;


        /// <summary>
        /// Constructor for the AnnoWindow.
        /// Provides a new modal window class that holds annotations.
        /// </summary>
        /// <param name="viewer">GdViewer that should render the annotations.</param>
        public AnnoWindow(CSystemContext systemContext, CUserContext userContext, UAGdViewer viewer, IStampFileProvider stampFileProvider)
        {
            _viewer = viewer;
            _SystemContext = systemContext;
            _UserContext = userContext;

            // Reads both contexts assigned above, so a null context or a null Data throws here
            // before any handler is attached.
            _AnnoManagement = new UAAnnoManagement(_viewer, _UserContext.Data.GetCombinedUserString(), _SystemContext.Data.AnnoFixed, stampFileProvider);
            _AnnoToolBar = _AnnoManagement.CreateDefaultToolbar(new UAGdViewer());
             _AnnoManagement.AttachUserDefinedStamps(_AnnoToolBar, System.IO.Path.Combine(_SystemContext.Data.DirectoryContext.DEF_DATA, "UserStamps"));
            ((Control)_AnnoToolBar).MouseEnter += AnnoToolBar_MouseEnter;
            ((Control)_viewer).KeyDown += Viewer_KeyDown;
            ((Control)_viewer).KeyUp += Viewer_KeyUp;
            ((Control)_AnnoToolBar).Dock = DockStyle.Fill;
            ((ToolStrip)_AnnoToolBar).BackColor = System.Drawing.Color.Transparent;
        }


        private void AnnoToolBar_MouseEnter(object sender, EventArgs e)
        {
            if (AnnoWndSelected != null)
            {
                AnnoWndSelected(this);
            }
        }


        /// <summary>
        /// Any key release ends multi-selection, not only the release of Control.
        /// </summary>
        private void Viewer_KeyUp(object sender, KeyEventArgs e)
        {
            if (_AnnoManagement.Manager.MultiSelectionMode)
            {
                _AnnoManagement.Manager.MultiSelectionMode = false;
            }

        }
        private void Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The same selected list goes first to the manager's layer removal and then to the
                // management's annotation removal.
                List<Layer> dellist = _AnnoManagement.Manager.SelectedNotes;
                _AnnoManagement.Manager.RemoveLayer(dellist);
                _AnnoManagement.RemoveAnnotations(dellist);
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                _AnnoManagement.Manager.MultiSelectionMode = true;
            }
        }

    }
}
