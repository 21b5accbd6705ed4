/*
 * Data holders for rows of SYS_WIEDERVORLAGE and its archive table, plus a collection that pairs
 * an array of items with an error.
 */
using System;
using System.Xml.Serialization;

using Dralalio.Context;

namespace UAManagement.Wiedervorlage
{
    public class SysWiderVorlageBaseKeyLessInfo : IManageInfo
    {
        public DateTime WV_DATUM { get; set; }
        public string AN_WEN { get; set; }
        public int EMPFAENGERART { get; set; }
        public string BETREFF { get; set; }
        public string VON_WEM { get; set; }
        public int MANDANTNR { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
        public int FIBU { get; set; }
        public int MODUL { get; set; }
        /// <summary>
        /// XmlIgnore keeps STATE and Error out of serialized XML. A round trip through GetXML and
        /// GetFromXml therefore returns each STATE as Wait and Error as null.
        /// </summary>
        [XmlIgnore]
        public SysWiedervorlage.Status STATE { get; set; }
        [XmlIgnore]
        public CManageError Error { get; set; }
    }

    public class SysWiedervorlageBaseInfo : SysWiderVorlageBaseKeyLessInfo
    {
        public string UID { get; set; }
        public string HEFT_ID { get; set; }
    }

    public class SysWiedervorlageInfo : SysWiedervorlageBaseInfo
    { 
    }

    public class SysWiedervorlageArcInfo : SysWiedervorlageBaseInfo
    {
        public DateTime DATUMSTEMPEL { get; set; }
    }

    public class SysWiedervorlageInfos : IManageInfo
    {
        /// <summary>
        /// Each item serializes under an element named Data.
        /// </summary>
        [XmlElement(ElementName = "Data")]
        public SysWiedervorlageInfo[] Result { get; set; }
        [XmlIgnore]
        public CManageError Error { get; set; }
    }
}
