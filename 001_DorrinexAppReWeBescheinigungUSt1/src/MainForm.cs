/*
 * Shows a modal dialog for one client number and restores and saves its window position and size
 * between runs. Start reads the saved bounds from an XML file in the profile folder, builds the
 * Main user control and shows the dialog only if that control initializes. When the form closes,
 * FormClosing saves the current bounds and then calls UnLock on the control. Errors while reading
 * or writing settings are logged and the default placement is kept.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dorrinex.Diagnostics;

namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    public class MainForm : XtraForm
    {
        /// <summary>
        /// Both LoadSettings and SaveSettings join this name to the profile path, so they read and
        /// write the same file.
        /// </summary>
        private const String SettingsFile = "BescheinigungDialog.xml";
        /// <summary>
        /// Set in Start. It stays null if the form closes before Start has run, which is why
        /// FormClosing checks it.
        /// </summary>
        private Main _mainUserControl;

        private IContainer components;

        /// <summary>
        /// Der Konstruktor des Fensters
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Startet den Dialog für die übergebene Mandantennummer.
        /// </summary>
        public void Start(String mandantenNr)
        {
            // Settings are loaded before the dialog is shown, so the restored Bounds or
            // StartPosition take effect when it opens.
            LoadSettings();
            // Throws for text that is not an unsigned number or is above 4294967295. This happens
            // before the control is created, and the exception is not caught here.
            uint mandant = uint.Parse(mandantenNr);
            _mainUserControl = new Main
                              {
                                  Parent = this,
                                  Dock = DockStyle.Fill
                              };

            // ShowDialog blocks until the dialog closes. If Initialize returns false, Start
            // returns without showing anything.
            if (_mainUserControl.Initialize(mandant))
                ShowDialog();
        }

        /// <summary>
        /// Setting laden, falls noch keine da waren wird Standardeinstellung geladen.
        /// </summary>
        private void LoadSettings()
        {
            // Any exception here, including a malformed file, leaves the designer defaults in
            // place: CenterParent with a client size of 1016×506.
            try
            {
                String profilePath = Static.GetProfilePath();
                if (!String.IsNullOrEmpty(profilePath))
                {
                    profilePath = Path.Combine(profilePath, SettingsFile);
                    if (File.Exists(profilePath))
                    {
                        using (FileStream fileStream = File.Open(profilePath, FileMode.Open, FileAccess.Read))
                        {
                            // Uses the same Int32[] format that SaveSettings writes.
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Int32[]));
                            var location = xmlSerializer.Deserialize(fileStream) as Int32[];
                            // Only accepts an array of exactly six values. Slots 0–1 are X/Y and
                            // slots 2–3 are width/height.
                            if (location.Length == 6)
                            {
                                var originalScreenPosition = new Point(location[0], location[1]);
                                var originalScreenSize = new Size(location[2], location[3]);
                                var originalScreenRect = new Rectangle(originalScreenPosition, originalScreenSize);
                                // An all-zero rectangle carries no placement, so the defaults are
                                // kept.
                                if (originalScreenRect != Rectangle.Empty)
                                {
                                    // If a window saved at X=3000 no longer overlaps any monitor,
                                    // the saved size is kept but Windows picks the location.
                                    if (Static.IsVisibleOnAnyScreen(originalScreenRect))
                                    {
                                        Bounds = originalScreenRect;
                                    }
                                    else
                                    {
                                        StartPosition = FormStartPosition.WindowsDefaultLocation;
                                        Size = originalScreenSize;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged at information level, because falling back to defaults is not treated as
                // an error.
                Static.Trace.TraceInformation("ZuordnungDialog: Could not load settings: defaults used.\n" + ex);
            }
        }

        /// <summary>
        /// Saved Settings in an XML File, falls es nicht möglich sein sollte werden die Standardeinstellungen in verwendung bleiben.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                String profilePath = Static.GetProfilePath();
                if (!String.IsNullOrEmpty(profilePath))
                {
                    profilePath = Path.Combine(profilePath, SettingsFile);
                    // The six slots match the length check in LoadSettings. Only the first four
                    // slots are filled here.
                    var originalScreenPosition = new Int32[6];
                    originalScreenPosition[0] = Location.X;
                    originalScreenPosition[1] = Location.Y;
                    originalScreenPosition[2] = Size.Width;
                    originalScreenPosition[3] = Size.Height;
                    // FileMode.Create truncates an existing file, so each save replaces the
                    // previous bounds.
                    using (FileStream fileStream = File.Open(profilePath, FileMode.Create, FileAccess.Write))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(Int32[]));
                        xmlSerializer.Serialize(fileStream, originalScreenPosition);
                    }
                }
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation("ZuordnungDialog: Could not save settings.\n" + ex);
            }
        }

        /// <summary>
        /// Beim Schließen des Formular Settings speichern und Sperre des Mandanten aufheben.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // SaveSettings catches its own exceptions, so UnLock still runs when saving fails.
            SaveSettings();
            if (_mainUserControl != null)
                _mainUserControl.UnLock();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(Boolean disposing)
        {
            // components is only disposed on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Benötigte Methode für den UI-Designer --
        /// Ändern Sie nicht den Inhalt dieser Methode mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 506);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nachweis zur Steuerschuldnerschaft des Leistungsemfängers bei Bauleistungen und/" +
    "oder Gebäudereinigungsleistungen - USt 1 TG";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
