/*
 * Plain data holder: five public string fields and one DateTime field, with no behavior.
 */
using System;

namespace Dralalio.UACommonUD
{
    public class CDocumentDataWFHistory
    {
        public string GUID;
        public string WF_ID;
        public string DOC_ID;
        public string KUERZEL;
        public DateTime TIME_STEMP;
        public string ANMERKUNG;
    }
}
