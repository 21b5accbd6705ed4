/*
 * Result codes for a job store: connection error, query error or success.
 */
namespace common_cs.WFJobManagment
{
	[System.Flags]
	public enum JobStoreResult
	{
		CONNECTION_ERROR = 0,
		QUERY_ERROR = 1,
		OK = 2
	}
}
