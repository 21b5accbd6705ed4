using System.Collections.Generic;

namespace UAWebCommon.Helpers
{
	/// <summary>
	/// One annotation layer as the web viewer sends and receives it: a name that carries the
	/// layer's attributes ("GUID:..;TYPE:..;...") and its drawn items keyed by item name
	/// (BASE_BOX, HIDDEN_TEXT, RASTER_LAYER, AUTOR).
	/// </summary>
	public class ClientLayer
	{
		string name = "";
		readonly Dictionary<string, ClientItem> items = new Dictionary<string, ClientItem>();

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public Dictionary<string, ClientItem> Items
		{
			get { return items; }
		}
	}
}
