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

-- System parameters the start chain reads (CSystemContextData.4: SYSTEM ARCVER, SystemUID,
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

-- The system archive with its workflow folder (CL1_UID_Updater.24 Create_SystemWorkflowsUngebunden,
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

-- The filing states a workflow ends in (CL1_UID_Updater.18 Update_MYSQL_WFAblageStatus).
INSERT INTO WFABLAGESTATUS (NAME, TYP) VALUES ('Genehmigt', 1), ('Abgelehnt', 1);
