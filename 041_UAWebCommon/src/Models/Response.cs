/*
 * Wraps one CapIndexInfoObjects in a public field named response.
 */
namespace UAWebCommon.Models;

public class Response : object
{
    public CapIndexInfoObjects response;
}
