// Two element types of an e-invoice (a tax breakdown and a logistics service charge) that the XRechnung
// extractor (XRechnungIdxExtractorBase) declares lists of but never fills or reads; the source uses
// them but does not declare them. They carry no members because no caller uses any.
namespace Dralalio.UACommonUD.XRechnungSemanticModel
{
    public class TradeTaxType
    {
    }

    public class LogisticsServiceChargeType
    {
    }
}
