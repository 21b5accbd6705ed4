// CAdataFuncEx, counter-account part (missing own member, beside the parts in
// added/UACommonUD/Adata): the ADATA entry masks of 046 (UDAdataMainMask, UDAdataSplitMask) call
// OnChanged_GKonto with the connector (CAdataConnect) when a counter account was entered and take
// cost centre (KST) and cost unit (KTR) from it on success. They are the ones stored with the
// general ledger account in the product's account table, read through the connector's Konten.
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.Adata
{
    public static partial class CAdataFuncEx
    {
        /// <summary>
        /// KST and KTR of the general ledger account nGKonto; ERROR (both "") when there is no
        /// connector or no such account.
        /// </summary>
        public static RESULT OnChanged_GKonto(IExternFibu externFibu, long nGKonto, out string sKST, out string sKTR)
        {
            sKST = "";
            sKTR = "";
            CSachkonto sk = externFibu != null && externFibu.Konten != null ? externFibu.Konten.GetSachkonto(nGKonto) : null;
            if (sk == null)
                return RESULT.ERROR;
            sKST = sk.KST ?? "";
            sKTR = sk.KTR ?? "";
            return RESULT.OK;
        }
    }
}
