using System.ServiceModel;
using System.Xml.Serialization;




using UAManagement;
using Dralalio;
using UAServiceDS.DS;
using Dralalio.Context;
using ApproveService.Workflow;
using UAManagement.WorkflowManagment;
using static UAManagement.WorkflowManagment.WFPflichtfeldInfos;

namespace ApproveService
{	
	/// <summary>
	/// Request to export one pool item as a package; bIgnoreErrors lets the export go on when
	/// errors occur.
	/// </summary>
	[MessageContract]
	public class ExportWorkflowPackageRequest
	{
		/// <summary>
		/// Datenspeicher des WFPoolItemInfo.
		/// </summary>
		[MessageBodyMember]
		public Dralalio.WFPoolItemInfo PoolItem { get; set; }
		/// <summary>
		/// Legt fest ob das exportieren bei Fehlern weitergeht.
		/// </summary>
		[MessageBodyMember]
		public bool bIgnoreErrors { get; set; }
	}

	/// <summary>
	/// Request to export one data template as a package; bIgnoreErrors works as in
	/// ExportWorkflowPackageRequest.
	/// </summary>
	[MessageContract]
	public class ExportTemplatePackageRequest
	{
		/// <summary>
		/// Datenspeicher des WFDataTemplate.
		/// </summary>
		[MessageBodyMember]
		public WorkflowDataTemplate DataTemplate { get; set; }
		/// <summary>
		/// Legt fest ob das exportieren bei Fehlern weitergeht.
		/// </summary>
		[MessageBodyMember]
		public bool bIgnoreErrors { get; set; }
	}



}
