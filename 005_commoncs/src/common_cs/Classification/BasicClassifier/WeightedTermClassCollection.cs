using System;
using System.Collections.Generic;

namespace common_cs.Classification.BasicClassifier
{
    /// <summary>
    /// Implementation of a (dynamic) list of WeightedTermClass elements.
    /// as a rule it is a fixed combination in a fuzzy rule set.
    /// e.g. {{[MaxAutor = Schmied].[Cede=GB].[Cede=BY]}}
    /// whereby a term in curly braces denotes a class element.
    /// possible class elements are:
    ///  - WeightedTermClass  type
    ///  - WeightedTermClassCollection type enclosed in curly braces - denotation of a inner set
    /// a combination of term classes are 
    /// - a unique distribution of term classes and a recommended class instance (values of the term class)
    /// - a recommended attribute bundle
    /// - recommended domains with usage weights (an ordinary document can be classified within more than one domains)
    /// a collection of class elements can be define as commutative.
    /// commutative in the context of term classes denotes as unordered product.
    /// e.g. {[MaxAutor = Schmied].[Cede=GB].[Cede=BY]} is eqal to {[Cede=GB].[MaxAutor = Schmied].[Cede=BY]}
    /// in commutative mode a ordering routine arrange logically equal term classes in a defined manner.
    /// therefore term classes can be compared as string on a syntactical level.
    /// </summary>
    public class WeightedTermClassCollection : List<WeightedTermClass>, IWeightedTermClass
    {
        #region Vars
        /// <summary>
        /// Defaults to ordered mode; the constructor always overwrites both defaults.
        /// </summary>
        private bool _bCommutative = false;
        private int _iWeight = 1;
        #endregion
        #region construction
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="terms">WeightedTermClass array</param>
        /// <param name="iWeight">usage weight of all terms</param>
        public WeightedTermClassCollection(WeightedTermClass[] terms, bool bCommutative, int iWeight)
            : base(terms)
        {
            _iWeight = iWeight;
            _bCommutative = bCommutative;
        }

        #endregion

        #region comparer
        /// <summary>
        /// Ordinal order of each element's built value, which fixes one order for logically equal
        /// commutative sets.
        /// </summary>
        private static int CompareByTermClassValue(WeightedTermClass a, WeightedTermClass b)
        {
            return a.TermClassValue.CompareTo(b.TermClassValue);
        }
        #endregion

        #region IWeightedTermClass Members
        
        /// <summary>
        /// returns a compiled class logic
        /// </summary>
        public string TermClassValue
        {
            // Reading this is not side-effect free: in commutative mode it reorders the list
            // itself, so indexes taken before the read may point to other elements afterwards.
            get
            {
                string sValue = "";
                // Without sorting, element order decides the string, and equal unordered sets
                // would not match as strings.
                if (_bCommutative)
                {
                    Sort(CompareByTermClassValue);
                }
                // Values are joined with no separator, so the result is compared only as a whole
                // string; an empty collection gives "".
                foreach (WeightedTermClass w in this)
                {
                    sValue = sValue + w.TermClassValue;
                }
                return sValue;
            }
        }

        /// <summary>
        /// uszaga weight of the whole class
        /// </summary>
        public int Weight
        {
            get
            {
                return _iWeight;
            }
            set
            {
                _iWeight = value;
            }
        }
        /// <summary>
        /// if enabled, a sorting routine will be enabled - for details see this class definition
        /// </summary>
        public bool Commutative
        {
            get
            {
                return _bCommutative;
            }
            set
            {
                _bCommutative = value;
            }
        }
        #endregion
 
    }
}
