// Contract member of IJCService (047 src/WELTADOR/Services/IJCService.cs) that the service class
// wrote in an older form: GetJobCountFromPath with the flag for subdirectories taken as ARO.
using System;
using WELTADOR.Services;

namespace UAJCService
{
    public partial class JCService
    {
        /// <summary>
        /// Subdirectories taken as ARO are counted like subdirectories taken as client numbers:
        /// the jobs of every direct subdirectory.
        /// </summary>
        MonitoringDirInfo IJCService.GetJobCountFromPath(String sPath, bool bSubDirIsMandant, bool bSubDirsAsARO)
        {
            return new MonitoringDirInfo { JobCount = GetJobCountFromPath(sPath, bSubDirIsMandant || bSubDirsAsARO) };
        }
    }
}
