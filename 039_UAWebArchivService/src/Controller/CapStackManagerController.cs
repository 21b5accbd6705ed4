/*
 * Answers an analysis request only after a fixed ten-second wait, then signals completion for the
 * given connection and request IDs through the base class's completed event.
 */
using System.Threading.Tasks;
using System.Web.Http;
using UAWebCommon.Helpers;

namespace UAWebArchivService.Controller;


[RoutePrefix("api/arc/CapStackManager")]
[Authorize(Roles = "members")]
public class CapStackManagerController : Hubs.ApiControllerAsyncCompleted
{
    [HttpGet]
    [Route( "Analyze" )]
    public async Task<IHttpActionResult> Analyze( string sFolderID, string sConnectionID, string sRequestID )
    {
        await Task.Delay(10000).ContinueWith(t =>
        {
            FireCompletedEvent( sConnectionID, sRequestID );
        });

        return Ok();
    }


}
