namespace UAView
{
    partial class MainView
    {
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("3adcfe22-3754-459f-9d54-6626e0a833b6"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("90f04ae0-5cf2-451a-8af5-bd526beffbc7"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("3adcfe22-3754-459f-9d54-6626e0a833b6"), -1);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadStyle");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Beenden");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Speichern");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Speichern unter");
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("DruckenGalleryTool");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Versenden");
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("Trefferliste");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelLastDocs");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("Zuletzt verwendete Dokumente");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Datei");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Bearbeiten");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Suchen");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alle Versionen anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Projektsuche");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Alle Heftungen schließen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung bearbeiten");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Neue Heftung");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung_auschecken");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokument extern bearbeiten");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Höhe");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Breite");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Strecken auf Fenstergröße");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 90°");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 90° rechts");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Mausklick", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Rahmen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bild schieben", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolNone", "");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Export");
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool3 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("DruckenGalleryTool");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Versenden");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Speichern unter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Externer Datenträger");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unides Austauschdatei");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archiv Austauschdatei");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Austauschdatei inkl. Struktur");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unicapture");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UnidesExp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool130 = new Infragistics.Win.UltraWinToolbars.ButtonTool("von Austauschdatei importieren");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup11 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Module");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolDokArch = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokumentenerfassung");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolInvoiceAuthorize = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rechnungsverarbeitung");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup17 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Ansicht_");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup15 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Standard auswählen");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Volle Höhe", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Volle Breite", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alles zeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zentrieren bei Zoom", "");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup14 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Fenster");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Vertikale Anzeige", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Horizontale Anzeige", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Überlappende Anzeige", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Immer neues Heftungs-Fenster", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool31 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Systemfelder anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Versionen anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Max. Treffer");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Panes");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Suchbereich anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("JournalKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SEPAJournalKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowDocsMarkedAsDeleted", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dokumentenveröffentlichung", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Wiedervorlagen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WorkflowMonitorKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("JobArchivCtrlKey", "");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup16 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("BitonalesFiltern");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalNormal", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalGraustufen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool30 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalSchwarz", "");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup13 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Palette");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PaletteFixed");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PaletteNetscape");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab3 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Ansicht");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup19 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Anpassen");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup18 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Bild");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Horizontal Spiegeln");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Vertical Spiegeln");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup20 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Fenster");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup21 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab4 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Programmaufrufe");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup23 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Programmaufrufe");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unicapture Extras");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unides");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archiv Manager");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab5 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Einstellungen");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup26 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Benutzer");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Passwort ändern");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool33 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("KeyShowMaskSearch", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Standardfelder");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup25 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Palette");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup24 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Tastatursteuerung");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool32 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Tastatursteuerung", "");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup22 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Aussehen");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup27 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("AppDefaults");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Panes");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab6 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Hilfe");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup28 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Hilfe");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpThemesTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Hilfethemen");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolHelp = new Infragistics.Win.UltraWinToolbars.ButtonTool("Hilfe_");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Info");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WindowHelp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drucken");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rückgängig");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ausschneiden");
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Kopieren");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Einfügen");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Löschen");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Suchen");
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Speichern");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Speichern unter");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool1 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("PopupControlContainerTool1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokument drucken");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung drucken");
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool4 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("DruckenGalleryTool");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftungsprint");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokumentprint");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintOptionsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintOptions");
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool8 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("SendStapling");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung senden");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokument senden");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("ListTool1");
			Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem5 = new Infragistics.Win.UltraWinToolbars.ListToolItem();
			Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem6 = new Infragistics.Win.UltraWinToolbars.ListToolItem();
			Infragistics.Win.UltraWinToolbars.FontListTool fontListTool1 = new Infragistics.Win.UltraWinToolbars.FontListTool("FontListTool1");
			Infragistics.Win.UltraWinToolbars.ListTool listTool12 = new Infragistics.Win.UltraWinToolbars.ListTool("Zuletzt verwendete Dokumente");
			Infragistics.Win.UltraWinToolbars.LabelTool LabelLastDoks = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelLastDocs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftungsprint");
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool34 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Kein", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool35 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Lupe", "");
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool38 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bild schieben", "");
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool39 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Rahmen", "");
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool40 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom Mausklick", "");
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Suche speichern");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool10 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Suche laden");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool11 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("Trefferliste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Excel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrefLstSpeichern");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Excel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unicapture");
			Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unides Austauschdatei");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archiv Austauschdatei");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Austauschdatei inkl. Struktur");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Externer Datenträger");
			Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unicapture Extras");
			Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Unides");
			Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archiv Manager");
			Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Benutzer Manager");
			Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Internet Update");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Beenden");
			Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Hilfe");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tutorial");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Hilfethemen");
			Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Hilfe_");
			Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tutorial_");
			Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool36 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Annotations", "");
			Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool37 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PanelFenster", "");
			Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool41 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolNone", "");
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ControlContainerTool1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Normal");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Strecken auf Fenstergröße");
			Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fenstergröße");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Höhe");
			Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Breite");
			Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrefLstSpeichern");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Horizontal Spiegeln");
			Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Vertical Spiegeln");
			Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 90°");
			Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 180°");
			Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 270°");
			Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Beliebiger Winkel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Scheren");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Entzerren");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Autotrim");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Größe ändern");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Glätten");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Linien entfernen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Punkte entfernen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ränder entfernen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftlochung entfernen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool127 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text invertieren");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Maximale Trefferanzahl_");
			Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem25 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem27 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem28 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem29 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem30 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem31 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool131 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PaletteFixed");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool132 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PaletteNetscape");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool42 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Tastatursteuerung", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadStyle");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset Panes");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokumentprint");
			Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool43 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Merkzettel", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool44 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Merkzettel_", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolAnnotationsInContainers = new Infragistics.Win.UltraWinToolbars.StateButtonTool("StateButtonTool1", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool SendConfigurationTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("StateButtonTool2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool4");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ComboBoxTool1");
			Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem32 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem33 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem34 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem35 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem36 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.PopupControlContainerTool BemerkungenTool = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("DruckOptionen");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bemerkungen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool46 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DMS-Daten", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool47 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Index-Daten", "");
			Infragistics.Win.UltraWinToolbars.PopupControlContainerTool SendOptionsTool1 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("PopupControlContainerTool2");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool48 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Indexdaten_versenden", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool49 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dmsdaten_versenden", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool CloseAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("Alle Heftungen schließen");
			Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool50 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Erfassung anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool51 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Index anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool52 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Felder anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool53 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Abfrage anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintOptionsTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintOptions");
			Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool129 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Versenden_Optionen");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool54 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Immer neues Heftungs-Fenster", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool133 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung bearbeiten");
			Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NuStapOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("Neue Heftung");
			Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Max. Treffer");
			Infragistics.Win.ValueList valueList4 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool134 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Vertikale Anzeige", "");
			Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool135 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Horizontale Anzeige", "");
			Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool136 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Überlappende Anzeige", "");
			Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool137 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alles zeigen", "");
			Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool138 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Volle Breite", "");
			Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool139 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Volle Höhe", "");
			Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Systemfelder anzeigen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Versionen anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Info");
			Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalNormal", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalGraustufen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BitonalSchwarz", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WindowHelp");
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zentrieren bei Zoom", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Startlogo anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Projektsuche");
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alle Versionen anzeigen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonRotRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Drehen 90° rechts");
			Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung schließen");
			Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung senden (Zip)");
			Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung senden (PDF)");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Im Volltext suchen");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Suchbereich anzeigen", "");
			Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("von Austauschdatei importieren");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ausgecheckte Heftungen anzeigen");
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Heftung_auschecken");
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool DocExtEdit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokument extern bearbeiten");
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Passwort ändern");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("JournalKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowDocsMarkedAsDeleted", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SEPAJournalKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("KeyShowMaskSearch", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool KeyShowCreateDocument = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Dokumentenveröffentlichung", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool DokArch = new Infragistics.Win.UltraWinToolbars.ButtonTool("Dokumentenerfassung");
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolDocExpAuthorize = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rechnungsverarbeitung");
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool WvlgTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Wiedervorlagen", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool103 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WorkflowMonitorKey", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("JobArchivCtrlKey", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Versenden");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool toolUnidesExp = new Infragistics.Win.UltraWinToolbars.ButtonTool("UnidesExp");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Standardfelder");
			searchDialogCtrl = new Dralalio.Viewer.Controls.SearchDialogCtrl.UaSearchClassicAndMaskCtrl();
			ultraTabbedMdiManager1 = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(components);
			ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(components);
			_MainViewUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_MainViewUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_MainViewUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_MainViewUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			_MainViewAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			m_StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
			_MainView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
			_MainView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_MainView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_MainView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_StatusBar)).BeginInit();
			this.windowDockingArea2.SuspendLayout();
			this.dockableWindow1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// searchDialogCtrl
			// 
			this.searchDialogCtrl.Location = new System.Drawing.Point(0, 20);
			this.searchDialogCtrl.Modul = common_cs.UniarchModul.Viewer;
			this.searchDialogCtrl.Name = "searchDialogCtrl";
			this.searchDialogCtrl.Size = new System.Drawing.Size(208, 248);
			this.searchDialogCtrl.TabIndex = 19;
			this.searchDialogCtrl.Tag = "UNIDES.NET;DOKUMENTENSEITE";
			this.searchDialogCtrl.MaskSearchCreated += new System.EventHandler<UAMaskSearch.SearchEventArgs>(this.searchDialogCtrl_MaskSearchCreated);
			this.searchDialogCtrl.SearchCreated += new Dralalio.Viewer.Controls.SearchDialogCtrl.SearchCreatedEventHandler(this.searchDialogCtrl_SearchCreated);
			this.searchDialogCtrl.SearchReadyStateChanged += new Dralalio.Viewer.Controls.SearchDialogCtrl.SearchReadyStateChangedEventHandler(this.searchDialogCtrl_SetSearchButtonState);
			this.searchDialogCtrl.SearchModeChanged += new System.EventHandler<Dralalio.Viewer.Controls.SearchDialogCtrl.UaSearchClassicAndMaskCtrl.SearchModeEventArgs>(this.searchDialogCtrl_SearchModeChanged);
			this.searchDialogCtrl.SaveSearch += new System.EventHandler(this.searchDialogCtrl_SaveSearch);
			this.searchDialogCtrl.SizeChanged += new System.EventHandler(this.searchDialogCtrl_SizeChanged);
			// 
			// ultraTabbedMdiManager1
			// 
			this.ultraTabbedMdiManager1.MdiParent = this;
			this.ultraTabbedMdiManager1.TabGroupSettings.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.Tab;
			this.ultraTabbedMdiManager1.TabGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio;
			appearance1.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
			appearance1.FontData.BoldAsString = "True";
			appearance1.FontData.Name = "Verdana";
			appearance1.FontData.UnderlineAsString = "True";
			appearance1.ForeColor = System.Drawing.Color.Orange;
			this.ultraTabbedMdiManager1.TabSettings.ActiveTabAppearance = appearance1;
			appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraTabbedMdiManager1.TabSettings.HotTrackTabAppearance = appearance2;
			this.ultraTabbedMdiManager1.InitializeContextMenu += new Infragistics.Win.UltraWinTabbedMdi.MdiTabContextMenuEventHandler(this.ultraTabbedMdiManager1_InitializeContextMenu);
			this.ultraTabbedMdiManager1.TabClosing += new Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventHandler(this.ultraTabbedMdiManager1_TabClosing);
			this.ultraTabbedMdiManager1.TabClosed += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.ultraTabbedMdiManager1_TabClosed);
			this.ultraTabbedMdiManager1.TabDropped += new Infragistics.Win.UltraWinTabbedMdi.MdiTabDroppedEventHandler(this.ultraTabbedMdiManager1_TabDropped_1);
			this.ultraTabbedMdiManager1.TabDragOver += new Infragistics.Win.UltraWinTabbedMdi.MdiTabDragOverEventHandler(this.ultraTabbedMdiManager1_TabDragOver_1);
			this.ultraTabbedMdiManager1.TabGroupResizing += new Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupResizingEventHandler(this.ultraTabbedMdiManager1_TabGroupResizing);
			this.ultraTabbedMdiManager1.TabGroupResized += new Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupResizedEventHandler(this.ultraTabbedMdiManager1_TabGroupResized);
			this.ultraTabbedMdiManager1.TabSelected += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.ultraTabbedMdiManager1_TabSelected);
			this.ultraTabbedMdiManager1.TabDisplayed += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.ultraTabbedMdiManager1_TabDisplayed);
			this.ultraTabbedMdiManager1.TabActivated += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.ultraTabbedMdiManager1_TabActivated);
			// 
			// ultraDockManager1
			// 
			this.ultraDockManager1.AllowDrop = false;
			this.ultraDockManager1.DefaultPaneSettings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
			this.ultraDockManager1.DefaultPaneSettings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
			this.ultraDockManager1.DefaultPaneSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			dockAreaPane2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.VerticalStacked;
			dockAreaPane2.DefaultPaneSettings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
			dockAreaPane2.DefaultPaneSettings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane1.Control = this.searchDialogCtrl;
			dockableControlPane1.FlyoutSize = new System.Drawing.Size(288, -1);
			dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(236, 148, 248, 460);
			dockableControlPane1.Settings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Size = new System.Drawing.Size(100, 100);
			dockableControlPane1.Text = "Ordnerauswahl";
			dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
			dockAreaPane2.Settings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
			dockAreaPane2.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
			dockAreaPane2.Settings.DoubleClickAction = Infragistics.Win.UltraWinDock.PaneDoubleClickAction.TabbedMdi;
			dockAreaPane2.Size = new System.Drawing.Size(208, 268);
			this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane2});
			this.ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.Docking;
			this.ultraDockManager1.HostControl = this;
			this.ultraDockManager1.ShowCloseButton = false;
			this.ultraDockManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.Office2003;
			this.ultraDockManager1.AfterToggleDockState += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.ultraDockManager1_AfterToggleDockState);
			this.ultraDockManager1.AfterDockChange += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.ultraDockManager1_AfterDockChange);
			this.ultraDockManager1.AfterPaneButtonClick += new Infragistics.Win.UltraWinDock.PaneButtonEventHandler(this.ultraDockManager1_AfterPaneButtonClick);
			// 
			// _MainViewUnpinnedTabAreaLeft
			// 
			this._MainViewUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._MainViewUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainViewUnpinnedTabAreaLeft.Location = new System.Drawing.Point(8, 189);
			this._MainViewUnpinnedTabAreaLeft.Name = "_MainViewUnpinnedTabAreaLeft";
			this._MainViewUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 268);
			this._MainViewUnpinnedTabAreaLeft.TabIndex = 6;
			// 
			// _MainViewUnpinnedTabAreaRight
			// 
			this._MainViewUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._MainViewUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainViewUnpinnedTabAreaRight.Location = new System.Drawing.Point(772, 189);
			this._MainViewUnpinnedTabAreaRight.Name = "_MainViewUnpinnedTabAreaRight";
			this._MainViewUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 268);
			this._MainViewUnpinnedTabAreaRight.TabIndex = 7;
			// 
			// _MainViewUnpinnedTabAreaTop
			// 
			this._MainViewUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._MainViewUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainViewUnpinnedTabAreaTop.Location = new System.Drawing.Point(8, 189);
			this._MainViewUnpinnedTabAreaTop.Name = "_MainViewUnpinnedTabAreaTop";
			this._MainViewUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaTop.Size = new System.Drawing.Size(764, 0);
			this._MainViewUnpinnedTabAreaTop.TabIndex = 8;
			// 
			// _MainViewUnpinnedTabAreaBottom
			// 
			this._MainViewUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._MainViewUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainViewUnpinnedTabAreaBottom.Location = new System.Drawing.Point(8, 457);
			this._MainViewUnpinnedTabAreaBottom.Name = "_MainViewUnpinnedTabAreaBottom";
			this._MainViewUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaBottom.Size = new System.Drawing.Size(764, 0);
			this._MainViewUnpinnedTabAreaBottom.TabIndex = 9;
			// 
			// _MainViewAutoHideControl
			// 
			this._MainViewAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainViewAutoHideControl.Location = new System.Drawing.Point(25, 148);
			this._MainViewAutoHideControl.Name = "_MainViewAutoHideControl";
			this._MainViewAutoHideControl.Owner = this.ultraDockManager1;
			this._MainViewAutoHideControl.Size = new System.Drawing.Size(293, 309);
			this._MainViewAutoHideControl.TabIndex = 10;
			// 
			// m_StatusBar
			// 
			this.m_StatusBar.Location = new System.Drawing.Point(0, 457);
			this.m_StatusBar.Name = "m_StatusBar";
			this.m_StatusBar.Size = new System.Drawing.Size(780, 23);
			this.m_StatusBar.TabIndex = 11;
			this.m_StatusBar.Text = "Angemeldet  : ";
			// 
			// ultraProgressBar1
			// 
			this.ultraProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ultraProgressBar1.Location = new System.Drawing.Point(463, 460);
			this.ultraProgressBar1.Name = "ultraProgressBar1";
			this.ultraProgressBar1.Size = new System.Drawing.Size(180, 18);
			this.ultraProgressBar1.TabIndex = 26;
			this.ultraProgressBar1.Text = "[Formatted]";
			// 
			// windowDockingArea2
			// 
			this.windowDockingArea2.Controls.Add(this.dockableWindow1);
			this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Left;
			this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea2.Location = new System.Drawing.Point(8, 189);
			this.windowDockingArea2.Name = "windowDockingArea2";
			this.windowDockingArea2.Owner = this.ultraDockManager1;
			this.windowDockingArea2.Size = new System.Drawing.Size(213, 268);
			this.windowDockingArea2.TabIndex = 20;
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Controls.Add(this.searchDialogCtrl);
			this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
			this.dockableWindow1.Name = "dockableWindow1";
			this.dockableWindow1.Owner = this.ultraDockManager1;
			this.dockableWindow1.Size = new System.Drawing.Size(208, 268);
			this.dockableWindow1.TabIndex = 32;
			// 
			// _MainView_Toolbars_Dock_Area_Right
			// 
			this._MainView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MainView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._MainView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(772, 189);
			this._MainView_Toolbars_Dock_Area_Right.Name = "_MainView_Toolbars_Dock_Area_Right";
			this._MainView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 268);
			this._MainView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.ultraToolbarsManager1.IsGlassSupported = false;
			buttonTool35.InstanceProps.Caption = "Optionen";
			buttonTool36.InstanceProps.Caption = "Programm beenden";
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool35,
            buttonTool36});
			buttonTool1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			popupGalleryTool2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool5,
            popupGalleryTool1,
            buttonTool6,
            popupGalleryTool2});
			labelTool2.InstanceProps.IsFirstInGroup = true;
			listTool1.InstanceProps.IsFirstInGroup = false;
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool2,
            listTool1});
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.Settings.LabelDisplayStyle = Infragistics.Win.UltraWinToolbars.LabelMenuDisplayStyle.Header;
			ribbonTab1.Caption = "Start";
			ribbonGroup1.Caption = "Archiv";
			buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool1.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool14.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool12.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool13.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            stateButtonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool11,
            buttonTool14,
            buttonTool12,
            buttonTool13});
			ribbonGroup2.Caption = "Dokumentenansicht";
			buttonTool21.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool22.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool23.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool24.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool10.Checked = true;
			stateButtonTool10.InstanceProps.IsFirstInGroup = true;
			stateButtonTool10.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool10.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool9.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            stateButtonTool10,
            stateButtonTool9,
            stateButtonTool8,
            stateButtonTool11});
			ribbonGroup3.Caption = "Export";
			popupGalleryTool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool37.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool38.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool42.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool42.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool39.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool40.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool41.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool130.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupGalleryTool3,
            buttonTool37,
            buttonTool38,
            buttonTool42,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool43,
            buttonTool44,
            buttonTool130});
			ribbonGroup11.Caption = "Module";
			toolDokArch.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			toolDokArch.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			toolInvoiceAuthorize.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			toolInvoiceAuthorize.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolDokArch,
            toolInvoiceAuthorize});
			ribbonGroup17.Caption = "ribbonGroup1";
			ribbonGroup17.Visible = false;
			ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup11,
            ribbonGroup17});
			ribbonTab2.Caption = "Ansicht";
			ribbonGroup15.Caption = "Standard auswählen";
			stateButtonTool12.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool13.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool14.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool15.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool12,
            stateButtonTool13,
            stateButtonTool14,
            stateButtonTool15});
			ribbonGroup14.Caption = "Fenstereinstellungen";
			stateButtonTool21.InstanceProps.IsFirstInGroup = true;
			stateButtonTool21.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool21.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool31.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool22.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			comboBoxTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool26.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool26.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool16.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool16.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool27.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool27.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool25.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool25.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool24.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool24.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool18,
            stateButtonTool19,
            stateButtonTool20,
            stateButtonTool21,
            stateButtonTool31,
            stateButtonTool22,
            comboBoxTool1,
            buttonTool4,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool26,
            stateButtonTool16,
            stateButtonTool27,
            stateButtonTool17,
            stateButtonTool25,
            stateButtonTool24});
			ribbonGroup16.Caption = "Bitonales Filtern";
			stateButtonTool28.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool29.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			stateButtonTool30.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool28,
            stateButtonTool29,
            stateButtonTool30});
			ribbonGroup13.Caption = "Palette";
			buttonTool90.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool91.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup13.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool90,
            buttonTool91});
			ribbonTab2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup15,
            ribbonGroup14,
            ribbonGroup16,
            ribbonGroup13});
			ribbonTab3.Caption = "Bild";
			ribbonGroup19.Caption = "Anpassen";
			ribbonGroup18.Caption = "Bearbeiten";
			buttonTool15.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool16.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16});
			ribbonGroup20.Caption = "Fenster";
			ribbonGroup20.Visible = false;
			ribbonGroup21.Caption = "ribbonGroup1";
			ribbonGroup21.Visible = false;
			ribbonTab3.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup19,
            ribbonGroup18,
            ribbonGroup20,
            ribbonGroup21});
			ribbonTab3.Visible = false;
			ribbonTab4.Caption = "Programmaufrufe";
			ribbonGroup23.Caption = "Programmaufrufe";
			buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool9.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			ribbonGroup23.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9});
			ribbonTab4.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup23});
			ribbonTab5.Caption = "Einstellungen";
			ribbonGroup26.Caption = "Benutzer";
			ribbonGroup26.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool46,
            stateButtonTool33,
            buttonTool48});
			ribbonGroup25.Caption = "Palette";
			ribbonGroup25.Visible = false;
			ribbonGroup24.Caption = "Tastatursteuerung";
			stateButtonTool32.Checked = true;
			ribbonGroup24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool32});
			ribbonGroup24.Visible = false;
			ribbonGroup22.Caption = "Aussehen";
			ribbonGroup22.Visible = false;
			ribbonGroup27.Caption = "Defaults";
			ribbonGroup27.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool47});
			ribbonGroup27.Visible = false;
			ribbonTab5.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup26,
            ribbonGroup25,
            ribbonGroup24,
            ribbonGroup22,
            ribbonGroup27});
			ribbonTab6.Caption = "Hilfe";
			ribbonGroup28.Caption = "Hilfe";
			helpThemesTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			toolHelp.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool45.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup28.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            helpThemesTool,
            toolHelp,
            buttonTool45});
			ribbonTab6.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup28});
			this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1,
            ribbonTab2,
            ribbonTab3,
            ribbonTab4,
            ribbonTab5,
            ribbonTab6});
			appearance16.Image = ((object)(resources.GetObject("appearance1.Image")));
			this.ultraToolbarsManager1.Ribbon.QuickAccessToolbar.Settings.Appearance = appearance16;
			this.ultraToolbarsManager1.Ribbon.TabItemToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32});
			this.ultraToolbarsManager1.Ribbon.Visible = true;
			this.ultraToolbarsManager1.SettingsKey = "HeftungsViewerExample.ultraToolbarsManager1";
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.ShowShortcutsInToolTips = true;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
			this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.True;
			this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.True;
			appearance17.Image = ((object)(resources.GetObject("appearance2.Image")));
			buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
			buttonTool26.SharedPropsInternal.Caption = "Drucken";
			buttonTool56.SharedPropsInternal.Caption = "Rückgängig";
			buttonTool56.SharedPropsInternal.Spring = true;
			buttonTool56.SharedPropsInternal.StatusText = "Macht die vorige Eingabe rückgängig";
			buttonTool56.SharedPropsInternal.Visible = false;
			appearance30.Image = ((object)(resources.GetObject("appearance3.Image")));
			buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
			buttonTool27.SharedPropsInternal.StatusText = "Schneidet den Markierten Text aus.";
			buttonTool27.SharedPropsInternal.Visible = false;
			appearance26.Image = ((object)(resources.GetObject("appearance4.Image")));
			buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
			buttonTool28.SharedPropsInternal.Caption = "Kopieren";
			buttonTool28.SharedPropsInternal.StatusText = "Kopiert den Markierten Text.";
			buttonTool28.SharedPropsInternal.Visible = false;
			appearance27.Image = ((object)(resources.GetObject("appearance5.Image")));
			buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
			buttonTool29.SharedPropsInternal.Caption = "Einfügen";
			buttonTool29.SharedPropsInternal.StatusText = "Fügt den Text aus der Zwischenablage ein.";
			buttonTool29.SharedPropsInternal.Visible = false;
			appearance29.Image = ((object)(resources.GetObject("appearance6.Image")));
			buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
			buttonTool30.SharedPropsInternal.Caption = "Löschen";
			buttonTool30.SharedPropsInternal.StatusText = "Löscht den Marjierten Text.";
			buttonTool30.SharedPropsInternal.Visible = false;
			appearance28.Image = ((object)(resources.GetObject("appearance7.Image")));
			buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
			buttonTool31.SharedPropsInternal.Caption = "Suchen";
			appearance20.Image = ((object)(resources.GetObject("appearance8.Image")));
			buttonTool57.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool57.SharedPropsInternal.Caption = "Speichern";
			buttonTool57.SharedPropsInternal.Visible = false;
			appearance12.Image = ((object)(resources.GetObject("appearance9.Image")));
			buttonTool58.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
			appearance18.Image = ((object)(resources.GetObject("appearance10.Image")));
			buttonTool58.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool58.SharedPropsInternal.Caption = "Speichern unter";
			popupControlContainerTool1.SharedPropsInternal.Caption = "PopupControlContainerTool1";
			buttonTool19.SharedPropsInternal.Caption = "ButtonTool1";
			buttonTool20.SharedPropsInternal.Caption = "ButtonTool2";
			buttonTool33.SharedPropsInternal.Caption = "Dokument drucken";
			buttonTool34.SharedPropsInternal.Caption = "Heftung drucken";
			appearance5.Image = ((object)(resources.GetObject("appearance11.Image")));
			popupGalleryTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
			appearance7.Image = ((object)(resources.GetObject("appearance12.Image")));
			popupGalleryTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
			popupGalleryTool4.SharedPropsInternal.Caption = "Drucken";
			popupGalleryTool4.ShowPreviewInRibbon = false;
			popupGalleryTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18,
            PrintOptionsTool});
			popupGalleryTool8.SharedPropsInternal.Caption = "Versenden";
			appearance3.Image = ((object)(resources.GetObject("appearance13.Image")));
			buttonTool64.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
			buttonTool64.SharedPropsInternal.Caption = "Heftung senden";
			appearance4.Image = ((object)(resources.GetObject("appearance14.Image")));
			buttonTool65.SharedPropsInternal.AppearancesLarge.Appearance = appearance4;
			buttonTool65.SharedPropsInternal.Caption = "Dokument senden";
			listTool2.DisplayCheckmark = false;
			listToolItem5.Text = "my";
			listToolItem6.Text = "deins";
			listTool2.ListToolItemsInternal.Add(listToolItem5);
			listTool2.ListToolItemsInternal.Add(listToolItem6);
			listTool2.SharedPropsInternal.Caption = "ListTool1";
			fontListTool1.SharedPropsInternal.Caption = "FontListTool1";
			listTool12.DisplayCheckmark = false;
			appearance80.Image = ((object)(resources.GetObject("appearance15.Image")));
			buttonTool100.SharedPropsInternal.AppearancesLarge.Appearance = appearance80;
			buttonTool100.SharedPropsInternal.Caption = "Heftung";
			stateButtonTool34.SharedPropsInternal.Caption = "Kein";
			stateButtonTool35.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			appearance81.Image = ((object)(resources.GetObject("appearance16.Image")));
			stateButtonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance81;
			stateButtonTool35.SharedPropsInternal.Caption = "Lupe";
			stateButtonTool38.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			appearance83.Image = ((object)(resources.GetObject("appearance17.Image")));
			stateButtonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance83;
			stateButtonTool38.SharedPropsInternal.Caption = "Bild schieben";
			stateButtonTool39.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			appearance84.Image = ((object)(resources.GetObject("appearance18.Image")));
			stateButtonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance84;
			stateButtonTool39.SharedPropsInternal.Caption = "Zoom Rahmen";
			stateButtonTool40.Checked = true;
			stateButtonTool40.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			appearance86.Image = ((object)(resources.GetObject("appearance19.Image")));
			stateButtonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance86;
			stateButtonTool40.SharedPropsInternal.Caption = "Zoom Mausklick";
			buttonTool50.SharedPropsInternal.Caption = "Suche speichern";
			buttonTool50.SharedPropsInternal.Visible = false;
			comboBoxTool10.SharedPropsInternal.Caption = "Suche laden";
			comboBoxTool10.SharedPropsInternal.Visible = false;
			comboBoxTool10.ValueList = valueList1;
			popupGalleryTool11.SharedPropsInternal.Caption = "Trefferliste";
			popupGalleryTool11.SharedPropsInternal.Visible = false;
			popupGalleryTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool66,
            buttonTool67});
			buttonTool68.SharedPropsInternal.Caption = "Excel";
			appearance88.Image = ((object)(resources.GetObject("appearance20.Image")));
			buttonTool69.SharedPropsInternal.AppearancesSmall.Appearance = appearance88;
			buttonTool69.SharedPropsInternal.Caption = "Unicapture";
			buttonTool70.SharedPropsInternal.Caption = "Unides-Austauschdatei";
			buttonTool71.SharedPropsInternal.Caption = "Archiv-Austauschdatei";
			buttonTool72.SharedPropsInternal.Caption = "Archiv-Austauschdatei inkl. Struktur";
			appearance90.Image = ((object)(resources.GetObject("appearance21.Image")));
			buttonTool73.SharedPropsInternal.AppearancesLarge.Appearance = appearance90;
			appearance92.Image = ((object)(resources.GetObject("appearance22.Image")));
			buttonTool73.SharedPropsInternal.AppearancesSmall.Appearance = appearance92;
			buttonTool73.SharedPropsInternal.Caption = "Externer Datenträger";
			appearance94.Image = ((object)(resources.GetObject("appearance23.Image")));
			buttonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance94;
			buttonTool74.SharedPropsInternal.Caption = "Unicapture";
			appearance96.Image = ((object)(resources.GetObject("appearance24.Image")));
			buttonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance96;
			buttonTool75.SharedPropsInternal.Caption = "Unides";
			appearance98.Image = ((object)(resources.GetObject("appearance25.Image")));
			buttonTool76.SharedPropsInternal.AppearancesSmall.Appearance = appearance98;
			buttonTool76.SharedPropsInternal.Caption = "ArchivManager";
			appearance100.Image = ((object)(resources.GetObject("appearance26.Image")));
			buttonTool77.SharedPropsInternal.AppearancesSmall.Appearance = appearance100;
			buttonTool77.SharedPropsInternal.Caption = "Benutzer-Manager";
			buttonTool78.SharedPropsInternal.Caption = "Internet Update";
			appearance102.Image = ((object)(resources.GetObject("appearance27.Image")));
			buttonTool79.SharedPropsInternal.AppearancesSmall.Appearance = appearance102;
			buttonTool79.SharedPropsInternal.Caption = "Beenden";
			buttonTool79.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool80.SharedPropsInternal.Caption = "Hilfe";
			buttonTool81.SharedPropsInternal.Caption = "Tutorial";
			appearance103.Image = ((object)(resources.GetObject("appearance28.Image")));
			buttonTool109.SharedPropsInternal.AppearancesLarge.Appearance = appearance103;
			buttonTool109.SharedPropsInternal.Caption = "Hilfethemen";
			appearance104.Image = ((object)(resources.GetObject("appearance29.Image")));
			buttonTool110.SharedPropsInternal.AppearancesLarge.Appearance = appearance104;
			buttonTool110.SharedPropsInternal.Caption = "Hilfe";
			buttonTool110.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
			appearance107.Image = ((object)(resources.GetObject("appearance30.Image")));
			buttonTool111.SharedPropsInternal.AppearancesLarge.Appearance = appearance107;
			buttonTool111.SharedPropsInternal.Caption = "Tutorial";
			buttonTool111.SharedPropsInternal.Visible = false;
			appearance105.Image = ((object)(resources.GetObject("appearance31.Image")));
			stateButtonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance105;
			stateButtonTool36.SharedPropsInternal.Caption = "Anmerkungen";
			stateButtonTool36.SharedPropsInternal.Visible = false;
			appearance106.Image = ((object)(resources.GetObject("appearance32.Image")));
			stateButtonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance106;
			stateButtonTool37.SharedPropsInternal.Caption = "Vorschau-Fenster";
			appearance82.Image = ((object)(resources.GetObject("appearance33.Image")));
			stateButtonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance82;
			stateButtonTool41.SharedPropsInternal.Caption = "Kein";
			controlContainerTool1.SharedPropsInternal.Caption = "ControlContainerTool1";
			buttonTool59.SharedPropsInternal.Caption = "Alles zeigen";
			appearance125.Image = ((object)(resources.GetObject("appearance34.Image")));
			buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance125;
			buttonTool60.SharedPropsInternal.Caption = "Alles zeigen";
			buttonTool61.SharedPropsInternal.Caption = "Fenstergröße";
			appearance118.Image = ((object)(resources.GetObject("appearance35.Image")));
			buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance118;
			buttonTool62.SharedPropsInternal.Caption = "Ganze Höhe";
			appearance117.Image = ((object)(resources.GetObject("appearance36.Image")));
			buttonTool63.SharedPropsInternal.AppearancesSmall.Appearance = appearance117;
			buttonTool63.SharedPropsInternal.Caption = "Volle Breite";
			buttonTool107.SharedPropsInternal.Caption = "Speichern";
			appearance122.Image = ((object)(resources.GetObject("appearance37.Image")));
			buttonTool112.SharedPropsInternal.AppearancesSmall.Appearance = appearance122;
			buttonTool112.SharedPropsInternal.Caption = "Horizontal spiegeln";
			appearance121.Image = ((object)(resources.GetObject("appearance38.Image")));
			buttonTool113.SharedPropsInternal.AppearancesSmall.Appearance = appearance121;
			buttonTool113.SharedPropsInternal.Caption = "Vertikal spiegeln";
			appearance110.Image = ((object)(resources.GetObject("appearance39.Image")));
			buttonTool114.SharedPropsInternal.AppearancesSmall.Appearance = appearance110;
			buttonTool114.SharedPropsInternal.Caption = "Drehen links";
			appearance109.Image = ((object)(resources.GetObject("appearance40.Image")));
			buttonTool115.SharedPropsInternal.AppearancesSmall.Appearance = appearance109;
			buttonTool115.SharedPropsInternal.Caption = "Drehen 180°";
			appearance108.Image = ((object)(resources.GetObject("appearance41.Image")));
			buttonTool116.SharedPropsInternal.AppearancesSmall.Appearance = appearance108;
			buttonTool116.SharedPropsInternal.Caption = "Drehen 270°";
			buttonTool117.SharedPropsInternal.Caption = "Beliebiger Winkel";
			buttonTool118.SharedPropsInternal.Caption = "Scheren";
			buttonTool119.SharedPropsInternal.Caption = "Aufrichten";
			buttonTool120.SharedPropsInternal.Caption = "Autotrim";
			buttonTool121.SharedPropsInternal.Caption = "Größe ändern";
			buttonTool122.SharedPropsInternal.Caption = "Glätten";
			buttonTool123.SharedPropsInternal.Caption = "Linien entfernen";
			buttonTool124.SharedPropsInternal.Caption = "Punkte entfernen";
			buttonTool125.SharedPropsInternal.Caption = "Ränder entfernen";
			buttonTool126.SharedPropsInternal.Caption = "Heftlochung entfernen";
			buttonTool127.SharedPropsInternal.Caption = "Text invertieren";
			buttonTool102.SharedPropsInternal.Caption = "Max. Treffer";
			valueListItem25.DataValue = new decimal(new int[] { 10, 0, 0, 0 });
			valueListItem27.DataValue = new decimal(new int[] { 20, 0, 0, 0 });
			valueListItem28.DataValue = new decimal(new int[] { 50, 0, 0, 0 });
			valueListItem29.DataValue = new decimal(new int[] { 100, 0, 0, 0 });
			valueListItem30.DataValue = new decimal(new int[] { 1000, 0, 0, 0 });
			valueListItem31.DataValue = "Alle Treffer";
			valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem25,
            valueListItem27,
            valueListItem28,
            valueListItem29,
            valueListItem30,
            valueListItem31});
			buttonTool102.ValueList = valueList2;
			buttonTool131.SharedPropsInternal.Caption = "Fixed";
			buttonTool132.SharedPropsInternal.Caption = "Netscape";
			stateButtonTool42.Checked = true;
			stateButtonTool42.SharedPropsInternal.Caption = "Tastatursteuerung";
			buttonTool108.SharedPropsInternal.Caption = "Optionen";
			buttonTool108.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool128.SharedPropsInternal.Caption = "Fenstereinstellungen zurücksetzen";
			appearance111.Image = ((object)(resources.GetObject("appearance42.Image")));
			PrintTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance111;
			PrintTool.SharedPropsInternal.Caption = "Dokument";
			stateButtonTool43.SharedPropsInternal.Caption = "Merkzettel";
			stateButtonTool43.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool44.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool44.SharedPropsInternal.Caption = "Merkzettel_";
			stateButtonTool44.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonToolAnnotationsInContainers.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonToolAnnotationsInContainers.SharedPropsInternal.Caption = "StateButtonTool1";
			stateButtonToolAnnotationsInContainers.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			SendConfigurationTool.SharedPropsInternal.Caption = "StateButtonTool2";
			buttonTool49.SharedPropsInternal.Caption = "ButtonTool4";
			buttonTool55.SharedPropsInternal.Caption = "ComboBoxTool1";
			buttonTool55.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			valueListItem32.DataValue = "ValueListItem0";
			valueListItem33.DataValue = "ValueListItem1";
			valueListItem34.DataValue = "ValueListItem2";
			valueListItem35.DataValue = "ValueListItem3";
			valueListItem36.DataValue = "ValueListItem4";
			valueList3.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem32,
            valueListItem33,
            valueListItem34,
            valueListItem35,
            valueListItem36});
			buttonTool55.ValueList = valueList3;
			BemerkungenTool.SharedPropsInternal.Caption = "DruckOptionen";
			stateButtonTool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool5.SharedPropsInternal.Caption = "Bemerkungen";
			stateButtonTool5.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool46.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool46.SharedPropsInternal.Caption = "DMS-Daten";
			stateButtonTool46.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool47.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool47.SharedPropsInternal.Caption = "Index-Daten";
			stateButtonTool47.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			SendOptionsTool1.SharedPropsInternal.Caption = "PopupControlContainerTool2";
			stateButtonTool48.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool48.SharedPropsInternal.Caption = "Index-Daten";
			stateButtonTool48.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool49.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool49.SharedPropsInternal.Caption = "DMS-Daten";
			stateButtonTool49.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			appearance115.Image = ((object)(resources.GetObject("appearance43.Image")));
			appearance115.TextHAlignAsString = "Left";
			CloseAll.SharedPropsInternal.AppearancesSmall.Appearance = appearance115;
			CloseAll.SharedPropsInternal.Caption = "Heftungen schließen";
			stateButtonTool50.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool50.SharedPropsInternal.Caption = "Erfassung anzeigen";
			stateButtonTool50.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool51.Checked = true;
			stateButtonTool51.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool51.SharedPropsInternal.Caption = "Index anzeigen";
			stateButtonTool51.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool52.Checked = true;
			stateButtonTool52.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool52.SharedPropsInternal.Caption = "Felder anzeigen";
			stateButtonTool52.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			stateButtonTool53.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool53.SharedPropsInternal.Caption = "Abfrage anzeigen";
			stateButtonTool53.ToolbarDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonToolbarDisplayStyle.Glyph;
			appearance116.Image = ((object)(resources.GetObject("appearance44.Image")));
			PrintOptionsTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance116;
			PrintOptionsTool2.SharedPropsInternal.Caption = "Druck-Optionen";
			buttonTool129.SharedPropsInternal.Caption = "Heftungs-Optionen";
			buttonTool129.SharedPropsInternal.Visible = false;
			stateButtonTool54.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool54.SharedPropsInternal.Caption = "Neuer Heftungs-Reiter";
			appearance112.Image = ((object)(resources.GetObject("appearance45.Image")));
			appearance112.TextHAlignAsString = "Left";
			buttonTool133.SharedPropsInternal.AppearancesSmall.Appearance = appearance112;
			buttonTool133.SharedPropsInternal.Caption = "Heftung bearbeiten";
			appearance113.Image = ((object)(resources.GetObject("appearance46.Image")));
			appearance113.TextHAlignAsString = "Left";
			NuStapOpen.SharedPropsInternal.AppearancesSmall.Appearance = appearance113;
			NuStapOpen.SharedPropsInternal.Caption = "Neue Heftung";
			comboBoxTool3.SharedPropsInternal.Caption = "  Max. Treffer";
			valueListItem1.DataValue = "10";
			valueListItem1.DisplayText = "10";
			valueListItem2.DataValue = "20";
			valueListItem2.DisplayText = "20";
			valueListItem5.DataValue = "50";
			valueListItem6.DataValue = "100";
			valueListItem7.DataValue = "1000";
			valueListItem8.DataValue = "5000";
			valueListItem3.DataValue = "10000";
			valueListItem4.DataValue = "50000";
			valueList4.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem3,
            valueListItem4});
			comboBoxTool3.ValueList = valueList4;
			appearance124.Image = ((object)(resources.GetObject("appearance47.Image")));
			buttonTool134.SharedPropsInternal.AppearancesSmall.Appearance = appearance124;
			buttonTool134.SharedPropsInternal.Caption = "Vertikale Anzeige";
			appearance120.Image = ((object)(resources.GetObject("appearance48.Image")));
			buttonTool135.SharedPropsInternal.AppearancesSmall.Appearance = appearance120;
			buttonTool135.SharedPropsInternal.Caption = "Horizontale Anzeige";
			appearance119.Image = ((object)(resources.GetObject("appearance49.Image")));
			buttonTool136.SharedPropsInternal.AppearancesSmall.Appearance = appearance119;
			buttonTool136.SharedPropsInternal.Caption = "Überlappende Anzeige";
			appearance126.Image = ((object)(resources.GetObject("appearance50.Image")));
			buttonTool137.SharedPropsInternal.AppearancesSmall.Appearance = appearance126;
			buttonTool137.SharedPropsInternal.Caption = "Alles zeigen";
			appearance123.Image = ((object)(resources.GetObject("appearance51.Image")));
			buttonTool138.SharedPropsInternal.AppearancesSmall.Appearance = appearance123;
			buttonTool138.SharedPropsInternal.Caption = "Volle Breite";
			appearance127.Image = ((object)(resources.GetObject("appearance52.Image")));
			buttonTool139.SharedPropsInternal.AppearancesSmall.Appearance = appearance127;
			buttonTool139.SharedPropsInternal.Caption = "Ganze Höhe";
			stateButtonTool2.SharedPropsInternal.Caption = "Systemfelder anzeigen";
			stateButtonTool3.SharedPropsInternal.Caption = "Versionsverlauf zeigen";
			appearance128.Image = ((object)(resources.GetObject("appearance53.Image")));
			buttonTool82.SharedPropsInternal.AppearancesLarge.Appearance = appearance128;
			buttonTool82.SharedPropsInternal.Caption = "Info";
			buttonTool83.SharedPropsInternal.Caption = "Normal";
			buttonTool84.SharedPropsInternal.Caption = "Graustufen";
			buttonTool85.SharedPropsInternal.Caption = "Schwarz";
			appearance54.Image = ((object)(resources.GetObject("appearance54.Image")));
			HelpTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
			HelpTool2.SharedPropsInternal.Caption = "WindowHelp";
			buttonTool86.SharedPropsInternal.Caption = "Zentrieren bei Zoom";
			buttonTool87.SharedPropsInternal.Caption = "Startlogo anzeigen";
			appearance33.Image = ((object)(resources.GetObject("appearance55.Image")));
			buttonTool88.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
			buttonTool88.SharedPropsInternal.Caption = "Projektsuche";
			buttonTool89.SharedPropsInternal.Caption = "Versionen suchen";
			appearance129.Image = ((object)(resources.GetObject("appearance56.Image")));
			ButtonRotRight.SharedPropsInternal.AppearancesSmall.Appearance = appearance129;
			ButtonRotRight.SharedPropsInternal.Caption = "Drehen rechts";
			appearance130.Image = ((object)(resources.GetObject("appearance57.Image")));
			buttonTool92.SharedPropsInternal.AppearancesSmall.Appearance = appearance130;
			buttonTool92.SharedPropsInternal.Caption = "Heftung schließen";
			appearance131.Image = ((object)(resources.GetObject("appearance58.Image")));
			buttonTool93.SharedPropsInternal.AppearancesLarge.Appearance = appearance131;
			buttonTool93.SharedPropsInternal.Caption = "Heftung senden (Zip)";
			buttonTool94.SharedPropsInternal.Caption = "Heftung senden (PDF)";
			buttonTool95.SharedPropsInternal.Caption = "Im Volltext suchen";
			appearance132.Image = ((object)(resources.GetObject("appearance59.Image")));
			buttonTool96.SharedPropsInternal.AppearancesSmall.Appearance = appearance132;
			buttonTool96.SharedPropsInternal.Caption = "Suchbereich anzeigen";
			buttonTool97.SharedPropsInternal.Caption = "Austauschdatei importieren";
			appearance75.TextHAlignAsString = "Left";
			buttonTool98.SharedPropsInternal.AppearancesSmall.Appearance = appearance75;
			buttonTool98.SharedPropsInternal.Caption = "Ausgecheckte Heftungen zeigen";
			appearance74.TextHAlignAsString = "Left";
			buttonTool99.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
			buttonTool99.SharedPropsInternal.Caption = "Ausgecheckte Heftungen";
			appearance73.TextHAlignAsString = "Left";
			DocExtEdit.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
			DocExtEdit.SharedPropsInternal.Caption = "Dokument extern bearbeiten";
			buttonTool101.SharedPropsInternal.Caption = "Passwort ändern";
			buttonTool51.SharedPropsInternal.Caption = "Journal";
			buttonTool52.SharedPropsInternal.Caption = "Als gelöscht Markierte anzeigen";
			buttonTool53.SharedPropsInternal.Caption = "SEPAJournal";
			buttonTool54.SharedPropsInternal.Caption = "Maskensuche";
			KeyShowCreateDocument.SharedPropsInternal.Caption = "Dokumentenveröffentlichung";
			appearance76.Image = ((object)(resources.GetObject("appearance63.Image")));
			DokArch.SharedPropsInternal.AppearancesSmall.Appearance = appearance76;
			DokArch.SharedPropsInternal.Caption = "Dokumentenerfassung";
			appearance77.Image = ((object)(resources.GetObject("appearance64.Image")));
			toolDocExpAuthorize.SharedPropsInternal.AppearancesSmall.Appearance = appearance77;
			toolDocExpAuthorize.SharedPropsInternal.Caption = "Rechnungsverarbeitung";
			WvlgTool.SharedPropsInternal.Caption = "Wiedervorlagen";
			buttonTool103.SharedPropsInternal.Caption = "WorkflowMonitor";
			buttonTool104.SharedPropsInternal.Caption = "Jobliste";
			appearance24.Image = ((object)(resources.GetObject("appearance65.Image")));
			buttonTool105.SharedPropsInternal.AppearancesLarge.Appearance = appearance24;
			appearance37.Image = ((object)(resources.GetObject("appearance66.Image")));
			buttonTool105.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
			buttonTool105.SharedPropsInternal.Caption = "Senden";
			appearance15.Image = global::UAView.Properties.Resources.ExportUD2_32;
			toolUnidesExp.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			toolUnidesExp.SharedPropsInternal.Caption = "Unides";
			buttonTool106.SharedPropsInternal.Caption = "Standardfelder";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool26,
            buttonTool56,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool57,
            buttonTool58,
            popupControlContainerTool1,
            buttonTool19,
            buttonTool20,
            buttonTool33,
            buttonTool34,
            popupGalleryTool4,
            popupGalleryTool8,
            buttonTool64,
            buttonTool65,
            listTool2,
            fontListTool1,
            listTool12,
            LabelLastDoks,
            buttonTool100,
            stateButtonTool34,
            stateButtonTool35,
            stateButtonTool38,
            stateButtonTool39,
            stateButtonTool40,
            buttonTool50,
            comboBoxTool10,
            popupGalleryTool11,
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77,
            buttonTool78,
            buttonTool79,
            buttonTool80,
            buttonTool81,
            buttonTool109,
            buttonTool110,
            buttonTool111,
            stateButtonTool36,
            stateButtonTool37,
            stateButtonTool41,
            controlContainerTool1,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool107,
            buttonTool112,
            buttonTool113,
            buttonTool114,
            buttonTool115,
            buttonTool116,
            buttonTool117,
            buttonTool118,
            buttonTool119,
            buttonTool120,
            buttonTool121,
            buttonTool122,
            buttonTool123,
            buttonTool124,
            buttonTool125,
            buttonTool126,
            buttonTool127,
            buttonTool102,
            buttonTool131,
            buttonTool132,
            stateButtonTool42,
            buttonTool108,
            buttonTool128,
            PrintTool,
            stateButtonTool43,
            stateButtonTool44,
            stateButtonToolAnnotationsInContainers,
            SendConfigurationTool,
            buttonTool49,
            buttonTool55,
            BemerkungenTool,
            stateButtonTool5,
            stateButtonTool46,
            stateButtonTool47,
            SendOptionsTool1,
            stateButtonTool48,
            stateButtonTool49,
            CloseAll,
            stateButtonTool50,
            stateButtonTool51,
            stateButtonTool52,
            stateButtonTool53,
            PrintOptionsTool2,
            buttonTool129,
            stateButtonTool54,
            buttonTool133,
            NuStapOpen,
            comboBoxTool3,
            buttonTool134,
            buttonTool135,
            buttonTool136,
            buttonTool137,
            buttonTool138,
            buttonTool139,
            stateButtonTool2,
            stateButtonTool3,
            buttonTool82,
            buttonTool83,
            buttonTool84,
            buttonTool85,
            HelpTool2,
            buttonTool86,
            buttonTool87,
            buttonTool88,
            buttonTool89,
            ButtonRotRight,
            buttonTool92,
            buttonTool93,
            buttonTool94,
            buttonTool95,
            buttonTool96,
            buttonTool97,
            buttonTool98,
            buttonTool99,
            DocExtEdit,
            buttonTool101,
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            KeyShowCreateDocument,
            DokArch,
            toolDocExpAuthorize,
            WvlgTool,
            buttonTool103,
            buttonTool104,
            buttonTool105,
            toolUnidesExp,
            buttonTool106});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.EvToolClick);
			this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
			// 
			// _MainView_Toolbars_Dock_Area_Left
			// 
			this._MainView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MainView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._MainView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 189);
			this._MainView_Toolbars_Dock_Area_Left.Name = "_MainView_Toolbars_Dock_Area_Left";
			this._MainView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 268);
			this._MainView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _MainView_Toolbars_Dock_Area_Bottom
			// 
			this._MainView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MainView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 457);
			this._MainView_Toolbars_Dock_Area_Bottom.Name = "_MainView_Toolbars_Dock_Area_Bottom";
			this._MainView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(780, 0);
			this._MainView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _MainView_Toolbars_Dock_Area_Top
			// 
			this._MainView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MainView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MainView_Toolbars_Dock_Area_Top.Name = "_MainView_Toolbars_Dock_Area_Top";
			this._MainView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(780, 189);
			this._MainView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// MainView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(780, 480);
			this.Controls.Add(this._MainViewAutoHideControl);
			this.Controls.Add(this.ultraProgressBar1);
			this.Controls.Add(this.windowDockingArea2);
			this.Controls.Add(this._MainViewUnpinnedTabAreaTop);
			this.Controls.Add(this._MainViewUnpinnedTabAreaBottom);
			this.Controls.Add(this._MainViewUnpinnedTabAreaLeft);
			this.Controls.Add(this._MainViewUnpinnedTabAreaRight);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.m_StatusBar);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Top);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "MainView";
			this.Text = "Uniview";
			this.Activated += new System.EventHandler(this.MainView_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainView_FormClosed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResizeEnd += new System.EventHandler(this.MainView_ResizeEnd);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_StatusBar)).EndInit();
			this.windowDockingArea2.ResumeLayout(false);
			this.dockableWindow1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
    }
}
