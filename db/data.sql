-- First data for a new database. No licence key ships: LIC, LICUSER, LICAKT and LICCHK stay
-- empty, so every login that needs a licence is refused until a key is added through the
-- product's licence management.

-- Revision: the schema above is written for the current code, so it carries the revision level
-- that CSystemContextData.CheckDBRevisionLevel asks for (SYSTEM/DBRevisionLevel >= 24) and the
-- UID of the newest updater step (CL1_UID_Updater: CreateTable_SYS_POP3_POLLING), which
-- IsDBUpdateInLastVersion looks up in SYS_UPDATETAB.
INSERT INTO SYSPARA_ (NAME, INT_WERT) VALUES ('DBRevisionLevel', 24);
INSERT INTO SYS_UPDATETAB (UPDATE_UID, RUN_ON, PROD_VERSION)
  VALUES ('1D6DAAF5-1724-4EED-93BE-7BDE4C2AAED0', NOW(), 'schema.sql');

-- The system user SU (the code reads it at start: User.GetById("SU")), member of the
-- administrators' group, with all module rights. Password "unides": kept the way
-- CUserContext.IsPwdValid compares it without the product's cipher, as the MD5 (lower-case hex
-- of the ASCII bytes) in WIN_KTO_PASSWD; PASSWORT (the Blowfish-enciphered password) stays
-- empty. Note: with PASSWORT empty the code also accepts the empty password; set a password
-- through the product's password dialog to close that.
INSERT INTO BENUTZER (KUERZEL, NAME, PASSWORT, RECHTE, WIN_KTO_PASSWD, EMAIL)
  VALUES ('SU', 'Systemverwalter', NULL, RPAD(REPEAT('1', 20), 255, '0'), MD5('unides'), NULL);

INSERT INTO GRUPPE (NAME, BESCHR, RECHTE) VALUES
  ('Administratoren', 'Administratoren', RPAD(REPEAT('1', 20), 255, '0'));
INSERT INTO GRPBEN (GRPNAME, BENKUERZEL) VALUES ('Administratoren', 'SU');

-- A first mandant for the accounting system of config/Unides.ini ([MODUS] FIBU=DATEV, i.e. 0).
INSERT INTO MANDANTEN (MANDANTENNR, KANZLEI, FIBU, BESCHR) VALUES (1, 0, 0, 'Mandant 1');
INSERT INTO MANDANTENRECHTE (KUERZEL, MANDANT, FIBU, KANZLEI) VALUES ('SU', 1, 0, 0);

-- System parameters the start chain reads (CSystemContextData.Startup: SYSTEM ARCVER, SystemUID,
-- MANDRECHTE), as the product's base script seeds them (CL1.BaseMYSQLScriptsUnides: a new
-- SystemUID of 32 hex digits, rights per mandant on) with the archive version its updates end at
-- (CL1.Update430).
INSERT INTO SYSPARA_ (NAME, INT_WERT, CHAR_WERT) VALUES
  ('SystemUID', 0, LOWER(REPLACE(UUID(), '-', ''))),
  ('MANDRECHTE', 1, NULL),
  ('ARCVER', 430, NULL);

-- The archive storage place: new archive files go to the folder SYSAKTLOPATH names (the
-- archive store and ArcSegOffsUpdater read it), the SYS_LAGERORTE row of the same path gives
-- their LO_ID. db/create.sh puts the path under UNIDES_ROOT as config/install.sh does with
-- [DIR] ARC.
INSERT INTO SYSPARA_ (NAME, INT_WERT, CHAR_WERT) VALUES ('SYSAKTLOPATH', 0, '/var/lib/unides/arc');
INSERT INTO SYS_LAGERORTE (LO_ID, PATH, NAME, SEGSIZE, LO_ART_ID, ZUS_INFO1)
  VALUES (300000, '/var/lib/unides/arc', 'Archiv', 0, NULL, NULL);

