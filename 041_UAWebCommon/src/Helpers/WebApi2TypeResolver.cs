/*
 * Limits ASP.NET Web API to controllers from the assembly that contains the type argument. The
 * controller type resolver filters the discovered types, and the direct route provider hands out
 * attribute routes only for those controllers. Both compare assembly full names. A multipart
 * provider stores uploaded files under the file name the client sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;
using System.Web.Http.Controllers;
using System.Net.Http.Headers;

namespace UAWebCommon.Helpers
{
    public class WebApi2TypeResolver 
    {
    }



    public class TypedHttpControllerTypeResolver<AssembyClass> : DefaultHttpControllerTypeResolver
    {
        public TypedHttpControllerTypeResolver() : 
            base(new Predicate<Type>(IsDashboardController))
        {
        }

        /// <summary>
        /// Accepts only non-abstract classes that are visible outside their assembly, implement
        /// IHttpController and come from an assembly whose full name equals that of AssembyClass. A
        /// null type throws ArgumentNullException.
        /// </summary>
        internal static bool IsDashboardController(Type t)
        {
            //check for <NULL>
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            //Validate nothing wrong with the class itself
            return t.IsClass &&
                t.IsVisible &&
                !t.IsAbstract &&
                typeof(IHttpController).IsAssignableFrom(t) &&
                // Check for same assembly FullName
                (typeof(AssembyClass).Assembly.FullName == t.Assembly.FullName);
        }
    }


    public class TypedDirectRouteProvider<AssembyClass> : DefaultDirectRouteProvider
    {
        public override IReadOnlyList<RouteEntry> GetDirectRoutes(
                                HttpControllerDescriptor controllerDescriptor,
                                IReadOnlyList<HttpActionDescriptor> actionDescriptors,
                                IInlineConstraintResolver constraintResolver)
        {
            // Controllers from other assemblies get an empty route list, so this provider never
            // registers their route attributes.
            if ((typeof(IHttpController).IsAssignableFrom(controllerDescriptor.ControllerType)) &&
                    (typeof(AssembyClass).Assembly.FullName == controllerDescriptor.ControllerType.Assembly.FullName))
            {
                return base.GetDirectRoutes(controllerDescriptor, actionDescriptors, constraintResolver);
            }
            else
            {
                // return Empty List
                return new List<RouteEntry>();
            }
        }
    }



    public class CustomMultipartFormDataStreamProvider : MultipartFormDataStreamProvider
    {
        public CustomMultipartFormDataStreamProvider(string path) : base(path) { }

        public override string GetLocalFileName(HttpContentHeaders headers)
        {
            // Removes quotes and any directory part from the client's name, so folder/b.pdf
            // becomes b.pdf. An empty result falls back to the name the base class generates.
            string fileName = Path.GetFileName(headers.ContentDisposition.FileName.Replace("\"", string.Empty));
            if (string.IsNullOrEmpty(fileName))
            {
                return base.GetLocalFileName(headers);
            }
            return fileName;
        }
    }
}
