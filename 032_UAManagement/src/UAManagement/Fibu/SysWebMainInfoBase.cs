/*
 * Extends SysBuMainInfo with a string ID that the data contract serializers include in their
 * output.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace UAManagement.Fibu
{
    // Classe für die ID ergänzt
    [DataContract()]
    public class SysWebMainInfoBase : SysBuMainInfo
    {
        /// <summary>
        /// The ID is serialized along with the members inherited from SysBuMainInfo.
        /// </summary>
        [DataMember]
        public string ID { get; set; }
    }
}
