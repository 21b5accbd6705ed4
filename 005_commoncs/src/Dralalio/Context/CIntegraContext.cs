using System;
using UAManagement.Context;

namespace Dralalio.Context
{
    /// <summary>
    /// Context class for Integra Settings
    /// </summary>
    public class CIntegraContext : CBaseContext
    {
        /// <summary>
        /// Erzeugt eine IntegraContext-Instanz
        /// </summary>
        /// <param name="sUnidesIniPath">Path to unides.ini</param>
        /// <param name="sSNIniPath">Path to sn.ini</param>
        /// <param name="sUnidesConstr">Connection string aus der Unides.ini</param>
        public CIntegraContext(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            // Adds no settings of its own, so only the base context settings are loaded.
            Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }


        /// <summary>
        /// Initialisiert den IntegraContext
        /// </summary>
        /// <param name="sUnidesIniPath">PATH String to unides.ini</param>
        /// <param name="sSNIniPath">PATH String to sn.ini</param>
        public override void Initialize(string sUnidesIniPath, string sSNIniPath, string sUnidesConstr)
        {
            // Nothing beyond the base initialisation is loaded for this interface.
            base.Initialize(sUnidesIniPath, sSNIniPath, sUnidesConstr);
        }
    }
}
