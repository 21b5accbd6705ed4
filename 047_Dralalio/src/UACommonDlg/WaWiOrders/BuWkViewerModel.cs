/*
 * Plain data holders. One carries two identifiers and an array of highlight items. The other pairs
 * that model with an annotations string.
 */
using Newtonsoft.Json;

namespace Dralalio.UACommonDlg.WaWiOrders
{
    public class BuWkViewerModel
    {
        public string UID_PAGE { get; set; }

        public string UID_HEFT { get; set; }

        public Dralalio.UACommonDlg.Wawi.BuWkMng.HighlightItem[] HighlightItems { get; set; }
    }

    public class BuWkViewerModelNg
    {
        public BuWkViewerModel ViewModel;
        public string HighlightAnnotations;
    }
}