-- The system archive with its workflow folder (CL1_UID_Updater.TrackingAndZugferdSettings Create_SystemWorkflowsUngebunden,
-- CreateErfassungsregal), and one archive with a shelf and a folder for the documents: its
-- index fields are the standard fields (name, date, time of archiving, full text) and four of
-- its own, each with its column in SYS_SUCHTAB (VARCHAR(255) and an index, as
-- Feld.AddNewIndexField adds them on MySQL). The administrators may read, write and delete
-- there; like every new group (Gruppe.Create) they may write into SYSTEM:WORKFLOWS:UNGEBUNDEN.
INSERT INTO ARCHIVE (ANAME, BESCHR, PATH) VALUES ('SYSTEM', 'System', ''), ('ARCHIV', 'Archiv', '');
INSERT INTO REGALE (AR, ANAME, RNAME, BESCHR, PATH) VALUES
  ('SYSTEM:WORKFLOWS', 'SYSTEM', 'WORKFLOWS', 'Workflows', ''),
  ('SYSTEM:ERFASSUNG', 'SYSTEM', 'ERFASSUNG', 'Erfassung', ''),
  ('ARCHIV:BELEGE', 'ARCHIV', 'BELEGE', 'Belege', '');
INSERT INTO ORDNER (ARO, ONAME, RNAME, ANAME, BESCHR, PATH, ANZFELDER) VALUES
  ('SYSTEM:WORKFLOWS:UNGEBUNDEN', 'UNGEBUNDEN', 'WORKFLOWS', 'SYSTEM', 'Ungebunden', '', 0),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'RECHNUNGEN', 'BELEGE', 'ARCHIV', 'Rechnungen', '', 8);
INSERT INTO FELDER (ARO, NAME, ART, TAB, EXT_ART) VALUES
  ('ARCHIV:BELEGE:RECHNUNGEN', 'A_Name', 3, 0, 3),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'A_Datum', 1, 1, 1),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'A_Zeit', 2, 2, 2),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'VOLLTEXT', 8, 3, 8),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'Belegnummer', 4, 4, 4),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'Belegdatum', 14, 5, 14),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'Lieferant', 4, 6, 4),
  ('ARCHIV:BELEGE:RECHNUNGEN', 'Betrag', 5, 7, 5);
ALTER TABLE SYS_SUCHTAB
  ADD COLUMN BELEGNUMMER VARCHAR(255) NULL, ADD INDEX IDX_BELEGNUMMER (BELEGNUMMER),
  ADD COLUMN BELEGDATUM VARCHAR(255) NULL, ADD INDEX IDX_BELEGDATUM (BELEGDATUM),
  ADD COLUMN LIEFERANT VARCHAR(255) NULL, ADD INDEX IDX_LIEFERANT (LIEFERANT),
  ADD COLUMN BETRAG VARCHAR(255) NULL, ADD INDEX IDX_BETRAG (BETRAG);
INSERT INTO GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) VALUES
  ('Administratoren', 'ARCHIV:BELEGE:RECHNUNGEN', 'J', 'J', 'J'),
  ('Administratoren', 'SYSTEM:WORKFLOWS:UNGEBUNDEN', 'J', 'N', 'N');

