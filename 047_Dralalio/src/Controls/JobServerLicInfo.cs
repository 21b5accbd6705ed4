/*
 * Carries two settable licence values, the Unlimeted flag and MandantLimit, with no logic.
 */
namespace Dralalio.Controls
{
    public class JobServerLicInfo
    {
        public bool Unlimeted { get; set; }
        public int MandantLimit { get; set; }
    }
}
