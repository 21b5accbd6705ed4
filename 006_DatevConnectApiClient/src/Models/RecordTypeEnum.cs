/*
 * Maps record types to their JSON strings through StringEnumConverter and the EnumMember text.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Starting at 1 leaves 0 unnamed.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum RecordTypeEnum
    {
        [EnumMember(Value = "financial_accounting")]
        Financialaccounting = 1,

        [EnumMember(Value = "annual_financial_statements")]
        Annualfinancialstatements = 2
    }
}
