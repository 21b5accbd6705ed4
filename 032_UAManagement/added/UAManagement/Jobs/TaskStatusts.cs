// Job status value the capture stack writes into SYS_JOBS.Status when it fetches a job's folder;
// the source uses it but does not declare it. Its number is the "fetched" status (common_cs.JobStatus.Fetched,
// 0x200), the value CStack writes as 512 for the same "Abgeholt" update elsewhere.
namespace UAManagement.Jobs
{
    public enum TaskStatusts
    {
        Now_Processed = 0x200
    }
}
