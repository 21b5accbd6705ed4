/*
 * Holds one term's per-category statistics, keyed by the category UID built from domain and
 * category ID. Each statistic counts the term's documents in a category and keeps running variance
 * states for the term's numeric attributes. UpdateCatStatistic creates entries on first use and
 * feeds new values in, while the getters report missing categories as zero or as an empty
 * statistic. ConvertDataToString and ConvertDataFromString turn the dictionary into and out of a
 * space-separated text form, so the two must keep the same token layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using common_cs;
using common_cs.Classification.BasicClassifier;

namespace common_cs.Classification {
    /// <summary>
    /// Einzelner Term im Index für die statistische Klassifikation.
    /// </summary>
    public class ClassifierTermIndex {

        #region characteristics

        string _sName;
        string _sTermClass;
        bool _bIsPersistent;
        bool _bIsDirty;
        DateTime _LastAccess;
        public string Name { get { return _sName; } set { _sName = value; } }

        public string TermClass { get { return _sTermClass; } set { _sTermClass = value; } }

        public bool IsPersistent { get { return _bIsPersistent; } set { _bIsPersistent = value; } }


        public bool IsDirty { get { return _bIsDirty; } set { _bIsDirty = value; } }


        public DateTime LastAccess { get { return _LastAccess; } set { _LastAccess = value; } }
        #endregion

        #region compression algoritm for NBC speed optimization

        /// <summary>
        /// Keys come from ClassIndex.BuildCategoryUID, both for lookups and when adding entries.
        /// </summary>
        private Dictionary<string, ClassStatistics> _CategoryStatistics = new Dictionary<string, ClassStatistics>();

        public ClassifierTermIndex(string sTerm) {
            _sName = sTerm;
            _CategoryStatistics = new Dictionary<string, ClassStatistics>();
        }        
        
        /// <summary>
        /// Uses the given dictionary itself, so updates through this term also change the caller's
        /// dictionary.
        /// </summary>
        public ClassifierTermIndex(string sTerm, Dictionary<string, ClassStatistics> statistics) {
            _sName = sTerm;
            _CategoryStatistics = statistics;
        }

        public Dictionary<string, ClassStatistics> Statistics {
            get { return _CategoryStatistics; }
            set { _CategoryStatistics = value; }
        }

        public ClassStatistics GetClassStatistic(ClassIndex cat) {
            // A missing entry yields a fresh ClassStatistics that is not stored, with count 0 and
            // no numeric attributes.
            ClassStatistics data = GetCategory(cat.DomainID, cat.ID);
            if(data == null) {
                data = new ClassStatistics();
            }

            return data;
        }

        /// <summary>
        /// Gibt die Anzahl der Dokumente für den Term in einer bestimmten Kategorie zurück.
        /// </summary>
        public int GetInCategoryDocCount(ClassIndex cat) {

            ClassStatistics statistic = GetCategory(cat.DomainID, cat.ID);
            if (statistic == null) {
                return 0;
            }

            return statistic.iDocCount;
        }

        private ClassStatistics GetCategory(int iDomainID, int iCategoryID) {
            ClassStatistics data;
            if (_CategoryStatistics.TryGetValue(ClassIndex.BuildCategoryUID(iDomainID, iCategoryID), out data)) {
                return data;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Sums counts for the other categories of the same domain only; categories in other
        /// domains are not counted.
        /// </summary>
        public int GetNotInCategoryDocCount(ClassIndex cat) {
            int iNotCatDocCount = 0;
            foreach (ClassStatistics statistic in _CategoryStatistics.Values) {
                if (statistic.iDomainID == cat.DomainID && statistic.iCategoryID != cat.ID) {
                    iNotCatDocCount += statistic.iDocCount;
                }
            }

            return iNotCatDocCount;
        }

        public  void UpdateCatStatistic(ClassIndex cat, int iDeltaCount, NumericAttribute[] numericAttributes) {

            ClassStatistics data = GetCategory(cat.DomainID, cat.ID);
            if (data == null) {
                data = new ClassStatistics();
                data.iCategoryID = cat.ID;
                data.iDomainID = cat.DomainID;
                data.iDocCount = 0;
                data.dSupport = 0;
                // The entry is stored before the count is changed, so even a zero or negative
                // delta leaves a stored entry.
                _CategoryStatistics.Add(BuildCategoryUID(data), data);
            }

            data.iDocCount += iDeltaCount;

            if (numericAttributes != null) {
                // Attribute states are allocated on the first update that brings values, sized to
                // that update.
                if (data.numericAttributes == null || data.numericAttributes.Length == 0) {
                    data.numericAttributes = new RunningVarianceState[numericAttributes.Length];
                } 
                // Values are pushed only when their number matches the stored states; an update
                // with a different number still changes the count but adds no values.
                if (data.numericAttributes.Length == numericAttributes.Length) {
                    for (int i = 0; i < numericAttributes.Length; i++) {
                        if(data.numericAttributes[i] == null) {
                            data.numericAttributes[i] = new RunningVarianceState(false, 0, 0, 0);
                        }

                        data.numericAttributes[i].Push(numericAttributes[i].Value);
                    }
                }
            }
        }
        
        public void UpdateCatStatistic(ClassIndex cat) {
           UpdateCatStatistic(cat, 1, null);
        }

        #endregion
        
        #region compression methods of ClassIndex data, serialization and deserialisation consider format changes!

        public static string ConvertDataToString(Dictionary<string, ClassStatistics> statistics) {
            string dataText = "";
            
            foreach (var data in statistics.Values) {
                  // Each category is written as "D:domain C:category N:count" followed by its
                  // attribute strings, with spaces between tokens.
                  dataText += string.Format("D:{0} C:{1} N:{2} ", data.iDomainID, data.iCategoryID, data.iDocCount);
                  if(data.numericAttributes != null) {
                      
                      for(int i = 0; i < data.numericAttributes.Length; i++) {
                          dataText += data.numericAttributes[i].GetDataAsString() + " ";
                      }
                  }

            }
            return dataText.TrimEnd(' ');
        }

        public static string BuildCategoryUID(ClassStatistics cs) {
            return ClassIndex.BuildCategoryUID(cs.iDomainID, cs.iCategoryID);
        }


        public static Dictionary<string, ClassStatistics> ConvertDataFromString( string sValue) {
            // Splitting on "D:" yields one chunk per category, so parts[0] below is the bare
            // domain ID, e.g. "1 C:4 N:7" gives domain 1, category 4, count 7.
            string[] categories = sValue.Trim().Split(new string[] { "D:"} , StringSplitOptions.RemoveEmptyEntries );
            Dictionary<string, ClassStatistics> statistics = new Dictionary<string, ClassStatistics>();
            for (int i = 0; i < categories.Length; i++) {
                var category = categories[i];
                if (string.IsNullOrEmpty(category)) {
                    break;
                }
                string[] parts = category.Trim().Split(' ');

                ClassStatistics statistic = new ClassStatistics();
                statistic.iDomainID = Convert.ToInt32(parts[0]);
                statistic.iCategoryID = Convert.ToInt32(parts[1].Replace("C:", ""));
                statistic.iDocCount = Convert.ToInt32(parts[2].Replace("N:", ""));

                if(parts.Length > 3) {
                    List<RunningVarianceState> numericAttributes = new List<RunningVarianceState>();
                    // Reads the attribute tokens in groups of three, one RunningVarianceState
                    // each, so every attribute string written by GetDataAsString must consist of
                    // exactly three space-separated tokens.
                    for(int j = 3; j < parts.Length; j+=3) {
                        string[] variableInfoParts = new string[3];
                        Array.Copy(parts, j, variableInfoParts, 0, 3);
                        RunningVarianceState num = new RunningVarianceState(false, 0, 0, 0);
                        num.SetDataFromString(variableInfoParts);
                        numericAttributes.Add(num);
                    }
                    statistic.numericAttributes = numericAttributes.ToArray();
                }

                // Dictionary.Add throws if two chunks carry the same domain and category.
                statistics.Add(ClassifierTermIndex.BuildCategoryUID(statistic), statistic);

            }

            return statistics;
        }


        #endregion
    }

    #region Classification internal Datastructs

    /// <summary>
    /// Per-category statistics of one term: document count and one running variance state per
    /// numeric attribute, empty by default.
    /// </summary>
    public class ClassStatistics {
        public int iDomainID;
        public int iCategoryID;
        public int iDocCount;
        public double dSupport;
        public RunningVarianceState[] numericAttributes = new RunningVarianceState[0];
    }
    #endregion
}
