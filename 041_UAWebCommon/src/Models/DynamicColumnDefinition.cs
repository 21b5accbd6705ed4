/*
 * Describes one grid column: its key, header text, width as a string, data type name, visibility,
 * filterability and index.
 */
namespace UAWebCommon.Models;

public class DynamicColumnDefinition
{
    public string key { get; set; }

    public string header { get; set; }

    public bool hidden { get; set; }

    public string width { get; set; }

    public string dataType { get; set; }

    public bool filterable { get; set; }

    public int index { get; set; }
}
