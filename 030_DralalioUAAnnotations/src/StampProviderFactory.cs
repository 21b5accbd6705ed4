/*
 * Chooses and builds the stamp file provider for the current environment. Without a system
 * context, both selection methods fall back to the job-charger provider. With a context, they
 * build a standard provider from the context's DEF_DATA directory, the base system context and the
 * caller's index-loading delegate.
 */
using Dralalio.Context;
using UAManagement.Interfaces;
using UAManagement.Server;
using UAManagement.Context;

namespace Dralalio.UAAnnotations
{
  /// <summary>
  /// This class serves as one stop for create different kinds of stamp providers.
  /// </summary>
  public class StampProviderFactory
  {
    #region Create stamp providers
    /// <summary>
    /// Builds a provider bound to the given server info; the selection methods below do not call
    /// it.
    /// </summary>
    public static IStampFileProvider CreateDocServerStampProvider(ServerInfo srvInfo)
    {
      IStampFileProvider provider = new DocServerStampProvider(srvInfo);
      return provider;
    }

    public static IStampFileProvider CreateStandardStampProvider(string sStampPath, CBaseSystemContext context, LoadDocIndexDelegate LoadDocIndex)
    {
      ExtCustomStempProvider provider = new ExtCustomStempProvider(sStampPath, context, LoadDocIndex);
      return provider;
    }

    public static IStampFileProvider CreateJobChargerStampProvider()
    {
      IStampFileProvider provider = new JobChargerStampProvider();
      return provider;
    }
    #endregion

    #region Static procedures
    /// <summary>
    /// This overload builds a standard provider from DEF_DATA whether or not the context carries
    /// document server info.
    /// </summary>
    public static IStampFileProvider CreateStampFileProvider(CSystemContext sysContext, LoadDocIndexDelegate LoadDocIndex)
    {
      IStampFileProvider provider = null;
      if (sysContext == null)
      {
        provider = CreateJobChargerStampProvider();
      }
      else if (sysContext.Data.DocSrvInfo != null)
      {
        provider = CreateStandardStampProvider(sysContext.Data.DirectoryContext.DEF_DATA, sysContext.Data.GetBaseSystemContext(), LoadDocIndex);
      }
      else
      {
        provider = CreateStandardStampProvider(sysContext.Data.DirectoryContext.DEF_DATA, sysContext.Data.GetBaseSystemContext(), LoadDocIndex);
      }
      return provider;
    }

    /// <summary>
    /// Same selection for callers that hold only the base context; DEF_DATA is read from its Dirs.
    /// </summary>
    public static IStampFileProvider CreateStampFileProvider(CBaseSystemContext baseSysContext, LoadDocIndexDelegate LoadDocInde)
    {
      IStampFileProvider provider = null;
      if(baseSysContext == null)
      {
        provider = CreateJobChargerStampProvider();
      }
      else
      {
        provider = CreateStandardStampProvider(baseSysContext.Dirs.DEF_DATA, baseSysContext, LoadDocInde);
      }
      return provider;
    }
    #endregion
  }
}
