using System;
using System.ComponentModel;

namespace Dralalio.UACommonUD.FibuSettingsCtrl
{
	#region Enum INT_CONVERT_OPTIONS_IMP
	/// <summary>
	/// The DefaultValue attribute names the member itself: Mono's DefaultValueAttribute(Type, string)
	/// converts the string through the type's own attributes and recursed into itself.
	/// </summary>
	[DefaultValue( INT_CONVERT_OPTIONS_IMP_NR.ASK_USER )]
	public enum INT_CONVERT_OPTIONS_IMP_NR
	{
		/// <summary>
		/// The Description texts are the labels the settings UI shows.
		/// </summary>
		[Description( "Benutzer fragen")]
		ASK_USER = -1,
		[Description( "Sonderzeichen löschen" )]
		DELETE_SPECIAL_CHARS = 0
	}

	/// <summary>
	/// Shares the numbers of INT_CONVERT_OPTIONS, so the settings can map onto it one to one.
	/// </summary>
	[DefaultValue(INT_CONVERT_OPTIONS_IMP_OTHERS.ASK_USER)]
	public enum INT_CONVERT_OPTIONS_IMP_OTHERS
	{
		[Description("Benutzer fragen")]
		ASK_USER = -1,
		[Description("Sonderzeichen löschen")]
		DELETE_SPECIAL_CHARS = 0,
		[Description("Auf 0 setzen")]
		SET_TO_0 = 1
	}
	#endregion

}
