/*
 * Holds one mapping record keyed by Pop3MailMappingKey: a polling-account ID and e-mail address,
 * linked to a Mandant, a timestamp and job numbers. Mandant and KreditorMail are plain property
 * holders defined beside it.
 */
using System;
using System.Data.Odbc;

namespace UAManagement.Email {
	public class Pop3MailMappingInfo : IDBRecord<Pop3MailMappingKey> {
		public string ID_POP3_POLLING { get; set; }
		public string EMail { get; set; }
		public Mandant Mandant { get; set; }
		public DateTime Timestamp { get; set; }

		// Job data stored with the mapping
		public int JOB_KANZLEI { get; set; }
		public int JOB_FIBU { get; set; }
		public int JOB_BETRIEBNR { get; set; }
	}
	public class Mandant {
		public int MandantNr { get; set; }
		public string MandantName { get; set; }
	}
	public class KreditorMail {
		public long KreditorNr { get; set; }
		public string KreditorName { get; set; }
		public string Mail { get; set; }
	}
}
