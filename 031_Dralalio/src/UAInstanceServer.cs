/*
 * A lazily created singleton server creates, caches and disposes three families of instances (UD,
 * UC and UV), each keyed by its InstanceUID. The concrete class sets Infragistics DPI awareness in
 * its constructor and, when CEF support is enabled, loads libcef.dll and initializes CefSharp; its
 * finalizer shuts CefSharp down again. The generic base keeps one insertion-ordered dictionary per
 * family. Its Get methods return the oldest registered instance or create one. Its Add methods run
 * a one-time style setup, call the abstract factory and register the result. Its Delete methods
 * unregister and then dispose.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using CefSharp;
using CefSharp.WinForms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Dralalio.Context;

namespace Dralalio
{
    /// <summary>
    /// Binds the generic base to the concrete UV, UD and UC types; the only way to obtain it is
    /// GetInstance, because the constructor is private.
    /// </summary>
    public class UAInstanceServer : UAInstanceServerBase<UVInstance, UDInstance, UCInstance>
    {

        /// <summary>
        /// Filled on the first GetInstance call and returned unchanged by later calls.
        /// </summary>
        protected static UAInstanceServer _InstanceServer = null;
        /// <summary>
        /// Assigned only inside InitCefSharp, so it stays null when CEF support is off at
        /// construction.
        /// </summary>
        private Dirs dirContext;
        private static bool _EnableCEFSupport = true;

        private UAInstanceServer() : base()
        {
            Infragistics.Win.DpiUtilities.MaxInfragisticsDpiAwareness = Infragistics.Win.InfragisticsDpiAwareness.DpiAware;

            // The static flag is read here, so EnableCEFSupport must be set before the first
            // GetInstance call to have any effect.
            if (EnableCEFSupport)
            {
                InitCefSharp();
            }
        }

        /// <summary>
        /// Kept out of line so the CefSharp types it uses are resolved only when CEF support is
        /// actually on, not whenever the constructor is compiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCefSharp()
        {
            dirContext = new Dirs();
            dirContext.Initialize();

            // Loads libcef.dll from the libs subfolder of DEF_BIN, for example
            // DEF_BIN\libs\libcef.dll, before Cef.Initialize runs.
            var libloader = new CefSharp.CefLibraryHandle(Path.Combine(Path.Combine(dirContext.DEF_BIN, "libs"), "libcef.dll"));
            _ = libloader.IsInvalid;

            InitCEF();
            // The handle is released only after InitCEF has returned.
            libloader.Dispose();
        }

        ~UAInstanceServer()
        {
            // Reads the flag's current value, not the value it had when the constructor ran.
            if (EnableCEFSupport)
            {
                DestructCEFSharp();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DestructCEFSharp()
        {
            // Any exception from Cef.Shutdown is swallowed, so a failing shutdown never escapes
            // the finalizer.
            try { Cef.Shutdown(); } catch (Exception) { }
        }

        private void InitCEF()
        {
            // Guards against initializing CEF twice in one process.
            if (!Cef.IsInitialized)
            {
                var settings = new CefSettings();
                // The cache goes to the per-user local application data folder, while the
                // subprocess, locales and resources all come from DEF_BIN\libs.
                settings.CachePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"CefSharp\Cache");
                settings.BrowserSubprocessPath = Path.Combine(dirContext.DEF_BIN, "libs\\CefSharp.BrowserSubprocess.exe");
                settings.LocalesDirPath = Path.Combine(dirContext.DEF_BIN, "libs\\locales");
                settings.ResourcesDirPath = Path.Combine(dirContext.DEF_BIN, "libs");
                settings.LogSeverity = LogSeverity.Disable;
                settings.CefCommandLineArgs.Add("disable-gpu-compositing");
                settings.EnablePrintPreview();
                settings.WindowlessRenderingEnabled = true;

                // Automatic shutdown at application exit is turned on, so Cef.Shutdown runs on the
                // UI thread when the application exits.
                CefSharp.CefSharpSettings.ShutdownOnExit = true;
                // The false argument skips CefSharp's dependency check; the explicit paths set
                // above are what locate the CEF files.
                Cef.Initialize(settings, false);
            }
        }

        public static UAInstanceServer GetInstance()
        {
            if (_InstanceServer == null)
            {
                _InstanceServer = new UAInstanceServer();
            }
            return _InstanceServer;
        }

        /// <summary>
        /// Static and true by default; it is read by the constructor and again by the finalizer.
        /// </summary>
        public static bool EnableCEFSupport
        {
            get { return _EnableCEFSupport; }
            set { _EnableCEFSupport = value; }
        }

        /// <summary>
        /// Each override only constructs the concrete type; registering it under its InstanceUID is
        /// done by the base's Add methods.
        /// </summary>
        protected override UDInstance CreateNewUDInstance()
        {
            return new UDInstance();
        }

        protected override UDInstance CreateNewUDInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            return new UDInstance(SystemContext, UserContext);
        }

        protected override UCInstance CreateNewUCInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            return new UCInstance(SystemContext, UserContext);
        }

        protected override UCInstance CreateNewUCInstance()
        {
            return new UCInstance();
        }

        protected override UVInstance CreateNewUVInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            return new UVInstance(SystemContext, UserContext);
        }

        protected override UVInstance CreateNewUVInstance()
        {
            return new UVInstance();
        }
    }

    public abstract class UAInstanceServerBase<TUVInstance, TUDInstance, TUCInstance> where TUVInstance : IUAInstance where TUDInstance : IUAInstance where TUCInstance : IUAInstance
    {

        /// <summary>
        /// OrderedDictionary keeps insertion order, so index 0 is the earliest added instance that
        /// has not been deleted.
        /// </summary>
        private OrderedDictionary _UDInstances = new OrderedDictionary();
        private OrderedDictionary _UCInstances = new OrderedDictionary();
        private OrderedDictionary _UVInstances = new OrderedDictionary();

        /// <summary>
        /// Per server object; it makes the style setup in InitBeforeInstanceCreate run at most
        /// once.
        /// </summary>
        private bool _InitCompleted;

        protected abstract TUDInstance CreateNewUDInstance();

        protected abstract TUDInstance CreateNewUDInstance(CSystemContext SystemContext, CUserContext UserContext);

        protected abstract TUCInstance CreateNewUCInstance(CSystemContext SystemContext, CUserContext UserContext);

        protected abstract TUCInstance CreateNewUCInstance();

        protected abstract TUVInstance CreateNewUVInstance(CSystemContext SystemContext, CUserContext UserContext);

        protected abstract TUVInstance CreateNewUVInstance();

        public TUDInstance GetUDInstance()
        {
            TUDInstance result;
            // An empty collection triggers creation and registration; otherwise the first entry is
            // returned, even if several exist.
            if (_UDInstances.Count == 0)
            {
                result = AddNewUDInstance();
            }
            else
            {
                result = (TUDInstance)this._UDInstances[0];
            }
            return result;
        }

        public TUDInstance GetUDInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            TUDInstance result;
            // When an instance already exists, the given contexts are ignored and the existing
            // first instance is returned unchanged.
            if (_UDInstances.Count == 0)
            {
                result = AddNewUDInstance(SystemContext, UserContext);
            }
            else
            {
                result = (TUDInstance)this._UDInstances[0];
            }
            return result;
        }

        public TUDInstance GetUDInstance(string instanceUID)
        {
            // An unknown UID yields the type parameter's default value instead of throwing.
            if (!_UDInstances.Contains(instanceUID))  return default;
            return (TUDInstance)this._UDInstances[instanceUID];
        }

        public TUCInstance GetUCInstance()
        {
            TUCInstance result;
            if (_UCInstances.Count == 0)
            {
                result = AddNewUCInstance();
            }
            else
            {
                result = (TUCInstance)this._UCInstances[0];
            }
            return result;
        }

        public TUCInstance GetUCInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            TUCInstance result;
            if (_UCInstances.Count == 0)
            {
                result = AddNewUCInstance(SystemContext, UserContext);
            }
            else
            {
                result = (TUCInstance)this._UCInstances[0];
            }
            return result;
        }

        /// <summary>
        /// Same lookup as the UD variant: an unknown UID gives default, a known one gives the
        /// registered instance.
        /// </summary>
        public TUCInstance GetUCInstance(string instanceUID)
        {
            if (!_UCInstances.Contains(instanceUID))
                return default;

            return (TUCInstance)this._UCInstances[instanceUID];
        }

        /// <summary>
        /// Same get-or-create rule as GetUDInstance: for example, two registered instances A then B
        /// return A, and after deleting A they return B.
        /// </summary>
        public TUVInstance GetUVInstance()
        {
            TUVInstance result;
            if (_UVInstances.Count == 0)
            {
                result = AddNewUVInstance();
            }
            else
            {
                result = (TUVInstance)this._UVInstances[0];
            }
            return result;
        }


        public TUVInstance GetUVInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            TUVInstance result;
            if (_UVInstances.Count == 0)
            {
                result = AddNewUVInstance(SystemContext, UserContext);
            }
            else
            {
                result = (TUVInstance)this._UVInstances[0];
            }
            return result;
        }

        /// <summary>
        /// Unknown UIDs return default, so callers must check the result before using it.
        /// </summary>
        public TUVInstance GetUVInstance(string instanceUID)
        {
            if (!_UVInstances.Contains(instanceUID)) return default;
            return (TUVInstance)this._UVInstances[instanceUID];
        }

        private void InitBeforeInstanceCreate()
        {
            if (!_InitCompleted)
            {
                // The reset runs only when the scheme differs from Silver, so a Silver scheme that
                // is already set is not reset.
                if (StyleManager.Office2007ColorScheme != Office2007ColorScheme.Silver)
                {
                    StyleManager.Reset();
                    StyleManager.Office2007ColorScheme = Office2007ColorScheme.Silver;
                }

                // Set after the style work, so the check above is skipped by every later Add call
                // on this server.
                _InitCompleted = true;
            }
        }

        public TUDInstance AddNewUDInstance()
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUDInstance();
            // OrderedDictionary.Add throws ArgumentException if another instance already uses the
            // same InstanceUID, leaving the new instance unregistered.
            _UDInstances.Add(result.InstanceUID, result);
            return result;
        }

        public TUDInstance AddNewUDInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUDInstance(SystemContext, UserContext);
            _UDInstances.Add(result.InstanceUID, result);
            return result;
        }

        public TUCInstance AddNewUCInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUCInstance(SystemContext, UserContext);
            // The style setup above runs before the factory, so the new instance is created with
            // the Silver scheme already in place.
            _UCInstances.Add(result.InstanceUID, result);
            return result;
        }

        public TUCInstance AddNewUCInstance()
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUCInstance();
            _UCInstances.Add(result.InstanceUID, result);
            return result;
        }

        public TUVInstance AddNewUVInstance(CSystemContext SystemContext, CUserContext UserContext)
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUVInstance(SystemContext, UserContext);
            _UVInstances.Add(result.InstanceUID, result);
            return result;
        }

        public TUVInstance AddNewUVInstance()
        {
            InitBeforeInstanceCreate();

            var result = CreateNewUVInstance();
            // Like the other Add methods, the return value is the same object that later Get calls
            // hand out by index or UID.
            _UVInstances.Add(result.InstanceUID, result);
            return result;
        }

        public bool DeleteUDInstance(string instanceUID)
        {
            // An unknown UID returns false and disposes nothing.
            if (!_UDInstances.Contains(instanceUID)) return false;

            var item = (TUDInstance)_UDInstances[instanceUID];

            // The entry is removed before Dispose, so it is no longer registered even if Dispose
            // throws.
            _UDInstances.Remove(instanceUID);
            item.Dispose();
            return true;
        }

        public bool DeleteUCInstance(string instanceUID)
        {
            if (!_UCInstances.Contains(instanceUID))  return false;


            var item = (TUCInstance)_UCInstances[instanceUID];

            _UCInstances.Remove(instanceUID);
            item.Dispose();
            return true;
        }

        public bool DeleteUVInstance(string instanceUID)
        {
            if (!_UVInstances.Contains(instanceUID))  return false;

            var item = (TUVInstance)_UVInstances[instanceUID];

            // After removal, a parameterless GetUVInstance on an empty collection creates a fresh
            // instance instead of returning the disposed one.
            _UVInstances.Remove(instanceUID);
            item.Dispose();
            return true;
        }
    }

}
