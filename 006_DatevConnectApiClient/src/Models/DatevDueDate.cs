using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A due-date rule of a payment period (DatevPeriod); no caller reads its fields, so it carries no members.
    /// </summary>
    [DataContract]
    public class DatevDueDate
    {
    }
}
