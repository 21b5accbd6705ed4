/*
 * Data contract fault detail with operation, reason and message texts; all three start as empty
 * strings, so an instance made with the parameterless constructor carries empty text rather than
 * null.
 */
using System.Runtime.Serialization;

namespace common_cs.WFFaults
{
    [DataContract]
    public class DatabaseFault
    {
        /// <summary>
        /// Stores the arguments unchanged, so a null argument replaces the empty-string default of
        /// that field.
        /// </summary>
        public DatabaseFault(string dbOperation, string dbReason, string dbMessage)
        {
            _dbOperation = dbOperation;
            _dbReason = dbReason;
            _dbMessage = dbMessage;
        }

        public DatabaseFault()
        { }

        private string _dbOperation = string.Empty;
        private string _dbMessage = string.Empty;
        private string _dbReason = string.Empty;
        
        [DataMemberAttribute]
        public string DBOperation
        {
            get { return _dbOperation; }
            set { _dbOperation = value; }
        }

        [DataMemberAttribute]
        public string DBMessage
        {
            get { return _dbMessage; }
            set { _dbMessage = value; }
        }

        [DataMemberAttribute]
        public string DBReason
        {
            get { return _dbReason; }
            set { _dbReason = value; }
        }
    }
}
