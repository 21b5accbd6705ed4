using System;
using System.Collections.Generic;
using System.Linq;
using common_cs.Classification.BasicClassifier;


namespace common_cs.Classification {
    /// <summary>
    /// Statistisch basierter Bayes Klassifikator, bei dem einer oder mehrere Begriffe als Klassifikationsmerkmal verwendet werden können.
    /// </summary>    
    public class Classifier {

        public static double STD_LAPLACE_CONST = 0.1;

        public enum EstimatorType { 
            Multinomial = 0,
            Bernoulli = 1,   // verwendet zwar Bernoulli Schätzung, wendet sie aber nur auf die Support Terms an --> Modifizierte Bernoulli Schätzung
            Odds,
            SVM,
            // Added for callers: own values, not aliases (Enum.ToString under Mono picks either name of a
            // shared value).
            Frequency
        }
        private const double NAGATIVE_MIN_VALUE = double.MinValue;

        #region Public Functions

        /// <summary>
        /// Erstellt eine Klassifizierung über dem Naiven Bayes Ansatz.
        /// </summary>
        public static ClassifyResult Classify(ClassifierDataInstance dataInstance, ClassifierIndex index, CClassifierSettings settings) {

            return Classifier.Classify(dataInstance, index, settings.EstimatorType, STD_LAPLACE_CONST, settings.MinInstanceCount, settings.InclApriProb, settings.UseOnlyWithTCondition, settings.MinSupportTValue);
        }


        /// <summary>
        /// Berechnet den Klassen Support über dem Naiven Bayes Ansatz.
        /// </summary>
        public static ClassSupport[] ComputeClassSupport(ClassifierDataInstance dataInstance, ClassifierIndex index, CClassifierSettings settings) {

            return Classifier.ComputeClassSupport(dataInstance, index, settings.EstimatorType, STD_LAPLACE_CONST, settings.MinInstanceCount, settings.InclApriProb, settings.UseOnlyWithTCondition, settings.MinSupportTValue);
        }


        public static ClassSupport[] ComputeClassSupport(BasicClassifier.ClassifierDataInstance dataInstance, ClassifierIndex index, EstimatorType type, double dLaplaceConst, int iMinInstanceCount, bool bInclApriProb, bool bUseOnlyWithTConditions, double dMinTSupportValue, bool bUseFuzzyTSupportMatch = true) {
            // Only estimator, Laplace constant, prior flag and minimum instance count affect the
            // support; the support-term parameters are used only by Classify.
            return Classifier.ComputeClassSupport(dataInstance, index, type, dLaplaceConst, bInclApriProb, iMinInstanceCount);
        }

        /// <summary>
        /// Erstellt eine Klassifizierung über dem Naiven Bayes Ansatz.
        /// </summary>
        public static ClassifyResult Classify(ClassifierDataInstance dataInstance, ClassifierIndex index, EstimatorType type, double dLaplaceConst, int iMinInstanceCount, bool bInclApriProb, bool bUseOnlyWithTConditions, double dMinTSupportValue, bool bUseFuzzyTSupportMatch = true) {

            ClassSupport[] supportResult = ComputeClassSupport(dataInstance, index, type, dLaplaceConst, bInclApriProb, iMinInstanceCount);
            return Classifier.Classify(supportResult, dataInstance, index, iMinInstanceCount, bUseOnlyWithTConditions, dMinTSupportValue, bUseFuzzyTSupportMatch);
        }

        /// <summary>
        /// Berechnet den Klassen Support für alle Kategorien, in denen die Terme des Dokuments vorkommen.
        /// </summary>
        public static ClassSupport[] ComputeClassSupport(ClassifierDataInstance dataInstance, ClassifierIndex index, EstimatorType type, double dLaplaceConst, bool bInclApriProb = false, int iMinInstanceCount = 3) {
            ClassIndex[] categories = index.GetTermsIncludedClasses(dataInstance.ClassifyTerms.Values.ToArray<ClassifierDataInstanceTerm>());
            return Classifier.ComputeClassSupport(categories, dataInstance.ClassifyTerms, index, type, dLaplaceConst, bInclApriProb, iMinInstanceCount);
        }

