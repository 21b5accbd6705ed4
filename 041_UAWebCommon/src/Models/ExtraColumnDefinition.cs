/*
 * Pairs a column key with an integer ext_art value.
 */
namespace UAWebCommon.Models;

public class ExtraColumnDefinition
{
    public string key { get; set; }

    public int ext_art { get; set; }
}
