using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
	public enum MetricUnit
	{
		Pixel,
		PercentageOfDocumentSide
	}


	/// <summary>
	/// Returns key-value pairs for the given stamp key.
	/// </summary>
	public delegate System.Collections.Generic.Dictionary<string, string> LoadDocIndexDelegate(string stempKey);

	public enum BorderStyle
	{
		DEFALUT,
		ROUNDED_CORNER
	}

	//
	// Enumeration of the Toolbox Items
	//
	public enum UAAnnoToolBoxType
	{
		NOTE = 0,
		HIGHLIGHT = 1,
		USERSTAMP = 2,
		TEXTNOTE = 3,
		NONE = 4
	}

	public enum SAVEFORMAT
	{
		XML,
		WANG,
		BIN
	}

	public enum ANNO_XMLFORMAT
	{
		UNDEFINED, // das Default ist nun nach der Umstellung "Als Baum"
		LEADTOOLS,  // das Default bisher "Als Leadtools template"
		LEADTOOLS_NATIVE
	}
}
