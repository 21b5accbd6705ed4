// Added: UAWebCommon.Helpers.MachineSettings was missing. Written from its callers in 018/039/040/
// 041/042/043: GetGlobalSettings().BaseSystemContext (the suite's system context: directories and
// database connection of this machine) and GetValue<T>(key) with the keys ODBC_CONNECTION, DB_TYPE,
// FILE_TMP_FOLDER and UAFILECONVERTERExePath.
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using UAManagement.Context;

namespace UAWebCommon.Helpers
{
    /// <summary>
    /// The settings of this machine, read once per process: the system context built from the
    /// suite's ini files (Unides.ini / sn.ini) and single values, which an appSettings entry of the
    /// same key overrides.
    /// </summary>
    public class MachineSettings
    {
        private static readonly object _lock = new object();
        private static MachineSettings _global;

        [System.Runtime.InteropServices.DllImport("commonVALLERA.dll")]
        private static extern void SetDSN(string sDSN);

        private MachineSettings(CBaseSystemContext baseSystemContext)
        {
            BaseSystemContext = baseSystemContext;
        }

        public CBaseSystemContext BaseSystemContext { get; private set; }

        /// <summary>
        /// The settings of this machine; the system context is built on the first call. Throws
        /// when the directories of the machine can't be read.
        /// </summary>
        public static MachineSettings GetGlobalSettings()
        {
            lock (_lock)
            {
                if (_global == null)
                {
                    var context = new CBaseSystemContext();
                    if (context.ConContext == null)
                        throw new InvalidOperationException("The directories of this machine could not be read: "
                            + (context.Error != null ? context.Error.ErrorMsg : ""));
                    // the archive store (commonVALLERA) reads the database the system context names
                    SetDSN(context.ConContext.ConnStrUD);
                    _global = new MachineSettings(context);
                }
                return _global;
            }
        }

        /// <summary>
        /// The physical path of a path of the web application ("~/Content/Settings"): under IIS its
        /// own mapping; self-hosted (where IIS maps nothing) the application's root is the folder of
        /// the host program.
        /// </summary>
        public static string MapPath(string virtualPath)
        {
            return HostingEnvironment.MapPath(virtualPath)
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The value of <paramref name="key"/>: appSettings first, else what the system context
        /// holds for it; enum types are parsed by name or number.
        /// </summary>
        public static T GetValue<T>(string key)
        {
            object value = ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                CBaseSystemContext context = GetGlobalSettings().BaseSystemContext;
                switch (key)
                {
                    case "ODBC_CONNECTION": value = context.ConContext.ConnStrUD; break;
                    case "DB_TYPE": value = context.ConContext.DbType; break;
                    case "FILE_TMP_FOLDER": value = context.Dirs.DEF_TMP; break;
                    case "UAFILECONVERTERExePath": value = context.Dirs.Exe.UAFILECONVERTER; break;
                    default: throw new ArgumentException("Unknown machine setting '" + key + "'.", "key");
                }
            }

            if (value is T)
                return (T)value;
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value.ToString(), true);
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
