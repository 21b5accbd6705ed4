/*
 * Data contract fault detail with operation, reason and message texts for an XML error, each
 * starting as an empty string so the parameterless constructor leaves no null values.
 */
using System.Runtime.Serialization;

namespace common_cs.WFFaults
{
    [DataContract]
    public class XMLFault
    {
        private string _xmlOperation = string.Empty;
        private string _xmlReason = string.Empty;
        private string _xmlMessage = string.Empty;

        public XMLFault()
        { } 

        /// <summary>
        /// Copies the arguments as given, so a null argument overrides the empty-string default of
        /// that field.
        /// </summary>
        public XMLFault(string xmlOperation, string xmlReason, string xmlMessage)
        {
            this._xmlOperation = xmlOperation;
            this._xmlReason = xmlReason;
            this._xmlMessage = xmlMessage;
        }

        [DataMemberAttribute]
        public string XmlOperation
        {
            get { return _xmlOperation; }
            set { _xmlOperation = value; }
        }

        [DataMemberAttribute]
        public string XmlReason
        {
            get { return _xmlReason; }
            set { _xmlReason = value; }
        }

        [DataMemberAttribute]
        public string XmlMessage
        {
            get { return _xmlMessage; }
            set { _xmlMessage = value; }
        }
    }
}
