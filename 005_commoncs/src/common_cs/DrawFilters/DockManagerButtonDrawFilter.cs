/*
 * Adds a small help button to the caption of docked panes in an Infragistics dock manager and
 * opens help for the pane when it is clicked. GetPhasesToFilter asks for the after-draw-parent
 * phase only for caption button image elements. DrawElement then creates the button once per pane
 * control, or on later redraws moves it and refreshes its Tag from the pane's first child control.
 * helpButton_Click reads that Tag as three ';'-separated parts and passes them, with the owning
 * control and an unides.ini path under SystemRoot, to CHelpers.getHelpFromHelpFile.
 */
#region System
using Infragistics.Win;
using System.Drawing;
using common_cs;
using System;
using System.Windows.Forms;
#endregion

namespace common_cs.DrawFilters
{
    public class DockManagerButtonDrawFilter : IUIElementDrawFilter
    {
        private Control _mainForm;
        /// <summary>
        /// Size of the help button in pixels.
        /// </summary>
        private System.Drawing.Size size = new Size(12, 12);
        /// <summary>
        /// Gap in pixels between the button's right edge and the caption's right edge.
        /// </summary>
        private int nAbstandVomRand = 15;
        /// <summary>
        /// Control name used to find an existing button, so each pane control gets at most one.
        /// </summary>
        private String strButtonName = "Pane_HelpButton";

        public DockManagerButtonDrawFilter(Control control)
        {
            _mainForm = control;
        }

        Infragistics.Win.DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is Infragistics.Win.UltraWinDock.CaptionButtonImageUIElement)
            {
                return Infragistics.Win.DrawPhase.AfterDrawParent;
            }
            return Infragistics.Win.DrawPhase.None;
        }

        bool IUIElementDrawFilter.DrawElement(Infragistics.Win.DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            UIElement element = drawParams.Element.GetContext(typeof(Infragistics.Win.UltraWinDock.CaptionButtonImageUIElement), true) as Infragistics.Win.UltraWinDock.CaptionButtonImageUIElement;

            Rectangle rectCaption = drawParams.Element.Rect;
          
            int nDefaultButtonPosition = rectCaption.Right;
            int nImagePosition = rectCaption.Top;
            
            //Compute new image position
            //depending on total number of buttons in title bar- By default, close button
            if (drawParams.Element.Parent != null)
            {
                Rectangle rectTitle = drawParams.Element.Rect;
                new Rectangle(new Point(
                rectTitle.Right - this.nAbstandVomRand - size.Width,
                (rectTitle.Height + size.Height - 2 - size.Height) / 2), this.size);

                // Assumes the pane control has at least one child. Panes whose first child is
                // named Annotations get no button.
                if (!drawParams.Element.Control.Controls[0].Name.Equals("Annotations"))
                {
                    if (!drawParams.Element.Control.Controls.ContainsKey(strButtonName))
                    {
                        CBitmapButton button = new CBitmapButton();
                        button.Tag = drawParams.Element.Control.Controls[0].Tag;
                        button.Name = strButtonName;
                        button.BackColor = Color.Transparent;
                        button.Click += new EventHandler(helpButton_Click);
                        // Example: a caption with Right 200 and Height 20 puts the button at x =
                        // 200 - 15 - 12 = 173 and y = (20 + 12 - 2 - 12) / 2 = 9.
                        button.Location = new System.Drawing.Point(rectTitle.Right - this.nAbstandVomRand - size.Width,
                            (rectTitle.Height + size.Height - 2 - size.Height) / 2);
                        button.Size = this.size;
						button.ToolTipText = "Klicken um die Hilfe zu starten.";

						drawParams.Element.Control.Controls.Add(button);
                    }
                    else
                    {
                        // Setting the correct location for help button
                        CBitmapButton button = drawParams.Element.Control.Controls[strButtonName] as CBitmapButton;
                        // On every redraw the tag is refreshed from the pane's first child.
                        button.Tag = drawParams.Element.Control.Controls[0].Tag;
                        button.Location = new System.Drawing.Point(rectTitle.Right - this.nAbstandVomRand - size.Width,
                            (rectTitle.Height + button.Height - 2 - size.Height) / 2);
                    }
                }

                Console.WriteLine("{0}", logoScreenRect.ToString());
                Console.WriteLine("drawParams.Element.Control.Size : {0}", drawParams.Element.Control.Size.ToString());
            }
            return true;
        }
        private Rectangle logoScreenRect = Rectangle.Empty;

        private void helpButton_Click(Object sender, EventArgs e)
        {
            try
            {
                if ((sender as CBitmapButton).Tag != null)
                {
                    Console.WriteLine("__[SECTION;ENTRY]__ : " + (sender as CBitmapButton).Tag.ToString());
                    string[] tag_parts = (sender as CBitmapButton).Tag.ToString().Split(new char[] { ';' });
                    String aroPath = System.Environment.GetEnvironmentVariable("SystemRoot") + "\\unides.ini";
                    // Tags with any other number of parts do nothing, and any exception in the
                    // lookup or the help call is swallowed.
                    if (tag_parts.Length == 3)
                    {
                        common_cs.CHelpers.getHelpFromHelpFile(tag_parts[0], tag_parts[2], _mainForm, tag_parts[1], aroPath);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

    }
}
