// Stand-in for the host framework's base parts used by the plug-ins 001/002/004: Dorrinex.Diagnostics
// (TraceSource), Dorrinex.Configuration, Dorrinex.Framework.Base (profiles, navigation attribute, view
// states, control notification), Dorrinex.Resources and Dorrinex.Reporting data classes.
using System;
using System.Diagnostics;
using System.IO;

namespace Dorrinex.Diagnostics
{
    /// <summary>Trace source of the host; a System.Diagnostics.TraceSource that traces every level unless the
    /// application configuration says otherwise.</summary>
    public class TraceSource : System.Diagnostics.TraceSource
    {
        public TraceSource(string name) : base(name, SourceLevels.All) { }
    }
}

namespace Dorrinex.Resources.Logging
{
    public static class Static
    {
        public static Dorrinex.Diagnostics.TraceSource Trace { get; } = new Dorrinex.Diagnostics.TraceSource("Dorrinex");
    }
}

namespace Dorrinex.Resources.ImageCollections
{
    /// <summary>Image list filled from the host's image resources under ListKey. The host's images are not
    /// part of this build, so the list stays empty and buttons show their captions only.</summary>
    public class ResourceImageCollection : DevExpress.Utils.ImageCollection
    {
        public string ListKey { get; set; }
    }
}

namespace Dorrinex.Configuration
{
    public enum ModuleNumber { Buchhaltung, Modul2 }
}

namespace Dorrinex.Framework.Base
{
    public enum ProfileType { Mandant, User }

    public class ProfileContext
    {
        public ProfileContext(ProfileType type, Dorrinex.Configuration.ModuleNumber module, string name)
        {
            Type = type; Module = module; Name = name;
        }
        public ProfileType Type { get; }
        public Dorrinex.Configuration.ModuleNumber Module { get; }
        public string Name { get; }
    }

    public static class ProfileHelper
    {
        /// <summary>Folder for the settings of the context, created if missing:
        /// &lt;ApplicationData&gt;/Dorrinex/Profile/&lt;type&gt;/&lt;module&gt;/&lt;name&gt;.</summary>
        public static string GetProfileLocation(ProfileContext context)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (string.IsNullOrEmpty(root)) root = Path.GetTempPath();
            string dir = Path.Combine(root, "Dorrinex", "Profile", context.Type.ToString(), context.Module.ToString(), context.Name);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    public enum ViewState { View, Create, Update }

    public enum SaveMode { Save, Discard, Ask }

    /// <summary>Names of the views the navigation can prefer for a page.</summary>
    public static class ViewNames
    {
        public const string ObjectView = "ObjectView";
        public const string File = "File";
    }

    /// <summary>Marks the constructor the host's navigation calls for the given dorrinex-net:// URI.</summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class NavigationAttribute : Attribute
    {
        public string Uri { get; set; }
        public string PreferredView { get; set; }
    }

    /// <summary>Calls the host makes on a page it shows: BuildUp after showing, CanClose before closing,
    /// TearDown after closing.</summary>
    public interface ISupportControlNotification
    {
        void BuildUp();
        bool CanClose(SaveMode parentSaveMode);
        void TearDown();
    }
}

namespace Dorrinex.Reporting.Bescheinigungsdaten
{
    /// <summary>One USt 1 TG certificate as printed.</summary>
    public class Bescheinigung
    {
        public ulong Kontonummer { get; set; }
        public string Name { get; set; }
        public string Bauleistungen { get; set; }
        public string Gebaeudereinigungsleistungen { get; set; }
        public string Steuernummer { get; set; }
        public string UStID { get; set; }
        public DateTime Gueltigkeit { get; set; }
        public string Dateiverknuepfung { get; set; }
    }
}

namespace Dorrinex.Reporting.Freistellungsdaten
{
    /// <summary>One exemption certificate (§ 48b EStG) as printed.</summary>
    public class Freistellung
    {
        public ulong Kontonummer { get; set; }
        public string Kurzbezeichnung { get; set; }
        public DateTime Von { get; set; }
        public DateTime Bis { get; set; }
        public string Sicherheitsnummer { get; set; }
        public string Projekt { get; set; }
        public string Dateiverknuepfung { get; set; }
    }
}
