/*
 * Declares a WCF service contract for two image edits on a stored file, found by file name and
 * DOK_ART. It inherits all of IUADocSrvBase's operations, and ServiceKnownType registers
 * RotateFlipType so that Rotate's argument can be serialized.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.ServiceModel.Channels;
using System.ServiceModel;

using System.Drawing;
using System.Drawing.Imaging;

using UAManagement;
using UAManagement.Archiv;

using System.Diagnostics.Eventing.Reader;
using UADocSrv;


namespace UADocSrv {
    [ServiceContract]
    [ServiceKnownType(typeof(RotateFlipType))]
    public interface IUADocSrvManipulate : IUADocSrvBase
    {
        [OperationContract]
        BoolResult Rotate(string sFileName, UAManagement.DOK_ART dokArt, RotateFlipType type);

        [OperationContract]
        BoolResult Invert(string sFileName, UAManagement.DOK_ART dokArt);
    }
}
