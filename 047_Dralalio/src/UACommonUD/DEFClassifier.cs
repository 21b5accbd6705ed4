/*
 * Turns a page's full-text file into candidate index-data rule sets, scores them against a stored
 * classifier index, and can train that index with chosen sets. The constructors load or create the
 * index and the stop words, and Init stores them for every later call. BuildIndexDataDEFSets
 * tokenizes the text and finds each token's rectangles through CHelpers. It then describes each
 * candidate position by offset vectors from anchor positions. RatingIndexDataDEFSets scores each
 * set with Classifier.ComputeClassSupport and sorts the results, and ExtractIndexData chains both
 * steps. UpdateDEFSetSupport trains with the same numeric attributes that rating reads, so
 * BuildDataInstance serves both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using common_cs.Classification;
using BasicClassifier = common_cs.Classification.BasicClassifier;
using System.IO;
using System.Drawing;
using common_cs;
using System.Windows.Forms;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Holds one classifier index, the sync path passed to the page lookup, and the stop-word list,
    /// all set by Init.
    /// </summary>
    public class DEFClassifier
    {

        /// <summary>
        /// Opens database storage from the connection string and loads the named index, creating it
        /// when loading returns null. It then forces the Frequency estimator, which matches the
        /// settings used in ComputeDEFSetSupport.
        /// </summary>
        public DEFClassifier(string sClassifierName, string sConn, string sStopWordsPath, string sDefSyncPath)
        {
            ClassifierStorageDB oClassifierStorage = new ClassifierStorageDB(sConn);
            ClassifierIndex ci = ClassifierIndex.LoadClassifierIndex(oClassifierStorage, sClassifierName, sStopWordsPath);
            if (ci == null)
            {
                ci = ClassifierIndex.CreateClassifierIndex(oClassifierStorage, sClassifierName, sStopWordsPath);
            }
            ci.Domain.EstimatorType = Classifier.EstimatorType.Frequency;
            this.Init(sStopWordsPath, sDefSyncPath, ci);
        }
        /// <summary>
        /// Uses the given index unchanged: sConn is ignored and the estimator type is left as the
        /// index already has it.
        /// </summary>
        public DEFClassifier(ClassifierIndex classifierIndex, string sConn, string sStopWordsPath, string sDefSyncPath)
        {
            this.Init(sStopWordsPath, sDefSyncPath, classifierIndex);
        }


        void Init(string sStopWordsPath, string sDefSyncPath, ClassifierIndex ci)
        {
            _classifierIndex = ci;
            _sDefSyncPath = sDefSyncPath;
            _StopWords = ClassifierIndex.LoadStopWords(sStopWordsPath);

        }

        private ClassifierIndex _classifierIndex;
        private String _sDefSyncPath = null;
        private List<string> _StopWords;
        /// <summary>
        /// Returns unique, uppercased tokens in first-seen order. For example, "Rechnung-Nr: 4711
        /// ab" becomes "RECHNUNG NR: 4711 AB", which yields RECHNUNG and 4711. NR: and AB are
        /// dropped because only tokens longer than three characters are kept.
        /// </summary>
        private static List<string> ExtractTokens(string sFullTextFilePath, List<string> stopWords)
        {
            string sFullText;
            using (StreamReader textReader = new StreamReader(sFullTextFilePath, System.Text.Encoding.Default))
            {
                sFullText = textReader.ReadToEnd();
            }
            // Text from the marker onward is cut only when the marker is past position 0; a marker
            // at the very start leaves the text whole.
            int iIndex = sFullText.IndexOf(":::::~~~~~S2D~~~~~:::::");
            if (iIndex > 0)
                sFullText = sFullText.Remove(iIndex);
            sFullText = Regex.Replace(sFullText, "[^a-zA-Z0-9\\s@üÜäÄöÖß€§.-/:(),\\\\]", " ");
            sFullText = Regex.Replace(sFullText, "-", " ");
            sFullText = Regex.Replace(sFullText, "[\\s]+", " ");
            sFullText = sFullText.ToUpper();
            // Runs after uppercasing, so only uppercase stop words match. A word is removed only
            // when it has a space on both sides, which means the first and last words of the text
            // are never removed.
            foreach (var word in stopWords)
                sFullText = sFullText.Replace(string.Format(" {0} ", word), " ");

            List<String> oIndexData = new List<string>();
            foreach (String s2Add in sFullText.Split(' '))
            {
                if (s2Add.Length > 3)
                {
                    string s2AddCutted = s2Add;
                    // Tokens longer than 254 characters are cut to 254 before deduplication, so
                    // two long tokens with the same prefix merge into one.
                    if (s2AddCutted.Length > 254)
                        s2AddCutted = s2AddCutted.Substring(0, 254);
                    if (!oIndexData.Contains(s2AddCutted))
                        oIndexData.Add(s2AddCutted);
                }
            }

            return oIndexData;
        }
        /// <summary>
        /// Builds one anchor rule per found occurrence of each token. Tokens the page lookup cannot
        /// place are skipped, so the result may be empty.
        /// </summary>
        Dictionary<String, DERuleFunction> BuildDERuleFunctions(string sFullTextFilePath, List<string> stopWords)
        {
            List<String> oIndexData = ExtractTokens(sFullTextFilePath, stopWords);

            Dictionary<String, DERuleFunction> dDefList = new Dictionary<string, DERuleFunction>();
            // erstelle DefRegel fuer zu indizierenden Token
            foreach (String sIndexData in oIndexData)
            {
                if (dDefList.ContainsKey(sIndexData))
                    continue;
                List<Rectangle> aRectFound = new List<Rectangle>();
                if (!CHelpers.FindIdxFieldValueInPage(sIndexData, aRectFound, false, sFullTextFilePath, _sDefSyncPath)) // rechtschreibfehler kann beim token auftreten, daher false
                    continue;
                for (int i = 0; i < aRectFound.Count; i++)
                {
                    DERuleFunction df = new DERuleFunction();
                    Rectangle rfi = aRectFound[i];
                    RulePartData rule = new RulePartData();
                    rule.Bereich = new RectangleF(rfi.X, rfi.Y, rfi.Width, rfi.Height);
                    rule.TextMuster = sIndexData;
                    df.RuleData.Anker = rule;
                    // The occurrence index keeps keys unique: a token found twice gives
                    // TOKEN_+_NUM:0 and TOKEN_+_NUM:1, both with type TOKEN_+_ABS_POSITION.
                    df.FunctionID = String.Format("{0}_+_NUM:{1}", sIndexData.ToUpper(), i);
                    df.FunctionType = String.Format("{0}_+_ABS_POSITION", sIndexData.ToUpper());
                    dDefList.Add(df.FunctionID, df);
                }
            }

            return dDefList;
        }
        /// <summary>
        /// Every rule from BuildDERuleFunctions becomes a candidate, except projected targets when
        /// projection is on. Each candidate's set holds one offset rule per target.
        /// </summary>
        public IndexDataDEFSet[] BuildIndexDataDEFSets(string sFullTextFilePath, bool bSupportTermProjection)
        {
            Dictionary<String, DERuleFunction> dDefList = BuildDERuleFunctions(sFullTextFilePath, _StopWords);

            // deffunctions => indexdefsets
            List<IndexDataDEFSet> oIndexDataDefs = new List<IndexDataDEFSet>();
            string[] allSources = dDefList.Values.Select(t => t.FunctionID).ToArray();

            string[] targets;
            // Projection runs only when it is requested and the index holds more than six
            // documents. Otherwise every source is also a target, so each set includes one rule
            // with a zero vector to itself.
            bool bProjection = bSupportTermProjection && this._classifierIndex.DocCount > 6; // projection muß bei wenig dokuffnungen deaktivert sein
            if (bProjection)
                targets = _classifierIndex.BuildSuportTermProjection(allSources, 2, false, false);
            else
                targets = allSources;

            HashSet<string> targetsSet = new HashSet<string>(targets);
            foreach (string sIndexData in dDefList.Values.ToArray().Select(t => t.FunctionID).ToArray())
            {
                // With projection on, the target positions act only as anchors and are never
                // candidates themselves.
                if (bProjection && targetsSet.Contains(sIndexData))
                    continue;

                DERuleFunction df = dDefList[sIndexData];
                List<DERuleFunction> oIndexDataOffsetMusterList = new List<DERuleFunction>();
                for (int i = 0; i < targets.Length; i++)
                {
                    string sIndexData_Muster = targets[i];
                    DERuleFunction dfMuster = new DERuleFunction();
                    {
                        // Each target must be an ID in dDefList, or this lookup throws
                        // KeyNotFoundException.
                        DERuleFunction dfAnkerMuster = dDefList[sIndexData_Muster];
                        var ankerDfMuster = dfAnkerMuster.RuleData.Anker;
                        dfMuster.RuleData.Anker = ankerDfMuster;
                        RulePartData rule = new RulePartData();
                        rule.Bereich = df.RuleData.Anker.Bereich;
                        dfMuster.RuleData.Muster = rule;

                        // Vector from the anchor's top-left to the candidate's top-left. For
                        // example, an anchor at (100,50) and a candidate at (300,50) give (200,0).
                        dfMuster.RuleData.Vector = new PointF(rule.Bereich.Left - ankerDfMuster.Bereich.Left, rule.Bereich.Top - ankerDfMuster.Bereich.Top);
                        // The term is keyed by the anchor's ID, so the classifier learns how
                        // candidates sit relative to each anchor.
                        dfMuster.FunctionID = dfAnkerMuster.FunctionID;
                        dfMuster.FunctionType = String.Format("{0}_+_OFFSET_+_MUSTER", sIndexData_Muster.ToUpper());
                        oIndexDataOffsetMusterList.Add(dfMuster);
                    }

                }
                IndexDataDEFSet indexDataSet = new IndexDataDEFSet();
                indexDataSet.DERuleFunctions = oIndexDataOffsetMusterList.ToArray();
                // IndexData holds the candidate's function ID, including its _+_NUM suffix, not
                // the bare token.
                indexDataSet.IndexData = sIndexData;
                indexDataSet.IndexDataArea = df.RuleData.Anker.Bereich;
                oIndexDataDefs.Add(indexDataSet);
            }

            return oIndexDataDefs.ToArray();
        }

        /// <summary>
        /// Sets for which the classifier returns no support are dropped. The rest are sorted by
        /// descending support, so element 0 is the best-rated set.
        /// </summary>
        public DEFSetRatingResult[] RatingIndexDataDEFSets(IndexDataDEFSet[] indexDataDEFSets)
        {
            List<DEFSetRatingResult> ratingResultSet = new List<DEFSetRatingResult>();
            foreach (IndexDataDEFSet indexDataDEFSet in indexDataDEFSets)
            {
                ClassSupport[] supports = ComputeDEFSetSupport(indexDataDEFSet);

                if (supports.Length == 0)
                    continue;

                DEFSetRatingResult ratingResult = new DEFSetRatingResult();
                ratingResult.IndexDataDEFSet = indexDataDEFSet;
                // Only the first entry of the support array is used; its log support value and
                // category define this set's rating.
                ratingResult.SupportValue = supports[0].dP_Cat_Terms_Abs_Log;
                ratingResult.ClassIndex = supports[0].category;

                ratingResultSet.Add(ratingResult);
            }
            ratingResultSet.Sort((a, b) => b.SupportValue.CompareTo(a.SupportValue));
            return ratingResultSet.ToArray();
        }
        /// <summary>
        /// Scores one set with fixed settings: the Frequency estimator and confidence90_80_10.
        /// </summary>
        public ClassSupport[] ComputeDEFSetSupport(IndexDataDEFSet indexDataDEFSets)
        {
            BasicClassifier.ClassifierDataInstance dataInstance = BuildDataInstance(indexDataDEFSets);

            CClassifierSettings settings = new CClassifierSettings();
            settings.EstimatorType = Classifier.EstimatorType.Frequency;
            settings.ClassifyConfidence = ClassifyConfidence.confidence90_80_10;

            ClassSupport[] aSupportClass = Classifier.ComputeClassSupport(dataInstance, _classifierIndex, settings);

            return aSupportClass;
        }
        /// <summary>
        /// Builds one term per rule, keyed by the anchor function ID, with five numeric attributes.
        /// Rating passes bUseForUpdate false, and training passes true.
        /// </summary>
        private BasicClassifier.ClassifierDataInstance BuildDataInstance(IndexDataDEFSet indexDataDEFSets, bool bUseForUpdate = false)
        {
            List<BasicClassifier.ClassifierDataInstanceTerm> defTerms = new List<BasicClassifier.ClassifierDataInstanceTerm>();
            foreach (DERuleFunction defunc in indexDataDEFSets.DERuleFunctions)
            {
                ClassifierTermIndex termIndex = _classifierIndex.BuildTerm(defunc.FunctionID, false);
                // 3 Merkmale bei der Klassifikation berücksichtigen: Lage auf der Seite (ancer), Vektor und winkel von anker zu position


                BasicClassifier.NumericAttribute[] attributes = new BasicClassifier.NumericAttribute[]{
                    new BasicClassifier.NumericAttribute(defunc.RuleData.Anker.Bereich.X),
                    new BasicClassifier.NumericAttribute(defunc.RuleData.Anker.Bereich.Y),
                    new BasicClassifier.NumericAttribute(defunc.RuleData.Vector.X),
                    new BasicClassifier.NumericAttribute(defunc.RuleData.Vector.Y),
                    new BasicClassifier.NumericAttribute(Math.Atan2(defunc.RuleData.Vector.Y, defunc.RuleData.Vector.X))
                };

                defTerms.Add(new BasicClassifier.ClassifierDataInstanceTerm(defunc.FunctionID, termIndex, defunc.FunctionType, bUseForUpdate, true /* IP VE Merkmale sind numerisch! */, attributes));

            }



            var dataInstance = new BasicClassifier.ClassifierDataInstance(defTerms.ToArray(), TERM_CREATION_MODUS.NumericCached);
            return dataInstance;
        }
        
        /// <summary>
        /// Trains the index with each set as its own document. Names are the domain name plus the
        /// array position, such as _0 and _1, so separate calls reuse the same names.
        /// </summary>
        public void UpdateDEFSetSupport(IndexDataDEFSet[] updateDEFSets)
        {
            for (int i = 0; i < updateDEFSets.Length; i++)
            {
                string sDocName = _classifierIndex.Domain.Name + "_" + i.ToString();
                IndexDataDEFSet indexDataDEFSet = updateDEFSets[i];
                BasicClassifier.ClassifierDataInstance dataInstance = BuildDataInstance(indexDataDEFSet, true);

                _classifierIndex.Update(dataInstance, sDocName, 0.9, 0.8, 10);// schwelle ist nicht wichtig da bUseForUpdate = true
            }
        }
        /// <summary>
        /// Runs without projection and returns the top-rated set. It returns null when no token was
        /// placed or no set got any support.
        /// </summary>
        public DEFSetRatingResult ExtractIndexData(string sFullTextFilePath)
        {
            IndexDataDEFSet[] indexDataDefSets = this.BuildIndexDataDEFSets(sFullTextFilePath, false);
            DEFSetRatingResult[] ratingResults = this.RatingIndexDataDEFSets(indexDataDefSets);
            if (ratingResults.Length > 0)
                return ratingResults[0];

            return null;
        }

        
    }


    /// <summary>
    /// One rule: an ID, a type label, and rule data whose anchor, pattern area and vector are
    /// filled in by DEFClassifier.
    /// </summary>
    public class DERuleFunction
    {
        private string _FunctionID;
        private string _FunctionType;

        public string FunctionID { get => _FunctionID; set => _FunctionID = value; }
        public string FunctionType { get => _FunctionType; set => _FunctionType = value; }
        public RuleData RuleData { get => _RuleData; set => _RuleData = value; }

        /// <summary>
        /// Created with the instance, so callers can set RuleData.Anker right after construction
        /// without allocating RuleData first.
        /// </summary>
        private RuleData _RuleData = new RuleData();
    }

    /// <summary>
    /// One candidate value: its ID, its page area, and its rules relative to each anchor.
    /// </summary>
    public class IndexDataDEFSet
    {
        private DERuleFunction[] _DERuleFunctions;
        private RectangleF _indexDataArea;
        private string _IndexData;

        public DERuleFunction[] DERuleFunctions { get => _DERuleFunctions; set => _DERuleFunctions = value; }
        public RectangleF IndexDataArea { get => _indexDataArea; set => _indexDataArea = value; }
        public string IndexData { get => _IndexData; set => _IndexData = value; }
    }
    /// <summary>
    /// Rating output for one set: the best class and its log support value.
    /// </summary>
    public class DEFSetRatingResult
    {
        private IndexDataDEFSet _IndexDataDEFSet;
        private ClassIndex _ClassIndex;
        private int iRankingIndex;
        private double dSupport;

        public IndexDataDEFSet IndexDataDEFSet { get => _IndexDataDEFSet; set => _IndexDataDEFSet = value; }
        public ClassIndex ClassIndex { get => _ClassIndex; set => _ClassIndex = value; }
        public int RankingIndex { get => iRankingIndex; set => iRankingIndex = value; }
        public double SupportValue { get => dSupport; set => dSupport = value; }
    }






}
