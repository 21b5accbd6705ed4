/*
 * Holds an instance id and an integer status as public fields.
 */
namespace UAWebCommon.Models;

public class FullTextSearchResult
{
    public string InstanceId;

    public int Status;
}
