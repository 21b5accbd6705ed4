/*
 * Shows a Main user control filling a modal dialog for one client number, and keeps the dialog's
 * position and size between runs in an XML-serialized int array in the user's profile folder.
 * Start restores the saved bounds, builds and initializes the control, and shows the dialog only
 * when Initialize succeeds. Closing the form saves the bounds, then calls UnLock on the control.
 * Static supplies the profile path, the screen-overlap check and the trace source used when
 * loading or saving fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dorrinex.Configuration;
using Dorrinex.Diagnostics;
using Dorrinex.Framework.Base;
using Dorrinex.Reporting.Freistellungsdaten;
using DevExpress.XtraEditors;

namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    public class MainForm : XtraForm
    {
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The client number goes through uint.Parse, which throws on non-numeric, negative or
        /// too-large text before any control is created. ShowDialog blocks until the form closes.
        /// </summary>
        public void Start(string mandantenNr)
        {
            // Settings are loaded before ShowDialog, so the restored Bounds or StartPosition apply
            // when the form first appears.
            LoadSettings();

            // mandant ok?
            var Mandant = uint.Parse(mandantenNr);

            // init window
            _mainUserControl = new Main();
            _mainUserControl.Parent = this;
            _mainUserControl.Dock = DockStyle.Fill;

            // If Initialize returns false, the method returns without showing the form.
            if (_mainUserControl.Initialize(Mandant))
            {
                ShowDialog();
            }
        }

        private void LoadSettings()
        {
            try
            {
                var path = Static.GetProfilePath();
                if (!string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(path, SettingsFile);
                    if (File.Exists(path))
                    {
                        using (var FS = File.Open(path, FileMode.Open, FileAccess.Read))
                        {
                            var XS = new XmlSerializer(typeof(int[]));
                            // 0-3 form position and size
                            var settings = XS.Deserialize(FS) as int[];


                            // form
                            if (settings.Length == 6)
                            {
                                // Only a six-element array is applied. Entries 0 to 3 are X, Y,
                                // width and height as SaveSettings writes them. For example,
                                // {100,50,908,506,0,0} places the form at (100,50) with size
                                // 908x506.
                                var Location = new Point(settings[0], settings[1]);
                                var Size = new Size(settings[2], settings[3]);
                                var R = new Rectangle(Location, Size);

                                // A zero rectangle is skipped, so the designer's size and
                                // CenterParent position stay in effect.
                                if (R != Rectangle.Empty)
                                {
                                    // form is contained in any screen area?
                                    if (Static.IsVisibleOnAnyScreen(R))
                                    {
                                        Bounds = R;
                                    }
                                    else
                                    {
                                        // When the saved area overlaps no screen, the saved size
                                        // is kept but Windows picks the location.
                                        StartPosition = FormStartPosition.WindowsDefaultLocation;
                                        this.Size = Size;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure lands here and the defaults stay in effect. That includes a
                // malformed file, and content that is not an int array, which makes the as-cast
                // yield null so that reading Length throws.
                Static.Trace.TraceInformation("ZuordnungDialog: Could not load settings: defaults used.\n" + ex);
            }
        }

        private void SaveSettings()
        {
            try
            {
                var path = Static.GetProfilePath();
                if (!string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(path, SettingsFile);

                    // The array has six entries to match the length check in LoadSettings; entries
                    // 4 and 5 stay zero.
                    var settings = new int[6];

                    settings[0] = Location.X;
                    settings[1] = Location.Y;
                    settings[2] = Size.Width;
                    settings[3] = Size.Height;


                    // FileMode.Create replaces any existing settings file.
                    using (var FS = File.Open(path, FileMode.Create, FileAccess.Write))
                    {
                        var XS = new XmlSerializer(typeof(int[]));
                        XS.Serialize(FS, settings);
                    }
                }
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation("ZuordnungDialog: Could not save settings.\n" + ex);
            }
        }

        /// <summary>
        /// SaveSettings catches its own exceptions, so UnLock still runs when saving fails.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();

            if (_mainUserControl != null)
            {
                _mainUserControl.UnLock();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(908, 506);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Freistellungsbescheinigungen nach § 48b EStG";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
        }

        private Main _mainUserControl;
        private const string SettingsFile = "FreistellungDialog.xml";
        private System.ComponentModel.IContainer components = null;
    }

    internal static class Static
    {
        internal static string GetProfilePath()
        {
            var context = new ProfileContext(ProfileType.User, ModuleNumber.Modul2, "Freistellungsbescheinigungen");

            var path = ProfileHelper.GetProfileLocation(context);
            return path;
        }

        /// <summary>
        /// Partial overlap with a working area counts as visible, so a window hanging off a screen
        /// edge is still restored.
        /// </summary>
        internal static bool IsVisibleOnAnyScreen(Rectangle rect)
        {
            foreach (var scr in Screen.AllScreens)
            {
                if (scr.WorkingArea.IntersectsWith(rect))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The trace source is named after the executing assembly.
        /// </summary>
        internal static TraceSource Trace = new TraceSource(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
    }
}
