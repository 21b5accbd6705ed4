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
    public class DatevFiscalYears 
    {
        /// <summary>
        /// Shared client through which every fiscal year request is sent.
        /// </summary>
        private DatevApiClient _apiClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatevFiscalYears"/> class
        /// using DatevApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        /// <returns></returns>
        public DatevFiscalYears(DatevApiClient apiClient)
        {
            _apiClient = apiClient;
        }



        /// <summary>
        /// Read fiscal years
        ///             
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">ID of the client</param>
        /// <param name="select">List of desirade properties (optional)</param>
        /// <param name="filter">Filter for the results (optional)</param>
        /// <param name="skip">The number of requested results from the start of the result list that is skipped. (optional)</param>
        /// <param name="top">The maximum number of requested entities to return. (optional)</param>
        /// <returns>ApiResponse of List&lt;FiscalYear&gt;</returns>
        public ApiResponse<List<FiscalYear>> GetFiscalYearsByClientID(string clientId = null, string select = null, string filter = null, string skip = null, int? top = null)
        {
            
            // verify the required parameter 'clientId' is set
            if (clientId == null) throw new ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsGet");
            
            // The client ID is the only path value; it is checked above because the route cannot
            // be built without it.
            var path = "/clients/{client-id}/fiscal-years/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
        
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

                       
            // Each optional query option is added only when not null, so leaving all of them out
            // asks for the full, unfiltered list.
            if (select != null) queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
                                    
            if (filter != null) queryParams.Add("filter", _apiClient.ParameterToString(filter)); // query parameter
                                    
            // The skip value is passed on as text, while top is an integer converted to text by
            // the client.
            if (skip != null) queryParams.Add("skip", _apiClient.ParameterToString(skip)); // query parameter
                                    
            // Combined with skip, this gives paging; for example skip 20 and top 10 would ask for
            // items 21 to 30.
            if (top != null) queryParams.Add("top", _apiClient.ParameterToString(top)); // query parameter
                        
            // authentication setting, if any
            String[] authSettings = new String[] {  };
                        
            // make the HTTP request
            IRestResponse response = (IRestResponse) _apiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The body is read as a list of fiscal years; an empty body or an error body may yield
            // null instead of an empty list.
            return new ApiResponse<List<FiscalYear>>(
                     (int) response.StatusCode, 
                     response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                     (List<FiscalYear>) _apiClient.Deserialize(response.Content, typeof(List<FiscalYear>), null),
                     response
            );
        }
    }
}
