/*
 * Declares an empty Web API controller with no actions.
 */
using System.Web.Http;

namespace UAWebArchivService.Controller
{
    public class AppInstance: ApiController
    {
        public AppInstance()
        {
        }
    }
}
