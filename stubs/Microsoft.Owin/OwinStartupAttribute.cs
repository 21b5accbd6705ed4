// Stand-in for Katana's Microsoft.Owin.OwinStartupAttribute, written from the caller
// (043: [assembly: OwinStartup(typeof(UAWebWorkflowService.Startup))]). It only records the type;
// this host is started explicitly with Microsoft.Owin.Hosting.WebApp.Start.
using System;

namespace Microsoft.Owin
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType)
        {
            StartupType = startupType;
        }

        public Type StartupType { get; private set; }
    }
}
