/*
 * Maps communication types to their JSON strings; StringEnumConverter writes and reads the
 * EnumMember text, not the number.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DatevConnectApiClient.Models
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CommunicationTypeEnum
    {
        [EnumMember(Value = "not_specified")]
        Notspecified = 1,

        [EnumMember(Value = "phone")]
        Phone = 2,

        /// <summary>
        /// JSON carries "email" here, not the member name ElectronicMail.
        /// </summary>
        [EnumMember(Value = "email")]
        ElectronicMail = 3,

        [EnumMember(Value = "url")]
        Url = 4,

        [EnumMember(Value = "fax")]
        Fax = 5,

        [EnumMember(Value = "other")]
        Other = 6
    }
}
