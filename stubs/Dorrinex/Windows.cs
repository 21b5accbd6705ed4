// Stand-in for the host framework's WinForms parts used by the plug-ins 001/002: the PDF help provider
// (Dorrinex.Framework.Windows.MFCUIBase) and the grid profile controller (Dorrinex.Windows.DX).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace Dorrinex.Framework.Windows.MFCUIBase
{
    /// <summary>F1 help of a control: a WinForms HelpProvider. ShowHelpManually opens the help file named by
    /// HelpNamespaceXml (looked up beside the program) with the program the system has for it; without that
    /// file it tells the user the help topic that would be shown.</summary>
    public class PDFHelpProvider : HelpProvider
    {
        public string DefaultHelpString { get; set; }
        public string HelpNamespaceXml { get; set; }

        public void ShowHelpManually(Control control, string helpString)
        {
            string topic = string.IsNullOrEmpty(helpString) ? DefaultHelpString : helpString;
            string file = string.IsNullOrEmpty(HelpNamespaceXml) ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HelpNamespaceXml);
            if (file != null && File.Exists(file))
                Process.Start(file);
            else
                MessageBox.Show(control, "Hilfethema: " + topic + Environment.NewLine + "Die Hilfedatei " + HelpNamespaceXml + " ist nicht vorhanden.", "Hilfe");
        }
    }
}

namespace Dorrinex.Framework.Windows.AppBase
{
    /// <summary>The exemption app (002) imports this namespace without using a type from it; this marker keeps
    /// the namespace present.</summary>
    internal static class NamespaceMarker { }
}

namespace Dorrinex.Windows.DX
{
    /// <summary>Keeps per-grid settings for the host's saved grid views (profiles). Saving and loading grid
    /// views is a host feature not reproduced here; the settings are only held.</summary>
    public class GridProfileController : Component
    {
        private readonly Dictionary<GridControl, Dictionary<string, object>> _settings = new Dictionary<GridControl, Dictionary<string, object>>();

        public GridProfileController() { }
        public GridProfileController(IContainer container) { container?.Add(this); }

        public string CustomExportDataLocation { get; set; }

        private void Set(GridControl grid, string key, object value)
        {
            if (!_settings.TryGetValue(grid, out var d)) _settings[grid] = d = new Dictionary<string, object>();
            d[key] = value;
        }

        public void SetEnableProfiles(GridControl grid, bool value) => Set(grid, "EnableProfiles", value);
        public void SetGlobaleAnsichten_Recht_Projekt(GridControl grid, string value) => Set(grid, "GlobaleAnsichten_Recht_Projekt", value);
        public void SetGlobaleAnsichten_Recht_Rechtname(GridControl grid, string value) => Set(grid, "GlobaleAnsichten_Recht_Rechtname", value);
        public void SetShowExtendedFiltering(GridControl grid, bool value) => Set(grid, "ShowExtendedFiltering", value);
    }
}
