// Added for the build: the key marker of the record sets (CDBRecordset<Key, Info> requires
// Key : IDBRecordKey); the interface itself is not in the snapshot. Its implementers (JobDefKey,
// Pop3PollKey, CPop3AccKey, CSys_SchlagwortKey, Pop3MailMappingKey) only hold key fields and
// nothing is called through the interface, so it has no members.
namespace UAManagement
{
    public interface IDBRecordKey
    {
    }
}
