using System.Web;
using Dralalio.UACommonDlg.Wawi.BuWkMng;

namespace UAWebCaptureService.Models.Wareneingang
{
    /// <summary>
    /// Basisklasse für die Kapselung von WAWI-Anfragen
    /// </summary>
    public class WawiRequest<T> : WawiRequestBase
    {
        public T Value { get; set; }
    }

    /// <summary>
    /// Klasse für die Kapselung von WAWI-Anfragen
    /// </summary>
    public class WawiRequestBase
    {
        public BuWkStateContext Context { get; set; }
    }

    /// <summary>
    /// Basisklasse für die Erstellung von WAWI-Antworten
    /// </summary>
    public class WawiResponse<T> : WawiResponseBase
    {
        /// <summary>
        /// Initialisiert eine Instanz der Klasse.
        /// </summary>
        public WawiResponse(BuWkStateContext context, T value, int viewState = 0)
            : base(context, viewState)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    /// <summary>
    /// Basisklasse für die Erstellung von WAWI-Antworten
    /// </summary>
    public class WawiResponseBase
    {
        /// <summary>
        /// Initialisiert eine Instanz der Klasse.
        /// </summary>
        /// <param name="context"></param>
        public WawiResponseBase(BuWkStateContext context, int viewState = 0)
        {
            Context = context;
            VIEW_STATE = viewState;
        }

        /// <summary>
        /// Hält den Kontext der WAWI-Anfrage
        /// </summary>
        public BuWkStateContext Context { get; set; }

        public int VIEW_STATE { get; set; }
    }

}
