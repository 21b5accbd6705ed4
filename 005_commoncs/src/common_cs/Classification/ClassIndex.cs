/*
 * Represents a classification category together with its support terms, and scores how strongly a
 * document's terms overlap those support terms. RecomputeSupportTermCount sums the in-category
 * document counts of all support terms, or of their power-set combinations, into a denominator.
 * ComputeSupportTermCorrelation divides the count a document matches by that denominator.
 * UpdateSupportTermStatistic pushes that ratio into a running variance state, and
 * GetSupportVectorCumulativeDistribution later scores a new document's ratio against it.
 * SupportTermIndex holds one weighted support term and its space-separated text form, while
 * ClassSupport and ClassifyResult carry ranked category scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace common_cs.Classification
{
	public class ClassIndex
	{
		private string sName;
		private int iCatID;
		private int iDomainID;
		private int iDocCount;

		private bool _bIsPersistent;
		/// <summary>
		/// Denominator of the correlation ratio. It stays 0 until RecomputeSupportTermCount runs,
		/// and while it is not positive, both scoring and statistic updates do nothing.
		/// </summary>
		private double _dSupportVectorDocCount;

		/// <summary>
		/// ClassifierIndex uses this as the support-term limit whenever it is given -1 as the
		/// maximum.
		/// </summary>
		private int _MaxSupportTCount = 3;
		private double _MinSupportTValue = 0.99;
		private RunningVarianceState _SupportVectorRunningVarianceState = new RunningVarianceState(true, 0, 0, 0);
		/// <summary>
		/// ClassifierIndex refills this list and sorts it with SupportTermIndex.CompareTo, so the
		/// highest Support comes first and the last entry is the weakest.
		/// </summary>
		private List<SupportTermIndex> _SupportTerm = new List<SupportTermIndex>();

		public string Name { get { return this.sName; } set { this.sName = value; } }
		public int ID { get { return this.iCatID; } set { this.iCatID = value; } }
		public int DomainID { get { return this.iDomainID; } set { this.iDomainID = value; } }
		public int DocCount { get { return this.iDocCount; } set { this.iDocCount = value; } }

		public bool IsPersistent { get { return _bIsPersistent; } set { _bIsPersistent = value; } }

		public int MaxSupportTCount { get { return _MaxSupportTCount; } set { _MaxSupportTCount = value; } }
		public double MinSupportTValue { get { return _MinSupportTValue; } set { _MinSupportTValue = value; } }
		public double SupportVectorDocCount { get { return _dSupportVectorDocCount; } set { _dSupportVectorDocCount = value; } }
		public RunningVarianceState SupportVectorRunningVarianceState { get { return _SupportVectorRunningVarianceState; } set { _SupportVectorRunningVarianceState = value; } }

		public List<SupportTermIndex> SupportTerms { get { return _SupportTerm; } set { _SupportTerm = value; } }

		public double GetSupportVectorCumulativeDistribution(ClassifierTermIndex[] docTerms, ClassifierIndex tIndex, bool bCombineTerms)
		{
			// The negated test also returns 0 when the count is NaN, not only when it is 0 or
			// negative.
			if (!(_dSupportVectorDocCount > 0))
				return 0;
			double dTermsCorrelation = ComputeSupportTermCorrelation(docTerms, tIndex, bCombineTerms);
			double dStatisticSupportVectorMean = _SupportVectorRunningVarianceState.Mean();
			double dStatisticSupportVectorStdDev = _SupportVectorRunningVarianceState.StandardDeviation();

			// No matched support term means no overlap, so the score is 0 without consulting the
			// distribution.
			if (dTermsCorrelation == 0)
				return 0;
			// A ratio of 1 means the document matched terms worth the whole denominator. When the
			// recorded mean equals this ratio with zero spread, there is no distribution to
			// evaluate. Both cases score 1.
			if (dTermsCorrelation == 1 || ((dStatisticSupportVectorMean == dTermsCorrelation) && dStatisticSupportVectorStdDev == 0))
				return 1;

			return NormalDistributionClass.NormalDistributionNormalized(dTermsCorrelation, _SupportVectorRunningVarianceState);
		}

		public void RecomputeSupportTermCount(ClassifierIndex tIndex, bool bCombineTerms)
		{
			var terms = new List<ClassifierTermIndex>();
			foreach (var t in _SupportTerm)
			{
				// FindTerm may return null for a support term unknown to the index;
				// such terms are skipped.
				var term = tIndex.FindTerm(t.Name, false);
				if (term != null)
					terms.Add(term);
			}
			// Passing the support terms' own index entries makes every support term match, so the
			// result is the largest count a document can reach. Example: support terms X and Y
			// with in-category counts 6 and 4 give 10.
			_dSupportVectorDocCount = ComputeMatchedSupportVectorCount(terms.ToArray(), tIndex, bCombineTerms);
		}
		private double ComputeMatchedSupportVectorCount(ClassifierTermIndex[] docTerms, ClassifierIndex tIndex, bool bCombineTerms)
		{
			// Only names are matched. With bCombineTerms the matched names become power-set keys
			// such as "A_+_B", which are then looked up as terms of their own.
			var docTermNames = docTerms.Select(d => d.Name).ToArray();
			var supportVectorTerms = GetMatchedSupportTerms(docTermNames, bCombineTerms);
			int iTotalSupportVectorDocCount = 0;

			foreach (var supportTerm in supportVectorTerms)
			{
				ClassifierTermIndex  tRes = tIndex.FindTerm(supportTerm, false);
				if (tRes != null)
				{
					// Keys without an index entry add nothing. Example: a document matching only X
					// from the support terms above yields 6, so its correlation is 6 / 10 = 0.6.
					iTotalSupportVectorDocCount += tRes.GetInCategoryDocCount(this);
				}
			}

			return iTotalSupportVectorDocCount;
		}
		private double ComputeSupportTermCorrelation(ClassifierTermIndex[] docTerms, ClassifierIndex tIndex, bool bCombineTerms)
		{
            double dMatchedSupportVectorCount = ComputeMatchedSupportVectorCount(docTerms, tIndex, bCombineTerms);
            // Division by SupportVectorDocCount yields NaN or infinity when it is 0;
            // UpdateSupportTermStatistic and GetSupportVectorCumulativeDistribution both guard
            // this.
            return dMatchedSupportVectorCount / SupportVectorDocCount;
		}

		public void UpdateSupportTermStatistic(ClassifierTermIndex[] docTerms, ClassifierIndex tIndex,bool bCombineTerms)
		{
			// The denominator is refreshed first, so the ratio pushed below uses the current
			// support terms and their counts.
			RecomputeSupportTermCount(tIndex, bCombineTerms);
			if (this._dSupportVectorDocCount > 0)
			{
				double dTermsCorrelation = ComputeSupportTermCorrelation(docTerms, tIndex, bCombineTerms);
				this._SupportVectorRunningVarianceState.Push(dTermsCorrelation);
			}
		}
		
		public static string BuildCategoryUID(int iDomainID, int iCategoryID)
		{
			// Example: domain 2 and category 7 give "D:2 C:7". ClassifierIndex uses this string as
			// the key of its category dictionary and of term statistics entries.
			return String.Format("D:{0} C:{1}", iDomainID, iCategoryID);
		}
		public static string BuildCategoryUID(ClassIndex cat)
		{
			return ClassIndex.BuildCategoryUID(cat.iDomainID, cat.ID);
		}

		/// <summary>
		/// Get Support Term which match to saDocTerms
		/// </summary>
		/// <param name="saDocTerms">Document Term to match</param>
		/// <returns>List of matched support terms</returns>
		public string[] GetMatchedSupportTerms(string[] saDocTerms, bool bBuildCatPowerSet, bool bMatchByTermClass = false)
		{
			var documentTermIndex = new HashSet<string>(saDocTerms);
			var supportVectorTermMatches = new HashSet<string>();
			foreach (var s in _SupportTerm)
			{
				string sLookupKey;
				// Matching by term class compares each support term's TermClass with the document
				// tokens, but still returns the support term's Name.
				if (bMatchByTermClass)
					sLookupKey = s.TermClass;
				else
					sLookupKey = s.Name;

				if (documentTermIndex.Contains(sLookupKey))
				{
					if(!supportVectorTermMatches.Contains(s.Name))
						supportVectorTermMatches.Add(s.Name);
				}
			}

			if (bBuildCatPowerSet)
			{
				// n matched names yield 2^n - 1 keys, so the result grows quickly with the number
				// of matches.
				return ComputeTermsPowerSet(supportVectorTermMatches.ToArray());
			}
			return supportVectorTermMatches.ToArray();
		}


		public static string[] ComputeTermsPowerSet(string[] sTerms, int iMinSubSetCount = 1)
		{
			var powerSet = new List<string>();
			// PowerSet of ["B", "A"] yields [], [B], [A] and [B, A]. The empty subset is dropped
			// and the rest become "B", "A" and "A_+_B". Each subset is sorted before joining, so
			// the same set always gives the same key.
			foreach (var s in PowerSet(sTerms))
			{
				if (s.Count >= iMinSubSetCount)
				{
					string[] terms = s.ToArray();
					Array.Sort(terms);
					string key = "";
					for( int i = 0; i < terms.Length; i++)
					{
						if (i > 0) key += "_+_";
						key += terms[i];
					}
					if (!string.IsNullOrEmpty(key))
					{
						powerSet.Add(key);
					}
				}
			}
			return powerSet.ToArray();
		}
		public static IList<IList<T>> PowerSet<T>(IList<T> list)
		{
			IList<IList<T>> powerSet = new List<IList<T>>() { new List<T>() };

			foreach (T nextItem in list)
			{
				// The snapshot is required because the loop adds to powerSet, and enumerating a
				// List while adding to it throws. Each item doubles the collection, starting from
				// the single empty subset.
				foreach (IList<T> subset in powerSet.ToArray())
				{
					var chain = new List<T>(subset);
					chain.Add(nextItem);
					powerSet.Add(chain);
				}
			}
			return powerSet;
		}
	}

	/// <summary>
	/// One support term of a category: its name, optional term class, Support weight and
	/// probability values. List.Sort orders instances by descending Support.
	/// </summary>
	public class SupportTermIndex : IComparable
	{
        #region Class Var

        private double d_MinP_Term_Cat;
        private double d_P_Term_Cat;
        private double dSupport;
        private string sName;
        private string sTermClass;
        #endregion

        #region Init

        public SupportTermIndex(string sName, string sTermClass, double dSupport)
        {
            Initialize(sName, sTermClass, dSupport);
        }

        private void Initialize(string sName, string sTermClass, double dSupport)
        {
            Support = dSupport;
            Name = sName;
            TermClass = sTermClass;
        }
        #endregion
        #region Class Prop

		public double MinP_Term_Cat { get { return this.d_MinP_Term_Cat; } set { this.d_MinP_Term_Cat = value; } }
		public double P_Term_Cat { get { return this.d_P_Term_Cat; } set { this.d_P_Term_Cat = value; } }
		public double Support { get { return this.dSupport; } set { this.dSupport = value; } }
		public string Name { get { return this.sName; } set { this.sName= value; } }
        public string TermClass { get { return this.sTermClass; } set { this.sTermClass = value; } }

        #endregion

        #region Class IComparable Impl

        public int CompareTo(object o)
        {
            if (o is SupportTermIndex)
            {
                // Subtracting this weight from the other one reverses the usual order, so sorting
                // puts higher Support first. An argument that is not a SupportTermIndex always
                // compares as -1.
                double diff = GetSortWeight((SupportTermIndex)o) - GetSortWeight(this);
                if (diff == 0)
                    return 0;
                else
                    return Math.Sign(diff);
            }
            return -1;
        }

        private static double GetSortWeight(SupportTermIndex o)
        {
            // higher support is less value
            return o.dSupport;
        }
        #endregion

        public static SupportTermIndex Find(string sName, List<SupportTermIndex> supportTerms)
        {
            // Returns null when no term has exactly this name.
            return supportTerms.Find(st => st.sName == sName);
        }

        #region Data Conversion
        public static string ConvertDataToString(List<SupportTermIndex> terms)
        {
            string value = "";
            foreach (var term in terms)
            {
                string sName = term.Name;
                // Example: Name "LOAN", TermClass "NUM", Support 0.5 and P_Term_Cat 0 give
                // "LOAN_+_CLASS:NUM 0.500 0.000". Numbers are formatted with the current culture,
                // and ConvertDataFromString parses them with the current culture too.
                if (!String.IsNullOrEmpty(term.TermClass)) sName += "_+_CLASS:" + term.TermClass;
                value += String.Format("{0} {1:0.000} {2:0.000} ", sName, term.Support, term.P_Term_Cat);
            }
            return value.TrimEnd(' ');
        }
        /// <param name="sValue">String of [Name][Support][P_term_cat] triples</param>
        /// <returns>List of SupportTermIndex</returns>
        public static List<SupportTermIndex> ConvertDataFromString(string sValue)
        {
            string[] sTerms = sValue.Trim().Split(' ');
            var terms = new List<SupportTermIndex>();
            // Tokens are read as name, support, P_Term_Cat triples. A trailing incomplete triple,
            // or an empty name token from doubled spaces, ends the parse. A triple whose numbers
            // fail to parse is skipped and parsing goes on.
            for (int t = 0; t < sTerms.Length; t += 3)
            {
                if (t + 2 >= sTerms.Length)
                    break;
                string sS = sTerms[t];
                if (String.IsNullOrEmpty(sS))
                    break;

                string sTermClass = "";
                // The class is split off only when the marker yields exactly two non-empty parts.
                // Otherwise the whole token stays the name and the class is empty.
                string[] sSplit = sS.Split(new String[] { "_+_CLASS:" }, StringSplitOptions.RemoveEmptyEntries);
                if (sSplit.Length == 2)
                {
                    sTermClass = sSplit[1];
                    sS = sSplit[0];
                }

                double dSupport, dPCatTerm;
                if (Double.TryParse(sTerms[t + 1], out dSupport) &&
                    Double.TryParse(sTerms[t + 2], out dPCatTerm))
                {
                    // The name is stored without its "_+_CLASS:" suffix, and the parsed P_Term_Cat
                    // value is not stored.
                    var supportTerm = new SupportTermIndex(sS, sTermClass, dSupport);
                    terms.Add(supportTerm);
                }
            }
            return terms;
        }
        #endregion
    }

    /// <summary>
    /// One category's score for a document. CompareTo orders by descending dP_Cat_Terms_Abs_Log,
    /// using the same reversed subtraction as SupportTermIndex.
    /// </summary>
    public class ClassSupport : IComparable
    {
        public int iIndex;
        public ClassIndex category;  // no tree functionality just category
        public double dP_Cat_Terms_Abs_Log;
        public int dP_Cat_Terms_Rel_Log;
        public double dP_Terms_Cat_Max_N_Log;

        public int CompareTo(object o)
        {
            if (o is ClassSupport)
            {
                var diff = ((ClassSupport)o).dP_Cat_Terms_Abs_Log - this.dP_Cat_Terms_Abs_Log;
                if (diff == 0)
                    return 0;
                else
                    return Math.Sign(diff);
            }
            return -1;
        }
    }

    public class ClassifyResult
    {
        private List<ClassSupport> _Categories;
        private bool _bIsClassified;		// document sure?

        public ClassifyResult(bool bIsClassified, List<ClassSupport> categories)
        {
            _Categories = categories;
            _bIsClassified = bIsClassified;
        }

        public List<ClassSupport> CategoriesSupport { get { return _Categories; } set { _Categories = value; } }
        public bool IsClassified { get { return _bIsClassified; } }
        /// <summary>
        /// Returns the first entry's category, which after List.Sort with ClassSupport.CompareTo is
        /// the highest-scoring one. An empty list throws when IsClassified is true.
        /// </summary>
        public ClassIndex ClassifiedCategory
        {
            get {
                if (_bIsClassified)
                    return _Categories[0].category;
                else
                    return null;
            }
        }
    }
}
