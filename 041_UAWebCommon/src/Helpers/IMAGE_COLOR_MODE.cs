/*
 * Numbers three image color modes, from color (1) to bitonal (3).
 */
using System.Web;

namespace UAWebCommon.Helpers
{
    public enum IMAGE_COLOR_MODE
    {
        COLOR = 1,
        GRAY = 2,
        BITONAL = 3
    }
}
