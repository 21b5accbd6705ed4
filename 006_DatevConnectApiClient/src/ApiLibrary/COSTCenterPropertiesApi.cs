using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using DatevConnectApiClient.Client;

namespace DatevConnectApiClient.ApiLibrary
{
	/// <summary>
	/// Client for the cost-center-property endpoints of one cost system. Every call builds its
	/// request from Configuration, so changing Configuration or its ApiClient affects all later
	/// calls on this instance.
	/// </summary>
	public class COSTCenterPropertiesApi : ICOSTCenterPropertiesApi, DatevConnectApiClient.Client.IApiAccessor
	{
		/// <summary>
		/// Starts as a factory that always returns null. Both constructors replace it with the
		/// configuration's default factory.
		/// </summary>
		private DatevConnectApiClient.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

		/// <summary>
		/// Gives this instance its own Configuration, built only from the base path, so it shares
		/// no settings with Configuration.Default.
		/// </summary>
		public COSTCenterPropertiesApi(string basePath)
		{
			Configuration = new DatevConnectApiClient.Client.Configuration{ BasePath = basePath };
			ExceptionFactory = DatevConnectApiClient.Client.Configuration.DefaultExceptionFactory;
		}

		/// <summary>
		/// With no argument this uses the shared Configuration.Default object. Headers or clients
		/// changed through it are then seen by every other user of that default.
		/// </summary>
		public COSTCenterPropertiesApi(DatevConnectApiClient.Client.Configuration configuration = null)
		{
			if (configuration == null)
			{
				Configuration = DatevConnectApiClient.Client.Configuration.Default;
			}
			else { 
				Configuration = configuration;
			}
			ExceptionFactory = DatevConnectApiClient.Client.Configuration.DefaultExceptionFactory;
		}

		 public string GetBasePath()
		{
			// Reads the URL from the RestClient the ApiClient actually uses, not from
			// Configuration.BasePath, so it reports where requests really go.
			return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
		}

