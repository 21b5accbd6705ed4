// Added for the build: the document server's full service contract, which the snapshot lacks.
// Its callers (DocServerManager, UADocSrvClientManager<UADocSrv.IUADocSrv> in the clients) call
// the transfer operations of IUADocSrvTransfer and Rotate/Invert of IUADocSrvManipulate on one
// channel, so it joins the two contracts.
using System.ServiceModel;

namespace UADocSrv
{
    [ServiceContract]
    public interface IUADocSrv : IUADocSrvTransfer, IUADocSrvManipulate
    {
    }
}