        #endregion
        

        /// <summary>
        /// Berechnet die Verteilung der Themenwahrscheinlichkeit für ein Dokument. 
        /// </summary>
        public static ClassSupport[] ComputeClassSupport(ClassIndex[] categories, Dictionary<string, ClassifierDataInstanceTerm> dicDocTerms, ClassifierIndex index, EstimatorType type, double dLaplaceConst, bool bInclApriProb, int iMinInstanceCount) {
            // No terms or no candidate categories gives an empty result, which Classify reports as
            // unsuccessful.
            if(dicDocTerms.Count == 0 || categories.Length == 0) {
                return new ClassSupport[0];
            }

            ClassifierDataInstanceTerm[] docTerms = dicDocTerms.Values.ToArray<ClassifierDataInstanceTerm>();

            double[] dP_Cat_Abs_Log = new double[categories.Length];

            // Grundlage http://nlp.stanford.edu/IR-book/html/htmledition/bernoulli-naive-bayes-text-classification-1.html
            // angenommene Anzahl der Terme und deren Standardwahrscheinlichkeit für die Bernoulli Schätzung
            int iAssumedTermCount = 10;
            double dP_Default = 1d / iAssumedTermCount;
            // Default odds for the assumed terms: multiplier 1.0/(10-1) ≈ 0.111, so
            // 0.1/(0.111+0.1) ≈ 0.474.
            double dP_Default_Odds = ApplyWeightedOddsEstimator(dP_Default, dP_Default, 10, 1.0);

            double dP_Cat = 0;
            // Für jede Kategorie die Gesamtsupportsumme berechnen und in die Ergebnisliste einfügen.
            for (int iCatIndex = 0; iCatIndex < categories.Length; iCatIndex++) {
                ClassIndex cat = categories[iCatIndex];

                // A priori Wahrscheinlichkeitsverteilung der Kategorien 
                if (bInclApriProb) {
                    // With bInclApriProb a category with no documents gives dP_Cat 0 and Math.Log
                    // gives negative infinity, unless the branch above has already set the
                    // sentinel. An index.DocCount of 0 would give a division by zero.
                    dP_Cat = (double)cat.DocCount / (double)index.DocCount;
                } else {
                    // Math.Log(1) is 0, so the prior adds nothing to the log sum.
                    dP_Cat = 1; //die A priori Wahrscheinlichkeitsverteilung der Kategorien wird auf 1 gesetzt, dann hat sie keinen Einfluss mehr
                }
                double dP_Cat_Terms = 0;
                // Categories with no documents or fewer than iMinInstanceCount get double.MinValue
                // and sort to the bottom; Classify treats a leading value at that level as "no
                // result".
                if (cat.DocCount == 0 || cat.DocCount < iMinInstanceCount) {
                    dP_Cat_Terms = NAGATIVE_MIN_VALUE;
                    
                } else if (type == EstimatorType.Multinomial) { // orginale Multinomial implementation

                    // Linearkombination der Terme nach den Regeln des Naiven Bayes 
                    foreach (var instanceTerm in docTerms) {
                        double dSupport = ComputeClassSupportMultinomial(dLaplaceConst, cat, instanceTerm);
                        dP_Cat_Terms += dSupport;
                    }

                } else if(type == EstimatorType.Odds) { // orginale Odds Ratio Matrix Implementierung                    
                    foreach (var instanceTerm in docTerms) {
                        double dSupport = ComputeClassSupportOdds(index, dLaplaceConst, cat, instanceTerm);
                        dP_Cat_Terms += dSupport;
                    }

                } else if (type == EstimatorType.Bernoulli) {

                    // alle Terme berechnen
                    foreach (var instanceTerm in docTerms) {
                        double dSupport = ComputeClassSupportOdds(index, dLaplaceConst, cat, instanceTerm);
                        dP_Cat_Terms += dSupport;
                    }

                    // FindTerm below reads through index.Source, so the source must be open before
                    // the support-term loop.
                    if (!index.Source.IsOpen()) {
                        index.Source.Open();
                    }
                    // Support Terms, die nicht im Document vorkommen, müssen ebenfalls hinzuaddiert werden.
                    List<string> terms = new List<string>();
                    foreach (var supTerm in cat.SupportTerms) {
                        terms.Add(supTerm.Name);
                    }
                    foreach (var supTerm in terms) {
                        if (!dicDocTerms.ContainsKey(supTerm)) { // wenn der Term nicht im Dokument vorkommt
                            var termIndex = index.FindTerm(supTerm, true);
                            if (termIndex != null) {
                                var instanceTerm = CreateCatDataInstanceTerm(cat, termIndex);
                                double dSupport = ComputeClassSupportOdds(index, dLaplaceConst, cat, instanceTerm);
                                // Here dSupport is already a log value (a non-positive log of
                                // odds/(odds+1) plus the attribute term), so it is turned back
                                // into a probability before the complement is taken.
                                dP_Cat_Terms += Math.Log(1 - Math.Exp(dSupport));
                            }
                        }
                    }

                    // die restlichen angenommenen Terme mit der Standardwahrscheinlichkeit berücksichtigen
                    for (int i = iAssumedTermCount - cat.SupportTerms.Count - 1; i >= 0; i--) {
                        dP_Cat_Terms += Math.Log(1 - dP_Default_Odds);
                    }                    

                } else {
                    throw new Exception("EstimatorType not supported!");
                }

                // Keeps the sentinel exact; adding Math.Log(dP_Cat) to double.MinValue would leave
                // it a finite value that no longer matches the equality checks.
                if (dP_Cat_Terms == NAGATIVE_MIN_VALUE) {
                    // P(terms | Category) = 0
                    dP_Cat_Abs_Log[iCatIndex] = NAGATIVE_MIN_VALUE;
                } else {
                    dP_Cat_Abs_Log[iCatIndex] = Math.Log(dP_Cat) + dP_Cat_Terms;
                }
            }

            // Ergebnisse Sortieren.
            List<ClassSupport> lstClasses = new List<ClassSupport>();

            for (int i = 0; i < dP_Cat_Abs_Log.Length; i++) {
                ClassSupport cs = new ClassSupport();
                // iIndex keeps the position in the categories array, so the entry can be matched
                // back after sorting.
                cs.iIndex = i;
                cs.dP_Cat_Terms_Abs_Log = dP_Cat_Abs_Log[i];
                cs.category = categories[i];
                lstClasses.Add(cs);
            }

            // The result order depends on ClassSupport's CompareTo; Classify reads index 0 as the
            // best category, so that ordering must put the highest log value first.
            lstClasses.Sort();

            return lstClasses.ToArray();
        }

