/*
 * Splits an array of ClassifierDataInstanceTerm objects into two dictionaries keyed by each term's
 * TermIndex.Name. One holds the terms flagged UseToClassify and the other the terms flagged
 * UseToUpdate. A term flagged for both is placed in both dictionaries as the same object. The
 * creation mode is stored unchanged and only read back. The two Get...TermsIndex methods turn the
 * dictionary values back into their ClassifierTermIndex objects, for callers that need the index
 * list rather than the terms.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace common_cs.Classification.BasicClassifier
{
    public class ClassifierDataInstance
    {
        private TERM_CREATION_MODUS _TermCreationModus;

        private Dictionary<String, ClassifierDataInstanceTerm> _ClassifyTerms;
        private Dictionary<String, ClassifierDataInstanceTerm> _UpdateTerms;

        public ClassifierDataInstance(ClassifierDataInstanceTerm[] dataInstanceTerms, TERM_CREATION_MODUS termCreationModus)
        {
            _TermCreationModus = termCreationModus;
            this._ClassifyTerms = new Dictionary<string, ClassifierDataInstanceTerm>();
            this._UpdateTerms = new Dictionary<string, ClassifierDataInstanceTerm>();
            // Dictionary.Add throws ArgumentException when two terms with an equal TermIndex.Name
            // share a flag, so names must be unique per flag within one input array. An empty
            // array leaves both dictionaries empty.
            foreach (ClassifierDataInstanceTerm term in dataInstanceTerms)
            {
                if (term.UseToClassify == true)
                    this._ClassifyTerms.Add(term.TermIndex.Name, term);
                if (term.UseToUpdate == true)
                    this._UpdateTerms.Add(term.TermIndex.Name, term);
            }
        }

        public TERM_CREATION_MODUS TermCreationModus
        {
            get
            {
                return this._TermCreationModus;
            }
        }

        /// <summary>
        /// Holds the key (Term) value (ClassifierDataInstanceTerm) pair of terms which will be 
        /// needed to include in the classify process (compute support, output class dimensionality
        /// </summary>
        public Dictionary<String, ClassifierDataInstanceTerm> ClassifyTerms
        {
            get
            {
                return this._ClassifyTerms;
            }
        }

        public Dictionary<String, ClassifierDataInstanceTerm> UpdateTerms
        {
            get
            {
                return this._UpdateTerms;
            }
        }

        public ClassifierTermIndex[] GetClassifyTermsIndex()
        {
            return (from t in this._ClassifyTerms.Values select t.TermIndex).ToArray();
        }
        public ClassifierTermIndex[] GetUpdateTermsIndex()
        {
            return (from t in this._UpdateTerms.Values select t.TermIndex).ToArray();
        }

    }
}
