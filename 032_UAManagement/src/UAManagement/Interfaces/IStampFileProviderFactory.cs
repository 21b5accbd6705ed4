/*
 * Static factory that returns IStampFileProvider implementations: one built from server info, one
 * from a stamp path, and one that takes no input.
 */
using System;
using UAManagement.Server;

namespace UAManagement.Interfaces
{
    public class IStampFileProviderFactory
    {
        /// <summary>
        /// Each of these methods builds a new provider on every call, and none is cached.
        /// </summary>
        public static IStampFileProvider CreateDocServerStampProvider(ServerInfo srvInfo)
        {
            return new DocServerStampProvider(srvInfo);
        }

        public static IStampFileProvider CreateStandardStampProvider(String sStampPath)
        {
            return new StandardStampProvider(sStampPath);
        }

        public static IStampFileProvider CreateJobChargerStampProvider()
        {
            return new JobChargerStampProvider();
        }
    }
}
