/*
 * Limits Web API to controllers of one base type. The resolver's filter keeps only public,
 * non-abstract classes assignable to TBaseController, and the route provider returns attribute
 * routes only for such controllers. Registering both keeps controller discovery and attribute
 * routing consistent for the same base type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;

namespace GarlaTix.Helpers
{
    public class TypedHttpControllerTypeResolver<TBaseController> : DefaultHttpControllerTypeResolver
        where TBaseController : IHttpController
    {
        public TypedHttpControllerTypeResolver()
            : base(IsDashboardController)
        {
        }

        /// <summary>
        /// This is the filter passed to the base resolver. It throws on null and rejects
        /// interfaces, structs, abstract classes and non-visible types, such as a private nested
        /// controller.
        /// </summary>
        internal static bool IsDashboardController(Type t)
        {
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            return t.IsClass && t.IsVisible && !t.IsAbstract &&
              typeof(TBaseController).IsAssignableFrom(t);
        }
    }

    public class TypedDirectRouteProvider<TBaseController> : DefaultDirectRouteProvider where TBaseController : IHttpController
    {
        public override IReadOnlyList<RouteEntry> GetDirectRoutes(HttpControllerDescriptor controllerDescriptor, IReadOnlyList<HttpActionDescriptor> actionDescriptors, IInlineConstraintResolver constraintResolver)
        {
            if (typeof(TBaseController).IsAssignableFrom(controllerDescriptor.ControllerType))
            {
                return base.GetDirectRoutes(controllerDescriptor, actionDescriptors, constraintResolver);
            }
            else
            {
                // Other controllers get no direct routes, so their route attributes are never
                // registered.
                return new RouteEntry[] { };
            }
        }
    }
}
