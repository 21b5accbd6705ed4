// GetImportColorType: the colour type that file imports of the mandant use, as the import code asks it
// of the mandant context (CStack.AddFiles.cs: colorType ?? _MandantContext.Data.GetImportColorType()). The source
// calls it but does not declare it; written from that caller and from the colour rule CStack.AddFiles.cs spells
// out: the mandant setting ImportColorType decides (colour, grey scale, black and white); when it is UserDefined,
// the user's black-and-white preference for UD decides; None (colour) is the fallback.
using Dralalio.Context;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public static class ImportColorTypeExtensions
    {
        public static AdjustColorType GetImportColorType(this CMandantContextData mcd)
        {
            switch (mcd.ImportColorType)
            {
                case ImportColorTypes.Grayscale:
                    return AdjustColorType.Grayscale;
                case ImportColorTypes.Monochrome:
                    return AdjustColorType.Monochrome;
                case ImportColorTypes.UserDefined:
                    return mcd.UserContext != null && mcd.UserContext.Data != null && mcd.UserContext.Data.UD_Convert2BlackAndWhite
                        ? AdjustColorType.Monochrome : AdjustColorType.None;
                default:
                    return AdjustColorType.None;
            }
        }
    }
}
