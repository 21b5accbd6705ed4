/*
 * Defines the shelf data object that the Regal operations pass around, plus the RegalInfos wrapper
 * for list results with an optional error. Id, Name, Path and Error come from the CManageInfo
 * base.
 */
using System;
using System.Xml.Serialization;
using UAManagement;

namespace UAManagement.Archiv
{
    //===========================================================================
    [Serializable]
    public class RegalInfo : CManageInfo, IXMLRegalInfo_V1
    {
        //Die Name des Archives.
        public String ANAME { get; set; }

        //Der Name des Regales.
        public String RNAME { get; set; }
        
        /// <summary>
        /// Starts as an empty array so that SetID can loop without a null check. Create still
        /// checks for null, because the setter accepts null.
        /// </summary>
        private OrdnerInfo[] _Ordner = new OrdnerInfo[0];
        public OrdnerInfo[] Ordner {
            get { return _Ordner; }
            set { _Ordner = value; }
        }

    }
    
    //***************************************************************************
    [Serializable]
    public class RegalInfos: IManageInfo
    {
        public RegalInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }    
}
