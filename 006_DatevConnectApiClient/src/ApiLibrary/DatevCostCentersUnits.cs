using DatevConnectApiClient.Client;
using DatevConnectApiClient.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DatevConnectApiClient.ApiLibrary
{
    /// <summary>
    /// Cost-center calls for one client and fiscal year; each call also needs a cost system ID,
    /// since cost centers are addressed under a cost system.
    /// </summary>
    public class DatevCostCentersUnits
    {
        /// <summary>
        /// Every request goes through this one shared client, as in the other API classes.
        /// </summary>
        DatevApiClient _apiClient;
        public DatevCostCentersUnits(DatevApiClient datevApiClient)
        {
            _apiClient = datevApiClient;
        }

        /// <summary>
        /// Representation of single cost center
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="costSystemId">ID of the cost system</param>
        /// <param name="costCenterId">ID of the cost center</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <returns>ApiResponse of CostCenter</returns>
        public DatevConnectApiClient.Client.ApiResponse<CostCenter> GetCostCenterByID(string clientId, string fiscalYearId, string costSystemId, string costCenterId, string select = null)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdGet");
            // verify the required parameter 'costSystemId' is set
            if (costSystemId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdGet");
            // verify the required parameter 'costCenterId' is set
            if (costCenterId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdGet");

            // Unlike the creditor and debitor single-item routes, this one ends in a slash. Four
            // placeholders must each be replaced, and a name that does not match its Replace call
            // stays in the URL as literal text.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-centers/{cost-center-id}/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            // Order of these calls does not matter, since each placeholder name is distinct.
            path = path.Replace("{" + "cost-system-id" + "}", _apiClient.ParameterToString(costSystemId));
            path = path.Replace("{" + "cost-center-id" + "}", _apiClient.ParameterToString(costCenterId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // Only select is offered for cost centers; there is no expand, filter or paging
            // option.
            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The status code is not checked, and an error body is still passed to Deserialize as
            // a CostCenter.
            return new ApiResponse<CostCenter>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (CostCenter)_apiClient.Deserialize(response.Content, typeof(CostCenter), null), response);
        }

        /// <summary>
        /// Update a cost center
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="costSystemId">ID of the cost system</param>
        /// <param name="costCenterId">ID of the cost center</param>
        /// <param name="costCenter">Contains the updated representation of a cost center</param>
        /// <returns>ApiResponse of ErrorMessage</returns>
        public DatevConnectApiClient.Client.ApiResponse<ErrorMessage> UpdateCostCenterByID(string clientId, string fiscalYearId, string costSystemId, string costCenterId, CostCenter costCenter)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdPut");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdPut");
            // verify the required parameter 'costSystemId' is set
            if (costSystemId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdPut");
            // verify the required parameter 'costCenterId' is set
            if (costCenterId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdPut");
            // verify the required parameter 'costCenter' is set
            if (costCenter == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenter' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersCostCenterIdPut");

            // Same route as the cost-center read, sent as a PUT with the cost center in the body.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-centers/{cost-center-id}/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "cost-system-id" + "}", _apiClient.ParameterToString(costSystemId));
            path = path.Replace("{" + "cost-center-id" + "}", _apiClient.ParameterToString(costCenterId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // The whole cost center is serialized, so fields left at their default values are sent
            // as part of the update.
            postBody = _apiClient.Serialize(costCenter); // http body (model) parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.PUT, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // As with the other updates, only an ErrorMessage is parsed from the reply, and
            // success has to be judged from the status code.
            return new ApiResponse<ErrorMessage>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ErrorMessage)_apiClient.Deserialize(response.Content, typeof(ErrorMessage), null), response);
        }

        /// <summary>
        /// List all cost centers for a given client-id and a given cost-system-id
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="costSystemId">ID of the cost system</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <returns>ApiResponse of List&lt;CostCenter&gt;</returns>
        public DatevConnectApiClient.Client.ApiResponse<List<CostCenter>> GetCostCentersByClientID(string clientId, string fiscalYearId, string costSystemId, string select = null)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersGet");
            // verify the required parameter 'costSystemId' is set
            if (costSystemId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCentersGet");

            // The list route stops at the cost-system level, so costSystemId is required and no
            // cost-center placeholder appears.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-centers/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "cost-system-id" + "}", _apiClient.ParameterToString(costSystemId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // No skip or top is offered here, so one call returns whatever the server sends
            // without paging.
            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // What comes back when the body is missing or not an array depends on Deserialize; an
            // empty array gives an empty list.
            return new ApiResponse<List<CostCenter>>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<CostCenter>)_apiClient.Deserialize(response.Content, typeof(List<CostCenter>), null), response);
        }
    }
}
