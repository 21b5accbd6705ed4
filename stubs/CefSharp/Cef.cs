// Stand-in for CefSharp's engine entry points (Cef, CefSettings, CefLibraryHandle, ...).
// This machine has no Chromium engine: Initialize records the settings and reports
// success so that the callers' set-up code runs, but no browser process is started and
// no web content is ever rendered.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CefSharp
{
    public enum LogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Fatal = 5, Disable = 99 }

    public enum CefState { Default = 0, Enabled = 1, Disabled = 2 }

    public class CefSettingsBase
    {
        public string BrowserSubprocessPath { get; set; }
        public string CachePath { get; set; }
        public string LocalesDirPath { get; set; }
        public string ResourcesDirPath { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public bool WindowlessRenderingEnabled { get; set; }
        public CommandLineArgDictionary CefCommandLineArgs { get; } = new CommandLineArgDictionary();

        /// <summary>Turns on the print-preview switch (recorded only; no engine here).</summary>
        public void EnablePrintPreview()
        {
            CefCommandLineArgs["enable-print-preview"] = "1";
        }
    }

    public class CommandLineArgDictionary : Dictionary<string, string>
    {
        /// <summary>A switch without a value.</summary>
        public void Add(string name)
        {
            this[name] = "1";
        }
    }

    public static class CefSharpSettings
    {
        public static bool ShutdownOnExit { get; set; } = true;
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>No engine here: nothing is started; the call only marks the stand-in as set up.</summary>
        public static bool Initialize(CefSettingsBase settings, bool performDependencyCheck)
        {
            IsInitialized = true;
            return true;
        }

        public static bool Initialize(CefSettingsBase settings)
        {
            return Initialize(settings, true);
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    /// <summary>Handle of the native libcef library; it is loaded with LoadLibrary on Windows and is invalid elsewhere or when the file is missing.</summary>
    public class CefLibraryHandle : SafeHandle
    {
        public CefLibraryHandle(string path) : base(IntPtr.Zero, true)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && System.IO.File.Exists(path))
            {
                try { SetHandle(LoadLibraryEx(path, IntPtr.Zero, 0x00000008)); } catch (Exception) { }
            }
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            try { return FreeLibrary(handle); } catch (Exception) { return false; }
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);
    }

    public interface IBrowserSettings
    {
        CefState FileAccessFromFileUrls { get; set; }
        CefState UniversalAccessFromFileUrls { get; set; }
        CefState Javascript { get; set; }
    }

    public class BrowserSettings : IBrowserSettings
    {
        public CefState FileAccessFromFileUrls { get; set; }
        public CefState UniversalAccessFromFileUrls { get; set; }
        public CefState Javascript { get; set; }
    }

    public interface IRequestContext
    {
    }
}
