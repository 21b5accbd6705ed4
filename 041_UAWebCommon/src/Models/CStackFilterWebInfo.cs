/*
 * Four integer states used as filter values for stacks: archiving, exporting, editing and signal
 * light.
 */
namespace UAWebCommon.Models;

public class CStackFilterWebInfo
{
    public int ARCHIVING_STATE { get; set; }

    public int EXPORTING_STATE { get; set; }

    public int EDITING_STATE { get; set; }

    public int SIGNALLIGHT_STATE { get; set; }
}
