using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// An accounting sequence (Buchungsstapel) sent to a fiscal year; no caller fills one yet, so it carries no members.
    /// </summary>
    [DataContract]
    public class AccountingSequence
    {
    }
}