        public static ClassifierDataInstanceTerm CreateCatDataInstanceTerm(ClassIndex cat, ClassifierTermIndex t) {
            var data = t.GetClassStatistic(cat);
            var numAttributes = new NumericAttribute[data.numericAttributes.Length];
            for (int i = 0; i < data.numericAttributes.Length; i++) {
                var num = data.numericAttributes[i];
                double dValue = num.Mean();
                numAttributes[i] = new NumericAttribute(dValue);
            }
            var catTerm = new ClassifierDataInstanceTerm(t.Name, t, null, true, true, numAttributes);
            return catTerm;
        }


        /// <summary>
        ///     Berechnet den Klassen Support eines Terms nach dem gewichteten Odds Ratio.
        /// </summary>
        public static double ComputeClassSupportOdds(ClassifierIndex index, double dLaplaceConst, ClassIndex cat, ClassifierDataInstanceTerm instanceTerm) {
            
            var tIndex = instanceTerm.TermIndex;
            ClassStatistics data = tIndex.GetClassStatistic(cat);

            // Denominator adds 2·Laplace + 1 to the category document count: with 0.1 and 9 docs
            // it is 10.2, so a term in 4 docs gives (4 + 0.1) / 10.2 ≈ 0.402.
            var dP_Term_Cat = ApplyMultinomialEstimator((double)data.iDocCount, (double)cat.DocCount + (2 * dLaplaceConst) + 1, dLaplaceConst);

            // Same smoothing against the documents outside the category within the domain, so an
            // unseen term never gives zero.
            var dP_Term_NotCat = ApplyMultinomialEstimator((double)tIndex.GetNotInCategoryDocCount(cat), (double)index.DocCount - cat.DocCount + (2 * dLaplaceConst) + 1, dLaplaceConst);

            // Odds become a probability through odds/(odds+1); the log of that is always below
            // zero, so each term lowers the score.
            double dWeightedOdds = ApplyWeightedOddsEstimator(dP_Term_Cat, dP_Term_NotCat, 10, (1.0 / 1.0));
            var dP_Term_Cat_log = Math.Log(dWeightedOdds / (dWeightedOdds + 1));

            // The log density of the term's numeric attributes relative to the category's running
            // statistics is added to the term score.
            double dCorrelationSupportValue = ComputeNummericAttributeCorrelation(instanceTerm.NumericAttributes, data.numericAttributes);
            return dP_Term_Cat_log + dCorrelationSupportValue;
        }

