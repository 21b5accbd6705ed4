/*
 * Shared enums, a struct and event delegates used across the module. Most enums fix explicit
 * numbers, so stored or transmitted integers stay tied to the same members.
 */
namespace Dralalio.UACommonUD
{
	public enum IsArchivedDocWhithArcId_Result
	{
		NO						= 0,
		YES						= 1,
		NOT_CONTAINS_ARCHIVED	= 2
	}

	public enum JobTypes
	{
		WEBBROWSER	= 1,
		SHELL		= 2,
		UDDOC		= 3,
		NONE		= 4
	}

	/// <summary>
	/// Holds an account number and its description, both as strings.
	/// </summary>
	public struct KontoData
	{
		public string		Number;
		public string		Description;
	}

	public enum MASK_TYPE
	{
		KREDITOR		= 0,
		DEBITOR			= 1,
		MAND_GLOBAL		= 2,
		GLOBAL			= 3
	}

	/// <summary>
	/// The handler receives the id of the deleted Mappe as a string.
	/// </summary>
	public delegate void MappeDeletedEventHandler( object sender, string strMappenID );

	public enum OPTION_ROLE
	{
		KREDITOR				= 0,
		DEBITOR					= 1,
		KREDITOR_DEBITOR		= 2,
		LIEFERANT				= 3,
		LIEFERANT_EQ_KREDITOR	= 4
	}

	public enum ObjectType
	{
		PAGE		= 0,
		DOCUMENT	= 1,
		FOLDER		= 2,
		STACK		= 3,
		UNDEFINED	= 4
	}

	public delegate void PageSelectedEventHandler( object sender, PageSelectedEventArgs args );

	public enum StackFilterLightState
	{
		NONE			= 0,
		RED				= 1,
		YELLOW			= 2,
		GREEN			= 3,
		REDYELLOW		= 4,
		REDGREEN		= 5,
		/// <summary>
		/// The states from 4 to 6 each name a pair of colours, unlike the single-colour states from
		/// 1 to 3.
		/// </summary>
		GREENYELLOW		= 6,
		// Names used by the thumbnail view and the web service for the same filters.
		NoFilter		= NONE,
		/// <summary>
		/// NoFilter and LightOff both equal NONE (0), so they compare equal, and ToString on a
		/// value with several names may return any of them.
		/// </summary>
		LightOff		= NONE,
		StateRed		= RED,
		StateYellow		= YELLOW,
		StateGreen		= GREEN,
		StateRedYellow	= REDYELLOW,
		StateRedGreen	= REDGREEN,
		StateYellowGreen	= GREENYELLOW
	}

	/// <summary>
	/// Uses the same numbers as the single-colour states of StackFilterLightState, so a cast
	/// between the two enums keeps the colour.
	/// </summary>
	public enum ThumbSLightState
	{
		NONE		= 0,
		RED			= 1,
		YELLOW		= 2,
		GREEN		= 3
	}
}
