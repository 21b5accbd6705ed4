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
    public class DatevGeneralLedgerAccountsApi 
    {
        /// <summary>
        /// Shared client through which every general ledger account request is sent.
        /// </summary>
        private DatevApiClient _apiClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatevGeneralLedgerAccountsApi"/> class
        /// using DatevApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        /// <returns></returns>
        public DatevGeneralLedgerAccountsApi(DatevApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        /// <summary>
        /// Read general ledger account
        ///             
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">ID of the client</param>
        /// <param name="fiscalYearId">ID of the fiscal year</param>
        /// <param name="generalLedgerAccountId">ID of the general ledger account</param>
        /// <param name="select">List of desirade properties (optional)</param>
        /// <returns>ApiResponse of GeneralLedgerAccount</returns>
        public ApiResponse<GeneralLedgerAccount> GetGeneralLedgerAccountByID(string clientId, string fiscalYearId, string generalLedgerAccountId, string select = null)
        {
            
            // verify the required parameter 'clientId' is set
            if (clientId == null) throw new ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdGeneralLedgerAccountsGeneralLedgerAccountIdGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null) throw new ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdGeneralLedgerAccountsGeneralLedgerAccountIdGet");
            // verify the required parameter 'generalLedgerAccountId' is set
            if (generalLedgerAccountId == null) throw new ApiException(400, "Missing required parameter 'generalLedgerAccountId' when calling ClientsClientIdFiscalYearsFiscalYearIdGeneralLedgerAccountsGeneralLedgerAccountIdGet");
            
            // Unlike the other routes, this one has no trailing slash; the account ID is the last
            // path segment.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/general-ledger-accounts/{general-ledger-account-id}";
            path = path.Replace("{format}", "json");
            // The values are replaced in the order of the route; every placeholder must be filled,
            // or its literal braces would be sent.
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "general-ledger-account-id" + "}", _apiClient.ParameterToString(generalLedgerAccountId));
        
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

                       // The select option is sent only when given, so by default the account is
                       // returned with all its properties.
                       if (select != null) queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
                        
            // authentication setting, if any
            String[] authSettings = new String[] {  };
                        
            // make the HTTP request
            IRestResponse response = (IRestResponse) _apiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // A single account is read from the body; with an error status the data may be null,
            // so check the status code first.
            return new ApiResponse<GeneralLedgerAccount>(
                     (int) response.StatusCode, 
                     response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                     (GeneralLedgerAccount) _apiClient.Deserialize(response.Content, typeof(GeneralLedgerAccount), null),
                     response
            );

        }
        
        
        /// <summary>
        /// Read general ledger accounts
        ///             
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">ID of the client</param>
        /// <param name="fiscalYearId">ID of the fiscal year</param>
        /// <param name="select">List of desirade properties (optional)</param>
        /// <param name="skip">The number of requested results from the start of the result list that is skipped. (optional)</param>
        /// <param name="top">The maximum number of requested entities to return. (optional)</param>
        /// <returns>ApiResponse of List&lt;GeneralLedgerAccount&gt;</returns>
        public ApiResponse<List<GeneralLedgerAccount>> GetGeneralLedgerAccountsByClientID(string clientId, string fiscalYearId, string select = null, string skip = null, int? top = null)
        {
            
            // verify the required parameter 'clientId' is set
            if (clientId == null) throw new ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdGeneralLedgerAccountsGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null) throw new ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdGeneralLedgerAccountsGet");
            
            // This list route differs from the single account route only by its trailing slash and
            // the missing account ID.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/general-ledger-accounts/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
        
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

                       // The optional query options are added independently of each other, and
                       // each is left out when null.
                       if (select != null) queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
                        if (skip != null) queryParams.Add("skip", _apiClient.ParameterToString(skip)); // query parameter
                        // Top limits the number of accounts returned; with skip it lets a caller
                        // page through large charts of accounts.
                        if (top != null) queryParams.Add("top", _apiClient.ParameterToString(top)); // query parameter
                        
            // authentication setting, if any
            String[] authSettings = new String[] {  };
                        
            // make the HTTP request
            IRestResponse response = (IRestResponse) _apiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The body is read as a list of accounts; an error body may deserialize to null
            // instead of an empty list.
            return new ApiResponse<List<GeneralLedgerAccount>>(
                     (int) response.StatusCode, 
                     response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                     (List<GeneralLedgerAccount>) _apiClient.Deserialize(response.Content, typeof(List<GeneralLedgerAccount>), null),
                     response
            );
        }
    }
}