		[System.Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
		public void SetBasePath(String basePath)
		{
			// do nothing
		}
		
		/// <summary>
		/// Must not be null when a request method runs. Every call reads DefaultHeader and
		/// ApiClient from it.
		/// </summary>
		public DatevConnectApiClient.Client.Configuration Configuration {get; set;}

		public DatevConnectApiClient.Client.ExceptionFactory ExceptionFactory
		{
			get
			{
				// A delegate built with += would hold several targets, and only one result can be
				// used. Such a delegate is refused when read, not when assigned.
				if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
				{
					throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
				}
				return _exceptionFactory;
			}
			set { _exceptionFactory = value; }
		}

		[System.Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
		public System.Collections.Generic.IDictionary<string, string> DefaultHeader()
		{
			// Wraps the live header dictionary as read-only. Later changes to
			// Configuration.DefaultHeader still show through the wrapper.
			return new System.Collections.ObjectModel.ReadOnlyDictionary<string, string>(this.Configuration.DefaultHeader);
		}

		[System.Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
		public void AddDefaultHeader(string key, string value)
		{
			// Writes into the Configuration, so the header is sent by every API object that shares
			// that Configuration.
			this.Configuration.AddDefaultHeader(key, value);
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <returns>CostCenterProperties</returns>
		public DatevConnectApiClient.Models.CostCenterProperties ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, string select = null)
		{
			 // Returns only the body. Use the WithHttpInfo variant when the status code or headers
			 // are needed.
			 ApiResponse<DatevConnectApiClient.Models.CostCenterProperties> localVarResponse = ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGetWithHttpInfo(clientId, fiscalYearId, costSystemId, costCenterPropertyId, select);
			 return localVarResponse.Data;
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <returns>ApiResponse of CostCenterProperties</returns>
		public DatevConnectApiClient.Client.ApiResponse< DatevConnectApiClient.Models.CostCenterProperties > ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGetWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, string select = null)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'costCenterPropertyId' is set
			if (costCenterPropertyId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterPropertyId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// Placeholders in braces must match the path-parameter keys added below exactly,
			// hyphens included. Otherwise they are left unfilled in the URL.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/{cost-center-property-id}/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// Copies the default headers, so the Accept header added below does not leak into
			// Configuration.DefaultHeader.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			// A Content-Type is chosen even though this GET sends no body. It is passed on to
			// CallApi unchanged.
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			// Dictionary.Add throws if the default headers already contain "Accept", so the
			// default set must not hold that key.
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			// These null tests are always true here, because null ids were rejected above with
			// status 400.
			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			if (costCenterPropertyId != null) localVarPathParams.Add("cost-center-property-id", Configuration.ApiClient.ParameterToString(costCenterPropertyId)); // path parameter
			// The empty first argument means no collection format is applied, so the value is sent
			// as one select pair.
			if (select != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "select", select)); // query parameter

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
				Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			if (ExceptionFactory != null)
			{
				Exception exception = ExceptionFactory("ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet", localVarResponse);
				if (exception != null) throw exception;
			}

			// The status code is copied into the result as it is. This method does not compare it
			// with any success range.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// ToDictionary throws if the response carries two headers with the same name. Header
			// values are turned into strings.
			return new ApiResponse<DatevConnectApiClient.Models.CostCenterProperties>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(DatevConnectApiClient.Models.CostCenterProperties)Configuration.ApiClient.Deserialize(localVarResponse, typeof(DatevConnectApiClient.Models.CostCenterProperties)),
				localVarResponse);
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <returns>Task of CostCenterProperties</returns>
		public async System.Threading.Tasks.Task<DatevConnectApiClient.Models.CostCenterProperties> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGetAsync (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, string select = null)
		{
			 // Same result as the blocking call. Validation errors surface as a faulted task, not
			 // at call time.
			 ApiResponse<DatevConnectApiClient.Models.CostCenterProperties> localVarResponse = await ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGetAsyncWithHttpInfo(clientId, fiscalYearId, costSystemId, costCenterPropertyId, select);
			 return localVarResponse.Data;

		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <returns>Task of ApiResponse (CostCenterProperties)</returns>
		public async System.Threading.Tasks.Task<DatevConnectApiClient.Client.ApiResponse<DatevConnectApiClient.Models.CostCenterProperties>> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGetAsyncWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, string select = null)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// verify the required parameter 'costCenterPropertyId' is set
			if (costCenterPropertyId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterPropertyId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdGet");
			// Must stay the same as the path in the blocking variant, so both variants reach the
			// same resource.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/{cost-center-property-id}/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// A fresh copy for each call, so concurrent async calls do not share one header
			// dictionary.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			// As in the blocking variant, a default "Accept" header would make the Add below
			// throw.
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			if (costCenterPropertyId != null) localVarPathParams.Add("cost-center-property-id", Configuration.ApiClient.ParameterToString(costCenterPropertyId)); // path parameter
			if (select != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "select", select)); // query parameter

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
				Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			// Read only after the await, so it belongs to the finished response.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// Duplicate response header names make ToDictionary throw here too.
			return new ApiResponse<DatevConnectApiClient.Models.CostCenterProperties>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(DatevConnectApiClient.Models.CostCenterProperties) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DatevConnectApiClient.Models.CostCenterProperties)),
				localVarResponse);
		}

		/// <summary>
		/// Updating cost center properties of a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="costCenterProperty"></param>
		/// <returns>ErrorMessage</returns>
		public DatevConnectApiClient.Models.ErrorMessage ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, DatevConnectApiClient.Models.CostCenterProperties costCenterProperty)
		{
			 // The PUT response body is read as an ErrorMessage model, not as the updated
			 // properties.
			 ApiResponse<DatevConnectApiClient.Models.ErrorMessage> localVarResponse = ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPutWithHttpInfo(clientId, fiscalYearId, costSystemId, costCenterPropertyId, costCenterProperty);
			 return localVarResponse.Data;
		}

		/// <summary>
		/// Updating cost center properties of a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="costCenterProperty"></param>
		/// <returns>ApiResponse of ErrorMessage</returns>
		public DatevConnectApiClient.Client.ApiResponse< DatevConnectApiClient.Models.ErrorMessage > ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPutWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, DatevConnectApiClient.Models.CostCenterProperties costCenterProperty)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costCenterPropertyId' is set
			if (costCenterPropertyId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterPropertyId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costCenterProperty' is set
			if (costCenterProperty == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterProperty' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// Same URL as the single-item GET. Only the HTTP method tells read and update apart.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/{cost-center-property-id}/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// Copied, so the Accept header for this request leaves the shared defaults untouched.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			// The body is serialized and sent with this JSON Content-Type.
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			// Always true after the required-parameter checks above.
			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			if (costCenterPropertyId != null) localVarPathParams.Add("cost-center-property-id", Configuration.ApiClient.ParameterToString(costCenterPropertyId)); // path parameter
			// The model is turned into the request body by the ApiClient serializer before
			// sending.
			if (costCenterProperty != null && costCenterProperty.GetType() != typeof(byte[]))
			{
				localVarPostBody = Configuration.ApiClient.Serialize(costCenterProperty); // http body (model) parameter
			}
			else
			{
				localVarPostBody = costCenterProperty; // byte array
			}

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
				Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			// Not checked here. A failed update still returns an ApiResponse with whatever status
			// the server sent.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// Any body, success or error, is deserialized as ErrorMessage.
			return new ApiResponse<DatevConnectApiClient.Models.ErrorMessage>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(DatevConnectApiClient.Models.ErrorMessage)Configuration.ApiClient.Deserialize(localVarResponse, typeof(DatevConnectApiClient.Models.ErrorMessage)),
				localVarResponse);
		}

		/// <summary>
		/// Updating cost center properties of a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="costCenterProperty"></param>
		/// <returns>Task of ErrorMessage</returns>
		public async System.Threading.Tasks.Task<DatevConnectApiClient.Models.ErrorMessage> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPutAsync (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, DatevConnectApiClient.Models.CostCenterProperties costCenterProperty)
		{
			 // Returns only the ErrorMessage body of the awaited update.
			 ApiResponse<DatevConnectApiClient.Models.ErrorMessage> localVarResponse = await ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPutAsyncWithHttpInfo(clientId, fiscalYearId, costSystemId, costCenterPropertyId, costCenterProperty);
			 return localVarResponse.Data;

		}

		/// <summary>
		/// Updating cost center properties of a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="costCenterPropertyId">0 - 99</param>
		/// <param name="costCenterProperty"></param>
		/// <returns>Task of ApiResponse (ErrorMessage)</returns>
		public async System.Threading.Tasks.Task<DatevConnectApiClient.Client.ApiResponse<DatevConnectApiClient.Models.ErrorMessage>> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPutAsyncWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string costCenterPropertyId, DatevConnectApiClient.Models.CostCenterProperties costCenterProperty)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costCenterPropertyId' is set
			if (costCenterPropertyId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterPropertyId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// verify the required parameter 'costCenterProperty' is set
			if (costCenterProperty == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costCenterProperty' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesCostCenterPropertyIdPut");
			// Must stay the same as the blocking PUT path.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/{cost-center-property-id}/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// A copy for each call, so concurrent updates do not share header state.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			// A default "Accept" header would make the Add below throw.
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			if (costCenterPropertyId != null) localVarPathParams.Add("cost-center-property-id", Configuration.ApiClient.ParameterToString(costCenterPropertyId)); // path parameter
			// Serialization happens before the await, so later changes to the model do not alter
			// the request already built.
			if (costCenterProperty != null && costCenterProperty.GetType() != typeof(byte[]))
			{
				localVarPostBody = Configuration.ApiClient.Serialize(costCenterProperty); // http body (model) parameter
			}
			else
			{
				localVarPostBody = costCenterProperty; // byte array
			}

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
				Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			// Taken as it is from the finished response. No range check is made.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// Duplicate response header names make ToDictionary throw.
			return new ApiResponse<DatevConnectApiClient.Models.ErrorMessage>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(DatevConnectApiClient.Models.ErrorMessage) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DatevConnectApiClient.Models.ErrorMessage)),
				localVarResponse);
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <param name="skip">eg. itemdate ge 2012-06-01</param>
		/// <param name="top">100 (optional)</param>
		/// <returns>List&lt;CostCenterProperties&gt;</returns>
		public System.Collections.Generic.List<DatevConnectApiClient.Models.CostCenterProperties> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet (string clientId, string fiscalYearId, string costSystemId, string select = null, string skip = null, int? top = null)
		{
			 // Returns only the list. Paging depends on the skip and top values passed through.
			 ApiResponse<List<DatevConnectApiClient.Models.CostCenterProperties>> localVarResponse = ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGetWithHttpInfo(clientId, fiscalYearId, costSystemId, select, skip, top);
			 return localVarResponse.Data;
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <param name="skip">eg. itemdate ge 2012-06-01</param>
		/// <param name="top">100 (optional)</param>
		/// <returns>ApiResponse of List&lt;CostCenterProperties&gt;</returns>
		public DatevConnectApiClient.Client.ApiResponse< List<DatevConnectApiClient.Models.CostCenterProperties> > ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGetWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string select = null, string skip = null, int? top = null)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// No property id segment, so this addresses the whole collection. The trailing slash
			// is kept as in the other paths.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// Copied defaults, so the Accept header stays local to this request.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			// A default "Accept" header would make the Add below throw.
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			// Always true after the checks above.
			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			// Each optional filter is sent only when non-null. An empty string is still sent as an
			// empty value.
			if (select != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "select", select)); // query parameter
			if (skip != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "skip", skip)); // query parameter
			// The nullable int is formatted by ParameterToKeyValuePairs. When top is null, no top
			// pair is sent at all and the server's own limit applies.
			if (top != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "top", top)); // query parameter

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
				Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			// Passed through unchecked, so callers of the WithHttpInfo variant must inspect it
			// themselves.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// Deserialized as a list. Duplicate response header names make ToDictionary throw.
			return new ApiResponse<List<DatevConnectApiClient.Models.CostCenterProperties>>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(List<DatevConnectApiClient.Models.CostCenterProperties>)Configuration.ApiClient.Deserialize(localVarResponse, typeof(List<DatevConnectApiClient.Models.CostCenterProperties>)),
				localVarResponse);
		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <param name="skip">eg. itemdate ge 2012-06-01</param>
		/// <param name="top">100 (optional)</param>
		/// <returns>Task of List&lt;CostCenterProperties&gt;</returns>
		public async System.Threading.Tasks.Task<System.Collections.Generic.List<DatevConnectApiClient.Models.CostCenterProperties>> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGetAsync (string clientId, string fiscalYearId, string costSystemId, string select = null, string skip = null, int? top = null)
		{
			 // Returns only the list from the awaited call.
			 ApiResponse<List<DatevConnectApiClient.Models.CostCenterProperties>> localVarResponse = await ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGetAsyncWithHttpInfo(clientId, fiscalYearId, costSystemId, select, skip, top);
			 return localVarResponse.Data;

		}

		/// <summary>
		/// Reading cost center properties from a cost system
		/// </summary>
		/// <exception cref="DatevConnectApiClient.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientId">guid value</param>
		/// <param name="fiscalYearId">guid value</param>
		/// <param name="costSystemId">numeric value</param>
		/// <param name="select">Hard coded set of items to select. e.g. information about the fiscalperiodmonths. To select standard properties &#x60;id&#x60; is enough.</param>
		/// <param name="skip">eg. itemdate ge 2012-06-01</param>
		/// <param name="top">100 (optional)</param>
		/// <returns>Task of ApiResponse (List&lt;CostCenterProperties&gt;)</returns>
		public async System.Threading.Tasks.Task<DatevConnectApiClient.Client.ApiResponse<System.Collections.Generic.List<DatevConnectApiClient.Models.CostCenterProperties>>> ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGetAsyncWithHttpInfo (string clientId, string fiscalYearId, string costSystemId, string select = null, string skip = null, int? top = null)
		{
			// verify the required parameter 'clientId' is set
			if (clientId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'clientId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// verify the required parameter 'fiscalYearId' is set
			if (fiscalYearId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'fiscalYearId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// verify the required parameter 'costSystemId' is set
			if (costSystemId == null)
				throw new DatevConnectApiClient.Client.ApiException(400, "Missing required parameter 'costSystemId' when calling COSTCenterPropertiesApi->ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdCostCenterPropertiesGet");
			// Must stay the same as the blocking collection path.
			var localVarPath = "/clients/{client-id}/fiscal-years/{fiscal-year-id}/cost-systems/{cost-system-id}/cost-center-properties/";
			var localVarPathParams = new Dictionary<String, String>();
			var localVarQueryParams = new List<KeyValuePair<String, String>>();
			// A copy for each call, so concurrent reads do not share header state.
			var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var localVarFormParams = new Dictionary<String, String>();
			var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
			Object localVarPostBody = null;

			// to determine the Content-Type header
			String[] localVarHttpContentTypes = new String[] {
				"application/json;charset=utf-8"
			};
			String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

			// to determine the Accept header
			String[] localVarHttpHeaderAccepts = new String[] {
				"application/json;charset=utf-8"
			};
			// A default "Accept" header would make the Add below throw.
			String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
			if (localVarHttpHeaderAccept != null)
				localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

			if (clientId != null) localVarPathParams.Add("client-id", Configuration.ApiClient.ParameterToString(clientId)); // path parameter
			if (fiscalYearId != null) localVarPathParams.Add("fiscal-year-id", Configuration.ApiClient.ParameterToString(fiscalYearId)); // path parameter
			if (costSystemId != null) localVarPathParams.Add("cost-system-id", Configuration.ApiClient.ParameterToString(costSystemId)); // path parameter
			// Optional query values are added only when non-null, in the order select, skip, top.
			if (select != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "select", select)); // query parameter
			if (skip != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "skip", skip)); // query parameter
			if (top != null) localVarQueryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "top", top)); // query parameter

			// make the HTTP request
			IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
				Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
				localVarPathParams, localVarHttpContentType);

			// Read after the await and not compared with any success range.
			int localVarStatusCode = (int) localVarResponse.StatusCode;

			// Duplicate response header names make ToDictionary throw.
			return new ApiResponse<List<DatevConnectApiClient.Models.CostCenterProperties>>(localVarStatusCode,
				localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
				(List<DatevConnectApiClient.Models.CostCenterProperties>) Configuration.ApiClient.Deserialize(localVarResponse, typeof(List<DatevConnectApiClient.Models.CostCenterProperties>)),
				localVarResponse);
		}

	}
}
