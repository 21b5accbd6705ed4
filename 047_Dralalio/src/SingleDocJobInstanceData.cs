/*
 * Extends JobInstanceData with a dictionary of string index values and passes every other argument
 * unchanged to the base constructor with the same leading parameters. The three constructors
 * differ only in whether nKanzlei and nBetriebNr are also forwarded. The dictionary is kept by
 * reference, not copied. Writes made through IndexData, such as the SYS_ARO entry
 * UCDocJobInstanceData adds, therefore also land in the caller's dictionary.
 */
using Dralalio.UACommonUD;
using common_cs;
using System;
using System.Collections.Generic;

namespace Dralalio
{
    public class SingleDocJobInstanceData : JobInstanceData
    {
        Dictionary<String, String> _indexData;

        /// <summary>
        /// The property has no setter, but the dictionary it returns can still be changed; it is
        /// null if the constructor was given null.
        /// </summary>
        public Dictionary<String, String> IndexData
        {
            get { return _indexData;  }
        }

        public SingleDocJobInstanceData(
                 int nMandNr
                , string sAbsender
                , UA_Adressat adrEmpfaenger
                , string sBeschreibung
                , string[] files
                , Dictionary<String, String> indexData
                , UniarchModul modul) 
            : base(nMandNr, sAbsender, adrEmpfaenger, sBeschreibung, files, modul)
        {
            _indexData = indexData;
        }

        public SingleDocJobInstanceData(
                 int nMandNr
                , int nKanzlei
                , string sAbsender
                , UA_Adressat adrEmpfaenger
                , string sBeschreibung
                , string[] files
                , Dictionary<String, String> indexData
                , UniarchModul modul) 
            : base(nMandNr, nKanzlei, sAbsender, adrEmpfaenger, sBeschreibung, files, modul)
        {
            _indexData = indexData;
        }
        public SingleDocJobInstanceData(
                 int nMandNr
                , int nKanzlei
                , int nBetriebNr
                , string sAbsender
                , UA_Adressat adrEmpfaenger
                , string sBeschreibung
                , string[] files
                , Dictionary<String, String> indexData
                , UniarchModul modul)
            : base(nMandNr, nKanzlei, nBetriebNr, sAbsender, adrEmpfaenger, sBeschreibung, files, modul)
        {
            _indexData = indexData;
        }
    }
}
