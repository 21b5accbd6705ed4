namespace common_cs.Classification.BasicClassifier
{
    /// <summary>
    /// Implementation of the IWeightedTermClass interface.
    /// each term class has a name and a value. As a rule it is just one instance, but can also be defined as persistent class logic.
    /// e.g. [MaxAutor=Schmied]
    /// In a rule set (represented by a WeightedTermClassCollection) there are many WeightedTermClass elements.
    /// </summary>
    public class WeightedTermClass:IWeightedTermClass
    {
        private int _iWeight;
        private string _sTermClassPattern;
        private string _TermClassName;
        private string _sTerm;

        /// <summary>
        ///  Instantiate a WeightedTermClass element with default ressources.
        /// </summary>
        /// <param name="sTermClassName">name of the term class. For standard instantiations it should match one or more property names of client objects.</param>
        public WeightedTermClass(string sTermClassName, string sTerm)
        {
            Initialize(sTermClassName, sTerm, 1, null);
        }

        /// <summary>
        /// Instantiate a WeightedTermClass element with user defined usage weight
        /// </summary>
        public WeightedTermClass(string sTermClassName, string sTerm, int iWeight)
        {
            Initialize(sTermClassName, sTerm, iWeight, null);
        }

        /// <summary>
        /// Instantiate a WeightedTermClass element with persistent class logic.
        /// </summary>
        public WeightedTermClass(string sTermClassName, string sTerm, int iWeight, string sTermClassPattern)
        {
            Initialize(sTermClassName, sTerm, iWeight, sTermClassPattern);
        }

        /// <summary>
        /// Shared by all constructors; the single-term constructor passes weight 1 and no pattern.
        /// </summary>
        private void Initialize(string sTermClassName, string sTerm, int iWeight, string sTermClassPattern)
        {
            _TermClassName = sTermClassName;
            _sTerm = sTerm;
            _iWeight = iWeight;
            _sTermClassPattern = sTermClassPattern;

            // A null or empty pattern falls back to "([{0}]={1})", so TermClassValue always has a
            // format to apply. Example: name "Cede", term "GB" gives "([Cede]=GB)".
            if (string.IsNullOrEmpty(_sTermClassPattern))
            {
                _sTermClassPattern = "([{0}]={1})";
            }
            
        }


        #region IWeightedTermClass Members

        public int Weight
        {
            get { return _iWeight; }
            set { _iWeight = value; }
        }

        /// <summary>
        /// Setting this directly skips the empty-pattern fallback; a null or malformed pattern
        /// makes TermClassValue throw on read.
        /// </summary>
        public string TermClassPattern
        {
            get { return _sTermClassPattern; }
            set { _sTermClassPattern = value; }
        }

        /// <summary>
        /// Built on every read, with {0} as the class name and {1} as the term, so later changes to
        /// either show up at once.
        /// </summary>
        public string TermClassValue
        {
            get { return string.Format(_sTermClassPattern, _TermClassName, _sTerm); }
        }

        public string TermClassName
        {
            get { return _TermClassName; }
            set { _TermClassName = value; }
        }

        public string Term
        {
            get { return _sTerm; }
            set { _sTerm = value; }
        }
        
        #endregion
    }
}
