/*
 * Keeps classifier terms, categories and domains in memory behind IClassifierStorage. Each term is
 * a name mapped to a statistic string, and its term class is held in a second dictionary. The
 * TERM_DATA overloads join the two through ToTermData. Open, Close and the connection pool calls
 * do nothing, and IsOpen always returns true, so callers need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using common_cs.Classification.BasicClassifier;

namespace common_cs.Classification {
    /// <summary>
    /// Hält die Objektdaten in ein einer kompakten Datenstruktur im Speicher vor.
    /// </summary>
    public class ClassifierStorageMemory : IClassifierStorage {
        
        #region ClassifierIndexesStoriageContext Members

        public void Open() {
        }

        public void Close() {
        }

        /// <summary>
        /// Term name to statistic string; GetTerms(ClassIndex) searches this text to find a
        /// category's terms.
        /// </summary>
        Dictionary<string, string> _Terme = new Dictionary<string, string>();
        Dictionary<int, ClassIndex> _Categories = new Dictionary<int, ClassIndex>();
        List<Domain> _Domains = new List<Domain>();
        int _NextDomainID = 0;

        /// <summary>Term class of each term (TERM_DATA.T_CLASS), beside its statistic string.</summary>
        Dictionary<string, string> _TermClasses = new Dictionary<string, string>();

        /// <summary>
        /// The rows the classifier index exchanges (TERM_DATA) over the same string values; null
        /// for an unknown term.
        /// </summary>
        TERM_DATA IClassifierStorage.GetTerm(string sTermName) {
            string sValue = GetTerm(sTermName);
            return sValue == null ? null : ToTermData(sTermName, sValue);
        }

        /// <summary>
        /// A term is returned only if it has both a class entry and a statistic string, so a class
        /// entry left without a string is skipped.
        /// </summary>
        public TERM_DATA[] GetTerms(string sTermClass) {
            return _TermClasses.Where(t => t.Value == sTermClass && _Terme.ContainsKey(t.Key)).Select(t => ToTermData(t.Key, _Terme[t.Key])).ToArray();
        }

        TERM_DATA[] IClassifierStorage.GetTerms(ClassIndex cat) {
            // Every name here comes from _Terme, so the indexer lookup finds it.
            return GetTerms(cat).Select(t => ToTermData(t, _Terme[t])).ToArray();
        }

        public void UpdateTerm(TERM_DATA term) {
            UpdateTerm(term.T_NAME, term.T_DATA);
            _TermClasses[term.T_NAME] = term.T_CLASS;
        }

        public void AddNewTerm(TERM_DATA term) {
            AddNewTerm(term.T_NAME, term.T_DATA);
            // AddNewTerm(string, string) throws on a duplicate name before this line runs, so the
            // stored class is left unchanged.
            _TermClasses[term.T_NAME] = term.T_CLASS;
        }

        TERM_DATA ToTermData(string sTermName, string sValue) {
            string sClass;
            // A term with no class entry gets a null T_CLASS.
            _TermClasses.TryGetValue(sTermName, out sClass);
            return new TERM_DATA { T_NAME = sTermName, T_CLASS = sClass, T_DATA = sValue };
        }

        public string GetTerm(string sTermName) {
            string sValue = null;
            _Terme.TryGetValue(sTermName, out sValue);
            return sValue;
        }


        public void UpdateTerm( string sTermName, string sValue) {
            _Terme[sTermName] = sValue;
        }

        public void AddNewTerm(string sTermName, string sValue) {
            // Dictionary.Add throws ArgumentException for a name that is already present, whereas
            // UpdateTerm overwrites it.
            _Terme.Add(sTermName, sValue);
        }

        public List<ClassIndex> GetCategories(int domainID) {
            // domainID is ignored, so every stored category is returned.
            return _Categories.Values.ToList();
        }

        public void UpdateCategory(ClassIndex cat) {
            _Categories[cat.ID] = cat;
        }

        /// <summary>
        /// A new ID, one above the highest existing key, is given only when the incoming ID is not a key yet.
        /// </summary>
        public void AddNewCategory(ClassIndex cat) {
            if (!_Categories.ContainsKey(cat.ID)) {
                // For example, keys {0, 3} give the new category ID 4, and an empty store gives 0.
                cat.ID = _Categories.Count == 0 ? 0 : _Categories.Keys.Max() + 1;
                _Categories.Add(cat.ID, cat);
            }
        }        

        public Domain GetDomain(string sDomainName) {
            return _Domains.Find(d => d.Name == sDomainName);
        }

        public void AddNewDomain(string sDomainName) {
            if (_Domains.Find(d => d.Name == sDomainName) == null) {
                // Domain IDs come from a running counter, so an ID is never given twice.
                _Domains.Add(new Domain(sDomainName, _NextDomainID++));
            }
        }

        public string[] GetTerms(ClassIndex cat) {
            List<string> lst = new List<string>();
            foreach (var term in _Terme) {
                // The pattern needs the exact text, for example "D:1 C:2 N:" for domain 1 and
                // category 2.
                if (term.Value.Contains(string.Format("D:{0} C:{1} N:", cat.DomainID, cat.ID))) {
                    lst.Add(term.Key);
                }
            }
            return lst.ToArray();
        }

        public void DeleteTerm(string sTermName) {
            // Both dictionaries are cleared, and removing a missing name does nothing.
            _Terme.Remove(sTermName);
            _TermClasses.Remove(sTermName);
        }

        public void DeleteDomain(string sDomainName) {
            _Domains.RemoveAll(d => d.Name == sDomainName);
        }

        public void DeleteCategory(ClassIndex cat) {
            // Only the category entry is removed; terms whose strings refer to it stay in _Terme.
            _Categories.Remove(cat.ID);
        }

        #endregion

        #region IClassifierIndexStorage Members
        /// <summary>
        ///     ist standardmäßig geöffnet
        /// </summary>
        public bool IsOpen() {
            // Because this is always true, the Bernoulli branch in Classifier never calls Open on
            // this storage.
            return true;
        }

        public void OpenConnectionPool() {
        }

        public void CloseConnectionPool() {
        }

        #endregion
    }
}