-- The description rows of the event log's kinds, modules and levels, as
-- CDbFunctions.CreateDescriptionTabeleFromEnum writes them from the enums PROT_ART,
-- UniarchModulInternal and LogEntryType (the first name of each value, its Description).
INSERT INTO EVENT_ART_DESCRIP (INTWERT, DESCRIPT) VALUES
  (0, 'Alt'),
  (1, 'Dokument wurde archiviert.'),
  (2, 'Dokument wurde aus dem Archiv gelöscht.'),
  (3, 'Archivstruktur wurde hinzugefügt.'),
  (4, 'Archivstruktur wurde gelöscht.'),
  (5, 'Archivstruktur wurde geändert.'),
  (6, 'Lizenz'),
  (7, 'DMS Vorgang erstellt.'),
  (8, 'DMS Vorgang weitergeleitet.'),
  (9, 'DMS Vorgang beendet.'),
  (10, 'Benutzer wurde erstellt.'),
  (11, 'Benutzer wurde gelöscht.'),
  (12, 'Gruppe wurde erstellt.'),
  (13, 'Gruppe wurde gelöscht.'),
  (14, 'Dokument vom Scanner aufgenommen.'),
  (15, 'Dokument von der Datei aufgenommen.'),
  (16, 'Dokument wurde geändert.'),
  (17, 'Dokument wurde gelöscht.'),
  (18, 'Annotation wurde hinzugefügt.'),
  (19, 'Annotation wurde geändert.'),
  (20, 'Annotation wurde gelöscht.'),
  (21, 'Konto wurde hinzugefügt.'),
  (22, 'Konto wurde geändert.'),
  (23, 'Konto wurde gelöscht.'),
  (24, 'Konto wurde importiert.'),
  (25, 'Sachkonto wurde hinzugefügt.'),
  (26, 'Sachkonto wurde geändert.'),
  (27, 'Sachkonto wurde gelöscht.'),
  (28, 'Sachkonto wurde importiert.'),
  (29, 'Mandant wurde hinzugefügt.'),
  (30, 'Mandant wurde geändert.'),
  (31, 'Mandant wurde gelöscht.'),
  (32, 'Index wurde gelöscht.'),
  (33, 'Index wurde geändert.'),
  (34, 'Ordnerstruktur wurde hinzugefügt.'),
  (35, 'Ordnerstruktur wurde geändert.'),
  (36, 'Ordnerstruktur wurde gelöscht.'),
  (37, 'Ordnerstruktur wurde hinzugefügt.'),
  (38, 'Ordnerstruktur wurde geändert.'),
  (39, 'Ordnerstruktur wurde gelöscht.'),
  (40, 'Benutzerdeaktivierung.'),
  (41, 'Benutzeraktivierung.'),
  (42, 'Gruppendeaktivierung.'),
  (43, 'Gruppenaktivierung.'),
  (44, 'Änderung von Benutzerdaten.'),
  (45, 'Job wurde vom Benutzer gelöscht.'),
  (46, 'Stapel Transfer.'),
  (47, 'Workflow wurde gelöscht.'),
  (48, 'Workflow-Instanz wurde gelöscht.'),
  (49, 'Benutzer angemeldet.'),
  (50, 'Benutzer abgemeldet.'),
  (51, 'Kreditor Workflow entfernt.'),
  (52, 'Standard Workflow entfernt.'),
  (53, 'Stellvertreter gelöscht'),
  (54, 'MODIFY'),
  (55, 'WARNING'),
  (56, 'Löschen'),
  (57, 'EXCEPT'),
  (58, 'FIBU_EXPORT'),
  (59, 'UDMODULE'),
  (60, 'EVENT_WF_DELETE'),
  (-1, 'Undefiniert');
INSERT INTO EVENT_MODUL_DESCRIP (INTWERT, DESCRIPT) VALUES
  (0, 'Unides.'),
  (1, 'Unicapture.'),
  (2, 'UAView.'),
  (3, 'Archiv-Manager.'),
  (4, 'Benutzer-Manager.'),
  (5, 'Exportieren.'),
  (6, 'Drucken.'),
  (7, 'Bearbeiten.'),
  (8, 'Import Dorrinex.'),
  (9, 'Kein Modul.'),
  (10, 'JobCharger.'),
  (11, 'HVExtern.'),
  (12, 'DocuCharger.'),
  (13, 'ScanStation500.'),
  (14, ''),
  (15, 'Outlook.'),
  (16, 'Web.'),
  (17, 'Mandanten-Manager.'),
  (18, 'JobChargerServer.'),
  (19, 'WorkflowServer.'),
  (20, 'JobServer.'),
  (21, 'ArchivServer.'),
  (22, 'EskalationsServer.'),
  (23, 'Mail mit Anhang.'),
  (24, 'UniWeb DeepLink.'),
  (25, 'JobManager.'),
  (26, 'WorkflowManager.'),
  (27, 'Dralalio MailConnector'),
  (28, 'Dralalio Workflow-Client'),
  (29, 'Client-Wartung'),
  (99, 'DokumentenServer.'),
  (101, 'UMIDocsOfWork'),
  (103, 'INVALID'),
  (104, 'DocViewer'),
  (105, 'Capture'),
  (106, 'DocMgmt'),
  (107, 'ERFASSUNG'),
  (109, 'FibuExport'),
  (110, 'Dralalio'),
  (113, 'SU_Config');
