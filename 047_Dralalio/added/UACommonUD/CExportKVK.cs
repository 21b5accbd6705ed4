// Added for the build: the export of health-insurance card documents (KVK stacks, 037 UAThmbCtrl.SepaCsvDatevXmlExport
// tsmikVK_*/tsmiKVK_*). Written from its callers and the KVK settings (KVKEinstellungDlg): every
// exported document gives one numbered text file "KVK<KVK_COUNT>.txt" in the KVK export folder
// (DirectoryContext.EXP_KVK), and a copy in EXP_KVK2 when KVK_KOPIE is set; KVK_COUNT counts on.
// The file holds the card's index fields as "Feld=Wert" lines, in the order the card analysis
// (CCapUDDocument.AnalyseKVK08/AnalyseKVK14) fills them.
using System;
using System.IO;
using System.Text;
using Dralalio.Common;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public abstract class CExportKVK : CExport
    {
        protected readonly CSystemContext _SystemContext;
        private string _sTargetDir;
        private string _sCopyDir;

        protected CExportKVK(CSystemContext systemContext)
        {
            _SystemContext = systemContext;
        }

        /// <summary>The index fields of the card, in file order.</summary>
        protected abstract string[] Fields { get; }

        protected override bool Open()
        {
            _sTargetDir = _SystemContext.Data.DirectoryContext.EXP_KVK;
            if (string.IsNullOrEmpty(_sTargetDir) || !Directory.Exists(_sTargetDir))
            {
                _sLastErrorMessage = "Das KVK-Exportverzeichnis ist nicht eingestellt oder nicht vorhanden.";
                return false;
            }
            _sCopyDir = _SystemContext.Data.KVK_KOPIE ? _SystemContext.Data.DirectoryContext.EXP_KVK2 : null;
            bIsClosed = false;
            return true;
        }

        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            if (!bIsOpen)
                bIsOpen = Open();
            if (!bIsOpen)
                return false;
            if (Heftung == null)
                return true;

            UDDocIndex idx = new UDDocIndex(_SystemContext);
            idx.LoadFromDB(_SystemContext, Heftung.Guid);
            var sb = new StringBuilder();
            foreach (string field in Fields)
            {
                string value = null;
                if (idx.IndexFields != null)
                    idx.IndexFields.TryGetValue(field, out value);
                sb.AppendLine(field + "=" + (value ?? string.Empty));
            }

            int nCount = Math.Max(1, _SystemContext.Data.KVK_COUNT);
            string sName = string.Format("KVK{0:000000}.txt", nCount);
            try
            {
                File.WriteAllText(Path.Combine(_sTargetDir, sName), sb.ToString(), Encoding.GetEncoding(1252));
                if (!string.IsNullOrEmpty(_sCopyDir) && Directory.Exists(_sCopyDir))
                    File.WriteAllText(Path.Combine(_sCopyDir, sName), sb.ToString(), Encoding.GetEncoding(1252));
            }
            catch (Exception ex)
            {
                _sLastErrorMessage = string.Format("{0}: {1}", Heftung.Name, ex.Message);
                return false;
            }
            _SystemContext.Data.KVK_COUNT = nCount + 1;
            nExportedDocCounter++;
            return true;
        }

        protected override bool Close()
        {
            bIsOpen = false;
            bIsClosed = true;
            return true;
        }
    }

    /// <summary>Cards read with the 2008 layout (KVK08 stacks).</summary>
    public class CExportKVK08 : CExportKVK
    {
        private static readonly string[] _fields =
        {
            "Überw.-Datum", "Geburtsdatum", "Kassen-Nr.", "Kassenname", "Name", "Ort", "PLZ", "St.erg.", "Status", "Strasse",
            "Versicherten-Nr.", "Betriebsstätten-Nr.", "Arzt-Nr.", "VK gültig bis", "VKNR", "Vorname", "Überweisungsvorlage"
        };

        public CExportKVK08(CSystemContext systemContext) : base(systemContext) { }

        protected override string[] Fields { get { return _fields; } }
    }

    /// <summary>Cards read with the 2014 layout (KVK14 stacks).</summary>
    public class CExportKVK14 : CExportKVK
    {
        private static readonly string[] _fields =
        {
            "Überw.-Datum", "Geburtsdatum", "Kostenträgerkennung", "Kassenname", "Name", "Ort", "PLZ", "Strasse/Postfach",
            "Versicherten-Nr.", "Betriebsstätten-Nr.", "Arzt-Nr.", "VK gültig bis", "WOP", "Vorname", "LKZ", "VA", "BPG", "DMP", "ASV",
            "Überweisungsvorlage"
        };

        public CExportKVK14(CSystemContext systemContext) : base(systemContext) { }

        protected override string[] Fields { get { return _fields; } }
    }
}
