using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A debitor (customer account) of a client's fiscal year.
    /// </summary>
    [DataContract]
    public class Debitor : DatevBusinessPartner<DatevDebitorAccountingInformation>
    {
    }
}
