// Own dialog that the first commit lacks (UAView: menu "LoadStyle" opens it and listens to its
// Browser's DocViewerStyleChanged and SaveStyle): the style dialog. It lists the application styles
// of DEF_BIN\<folder> in a UAStyleBrowser; confirming a style stores it as the user's style
// (VIEW_UASTYLE) and loads it.
using System.IO;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using UAStyleBrowse;

namespace UAStyleBrowserExample
{
    public class UAStyleEx : Form
    {
        readonly CUserContext _userContext;

        public UAStyleBrowser Browser { get; } = new UAStyleBrowser { Dock = DockStyle.Fill };

        public UAStyleEx(UniarchModul modul, CSystemContext sysContext, CUserContext userContext, string styleFolder)
        {
            _userContext = userContext;
            Text = "Stil auswählen";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 320);
            Controls.Add(Browser);
            Browser.LoadStyles(Path.Combine(sysContext.Data.DirectoryContext.DEF_BIN, styleFolder), userContext.Data.VIEW_UASTYLE);
            Browser.SaveStyle += OnSaveStyle;
        }

        void OnSaveStyle(string strStyleFile)
        {
            if (Infragistics.Win.AppStyling.StyleManager.Load(strStyleFile))
                _userContext.Data.VIEW_UASTYLE = strStyleFile;
        }
    }
}
