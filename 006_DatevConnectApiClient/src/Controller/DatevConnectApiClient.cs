using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using RestSharp;
using Newtonsoft.Json;

#region Settings

namespace DatevConnectApiClient.Controller
{
    /// <summary>
    /// This class holds the user, password, host address and port used to connect. The values are
    /// kept as plain strings and an int, and are not validated here.
    /// </summary>
    public class DatevConnectAuthSettings
    {

        public string USER { get; set; }

        public string PWD { get; set; }

        public string IP_ADDRESS { get; set; }

        public int PORT { get; set; }
    }

    public class ApiList
    {
        public DatevConnectApiClient.ApiLibrary.DatevEchoApi EchoApi { get; set; }
        
    }

}

#endregion

#region Client

namespace DatevConnectApiClient.Client
{
    /// <summary>
    /// The code is an HTTP status, but the argument checks in this library also use 400 for calls
    /// that were never sent.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// Gets or sets the error code (HTTP status code)
        /// </summary>
        /// <value>The error code (HTTP status code).</value>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error content (body json object)
        /// </summary>
        /// <value>The error content (Http response body).</value>
        public Object ErrorContent { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        public ApiException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        /// <param name="errorCode">HTTP status code.</param>
        /// <param name="message">Error message.</param>
        public ApiException(int errorCode, string message) : base(message)
        {
            // Overload resolution picks this constructor for any two-argument call, so
            // ErrorContent stays null there.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        /// <param name="errorCode">HTTP status code.</param>
        /// <param name="message">Error message.</param>
        /// <param name="errorContent">Error content.</param>
        public ApiException(int errorCode, string message, Object errorContent = null) : base(message)
        {
            // ErrorContent is privately settable, so it can only be set through this constructor.
            this.ErrorCode = errorCode;
            this.ErrorContent = errorContent;
        }
    }
}
#endregion

#region Response

namespace DatevConnectApiClient.Client
{
    /// <summary>
    /// API Response
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ApiResponse<T>
    {
        /// <summary>
        /// Gets or sets the status code (HTTP status code)
        /// </summary>
        /// <value>The status code.</value>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Gets or sets the HTTP headers
        /// </summary>
        /// <value>HTTP headers</value>
        public IDictionary<String, String> Headers { get; private set; }

        /// <summary>
        /// Gets or sets the data (parsed HTTP body)
        /// </summary>
        /// <value>The data.</value>
        public T Data { get; private set; }

        public IRestResponse CompleteResponse { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResponse&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="statusCode">HTTP status code.</param>
        /// <param name="headers">HTTP headers.</param>
        /// <param name="data">Data (parsed HTTP body)</param>
        public ApiResponse(int statusCode, IDictionary<String, String> headers, T data, IRestResponse restResponse)
        {
            this.StatusCode = statusCode;
            this.Headers = headers;
            this.Data = data;
            // If restResponse is null, CompleteResponse stays null; the public setter can still
            // assign it later.
            if (restResponse != null)
                this.CompleteResponse = restResponse;
        }
    }
}
#endregion

namespace DatevConnectApiClient.ApiLibrary
{
    /// <summary>
    /// This class sends accounting sequences to a given client and fiscal year through the shared
    /// API client.
    /// </summary>
    public class DatevAccountingSequencesApi
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="DatevAccountingSequencesApi"/> class
        /// using API client.
        /// </summary>
        /// <param name="apiClient"> an instance of API client</param>
        public DatevAccountingSequencesApi(DatevConnectApiClient.Client.DatevApiClient apiClient)
        {
            // A null client is not rejected here; it only fails when a method first uses it.
            _apiClient = apiClient;
        }

        private DatevConnectApiClient.Client.DatevApiClient _apiClient;



        /// <summary>
        /// Write accounting sequence
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="fiscalYearId"></param>
        /// <param name="accountingSequence"></param>
        /// <returns>ApiResponse of ErrorMessage</returns>
        public DatevConnectApiClient.Client.ApiResponse<DatevConnectApiClient.Models.ErrorMessage> WriteAccountingSequence(string clientId, string fiscalYearId, DatevConnectApiClient.Models.AccountingSequence accountingSequence)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling ClientsClientIdFiscalYearsFiscalYearIdAccountingSequencesPost");
            // verify the required parameter 'fiscalYearId' is set
            if (fiscalYearId == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling ClientsClientIdFiscalYearsFiscalYearIdAccountingSequencesPost");
            // verify the required parameter 'accountingSequence' is set
            if (accountingSequence == null)
                throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'accountingSequence' when calling ClientsClientIdFiscalYearsFiscalYearIdAccountingSequencesPost");
            
            // The trailing slash is part of the request path.
            var path = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/accounting-sequences/";
            path = path.Replace("{format}", "json");
            // Placeholder names must match the braces in the template exactly, or the literal
            // "{client-id}" text is sent in the path.
            path = path.Replace("{" + "client-id" + "}", _apiClient.ParameterToString(clientId));
            path = path.Replace("{" + "fiscal-year-id" + "}", _apiClient.ParameterToString(fiscalYearId));

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // The body is the serialized model and is the only payload; the query, header, form
            // and file collections stay empty.
            postBody = _apiClient.Serialize(accountingSequence); // http body (model) parameter
             

            // authentication setting, if any
            String[] authSettings = new String[] { };

            // make the HTTP request
            IRestResponse response = (IRestResponse)_apiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams, authSettings);

            // The status code is not checked here: any status is wrapped, and callers must read
            // StatusCode. ToDictionary throws ArgumentException if the response repeats a header
            // name.
            return new DatevConnectApiClient.Client.ApiResponse<DatevConnectApiClient.Models.ErrorMessage>(
                (int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
            (DatevConnectApiClient.Models.ErrorMessage) _apiClient.Deserialize(response.Content, typeof(DatevConnectApiClient.Models.ErrorMessage), null), response);
            
        }

        
    }
}
