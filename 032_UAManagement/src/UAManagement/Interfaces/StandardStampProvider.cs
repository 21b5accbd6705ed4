/*
 * Loads stamp images from disk by the path given, and lists user stamps from the "UserStamps"
 * subfolder of the constructor's path. Every member is virtual, so a subclass can replace one
 * part.
 */
using System.Drawing;
using System.IO;
using UAManagement.Server;

namespace UAManagement.Interfaces
{
    public class StandardStampProvider : IStampFileProvider
    {
        string _sStampPath = "";
        public StandardStampProvider(string sStampPath)
        {
            _sStampPath = sStampPath;
        }
        public virtual Image GetStampImage(string sPath)
        {
            Image imgRet = null;
            imgRet = Image.FromFile(sPath);
            return imgRet;
        }

        public virtual bool GetStampVectorImageSource(string ressourcContent, out IVectorSrcImage src)
        {
            src = null;
            return false;
        }

        public virtual StringArrayResult GetUserStamps()
        {
            // Directory.GetFiles returns the full paths of files directly in that folder and
            // throws if the folder does not exist.
            return new StringArrayResult(Directory.GetFiles(Path.Combine(_sStampPath,"UserStamps")));
        }

        public virtual bool IsStampVectorImageSource(string ressourcContent)
        {
            return false;
        }
    }
}
