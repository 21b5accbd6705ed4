/*
 * Single-document job for the UC module that stores its archive target, upper-cased, under the
 * SYS_ARO index key.
 */
using common_cs;
using System;
using System.Collections.Generic;

namespace Dralalio
{
    public class UCDocJobInstanceData : SingleDocJobInstanceData
    {
        public UCDocJobInstanceData(int nMandNr, string sAbsender, UA_Adressat adrEmpfaenger, 
                 string sBeschreibung, string[] files, string sBasisOrdner, Dictionary<string, string> indexData)
            : base(nMandNr, sAbsender, adrEmpfaenger, sBeschreibung, files, indexData, UniarchModul.UC)
        {
            // Builds the target from nMandNr padded to eight digits; for example, 42 and "Belege"
            // give "MANDANTEN:00000042:BELEGE". Any existing SYS_ARO entry is overwritten.
            IndexData["SYS_ARO"] = "MANDANTEN:" + nMandNr.ToString("00000000") + ":" + sBasisOrdner.ToUpper(); 
        }
        public UCDocJobInstanceData(string sAbsender, UA_Adressat adrEmpfaenger,
                         string sBeschreibung, string[] files, string sARO, Dictionary<string, string> indexData)
                : base(-1, 0, sAbsender, adrEmpfaenger, sBeschreibung, files, indexData, UniarchModul.UC)
        {
            IndexData["SYS_ARO"] = sARO.ToUpper();
        }
    }
}