        /// <summary>
        ///  Berechnet den Klassen Support eines Terms nach dem Multinomial Modell.
        /// </summary>
        public static double ComputeClassSupportMultinomial(double dLaplaceConst, ClassIndex cat, ClassifierDataInstanceTerm instanceTerm) {
            ClassStatistics data = instanceTerm.TermIndex.GetClassStatistic(cat);

            double dP_Term_Cat = ApplyMultinomialEstimator((double)data.iDocCount, (double)cat.DocCount + (2 * dLaplaceConst) + 1, dLaplaceConst);

            double dCorrelationSupportValue = ComputeNummericAttributeCorrelation(instanceTerm.NumericAttributes, data.numericAttributes);

            // A term never seen in the category still gets Laplace mass, so the log is finite
            // whenever the Laplace constant is above zero.
            return Math.Log(dP_Term_Cat) + dCorrelationSupportValue;
        }



        private static double ComputeNummericAttributeCorrelation(NumericAttribute[] docTermNumAttributes, RunningVarianceState[] catTermNumAttributes) {
            double dCorrelationSupportValue = 0;
            // Indexing assumes the category array is at least as long as the document array; the
            // loop runs over the document's attributes.
            if (docTermNumAttributes != null && docTermNumAttributes.Length != 0 && catTermNumAttributes != null && catTermNumAttributes.Length != 0) {

                for (int i = 0; i < docTermNumAttributes.Length; i++) {
                    double dDensity = NormalDistributionClass.NormalDensityNrm(docTermNumAttributes[i].Value, catTermNumAttributes[i].Mean(), catTermNumAttributes[i].StandardDeviation());
                    // Clamping to 0.0001 caps the penalty at about log(0.0001) ≈ -9.21 per
                    // attribute and avoids the log of 0.
                    if (dDensity <= 0) {
                        dDensity = 0.0001;
                    }
                    dCorrelationSupportValue += Math.Log(dDensity);
                }
            }

            return dCorrelationSupportValue;
        }
        /// <summary>
        /// Führt eine Klassifikation durch.
        /// </summary>
        public static ClassifyResult Classify(ClassSupport[] supportResult, ClassifierDataInstance dataInstance, ClassifierIndex tIndex, int iMinInstanceCount, bool bEnableSupportTermMatch, double dMinGlobalSupportTermValue, bool bEnableFuzzyTermSupportMatch = true, int iTopCategoryRankingCount = 1 ) {
            List<ClassSupport> lstClasses = new List<ClassSupport>(supportResult);

            // A first entry at the sentinel means no category got a usable score.
            if (lstClasses.Count <= 0 || lstClasses[0].dP_Cat_Terms_Abs_Log <= NAGATIVE_MIN_VALUE) { // Negative wert wenn die Termsumme 0 ist!
                return new ClassifyResult(false, lstClasses);
            }

            // Minimalwert der Ergebnisse bestimmen
            double dMin = double.MaxValue;
            // The loop stops as soon as a sentinel value is found, since nothing can lie below it.
            foreach (ClassSupport cs in supportResult) {
                dMin = Math.Min(cs.dP_Cat_Terms_Abs_Log, dMin);
                if (dMin <= NAGATIVE_MIN_VALUE) {
                    break;
                }
            }

            bool bResult = false;
            int iLimit =  Math.Min(iTopCategoryRankingCount, lstClasses.Count); // top choices
            // Only the top iTopCategoryRankingCount entries are tried, one by default; the first
            // that meets the criteria ends the loop.
            for (int i = 0; i < iLimit && !bResult; i++) {
                // Entries are skipped once their score falls below the lowest score found.
                if(lstClasses[i].dP_Cat_Terms_Abs_Log < dMin) {
                    break;
                }
                ClassIndex cat = lstClasses[i].category;
                
                // notwendiges Kriterium, dass Kategorien, die zu wenig Dokumente zur Verfügung gestellt haben, nicht gewinnen können.
                if (cat.DocCount >= iMinInstanceCount) {

                    // zusätzliches notwendiges Kriterium, dass jede gewinnende Kategorie ihr Ziel erreicht hat oder wahrscheinlich erreicht.                
                    if (bEnableSupportTermMatch) {                                               
                        if (cat.SupportTerms.Count > 0) {
                            // Support-term projection is adjusted by statistics only in the
                            // combined term creation mode.
                            bool adjustProjectionUsingStatistics = dataInstance.TermCreationModus == TERM_CREATION_MODUS.SUPPORT_TERM_PROJECTION_COMBINED;
                            ClassifierTermIndex[] docTerms = dataInstance.GetUpdateTermsIndex();
                            double dP_Cat = cat.GetSupportVectorCumulativeDistribution(docTerms, tIndex, adjustProjectionUsingStatistics);
                            if (dP_Cat >= dMinGlobalSupportTermValue) {
                                bResult = true;
                            }
                            Console.WriteLine(dP_Cat);
                        } else { // es gibt nichts anzuzeigen
                            bResult = false;
                        }                        
                    } else {
                        bResult = true;
                    }                                    
                }                                               
            }

            return new ClassifyResult(bResult, lstClasses);
        }

