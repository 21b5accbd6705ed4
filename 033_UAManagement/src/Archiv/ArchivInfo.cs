/*
 * Describes an archive: Id, Name, Path and Error come from CManageInfo, and it adds its shelves,
 * which start as an empty array rather than null.
 */
using System;
using System.Data.Odbc;

namespace UAManagement.Archiv
{
    [Serializable()]
    public class ArchivInfo:CManageInfo, IXMLArchivInfo_V1
    {
        private RegalInfo[] _Regale =new RegalInfo[0] ;
        public ArchivInfo()
        {
        }
        public RegalInfo[] Regale
        {
            get { return _Regale; }
            set { _Regale = value; }
        }
    }
}
