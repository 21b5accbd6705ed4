/*
 * Pairs a KUERZEL string with an int MODULINDEX.
 */
namespace UAWebCommon.Models;

public class StartModulInfo
{
    public string KUERZEL { get; set; }

    public int MODULINDEX { get; set; }
}
