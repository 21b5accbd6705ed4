/*
 * Plain data holders: ArcDocInfo groups, under the string UID_THIS, four ArcContainer entries for
 * document, full text, rdata and thumbnail data, and each container carries its type and an entry
 * array.
 */
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement
{
	[System.Diagnostics.DebuggerDisplay("ID = {Ticket.ID}")]
	public class ArcDocInfo
	{
		public string UID_THIS { get; set; }
		public ArcContainer DocEntry { get; set; }
		public ArcContainer FullTextEntry { get; set; }
		public ArcContainer RdataEntry { get; set; }
		public ArcContainer ThmbEntry { get; set; }
	}

	[System.Diagnostics.DebuggerDisplay("ArcContainerType = {ContainerType}")]
	public class ArcContainer
	{
		public ArcContainerType ContainerType { get; set; }
		public ArcDocEntry[] Entrys { get; set; }
	}
}
