/*
 * Provides shared Web API and OWIN plumbing: action filters that change response headers after an
 * action runs, an exception filter that logs exceptions thrown by Web API actions, and an OWIN
 * middleware that logs exceptions from later pipeline stages. The middleware's constructor reads a
 * system parameter over an ODBC connection and, if it is nonzero, also logs every first-chance
 * exception in the app domain. Each of these log paths writes through LogPool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.Owin;
using UAManagement.Context;
using UAManagement.Logging;
using UAWebCommon.Helpers;

namespace UAWebCommon
{
    public class PrintFunctionInfo
    {
        /// <summary>
        /// CallerMemberName makes the compiler fill in the calling member's name when no argument
        /// is passed, so a call from a method Load prints "[Load]".
        /// </summary>
        public static void PrintInfo([CallerMemberName] string sCallerMember = "")
        {
            Console.WriteLine($"[{sCallerMember}]");
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class NoCacheAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext context)
        {
            // Response can be null, for example when the action threw, so headers are only set
            // when a response exists.
            if (context.Response != null)
                context.Response.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue
                {
                    Public = true,
                    NoCache = true,
                    NoStore = true,
                };

            base.OnActionExecuted(context);
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ZipFileNameAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext context)
        {
            // Lets browser scripts on other origins read a ZipFileName response header; this
            // filter exposes the header but does not set its value.
            if (context.Response != null)
                context.Response.Headers.Add("Access-Control-Expose-Headers", "ZipFileName");

            base.OnActionExecuted(context);
        }
    }

    public class UnhandledExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            LogPool
                .Get(ProductName.FIX_GarlaTix, "")
                .WriteLogEntry(LogEntryType.ERROR, "Unhandled-WebApi-Exception: " + context.Exception.ToString(), null);

            base.OnException(context);
        }
    }

    public class OwinExceptionHandling : OwinMiddleware
    {
        public OwinExceptionHandling(OwinMiddleware next) : base(next)
        {
            var baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            using (var odbcConnection = new System.Data.Odbc.OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                odbcConnection.Open();

                // Any nonzero value turns on first-chance exception logging.
                int iLogFirstChance = CBaseContext.LoadSysPara("LOG_FIRST_CHANCE_EXCEPTIONS", 0, odbcConnection);
                if(iLogFirstChance != 0)
                {
                    // The handler fires for every exception thrown in the app domain, including
                    // ones caught later, and each middleware instance adds its own subscription.
                    AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
                }
            }
        }

        private void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {
            LogPool
                    .Get(ProductName.FIX_UA_FirstChanceExceptions, "")
                    .WriteLogEntry(LogEntryType.ERROR, "FirstChance-Owin-Exception: " + e.Exception.ToString(), null);
        }

        /// <summary>
        /// Exceptions from later middleware are logged here and rethrown, so the host can end the
        /// request with an error status.
        /// </summary>
        public async override Task Invoke(IOwinContext context)
        {
            try
            {
                await Next.Invoke(context);
            }
            catch (Exception ex)
            {
                LogPool
                    .Get(ProductName.FIX_GarlaTix, "")
                    .WriteLogEntry(LogEntryType.Error, "Unhandled-Owin-Exception: " + ex.ToString(), null);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}