INSERT INTO EVENT_LEVEL_DESCRIP (INTWERT, DESCRIPT) VALUES
  (1, 'Success'),
  (2, 'Error'),
  (4, 'Warning'),
  (8, 'Info'),
  (16, 'None'),
  (32, 'DEBUG'),
  (64, 'Job'),
  (128, 'LogToDBWithUserInfo');

-- The filing states a workflow ends in (CL1_UID_Updater.WorkflowDecisionsAndArchiveIds Update_MYSQL_WFAblageStatus).
INSERT INTO WFABLAGESTATUS (NAME, TYP) VALUES ('Genehmigt', 1), ('Abgelehnt', 1);

-- The workflow base rows, as the updater's MySQL steps write them (CL1_UID_Updater: the XAML
-- fragments the approval server builds workflows from, Create_WFGenerateDefs_MYSQL and the later
-- WFGENERATEDEFS steps; the data fields and templates Rechnungswesen/Rechnungsprüfung,
-- Create_Default_RechnungswesenTemplate, Insert_RechnungspruefungTemplate_MYSQL and their
-- field steps). Generated by running those steps through Dralalio.L1 against this schema.
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('APPROVE_SEQUENCE','<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\"><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x:String, x:Object\"><x:Boolean x:Key=\"IsExpanded\">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:Freigabe Kuerzel=\"{0}\" DisplayName=\"Genehmigung {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\"  /></Sequence>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('BLANKTEMPLATE','<Activity mc:Ignorable=\"sap\" x:Class=\"Start\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" xmlns:a=\"clr-namespace:ActivityLib;assembly=ActivityLib\" xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:c=\"clr-namespace:common_cs;assembly=common_cs\" xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" xmlns:mv=\"clr-namespace:Microsoft.VisualBasic;assembly=System\" xmlns:mva=\"clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities\" xmlns:s=\"clr-namespace:System;assembly=mscorlib\" xmlns:s1=\"clr-namespace:System;assembly=System\" xmlns:s2=\"clr-namespace:System;assembly=System.Xml\" xmlns:s3=\"clr-namespace:System;assembly=System.Core\" xmlns:s4=\"clr-namespace:System;assembly=System.ServiceModel\" xmlns:s5=\"clr-namespace:System;assembly=System.DirectoryServices.Protocols\" xmlns:s6=\"clr-namespace:System;assembly=System.DirectoryServices\" xmlns:s7=\"clr-namespace:System;assembly=System.Web\" xmlns:s8=\"clr-namespace:System;assembly=System.AddIn\" xmlns:sa=\"clr-namespace:System.Activities;assembly=System.Activities\" xmlns:sad=\"clr-namespace:System.Activities.Debugger;assembly=System.Activities\" xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" xmlns:scg=\"clr-namespace:System.Collections.Generic;assembly=System\" xmlns:scg1=\"clr-namespace:System.Collections.Generic;assembly=System.ServiceModel\" xmlns:scg2=\"clr-namespace:System.Collections.Generic;assembly=System.Core\" xmlns:scg3=\"clr-namespace:System.Collections.Generic;assembly=mscorlib\" xmlns:sd=\"clr-namespace:System.Data;assembly=System.Data\" xmlns:sl=\"clr-namespace:System.Linq;assembly=System.Core\" xmlns:st=\"clr-namespace:System.Text;assembly=mscorlib\" xmlns:t=\"clr-namespace:Types;assembly=Types\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> \r\n  <x:Members>\r\n    <x:Property Name=\"SystemVar\" Type=\"InArgument(t:CWFData)\" />\r\n  </x:Members>\r\n  <sap:VirtualizedContainerService.HintSize>654,676</sap:VirtualizedContainerService.HintSize>\r\n  <mva:VisualBasic.Settings>Assembly references and imported namespaces for internal implementation</mva:VisualBasic.Settings>\r\n  <Flowchart sap:VirtualizedContainerService.HintSize=\"634,636\">\r\n    <Flowchart.Variables>     \r\n    </Flowchart.Variables>\r\n    <sap:WorkflowViewStateService.ViewState>\r\n      <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n        <x:Boolean x:Key=\"IsExpanded\">False</x:Boolean>\r\n        <av:Point x:Key=\"ShapeLocation\">270,2.5</av:Point>\r\n        <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n        <av:PointCollection x:Key=\"ConnectorLocation\">300,77.5 300,107.5 300,224.5</av:PointCollection>\r\n        <x:Double x:Key=\"Width\">620</x:Double>\r\n      </scg3:Dictionary>\r\n    </sap:WorkflowViewStateService.ViewState>\r\n    <Flowchart.StartNode>\r\n      <FlowStep x:Name=\"__ReferenceID0\">\r\n        <sap:WorkflowViewStateService.ViewState>\r\n          <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n            <av:Point x:Key=\"ShapeLocation\">200,224.5</av:Point>\r\n            <av:Size x:Key=\"ShapeSize\">200,51</av:Size>\r\n            <av:PointCollection x:Key=\"ConnectorLocation\">300,275.5 300,305.5 300,322.5</av:PointCollection>\r\n          </scg3:Dictionary>\r\n        </sap:WorkflowViewStateService.ViewState>\r\n        <Parallel sap:VirtualizedContainerService.HintSize=\"200,51\">         \r\n        </Parallel>\r\n        <FlowStep.Next>\r\n          <FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[resXX]\" sap:VirtualizedContainerService.HintSize=\"60,75\">\r\n            <sap:WorkflowViewStateService.ViewState>\r\n              <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                <av:Point x:Key=\"ShapeLocation\">270,322.5</av:Point>\r\n                <av:Size x:Key=\"ShapeSize\">60,75</av:Size>\r\n                <av:PointCollection x:Key=\"TrueConnector\">270,360 160,360 160,469</av:PointCollection>\r\n                <av:PointCollection x:Key=\"FalseConnector\">330,360 460,360 460,469</av:PointCollection>\r\n              </scg3:Dictionary>\r\n            </sap:WorkflowViewStateService.ViewState>\r\n            <FlowDecision.True>\r\n              <FlowStep x:Name=\"__ReferenceID2\">\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                    <av:Point x:Key=\"ShapeLocation\">60,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Genehmigt\"/>\r\n              </FlowStep>\r\n            </FlowDecision.True>\r\n            <FlowDecision.False>\r\n              <FlowStep x:Name=\"__ReferenceID3\">\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\">\r\n                    <av:Point x:Key=\"ShapeLocation\">360,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\">200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"[SystemVar.UC]\" User=\"SU\" WFStatusCode=\"Abgelehnt\"/>\r\n              </FlowStep>\r\n            </FlowDecision.False>\r\n          </FlowDecision>\r\n        </FlowStep.Next>\r\n      </FlowStep>\r\n    </Flowchart.StartNode>\r\n    <x:Reference>__ReferenceID0</x:Reference>\r\n    <x:Reference>__ReferenceID1</x:Reference>\r\n    <x:Reference>__ReferenceID2</x:Reference>\r\n    <x:Reference>__ReferenceID3</x:Reference>\r\n  </Flowchart>\r\n</Activity>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('FLOW_DECISION','<FlowDecision x:Name=\"__ReferenceID1\" Condition=\"[{0}]\" sap:VirtualizedContainerService.HintSize=\"60,75\" > ');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('GROUP_APPROVE','<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\" ><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x: String, x: Object\" ><x:Boolean x:Key=\"IsExpanded\" > True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:GruppenFreigabe Gruppe=\"{0}\" DisplayName =\"Gruppen - Freigabe {1}\"  sap:VirtualizedContainerService.HintSize=\"276,74\" Result =\"[{2}]\" /></Sequence>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('GROUP_KENNTNISNAHME','<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\"><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x: String, x: Object\"><x:Boolean x:Key=\"IsExpanded\">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:GruppenKenntnisnahme Gruppe=\"{0}\" DisplayName=\"Gruppen - Kenntnisnahme {1}\"  sap:VirtualizedContainerService.HintSize=\"200,51\" Result =\"[{2}]\" /></Sequence>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('GROUP_SPLIT_INPUT','<a:GroupInputSplit Gruppe=\"{0}\" DisplayName=\"Gruppen Belegkostenerfassung {1}\" ExecutionTyp=\"Informationsfeld\"  sap:VirtualizedContainerService.HintSize=\"244,51\" />');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('KENNTNISNAHME_SEQUENCE','<Sequence sap:VirtualizedContainerService.HintSize=\"222,146\"><sap:WorkflowViewStateService.ViewState><scg3:Dictionary x:TypeArguments=\"x: String, x: Object\"><x:Boolean x:Key=\"IsExpanded\">True</x:Boolean></scg3:Dictionary></sap:WorkflowViewStateService.ViewState><a:Kenntnisnahme Kuerzel=\"{0}\" DisplayName=\"Kenntnisnahme {1}\" sap:VirtualizedContainerService.HintSize=\"200,22\" Result=\"[{2}]\" /></Sequence>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('RECHTEMPLATE','<Activity mc:Ignorable=\"sap\" x:Class=\"Start\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" xmlns:a=\"clr-namespace:ActivityLib;assembly=ActivityLib\" xmlns:av=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:c=\"clr-namespace:common_cs;assembly=common_cs\" xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" xmlns:mv=\"clr-namespace:Microsoft.VisualBasic;assembly=System\" xmlns:mva=\"clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities\" xmlns:s=\"clr-namespace:System;assembly=mscorlib\" xmlns:s1=\"clr-namespace:System;assembly=System\" xmlns:s2=\"clr-namespace:System;assembly=System.Xml\" xmlns:s3=\"clr-namespace:System;assembly=System.Core\" xmlns:s4=\"clr-namespace:System;assembly=System.ServiceModel\" xmlns:s5=\"clr-namespace:System;assembly=System.DirectoryServices.Protocols\" xmlns:s6=\"clr-namespace:System;assembly=System.DirectoryServices\" xmlns:s7=\"clr-namespace:System;assembly=System.Web\" xmlns:s8=\"clr-namespace:System;assembly=System.AddIn\" xmlns:sa=\"clr-namespace:System.Activities;assembly=System.Activities\" xmlns:sad=\"clr-namespace:System.Activities.Debugger;assembly=System.Activities\" xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" xmlns:scg=\"clr-namespace:System.Collections.Generic;assembly=System\" xmlns:scg1=\"clr-namespace:System.Collections.Generic;assembly=System.ServiceModel\" xmlns:scg2=\"clr-namespace:System.Collections.Generic;assembly=System.Core\" xmlns:scg3=\"clr-namespace:System.Collections.Generic;assembly=mscorlib\" xmlns:sd=\"clr-namespace:System.Data;assembly=System.Data\" xmlns:sl=\"clr-namespace:System.Linq;assembly=System.Core\" xmlns:st=\"clr-namespace:System.Text;assembly=mscorlib\" xmlns:t=\"clr-namespace:Types;assembly=Types\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> \r\n  < x:Members > \r\n     < x:Property Name = \"SystemVar\" Type = \"InArgument(t:CWFData)\" />    \r\n        < x:Property Name = \"SplitErfassung\" Type = \"InArgument(t:SplitField)\" />       \r\n         </ x:Members >\r\n          < sap:VirtualizedContainerService.HintSize > 654,676 </ sap:VirtualizedContainerService.HintSize >\r\n               < mva:VisualBasic.Settings > Assembly references and imported namespaces for internal implementation</mva:VisualBasic.Settings>\r\n  <Flowchart sap:VirtualizedContainerService.HintSize=\"634,636\" >\r\n    <Flowchart.Variables>     \r\n    </Flowchart.Variables>\r\n    <sap:WorkflowViewStateService.ViewState>\r\n      <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n        <x:Boolean x:Key=\"IsExpanded\" > False</x:Boolean>\r\n        <av:Point x:Key=\"ShapeLocation\" > 270,2.5</av:Point>\r\n        <av:Size x:Key=\"ShapeSize\" > 60,75</av:Size>\r\n        <av:PointCollection x:Key=\"ConnectorLocation\" > 300,77.5 300,107.5 300,224.5</av:PointCollection>\r\n        <x:Double x:Key=\"Width\" > 620</x:Double>\r\n      </scg3:Dictionary>\r\n    </sap:WorkflowViewStateService.ViewState>\r\n    <Flowchart.StartNode>\r\n      <FlowStep x:Name=\"__ReferenceID0\" >\r\n        <sap:WorkflowViewStateService.ViewState>\r\n          <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n            <av:Point x:Key=\"ShapeLocation\" > 200,224.5</av:Point>\r\n            <av:Size x:Key=\"ShapeSize\" > 200,51</av:Size>\r\n            <av:PointCollection x:Key=\"ConnectorLocation\" > 300,275.5 300,305.5 300,322.5</av:PointCollection>\r\n          </scg3:Dictionary>\r\n        </sap:WorkflowViewStateService.ViewState>\r\n        <Parallel sap:VirtualizedContainerService.HintSize=\"200,51\" >         \r\n        </Parallel>\r\n        <FlowStep.Next>\r\n          <FlowDecision x:Name=\"__ReferenceID1\" Condition =\"[resXX]\" sap:VirtualizedContainerService.HintSize=\"60,75\" >\r\n            <sap:WorkflowViewStateService.ViewState>\r\n              <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n                <av:Point x:Key=\"ShapeLocation\" > 270,322.5</av:Point>\r\n                <av:Size x:Key=\"ShapeSize\" > 60,75</av:Size>\r\n                <av:PointCollection x:Key=\"TrueConnector\" > 270,360 160,360 160,469</av:PointCollection>\r\n                <av:PointCollection x:Key=\"FalseConnector\" > 330,360 460,360 460,469</av:PointCollection>\r\n              </scg3:Dictionary>\r\n            </sap:WorkflowViewStateService.ViewState>\r\n            <FlowDecision.True>\r\n              <FlowStep x:Name=\"__ReferenceID2\" >\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n                    <av:Point x:Key=\"ShapeLocation\" > 60,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\" > 200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul =\"[SystemVar.UC]\" User =\"SU\" WFStatusCode =\"Genehmigt\" />\r\n              </FlowStep>\r\n            </FlowDecision.True>\r\n            <FlowDecision.False>\r\n              <FlowStep x:Name=\"__ReferenceID3\" >\r\n                <sap:WorkflowViewStateService.ViewState>\r\n                  <scg3:Dictionary x:TypeArguments=\"x:String, x:Object\" >\r\n                    <av:Point x:Key=\"ShapeLocation\" > 360,469</av:Point>\r\n                    <av:Size x:Key=\"ShapeSize\" > 200,22</av:Size>\r\n                  </scg3:Dictionary>\r\n                </sap:WorkflowViewStateService.ViewState>\r\n                <a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul =\"[SystemVar.UC]\" User =\"SU\" WFStatusCode =\"Abgelehnt\" />\r\n              </FlowStep>\r\n            </FlowDecision.False>\r\n          </FlowDecision>\r\n        </FlowStep.Next>\r\n      </FlowStep>\r\n    </Flowchart.StartNode>\r\n    <x:Reference>__ReferenceID0</x:Reference>\r\n    <x:Reference>__ReferenceID1</x:Reference>\r\n    <x:Reference>__ReferenceID2</x:Reference>\r\n    <x:Reference>__ReferenceID3</x:Reference>\r\n  </Flowchart>\r\n</Activity>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('SPLIT_INPUT','<a:InputSplit  DisplayName=\"Input_Split {0}\" ExecutionTyp=\"Informationsfeld\" sap:VirtualizedContainerService.HintSize=\"276,129\" Kuerzel=\"{1}\"></a:InputSplit>');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('USER_STORE','<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=\"{0}\" Kuerzel=\"{1}\" WFStatusCode=\"{2}\" />');
INSERT INTO WFGENERATEDEFS (NAME, WERT) VALUES ('VAR','<Variable x:TypeArguments=\"x: Boolean\" Name=\"{0}\" />');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('12908d19e407485ba6c495ba0bcf06d7','Datum',14,'Datum',2,'Datum');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('2f30ce362253449eb52fc16c923d06ba','Konto',4,'Konto',2,'Konto');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('42e753db7d8449c5bb691229be9fc6c6','Faelligkeit',14,'Fälligkeit',2,'Fälligkeit');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('7ff5f35e0d114b83a6d51a1d3be7847b','Kost_2',4,'Kost 2',2,'Kost 2');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('8f5cf2a651b5410f92462a191ab7c669','BU',4,'BU',2,'BU');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('999a1925791043a5b9467d73540ad422','Umsatz',5,'Umsatz',2,'Umsatz');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('9cca5365028d4c69847bc2571bc0bc5a','Text',4,'Text',2,'Text');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('9f81e8f3191f4a3b9f4ecc3673ac11e5','U_St_Id',4,'U.St.Id',2,'USt-ID');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('b3084c00c8aa480cba9d7ad5192baf0a','Kost_1',4,'Kost 1',2,'Kost 1');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('b5ec78524fb74e97b7646765f88b9687','Belegfeld_2',4,'Belegfeld 2',2,'Belegfeld 2');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('d2c51a3ff3f64547aba5d451245c2495','WKZ',4,'Währung',2,'Währung');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('de450856074143b89a0d300c15d2df18','Belegfeld_1',4,'Belegfeld 1',2,'Belegfeld 1');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('e3caa86223b242d59a45a15eaa063c9d','Gegenkonto',4,'Gegenkonto',2,'Gegenkonto');
INSERT INTO WFDATAFIELDS (SYS_ID, NAME, ART, ARCFIELD, FIELDTYPE, LABEL) VALUES ('f763fd6b051a4c8baf67d56233637769','Kostenart',4,'Kostenart',2,'Kostenart');
INSERT INTO WFTEMPLATE (SYS_ID, NAME, DESCRIPTION, XAML) VALUES ('2533a0f47943480ea0b6d72f21e01335','Rechnungsprüfung','Rechnungsprüfung-Vorlage','Rechnungspruefung.template');
INSERT INTO WFTEMPLATE (SYS_ID, NAME, DESCRIPTION, XAML) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','Rechnungswesen','Vordefinierte Rechnungswesen Vorlage','Rechnungswesen.template');
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','12908d19e407485ba6c495ba0bcf06d7',5);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','2f30ce362253449eb52fc16c923d06ba',6);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','42e753db7d8449c5bb691229be9fc6c6',13);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','7ff5f35e0d114b83a6d51a1d3be7847b',10);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','8f5cf2a651b5410f92462a191ab7c669',2);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','999a1925791043a5b9467d73540ad422',1);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','9cca5365028d4c69847bc2571bc0bc5a',7);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','9f81e8f3191f4a3b9f4ecc3673ac11e5',8);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','b3084c00c8aa480cba9d7ad5192baf0a',9);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','b5ec78524fb74e97b7646765f88b9687',12);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','d2c51a3ff3f64547aba5d451245c2495',0);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','de450856074143b89a0d300c15d2df18',4);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','e3caa86223b242d59a45a15eaa063c9d',3);
INSERT INTO WFTEMPLATEFIELDS (TEMPLATE_ID, FIELD_ID, POS) VALUES ('a4de352bc4bf4406a15688a54a1f9a50','f763fd6b051a4c8baf67d56233637769',11);
