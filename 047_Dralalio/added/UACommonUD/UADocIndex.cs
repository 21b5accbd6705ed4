// UADocIndex: the index of a document as the archive and the viewers hand it around (document UID,
// target archive, parent document, index fields by name). The source uses it but does not declare it;
// written from its callers. Its fields are stored in SYS_INDEX through SysDocIndex.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement;
using UAManagement.Context;
using UAManagement.Wiedervorlage;

namespace Dralalio.Common
{
    public class UADocIndex
    {
        /// <summary>Index field that holds the target archive (ARO).</summary>
        public const string AROKEY = SysDocIndex.AROKEY;
        /// <summary>Index field that holds the parent document's UID.</summary>
        public const string UID_PARENT = "UID_PARENT";
        private const string WIEDERVORLAGEN = "WIEDERVORLAGEN";

        private Dictionary<string, string> _indexFields = new Dictionary<string, string>();

        public UADocIndex()
        {
            DocUID = string.Empty;
            FolderNameIntern = string.Empty;
            ParentDocUID = string.Empty;
        }

        public string DocUID { get; set; }

        /// <summary>Internal name (ARO) of the target archive.</summary>
        public string FolderNameIntern { get; set; }

        public string ParentDocUID { get; set; }

        public Dictionary<string, string> IndexFields
        {
            get { return _indexFields; }
            set { _indexFields = value ?? new Dictionary<string, string>(); }
        }

        public string SetNewDocUID()
        {
            DocUID = Guid.NewGuid().ToString("N");
            return DocUID;
        }

        /// <summary>A missing field reads as an empty string.</summary>
        public string GetIndexField(string fieldName)
        {
            string value;
            if (fieldName != null && _indexFields.TryGetValue(fieldName, out value))
                return value ?? string.Empty;
            return string.Empty;
        }

        public void SetIndexField(string fieldName, string fieldValue)
        {
            _indexFields[fieldName] = fieldValue ?? string.Empty;
        }

        /// <summary>Reads the index fields of DocUID from SYS_INDEX; returns their number, -1 when reading failed.</summary>
        public int LoadFromDB(CSystemContext systemContext)
        {
            var sysIndex = new SysDocIndex(systemContext.Data.GetBaseSystemContext(), DocUID);
            if (!sysIndex.Load())
                return -1;
            FromSysDocIndex(sysIndex);
            return IndexFields.Count;
        }

        /// <summary>Reads the index of the document sDocUID; returns the number of fields, -1 when reading failed.</summary>
        public virtual int LoadFromDB(CSystemContext systemContext, string sDocUID)
        {
            DocUID = sDocUID;
            return LoadFromDB(systemContext);
        }

        /// <summary>Writes the index fields (with target archive and parent) of DocUID to SYS_INDEX.</summary>
        public virtual bool SaveToDB(CSystemContext systemContext)
        {
            return ToSysDocIndex(systemContext.Data.GetBaseSystemContext(), DocUID).Save();
        }

        public SysWiedervorlageInfos GetWiedervorlageInfos()
        {
            string xml = GetIndexField(WIEDERVORLAGEN);
            return string.IsNullOrEmpty(xml) ? new SysWiedervorlageInfos() : SysWiedervorlage.GetFromXml(xml);
        }

        public void SetWiedervorlageInfos(SysWiedervorlageInfos infos)
        {
            StringResult r = SysWiedervorlage.GetXML(infos);
            if (r.Error == null)
                SetIndexField(WIEDERVORLAGEN, r.Result);
        }

        /// <summary>
        /// Writes the index as a page index file (.ix2): section [INDEX] with archive, UIDs and
        /// every field as NAME=VALUE.
        /// </summary>
        public bool Save2Ix2(string fileName)
        {
            try
            {
                var lines = new List<string> { "[INDEX]", "ARO=" + FolderNameIntern, "UID=" + DocUID, UID_PARENT + "=" + ParentDocUID };
                foreach (var kv in _indexFields)
                    lines.Add(kv.Key + "=" + (kv.Value ?? string.Empty).Replace("\r", " ").Replace("\n", " "));
                File.WriteAllLines(fileName, lines.ToArray(), System.Text.Encoding.Default);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Fills docIndex from the capture index (SYS_INDEX) of the document docUID.</summary>
        public static void SetUADocIndexByCapIndexCollection(CBaseSystemContext baseSystemContext, string docUID, UADocIndex docIndex)
        {
            var cap = new CapIndexCollection(baseSystemContext, docUID, false, false, false, false, false, true);
            cap.Load();
            docIndex.DocUID = docUID;
            docIndex.FromSysDocIndex(cap.DocIndex);
        }

        protected void FromSysDocIndex(SysDocIndex sysIndex)
        {
            _indexFields = sysIndex.GetInfoDataAsDic() ?? new Dictionary<string, string>();
            FolderNameIntern = sysIndex.FolderNameIntern ?? string.Empty;
            ParentDocUID = sysIndex.ParentDocUID ?? string.Empty;
        }

        /// <summary>Puts the fields into a SysDocIndex of the given UID (target archive and parent as fields).</summary>
        protected SysDocIndex ToSysDocIndex(CBaseSystemContext baseSystemContext, string docUID)
        {
            var sysIndex = new SysDocIndex(baseSystemContext, docUID);
            FillSysDocIndex(sysIndex);
            return sysIndex;
        }

        protected void FillSysDocIndex(SysDocIndex sysIndex)
        {
            var fields = new Dictionary<string, string>(_indexFields);
            if (!string.IsNullOrEmpty(FolderNameIntern)) fields[AROKEY] = FolderNameIntern;
            if (!string.IsNullOrEmpty(ParentDocUID)) fields[UID_PARENT] = ParentDocUID;
            sysIndex.SetInfoData(CapIndexCollection.GetStrKVP_Arr(fields));
            sysIndex.ParentDocUID = ParentDocUID;
        }
    }
}
