using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A creditor (supplier account) of a client's fiscal year.
    /// </summary>
    [DataContract]
    public class Creditor : DatevBusinessPartner<DatevCreditorAccountingInformation>
    {
    }
}
