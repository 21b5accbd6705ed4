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
    /// Groups the creditor and debitor calls for one client and fiscal year. Each method checks its
    /// required arguments for null, fills the route template, sends one request through the shared
    /// client and wraps status, headers and body in an ApiResponse.
    /// </summary>
    public class DatevBusinessPartnersApi
    {
        /// <summary>
        /// Every request goes through this one client, so base address, serialization and transport
        /// behaviour come from it and are shared with any other API class built on the same
        /// instance.
        /// </summary>
        DatevApiClient _apiClient;
        /// <summary>
        /// The client is stored as given, with no null check here, so a null argument only surfaces
        /// when the first call dereferences it.
        /// </summary>
        public DatevBusinessPartnersApi(DatevApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        /// <summary>
        /// Representation of single creditor
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="creditorId">ID of the creditor</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <param name="expand">Choose property to expand (optional)</param>
        /// <returns>ApiResponse of Creditor</returns>
        public DatevConnectApiClient.Client.ApiResponse<Creditor> GetSingleCreditorByID(string clientId, string fiscalYearId, string creditorId, string select, string expand)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdGet");
            // verify the required parameter 'creditorId' is set
            if (creditorId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'creditorId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdGet");

            // Placeholder names must match the Replace calls below exactly; a renamed or
            // misspelled placeholder stays in the URL as literal text and the request goes to a
            // path that does not exist.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/creditors/{creditor-id}";
            // The template holds no "{format}" token, so this replacement leaves the path
            // unchanged.
            path = path.Replace("{format}", "json");
            // Only null is rejected above, so an empty clientId produces an empty path segment and
            // a double slash rather than an exception.
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "creditor-id" + "}", _apiClient.ParameterToString(creditorId));

            // Only the query dictionary and, for updates, the body carry data; the header, form
            // and file collections stay empty but CallApi takes all of them.
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // Optional values are added only when non-null, so leaving them out sends no key at
            // all rather than an empty "select=" or "expand=".
            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
            if (expand != null)
                queryParams.Add("expand", _apiClient.ParameterToString(expand)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // Status, headers and body come back as they are, and a non-success status raises
            // nothing here, so callers must check the status code themselves. Each header value is
            // turned into a string, and a repeated header name makes ToDictionary throw.
            return new ApiResponse<Creditor>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (Creditor)_apiClient.Deserialize(response.Content, typeof(Creditor), null), response);
        }

        /// <summary>
        /// Update existing creditor
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">ID of fiscal year </param>
        /// <param name="creditorId">ID of the creditor</param>
        /// <param name="creditor">The creditor which should be updated with given values</param>
        /// <returns>ApiResponse of ErrorMessage</returns>
        public DatevConnectApiClient.Client.ApiResponse<ErrorMessage> UpdateSingleCreditorByID(string clientId, string fiscalYearId, string creditorId, Creditor creditor)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdPut");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdPut");
            // verify the required parameter 'creditorId' is set
            if (creditorId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'creditorId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdPut");
            // verify the required parameter 'creditor' is set
            if (creditor == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'creditor' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsCreditorIdPut");

            // Same route as the single-creditor read; only the HTTP method and the body separate a
            // read from an update.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/creditors/{creditor-id}";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "creditor-id" + "}", _apiClient.ParameterToString(creditorId));

            // Query parameters stay empty for updates; everything to change travels in the body.
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // The whole creditor object is serialized into the body, so properties left at their
            // default values are sent along with the rest; only the serializer's settings decide
            // which defaults are dropped.
            postBody = _apiClient.Serialize(creditor); // http body (model) parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.PUT, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The reply is read as an ErrorMessage rather than a Creditor, so a success body
            // carrying the updated entity is not parsed into one; check the status code, not this
            // object, to learn whether the update went through.
            return new ApiResponse<ErrorMessage>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ErrorMessage)_apiClient.Deserialize(response.Content, typeof(ErrorMessage), null), response);
        }

        /// <summary>
        /// List of creditors for a given client-id
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <param name="filter">List entities which match the OData expression. (optional)</param>
        /// <param name="skip">Skip the first n entities in result. (optional)</param>
        /// <param name="top">Returns at most n entities. (optional)</param>
        /// <param name="expand">Choose property to expand (optional)</param>
        /// <returns>ApiResponse of List&lt;Creditor&gt;</returns>
        public DatevConnectApiClient.Client.ApiResponse<List<Creditor>> GetCreditorsByClientID(string clientId, string fiscalYearId, string select, string filter, string skip, int? top, string expand)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdCreditorsGet");


            // The collection route ends in a slash where the single-item route does not; keep that
            // form, since servers may treat the two URLs differently.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/creditors/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // Each of the five list options is sent only when set, so any mix can be given; for
            // example, skip "20" with top 10 asks for the third page of ten.
            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
            if (filter != null)
                queryParams.Add("filter", _apiClient.ParameterToString(filter)); // query parameter
            // skip is a string while top is an int?, so a skip value that is not a number is not
            // caught here and goes to the server as is.
            if (skip != null)
                queryParams.Add("skip", _apiClient.ParameterToString(skip)); // query parameter
            // top is tested as a nullable int, so 0 is still sent as "top=0"; only null leaves it
            // out.
            if (top != null)
                queryParams.Add("top", _apiClient.ParameterToString(top)); // query parameter
            if (expand != null)
                queryParams.Add("expand", _apiClient.ParameterToString(expand)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // An empty JSON array deserializes to an empty list; what comes back when the body is
            // missing or not an array depends on Deserialize.
            return new ApiResponse<List<Creditor>>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<Creditor>)_apiClient.Deserialize(response.Content, typeof(List<Creditor>), null), response);
        }

        /// <summary>
        /// Representation of single debitor
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="debitorId">ID of the debitor</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <param name="expand">Choose property to expand (optional)</param>
        /// <returns>ApiResponse of Debitor</returns>
        public DatevConnectApiClient.Client.ApiResponse<Debitor> GetDebitorByID(string clientId, string fiscalYearId, string debitorId, string select, string expand)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdGet");
            // verify the required parameter 'debitorId' is set
            if (debitorId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'debitorId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdGet");

            // Same sequence as the creditor read, on the debitors segment; the placeholder name
            // "debitor-id" must match the Replace below.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/debitors/{debitor-id}";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "debitor-id" + "}", _apiClient.ParameterToString(debitorId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
            if (expand != null)
                queryParams.Add("expand", _apiClient.ParameterToString(expand)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // Same as the other reads: the status code is not checked, and a body for an error
            // status is still passed to Deserialize as a Debitor.
            return new ApiResponse<Debitor>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (Debitor)_apiClient.Deserialize(response.Content, typeof(Debitor), null), response);
        }

        /// <summary>
        /// Update existing debitor
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">ID of fiscal year </param>
        /// <param name="debitorId">ID of the debitor</param>
        /// <param name="debitor">The debitor which should be updated with given values</param>
        /// <returns>ApiResponse of ErrorMessage</returns>
        public DatevConnectApiClient.Client.ApiResponse<ErrorMessage> UpdateSingleDebitorByID(string clientId, string fiscalYearId, string debitorId, Debitor debitor)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdPut");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdPut");
            // verify the required parameter 'debitorId' is set
            if (debitorId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'debitorId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdPut");
            // verify the required parameter 'debitor' is set
            if (debitor == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'debitor' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsDebitorIdPut");

            // Same route as GetDebitorByID; a PUT sent here replaces the debitor with the
            // serialized object in the body.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/debitors/{debitor-id}";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));
            path = path.Replace("{" + "debitor-id" + "}", _apiClient.ParameterToString(debitorId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // The full debitor is serialized as the body, so a debitor fetched with a narrowing
            // select and sent back unchanged carries only those fields plus defaults.
            postBody = _apiClient.Serialize(debitor); // http body (model) parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.PUT, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // As with creditors, only an ErrorMessage is parsed from the reply, and success has to
            // be judged from the status code.
            return new ApiResponse<ErrorMessage>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ErrorMessage)_apiClient.Deserialize(response.Content, typeof(ErrorMessage), null), response);
        }

        /// <summary>
        /// List of debitors for a given client-id
        /// </summary>
        /// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">The session identifier for the session which should be used for the request. It references the client and the year. </param>
        /// <param name="fiscalYearId">The unique ID of the fiscal year of a client.</param>
        /// <param name="select">Choose properties to retrieve (optional)</param>
        /// <param name="filter">List entities which match the OData expression. (optional)</param>
        /// <param name="skip">Skip the first n entities in result. (optional)</param>
        /// <param name="top">Returns at most n entities. (optional)</param>
        /// <param name="expand">Choose property to expand (optional)</param>
        /// <returns>ApiResponse of List&lt;Debitor&gt;</returns>
        public DatevConnectApiClient.Client.ApiResponse<List<Debitor>> GetDebitorsByClientID(string clientId, string fiscalYearId, string select, string filter, string skip, int? top, string expand)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsGet");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdDebitorsGet");

            // The trailing slash matches the creditor list route.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/debitors/";
            path = path.Replace("{format}", "json");
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            if (select != null)
                queryParams.Add("select", _apiClient.ParameterToString(select)); // query parameter
            if (filter != null)
                queryParams.Add("filter", _apiClient.ParameterToString(filter)); // query parameter
            if (skip != null)
                queryParams.Add("skip", _apiClient.ParameterToString(skip)); // query parameter
            // A top of 0 is sent as "top=0"; only null leaves the parameter out.
            if (top != null)
                queryParams.Add("top", _apiClient.ParameterToString(top)); // query parameter
            if (expand != null)
                queryParams.Add("expand", _apiClient.ParameterToString(expand)); // query parameter

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The list keeps the server's order; nothing here sorts or pages past what one call
            // returns, so further pages need more calls with a larger skip.
            return new ApiResponse<List<Debitor>>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (List<Debitor>)_apiClient.Deserialize(response.Content, typeof(List<Debitor>), null), response);
        }
    }
}
