/*
 * Declares the module enum UniarchModulInternal, whose members carry German display texts in
 * Description attributes, and, in the Archiv namespace, a string-only struct plus five non-public
 * interfaces for XML archive data. The interfaces nest through array-typed properties: Regale
 * holds RegalInfo, Ordner holds OrdnerInfo, Felder holds FeldInfo and TREE_ENTRIES holds TreeItem.
 * This gives a level-by-level shape from the archive down to tree entries. No member here has
 * behavior of its own.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace UAManagement
{   
    /// <summary>
    /// Values run from 0 to 17 with no gaps; NONE is 9, so a default or zero-initialized value
    /// reads as UD rather than NONE.
    /// </summary>
    public enum UniarchModulInternal
    {
        [Description("Unides.")]
        UD = 0,

        [Description("Unicapture.")]
        UC = 1,

        [Description("UAView.")]
        UA = 2,

        [Description("Archiv-Manager.")]
        AM = 3,

        [Description("Benutzer-Manager.")]
        BM = 4,

        [Description("Exportieren.")]
        DATA_EXP = 5,

        [Description("Drucken.")]
        DATA_DRUCKEN = 6,

        [Description("Bearbeiten.")]
        DATA_REWRITE = 7,

        [Description("Import Dorrinex.")]
        IMP_DORRINEX = 8,

        [Description("Kein Modul.")]
        NONE = 9,

        [Description("JobCharger.")]
        JC = 10,

        [Description("HVExtern.")]
        HVE = 11,

        [Description("DocuCharger.")]
        DC = 12,

        [Description("ScanStation500.")]
        SS500 = 13,

        /// <summary>
        /// Only member with Browsable(false) and no Description, so looking up its
        /// DescriptionAttribute finds nothing.
        /// </summary>
        [Browsable(false)]
        JSRVM = 14,

        [Description("Outlook.")]
        OL_MAIL = 15,

        [Description("Web.")]
        WEB = 16,

        [Description("Mandanten-Manager.")]
        MM = 17

    }
}

namespace UAManagement.Archiv
{
    #region IXMLArchiv ...
    /// <summary>
    /// Public mutable fields in a value type: assigning or passing an AROInfo copies all eight
    /// string references, so a change to a copy does not reach the original.
    /// </summary>
    public struct AROInfo
    {
         public String sABeschr;
         public String sRBeschr;
         public String sOBeschr;

         public String sAName;
         public String sRName;
         public String sOName;


         public String sARName;
         public String sAROName;
    }


    interface IXMLFeldInfo_V1
    {
        String ARO { get; set; }
        int ART { get; set; }
        String BESCHREIBUNG { get; set; }
        String DBPWD { get; set; }
        String DBUSER { get; set; }
        String INDEX_BEZ { get; set; }
        String INFO { get; set; }
        String[] LIST_ENTRIES { get; set; }
        int TAB { get; set; }
        TreeItem[] TREE_ENTRIES { get; set; }
        int XA { get; set; }
        int XE { get; set; }
        int YA { get; set; }
        int YE { get; set; }
    }

    internal interface IXMLTreeItem_V1
    {
        String Entry { get; set; }
        String NodeIndex { get; set; }
    }

    interface IXMLArchivInfo_V1
    {        
        RegalInfo[] Regale { get; set; }
    }

    interface IXMLOrdnerInfo_V1
    {
        String ANAME { get; set; }
        int ANZDOK { get; set; }
        int ANZFELDER { get; set; }
        String BENACHR { get; set; }
        String BITMAP { get; set; }
        int FARBE { get; set; }
        FeldInfo[] Felder { get; set; }
        int GESP { get; set; }
        String ONAME { get; set; }
        char REPL { get; set; }
        String RNAME { get; set; }
    }

    
    interface IXMLRegalInfo_V1
    {
        String ANAME { get; set; }
        OrdnerInfo[] Ordner { get; set; }
        String RNAME { get; set; }
    }
    #endregion
}
