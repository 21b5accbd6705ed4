/*
 * Model class that holds one FILE_ITEM_BASE64 value in its thumb property.
 */
using UAManagement;
using UAWebCommon.DocAccess;

namespace UAWebCommon.Models;

public class ThumbItem
{
    public FILE_ITEM_BASE64 thumb { get; set; }
}
