// Stand-in for Katana's Microsoft.Owin.OwinMiddleware, written from its callers
// (041 OwinExceptionHandling: base(next), Next.Invoke(context), override Invoke(IOwinContext)).
using System.Threading.Tasks;

namespace Microsoft.Owin
{
    /// <summary>One step of the pipeline; it may call <see cref="Next"/> or answer the request itself.</summary>
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    /// <summary>End of every pipeline and branch: nothing handled the request, so 404.</summary>
    internal sealed class NotFoundMiddleware : OwinMiddleware
    {
        public NotFoundMiddleware() : base(null) { }

        public override Task Invoke(IOwinContext context)
        {
            context.Response.StatusCode = 404;
            return Task.FromResult<object>(null);
        }
    }
}
