/*
 * Declares AddFileDestination kinds numbered 1 to 3 and a service contract offering temporary-file
 * deletion and disposal.
 */
using UAManagement;
using UAManagement.DataAccess;
using UAService;
using UAServiceClient;
using Dralalio;
using Dralalio.Common;
using Dralalio.ConQuences;
using Dralalio.UACommonUD;
using Dralalio.UAServiceClient;
using Dralalio.UAServiceFacade;

namespace UAWebCommon
{
    public enum AddFileDestination
    {
        HEFTUNG = 1,
        MAPPE = 2,
        Stapel = 3
    }

    interface IDokManageService
    {
        bool DeleteTmpFile(string path);

        void Dispose();
    }
}
