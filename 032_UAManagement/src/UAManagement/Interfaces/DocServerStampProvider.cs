/*
 * Fetches stamp images from the document server and keeps each decoded image in a per-instance
 * dictionary, so later requests reuse it. The local path only supplies a file name and shows
 * whether the stamp is a user stamp. Vector stamp sources are never offered, and the user stamp
 * list comes straight from the server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using UAManagement.Server;

namespace UAManagement.Interfaces
{
    public class DocServerStampProvider : IStampFileProvider
    {
        private ServerInfo _info;
        private Dictionary<string, Image> _dicCachedStamps = new Dictionary<string, Image>();
        public DocServerStampProvider(ServerInfo info)
        {
            _info = info;
        }

        public  Image GetStampImage(string sPath)
        {
            DirectoryInfo di = new DirectoryInfo(sPath);
            string sSenderPath = string.Empty;
            // Example: "C:\x\UserStamps\a.png" maps to "UserStamps\a.png" and any other folder
            // maps to "res\Stamp\a.png", so files with the same name share one cache entry.
            if(di.Parent != null && di.Parent.Name.Equals("UserStamps"))
            {
                sSenderPath = @"UserStamps\" + Path.GetFileName(sPath);
            }
            else
            {
                sSenderPath = @"res\Stamp\" + Path.GetFileName(sPath);
            }
            
            Image imgRet = null;
            if (!_dicCachedStamps.ContainsKey(sSenderPath))
            {
                byte[] btBuff;
                UADocSrv.DocServerManager dsm = new UADocSrv.DocServerManager(_info);
                btBuff = dsm.GetGeneralFileItem(sSenderPath).Result;
                using (MemoryStream ms = new MemoryStream(btBuff))
                {
                    imgRet = Image.FromStream(ms);
                    _dicCachedStamps[sSenderPath] = imgRet;
                }
            }
            return _dicCachedStamps[sSenderPath];
        }   

        public bool GetStampVectorImageSource(string ressourcContent, out IVectorSrcImage src)
        {
            src = null;
            return false;
        }

        public StringArrayResult GetUserStamps()
        {
            UADocSrv.DocServerManager dsm = new UADocSrv.DocServerManager(_info);
            return dsm.GetUserStamps();
        }

        public bool IsStampVectorImageSource(string ressourcContent)
        {
            return false;
        }
    }
}
