/*
 * Keeps the in-memory model of one classification domain on top of an IClassifierStorage: its
 * categories keyed by BuildCategoryUID, a cache of term statistics and a stop-word list. Text is
 * reduced to uppercase stemmed tokens, resolved to term objects through BuildTermList and FindTerm
 * (cache first, then storage), and packed into a ClassifierDataInstance whose update terms depend
 * on the creation mode. Update then counts the document in its category, writes the updated term
 * statistics, saves the category, refreshes the domain totals and rebuilds the category's support
 * terms. Storage access is wrapped in Open/Close pairs, often nested inside an outer pair. The
 * term cache drops its least recently used half once it holds more than 100000 entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using common_cs.Classification.BasicClassifier;
using System.Text.RegularExpressions;
namespace common_cs.Classification
{
    /// <summary>
    /// One storage row for a term: its name, its class and the statistics string that
    /// ClassifierTermIndex.ConvertDataToString produces and ConvertDataFromString reads back.
    /// </summary>
    public class TERM_DATA
    {
        public TERM_DATA()
        {
        }
        public string T_NAME;
        public string T_CLASS;
        public string T_DATA;
    }

    
    public class ClassifierIndex
    {
        private BasicClassifier.Domain _iDomain;
        private IClassifierStorage _Source;
        private Dictionary<string, ClassIndex> _Categories = null;
        

        private List<string> _StopWords;
        /// <summary>
        /// Maps a term class to the names of its terms and is filled by FindTermClass. The term
        /// objects themselves live in _Terms.
        /// </summary>
        private Dictionary<string, string[]> _TermsClasses = new Dictionary<string, string[]>();
        /// <summary>
        /// Term cache keyed by name. LastAccess on each entry decides the eviction order in
        /// AddNewTermToDic.
        /// </summary>
        private Dictionary<string, ClassifierTermIndex> _Terms = new Dictionary<string, ClassifierTermIndex>();
        private Dictionary<string, string> _RegexTermClasses = new Dictionary<string, string>();
        private int _iDocCount = -1; // Anzahl Dokumente in der Datenbasis, welche zur Erstellung des Klassifizierers verwendet wurden
        private int _iMinDocCount = -1; // Anzahl Dokumente in der kleinsten Kategorie
        private Dictionary<string, double> _WeightedTerms = new Dictionary<string, double>();

        public ClassifierIndex(IClassifierStorage source, BasicClassifier.Domain domain, string sStopWordsListPath = null)
        {
            _iDomain = domain;
            _Source = source;
            // Categories are read once here. A duplicate UID among them makes Dictionary.Add
            // throw.
            _Source.Open();
            List<ClassIndex> cats = _Source.GetCategories(_iDomain.DomainID);
            Dictionary<string, ClassIndex> categories = new Dictionary<string, ClassIndex>();
            foreach(var cat in cats)
            {
                categories.Add(ClassIndex.BuildCategoryUID(cat), cat);
            }
            // Assigning through the property also computes DocCount and MinDocCount.
            this.Categories =  categories;
            _Source.Close();
            this._StopWords = LoadStopWords(sStopWordsListPath);
        }

        public static ClassifierIndex LoadClassifierIndex(IClassifierStorage source, string sName, string sStopWordsPath)
        {
            source.Open();
            BasicClassifier.Domain domain = source.GetDomain(sName);
            source.Close();
            // Returns null for an unknown domain instead of creating it, unlike
            // CreateClassifierIndex.
            if (domain == null)
                return null;
            else
                return new ClassifierIndex(source, domain, sStopWordsPath);
        }

        public static ClassifierIndex CreateClassifierIndex(IClassifierStorage source, string sName, string sStopWordsPath)
        {
            source.Open();
            BasicClassifier.Domain domain = source.GetDomain(sName);
            if (domain == null)
            {
                // The domain is read again after adding it, so the index is built from the
                // storage's own domain record rather than from sName alone.
                source.AddNewDomain(sName);
                domain = source.GetDomain(sName);

            }
            source.Close();
            return new ClassifierIndex(source, domain, sStopWordsPath);
        }

        public BasicClassifier.Domain Domain
        {
            get
            {
                return _iDomain;
            }
            set
            {
                _iDomain = value;
            }
        }
        public IClassifierStorage Source
        {
            get
            {
                return _Source;
            }
            set
            {
                _Source = value;
            }
        }
        public Dictionary<string, ClassIndex> Categories
        {
            get
            {
                return _Categories;
            }
            set
            {
                // The setter needs a non-null dictionary, because both recalculations enumerate
                // it.
                _Categories = value;
                RecalcDocCount();
                RecalcMinCatDocCount();
            }
        }

        public int DocCount
        {
            get
            {
                return _iDocCount;
            }
        }
        private void RecalcDocCount()
        {
            // Example: categories with 5 and 12 documents give DocCount 17 and MinDocCount 5. With
            // no categories, MinDocCount stays int.MaxValue.
            _iDocCount = 0;
            foreach (var cat in _Categories.Values)
            {
                _iDocCount += cat.DocCount;
            }
        }

        public int MinDocCount
        {
            get
            {
                return _iMinDocCount;
            }
        }

        public int RecalcMinCatDocCount()
        {
            _iMinDocCount = int.MaxValue;
            foreach (var cat in _Categories.Values)
            {
                _iMinDocCount = Math.Min(_iMinDocCount, cat.DocCount);
            }
            return _iMinDocCount;
        }



        public ClassifierTermIndex[] FindTermClass(string sTermClass, bool bSearchOnlyInCache = false)
        {
            string[] terms;
            ClassifierTermIndex[] result = null;
            // On a cache miss, and only when storage may be used, every term of the class is
            // loaded. Unseen terms are added to the term cache, and the name list is cached for
            // later calls.
            if (_TermsClasses.TryGetValue(sTermClass, out terms) == false && bSearchOnlyInCache == false)
            {
                List<string> newTerms = new List<string>();
                foreach (var term in _Source.GetTerms(sTermClass))
                {
                    if (_Terms.ContainsKey(term.T_NAME) == false)
                        AddNewTermToDic(term);
                    newTerms.Add(term.T_NAME);
                }
                terms = newTerms.ToArray();
                _TermsClasses[sTermClass] = terms;
            }
            
            // terms stays null only when the class is not cached and bSearchOnlyInCache is true;
            // in that case the method returns null.
            if (terms != null)
            {
                List<ClassifierTermIndex> indexTerms = new List<ClassifierTermIndex>();
                foreach (string termName in terms)
                {
                    // In cache-only mode, a name whose term was evicted resolves to null, so the
                    // array can contain null entries.
                    ClassifierTermIndex indexTerm = FindTerm(termName, bSearchOnlyInCache);
                    indexTerms.Add(indexTerm);
                }
                result = indexTerms.ToArray();
            }
            return result;

        }

        public ClassifierTermIndex FindTerm(string sTerm, bool bSearchOnlyInCache = false)
        {
            ClassifierTermIndex result = null;
            // A hit refreshes LastAccess, which delays the term's eviction. A miss with storage
            // allowed loads the row and caches it, and null comes back when storage has no such
            // term. BuildTermList passes its bFuzzyTermMatch flag into bSearchOnlyInCache.
            if (_Terms.TryGetValue(sTerm, out result) == false)
            {
                if (bSearchOnlyInCache == false)
                {
                    var termData = _Source.GetTerm(sTerm);
                    result = AddNewTermToDic(termData);

                }
            }
            else
                result.LastAccess = DateTime.Now;
            return result;
        }

        private ClassifierTermIndex AddNewTermToDic(TERM_DATA termData)
        {
            ClassifierTermIndex result = null;
            if (termData != null)
            {
                string data = termData.T_DATA;
                result = new ClassifierTermIndex(termData.T_NAME);
                result.Statistics = ClassifierTermIndex.ConvertDataFromString(data);
                // Marked persistent because it came from storage, so UpdateDocTerms later writes
                // it with UpdateTerm instead of inserting it again.
                result.IsPersistent = true;
                AddNewTermToDic(result);
            }
            return result;

        }
        private void AddNewTermToDic(ClassifierTermIndex term)
        {

            // Once more than 100000 terms are cached, up to 50000 of the least recently accessed
            // are dropped before the new one is added. OrderBy buffers all values when enumeration
            // starts, so removing from _Terms inside the loop is allowed.
            if (this._Terms.Count > 100000)
            {//Speicher ist knapp, deswegen die Hälfte der Terms löschen
                var orderedTermsList = _Terms.Values.OrderBy<ClassifierTermIndex, DateTime>(t => t.LastAccess);
                int iMaxDeleteTerms = 50000;
                int iDeletedTermsCount = 0;
                foreach (var orderedTerm in orderedTermsList)
                {
                    if (iDeletedTermsCount >= iMaxDeleteTerms)//Speicher wurde freigemacht, also EXIT
                        break;

                    if (Source is ClassifierStorageDB)
                    {
                        ClassifierStorageDB sourceDB = (ClassifierStorageDB)Source;
                        // For database storage the loop blocks, polling once a second, until the
                        // storage's last flush time is later than the term's LastAccess. A term
                        // touched after the last flush is therefore kept until that flush has run.
                        while (sourceDB.LastExecutedFlushCommand <= orderedTerm.LastAccess)//der zu löschende Term jünger als die letzte Ausführung ist. also Auf FLUSHCOMMAND warten um term zu löschen
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    _Terms.Remove(orderedTerm.Name);
                    iDeletedTermsCount++;
                }
            }
            term.LastAccess = DateTime.Now;
            // Dictionary.Add throws on a duplicate name, so callers add a term only after a failed
            // lookup.
            _Terms.Add(term.Name, term);
        }


        public static List<string> LoadStopWords(string sStopWordsListPath)
        {
            List<string> result = new List<string>();
            // A missing file, or any error while reading, yields the words read so far, possibly
            // none. Words are uppercased to match the uppercased text in ExtractTokensFromText.
            try
            {
                //File for reading have to exist
                if (!System.IO.File.Exists(sStopWordsListPath))
                    return result;


                System.IO.StreamReader fileReader =
                   new System.IO.StreamReader(sStopWordsListPath, Encoding.Default);
                string sReadWord;
                while ((sReadWord = fileReader.ReadLine()) != null)
                {
                    result.Add(sReadWord.ToUpper());
                }
                fileReader.Close();
            }
            catch (Exception)
            {

            }
            return result; 
        }

        public List<string> ExtractTokensFromText(string sFullText)
        {
            // Uses the instance's stop words and leaves layout positions and n-grams off.
            return ExtractTokensFromText(sFullText, _StopWords);
        }
        private static List<string> ExtractTokensFromText(string sFullText, List<string> stopWords, bool bApplyNGramme = false, bool bApplyLayoutPos = false)
        {


            //remove all non text charakters
            sFullText = Regex.Replace(sFullText, @"[^a-zA-Z0-9\s@üÜäÄöÖß€§]", " ");
            //Make it uppercase for comparison
            sFullText = sFullText.ToUpper();

            //Remove the stop words
            foreach (string stopWord in stopWords)
            {
                // Only whole words with a space on each side are removed. A stop word at the very
                // start or end survives this step. Of two equal stop words in a row, only the
                // first is removed, because the shared space is consumed: "X A A Y" becomes "X A
                // Y".
                sFullText = sFullText.Replace(string.Format(" {0} ", stopWord), " ");
            }

            sFullText = Regex.Replace(sFullText, "-", " ");
            // Collapses newlines, tabs and repeated spaces into single spaces, so Split(' ')
            // yields no empty tokens between words.
            sFullText = Regex.Replace(sFullText, @"[\s]+", " ");

            List<string> slResults = new List<string>();

            Destemmer destemr = new Destemmer();
            foreach (string token in sFullText.Split(' '))
            {
                // Tokens of up to 3 characters, including empty ones from a leading or trailing
                // space, are dropped. Longer ones are cut to 254 characters, stemmed and
                // uppercased again. Only the first occurrence of each stem is kept, in text order.
                if (token.Length > 3) //Strings mit einer länge <= 3 spielen für Literatur keine Rolle
                {
                    string sToken = token;
                    if (sToken.Length > 254)
                        sToken = sToken.Substring(0, 254);

                    string sNormToken = destemr.Stem(sToken).ToUpper();
                    if (slResults.Contains(sNormToken) == false)
                        slResults.Add(sNormToken);
                }
            }
            if (bApplyLayoutPos)
            {
                HashSet<string> layoutPos = new HashSet<string>();
                for (int i = 0; i < slResults.Count; i++)
                {
                    // Positions are counted in blocks of three from each end. Example: with 7
                    // tokens, token 0 gets POS_BEGIN(...,0) and POS_ENDE(...,2), and token 6 gets
                    // POS_BEGIN(...,2) and POS_ENDE(...,0).
                    int iPosBeginn = i / 3;
                    int iPosEnde = (slResults.Count - i - 1) / 3;
                    string sPosBegin = slResults[i];
                    if (!layoutPos.Contains(sPosBegin))
                        layoutPos.Add(sPosBegin);
                    sPosBegin = String.Format("POS_BEGIN({0},{1})", slResults[i], iPosBeginn);
                    if (!layoutPos.Contains(sPosBegin))
                        layoutPos.Add(sPosBegin);
                    string sPosEnde = String.Format("POS_ENDE({0},{1})", slResults[i], iPosEnde);
                    if (!layoutPos.Contains(sPosEnde))
                        layoutPos.Add(sPosEnde);
                }
                slResults.AddRange(layoutPos);
            }
            if (bApplyNGramme)
            {
                HashSet<string> ngrammSet = new HashSet<string>();
                // Every pair of different entries becomes one key with the larger string first;
                // for example, HAUS and AUTO give "HAUS_AUTO". The loop runs over the list
                // including any layout keys, so its cost is quadratic in that length.
                for (int i = 0; i < slResults.Count; i++)
                {
                    for (int j = 0; j < slResults.Count; j++)
                    {
                        if (slResults[i] == slResults[j]) continue;
                        string s;
                        if (slResults[i].CompareTo(slResults[j]) > 0)
                            s = slResults[i] + "_" + slResults[j];
                        else
                            s = slResults[j] + "_" + slResults[i];
                        if (!ngrammSet.Contains(s)) ngrammSet.Add(s);
                    }
                }
                slResults.AddRange(ngrammSet);
            }
            return slResults;

        }

        public ClassifierDataInstance CreateDataInstance(string sDBFullText, TERM_CREATION_MODUS creationModus)
        {
            List<string> docTokens = ExtractTokensFromText(sDBFullText);
            return CreateDataInstance(docTokens.ToArray(), creationModus);
        }
        public ClassifierDataInstance CreateDataInstance(string[] docTokens, TERM_CREATION_MODUS creationModus)
        {
            // Unknown tokens become new, non-persistent term objects here. AddNewTerm inserts them
            // into storage if they end up among the update terms.
            List<ClassifierTermIndex> docTerms = BuildTermList(docTokens, false);
            string[] tokens = docTerms.Select(t => t.Name).ToArray();
            
            List<ClassifierTermIndex> updateTerms = null;
            switch(creationModus)
            {
                // The mode decides which terms Update will change. These are either the document's
                // own terms, or the support terms of categories with at least 2 documents that
                // match the document, as single names or as combined power-set keys.
                case TERM_CREATION_MODUS.SINGLE_DOC_TERM:
                    updateTerms = docTerms;
                    break;
                case TERM_CREATION_MODUS.SUPPORT_TERM_PROJECTION:
                    updateTerms = new List<ClassifierTermIndex>(BuildTermList(BuildSuportTermProjection(tokens, 2, false),false));
                    break;
                case TERM_CREATION_MODUS.SUPPORT_TERM_PROJECTION_COMBINED:
                    updateTerms = new List<ClassifierTermIndex>(BuildTermList(BuildSuportTermProjection(tokens, 2, true),false));
                    break;
                default:
                    return null;

            }

            // Update terms are added first. Document terms not already present follow, differing
            // only by false in the fifth constructor argument.
            Dictionary<string, ClassifierDataInstanceTerm> dataInstanceTerms = new Dictionary<string, ClassifierDataInstanceTerm>();
            foreach (var suppTerm in updateTerms)
            {
                dataInstanceTerms.Add(suppTerm.Name, new ClassifierDataInstanceTerm(suppTerm.Name, suppTerm, null, true, true, null));
            }
            foreach (var docTerm in docTerms)
            {
                if (dataInstanceTerms.ContainsKey(docTerm.Name) == false)
                    dataInstanceTerms.Add(docTerm.Name, new ClassifierDataInstanceTerm(docTerm.Name, docTerm, null, true, false, null));
            }


            return new ClassifierDataInstance(dataInstanceTerms.Values.ToArray(), creationModus);
        }

        public void Update(ClassifierDataInstance dataInstance, string sCategory, double iMinClassify_P_Term_Cat = 0.9, 
            double dMinSave_P_Term_Cat = 0.8, int iMaxSaveSupportTermsCount = 10,  bool bUpdateAllGroupSupportTerms = false)
        {
            // _updateLock serializes calls of this overload; the overload taking a ClassIndex does
            // not lock by itself.
            lock (_updateLock)
            {
                _Source.Open();
                ClassIndex category = LoadOrCreateCategory(sCategory);
                this.Update(dataInstance, category, iMinClassify_P_Term_Cat, dMinSave_P_Term_Cat, iMaxSaveSupportTermsCount, bUpdateAllGroupSupportTerms);
                _Source.Close();
            }
            
        }

        public ClassIndex LoadOrCreateCategory(string sCategory)
        {
            // Names are uppercased before lookup, so categories created here always carry
            // uppercase names. GetCategory(string) compares exactly and finds them only by the
            // uppercase form.
            sCategory = sCategory.ToUpper();
            ClassIndex category = _Categories.Values.FirstOrDefault(c => c.Name == sCategory);
            if (category == null)
            {
                category = new ClassIndex();
                category.DomainID = Domain.DomainID;
                category.Name = sCategory;
                // -1 marks a category that is not yet stored. AddNewCategory saves it and marks it
                // persistent.
                category.ID = -1;
                category.DocCount = 0;
                this.AddNewCategory(category);
            }
            return category;
        }



        public static bool IsNumeric(Object Expression)
        {
            double retNum;
            // Parsing uses the invariant culture and NumberStyles.Any. A null argument becomes an
            // empty string, which does not parse, so the result is false.
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }



        private object _updateLock = new object();
        public void Update(ClassifierDataInstance dataInstance, ClassIndex category, double iMinClassify_P_Term_Cat = 0.9,
            double dMinSave_P_Term_Cat = 0.8, int iMaxSaveSupportTermsCount = 10, bool bUpdateAllGroupSupportTerms = false, bool bFuzzyTermMatchEnable = false)
        {
            _Source.Open();          

            // The document is counted before any statistics are written, so the support-term
            // computation that follows sees the new total.
            category.DocCount++;

            // Order matters here. Term statistics are updated and saved first. Then the category
            // is saved, the domain totals are recalculated and the support terms are rebuilt from
            // the updated statistics.
            UpdateDocTerms(dataInstance, category);
            
            UpdateCategory(dataInstance, category, iMinClassify_P_Term_Cat, dMinSave_P_Term_Cat, iMaxSaveSupportTermsCount, bUpdateAllGroupSupportTerms);
            _Source.Close();
        }




        private void UpdateDocTerms(ClassifierDataInstance dataInstance, ClassIndex category)
        {


            // Only the instance's update terms are changed; plain document terms are left
            // untouched. When numeric attributes are present, they go to the statistics update
            // with a count of 1.
            foreach (var supportTerm in dataInstance.UpdateTerms.Values)
            {
                if (supportTerm.NumericAttributes != null)
                {
                    supportTerm.TermIndex.UpdateCatStatistic(category, 1, supportTerm.NumericAttributes);
                }
                else
                {
                    supportTerm.TermIndex.UpdateCatStatistic(category);
                }


                // Terms loaded from storage are updated in place, while new ones are cached and
                // inserted.
                if (supportTerm.TermIndex.IsPersistent)
                    this.UpdateTerm(supportTerm.TermIndex);
                else
                    this.AddNewTerm(supportTerm.TermIndex);
            }
        }

        public void UpdateCategory(ClassifierDataInstance dataInstance, ClassIndex category, double dSTSortThreshold_P_Term_Cat = 0.9,
            double dMinST_P_Term_Cat = 0.8,  int iMaxSaveSupportTermsCount = 10, bool bUpdateAllGroupSupportTerms = false)
        {
            Source.Open();
            System.Diagnostics.Stopwatch stopper = new System.Diagnostics.Stopwatch();
            stopper.Start();
            UpdateCategory(category);
            // Totals are recalculated from all categories after the save, so this.DocCount already
            // includes the new document when support vectors are computed.
            RecalcDocCount();
            RecalcMinCatDocCount();
            stopper.Stop();
            stopper.Restart();
            RecomputeCurCatSupportVectors(dataInstance,category, iMaxSaveSupportTermsCount);
            stopper.Stop();
            Source.Close();
        }


        private void UpdateCategory(ClassIndex category)
        {
            if (category.IsPersistent)
                _Source.UpdateCategory(category);
            else
                this.AddNewCategory(category);
        }


        public ClassIndex[] GetTermsIncludedClasses(ClassifierDataInstanceTerm[] docTerms)
        {
            ConcurrentDictionary<string, ClassIndex> dependentCategories = new ConcurrentDictionary<string, ClassIndex>();
            // Both loops run in parallel, so results are gathered in a ConcurrentDictionary keyed
            // by UID, which removes duplicates. Categories of other domains, or not loaded here,
            // are skipped. The returned order is not fixed.
            Parallel.ForEach(docTerms, term =>
            {
                Parallel.ForEach(term.TermIndex.Statistics.Values, (curCatStatistic) =>
                {
                    if (curCatStatistic.iDomainID != Domain.DomainID) return;
                    ClassIndex category = this.GetCategory(curCatStatistic.iDomainID, curCatStatistic.iCategoryID);
                    if (category == null) return;
                    dependentCategories.TryAdd(ClassIndex.BuildCategoryUID(category), category);
                });
            });

            return dependentCategories.Values.ToArray();
        }


        private void RecomputeCurCatSupportVectors(ClassifierDataInstance dataInstance, ClassIndex category, int iMaxSaveSupportTermsCount)
        {
            // Candidates are the instance's update terms plus the category's current support terms
            // that the instance does not update. These are reloaded so that existing support terms
            // compete again with the new ones.
            List<ClassifierTermIndex> termIndexes = new List<ClassifierTermIndex>(dataInstance.GetUpdateTermsIndex());
            foreach(SupportTermIndex stIndex in category.SupportTerms)
            {
                if (dataInstance.UpdateTerms.ContainsKey(stIndex.Name) == false)
                {
                    ClassifierTermIndex term = this.FindTerm(stIndex.Name);
                    if (term != null)
                        termIndexes.Add(term);
                }
            }

            // The list is rebuilt from scratch from the candidates.
            category.SupportTerms.Clear();
            // Threshold is the reciprocal of the support-term limit, e.g. 10 gives 0.1; a limit of
            // -1 uses the category's own limit, and 0 makes this infinite.
            int iThresholdMax = iMaxSaveSupportTermsCount == -1 ? category.MaxSupportTCount : iMaxSaveSupportTermsCount;
            double dSTSortThreshold_P_Term_Cat = 1.0 / iThresholdMax;
            double dMinST_P_Term_Cat = dSTSortThreshold_P_Term_Cat;
            foreach (ClassifierTermIndex curTermIndex in termIndexes)
            {                
                double p;
                ClassifierDataInstanceTerm catTermDataInst = Classifier.CreateCatDataInstanceTerm(category, curTermIndex);
                switch (_iDomain.EstimatorType)
                {
                    case Classifier.EstimatorType.Multinomial:                        
                        p = Classifier.ComputeClassSupportMultinomial(Classifier.STD_LAPLACE_CONST, category, catTermDataInst);
                        break;
                    #region "SVM-Code"
                    case Classifier.EstimatorType.Odds:
                    case Classifier.EstimatorType.SVM:
                        ClassStatistics classStatistic = curTermIndex.GetClassStatistic(category);

                        // Laplace smoothing: with constant c, a category of 18 documents and a
                        // term found in 8 of them, P_in_Cat is (8 + c) / (18 + 2c). P_notin_Cat is
                        // computed the same way over the documents outside the category.
                        double numCatTokens = (double)category.DocCount + 2 * Classifier.STD_LAPLACE_CONST;
                        double numNotCatTokens = (double)(this.DocCount - category.DocCount) + 2 * Classifier.STD_LAPLACE_CONST;

                        double P_in_Cat = ((double)classStatistic.iDocCount + Classifier.STD_LAPLACE_CONST) / numCatTokens;

                        double cCount = curTermIndex.GetNotInCategoryDocCount(category);
                        double P_notin_Cat = ((double)cCount + Classifier.STD_LAPLACE_CONST) / numNotCatTokens;
                                        

                        // With both bounds at 1/limit, a term enters only when it appears often
                        // enough inside the category and rarely enough outside it; for limit 10
                        // both bounds are 0.1. The multinomial estimator has no such filter.
                        if (P_in_Cat < dSTSortThreshold_P_Term_Cat || P_notin_Cat > dMinST_P_Term_Cat)
                        {
                            continue;
                        }

                        p = Classifier.ComputeClassSupportOdds(this, Classifier.STD_LAPLACE_CONST, category, catTermDataInst);
                        break;
                    #endregion
                    default:
                        throw new System.Exception("Unbekannte Schätzer-Methode des Klassifizierers");
                }
                // A zero score is never stored.
                if (p != 0)
                {
                    SupportTermIndex supportVector = new SupportTermIndex(curTermIndex.Name, curTermIndex.TermClass, p);

                    int iMax = iMaxSaveSupportTermsCount;
                    if (iMax == -1)
                        iMax = category.MaxSupportTCount;

                    // The list is kept sorted with the highest Support first, so when it is full
                    // the last entry is the weakest and is replaced only by a stronger term.
                    // Example: limit 3 with supports 0.9, 0.5 and 0.2 plus a new 0.4 gives 0.9,
                    // 0.5 and 0.4, while a new 0.1 is discarded.
                    if (category.SupportTerms.Count == iMax)
                    {
                        if (category.SupportTerms[category.SupportTerms.Count - 1].CompareTo(supportVector) > 0)
                        {
                            category.SupportTerms[category.SupportTerms.Count - 1] = supportVector;
                        }
                        else
                            supportVector = null;
                    }
                    else
                        category.SupportTerms.Add(supportVector);

                    if (supportVector != null)
                        category.SupportTerms.Sort();
                }

            }




            // The support-term statistic is updated once the new list exists. The category is then
            // saved again, so its support terms and statistic are stored.
            bool bCombinedCreation = dataInstance.TermCreationModus == TERM_CREATION_MODUS.SUPPORT_TERM_PROJECTION_COMBINED;
            category.UpdateSupportTermStatistic(dataInstance.GetUpdateTermsIndex(),this,bCombinedCreation);
            this.UpdateCategory(category);
        }


        private void AddNewCategory(ClassIndex category)
        {
            // The UID is built after storage has handled the category. An existing entry under
            // that UID is kept rather than replaced.
            _Source.AddNewCategory(category);
            if(!_Categories.ContainsKey(ClassIndex.BuildCategoryUID(category)))
                _Categories.Add(ClassIndex.BuildCategoryUID(category), category);
            category.IsPersistent = true;
        }

        public void UpdateTerm(ClassifierTermIndex[] docTerms)
        {
            foreach (var t in docTerms)
            {
                UpdateTerm(t);
            }
        }

        public void UpdateTerm(ClassifierTermIndex docTerm)
        {
            // A term that is not in the cache is not written, and the update is skipped without
            // notice.
            if (this._Terms.ContainsKey(docTerm.Name) == false)
                return;

            // Refreshing LastAccess delays the term's eviction. With database storage, it also
            // makes eviction of this term wait for the next flush.
            docTerm.LastAccess = DateTime.Now;
            TERM_DATA data = new TERM_DATA();
            data.T_NAME = docTerm.Name;
            data.T_CLASS = docTerm.TermClass;
            data.T_DATA = ClassifierTermIndex.ConvertDataToString(docTerm.Statistics);
            _Source.UpdateTerm(data);
        }

        public void AddNewTerm(ClassifierTermIndex docTerm)
        {
            // A new term enters the cache first, then storage, and is then marked persistent so
            // its next change goes through UpdateTerm.
            if (this._Terms.ContainsKey(docTerm.Name) == false)
                AddNewTermToDic(docTerm);
            TERM_DATA data = new TERM_DATA();
            data.T_NAME = docTerm.Name;
            data.T_CLASS = docTerm.TermClass;
            data.T_DATA = ClassifierTermIndex.ConvertDataToString(docTerm.Statistics);
            _Source.AddNewTerm(data);
            docTerm.IsPersistent = true;
        }

        public void DeleteTerm(string sTermName)
        {
            _Terms.Remove(sTermName);
            this._Source.DeleteTerm(sTermName);
        }
        public void DeleteTerm(ClassifierTermIndex[] terms)
        {
            string[] tokens = new string[terms.Length];
            for (int i = 0; i < terms.Length; i++)
                tokens[i] = terms[i].Name;
                
            DeleteTerm(tokens);
        }
        public void DeleteTerm(string[] sTermNames)
        {
            foreach (var sTermName in sTermNames)
                DeleteTerm(sTermName);
        }
        public void DeleteCategory(ClassIndex cat)
        {
            // Terms come from storage's list for this category. A term with a single statistics
            // entry is deleted outright. Otherwise the entry keyed by this category's UID is
            // removed and the term is written back.
            string[] tokens = _Source.GetTerms(cat).Select(t => t.T_NAME).ToArray();
            var terms = BuildTermList(tokens);
            foreach (ClassifierTermIndex term in terms)
            {
                if (term.Statistics.Count == 1)
                    this.DeleteTerm(term.Name);
                else
                {
                    term.Statistics.Remove(ClassIndex.BuildCategoryUID(cat.DomainID, cat.ID));
                    this.UpdateTerm(term);
                }
            }
            // The category leaves the cache and storage only after its terms are handled.
            this._Categories.Remove(ClassIndex.BuildCategoryUID(cat));
            this._Source.DeleteCategory(cat);
        }
        public ClassIndex GetCategory(string sCatName)
        {
            // Exact, case-sensitive name match within the current domain; returns null when none
            // matches.
            return _Categories.Values.FirstOrDefault(c => c.DomainID == Domain.DomainID && c.Name == sCatName);
        }

        public ClassIndex GetCategory(int iDomainID, int iCatID)
        {
            ClassIndex category = null;
            if(_Categories.TryGetValue(ClassIndex.BuildCategoryUID(iDomainID,iCatID),out category))
            {
                return category;
            }
            return null;
        }

        public string[] BuildSuportTermProjection(string[] singleDocTerms, int iMinInstanceCount, bool bBuildCatPowerSet, bool bMatchByTermClass = false)
        {
            return BuildSuportTermProjection(singleDocTerms, Categories.Values.ToArray<ClassIndex>(), iMinInstanceCount,bBuildCatPowerSet,bMatchByTermClass);
        }
        public string[] BuildSuportTermProjection(string[] singleDocTerms, ClassIndex[] categories,  int iMinInstanceCount, bool bBuildCatPowerSet, bool bMatchByTermClass = false)
        {
            HashSet<string> supportTerms = new HashSet<string>();
            foreach (var curCat in categories)
            {
                // Categories with fewer than iMinInstanceCount documents contribute nothing;
                // CreateDataInstance passes 2. The union of matches is returned in HashSet order.
                if (curCat.DocCount == 0 || curCat.DocCount < iMinInstanceCount)
                    continue;
                string[] supportTokens = curCat.GetMatchedSupportTerms(singleDocTerms,bBuildCatPowerSet,bMatchByTermClass);
                foreach (string supportToken in supportTokens)
                {
                    if (supportTerms.Contains(supportToken) == false)
                        supportTerms.Add(supportToken);
                }
            }
            return supportTerms.ToArray<string>();
        }


        public ClassifierTermIndex BuildTerm(string slDocTokens, bool bFuzzyTermMatch = false)
        {
            ClassifierTermIndex result = null;
            // BuildTermList returns exactly one entry for a single token, whether found or newly
            // created.
            List<ClassifierTermIndex> lstBuild = BuildTermList(new string[] { slDocTokens }, bFuzzyTermMatch);
            if(lstBuild.Count == 1)
                result = lstBuild[0];
            return result;
        }

        public List<ClassifierTermIndex> BuildTermList(string[] slDocTokens, bool bFuzzyTermMatch = false)
        {
            Dictionary<string, ClassifierTermIndex > doctermDictionary = new Dictionary<string,ClassifierTermIndex>();
            _Source.Open();
            foreach (string token in slDocTokens)
            {
                // Repeated tokens resolve only once. A token with no term, or one not cached when
                // bFuzzyTermMatch is true, gets a new term object that is neither cached nor
                // stored. The result follows the dictionary's order.
                if (!doctermDictionary.ContainsKey(token))
                {
                    ClassifierTermIndex term = FindTerm(token, bFuzzyTermMatch);
                    if (term == null)
                        term = new ClassifierTermIndex(token);
                    if (!doctermDictionary.ContainsKey(term.Name))
                        doctermDictionary.Add(term.Name, term);
                }
            }     
            _Source.Close();
            return new List<ClassifierTermIndex>(doctermDictionary.Values);
        }
    }
}
