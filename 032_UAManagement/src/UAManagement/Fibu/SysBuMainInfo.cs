/*
 * Adds a settable HEFT_ID string to the SysBuMainInfoBase data contract type.
 */
namespace UAManagement.Fibu
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SysBuMainInfo : SysBuMainInfoBase
    {
        public string HEFT_ID {get;set;}

        public SysBuMainInfo(){}
    }
}
