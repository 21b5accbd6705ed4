using System.Collections.Generic;
using System.ComponentModel;

namespace common_cs.Classification
{
	/// <summary>
	/// TypeDescriptor conversions of this enum, as in property grids, go through
	/// ClassifyConfidenceConverter.
	/// </summary>
	[TypeConverter(typeof(ClassifyConfidenceConverter))]
	public enum ClassifyConfidence
	{
		LOW = 0,
		NORMAL = 1,
		HIGH = 2,
		VERY_HIGH = 3,
		PROJECTION = 4,
		PROJECTION_2 = 5,
		// Added for callers: own values, not aliases (Enum.ToString under Mono picks either name of a
		// shared value).
		confidence90_80_10 = 6
	}

	public enum DomainID
	{
		CAP_ANALYSE = 0,
		CAP_CAT_FIELD = 1,
		UD_KREDITOR = 2
	}

	/// <summary>
	/// Open and Close handle a single connection; OpenConnectionPool and CloseConnectionPool handle
	/// the pool. GetTerms looks terms up by term class name or by category.
	/// </summary>
	public interface IClassifierStorage
	{
		bool IsOpen();

		void Open();

		void Close();

		void OpenConnectionPool();

		void CloseConnectionPool();

		TERM_DATA GetTerm(string sTermName);

		TERM_DATA[] GetTerms(string sTermClass);

		TERM_DATA[] GetTerms(ClassIndex cat);

		void UpdateTerm(TERM_DATA term);

		void AddNewTerm(TERM_DATA term);

		void DeleteTerm(string sTermName);

		List<ClassIndex> GetCategories(int domainID);

		BasicClassifier.Domain GetDomain(string sDomainName);

		void AddNewDomain(string sDomainName);

		void DeleteDomain(string sDomainName);

		void UpdateCategory(ClassIndex cat);

		void AddNewCategory(ClassIndex cat);

		void DeleteCategory(ClassIndex cat);
	}

	public interface IWeightedTermClass
	{
		string TermClassValue { get; }

		int Weight { get; set; }
	}

	/// <summary>
	/// Values follow declaration order from 0; inserting a member shifts later values.
	/// </summary>
	public enum TERM_CREATION_MODUS
	{
		SINGLE_DOC_TERM,
		SUPPORT_TERM_PROJECTION,
		SUPPORT_TERM_PROJECTION_COMBINED,
		// Added for callers: own values, not aliases (Enum.ToString under Mono picks either name of a
		// shared value).
		TEXT,
		NumericCached,
		TCM_TOKENIZATION_RESTRICTING_WITH_FLAG
	}
}
