/*
 * Single-document jobs for the UD module. Each constructor forwards its arguments unchanged to the
 * SingleDocJobInstanceData constructor of the same shape, fixes the module to UniarchModul.UD and
 * adds no index entries of its own.
 */
using common_cs;
using System.Collections.Generic;

namespace Dralalio
{
    public class UDDocJobInstanceData : SingleDocJobInstanceData
    {
        public UDDocJobInstanceData(int nMandNr, string sAbsender, UA_Adressat adrEmpfaenger,
                 string sBeschreibung, string[] files, Dictionary<string, string> indexData)
            : base(nMandNr, sAbsender, adrEmpfaenger, sBeschreibung, files, indexData, UniarchModul.UD)
        {}
        /// <summary>
        /// Forwards nKanzlei in addition to nMandNr.
        /// </summary>
        public UDDocJobInstanceData(int nMandNr,int nKanzlei, string sAbsender, UA_Adressat adrEmpfaenger,
                 string sBeschreibung, string[] files, Dictionary<string, string> indexData)
            : base(nMandNr, nKanzlei,sAbsender, adrEmpfaenger, sBeschreibung, files, indexData, UniarchModul.UD)
        { }
        /// <summary>
        /// Forwards both nKanzlei and nBetriebNr, matching the widest base constructor.
        /// </summary>
        public UDDocJobInstanceData(int nMandNr, int nKanzlei,int nBetriebNr, string sAbsender, UA_Adressat adrEmpfaenger,
                 string sBeschreibung, string[] files, Dictionary<string, string> indexData)
            : base(nMandNr,nKanzlei,nBetriebNr, sAbsender, adrEmpfaenger, sBeschreibung, files, indexData, UniarchModul.UD)
        { }
    }

}
