// Stand-in for the SignalR 2 server (Microsoft.AspNet.SignalR.Core), written from the callers in
// 039 (Hub, [HubName], SignalR [Authorize(Roles=...)], GlobalHost.ConnectionManager.GetHubContext<T>(),
// hub.Clients.Client(id).X(...), await hub.Clients.Group(name).X(...), await hub.Groups.Add(id, name),
// app.MapSignalR(path, new HubConfiguration { ... })).
// PLAIN STAND-IN: there is no push transport. Group memberships are kept in memory, but calls on
// client proxies deliver nothing (they complete at once), and requests to the mapped hub path are
// answered with 501 Not Implemented. The code that uses SignalR runs; browsers get no push messages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;
using Microsoft.Owin;

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub : IDisposable
    {
        public IHubConnectionContext<dynamic> Clients { get; set; }
        public IGroupManager Groups { get; set; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
        IGroupManager Groups { get; }
    }

    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);
        Task Remove(string connectionId, string groupName);
    }

    public class HubConfiguration
    {
        public bool EnableDetailedErrors { get; set; }
        public bool EnableJSONP { get; set; }
        public bool EnableJavaScriptProxies { get; set; }
    }

    public static class GlobalHost
    {
        private static readonly IConnectionManager _connectionManager = new ConnectionManager();

        public static IConnectionManager ConnectionManager { get { return _connectionManager; } }
    }

    /// <summary>Role/user restriction of a hub; recorded only, as no client can connect here.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class AuthorizeAttribute : Attribute
    {
        public string Roles { get; set; }
        public string Users { get; set; }
    }
}

namespace Microsoft.AspNet.SignalR.Hubs
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName)
        {
            HubName = hubName;
        }

        public string HubName { get; private set; }
    }

    public interface IHubConnectionContext<T>
    {
        T All { get; }
        T Client(string connectionId);
        T Group(string groupName, params string[] excludeConnectionIds);
    }

    /// <summary>
    /// Any method called on it (e.g. proxy.AsyncCompleted(x)) returns a completed Task; with no
    /// transport, nothing reaches a client.
    /// </summary>
    public class ClientProxy : DynamicObject
    {
        public ClientProxy(string hubName, string target)
        {
            HubName = hubName;
            Target = target;
        }

        public string HubName { get; private set; }
        public string Target { get; private set; }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Invoke(binder.Name, args);
            return true;
        }

        public Task Invoke(string method, params object[] args)
        {
            return Task.FromResult<object>(null);
        }
    }
}

namespace Microsoft.AspNet.SignalR.Infrastructure
{
    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : Hub;
        IHubContext GetHubContext(string hubName);
    }

    internal sealed class ConnectionManager : IConnectionManager
    {
        private readonly ConcurrentDictionary<string, IHubContext> _contexts = new ConcurrentDictionary<string, IHubContext>(StringComparer.OrdinalIgnoreCase);

        public IHubContext GetHubContext<T>() where T : Hub
        {
            var attribute = (HubNameAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(HubNameAttribute));
            return GetHubContext(attribute != null ? attribute.HubName : typeof(T).Name);
        }

        public IHubContext GetHubContext(string hubName)
        {
            return _contexts.GetOrAdd(hubName, name => new HubContext(name));
        }
    }

    internal sealed class HubContext : IHubContext, IHubConnectionContext<object>, IGroupManager
    {
        private readonly string _hubName;
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> _groups =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>(StringComparer.Ordinal);

        public HubContext(string hubName)
        {
            _hubName = hubName;
        }

        public IHubConnectionContext<dynamic> Clients { get { return this; } }
        public IGroupManager Groups { get { return this; } }

        public object All { get { return new ClientProxy(_hubName, "*"); } }

        public object Client(string connectionId)
        {
            return new ClientProxy(_hubName, "connection:" + connectionId);
        }

        public object Group(string groupName, params string[] excludeConnectionIds)
        {
            return new ClientProxy(_hubName, "group:" + groupName);
        }

        public Task Add(string connectionId, string groupName)
        {
            _groups.GetOrAdd(groupName, g => new ConcurrentDictionary<string, bool>(StringComparer.Ordinal))[connectionId] = true;
            return Task.FromResult<object>(null);
        }

        public Task Remove(string connectionId, string groupName)
        {
            ConcurrentDictionary<string, bool> members;
            bool removed;
            if (_groups.TryGetValue(groupName, out members)) members.TryRemove(connectionId, out removed);
            return Task.FromResult<object>(null);
        }
    }

    /// <summary>Answers requests under the mapped hub path: 501, as this host has no SignalR transport.</summary>
    public sealed class HubPathMiddleware : OwinMiddleware
    {
        private readonly PathString _path;

        public HubPathMiddleware(OwinMiddleware next, string path, HubConfiguration configuration) : base(next)
        {
            _path = new PathString(path);
        }

        public override Task Invoke(IOwinContext context)
        {
            if (!context.Request.Path.StartsWithSegments(_path))
                return Next.Invoke(context);
            context.Response.StatusCode = 501;
            context.Response.ContentType = "text/plain; charset=utf-8";
            return context.Response.WriteAsync("SignalR transport is not available in this host.");
        }
    }
}

namespace Owin
{
    public static class OwinExtensions
    {
        public static IAppBuilder MapSignalR(this IAppBuilder builder, string path, HubConfiguration configuration)
        {
            if (builder == null) throw new ArgumentNullException("builder");
            return builder.Use(typeof(HubPathMiddleware), path, configuration ?? new HubConfiguration());
        }
    }
}
