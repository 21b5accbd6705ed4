/*
 * Stores one named user configuration as a general file item on the document server, reached
 * through the system context's DocSrvManager. Every method uses the configuration name from the
 * constructor unchanged as the item path. The creator value is passed only when saving. Load,
 * Exists, Delete and Save each make one independent server call, so they need no particular order.
 */
using System;
using System.Linq;
using System.IO;
using UAManagement.Interfaces;
using UAManagement;
using Dralalio.Context;

namespace common_cs
{
    public class DocServerUserConfigFileProvider : IUserConfigProvider
    {
        private CSystemContext _sysContext = null;
        private string _sConfigName = String.Empty;
        private string _sErsteller = String.Empty;

        public DocServerUserConfigFileProvider(string sConfigName, string sErsteller, CSystemContext sysContext)
        {
            _sConfigName = sConfigName;
            _sErsteller = sErsteller;
            _sysContext = sysContext;
        }

        #region IUserConfigurationProvider

        public byte[] Load()
        {
            string sDestPath = _sConfigName;

            // Only the Result bytes of the returned ByteResult reach the caller; its Error is not
            // examined here.
            return _sysContext.Data.DocSrvManager.GetGeneralFileItem(sDestPath).Result;
        }

        public BoolResult Delete()
        {
            string sDestPath = _sConfigName;

            return _sysContext.Data.DocSrvManager.DeleteGeneralFileItem(sDestPath);
        }

        public bool Exists()
        {
            string sDestPath = _sConfigName;

            return _sysContext.Data.DocSrvManager.GeneralFileItemExists(sDestPath);
        }

        public bool Save(MemoryStream stream)
        {
            string sDestPath = _sConfigName;

            // ToArray copies the whole stream contents whatever the stream's current position is,
            // and only the Result flag of the server's answer is passed back.
            return _sysContext.Data.DocSrvManager.AddGeneralFileItem(stream.ToArray(), sDestPath, _sErsteller).Result;
        }

        public string ConfigName
        {
            get { return _sConfigName; }
        }
        #endregion
    }
}
