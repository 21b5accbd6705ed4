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
    public class DatevCostSystemsApi 
    {
        /// <summary>
        /// All requests of this class go through this shared client, so its base address and
        /// serialization settings apply here.
        /// </summary>
        private DatevApiClient _apiClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatevCostSystemsApi"/> class
        /// using DatevApiClient
        /// </summary>
        /// <param name="datevApiClient"></param>
        /// <returns></returns>
        public DatevCostSystemsApi(DatevApiClient datevApiClient)
        {
            _apiClient = datevApiClient;
        }

        /// <summary>
        /// Read cost systems
        ///             
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">ID of the client</param>
        /// <param name="fiscalYearId">ID of the fiscal year</param>
        /// <param name="costSystemId">ID of the cost system</param>
        /// <param name="select">List of desirade properties (optional)</param>
        /// <returns>ApiResponse of CostSystem</returns>
        public ApiResponse<CostSystem> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdGet(string clientId, string fiscalYearId, string costSystemId, string select = null)
        {
            
            // verify the required parameter 'clientId' is set
            if (clientId == null) throw new ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null) throw new ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdGet");
            // verify the required parameter 'costSystemId' is set
            if (costSystemId == null) throw new ApiException(400, "Missing required parameter 'costSystemId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdGet");
            
            // The trailing slash is part of the route; each placeholder below is replaced by the
            // matching argument as a string.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/";
            // The route holds no format placeholder, so this replacement leaves the path
            // unchanged.
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "cost-system-id" + "}", _apiClient.ParameterToString(costSystemId));
        
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

                       // The select option is sent only when given; a null value leaves the query
                       // string without it.
                       if (select != null) queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
                        
            // authentication setting, if any
            String[] authSettings = new String[] {  };
                        
            // make the HTTP request
            IRestResponse response = (IRestResponse) _apiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The status code is returned as is, so a failed call still yields a response whose
            // data may be null or empty.
            return new ApiResponse<CostSystem>(
                     (int) response.StatusCode, 
                     response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                     (CostSystem) _apiClient.Deserialize(response.Content, typeof(CostSystem), null),
                     response
            );

        }
    }
}
