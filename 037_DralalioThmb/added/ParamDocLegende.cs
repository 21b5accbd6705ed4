// Own class of Dralalio.Thmb that the first commit lacks: the states a document's legend image shows
// (CStateBox.BuildDocLegendeImg draws one box per state). Written from that caller: the int states are
// switched on by value, the nullable ones add an optional box only when set. ToString is the cache key
// of the drawn image, so it lists every state.
namespace Dralalio.UACommonUD.ToolTipLegende
{
    public class ParamDocLegende
    {
        /// <summary>Signal light: 1 red, 2 yellow, 3 green, other values draw nothing.</summary>
        public int nSignalState;
        /// <summary>Lock state: 1 locked, 2 read-only.</summary>
        public int nGesp;
        /// <summary>Export state: 1 accounting, 2 DMS, 3 both.</summary>
        public int nExport;
        /// <summary>Archive state: 1 archived.</summary>
        public int nArchiv;
        public bool bFixed;
        public bool bReadOnly;
        /// <summary>Capture module UC: draws the UC variants of the export icons.</summary>
        public bool bIsUC;
        public bool bChain;

        /// <summary>SEPA state 1 to 4; null: no SEPA box.</summary>
        public int? Sepa;
        public bool? WF_Anmerkung;
        public bool? ZUGFeRD;
        public bool? XRechnung;
        /// <summary>Result of the KoSIT check of an e-invoice (1 to 3); null: not checked.</summary>
        public int? KositCheck;
        public bool? ERAnno;
        public bool? Error;

        public override string ToString()
        {
            return string.Join("|", new object[] { nSignalState, nGesp, nExport, nArchiv, bFixed, bReadOnly, bIsUC, bChain,
                Sepa, WF_Anmerkung, ZUGFeRD, XRechnung, KositCheck, ERAnno, Error });
        }
    }
}
