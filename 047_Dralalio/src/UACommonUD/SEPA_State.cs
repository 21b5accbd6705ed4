/*
 * Numbered SEPA states stored as explicit integers from 0 to 4.
 */
namespace Dralalio.UACommonUD
{
	public enum SEPA_State
	{
		UNDEFINED			= 0,
		POSSIBLE			= 1,
		EXPORT_READY		= 2,
		EXPORTED			= 3,
		NO_SEPA_ALLOWED		= 4
	}
}
