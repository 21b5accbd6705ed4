/*
 * Data contract fault detail holding one reason text, null unless set.
 */
using System.Runtime.Serialization;

namespace common_cs.WFFaults
{
    [DataContract]
    public class FileOperationFault
    {
        [DataMemberAttribute]
        public string Reason { get; set; }
    }
}
