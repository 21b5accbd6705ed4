/*
 * Pairs a working job id with its node type, which is stored as an int.
 */
namespace UAWebCommon.Models;

public class JobPollingEntry
{
    public string WORKING_JOB_ID;

    public int NODE_TYPE;
}
