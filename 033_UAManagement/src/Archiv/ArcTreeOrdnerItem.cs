/*
 * Holds one row of a folder tree: archive, shelf and folder descriptions and IDs, the folder key
 * ARO, and read, write and delete flags, plus InGroup telling whether a rights row matched.
 * Archiv.GetTreeByUser and GetTreeByGroup fill it from query rows. The constructor's ABESCHR,
 * RBESCHR and OBESCHR parameters are stored in the ABESCR, RBESCR and OBESCR properties.
 */
using System;

namespace UAManagement.Archiv
{
    [Serializable()]
    public class ArcTreeOrdnerItem
    {
        private bool _InGroup;

        public ArcTreeOrdnerItem(string ABESCHR, string A_ID, string RBESCHR, string R_ID,
            string OBESCHR, string ARO, bool InGroup, bool ReadAllow, bool WriteAllow, bool DeleteAllow)
        {
            this.ARO = ARO;
            this.ABESCR = ABESCHR;
            this.A_ID = A_ID;
            this.RBESCR = RBESCHR;
            this.R_ID = R_ID;
            this.OBESCR = OBESCHR;
            this._InGroup = InGroup;
            this.ReadAllow = ReadAllow;
            this.WriteAllow = WriteAllow;
            this.DeleteAllow = DeleteAllow;
        }
        public bool InGroup
        {
            get { return _InGroup; }
            set { _InGroup=value; }
        }
        public string ARO { get; set; }
        public string ABESCR { get;set;}
        public string A_ID {get; set;}
        public string RBESCR { get; set; }
        public string R_ID { get; set; }
        public string OBESCR { get; set; }
        public bool ReadAllow { get; set; }
        public bool WriteAllow { get; set; }
        public bool DeleteAllow { get; set; }
    }
}
