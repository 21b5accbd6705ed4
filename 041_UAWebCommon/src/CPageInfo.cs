/*
 * Plain data holders for a stack, folder, document and page hierarchy, plus flat description
 * records and service host settings. CStackInfo holds a list of CFolderInfo, each CFolderInfo
 * holds a list of CDocumentInfo, and each CDocumentInfo holds a list of CPageInfo, whose file
 * parts are CFileItemInfo entries. The only logic is IdResults' second constructor, so every list
 * starts as null and callers must create it. The description classes carry counts as ints and
 * dates as strings, not DateTime.
 */
using System;
using System.Collections.Generic;

namespace UAWebCommon;

/// <summary>
/// Describes one stored file: its source Uri, id, name, creator, creation time and Length, held as
/// a long.
/// </summary>
public sealed class CFileItemInfo
{
    public System.Uri Source { get; set; }

    public string Id { get; set; }

    public string Name { get; set; }

    public string Ersteller { get; set; }

    public DateTime ErstelltAm { get; set; }

    public long Length { get; set; }
}

/// <summary>
/// A page bundles up to four file items: Dok, Annotations, FullText and Thumb. Nothing here sets
/// them, so any of them can be null.
/// </summary>
public sealed class CPageInfo
{
    public string Id { get; set; }

    public CFileItemInfo Dok { get; set; }

    public CFileItemInfo Annotations { get; set; }

    public CFileItemInfo FullText { get; set; }

    public CFileItemInfo Thumb { get; set; }

    public string Name { get; set; }

    public int Pos { get; set; }
}

/// <summary>
/// The state fields are ints rather than bools, so they keep whatever value the producer writes;
/// nothing here limits them to 0 and 1.
/// </summary>
public sealed class CDocumentInfo
{
    public string Id { get; set; }

    public List<CPageInfo> Pages { get; set; }

    public string Name { get; set; }

    public int Pos { get; set; }

    public string MappenId { get; set; }

    public int STAT_ARC { get; set; }

    public int STAT_EXP_FIBU { get; set; }

    public int STAT_EXP_DMS { get; set; }

    public int STAT_GESP { get; set; }

    public int READ_ONLY { get; set; }

    public int FROM_MULTITIFF { get; set; }

    public int HAS_ALL_DATA { get; set; }

    public DateTime ErstelltAm { get; set; }

    public string Ersteller { get; set; }

    public int ERROR_FLAG { get; set; }

    public int SIGNAL_STATE { get; set; }

    public string ARCHIVID { get; set; }
}

/// <summary>
/// Type is a plain int, and StapeId is a string with no check against any CStackInfo.
/// </summary>
public sealed class CFolderInfo
{
    public string Id { get; set; }

    public List<CDocumentInfo> Documents { get; set; }

    public string Name { get; set; }

    public int Pos { get; set; }

    public string StapeId { get; set; }

    public DateTime ErstelltAm { get; set; }

    public string Ersteller { get; set; }

    public int Type { get; set; }

    public string ProjectNr { get; set; }
}

public sealed class CStackInfo
{
    public string Id { get; set; }

    public List<CFolderInfo> Folders { get; set; }

    public string Name { get; set; }

    public int Pos { get; set; }
}

/// <summary>
/// Holds an Up and a Down Uri for each of the document, annotation and text parts of a page, six in
/// total.
/// </summary>
public sealed class CPageViewUris
{
    public System.Uri DokUp { get; set; }

    public System.Uri DokDown { get; set; }

    public System.Uri AnnoUp { get; set; }

    public System.Uri AnnoDown { get; set; }

    public System.Uri TextUp { get; set; }

    public System.Uri TextDown { get; set; }
}

public class IdResults
{
    public IdResults()
    {
    }

    /// <summary>
    /// Sets both properties in one step; the parameterless constructor leaves Id null and Ok false.
    /// </summary>
    public IdResults(string Id, bool Ok)
    {
        this.Id = Id;
        this.Ok = Ok;
    }

    public string Id { get; set; }

    public bool Ok { get; set; }
}

public class CDocumentLightStateInfo
{
    public string DocId { get; set; }

    public int SIGNAL_STATE { get; set; }
}

public class CDocumentHistorie
{
    public string DocName { get; set; }

    public string DocId { get; set; }

    public string Ersteller { get; set; }

    public string ErstellerName { get; set; }

    public string Kuerzel { get; set; }

    public string KuerzelName { get; set; }

    public DateTime TimeStamp { get; set; }

    public string Anmerkung { get; set; }
}

/// <summary>
/// Every value except POS is a string, so size and creation time must be parsed by whoever reads
/// them.
/// </summary>
public class CPageDescriptionInfo
{
    public string SYS_ID { get; set; }

    public int POS { get; set; }

    public string PDOC_ID { get; set; }

    public string PDOC_NAME { get; set; }

    public string PDOC_EXTENSION { get; set; }

    public string PDOC_SIZE_KB { get; set; }

    public string PDOC_CREATE_DATATIME { get; set; }

    public string PDOC_CREATOR { get; set; }

    public string PTXT_ID { get; set; }

    public string PANNO_ID { get; set; }
}

public class CDocumentDescriptionInfo
{
    public string SYS_ID { get; set; }

    public string NAME { get; set; }

    public string MODIFY_DATE { get; set; }

    public string CREATOR { get; set; }

    public int PAGE_COUNT { get; set; }

    public int LOCK_STATE { get; set; }

    public int EXPORT_FIBU_STATE { get; set; }

    public int EXPORT_DMS_STATE { get; set; }

    public int ARCHIVE_STATE { get; set; }

    public string ARCHIVE_ID { get; set; }
}

public class CFolderDescriptionInfo
{
    public string SYS_ID { get; set; }

    public string NAME { get; set; }

    public string MODIFY_DATE { get; set; }

    public string CREATOR { get; set; }

    public int DOC_COUNT { get; set; }

    public int PAGE_COUNT { get; set; }
}

/// <summary>
/// TYPE is a string here, while CFolderInfo keeps its Type as an int.
/// </summary>
public class CStackDescriptionInfo
{
    public string SYS_ID { get; set; }

    public string NAME { get; set; }

    public string TYPE { get; set; }

    public string MODIFY_DATE { get; set; }

    public string CREATOR { get; set; }

    public int FOLDER_COUNT { get; set; }

    public int DOC_COUNT { get; set; }

    public int PAGE_COUNT { get; set; }
}

/// <summary>
/// Holds one host string for each of five services plus a debug flag; unset hosts stay null.
/// </summary>
public class JsonSettings
{
    public string hostManagmentservice { get; set; }

    public bool debug { get; set; }

    public string hostArchiveService { get; set; }

    public string hostAuth { get; set; }

    public string hostWorkflowservice { get; set; }

    public string hostCaptureService { get; set; }

    public string hostJobService { get; set; }
}
