/*
 * Named integer choices for handling a value that fails integer conversion; the numbers match
 * those of the settings enums.
 */
using UAManagement;

using Dralalio.UACommonUD.Konten;
using Dralalio.UACommonUD.FileConnectors;

namespace Dralalio.UACommonUD.CSVConnector
{
	public enum INT_CONVERT_OPTIONS
	{ 
		CANCEL				= -2,
		ASK_USER			= -1,
		DELETE_SPECIAL_CHAR	= 0,
		SET_TO_0			= 1
	}
}
