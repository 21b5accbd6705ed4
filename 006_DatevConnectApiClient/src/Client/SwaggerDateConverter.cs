using Newtonsoft.Json.Converters;

namespace DatevConnectApiClient.Client
{
    /// <summary>
    /// Reads and writes properties of the OpenAPI "date" format as "yyyy-MM-dd".
    /// </summary>
    public class SwaggerDateConverter : IsoDateTimeConverter
    {
        public SwaggerDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
