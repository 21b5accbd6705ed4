/*
 * Ends sessions for the calling member. Delete finds the instance that holds a refresh token,
 * consumes the token and releases the instance with the caller's identity. DeleteAll releases the
 * caller's instance for each named audience.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Security.Claims;
using Microsoft.Owin.Security.OAuth;
using UAWebAuthorizationService.Models;
using UAWebAuthorizationService.Entities;
using AuthorizationService.Models;


namespace UAWebAuthorizationService.Controllers
{
    [Authorize(Roles = "members")]
    [RoutePrefix("api/auth/RefreshTokens")]
    public class RefreshTokensController : ApiController
    {
        [HttpDelete]
        [Route("Delete")]
        public IHttpActionResult Delete(string id)
        {
            AuthorizationService.Models.InstanceService instance = InstanceService.GetInstanceByToken(id);
            if (instance != null)
            {
                // Only a consumed token counts. If the instance exists but ConsumeRefreshToken
                // returns null, the request gets the same BadRequest as an unknown token.
                var tokenId = instance.ConsumeRefreshToken(id);
                if (tokenId != null)
                {
                    instance.ReleaseInstance(User.Identity);
                    
                    return Ok();
                }
            }
            return BadRequest("Token Id does not exist");
        }

        [HttpPost]
        [Route("DeleteAll")]
        public IHttpActionResult DeleteAll(string[] audienceList)
        {
            UAWebAuthorizationService.Models.AudiencesStore audStore = new UAWebAuthorizationService.Models.AudiencesStore();

            foreach (var audienceName in audienceList)
            {
                Audience audience = audStore.FindAudience(audienceName);
                if (audience != null)
                {
                    // The instance UID pairs the audience's ClientId with the user name, so each
                    // audience releases at most one instance of this user. Unknown audiences and
                    // missing instances are skipped, and Ok is still returned.
                    AuthorizationService.Models.InstanceService instance = InstanceService.GetInstance(InstanceService.GetInstanceUID(audience.ClientId, User.Identity.Name));
                    if(instance != null)
                        instance.ReleaseInstance();
                }
                
            }
            return Ok();
        }
    }
}
