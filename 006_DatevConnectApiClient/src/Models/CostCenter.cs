using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// A cost centre (Kostenstelle) of a cost system.
    /// </summary>
    [DataContract]
    public class CostCenter
    {
        /// <summary>
        /// ID of the cost centre
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Short name
        /// </summary>
        [DataMember(Name="short_name", EmitDefaultValue=false)]
        public string ShortName { get; set; }

        /// <summary>
        /// Long name
        /// </summary>
        [DataMember(Name="long_name", EmitDefaultValue=false)]
        public string LongName { get; set; }
    }
}
