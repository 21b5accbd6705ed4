/*
 * Writes the current AppDomain's exceptions to monthly log files. RegisterToCurrentDomain hooks
 * unhandled exceptions and calls RegisterFCTracer. RegisterFCTracer reads the
 * LOG_FIRST_CHANCE_EXCEPTIONS system parameter unless activation is forced, strips flag tokens
 * from its mode string, splits its function list on commas, and subscribes the first-chance
 * handler, adding a TraceSource that writes into a memory stream when full tracing is on. Each
 * exception then passes through CurrentDomain_FirstChanceExceptionExt, which formats a message,
 * filters it against the function list and hands it to a logger from LogPool. CTimeWatch
 * separately writes elapsed-time checkpoints to a logger it is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;


namespace UAManagement.Logging
{
    public class FirstChanceExceptionLogger
    {
        /// <summary>
        /// Header prepended to every logged message; it stays "---" until RegisterFCTracer fills in
        /// machine, application, account and process id.
        /// </summary>
        static string _MachineAndApp_NameMsgLine = "---";


        /// <summary>
        /// Mode from the system parameter, with flag tokens removed by RegisterFCTracer; empty
        /// selects substring filtering, a leading 'R' selects regex filtering, and "RI" turns the
        /// regex patterns into exclusions.
        /// </summary>
        private static string LogFirstChanceMode = null;


        /// <summary>
        /// Filter patterns; an empty array disables filtering, so every exception is logged.
        /// </summary>
        private static string[] LogFirstChanceFunctions = null;

        /// <summary>
        /// Shared by registration, unregistration, update and the handler; Monitor locks are
        /// reentrant, so nested calls on the same thread do not deadlock.
        /// </summary>
        static object _FirstChanceHandlingLock = new object();


        static string _LogPath = null;

        /// <summary>
        /// Gates Log; set by RegisterToCurrentDomain and cleared by UnregisterFCTracer.
        /// </summary>
        static bool _LoggerIsActive = false;

        /// <summary>
        /// True while the first-chance handler is subscribed; RegisterFCTracer returns early when
        /// it is set, so the handler is never subscribed twice through it.
        /// </summary>
        static bool _IsFirstChanceActive = false;

        static bool _FullTraceMode = true;

        static bool _IncludeEvents = false;

        
        static bool _IncludeLoginProcess = false;


        static bool _IncludePerformance = false;

        static bool _IncludeWinEvents = false;

        public static bool IncludeEvents => _IncludeEvents;

        public static bool IsActive => _LoggerIsActive;

        public static bool IsFirstChanceActive => _IsFirstChanceActive;

        public static bool IncludeLoginProcess => _IncludeLoginProcess;

        public static bool IncludePerformance => _IncludePerformance;

        public static bool IncludeMouseWinEvents => _IncludeWinEvents;

        /// <summary>
        /// Depth of nested handler entries on the lock-holding thread: the first entry logs
        /// normally, the second logs without tracing, and a third resets the count and returns.
        /// </summary>
        static int _ExceptionHandleEntryCount = 0;


        static TraceSource _tsource;

        /// <summary>
        /// Target of the trace listener; the handler reads each message back from it and then
        /// empties it.
        /// </summary>
        private static System.IO.MemoryStream _tsourceMemoryStream;
        
        

        public static void RegisterToCurrentDomain(string logPath, string sODBCConn)
        {
            // The active flag is set before hooking, and failures are swallowed, so even a failed
            // registration blocks further calls until UnregisterFCTracer clears the flag.
            if (_LoggerIsActive == true) return;
            _LoggerIsActive = true;
            try
            {
                _LogPath = logPath;

                System.AppDomain.CurrentDomain.UnhandledException +=
                    new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                RegisterFCTracer(sODBCConn);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Re-reads the parameter through a short-lived connection, writing the mode straight into
        /// LogFirstChanceMode, and passes only the enabled value on. The nested overload takes the
        /// same lock again, which is allowed on the same thread.
        /// </summary>
        public static void UpdateFCTracer(string sODBCConn)
        {
            if (string.IsNullOrEmpty(sODBCConn))
            {
                return;
            }

            int? enabled = 0;
            string log_functions = "";
            lock (_FirstChanceHandlingLock)
            {
                using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(sODBCConn))
                {
                    conn.Open();

                    UAManagement.Helpers.CHelpFunctions.GetAllValuesFromSysPara("LOG_FIRST_CHANCE_EXCEPTIONS", ref enabled, ref LogFirstChanceMode, ref log_functions, conn);
                }

                UpdateFCTracer(enabled, sODBCConn);
            }
        }


        public static void UpdateFCTracer(int? enabled, string sODBCConn,bool forceActivation=false)
        {
            if (string.IsNullOrEmpty(sODBCConn))
            {
                return;
            }

            lock (_FirstChanceHandlingLock)
            {
                // A missing or zero value switches tracing off if it is on, and otherwise does
                // nothing.
                if (enabled.HasValue == false || enabled.Value == 0)
                {
                    if (_IsFirstChanceActive == true)
                    {
                        UnregisterFCTracer();
                    }

                    return;
                }

                if (_IsFirstChanceActive == true)
                {

                    // UnregisterFCTracer clears _LoggerIsActive, so its value is saved and
                    // restored around the call so that Log keeps working after re-registration.
                    bool loggerWasActive = _LoggerIsActive;
                    UnregisterFCTracer();
                    _LoggerIsActive = loggerWasActive;
                    RegisterFCTracer(sODBCConn, forceActivation);
                    return;
                }

                RegisterFCTracer(sODBCConn, forceActivation);
            }
        }



        /// <summary>
        /// Removes the handler first, so no further exception reaches the trace source while it is
        /// being closed. The finally block resets the flags even if teardown throws, and any
        /// exceptions are swallowed.
        /// </summary>
        public static void UnregisterFCTracer()
        {
            lock (_FirstChanceHandlingLock)
            {
                try
                {
                    if (_IsFirstChanceActive == false) return;
                    AppDomain.CurrentDomain.FirstChanceException -= new EventHandler<FirstChanceExceptionEventArgs>(CurrentDomain_FirstChanceException);

                    LogFirstChanceMode = "";
                    _FullTraceMode = false;
                    _IncludeEvents = false;
                    _IncludeLoginProcess = false;
                    _IncludeWinEvents = false;
                    _LoggerIsActive = false;
                    LogFirstChanceFunctions = new string[] { };


                    if (_tsource != null)
                    {
                        if (_tsource?.Switch?.Level != null)
                        {
                            _tsource.Switch.Level = SourceLevels.Off;
                        }

                        _tsource?.Listeners?.Clear();
                        _tsource?.Close();
                        _tsource = null;
                    }

              
                }
                catch
                {
                }
                finally
                {
                    _IsFirstChanceActive = false;
                    _FullTraceMode = false;
                    _IncludeEvents = false;
                    _IncludeLoginProcess = false;
                    _IncludeWinEvents = false;
                    _LoggerIsActive = false;
                }
            }
        }

        public static void RegisterFCTracer(string sODBCConn, bool forceActivation = false)
        {
            int? enabled = 0;

            string log_functions = "";

            lock (_FirstChanceHandlingLock)
            {
                // Already subscribed: the parameter is not read again; call UnregisterFCTracer or
                // UpdateFCTracer to apply new settings.
                if (_IsFirstChanceActive == true) return;

                if (forceActivation == false)
                {
                    using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(sODBCConn))
                    {
                        conn.Open();

                        UAManagement.Helpers.CHelpFunctions.GetAllValuesFromSysPara("LOG_FIRST_CHANCE_EXCEPTIONS", ref enabled, ref LogFirstChanceMode, ref log_functions, conn);
                    }

                }
                else
                {
                    // Forced activation skips the database, so log_functions stays empty (no
                    // filtering) and LogFirstChanceMode keeps whatever value it already has.
                    enabled = 1;
                }


                // Any value other than 1, including null, leaves the tracer off.
                if (enabled != 1)
                {
                    return;
                }

                // Only this flag is set under the lock; the parsing and subscription below run
                // outside it.
                _IsFirstChanceActive = true;

            }

            if (LogFirstChanceMode == null) LogFirstChanceMode = "";

            // Full tracing is the default, and _NO_TRACE_ is the only way to turn it off; the
            // other flags are only ever set to true here.
            _FullTraceMode = true;


            // Each token is removed once found, so what remains is the bare filter mode; for
            // example "R_NO_TRACE_" becomes "R" with tracing off, leaving all-patterns-must-match
            // regex filtering.
            if (LogFirstChanceMode != null && LogFirstChanceMode.Contains("_NO_TRACE_"))
            {
                LogFirstChanceMode = LogFirstChanceMode.Replace("_NO_TRACE_", "");
                _FullTraceMode = false;
            }

            if (LogFirstChanceMode != null && LogFirstChanceMode.Contains("_INCLUDE_EVENTS_"))
            {
                LogFirstChanceMode = LogFirstChanceMode.Replace("_INCLUDE_EVENTS_", "");
                _IncludeEvents = true;
            }
            if (LogFirstChanceMode != null && LogFirstChanceMode.Contains("_INCLUDE_LOGIN_PROCESS_"))
            {
                LogFirstChanceMode = LogFirstChanceMode.Replace("_INCLUDE_LOGIN_PROCESS_", "");
                _IncludeLoginProcess = true;
            }

            
            if (LogFirstChanceMode != null && LogFirstChanceMode.Contains("_PERFORMANCE_"))
            {
                LogFirstChanceMode = LogFirstChanceMode.Replace("_PERFORMANCE_", "");
                _IncludePerformance = true;
            }


            if (LogFirstChanceMode != null && LogFirstChanceMode.Contains("_INCLUDE_WIN_EVENTS_"))
            {
                LogFirstChanceMode = LogFirstChanceMode.Replace("_INCLUDE_WIN_EVENTS_", "");
                _IncludeWinEvents = true;
            }



            if (string.IsNullOrEmpty(log_functions) == true)
            {
                LogFirstChanceFunctions = new string[] { };
            }
            else
            {
                // No trimming is done, so "Foo, Bar" yields "Foo" and " Bar" with a leading space,
                // and that space takes part in matching.
                LogFirstChanceFunctions = log_functions.Split(new char[] { ',' });
            }



            try
            {
                // The header is built on a best-effort basis: any failure keeps the previous
                // header, and a failed process id lookup leaves that field empty.
                string SrvIdent = System.Environment.MachineName;


                // Applicationname setzen
                string AppIdent = System.IO.Path.GetFileName(System.Environment.GetCommandLineArgs()[0]);

                // User-Identifikation setzen.
                string UsrIdent = System.Environment.UserName;

                // ProcessID setzen.
                string PrzID = "";
                try
                {
                    int ProzessID = System.Diagnostics.Process.GetCurrentProcess().Id;
                    PrzID = ProzessID.ToString();
                }
                catch
                {
                }

                // Argument {3} is the " +++ " separator, giving for example "--- Machinename: M
                // +++ Applicationname: A +++ Account: U +++ ProcessID: 42 ---" followed by a
                // newline.
                _MachineAndApp_NameMsgLine = string.Format("--- Machinename: {0}{3}Applicationname: {1} +++ Account: {2} +++ ProcessID: {4} ---{5}", SrvIdent, AppIdent, UsrIdent, " +++ ", PrzID, Environment.NewLine);
            }
            catch
            {
            }


            // Subscribed only after the flags and filters are set, so the first handled exception
            // already sees them.
            AppDomain.CurrentDomain.FirstChanceException += new EventHandler<FirstChanceExceptionEventArgs>(CurrentDomain_FirstChanceException);

            if (_FullTraceMode)
            {
                //TraceMode

                _tsource = new TraceSource("UATrace");
                _tsource.Switch = new SourceSwitch("sourceSwitch", "Verbose");
                // Removing the default listener sends trace output only to the memory stream.
                _tsource.Listeners.Remove("Default");
                _tsourceMemoryStream = new System.IO.MemoryStream();
                var listener = new TextWriterTraceListener(_tsourceMemoryStream);
                listener.TraceOutputOptions = TraceOptions.LogicalOperationStack | TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.Callstack;

                listener.Filter = new EventTypeFilter(SourceLevels.Verbose);

                _tsource.Listeners.Add(listener);


                // The switch is raised from Verbose to All; the listener's Verbose filter still
                // passes every event type.
                _tsource.Switch.Level = SourceLevels.All;
            }
        }


        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

            try
            {
                // The exception object is wrapped and sent down the first-chance path; a
                // non-Exception object makes the cast throw, and the catch swallows that.
                CurrentDomain_FirstChanceException(sender, new System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs((Exception)e.ExceptionObject));
            }
            catch
            {
            }
        }
        public static void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {

            // Skips exceptions thrown directly inside the handlers themselves, so a failure while
            // logging is not logged again through this path.
            if (e.Exception?.TargetSite?.Name == "CurrentDomain_FirstChanceException" || e.Exception?.TargetSite?.Name == "CurrentDomain_FirstChanceExceptionExt") return;

            CurrentDomain_FirstChanceExceptionExt(sender, e);

        }

        public static void CurrentDomain_FirstChanceExceptionExt(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e, ProductName loggerModul=ProductName.FIX_UA_FirstChanceExceptions)
        {

            if (e.Exception?.TargetSite?.Name == "CurrentDomain_FirstChanceException" || e.Exception?.TargetSite?.Name == "CurrentDomain_FirstChanceExceptionExt") return;
       
            lock (_FirstChanceHandlingLock)
            {
                try
                {


                    // A local copy lets a reentrant second entry log without tracing, while the
                    // shared setting stays unchanged.
                    bool bFullTraceMode = _FullTraceMode;

                    // Example: an exception raised while logging re-enters on the same thread,
                    // taking the count from 1 to 2. That entry logs without tracing, or returns at
                    // once for a SecurityException; a third nested entry resets the count to 0 and
                    // returns.
                    _ExceptionHandleEntryCount = _ExceptionHandleEntryCount + 1;

                    if (_ExceptionHandleEntryCount == 2)
                    {
                        if (e.Exception is System.Security.SecurityException)
                        {
                            // nasty: my GetCommandLineArgs call triggered a CAS security exception and that reentered the FirstChance handler    => so to avoid the hress we return ASAP
                            return;
                        }

                        bFullTraceMode = false;
                    }
                    else if (_ExceptionHandleEntryCount > 2)
                    {
                        _ExceptionHandleEntryCount = 0;
                        return;
                    }

                    string sMsg = "";

                    if (bFullTraceMode==true && _tsource != null)
                    {
                        string Msg = "";

                        if (e != null)
                        {
                            Msg += String.Format(" Beschreibung : {0}\n: {1}Inner \n\nStack: {2}", e.Exception.Message, e.Exception.InnerException, e.Exception.StackTrace);
                        }

                        _tsource.TraceEvent(TraceEventType.Verbose, 0, Msg);

                        _tsource.Flush();
                        // The stream is emptied after every read, so the Encoding.Default decode
                        // covers only this message's trace output.
                        sMsg = (Encoding.Default.GetString(_tsourceMemoryStream.ToArray()));

                        // ----- reset memory stream
                        byte[] buf = _tsourceMemoryStream.GetBuffer();
                        if (buf != null)
                            Array.Clear(buf, 0, buf.Length);
                        _tsourceMemoryStream.Position = 0;
                        _tsourceMemoryStream.SetLength(0);
                    }
                    else
                    {
                        // Without tracing, only message, inner exception (formatted via ToString,
                        // with null giving empty text) and stack trace are logged.
                        sMsg = String.Format(" Beschreibung : {0}\n: {1}Inner \n\nStack: {2}", e.Exception.Message, e.Exception.InnerException, e.Exception.StackTrace);
                    }



                    // The filter text also carries the header and a timestamp, so patterns can
                    // match machine, application or account; only the header and sMsg are written.
                    string sFilterMsg = sMsg + " " + _MachineAndApp_NameMsgLine + " Datum: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");

                    if (LogFirstChanceFunctions != null && LogFirstChanceFunctions.Length > 0)
                    {

                        // Substring mode logs only if at least one entry occurs; for example,
                        // {"Foo","Bar"} logs a message containing either one.
                        if (string.IsNullOrEmpty(LogFirstChanceMode) == true)
                        {
                            //-----  if any function is included
                            if (System.Array.Exists(LogFirstChanceFunctions, x => sFilterMsg.Contains(x)) == false)
                            {
                                _ExceptionHandleEntryCount = 0;
                                return;
                            }
                        }
                        else
                        if (LogFirstChanceMode[0]=='R')
                        {
                            //--------- RegEx
                            if (LogFirstChanceMode == "RI")
                            {
                                ///----- all functions are excluded
                                if (System.Array.TrueForAll(LogFirstChanceFunctions, x => Regex.IsMatch(sFilterMsg, x) == false) == false)
                                {
                                    _ExceptionHandleEntryCount = 0;
                                    return;
                                }
                            }
                            else
                            {
                                //----- all functions are included
                                if (System.Array.TrueForAll(LogFirstChanceFunctions, x => Regex.IsMatch(sFilterMsg, x)) == false)
                                {
                                    _ExceptionHandleEntryCount = 0;
                                    return;
                                }
                            }
                        }
                    }



                    CLoggerInst app;

                    // LogPool returns one logger per product and month; the entry is written as
                    // INFO, with the header followed by the message.
                    app = LogPool.Get( loggerModul, _LogPath);
                    if (app != null) app.WriteLogEntry(LogEntryType.INFO, _MachineAndApp_NameMsgLine + sMsg, null);

                    _ExceptionHandleEntryCount = 0;



                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// The message is wrapped in an exception that is never thrown, so it has no stack trace or
        /// target site, and it goes through the same reentrancy and filter rules; the call does
        /// nothing while the logger is inactive.
        /// </summary>
        public static void Log(string message, ProductName loggerModul= ProductName.FIX_UA_EVENTS)
        {
            if (IsActive == false) return;

            CurrentDomain_FirstChanceExceptionExt(null, new System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs(new Exception(message)), loggerModul);
        }


        public static void Log(LOG_ID logID)
        {
            // The enum member's name becomes the message text.
            Log(logID.ToString(), ProductName.FIX_UA_EVENTS);
        }


      
    }

    /// <summary>
    /// A single static stopwatch and logger are shared by all callers, so concurrent or interleaved
    /// measurements affect each other.
    /// </summary>
    public class CTimeWatch
    {
        static Stopwatch _watch = new Stopwatch();

        static CLoggerInst _logger = null;



        private static string TimeSpan2Str(long ts)
        {
            // Splits milliseconds into seconds and remaining milliseconds, so 61234 gives "61:234"
            // and 1005 gives "01:05".
            return ((int)ts / 1000).ToString("00") + ":" + (ts % 1000).ToString("00");
        }


        static long _LastMilliseconds = 0;

        public static void BeginWatch(string sInfo, CLoggerInst logger)
        {
            _logger = logger;

            _watch.Restart();
        }

        public static void LogWatch(string sInfo)
        {
            // The watch is paused while the entry is written, so logging time is not counted; Abs
            // is total time since BeginWatch, and Diff is time since the previous LogWatch.
            _watch.Stop();

            if (_logger == null) return;

            long lMillisecs = _watch.ElapsedMilliseconds;

            string sRest = TimeSpan2Str(lMillisecs);

            string sDiff = TimeSpan2Str(lMillisecs - _LastMilliseconds);

            _LastMilliseconds = lMillisecs;

            _logger.WriteLogEntry(LogEntryType.INFO, string.Format("Info : {0} - Abs:{1} Diff:{2}", sInfo, sRest, sDiff),null);

            _watch.Start();
        }
    }

    public static class LogPool
    {
        static Dictionary<string, CLoggerInst> _loggerlist = new Dictionary<string, CLoggerInst>();

        /// <summary>
        /// The cache key is the enum name followed by the current month and two-digit year, so a
        /// new month creates a new logger and file name. The first directory given for a key is
        /// used, later directories for that key are ignored, and entries are never removed.
        /// </summary>
        public static CLoggerInst Get(ProductName typ, string sLogDir = "")
        {
            lock (_loggerlist)
            {
                string sFileName = typ.ToString();

                sFileName += DateTime.Now.ToString("MMyy", CultureInfo.InvariantCulture);

                CLoggerInst ret;
                if (_loggerlist.TryGetValue(sFileName, out ret) == true)
                {
                    return ret;
                }

                ret = new CLoggerInst();

                if (string.IsNullOrEmpty(sLogDir) == true)
                {
                    ret.SetLogger(new FileLogger(sFileName));
                }
                else
                {
                    ret.SetLogger(new FileLogger(sFileName, sLogDir));
                }
                _loggerlist.Add(sFileName, ret);

                return ret;
            }
        }
    }

}
