/*
 * Data holders for archives: a result wrapper with an array of ArchivInfo, and the serializable
 * archive itself with its regale. The third is a flat folder row carrying archive, regal and
 * folder labels plus access flags, as filled by the tree queries.
 */
namespace UAManagement.Archiv
{
    public class ArchivInfos : CManageInfo
    {
        /// <summary>
        /// Defaults to an empty array, so an unfilled result can be enumerated without a null
        /// check.
        /// </summary>
        private ArchivInfo[] _Result = new ArchivInfo[0];

        public ArchivInfos()
        {
        }

        public ArchivInfo[] Result
        {
            get => _Result;
            set => _Result = value;
        }
    }


    [System.Serializable]
    public class ArchivInfo : CManageInfo, IXMLArchivInfo_V1
    {
        /// <summary>
        /// Starts as an empty array. Archiv.GetById leaves it that way when no regale are loaded,
        /// and Archiv.SetID iterates it directly.
        /// </summary>
        private RegalInfo[] _Regale = new RegalInfo[0];

        public ArchivInfo()
        {
        }

        public RegalInfo[] Regale
        {
            get => _Regale;
            set => _Regale = value;
        }
    }

    [System.Serializable]
    public class ArcTreeOrdnerItem
    {
        /// <summary>
        /// In rows built by the tree queries, true means a rights row exists for the user or group
        /// on this folder. When it is false, all three Allow flags are false too.
        /// </summary>
        private bool _InGroup;

        public ArcTreeOrdnerItem(string ABESCHR, string A_ID, string RBESCHR, string R_ID, string OBESCHR, string ARO, bool InGroup, bool ReadAllow, bool WriteAllow, bool DeleteAllow)
        {
            this.ARO = ARO;
            // The BESCHR arguments are stored in the properties spelled BESCR.
            ABESCR = ABESCHR;
            this.A_ID = A_ID;
            RBESCR = RBESCHR;
            this.R_ID = R_ID;
            OBESCR = OBESCHR;
            _InGroup = InGroup;
            this.ReadAllow = ReadAllow;
            this.WriteAllow = WriteAllow;
            this.DeleteAllow = DeleteAllow;
        }

        public bool InGroup
        {
            get => _InGroup;
            set => _InGroup = value;
        }

        public string ARO
        {
            get;
            set;
        }
        public string ABESCR
        {
            get;
            set;
        }
        public string A_ID
        {
            get;
            set;
        }
        public string RBESCR
        {
            get;
            set;
        }
        public string R_ID
        {
            get;
            set;
        }
        public string OBESCR
        {
            get;
            set;
        }
        public bool ReadAllow
        {
            get;
            set;
        }
        public bool WriteAllow
        {
            get;
            set;
        }
        public bool DeleteAllow
        {
            get;
            set;
        }
    }
}
