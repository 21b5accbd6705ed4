/*
 * Holds two integers, FIBU and MODUL, as system context.
 */
namespace UAWebCommon.Models;

public class SystemContextData
{
    public int FIBU { get; set; }

    public int MODUL { get; set; }
}
