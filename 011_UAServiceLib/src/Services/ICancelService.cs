/*
 * Local service contract through which Workflow Foundation workflows record and read cancellation
 * entries.
 */
using System.Collections.Generic;
using System.Workflow.Activities;

namespace UAServiceLib.Services
{
    [ExternalDataExchange]
    public interface ICancelService
    {
        bool Add(string sInstanceId, string sKuerzel);

        Dictionary<string, string> CancelDic { set; get; }
    }
}
