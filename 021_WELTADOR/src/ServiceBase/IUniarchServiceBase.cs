/*
 * WCF service contract that reports a version both as a string and as a Version.
 */
using System;
using System.ServiceModel;

namespace WELTADOR.ServiceBase
{
    [ServiceContract]
    public interface IUniarchServiceBase
    {
        [OperationContract]
        string GetVersion();
        [OperationContract]
        Version GetInternalVersion();
    }
}
