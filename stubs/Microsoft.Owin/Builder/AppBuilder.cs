// Stand-in for Katana's pipeline builder (Microsoft.Owin.Builder.AppBuilder). Middleware are
// OwinMiddleware types, created when Build runs, each with the next one as first constructor
// argument; the pipeline ends in a 404 answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Builder
{
    public class AppBuilder : IAppBuilder
    {
        private readonly List<KeyValuePair<Type, object[]>> _middleware = new List<KeyValuePair<Type, object[]>>();

        public AppBuilder() : this(new Dictionary<string, object>(StringComparer.Ordinal)) { }

        private AppBuilder(IDictionary<string, object> properties)
        {
            Properties = properties;
        }

        public IDictionary<string, object> Properties { get; private set; }

        public IAppBuilder Use(object middleware, params object[] args)
        {
            var type = middleware as Type;
            if (type == null || !typeof(OwinMiddleware).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("This host takes middleware as a non-abstract type derived from Microsoft.Owin.OwinMiddleware.", "middleware");
            _middleware.Add(new KeyValuePair<Type, object[]>(type, args ?? new object[0]));
            return this;
        }

        public IAppBuilder New()
        {
            return new AppBuilder(Properties);
        }

        /// <summary>
        /// Creates the middleware from last to first. <paramref name="returnType"/> may be
        /// OwinMiddleware or the OWIN AppFunc, Func&lt;IDictionary&lt;string, object&gt;, Task&gt;.
        /// </summary>
        public object Build(Type returnType)
        {
            OwinMiddleware app = new NotFoundMiddleware();
            for (int i = _middleware.Count - 1; i >= 0; i--)
            {
                object[] args = new object[] { app }.Concat(_middleware[i].Value).ToArray();
                try
                {
                    app = (OwinMiddleware)Activator.CreateInstance(_middleware[i].Key, args);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }

            if (returnType == null || returnType == typeof(OwinMiddleware) || returnType == typeof(object))
                return app;
            if (returnType == typeof(Func<IDictionary<string, object>, Task>))
                return new Func<IDictionary<string, object>, Task>(env => app.Invoke(new OwinContext(env)));
            throw new NotSupportedException("Cannot build the pipeline as " + returnType);
        }
    }
}