        public static bool CompareSupportTerm(string s, string t) {

            // Allowed edit distance grows with the length of s: 1 up to length 5, 2 from length 6
            // to 11, and so on.
            if(LevenshteinDistance.Compute(s, t) <= 1 + (int)(s.Length / 6)) {
                return true;
            } else {
                return false;
            }

        }


        #region auxillary Methods

        /// <summary>
        /// The caller gives the whole denominator including smoothing.
        /// </summary>
        public static double ApplyMultinomialEstimator(double dMatchCount, double dTotatCount, double dLaplaceConstant) {
            // Laplace-smoothed frequency; the caller puts its own smoothing into dTotatCount.
            return (dMatchCount + dLaplaceConstant) / dTotatCount;
        }

        /// <summary>
        /// Berechung der Support Wahrscheinlichkeit für einen Term nach dem Estimator Odds Formula
        /// </summary>
        public static double ApplyWeightedOddsEstimator(double dP_Term_Cat, double dP_Term_NCat, double dMaxScaleByP_Term_NCat, double d_maxP_Term_NCat) {
            // Multiplier = d_maxP_Term_NCat/(dMaxScaleByP_Term_NCat - 1); adding it to the
            // denominator limits the ratio to at most dMaxScaleByP_Term_NCat times dP_Term_Cat
            // when the NotCat probability is 0. A scale of 1 would divide by zero.
            var dMulti = d_maxP_Term_NCat / (dMaxScaleByP_Term_NCat - 1);
            return dP_Term_Cat / (dMulti + dP_Term_NCat);
        }
        
        #endregion

    }


}
