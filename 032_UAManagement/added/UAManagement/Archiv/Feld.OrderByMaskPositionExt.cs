// Added for the build: Feld.OrderByMaskPositionExt, which the web services call to get the fields
// of a capture mask or folder in mask order as FeldInfoExt (the form the web client is sent).
using System.Linq;

namespace UAManagement.Archiv
{
    public partial class Feld
    {
        /// <summary>
        /// The fields in mask order (YA, then XA, as OrderByMaskPosition), each as FeldInfoExt: a field
        /// that already is one is kept, any other is copied into a new one; null stays null.
        /// </summary>
        public static FeldInfoExt[] OrderByMaskPositionExt(FeldInfo[] felder)
        {
            if (felder == null)
            {
                return null;
            }
            return felder.Select(f => f as FeldInfoExt ?? new FeldInfoExt(f)).OrderBy(f => f.YA).ThenBy(f => f.XA).ToArray();
        }
    }
}
