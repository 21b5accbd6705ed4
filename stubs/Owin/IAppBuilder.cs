// Stand-in for the OWIN "Owin" assembly (IAppBuilder), written from the callers in this suite:
// Startup classes call app.Use(...), app.MapWhen(...) and the Use*/Map* extension methods of the
// other stand-in assemblies. The builder itself is Microsoft.Owin.Builder.AppBuilder.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        /// <summary>Values shared by the whole pipeline (e.g. "host.Addresses").</summary>
        IDictionary<string, object> Properties { get; }

        /// <summary>
        /// Adds a middleware. <paramref name="middleware"/> is a type derived from
        /// Microsoft.Owin.OwinMiddleware; it is created when the pipeline is built, with the next
        /// middleware followed by <paramref name="args"/> as constructor arguments.
        /// </summary>
        IAppBuilder Use(object middleware, params object[] args);

        /// <summary>A new, empty builder sharing Properties (used for branches).</summary>
        IAppBuilder New();

        /// <summary>Builds the pipeline as the requested type (OwinMiddleware or the OWIN AppFunc).</summary>
        object Build(Type returnType);
    }
}
