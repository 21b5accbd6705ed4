// Stand-in for Katana's IAppBuilder extension methods of Microsoft.Owin (Use<T>, MapWhen),
// written from the callers: app.Use<OwinExceptionHandling>() in 018/042/043 and
// app.MapWhen(ctx => ctx.Request.Path.StartsWithSegments(...), map => ...) in 048.
using System;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Owin
{
    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args)
        {
            return app.Use(typeof(T), args);
        }
    }

    public static class MapWhenExtensions
    {
        /// <summary>
        /// Requests for which <paramref name="predicate"/> is true go to a branch configured by
        /// <paramref name="configuration"/> (called now); that branch ends in 404. Others go on.
        /// </summary>
        public static IAppBuilder MapWhen(this IAppBuilder app, Func<IOwinContext, bool> predicate, Action<IAppBuilder> configuration)
        {
            if (predicate == null) throw new ArgumentNullException("predicate");
            if (configuration == null) throw new ArgumentNullException("configuration");
            IAppBuilder branch = app.New();
            configuration(branch);
            return app.Use(typeof(MapWhenMiddleware), predicate, branch);
        }
    }
}

namespace Microsoft.Owin
{
    internal sealed class MapWhenMiddleware : OwinMiddleware
    {
        private readonly Func<IOwinContext, bool> _predicate;
        private readonly OwinMiddleware _branch;

        public MapWhenMiddleware(OwinMiddleware next, Func<IOwinContext, bool> predicate, global::Owin.IAppBuilder branch) : base(next)
        {
            _predicate = predicate;
            _branch = (OwinMiddleware)branch.Build(typeof(OwinMiddleware));
        }

        public override Task Invoke(IOwinContext context)
        {
            return _predicate(context) ? _branch.Invoke(context) : Next.Invoke(context);
        }
    }
}
