// Own code missing from the source: the value sets the job store (DBJobStore) writes into and reads
// from SYS_DMS_JOBS, written from their uses there.
namespace common_cs.WFJobManagment
{
    public abstract partial class DBJobStoreBase
    {
        /// <summary>Column EmpfaengerArt of a job: the ADRESSAT_ART numbers (0 person, 1 group);
        /// Unbekannt means the caller left it open and the store infers it from the recipient.</summary>
        public enum Empfaenger_Art
        {
            Unbekannt = -1,
            USER_TO_USER = 0,
            USER_TO_GRP = 1
        }

        /// <summary>Column TRYCOUNT of a failed job: the retry mode (0 = no retry), each with its
        /// delay after TRYCOUNT_TIMESTAMP (30 minutes, one hour, two hours).</summary>
        public enum AUTO_WORKFLOW_RETRY_MIN_TIME_LINE
        {
            IMMEDIATELY = 1,
            AFTER_ONE_HOUR = 2,
            AFTER_TWO_HOURS = 3
        }

        /// <summary>Numbers a workflow job carries in the database.</summary>
        public static class CWorkflow
        {
            /// <summary>Column WFMODUL: one less than the WF_MODUL value, as the store reads it
            /// back (Mandant jobs of Rechnungswesen 0, which the client-rights queries select with
            /// WfModul=0; Buchhaltung jobs of Allgemein 1).</summary>
            public enum WorkflowModul
            {
                MANDANT = WF_MODUL.Rechungswesen - 1,
                BUCHHALTUNG = WF_MODUL.Allgemein - 1
            }

            /// <summary>Addressee kind of a job row (AdressatArt), as in TraceWF.</summary>
            public enum Empfaenger
            {
                User = 0,
                Group = 1
            }
        }
    }
}
