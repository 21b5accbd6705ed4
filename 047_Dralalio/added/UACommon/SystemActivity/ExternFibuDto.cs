// Missing own type: arguments of a system job for the external bookkeeping
// (SystemJobTypes.SYS_JOB_EXTERN_FIBU), carried as XML in SystemJobInfo (SetJobArgsData requires
// [Serializable]) and read by SystemJobExecuteActions.ExecuteExternFibu.
using System;

namespace Dralalio.UACommon.SystemActivity
{
    [Serializable]
    public class ExternFibuDto
    {
        public enum ExternFibuActionType
        {
            AutoImport,
            ImportSachkonten,
            ImportPersonenkontenAll,
            ImportPersonenkontenKreditor,
            ImportPersonenkontenDebitor,
            ImportKostenstellen,
            ImportSachkontenDatev,
            ImportPersonenkontenDatev,
            ImportSachkontenDatevPro,
            ImportPersonenkontenDatevPro,
            ExportPersonenkonto,
            ExportPersonenkonten,
            ExportKostenstelle,
            ExportSachkontenDatev,
            ExportPersonenkontenDatev,
            ExportSachkontenDatevPro,
            ExportPersonenkontenDatevPro,
            ExportBuchungenDATEVconnect,
            ExportBuchungenDatevPro,
            ExportBuchungenDatevXmlOnline,
        }

        public ExternFibuActionType ActionType { get; set; }

        /// <summary>User the job runs for.</summary>
        public string Kuerzel { get; set; }

        public int MandantNr { get; set; }
        public int KanzleiNr { get; set; }
        public int BetriebNr { get; set; }

        /// <summary>Stack whose documents are exported; DocumentIDs, if any, else FolderIDs, if
        /// any, narrow the selection.</summary>
        public string StackID { get; set; }
        public string[] DocumentIDs { get; set; }
        public string[] FolderIDs { get; set; }

        /// <summary>ExportPersonenkonto: the account to send.</summary>
        public long PersonenkontoNr { get; set; }

        /// <summary>ExportKostenstelle: the cost centre and its kind.</summary>
        public string Kostenstelle { get; set; }
        public int Art { get; set; }

        /// <summary>DATEV export parameters.</summary>
        public int ParamBeraterNr { get; set; }
        public int ParamMandantNr { get; set; }
        public int ParamWirtschaftsjahr { get; set; }
        public DateTime ParamBuchungenVon { get; set; }
        public DateTime ParamBuchungenBis { get; set; }
        public string ParamStapelName { get; set; }
        public int ParamIdentitaetsnummer { get; set; }

        /// <summary>Set by the job when it fails.</summary>
        public string ErrorMsg { get; set; }
    }
}
