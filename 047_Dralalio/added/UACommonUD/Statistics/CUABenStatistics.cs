// Own code that the tree lacks: Dralalio.UACommonUD.Statistics.CUABenStatistics, used by
// UDInstance.GetStatisticsByUser (031): what waits for one user, in all clients (-1) or in one:
// the processes (SYS_DMS_INFO2, UAManagement.Vorgang.VorgangStatistics), the workflow tasks (the
// workflow server, WorkflowManagerBase) and the jobs (the job server, JobManager), each total and
// per client, put together in one CBenStatistics. A source that cannot be asked leaves its counts
// at 0 and its error in Error (the first one).
using System;
using System.Linq;
using UAManagement;
using UAManagement.Context;
using UAManagement.Vorgang;
using UAManagment.MandantStatistics;
using UAManagment.UserStatistics;

namespace Dralalio.UACommonUD.Statistics
{
    public class CUABenStatistics
    {
        private readonly CBaseSystemContext _BaseSystemContext;

        public CUABenStatistics(CBaseSystemContext baseSystemContext)
        {
            _BaseSystemContext = baseSystemContext;
        }

        public CBenStatistics GetStatistics(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr)
        {
            var result = new CBenStatistics { Kuerzel = sKuerzel, MandStats = new CMandStatistics[0] };

            CBenStatistic vorgaenge = Ask(result, () => VorgangStatistics.GetVorgangStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel, _BaseSystemContext));
            CBenStatistic workflows = Ask(result, () => new WorkflowManagerBase(_BaseSystemContext).GetWorkflowStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel));
            CBenStatistic jobs = Ask(result, () => new JobManager(_BaseSystemContext.ConContext.ConnStrUD, _BaseSystemContext.ConContext.DbType).GetJobStatisticsByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel));

            result.Vorgaenge = vorgaenge?.Count ?? 0;
            result.Workflows = workflows?.Count ?? 0;
            result.Jobs = jobs?.Count ?? 0;

            var perMand = new System.Collections.Generic.List<CMandStatistics>();
            Add(perMand, vorgaenge, (m, n) => m.Vorgaenge += n);
            Add(perMand, workflows, (m, n) => m.Workflows += n);
            Add(perMand, jobs, (m, n) => m.Jobs += n);
            result.MandStats = perMand.ToArray();
            return result;
        }

        /// <summary>One source; its error (or an exception) goes to Error when none is there yet, its counts are then not used.</summary>
        private static CBenStatistic Ask(CBenStatistics result, Func<CBenStatistic> ask)
        {
            CBenStatistic stat;
            try
            {
                stat = ask();
            }
            catch (Exception ex)
            {
                stat = new CBenStatistic { Error = new CManageError(ex.Message) };
            }
            if (stat == null)
                return null;
            if (stat.Error != null)
            {
                if (result.Error == null)
                    result.Error = stat.Error;
                return null;
            }
            return stat;
        }

        private static void Add(System.Collections.Generic.List<CMandStatistics> perMand, CBenStatistic stat, Action<CMandStatistics, int> add)
        {
            if (stat?.MandStats == null)
                return;
            foreach (CMandStatistic s in stat.MandStats)
            {
                CMandStatistics m = perMand.FirstOrDefault(x => x.nMandNr == s.nMandNr && x.nKanzlei == s.nKanzlei && x.nBetriebNr == s.nBetriebNr && x.nFibu == s.nFibu);
                if (m == null)
                {
                    m = new CMandStatistics { sDescription = s.sDescription, nMandNr = s.nMandNr, nKanzlei = s.nKanzlei, nBetriebNr = s.nBetriebNr, nFibu = s.nFibu };
                    perMand.Add(m);
                }
                add(m, s.Count);
            }
        }
    }
}
