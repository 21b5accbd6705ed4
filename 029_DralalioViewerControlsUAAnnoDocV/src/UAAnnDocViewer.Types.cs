using System;

using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinRadialMenu;

using ImageViewerControl;
using Dralalio.Common;
using common_cs;
using common_cs.Collections;
using DocumentViewer;
using UAManagement;

using Dralalio.UAComm;

using UAAnnotations.Common;
using UAAnnotations.UADokView;
using UAAnnotations.UAAnnoDocView;
using Dralalio.UACommonUD;


//***************************************
namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl {
    /// <summary>
    /// Carries placeholder values for a custom stamp being created, keyed by placeholder name as
    /// listed below.
    /// </summary>
    public class ExtCustomStempCreatingArgs : EventArgs {
        //                  Key     Values
        // Aktuell verwendet: CURDATETIME;  
        // Aktuell verwendet: HEFTSIGN;
        // Bei Bedarf:  ORDNUNGSNUMMER;
        //              BEARBEITER;
        //              WASSERZ;
        public Dictionary<string, string> StempPlaceHolderDocIdxData { get; set; }
    }

    /// <summary>
    /// Designer that hides inherited properties with no meaning for this control from the property
    /// grid.
    /// </summary>
    public class UsrControlDesigner : ControlDesigner {
        protected override void PostFilterProperties(IDictionary properties) {
            // The base filtering runs first, so the removals below apply to the final property set
            // shown in the designer.
            base.PostFilterProperties(properties);
            // Only the designer view changes; the properties still exist on the control and can be
            // set in code.
            string[] strRemoveProps = { "Text", "AllowDrop", "Cursor", "AutoScroll", "AutoSize", "BorderStyle", "AutoValidate",
                "ContextMenuStrip", "AccessibleRole", "AccessibleDescription",
                "AccessibleName", "BackgroundImage", "BackgroundImageLayout", "BackColor",
                "DataBindings", "ForeColor", "RightToLeft", "ApplicationSettings", "ImeMode", "AutoScrollMinSize", "UseWaitCursor",
                "ContextMenuUltra", "StatusBarText", "AutoScrollMargin" };

            // Each listed name is removed from the grid. IDictionary.Remove ignores keys that are
            // absent, so names the control does not expose are harmless.
            foreach (string strOneProp in strRemoveProps) {
                properties.Remove(strOneProp);
                base.PreFilterProperties(properties);
            }
        }
    }
    //***************************************
    internal interface IUAAnnDocViewer {
        /// <summary>
        /// Liefert das Modul.
        /// </summary>
        UniarchModul Modul { get; }

        /// <summary>
        /// Ruft den Anzeigebereich ab.
        /// </summary>
        DocumentControl Viewer { get; }

        /// <summary>
        /// Gibt den aktuell eingestellten Bitonalfilter an bzw. setzt diesen.
        /// </summary>
        Bitonal BitonalFilter { get; set; }

        /// <summary>
        /// Ruft den aktuellen Filter nach Schwarzweiß, Graustufen und Farbe ab oder legt ihn fest.
        /// </summary>
        ViewerFilter ViewerFilter {
            get; set;
        }

        /// <summary>
        /// Gibt den aktuell eingestellten Standardview Ansichtsmodus an bzw. setzt diesen.
        /// </summary>
        StandardView StandardViewFilter { get; set; }

        /// <summary>
        /// Ruft das aktuell aktive Werkzeug ab bzw. setzt dieses.
        /// </summary>
        Tool ActiveTool { get; set; }

        event PageChangedEventHandler PageChanged;
        event PageDisplayedEventHandler PageDisplayed;


        /// <summary>
        /// Ruft die aktuelle Heftnummer ab
        /// </summary>
        string StrHeftId { get; }

        /// <summary>
        /// Ruft ab, ob die Annotationsliste sichtbar ist
        /// </summary>
        bool AnnotationWindowVisible { get; set; }


        /// <summary>
        /// Setzt oder liefert den Design-Status
        /// </summary>

        bool DesignMode { get; set; }

        /// <summary>
        /// Methode zum Speichern der aktuellen Datei.
        /// </summary>
        void SaveCurrentFile();

        int SetOcrText(string txt);

        /// <summary>
        /// Two ways to show a page: by page object, or by document and page identifiers.
        /// </summary>
        void ShowPage(CPage page_union);
        void ShowPage(string docUID, string pageUID);

    }

    /// <summary>
    /// Unlike standard event handlers, this one carries no sender; only the new page ID is passed.
    /// </summary>
    public delegate void PageChangedEventHandler(string strPageID);
    /// <summary>
    /// Follows the standard sender/args pattern, unlike PageChangedEventHandler.
    /// </summary>
    public delegate void PageDisplayedEventHandler(object sender, PageDisplayedEventArgs args);

}
