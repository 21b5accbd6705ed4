/*
 * Stamp provider that loads images directly from the given file path, never reports a vector
 * source and always returns an empty user stamp list.
 */
using System.Drawing;

namespace UAManagement.Interfaces
{
    public class JobChargerStampProvider : IStampFileProvider
    {
        public JobChargerStampProvider()
        {
        }

        public Image GetStampImage(string sPath)
        {
            return Image.FromFile(sPath);
        }

        public bool GetStampVectorImageSource(string ressourcContent, out IVectorSrcImage src)
        {
            src = null;
            return false;
        }

        public StringArrayResult GetUserStamps()
        {
            return new StringArrayResult();
        }

        public bool IsStampVectorImageSource(string ressourcContent)
        {
            return false;
        }
    }
}
