/*
 * Values are implicit, so ICON_STYLE.WARNING is 0 while FieldState.WARNING is 1.
 */
namespace Dralalio.UACommonUD.IdxFieldValidation
{
	using Infragistics.Win;

	public enum ICON_STYLE
	{
		WARNING,
		ERROR,
		INFORMATION
	}

	public enum FieldState
	{
		NORMAL,
		WARNING,
		ERROR,
		INFORMATION,
		RESETED
	}
}
