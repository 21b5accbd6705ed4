/*
 * Lists the user's custom stamps as key and label pairs, taken from the stamp file names of a
 * provider created from the global machine settings.
 */
using System.Collections.Generic;
using System.Linq;
using common_cs;
using UAManagement;
using UAWebCommon.Helpers;

namespace UAWebCommon.DocAccess
{
    public class CustomStampInfo
    {
        /// <summary>
        /// Any exception from the settings, the provider or the listing yields an empty array
        /// instead of propagating.
        /// </summary>
        public static CustomStampInfo[] GetCustomStampInfos()
        {
            CustomStampInfo[] infos = new CustomStampInfo[] { };
            try
            {                                
                MachineSettings machineSettings = MachineSettings.GetGlobalSettings();
                UAManagement.Interfaces.IStampFileProvider stampFileProdvider = Dralalio.UAAnnotations.StampProviderFactory.CreateStampFileProvider(machineSettings.BaseSystemContext, null);
                UAManagement.StringArrayResult    ret = stampFileProdvider.GetUserStamps();
                List<CustomStampInfo> stamps = new List<CustomStampInfo>();
                foreach (var file in ret.Result)
                {
                    var label = System.IO.Path.GetFileNameWithoutExtension(file);
                    CustomStampInfo stamp = new CustomStampInfo();
                    // Example: a file named Approved.png gives the label "Approved" and the key
                    // "CUSTOM_STAMP_Approved".
                    stamp.key = "CUSTOM_STAMP_" + label;
                        stamp.label = label;

                    stamps.Add(stamp);
                }

                return stamps.ToArray();

            }
            catch
            {
                return infos;
            }
        }
        /// <summary>
        /// Both fields stay null until GetCustomStampInfos fills them.
        /// </summary>
        public string key;
        public string label;
    }
}
