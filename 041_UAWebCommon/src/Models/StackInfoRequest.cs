/*
 * Identifies a stack query by MANDNR, KANZLEI, BETRIEBNR and MODUL, all ints.
 */
namespace UAWebCommon.Models;

public class StackInfoRequest
{
    public int MANDNR { get; set; }

    public int KANZLEI { get; set; }

    public int BETRIEBNR { get; set; }

    public int MODUL { get; set; }
}
