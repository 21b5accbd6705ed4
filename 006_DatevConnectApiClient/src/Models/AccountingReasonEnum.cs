/*
 * Maps accounting-reason values to the snake_case strings used in JSON, so Newtonsoft.Json reads
 * and writes the text in each EnumMember value rather than the number.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Values start at 1, so a default of 0 names no member.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AccountingReasonEnum
    {
        [EnumMember(Value = "independent_from_accounting_reason")]
        Independentfromaccountingreason = 1,

        [EnumMember(Value = "reserved1")]
        Reserved1 = 2,

        [EnumMember(Value = "reserved2")]
        Reserved2 = 3,

        [EnumMember(Value = "commercial_law")]
        Commerciallaw = 4,

        [EnumMember(Value = "tax_law")]
        Taxlaw = 5,

        [EnumMember(Value = "ifrs")]
        Ifrs = 6,

        [EnumMember(Value = "for_calculation")]
        Forcalculation = 7
    }
}
