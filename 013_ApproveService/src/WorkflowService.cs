using System.ServiceModel;
using System.ServiceModel.Web;

using UAServiceDS.DS;
using UAManagement.Statistik;
using UAManagement;
using UAManagement.FENSAREX;
using Dralalio;
using UAServiceDS;
using Ionic.Zip;
using UAServiceDS.SRDataSet;
using Core.FTypes;
using ApproveService.Workflow;

namespace ApproveService
{
    public partial class WorkflowService: IWorkflowPackageService
    {
       
    }
}
