/*
 * Result of picking up a job: MANDNR, the stack and folder ids, an error object and a success
 * flag.
 */
using UAManagement;

namespace UAWebCommon.Models;

public class PickUpJobResult
{
    public int MANDNR { get; set; }

    public string STACK_ID { get; set; }

    public string FOLDER_ID { get; set; }

    public CManageError ERROR { get; set; }

    public bool RESULT { get; set; }
}
