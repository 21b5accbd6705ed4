// Missing own types that only the workflow client (WorkflowManager*.cs), the archive
// class and the system job actions use, written from their call sites:
//  - EmpfaengerArt / WELTADOREmpfaengerArt: the recipient kind stored with a job (EmpfaengerArt
//    column); the code reads 0 as a user ("Benutzer", WorkflowManagerBase) and 1 as a group.
//  - KontoArt: the SA of a personal account (LIEFERANTEN.SA) as the code compares it: 1 debitor,
//    2 creditor (DlgAddDebitorKreditor, the XRechnung extractor, CMandantContextData).
//  - DMSHistoryEntryType: the ENTRYTYPE a workflow writes into SYS_DMS_HISTORY; the history reader
//    maps 8 to WFHistoryEntryType.WorkflowInfo.
//  - CExceptionExtension.IsFlagIncluded: tests a flag of a [Flags] enum value, called as a static
//    method (WorkflowManager) and as an extension method (Archive, UAPrint).
using System;

namespace Dralalio
{
    public enum EmpfaengerArt
    {
        user = 0
    }

    public enum WELTADOREmpfaengerArt
    {
        SENDTYPE_BENUTZER = 0
    }

    public static class KontoArt
    {
        public const int personenKonto_DEBITOR = 1;
        public const int personenKonto_KREDITOR = 2;
    }

    public enum DMSHistoryEntryType
    {
        TypeWorkflow = 8
    }

    public static class CExceptionExtension
    {
        /// <summary>True when every bit of flag is set in value (a flag of 0 is always included).</summary>
        public static bool IsFlagIncluded(this Enum value, Enum flag)
        {
            long v = Convert.ToInt64(value);
            long f = Convert.ToInt64(flag);
            return (v & f) == f;
        }
    }
}
