namespace UAManagement.Email {
	/// <summary>
	/// Primary key of a mail-to-client mapping record.
	/// </summary>
	public class Pop3MailMappingKey : IDBRecordKey {
		public string ID; // Variable to set the primary key
	}
}
