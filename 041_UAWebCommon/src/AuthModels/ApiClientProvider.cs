/*
 * Requests tokens from the host's "Token" endpoint using three form-encoded grants: password,
 * client_credentials and refresh_token. Each public method builds its form, posts it with a
 * short-lived HttpClient and reads the body. It throws with that body on a non-success status;
 * otherwise it parses the JSON into a string dictionary. Parsing goes through
 * ExtractTokenDictionary or HoldRefreshToken, and both replace the stored refresh token when the
 * response carries one, so later refresh calls send the newest token. Only RefreshToken also
 * stores AccessToken.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Web;

namespace UAWebCommon.AuthModels
{
    public class ApiClientProvider
    {

        private string _hostUri;
        /// <summary>
        /// Refresh token sent by the refresh_token grant; set by the constructor and overwritten
        /// after any successful token response that contains a refresh_token.
        /// </summary>
        private string _sRefreshToken;
        
        /// <summary>
        /// Filled only by RefreshToken through HoldRefreshToken; the dictionary-returning methods
        /// leave it unchanged.
        /// </summary>
        public string AccessToken { get; set; }

        public ApiClientProvider(string hostUri, string sRefreshToken)
        {
            _hostUri = hostUri;
            _sRefreshToken = sRefreshToken;
        }

        /// <summary>
        /// Password grant. The body is read before the status check so that a failed response's
        /// text becomes the exception message; on success the token fields come back keyed by their
        /// JSON property names.
        /// </summary>
        public async Task<Dictionary<string, string>> GetTokenDictionary(string userName, string password, string client_id)
        {
            FormUrlEncodedContent values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "password"),

                new KeyValuePair<string, string>("username", userName),

                new KeyValuePair<string, string>("password", password),

                new KeyValuePair<string, string>("client_id", client_id)
            });

            HttpResponseMessage response;

            using (HttpClient client = new HttpClient())
            {
                Uri requestUri = new Uri(new Uri(_hostUri), "Token");
                response = await client.PostAsync(requestUri, values);
            }
            
            string responseContent = await response.Content.ReadAsStringAsync();
            
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(string.Format("Error: {0}", responseContent));
            }

            return ExtractTokenDictionary(responseContent);
        }

        /// <summary>
        /// Client-credentials grant: authenticates the client alone with its ID and secret, with no
        /// user name or password, and otherwise follows the same post, check and parse path as the
        /// password overload.
        /// </summary>
        public async Task<Dictionary<string,string>> GetAccessDictionary(string sClientID, string sClientSecret)
        {
            FormUrlEncodedContent values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "client_credentials"),

                new KeyValuePair<string, string>("client_id", sClientID),

                new KeyValuePair<string, string>("client_secret", sClientSecret)
            });

            HttpResponseMessage response;
            using (HttpClient client = new HttpClient())
            {
                Uri requestUri = new Uri(new Uri(_hostUri), "Token");
                response = await client.PostAsync(requestUri, values);
            }

            string responseContent = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(string.Format("Error: {0}", responseContent));
            }

            return ExtractTokenDictionary(responseContent);
        }

        /// <summary>
        /// Refresh grant using the stored refresh token; it sends the same request as RefreshToken,
        /// but returns the parsed response instead of storing AccessToken.
        /// </summary>
        public async Task<Dictionary<string,string>> GetTokenDictionary(string client_id)
        {
            FormUrlEncodedContent values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),

                new KeyValuePair<string, string>("refresh_token", _sRefreshToken),

                new KeyValuePair<string, string>("client_id", client_id)
            });

            HttpResponseMessage response;
            using (HttpClient client = new HttpClient())
            {
                Uri requestUri = new Uri(new Uri(_hostUri), "Token");
                response = await client.PostAsync(requestUri, values);
            }

            string responseContent = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(string.Format("Error: {0}", responseContent));
            }

            return ExtractTokenDictionary(responseContent);
        }

        /// <summary>
        /// Returns true on success and throws on any failed request, so false is never returned;
        /// callers read the new value from AccessToken afterwards.
        /// </summary>
        public async Task<bool> RefreshToken(string client_id)
        {
            FormUrlEncodedContent values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("refresh_token", _sRefreshToken),
                new KeyValuePair<string, string>("client_id", client_id)
            });

            HttpResponseMessage response;
            using (HttpClient client = new HttpClient())
            {
                Uri requestUri = new Uri(new Uri(_hostUri), "Token");
                response = await client.PostAsync(requestUri, values);
            }

            string responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(string.Format("Error: {0}", responseContent));
            }

            HoldRefreshToken(responseContent);
            return true;
        }

        void HoldRefreshToken(string responseContent)
        {
            // Indexing access_token below throws KeyNotFoundException when the response lacks it,
            // and then the refresh token is not replaced either, because that step comes after.
            var tokenDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContent);
            
            string sGetRefreshTokenVal = "";
            tokenDictionary.TryGetValue("refresh_token", out sGetRefreshTokenVal);
            AccessToken = tokenDictionary["access_token"];//saving token for later use
            // If the response has no refresh_token, TryGetValue leaves null, and the stored refresh
            // token is kept.
            if (sGetRefreshTokenVal != null)
                _sRefreshToken = sGetRefreshTokenVal;
        }

        /// <summary>
        /// Also replaces the stored refresh token; when the response has none, it is kept.
        /// </summary>
        public Dictionary<string,string> ExtractTokenDictionary(string responseContent)
        {
            // The body is expected to be a flat JSON object whose property values deserialize as
            // strings.
            var tokenDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContent);

            string sGetRefreshTokenVal = "";
            tokenDictionary.TryGetValue("refresh_token", out sGetRefreshTokenVal);
            if (sGetRefreshTokenVal != null)
                _sRefreshToken = sGetRefreshTokenVal;
            return tokenDictionary;
        }
    }
}
