/*
 * Names a page by its UID and lists the image operations for it as strings.
 */
namespace UAWebCommon.Models;

public class ImageProcessRequest
{
    public string pageUID;

    public string[] operationStack;
}
