/*
 * Plain data holder pairing a chunk ID with an MD5 string.
 */
using System.ServiceModel;
using UAManagement.Helpers;

namespace UAManagement
{
	public class TransferChunk
	{
		public string ID { get; set; }
		public string MD5 { get; set; } 
	}
}
