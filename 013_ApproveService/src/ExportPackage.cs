using System.ServiceModel;
using System;
using System.Xml.Serialization;

using UAManagement;
using System.IO;
using Dralalio;
using UAServiceDS.DS;
using Dralalio.Context;
using ApproveService.Workflow;

namespace ApproveService
{
	/// <summary>
	/// Describes one workflow or template in a package; Message is filled with errors or warnings
	/// per item.
	/// </summary>
	public class CWorkflowInfo
	{
		/// <summary>
		/// Workflow Id aus der Datenbank.
		/// </summary>
		public string SYS_ID;
		/// <summary>
		/// Workflow Name.
		/// </summary>
		public string WorkflowName;
		/// <summary>
		/// Meldungen über Fehler oder Warnungen.
		/// </summary>
		public string[] Message;
		/// <summary>
		/// Legt fest ob ein Workflow oder ein Template exportiert wurde.
		/// </summary>
		public EntryType EntryTyp;
		/// <summary>
		/// PackageInfoError enthält die Typen von Pflichtfeldern die im Workflow verwendet und im Quell System gelöscht wurden.
		/// </summary>
		public ExportPackageInfoError? PackageInfoError;
	}	
	//=================================================================================================================

	[MessageContract]
	public class TemplatePackageInfo : IDisposable
	{
		/// <summary>
		/// SOAP Header Parameter für die Anzahl von Workflows.
		/// </summary>
		[MessageHeader(MustUnderstand = true)]
		public int WorkflowCount;
		/// <summary>
		/// SOAP Header Parameter für die Anzahl von Workflows die nicht exportiert werden konnten.
		/// </summary>
		[MessageHeader(MustUnderstand = true)]
		public int WorkflowErrorCount;
		/// <summary>
		/// SOAP Header Parameter für den Dateinamen des Zip-Archives.
		/// </summary>
		[MessageHeader(MustUnderstand = true)]
		public string FileName;
		/// <summary>
		/// Soap Header Parameter für die Informationen über das jeweilige Template.
		/// </summary>
		[MessageHeader(MustUnderstand = true)]
		public CWorkflowInfo[] WorkflowInfo;
		/// <summary>
		/// Soap Header Parameter für allgemeine Fehler Informationen.
		/// </summary>
		[MessageHeader(MustUnderstand = true)]
		public PacketInfo Error;
		/// <summary>
		/// Body Bytestream des Zip-Archives.
		/// </summary>
		[MessageBodyMember(Order = 1)]
		public Stream FileByteStream;

		/// <summary>
		/// Closes and drops the zip stream; calling this again does nothing because the field is
		/// null after the first call.
		/// </summary>
		public void Dispose()
		{
			if (this.FileByteStream != null)
			{
				this.FileByteStream.Close();
				this.FileByteStream = null;
			}
		}
	}
	/// <summary>
	/// Enhält allgemeine Fehler Informationen und PackageInfoError.
	/// </summary>
	public class PacketInfo
	{
		/// <summary>
		/// Allgemeine Fehler des Exports.
		/// </summary>
		public string ErrorMessage;
		/// <summary>
		/// PackageInfoError enthält die Typen von Pflichtfeldern die im Workflow verwendet und im Quell System gelöscht wurden.
		/// </summary>
		public ExportPackageInfoError? PackageInfoError;
	}

    /// <summary>
    /// ID and MD5 are plain strings; how the checksum is formatted and compared is left to the code
    /// using them.
    /// </summary>
    public class Chunk
    {
        /// <summary>
        /// verwendet um die 
        /// chunks wieder zu erkennen (id's dürfen nicht verwechselt werden)
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// prüfsumme des chunk chunks (zum abgleich)
        /// </summary>
        public string MD5 { get; set; }

        
    }
}
