/*
 * Holds an error message and its timestamp, both as plain public strings.
 */
namespace UAWebCommon.Models;

public class ClientError
{
    public string message;

    public string timestamp;
}
