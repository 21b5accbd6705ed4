/*
 * A base interface holds the file name, and three sub-interfaces each declare the same Load and
 * BuildTable pair returning a DataTable. Since they are separate types, one class may implement
 * several, but it then needs explicit implementations to give them different bodies.
 */
using System.Data;

namespace Dralalio.UACommonUD.FileConnectors
{
	public interface IFileConnector
	{
		string FileName { get; set; }
	}
	public interface IFileConnectorPK : IFileConnector
	{
		DataTable Load( string sFilename );
		DataTable BuildTable();
	}

	public interface IFileConnectorSK : IFileConnector
	{
		DataTable Load( string sFilename );
		DataTable BuildTable();
	}

	public interface IFileConnectorBD : IFileConnector
	{
		DataTable Load( string sFilename );
		DataTable BuildTable();
	}
}
