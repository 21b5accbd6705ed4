/*
 * Requests part of one stack's tree for a user. START and END positions bound the MAPPE, HEFT and
 * page levels, and EXCLUDEARRAY lists nodes to leave out.
 */
namespace UAWebCommon.Models;

public class StackNodeRequestInfo
{
    public int MANDNR { get; set; }

    public int KANZLEI { get; set; }

    public int BETRIEBNR { get; set; }

    public string USER { get; set; }

    public int MODUL { get; set; }

    public string STAPEL_ID { get; set; }

    public int START_POS_MAPPE { get; set; }

    public int END_POS_MAPPE { get; set; }

    public int START_POS_HEFT { get; set; }

    public int END_POS_HEFT { get; set; }

    public int START_POS_PAGE { get; set; }

    public int END_POS_PAGE { get; set; }

    public ExcludedNodesInfo[] EXCLUDEARRAY { get; set; }
}

/// <summary>
/// Locates one node by its folder, document and page positions.
/// </summary>
public class ExcludedNodesInfo
{
    public int FOLDER_POS { get; set; }

    public int DOC_POS { get; set; }

    public int PAGE_POS { get; set; }
}
