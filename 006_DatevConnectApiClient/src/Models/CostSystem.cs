using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A cost system of a client's fiscal year; callers only read the HTTP status of its lookup, so it carries no members.
    /// </summary>
    [DataContract]
    public class CostSystem
    {
    }
}
