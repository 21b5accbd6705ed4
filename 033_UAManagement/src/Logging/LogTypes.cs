/*
 * Defines logging enums: ProductName numbers each product from 0 to 16, LogEntryType is a bit-flag
 * severity set, and PROT_ART lists protocol event kinds with German description texts. The
 * Description attributes hold each member's display text; the text is reached by reflection on the
 * member, not through its numeric value.
 */
using System;
using System.ComponentModel;

namespace UAManagement.Logging
{    
    /// <summary>
    /// Every value is written out explicitly and the values are consecutive, so inserting a member
    /// requires no renumbering of the others.
    /// </summary>
    public enum ProductName
    {
        Unides = 0,

        Unicapture = 1,

        JobServer = 2,

        JCService = 3,

        JobCharger = 4,

        HVExtern = 5,

        MandMan = 6,

        BenMan = 7,

        ApproveServer = 8,

        WorkflowManager = 9,

        JobManager = 10,

        IniArc = 11,

        DlgL1 = 12,

        UDD2_VorgImp = 13,

        UAView = 14,

        ArchivService = 15,

        UniWeb = 16
    }

    /// <summary>
    /// Each member is its own bit, so severities combine, e.g. ERROR | WARNING is 6. NONE is 16,
    /// not 0, so a zero value has no named flag, and HasFlag(NONE) is false for it.
    /// </summary>
    [Flags]
    public enum LogEntryType
    { 
        [Description("Success")]
        SUCCESS = 1,
        [Description("Error")]
        ERROR = 2,
        [Description("Warning")]
        WARNING = 4,
        [Description("Info")]
        INFO = 8,
        [Description("None")]
        NONE = 16
    }

    /// <summary>
    /// UNDEFINED -1 and OLD 0 are explicit; from ARCHIV_ADDDOK = 1 onward, each member takes the
    /// previous value plus one.
    /// </summary>
    public enum PROT_ART
    { 
        [Description("Undefiniert")]
        UNDEFINED = -1,
        [Description("Alt")]
        OLD = 0,
	    [Description("Dokument wurde archiviert.")]        
	    ARCHIV_ADDDOK = 1,
	    [Description("Dokument wurde aus dem Archiv gelöscht.")]        
	    ARCHIV_DELDOK,
        [Description("Archivstruktur wurde hinzugefügt.")]        
	    ARC_STRUKTUR_ADD,
        [Description("Archivstruktur wurde gelöscht.")]        
	    ARC_STRUKTUR_DEL,
        [Description("Archivstruktur wurde geändert.")]        
	    ARC_STRUKTUR_MOD,
        [Description("Lizenz")]        
        LIZENZ,
	    [Description("DMS Vorgang erstellt.")]
        DMS_NEW,
	    [Description("DMS Vorgang weitergeleitet.")]        
	    DMS_WEITER,
	    [Description("DMS Vorgang beendet.")]        
	    DMS_END,
	    [Description("Benutzer wurde erstellt.")]        
	    BEN_ADD,
	    [Description("Benutzer wurde gelöscht.")]        
	    BEN_DEL,
	    [Description("Gruppe wurde erstellt.")]        
	    GRP_ADD,
	    [Description("Gruppe wurde gelöscht.")]        
	    GRP_DEL,
	    [Description("Dokument vom Scanner aufgenommen.")]        
	    DOK_SCAN,
	    [Description("Dokument von der Datei aufgenommen.")]        
	    DOK_ADD,
	    [Description("Dokument wurde geändert.")]        
	    DOK_MOD,
	    [Description("Dokument wurde gelöscht.")]        
	    DOK_DEL,
	    [Description("Annotation wurde hinzugefügt.")]        
	    ANN_ADD,
	    [Description("Annotation wurde geändert.")]        
	    ANN_MOD,
	    [Description("Annotation wurde gelöscht.")]        
	    ANN_DEL,
        /// <summary>
        /// Worked numbering: ANN_DEL is 20, so KONTO_ADD is 21, and BEN_EDIT at the end is 44.
        /// Inserting a member anywhere above shifts every value after the insertion point.
        /// </summary>
        [Description("Konto wurde hinzugefügt.")]        
	    KONTO_ADD,
	    [Description("Konto wurde geändert.")]        
	    KONTO_MOD,
	    [Description("Konto wurde gelöscht.")]        
	    KONTO_DEL,
	    [Description("Konto wurde importiert.")]        
	    KONT_IMP,
	    [Description("Sachkonto wurde hinzugefügt.")]        
	    SACHKONTO_ADD,
	    [Description("Sachkonto wurde geändert.")]        
	    SACHKONTO_MOD,
	    [Description("Sachkonto wurde gelöscht.")]        
	    SACHKONTO_DEL,
	    [Description("Sachkonto wurde importiert.")]        
	    SACHKONT_IMP,
	    [Description("Mandant wurde hinzugefügt.")]        
	    MAND_ADD,
	    [Description("Mandant wurde geändert.")]        
	    MAND_MOD,
	    [Description("Mandant wurde gelöscht.")]        
	    MAND_DEL,
	    /// <summary>
	    /// IDX_DEL is 32 and comes before IDX_MOD 33, unlike the ADD, MOD, DEL order of the other
	    /// groups.
	    /// </summary>
	    [Description("Index wurde gelöscht.")]        
	    IDX_DEL,        
	    [Description("Index wurde geändert.")]        
        IDX_MOD,
        [Description("Ordnerstruktur wurde hinzugefügt.")]        
        ORDNER_STRUKTUR_ADD,
	    [Description("Ordnerstruktur wurde geändert.")]        
	    ORDNER_STRUKTUR_MOD,
	    [Description("Ordnerstruktur wurde gelöscht.")]        
	    ORDNER_STRUKTUR_DEL,
	    [Description("Ordnerstruktur wurde hinzugefügt.")]        
	    MASK_ADD,
	    [Description("Ordnerstruktur wurde geändert.")]        
	    MASK_MOD,
	    [Description("Ordnerstruktur wurde gelöscht.")]        
	    MASK_DEL,
	    /// <summary>
	    /// The four activation members take the values 40 to 43.
	    /// </summary>
	    [Description("Benutzerdeaktivierung.")]        
	    BEN_DEAKTIVATING,
	    [Description("Benutzeraktivierung.")]        
	    BEN_AKTIVATING,
	    [Description("Gruppendeaktivierung.")]        
	    GRP_DEAKTIVATING,
	    [Description("Gruppenaktivierung.")]        
	    GRP_AKTIVATING,
	    [Description("Änderung von Benutzerdaten.")]        
	    BEN_EDIT
    }
}
