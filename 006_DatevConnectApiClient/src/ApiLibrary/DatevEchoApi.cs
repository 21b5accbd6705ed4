using System;
using System.Collections.Generic;
using System.Linq;
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Models;
using RestSharp;

namespace DatevConnectApiClient.ApiLibrary
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class DatevEchoApi 
    {
        /// <summary>
        /// Shared client used for the echo call; it carries the base address of the service.
        /// </summary>
        private DatevApiClient _apiClient;
    
        /// <summary>
        /// Initializes a new instance of the <see cref="DatevEchoApi"/> class
        /// using DatevApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        /// <returns></returns>
        public DatevEchoApi(DatevApiClient apiClient)
        {
            _apiClient = apiClient;
        }
    
        /// <summary>
        /// API endpoint to test the connectivity with the server
        ///             
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Echo</returns>
        public ApiResponse<Echo> EchoGet () {
            
            // A successful call to this route, which takes no parameters, shows the server can be
            // reached.
            var path = "/echo/";
            path = path.Replace("{format}", "json");
        
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;
                        
            // authentication setting, if any
            String[] authSettings = new String[] {  };
                        
            // make the HTTP request
            IRestResponse response = (IRestResponse) _apiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The caller must check the status code, because an unreachable server or an error
            // status still produces a response object here.
            return new ApiResponse<Echo>(
                     (int) response.StatusCode, 
                     response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                     (Echo) _apiClient.Deserialize(response.Content, typeof(Echo), null),
                     response
            );
        }
    
    }
}
