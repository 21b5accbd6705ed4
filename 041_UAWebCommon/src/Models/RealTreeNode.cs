/*
 * One flat row of the tree that holds a page and the HEFT and MAPPE above it side by side, each
 * with a name, an id and a position id. The row also carries error flags for HEFT and MAPPE, job
 * ids, the folder type and the signal state. Its four status flags are bools here, while
 * CDocumentInfo keeps the same statuses as ints.
 */
using UAManagement;
using UAManagement.Capture;
using UAManagement.Helpers;

namespace UAWebCommon.Models;

public class RealTreeNode
{
    public string PAGE { get; set; }

    public string PAGE_ID { get; set; }

    public int PAGE_POS { get; set; }

    public string PAGE_POS_ID { get; set; }

    public bool HAS_ANNO { get; set; }

    public bool HAS_FULLTEXT { get; set; }

    public string HEFT { get; set; }

    public string HEFT_ID { get; set; }

    public string HEFT_POS_ID { get; set; }

    public string JOB_ID_HEFT { get; set; }

    public string DUPL_ID_HEFT { get; set; }

    public bool HEFT_HAS_ERR { get; set; }

    public string MAPPE { get; set; }

    public string MAPPE_ID { get; set; }

    public string MAPPE_POS_ID { get; set; }

    public bool MAPPE_HAS_ERR { get; set; }

    public string JOB_ID { get; set; }

    public FolderTypes FOLDER_TYPE { get; set; }

    public Dralalio.UACommonUD.ThumbSLightState SIGNAL_STATE { get; set; }

    public bool STAT_EXP_DMS { get; set; }

    public bool STAT_EXP_FIBU { get; set; }

    public bool STAT_GESP { get; set; }

    public bool STAT_ARC { get; set; }
}
