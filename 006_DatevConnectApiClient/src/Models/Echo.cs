using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// Answer of the diagnostics echo call; callers only read the HTTP status, so it carries no members.
    /// </summary>
    [DataContract]
    public class Echo
    {
    }
}
