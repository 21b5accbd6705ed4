using System;

namespace common_cs.Classification.BasicClassifier
{
    /// <summary>
    /// One term of a data instance, with its index entry and flags saying whether it takes part in
    /// classifying, in training, or both.
    /// </summary>
    public class ClassifierDataInstanceTerm
    {
        private string _TermClass; //holds the term as a textual name or an interval name, according to TERM_CREATION_MODUS
        private String _Term;
        private ClassifierTermIndex _TermIndex;
        private bool _UseToClassify = true;
        private bool _UseToUpdate;
        private NumericAttribute[] _NumericAttributes; //just stored for additional by the Classifier to be updated


        /// <summary>
        /// By default a term is used both to classify and to update.
        /// </summary>
        public ClassifierDataInstanceTerm(string sTerm, ClassifierTermIndex ti, string sTermClass = null, bool useToUpdate = true, bool useToClassify = true, NumericAttribute[] numericAttributes = null)
        {
            _Term = sTerm;
            _TermClass = sTermClass;
            _TermIndex = ti;
            _NumericAttributes = numericAttributes;
            _UseToClassify = useToClassify;
            _UseToUpdate = useToUpdate;
        }
        public string TermClass
        {
            get
            {
                return this._TermClass;
            }
        }
        public string Term
        {
            get
            {
                return this._Term;
            }
        }
        public ClassifierTermIndex TermIndex
        {
            get
            {
                return this._TermIndex;
            }
            set
            {
                _TermIndex = value;
            }
        }

        /// <summary>
        /// Term is included for class support computation
        /// </summary>
        public bool UseToClassify
        {
            get
            {
                return this._UseToClassify;
            }
            set
            {
                this._UseToClassify = value;
            }
        }

        /// <summary>
        /// Term is included in the training inside a domain
        /// </summary>
        public bool UseToUpdate
        {
            get
            {
                return this._UseToUpdate;
            }
            set
            {
                this._UseToUpdate = value;
            }
        }

        public NumericAttribute[] NumericAttributes
        {
            get
            {
                return this._NumericAttributes;
            }
            set
            {
                this._NumericAttributes = value;
            }
        }
    }
}
