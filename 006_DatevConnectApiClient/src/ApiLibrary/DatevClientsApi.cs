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
    /// Holds the single call that lists accounting clients, not tied to any client or fiscal year;
    /// its IDs are what the other API classes take as clientId.
    /// </summary>
    public class DatevClientsApi
    {
        /// <summary>
        /// Every request goes through this one shared client, as in the other API classes.
        /// </summary>
        DatevApiClient _datevApiClient;
        public DatevClientsApi(DatevApiClient datevApiClient)
        {
            _datevApiClient = datevApiClient;
        }

        /// <summary>
        /// List all accounting clients
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <param name="filter">List entities which match the OData expression. (optional)</param>
        /// <param name="skip">Skip the first n entities in result. (optional)</param>
        /// <param name="top">Returns at most n entities. (optional)</param>
        /// <param name="expand">Choose property to expand (optional)</param>
        /// <returns>ApiResponse of List&lt;AccountingClient&gt;</returns>
        public DatevConnectApiClient.Client.ApiResponse<List<AccountingClient>> AccountingClientsGet(string select = null, string filter = null, string skip = null, int? top = null, string expand = null)
        {
            // The route has no placeholders, so there is nothing to check for null and every
            // argument is optional.
            var path = "/clients/";
            path = path.Replace("{format}", "json");

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // With every default left at null the request is a plain GET on "/clients/" with no
            // query string.
            if (select != null)
                queryParams.Add("select", _datevApiClient.ParameterToString(select)); // query parameter
            if (filter != null)
                queryParams.Add("filter", _datevApiClient.ParameterToString(filter)); // query parameter
            if (skip != null)
                queryParams.Add("skip", _datevApiClient.ParameterToString(skip)); // query parameter
            if (top != null)
                queryParams.Add("top", _datevApiClient.ParameterToString(top)); // query parameter
            if (expand != null)
                queryParams.Add("expand", _datevApiClient.ParameterToString(expand)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_datevApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The status code is not checked, so a failed call still reaches Deserialize, and the
            // result may not be a usable list.
            return new ApiResponse<List<AccountingClient>>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<AccountingClient>)_datevApiClient.Deserialize(response.Content, typeof(List<AccountingClient>), null), response);
        }
    }
}
