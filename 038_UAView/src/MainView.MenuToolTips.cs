/*
 * Gives a fixed list of ribbon tools in the main window's toolbars manager a tooltip title and
 * formatted tooltip text. SetMenuToolTips goes through the ribbon one group at a time. For each
 * group it loads the tool collection into one shared local, then looks tools up by their string
 * key and casts each one to ButtonTool, StateButtonTool or ComboBoxTool. It then writes two
 * properties on the tool's SharedProps: the text comes from the project's resources and the title
 * is a literal in the code. The ribbon's tools must already exist under these exact keys when the
 * method runs.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinDataSource;
using UAManagement;

using UAView;
using UAConst;


namespace UAView
{
    public partial class MainView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs straight through, with no branches and no return value; every block finds one tool
        /// and sets its title and formatted text on SharedProps. In the Infragistics toolbars
        /// manager, SharedProps is common to every instance of a tool key, so the tooltip also
        /// appears wherever the same tool is placed elsewhere, for example in another toolbar or
        /// menu.
        /// </summary>
        private void SetMenuToolTips()
        {
            // Cursor over the current group's tool collection; each lookup reads from whatever
            // group was last assigned here, so a block only works if it sits after the
            // reassignment for its own group.
            ToolsCollectionBase groupTools;

            //Datei-> Bearbeiten -> Neue Heftung
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools;
            ButtonTool buttonTool1;
            // The string is the tool key from the ribbon setup, not the caption shown to the user,
            // and it must match exactly, including spaces, umlauts and underscores. If the key is
            // missing or the tool is of another class, the method stops here with an exception and
            // every later tool keeps no tooltip.
            buttonTool1 = (ButtonTool)groupTools["Neue Heftung"];
            // ToolTipTextFormatted takes Infragistics formatted text rather than plain text, so
            // the resource strings can carry markup; the title, by contrast, is a plain literal
            // held in this code.
            buttonTool1.SharedProps.ToolTipTextFormatted = Properties.Resources.TTNeueHeftung;
            buttonTool1.SharedProps.ToolTipTitle = "Neue Heftung";

            //Datei-> Bearbeiten -> Alle Versionen suchen
            ButtonTool buttonTool2;

            // Still reads from the Bearbeiten group loaded above; the tool is keyed "Alle
            // Versionen anzeigen", while its tooltip title reads "Versionen suchen".
            buttonTool2 = (ButtonTool)groupTools["Alle Versionen anzeigen"];
            buttonTool2.SharedProps.ToolTipTextFormatted = Properties.Resources.TTAlleVersionenSuchen;
            buttonTool2.SharedProps.ToolTipTitle = "Versionen suchen";

            //Datei->Bearbeiten->Heftung bearbeiten
            ButtonTool buttonTool3;

            // The resource name TTHeftungs_edit has its own spelling, so resource names cannot be
            // derived from the keys and must be checked against the resource file.
            buttonTool3 = (ButtonTool)groupTools["Heftung bearbeiten"];
            buttonTool3.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHeftungs_edit;
            buttonTool3.SharedProps.ToolTipTitle = "Heftung bearbeiten";

            //Ansicht -> Fenster -> Max. Treffer
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools;
            // Switches to the tab keyed "Ansicht_", with a trailing underscore; this is a
            // different key from "Ansicht", which is used for the Bild group further down. The
            // ComboBoxTool cast must match the class this tool was created with.
            ComboBoxTool comboBoxTool1 = (ComboBoxTool)groupTools["Max. Treffer"];

            // SharedProps is available on combo box tools as well as on buttons, so the tooltip is
            // set the same way whatever the tool class.
            comboBoxTool1.SharedProps.ToolTipTextFormatted = Properties.Resources.TTMaximaleTrefferanzahl;
            comboBoxTool1.SharedProps.ToolTipTitle = "Maximale Trefferanzahl";

            //Datei -> Bearbeiten -> Suchen
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools;
            ButtonTool buttonTool4;

            buttonTool4 = (ButtonTool)groupTools["Suchen"];
            buttonTool4.SharedProps.ToolTipTextFormatted = Properties.Resources.TTSuchen;
            // The title "Archivsuche" differs from the key "Suchen"; the user sees only the title,
            // and the key serves only the lookup.
            buttonTool4.SharedProps.ToolTipTitle = "Archivsuche";

            //Datei->Bearbeiten->Projektsuche
            ButtonTool buttonTool5;

            buttonTool5 = (ButtonTool)groupTools["Projektsuche"];
            buttonTool5.SharedProps.ToolTipTextFormatted = Properties.Resources.TTProjektsuche;
            buttonTool5.SharedProps.ToolTipTitle = "Projektsuche";

            //Datei->Bearbeiten->Heftung auschecken
            ButtonTool buttonTool6;
            // The key has an underscore where the comment above has a space, and the lookup needs
            // the key's exact form; the title "Ausgecheckte Heftungen" is not the key text.
            buttonTool6 = (ButtonTool)groupTools["Heftung_auschecken"];
            buttonTool6.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHeftung_auschecken;
            buttonTool6.SharedProps.ToolTipTitle = "Ausgecheckte Heftungen";

            //Datei->Bearbeiten->Dokument extern bearbeiten 
            ButtonTool buttonTool7;
            buttonTool7 = (ButtonTool)groupTools["Dokument extern bearbeiten"];
            buttonTool7.SharedProps.ToolTipTextFormatted = Properties.Resources.TTDokumentExternBearbeiten;
            buttonTool7.SharedProps.ToolTipTitle = "Dokument extern bearbeiten";


            // TOOLS  

            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools;
            // Tools in this group are of mixed classes: the first four are cast to
            // StateButtonTool, while the stretch and rotate tools fetched from the same group
            // later are cast to ButtonTool, so every cast follows the class of that single tool.
            StateButtonTool stateButtonTool1;

            //Datei-> Tools -> Zoom Mausklick 
            stateButtonTool1 = (StateButtonTool)groupTools["Zoom Mausklick"];
            stateButtonTool1.SharedProps.ToolTipTextFormatted = Properties.Resources.TTZoomMausklick;
            stateButtonTool1.SharedProps.ToolTipTitle = "Zoom Mausklick";

            //Datei-> Tools -> Kein Tool 
            StateButtonTool stateButtonTool2;

            // The key "ToolNone" is English and its title "Kein Tool" is German; only the title is
            // displayed.
            stateButtonTool2 = (StateButtonTool)groupTools["ToolNone"];
            stateButtonTool2.SharedProps.ToolTipTextFormatted = Properties.Resources.TTToolNone;
            stateButtonTool2.SharedProps.ToolTipTitle = "Kein Tool";

            //Datei->   Tools -> Bild schieben

            StateButtonTool stateButtonTool3;

            stateButtonTool3 = (StateButtonTool)groupTools["Bild schieben"];
            stateButtonTool3.SharedProps.ToolTipTextFormatted = Properties.Resources.TTBildschieben;
            stateButtonTool3.SharedProps.ToolTipTitle = "Bild schieben";

            //Datei->Tools-> Zoom Rahmen
            StateButtonTool stateButtonTool4;

            stateButtonTool4 = (StateButtonTool)groupTools["Zoom Rahmen"];
            stateButtonTool4.SharedProps.ToolTipTextFormatted = Properties.Resources.TTZoomRahmen;
            stateButtonTool4.SharedProps.ToolTipTitle = "Zoom Rahmen";


            // EXPORT

            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Export"].Tools;
            // The Export group holds only ButtonTools, seven of them including the import tool at
            // the end.
            ButtonTool buttonTool8;
            //Datei -> Export -> Unicapture 
            buttonTool8 = (ButtonTool)groupTools["Unicapture"];
            buttonTool8.SharedProps.ToolTipTextFormatted = Properties.Resources.TTUnicapture;
            buttonTool8.SharedProps.ToolTipTitle = "Export Unicapture";

            //Datei -> Export -> Unides
            ButtonTool buttonTool9;
            // The key "UnidesExp" is looked up in the Export group, separately from the "Unides"
            // key fetched later from the Programmaufrufe group.
            buttonTool9 = (ButtonTool)groupTools["UnidesExp"];
            buttonTool9.SharedProps.ToolTipTextFormatted = Properties.Resources.TTUnidesExp;
            buttonTool9.SharedProps.ToolTipTitle = "Export Unides";

            //Datei -> Export -> Unides Austauschdatei
            ButtonTool buttonTool10;
            buttonTool10 = (ButtonTool)groupTools["Unides Austauschdatei"];
            buttonTool10.SharedProps.ToolTipTextFormatted = Properties.Resources.TTUnidesAustauschdatei;
            buttonTool10.SharedProps.ToolTipTitle = "Unides-Austauschdatei";

            //Datei -> Export ->Archiv Austauschdatei

            ButtonTool buttonTool11;
            buttonTool11 = (ButtonTool)groupTools["Archiv Austauschdatei"];
            buttonTool11.SharedProps.ToolTipTextFormatted = Properties.Resources.TTArchivAustauschdatei;
            buttonTool11.SharedProps.ToolTipTitle = "Export Archiv-Austauschdatei";

            //Datei -> Export ->Austauschdatei inkl. Struktur

            ButtonTool buttonTool12;
            buttonTool12 = (ButtonTool)groupTools["Austauschdatei inkl. Struktur"];
            buttonTool12.SharedProps.ToolTipTextFormatted = Properties.Resources.TTAustauschdateiinklStruktur;
            buttonTool12.SharedProps.ToolTipTitle = "Export Archiv-Austauschdatei inkl. Struktur";

            //Datei -> Export ->Externer Datenträger

            ButtonTool buttonTool13;
            buttonTool13 = (ButtonTool)groupTools["Externer Datenträger"];
            // The resource name contains an umlaut, which C# allows in identifiers.
            buttonTool13.SharedProps.ToolTipTextFormatted = Properties.Resources.TTExternerDatenträger;
            buttonTool13.SharedProps.ToolTipTitle = "Export Externer Datenträger";

            //Datei -> Export ->importiere Austauschdatei
            ButtonTool buttonTool14;
            // This import tool is looked up in the Export group, so it has to stay before the
            // switch to the Module group.
            buttonTool14 = (ButtonTool)groupTools["von Austauschdatei importieren"];
            buttonTool14.SharedProps.ToolTipTextFormatted = Properties.Resources.TTAustauschdateiImportieren;
            buttonTool14.SharedProps.ToolTipTitle = "Austauschdatei importieren";

            //Datei -> Module ->Dokumentenerfassung
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Module"].Tools;
            ButtonTool buttonTool15;
            buttonTool15 = (ButtonTool)groupTools["Dokumentenerfassung"];
            buttonTool15.SharedProps.ToolTipTextFormatted = Properties.Resources.TTDokumentenerfassung;
            buttonTool15.SharedProps.ToolTipTitle = "Dokumentenerfassung";

            //Datei -> Module ->Rechnungsverarbeitung
            ButtonTool buttonTool16;
            buttonTool16 = (ButtonTool)groupTools["Rechnungsverarbeitung"];
            buttonTool16.SharedProps.ToolTipTextFormatted = Properties.Resources.TTRechnungsverarbeitung;
            buttonTool16.SharedProps.ToolTipTitle = "Rechnungsverarbeitung";

            // PROGRAMMAUFRUFE
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Programmaufrufe"].Groups["Programmaufrufe"].Tools;
            ButtonTool buttonTool17;
            //Programmaufrufe -> Programmaufrufe ->Unicapture Extras
            buttonTool17 = (ButtonTool)groupTools["Unicapture Extras"];
            buttonTool17.SharedProps.ToolTipTextFormatted = Properties.Resources.TTUnicaptureExtras;
            // The title "Unicapture" is shorter than the key "Unicapture Extras"; the export tool
            // keyed "Unicapture" above gets its own tooltip.
            buttonTool17.SharedProps.ToolTipTitle = "Unicapture";

            //Programmaufrufe -> Programmaufrufe ->Unides
            ButtonTool buttonTool18;
            buttonTool18 = (ButtonTool)groupTools["Unides"];
            buttonTool18.SharedProps.ToolTipTextFormatted = Properties.Resources.TTUnides;
            buttonTool18.SharedProps.ToolTipTitle = "Unides";

            //Programmaufrufe ->Programmaufrufe ->ArchivManager
            ButtonTool buttonTool19;
            buttonTool19 = (ButtonTool)groupTools["Archiv Manager"];
            buttonTool19.SharedProps.ToolTipTextFormatted = Properties.Resources.TTArchivManager;
            buttonTool19.SharedProps.ToolTipTitle = "ArchivManager";

            // DATEI

            //DAtei -> Bearbeiten -> Heftung schließen
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Bearbeiten"].Tools;
            ButtonTool buttonTool20;
            // The key says "Alle Heftungen schließen", while the title shortens it to "Heftungen
            // schließen".
            buttonTool20 = (ButtonTool)groupTools["Alle Heftungen schließen"];
            buttonTool20.SharedProps.ToolTipTextFormatted = Properties.Resources.TTAlleHeftungenschließen;
            buttonTool20.SharedProps.ToolTipTitle = "Heftungen schließen";


            // ANSICHT


            // Ansicht -> Fenster ->Neue Heftungsfenster 
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools;
            // A toggle tool; its title "Neuer Heftungs-Reiter" speaks of a tab, while its key
            // speaks of a window.
            StateButtonTool stateButtonTool10 = (StateButtonTool)groupTools["Immer neues Heftungs-Fenster"];
            stateButtonTool10.SharedProps.ToolTipTextFormatted = Properties.Resources.TTImmerneuesHeftungsFenster;
            stateButtonTool10.SharedProps.ToolTipTitle = "Neuer Heftungs-Reiter";

            //Ansicht -> Fenster ->Reset
            ButtonTool buttonTool22 = (ButtonTool)groupTools["Reset Panes"];
            buttonTool22.SharedProps.ToolTipTextFormatted = Properties.Resources.TTResetPanes;
            buttonTool22.SharedProps.ToolTipTitle = "Fenstereinstellungen zurücksetzen";

            //Ansicht -> Fenster ->SuchFenster / Suchbereich anzeigen 
            ButtonTool buttonTool23 = (ButtonTool)groupTools["Suchbereich anzeigen"];
            buttonTool23.SharedProps.ToolTipTextFormatted = Properties.Resources.TTSuchbereichAnzeigen;
            buttonTool23.SharedProps.ToolTipTitle = "Suchbereich anzeigen";

            //Ansicht -> Fenster ->Journal
            StateButtonTool stateButtonTool12 = (StateButtonTool)groupTools["JournalKey"];
            stateButtonTool12.SharedProps.ToolTipTextFormatted = Properties.Resources.TTJournal;
            stateButtonTool12.SharedProps.ToolTipTitle = "Journal";

            //Ansicht -> Fenster -> Als gelöscht markierte anzeigen
            StateButtonTool stateButtonTool13 = (StateButtonTool)groupTools["ShowDocsMarkedAsDeleted"];
            stateButtonTool13.SharedProps.ToolTipTextFormatted = Properties.Resources.TTShowDocsMarkedAsDeleted;
            stateButtonTool13.SharedProps.ToolTipTitle = "Als gelöscht markierte anzeigen";

            //Ansicht -> Fenster ->SEPA-Journal
            StateButtonTool stateButtonTool17 = (StateButtonTool)groupTools["SEPAJournalKey"];
            stateButtonTool17.SharedProps.ToolTipTextFormatted = Properties.Resources.TTSEPAJournal;
            stateButtonTool17.SharedProps.ToolTipTitle = "SEPAJournal";

            //Ansicht -> Fenster ->Dokumentenveröffentlichung
            StateButtonTool stateButtonTool18 = (StateButtonTool)groupTools["Dokumentenveröffentlichung"];
            // The resource name TTPublishDoc does not follow the German key, another case where
            // the resource name has to be looked up rather than derived.
            stateButtonTool18.SharedProps.ToolTipTextFormatted = Properties.Resources.TTPublishDoc;
            stateButtonTool18.SharedProps.ToolTipTitle = "Dokumentenveröffentlichung";

            //Ansicht -> Fenster ->Workflowmonitor
            StateButtonTool stateButtonTool19 = (StateButtonTool)groupTools["WorkflowMonitorKey"];
            stateButtonTool19.SharedProps.ToolTipTextFormatted = Properties.Resources.TTWorkflowMonitor;
            stateButtonTool19.SharedProps.ToolTipTitle = "WorkflowMonitor";

            //Ansicht -> Fenster -> Jobliste
            StateButtonTool stateButtonTool24 = (StateButtonTool)groupTools["JobArchivCtrlKey"];
            stateButtonTool24.SharedProps.ToolTipTextFormatted = Properties.Resources.TTJobliste;
            stateButtonTool24.SharedProps.ToolTipTitle = "Jobliste";

            //Ansicht -> Fenster -> Wiedervorlage
            StateButtonTool stateButtonTool25 = (StateButtonTool)groupTools["Wiedervorlagen"];
            stateButtonTool25.SharedProps.ToolTipTextFormatted = Properties.Resources.TTWiedervorlage;
            stateButtonTool25.SharedProps.ToolTipTitle = "Wiedervorlage";

            //Einstellungen -> Benutzer -> Passwort ändern
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Einstellungen"].Groups["Benutzer"].Tools;
            ButtonTool buttonTool2yy;

            // The key contains an umlaut ("Passwort ändern").
            buttonTool2yy = (ButtonTool)groupTools["Passwort ändern"];
            buttonTool2yy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTChangePwd;
            buttonTool2yy.SharedProps.ToolTipTitle = "Passwort ändern";

            // Ansicht -> BitonalesFiltern -> Bitonal_ Normal
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["BitonalesFiltern"].Tools;
            StateButtonTool stateButtonTool28 = (StateButtonTool)groupTools["BitonalNormal"];
            stateButtonTool28.SharedProps.ToolTipTextFormatted = Properties.Resources.TTBitonalNormal;
            stateButtonTool28.SharedProps.ToolTipTitle = "Bitonal Normal";

            //Ansicht -> BitonalesFiltern -> Bitonal Graustufen
            StateButtonTool stateButtonTool29 = (StateButtonTool)groupTools["BitonalGraustufen"];
            stateButtonTool29.SharedProps.ToolTipTextFormatted = Properties.Resources.TTBitonalGraustufen;
            stateButtonTool29.SharedProps.ToolTipTitle = "Bitonal Graustufen";

            //Ansicht -> BitonalesFiltern -> Bitonal Schwarz
            StateButtonTool stateButtonTool30 = (StateButtonTool)groupTools["BitonalSchwarz"];
            stateButtonTool30.SharedProps.ToolTipTextFormatted = Properties.Resources.TTBitonalSchwarz;
            stateButtonTool30.SharedProps.ToolTipTitle = "Bitonal Schwarz";

            // Ansicht -> Palette -> Palette Fixed
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Palette"].Tools;
            // The Palette group holds two ButtonTools; their titles keep the English words from
            // the keys.
            ButtonTool buttonTool1xyz = (ButtonTool)groupTools["PaletteFixed"];
            buttonTool1xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTPaletteFixed;
            buttonTool1xyz.SharedProps.ToolTipTitle = "Palette Fixed";

            //Ansicht -> Palette -> Palette Netscape
            ButtonTool buttonTool2xyz = (ButtonTool)groupTools["PaletteNetscape"];
            buttonTool2xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTPaletteNetscape;
            buttonTool2xyz.SharedProps.ToolTipTitle = "Palette Netscape";

            //Datei -> Tools -> Strecken auf Fenstergröße
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools;
            ButtonTool buttonTool3xyz;

            buttonTool3xyz = (ButtonTool)groupTools["Strecken auf Fenstergröße"];
            buttonTool3xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTStreckenaufFenstergröße;
            // The titles "Alles zeigen", "Ganze Höhe" and "Volle Breite" given here are also given
            // to three tools of the Standard auswählen group below, so both sets show the same
            // titles.
            buttonTool3xyz.SharedProps.ToolTipTitle = "Alles zeigen";

            ButtonTool buttonTool4xyz;
            buttonTool4xyz = (ButtonTool)groupTools["Höhe"];
            buttonTool4xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHöhe;
            buttonTool4xyz.SharedProps.ToolTipTitle = "Ganze Höhe";

            ButtonTool buttonTool5xyz;
            buttonTool5xyz = (ButtonTool)groupTools["Breite"];
            buttonTool5xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTBreite;
            buttonTool5xyz.SharedProps.ToolTipTitle = "Volle Breite";

            //Ansicht - Standard auswählen
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Standard auswählen"].Tools;
            ButtonTool buttonTool6x = (ButtonTool)groupTools["Alles zeigen"];
            buttonTool6x.SharedProps.ToolTipTextFormatted = Properties.Resources.TTAlleszeigen;
            buttonTool6x.SharedProps.ToolTipTitle = "Alles zeigen";

            // A StateButtonTool placed between ButtonTools of the same group.
            StateButtonTool stateButtonTool33xyz = (StateButtonTool)groupTools["Zentrieren bei Zoom"];
            stateButtonTool33xyz.SharedProps.ToolTipTextFormatted = Properties.Resources.TTZentrierenBeiZoom;
            stateButtonTool33xyz.SharedProps.ToolTipTitle = "Zentrieren bei Zoom";

            ButtonTool buttonTool7x = (ButtonTool)groupTools["Volle Breite"];
            buttonTool7x.SharedProps.ToolTipTextFormatted = Properties.Resources.TTVolleBreite;
            buttonTool7x.SharedProps.ToolTipTitle = "Volle Breite";

            ButtonTool buttonTool8x = (ButtonTool)groupTools["Volle Höhe"];
            buttonTool8x.SharedProps.ToolTipTextFormatted = Properties.Resources.TTVolleHöhe;
            buttonTool8x.SharedProps.ToolTipTitle = "Ganze Höhe";


            // Ansicht -> Bild -> Horizontal Spiegeln
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht"].Groups["Bild"].Tools;
            ButtonTool buttonTool1xy = (ButtonTool)groupTools["Horizontal Spiegeln"];
            buttonTool1xy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHorizontalSpiegeln;
            buttonTool1xy.SharedProps.ToolTipTitle = "Horizontal spiegeln";

            //Ansicht -> Bild -> Vertical Spiegeln
            ButtonTool buttonTool2xy = (ButtonTool)groupTools["Vertical Spiegeln"];
            buttonTool2xy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTVerticalSpiegeln;
            buttonTool2xy.SharedProps.ToolTipTitle = "Vertikal spiegeln";

            //Datei -> Tools -> drehen links
            ButtonTool buttonTool3xy;
            // The variable is declared before the group switch, but the switch itself must come
            // before the lookup, because groupTools still points at Ansicht/Bild.
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Datei"].Groups["Tools"].Tools;
            // The key "Drehen 90°" contains a degree sign; the title names it as a left turn, and
            // the next key adds "rechts" for the opposite direction.
            buttonTool3xy = (ButtonTool)groupTools["Drehen 90°"];
            buttonTool3xy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTDrehen90;
            buttonTool3xy.SharedProps.ToolTipTitle = "Drehen links";

            //Datei -> Tools -> drehen rechts
            ButtonTool buttonTool4xy;
            buttonTool4xy = (ButtonTool)groupTools["Drehen 90° rechts"];
            buttonTool4xy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTDrehenrechts;
            buttonTool4xy.SharedProps.ToolTipTitle = "Drehen rechts";

            // HILFE
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Hilfe"].Groups["Hilfe"].Tools;

            //Hilfe -> Hilfe -> Hilfethemen
            ButtonTool buttonTool;
            // The Hilfe tab and its group share the key "Hilfe"; Info from the same group is
            // handled later, after another group switch.
            buttonTool = (ButtonTool)groupTools["Hilfethemen"];
            buttonTool.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHilfethemen;
            buttonTool.SharedProps.ToolTipTitle = "Hilfethemen";

            //Hilfe -> Hilfe -> Hilfe
            ButtonTool buttonTool2y;
            // The key has a trailing underscore; the title is built by concatenation, so "Hilfe" +
            // " ( F1 )" gives "Hilfe ( F1 )".
            buttonTool2y = (ButtonTool)groupTools["Hilfe_"];
            buttonTool2y.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHilfe_;
            buttonTool2y.SharedProps.ToolTipTitle = "Hilfe" + " ( F1 )";

            //Optionen
            groupTools = ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.Tools;
            ButtonTool buttonToolOptionen;
            // The key "LoadStyle" is shown with the title "Optionen".
            buttonToolOptionen = (ButtonTool)groupTools["LoadStyle"];
            buttonToolOptionen.SharedProps.ToolTipTextFormatted = Properties.Resources.TTOptionen;
            buttonToolOptionen.SharedProps.ToolTipTitle = "Optionen";

            //Ansicht -> Fenster - Vertikale Anzeige
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools;
            StateButtonTool stateButtonToolx1;
            // The three layout toggles of the Fenster group follow; the group is loaded again here
            // because groupTools pointed at the application menu footer.
            stateButtonToolx1 = (StateButtonTool)groupTools["Vertikale Anzeige"];
            stateButtonToolx1.SharedProps.ToolTipTextFormatted = Properties.Resources.TTVertikaleAnzeige;
            stateButtonToolx1.SharedProps.ToolTipTitle = "Vertikale Anzeige";

            //Ansicht -> Fenster - Horizontale Anzeige
            StateButtonTool stateButtonToolx2;
            stateButtonToolx2 = (StateButtonTool)groupTools["Horizontale Anzeige"];
            stateButtonToolx2.SharedProps.ToolTipTextFormatted = Properties.Resources.TTHorizontaleAnzeige;
            stateButtonToolx2.SharedProps.ToolTipTitle = "Horizontale Anzeige";

            //Ansicht -> Fenster - Überlappende Anzeige
            StateButtonTool stateButtonToolx3;
            stateButtonToolx3 = (StateButtonTool)groupTools["Überlappende Anzeige"];
            // The resource name is spelled with a single p, unlike the key; it has to match the
            // resource as it is defined.
            stateButtonToolx3.SharedProps.ToolTipTextFormatted = Properties.Resources.TTÜberlapendeAnzeige;
            stateButtonToolx3.SharedProps.ToolTipTitle = "Überlappende Anzeige";

            // Ansicht -> Fenster -> Systemfelder anzeigen
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools;
            StateButtonTool stateButtonTool3x = (StateButtonTool)groupTools["Systemfelder anzeigen"];
            stateButtonTool3x.SharedProps.ToolTipTextFormatted = Properties.Resources.TTSystemfelder;
            stateButtonTool3x.SharedProps.ToolTipTitle = "Systemfelder";

            //Ansicht -> Fenster -> Versionen anzeigen
            StateButtonTool stateButtonTool31;

            // The title "Versionsverlauf zeigen" differs from the key "Versionen anzeigen".
            stateButtonTool31 = (StateButtonTool)groupTools["Versionen anzeigen"];
            stateButtonTool31.SharedProps.ToolTipTextFormatted = Properties.Resources.TTVersionenAnzeigen;
            stateButtonTool31.SharedProps.ToolTipTitle = "Versionsverlauf zeigen";

            // Hilfe -> Info
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Hilfe"].Groups["Hilfe"].Tools;
            ButtonTool buttonTool5y;
            // The Hilfe group is loaded again because the lookups in between used other
            // collections.
            buttonTool5y = (ButtonTool)groupTools["Info"];
            buttonTool5y.SharedProps.ToolTipTextFormatted = Properties.Resources.TTInfo;
            buttonTool5y.SharedProps.ToolTipTitle = "Info";

            // Ribbon -> Reiterleiste -> Hilfe zum Fenster
            groupTools = ultraToolbarsManager1.Ribbon.TabItemToolbar.Tools;
            ButtonTool buttonTool1xx;
            buttonTool1xx = (ButtonTool)groupTools["WindowHelp"];
            buttonTool1xx.SharedProps.ToolTipTextFormatted = Properties.Resources.TTWindowHelp;
            buttonTool1xx.SharedProps.ToolTipTitle = "Hilfe zum Gebrauch von Uniview";

            //Einstellungen -> Benutzer -> Maskensuche anzeigen
            groupTools = ultraToolbarsManager1.Ribbon.Tabs["Einstellungen"].Groups["Benutzer"].Tools;
            // A toggle tool in the Benutzer group, next to the password tool set earlier.
            StateButtonTool stateButtonTool1xy = (StateButtonTool)groupTools["KeyShowMaskSearch"];
            stateButtonTool1xy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTShowMaskSearch;
            stateButtonTool1xy.SharedProps.ToolTipTitle = "Maskensuche anzeigen";

            //Einstellungen -> Benutzer -> Standardfelder
            ButtonTool buttonTool1yy = (ButtonTool)groupTools["Standardfelder"];
            buttonTool1yy.SharedProps.ToolTipTextFormatted = Properties.Resources.TTStandardfelder;
            buttonTool1yy.SharedProps.ToolTipTitle = "Standardfelder einstellen";

        }
    }
}
