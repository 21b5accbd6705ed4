using System.ServiceModel;
using System.ServiceModel.Web;
using ApproveService.Workflow;
using Dralalio;
using UAManagement;
using UAManagement.FENSAREX;
using static UAManagement.WorkflowManagment.WFPflichtfeldInfos;
using UAServiceDS.DS;
using Dralalio.Context;

namespace ApproveService
{
	public partial class WorkflowService
	{

	}
}
