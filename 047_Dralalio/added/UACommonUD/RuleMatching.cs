// Types of the rule matching of Dralalio.UACommonUD (page infos, match results, page rule processing)
// that RuleProcessingOCR, CAnalyse and CCapAnalyse use but the source does not declare; written from those callers.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// The page a rule is matched against: the path of its OCR text file.
    /// </summary>
    public class OCRPageRuleInfo
    {
        public OCRPageRuleInfo(string sOcrTextFilePath)
        {
            OcrTextFilePath = sOcrTextFilePath;
        }

        public string OcrTextFilePath { get; private set; }
    }

    /// <summary>
    /// A page of a capture document with the OCR text file of that page.
    /// </summary>
    public class UAPageRuleInfo : OCRPageRuleInfo
    {
        public UAPageRuleInfo(CPage page, string sOcrTextFilePath)
            : base(sOcrTextFilePath)
        {
            Page = page;
        }

        public CPage Page { get; private set; }
    }

    /// <summary>
    /// One rule that matched a page: the rule, the anchor's region and the value read (if the rule
    /// reads one).
    /// </summary>
    public class RuleMatchResult
    {
        public int RuleID { get; set; }
        public string Text { get; set; }
        public RectangleF Region { get; set; }
    }

    /// <summary>
    /// A mask that matched a page with the matching rules per rule kind (field type), in the order found.
    /// </summary>
    public class MaskMatchResult
    {
        private readonly Dictionary<int, List<RuleMatchResult>> _rulesMatches = new Dictionary<int, List<RuleMatchResult>>();

        public Mask Mask { get; set; }

        public Dictionary<int, List<RuleMatchResult>> RulesMatches
        {
            get { return _rulesMatches; }
        }

        /// <summary>
        /// Adds the matches of a rule kind; null or empty lists add nothing.
        /// </summary>
        public void AddRuleMatches(int nRuleArt, List<RuleMatchResult> matches)
        {
            if (matches == null || matches.Count == 0)
                return;
            List<RuleMatchResult> list;
            if (!_rulesMatches.TryGetValue(nRuleArt, out list))
            {
                list = new List<RuleMatchResult>();
                _rulesMatches.Add(nRuleArt, list);
            }
            list.AddRange(matches);
        }

        /// <summary>
        /// The first match of the rule kind, or null.
        /// </summary>
        public RuleMatchResult FindFirstRuleMatch(int nRuleArt)
        {
            List<RuleMatchResult> list;
            return _rulesMatches.TryGetValue(nRuleArt, out list) ? list.FirstOrDefault() : null;
        }
    }

    /// <summary>
    /// Rule matching on the pages of capture documents.
    /// </summary>
    public class RuleProcessingPage : RuleProcessingOCR
    {
        public RuleProcessingPage(string sDralalioSyncDir)
            : base(sDralalioSyncDir)
        {
        }
    }

    /// <summary>
    /// Page rule matching used when the system works with the DEF classifier; it keeps the system
    /// context the classifier data belongs to.
    /// </summary>
    public class RuleProcessingPageDEF : RuleProcessingPage
    {
        public RuleProcessingPageDEF(CSystemContext systemContext, string sDralalioSyncDir)
            : base(sDralalioSyncDir)
        {
            SystemContext = systemContext;
        }

        public CSystemContext SystemContext { get; private set; }
    }
}
