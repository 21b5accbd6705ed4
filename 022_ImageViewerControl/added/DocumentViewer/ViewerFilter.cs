// Own class that the first commit lacks (namespace DocumentViewer, used by DocViewer,
// UAAnnDocViewer, CtrlWorkflowHeftViewer and the instances): the view settings of a document
// viewer. It starts with the user's standard view of the module (user settings VIEW_*STD) and
// applies a standard view to the DocumentControl whenever one is set, so setting the current one
// again resets the zoom. BitonalFilter holds how bitonal pages are shown; the viewers apply it.
using System;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;

namespace DocumentViewer
{
    public class ViewerFilter
    {
        readonly DocumentControl _control;
        StandardView _standardView;

        public ViewerFilter(DocumentControl control, CUserContext userContext, UniarchModul modul)
        {
            _control = control;
            UserContext = userContext;
            _standardView = UserStandardView(userContext, modul);
        }

        /// <summary>The user the viewer shows documents for (the archive fetches pages with it).</summary>
        public CUserContext UserContext { get; }

        static StandardView UserStandardView(CUserContext userContext, UniarchModul modul)
        {
            int std = 0;
            try
            {
                switch (modul)
                {
                    case UniarchModul.UD: std = userContext.Data.UnidesSTD; break;
                    case UniarchModul.UC: std = userContext.Data.UnicapSTD; break;
                    case UniarchModul.HVE: std = userContext.Data.HVExternSTD; break;
                    default: std = userContext.Data.UAViewSTD; break;
                }
            }
            catch (Exception)
            {
                // no user or no such setting yet: the default below
            }
            return Enum.IsDefined(typeof(StandardView), std) ? (StandardView)std : StandardView.FITWIDTH;
        }

        /// <summary>The standard view; setting it scales the page of the control accordingly.</summary>
        public StandardView StandardViewFilter
        {
            get { return _standardView; }
            set
            {
                _standardView = value;
                _control?.ShowStandardView(value);
            }
        }

        public Bitonal BitonalFilter { get; set; } = Bitonal.GRAYSCALE;
    }
}
