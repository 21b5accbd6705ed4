/*
 * Holds the archive's plain data structs and the internal _V1 interfaces for its XML form. These
 * interfaces nest as a tree: archive info lists RegalInfo, a Regal lists OrdnerInfo, an Ordner
 * lists FeldInfo, and a field may list TreeItem entries besides its flat LIST_ENTRIES strings.
 */
using System;

namespace UAManagement.Archiv
{
    /// <summary>
    /// A struct of eight strings. Because it is a value type, assigning it copies all eight fields.
    /// </summary>
    public struct AROInfo
    {
        public string sABeschr;
        public string sRBeschr;
        public string sOBeschr;
        public string sAName;
        public string sRName;
        public string sOName;
        public string sARName;
        public string sAROName;
    }

    /// <summary>
    /// Serializable marks the struct for the .NET formatters that require this attribute.
    /// </summary>
    [Serializable]
    public struct EXT_ART_INFO
    {
        public int EXT_ART;
        public string Name;
        public int ART;
    }

    internal interface IXMLArchivInfo_V1
    {
        RegalInfo[] Regale { get; set; }
    }

    internal interface IXMLFeldInfo_V1
    {
        string ARO { get; set; }
        int ART { get; set; }
        string BESCHREIBUNG { get; set; }
        string DBPWD { get; set; }
        string DBUSER { get; set; }
        string INDEX_BEZ { get; set; }
        string INFO { get; set; }
        string[] LIST_ENTRIES { get; set; }
        int TAB { get; set; }
        /// <summary>
        /// Tree entries carry a NodeIndex string next to their Entry text, as IXMLTreeItem_V1
        /// defines, whereas LIST_ENTRIES holds bare strings.
        /// </summary>
        TreeItem[] TREE_ENTRIES { get; set; }
        int XA { get; set; }
        int XE { get; set; }
        int YA { get; set; }
        int YE { get; set; }
    }

    internal interface IXMLOrdnerInfo_V1
    {
        string ANAME { get; set; }
        int ANZDOK { get; set; }
        int ANZFELDER { get; set; }
        string BENACHR { get; set; }
        string BITMAP { get; set; }
        int FARBE { get; set; }
        FeldInfo[] Felder { get; set; }
        int GESP { get; set; }
        string ONAME { get; set; }
        char REPL { get; set; }
        string RNAME { get; set; }
    }

    internal interface IXMLRegalInfo_V1
    {
        string ANAME { get; set; }
        OrdnerInfo[] Ordner { get; set; }
        string RNAME { get; set; }
    }

    internal interface IXMLTreeItem_V1
    {
        string Entry { get; set; }
        string NodeIndex { get; set; }
    }
}
