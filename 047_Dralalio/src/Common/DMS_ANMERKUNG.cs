/*
 * A plain data-contract record whose five properties are all marked DataMember, so each is
 * included when serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Dralalio.Common
{
	[DataContract]
	public class DMS_ANMERKUNG
	{
		[DataMember]
		public string Kuerzel
		{ get; set; }
		[DataMember]
		public string UserFullName
		{ get; set; }
		[DataMember]
		public string Anmerkung
		{ get; set; }
		[DataMember]
		public DateTime ErstellungsDatum
		{ get; set; }
		[DataMember]
		public string DocUID
		{ get; set; }
	}
}
