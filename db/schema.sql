-- Schema of the main database ("unides", DSN [LOGIN] DSN of Unides.ini) for MariaDB/MySQL, loaded
-- by db/create.sh, in its final form for the current code: every table and view the code's SQL
-- and typed DataSets read and write, with the columns they name. The product's own creation path
-- (Dralalio.L1 CL1.BaseMYSQLScriptsUnides with the L1.MYSQL resources, then CL1_UID_Updater) is
-- called by nothing in the tree and its resources are missing, so this file stands in for it;
-- column types follow the updater's MySQL statements where it has them, else the way the code
-- reads the values. The revision rows in data.sql mark the database as fully updated.
-- Areas, in this order: start chain, login, sessions, licence (kept empty), server registry,
-- user settings, stacks, logs, storage places; the typed DataSets' tables (accounts, suppliers,
-- masks and rules, capture stacks/documents/pages/files, DMS jobs and deputies, bookings); the
-- archive structure, rights and search table; archive documents, chains, locks, publications,
-- history and resubmissions; users and settings, event-log descriptions; capture, entry masks
-- and e-invoice data; invoice booking and accounts; goods receipt and orders; job server, mail
-- polling and classification; DATEV/GetMyInvoices/XML export; workflow and escalation.
-- Tables the code creates itself at run time stay the code's: the list and tree tables of
-- index fields (CMB_*, TRE_*), the users' folder views (<user>_ORDNER, V_<user>_ORDNER_EXT) and
-- the export selections (SYS_CD_AUSG_<user>_*); the columns of the folders' index fields in
-- SYS_SUCHTAB likewise (Feld.AddNewIndexField). The tables of the document-management database
-- are in db/schema-dms.sql. Table names are matched without regard to case
-- (lower_case_table_names=1), as the code spells some in other cases (WFPool, ordner).

CREATE TABLE IF NOT EXISTS SYSPARA_ (
  NAME          VARCHAR(255) NOT NULL,
  INT_WERT      INT NULL,
  CHAR_WERT     VARCHAR(2000) NULL,
  XML_SETTINGS  LONGTEXT NULL,
  PRIMARY KEY (NAME)
);

CREATE TABLE IF NOT EXISTS SYS_UPDATETAB (
  UPDATE_UID    VARCHAR(64) NOT NULL,
  RUN_ON        DATETIME NULL,
  PROD_VERSION  VARCHAR(15) NULL,
  PRIMARY KEY (UPDATE_UID)
);

CREATE TABLE IF NOT EXISTS BENUTZER (
  KUERZEL               VARCHAR(12) NOT NULL,
  NAME                  VARCHAR(255) NULL,
  BERATERNR             INT NULL DEFAULT 0,
  PASSWORT              VARCHAR(255) NULL,
  RECHTE                VARCHAR(255) NULL,
  WIN_KTO_NAME          VARCHAR(255) NULL,
  WIN_KTO_PASSWD        VARCHAR(255) NULL,
  USE_WIN_ACC           INT NOT NULL DEFAULT 0,
  REQUEST_PASS          INT NOT NULL DEFAULT 0,
  EMAIL                 VARCHAR(255) NULL,
  DMS_EMAIL_BENACHR     INT NOT NULL DEFAULT 0,
  DMS_ONLY_PRIVATE      INT NOT NULL DEFAULT 0,
  FIBUUSER              VARCHAR(255) NULL,
  FIBUPWD               VARCHAR(255) NULL,
  INAKTIV               INT NOT NULL DEFAULT 0,
  MBF                   INT NOT NULL DEFAULT 0,
  SERVICE_USER          INT NOT NULL DEFAULT 0,
  CAN_RECEIVE_REDIRECT  INT NOT NULL DEFAULT 1,
  CAN_RECEIVE_INQUIRY   INT NOT NULL DEFAULT 1,
  CAN_WORK_AS_DEPUTY    INT NOT NULL DEFAULT 1,
  GMI_API_KEY           VARCHAR(255) NULL,
  LOGIN_TRY_COUNT       INT NOT NULL DEFAULT 0,
  LAST_LOGIN_TIME       DATETIME NULL,
  PRIMARY KEY (KUERZEL)
);

CREATE TABLE IF NOT EXISTS GRUPPE (
  NAME                  VARCHAR(255) NOT NULL,
  BESCHR                VARCHAR(255) NULL,
  RECHTE                VARCHAR(255) NULL,
  INAKTIV               INT NOT NULL DEFAULT 0,
  GROUPTYPE             INT NULL DEFAULT 1,
  CAN_RECEIVE_REDIRECT  INT NULL DEFAULT 1,
  CAN_WORK_AS_DEPUTY    INT NULL DEFAULT 1,
  PRIMARY KEY (NAME)
);

CREATE TABLE IF NOT EXISTS GRPBEN (
  GRPNAME     VARCHAR(255) NOT NULL,
  BENKUERZEL  VARCHAR(12) NOT NULL,
  PRIMARY KEY (GRPNAME, BENKUERZEL)
);

CREATE TABLE IF NOT EXISTS MANDANTEN (
  ID                           INT NOT NULL AUTO_INCREMENT,
  MANDANTENNR                  INT NOT NULL,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BESCHR                       VARCHAR(255) NULL,
  FIRMENBEZ                    VARCHAR(255) NULL,
  STRASSE                      VARCHAR(255) NULL,
  PLZ                          VARCHAR(20) NULL,
  ORT                          VARCHAR(255) NULL,
  LAND                         VARCHAR(255) NULL,
  LKZ                          VARCHAR(10) NULL,
  POSTFACH                     VARCHAR(50) NULL,
  TEL1                         VARCHAR(50) NULL,
  TEL2                         VARCHAR(50) NULL,
  FAX                          VARCHAR(50) NULL,
  EMAIL                        VARCHAR(255) NULL,
  WEB                          VARCHAR(255) NULL,
  STEUERNR                     VARCHAR(50) NULL,
  USTID                        VARCHAR(50) NULL,
  BLZ                          VARCHAR(20) NULL,
  BANKKONTO                    VARCHAR(50) NULL,
  BLZ2                         VARCHAR(20) NULL,
  BANKKONTO2                   VARCHAR(50) NULL,
  IBAN                         VARCHAR(50) NULL,
  IBAN2                        VARCHAR(50) NULL,
  SKTOLEN                      INT NOT NULL DEFAULT 0,
  DEBIVON                      BIGINT NULL,
  DEBIBIS                      BIGINT NULL,
  KREDIVON                     BIGINT NULL,
  KREDIBIS                     BIGINT NULL,
  WIRT_JAHR                    INT NULL,
  BUCHUNGSMONAT                INT NULL,
  BELEGNUMMER                  INT NOT NULL DEFAULT 0,
  ASSFRM                       VARCHAR(255) NULL,
  DSN                          VARCHAR(255) NULL,
  PWD                          VARCHAR(255) NULL,
  FTPSERV                      VARCHAR(255) NULL,
  FTPUSER                      VARCHAR(255) NULL,
  FTPPASSWD                    VARCHAR(255) NULL,
  MASK_ID                      VARCHAR(64) NULL,
  ANZAHL_HEFTUNG               INT NULL,
  ANZAHL_PAGES                 INT NULL,
  KI_DISABLED                  INT NOT NULL DEFAULT 0,
  LFR_NR_EQ_KTO_NR             INT NOT NULL DEFAULT 0,
  JOBSRV_ALLOWED               INT NOT NULL DEFAULT 0,
  DMS_EXPORT_ALLOWED           INT NOT NULL DEFAULT 0,
  DMS_EXPORT_FOLDER            VARCHAR(255) NULL,
  DMS_EXPORT_OUTFILEFORMAT     INT NULL,
  DMS_OVERWRITEGLOBAL_ALLOWED  INT NOT NULL DEFAULT 0,
  DMS_POSTEXECUTINGAPP_PATH    VARCHAR(255) NULL,
  DMS_POSTEXECUTING_ALLOW      INT NOT NULL DEFAULT 0,
  DMS_WITHANNOBRANDING         INT NOT NULL DEFAULT 0,
  DMS_WITHORIGINS              INT NOT NULL DEFAULT 0,
  DMS_XML_ONLY                 INT NOT NULL DEFAULT 0,
  DATEV_CLIENT_ID              VARCHAR(64) NULL,
  DATEV_INTERN_MANDNR          INT NULL,
  DATEV_UO_INTERN_MANDNR       INT NULL,
  GMI_API_KEY                  VARCHAR(255) NULL,
  GMI_WORKFLOW                 VARCHAR(255) NULL,
  PRIMARY KEY (ID),
  UNIQUE KEY UQ_MANDANTEN (MANDANTENNR, KANZLEI, FIBU)
);

CREATE TABLE IF NOT EXISTS MANDANTENRECHTE (
  KUERZEL  VARCHAR(12) NOT NULL,
  MANDANT  INT NOT NULL,
  FIBU     INT NOT NULL DEFAULT 0,
  KANZLEI  INT NOT NULL DEFAULT 0,
  PRIMARY KEY (KUERZEL, MANDANT, FIBU, KANZLEI)
);

CREATE TABLE IF NOT EXISTS SYS_SESSIONS (
  SESSION_UID     VARCHAR(64) NOT NULL,
  PARENT_SESSION  VARCHAR(64) NULL,
  USER_ID         VARCHAR(12) NULL,
  MODUL           INT NOT NULL DEFAULT 0,
  MODUL_EXT       INT NOT NULL DEFAULT 0,
  MODUL_LOCK      INT NOT NULL DEFAULT 0,
  MAND_LOCK       INT NOT NULL DEFAULT 0,
  MANDANT         INT NOT NULL DEFAULT 0,
  KANZLEI         INT NOT NULL DEFAULT 0,
  BETRIEB         INT NOT NULL DEFAULT 0,
  FIBU            INT NOT NULL DEFAULT 0,
  SN              VARCHAR(255) NULL,
  LICENSE_MODEL   INT NOT NULL DEFAULT 0,
  LICENSE_TYPE    INT NOT NULL DEFAULT 0,
  SESSION_STATE   INT NOT NULL DEFAULT 0,
  INFO            VARCHAR(255) NULL,
  LAST_PING       DATETIME NULL,
  LOGIN_TIME      DATETIME NULL,
  PING_INTERVAL   INT NOT NULL DEFAULT 4,
  MACHINE_NAME    VARCHAR(255) NULL,
  ACCOUNT_NAME    VARCHAR(255) NULL,
  APP_NAME        VARCHAR(255) NULL,
  PROCESS_ID      INT NOT NULL DEFAULT 0,
  AS_VERSION      VARCHAR(50) NULL,
  PRIMARY KEY (SESSION_UID)
);

-- Licence keys: LIC holds the serial numbers (SN, insert date as 'yyyy-M-d', signature CODE);
-- LICUSER the assignments of named/machine keys, LICAKT the active concurrent ones; LICCHK the
-- check codes (the code inserts (CHK, 0, 2) by position). Shipped empty: no key comes with the
-- repository.
CREATE TABLE IF NOT EXISTS LIC (
  SN    VARCHAR(255) NOT NULL,
  DATE  VARCHAR(20) NULL,
  CODE  VARCHAR(255) NULL,
  PRIMARY KEY (SN)
);

CREATE TABLE IF NOT EXISTS LICUSER (
  SN       VARCHAR(255) NOT NULL,
  KENNUNG  VARCHAR(255) NOT NULL,
  CODE     VARCHAR(255) NULL,
  PRIMARY KEY (SN, KENNUNG)
);

CREATE TABLE IF NOT EXISTS LICAKT (
  SN         VARCHAR(255) NOT NULL,
  KENNUNG    VARCHAR(255) NOT NULL,
  CODE       VARCHAR(255) NULL,
  LAST_PING  DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (SN, KENNUNG)
);

CREATE TABLE IF NOT EXISTS LICCHK (
  CHK  VARCHAR(255) NOT NULL,
  CNT  INT NOT NULL DEFAULT 0,
  TYP  INT NOT NULL DEFAULT 0,
  PRIMARY KEY (CHK)
);

CREATE TABLE IF NOT EXISTS SYS_SERVER (
  SERVER_ID      VARCHAR(64) NOT NULL,
  NAME           VARCHAR(255) NULL,
  BESCHR         VARCHAR(255) NULL,
  HOST           VARCHAR(255) NULL,
  PORT           INT NOT NULL DEFAULT 0,
  ART            INT NOT NULL DEFAULT 0,
  SECURITY       INT NOT NULL DEFAULT 0,
  FINGERABDRUCK  VARCHAR(255) NULL,
  USRNAME        VARCHAR(255) NULL,
  PASSWD         VARCHAR(255) NULL,
  LAST_RESPONSE  DATETIME NULL,
  ValidateClientWithChainTrust INT NOT NULL DEFAULT 0,
  PRIMARY KEY (SERVER_ID)
);

CREATE TABLE IF NOT EXISTS SYS_USER_PREF (
  KUERZEL       VARCHAR(12) NOT NULL,
  SCHLUESSEL    VARCHAR(255) NOT NULL,
  WERT          VARCHAR(2000) NULL,
  XML_SETTINGS  LONGTEXT NULL,
  PRIMARY KEY (KUERZEL, SCHLUESSEL)
);

CREATE TABLE IF NOT EXISTS SYS_STAPEL (
  ID            VARCHAR(64) NOT NULL,
  NAME          VARCHAR(255) NULL,
  USER_ID       VARCHAR(12) NULL,
  BESCHREIBUNG  VARCHAR(255) NULL,
  MODUL         INT NOT NULL DEFAULT 0,
  LO_ID         VARCHAR(64) NULL,
  MANDNR        INT NOT NULL DEFAULT 0,
  ART           INT NOT NULL DEFAULT 0,
  BUPERIODE     VARCHAR(50) NULL,
  ZUS_INFO1     VARCHAR(255) NULL,
  ZUS_INFO2     VARCHAR(255) NULL,
  ZUS_INFO3     VARCHAR(255) NULL,
  ERSTELLT      DATETIME NULL,
  ERSTELLER     VARCHAR(12) NULL,
  KANZLEI       INT NOT NULL DEFAULT 0,
  BETRIEBNR     INT NOT NULL DEFAULT 0,
  POS           INT NOT NULL DEFAULT 0,
  ARO           VARCHAR(62) NULL,
  MASKNAME      VARCHAR(62) NULL,
  PK_NR         BIGINT NULL,
  DIRTY_FLAG    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_LOGIN_LOGS (
  ID            INT NOT NULL AUTO_INCREMENT,
  SERVER_TIME   DATETIME NULL,
  CLIENT_TIME   DATETIME NULL,
  ART_ID        INT NULL,
  USER_ID       VARCHAR(255) NULL,
  CLIENT        VARCHAR(255) NULL,
  MODUL_ID      INT NULL,
  INFO          TEXT NULL,
  DEEP_LINK_ID  VARCHAR(64) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS EVENTS2 (
  GU_ID          VARCHAR(64) NOT NULL,
  SYS_DT         TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
  USR_DT         DATETIME NULL,
  BEN_KUERZEL    VARCHAR(12) NULL,
  BEN_NAME       VARCHAR(255) NULL,
  WIN_USRNAME    VARCHAR(255) NULL,
  ASSEMBLYNAME   VARCHAR(255) NULL,
  MODUL_ID       INT NULL DEFAULT 9,
  ART_ID         INT NULL DEFAULT -1,
  EVENTLEVEL_ID  INT NULL DEFAULT 16,
  EVENTDATA      VARCHAR(255) NULL,
  INFO1          VARCHAR(255) NULL,
  INFO2          VARCHAR(255) NULL,
  INFO3          INT NULL,
  INFO4          INT NULL,
  PRIMARY KEY (GU_ID)
);

CREATE TABLE IF NOT EXISTS SYS_LO_ART (
  SYS_ID        VARCHAR(64) NOT NULL,
  NAME          VARCHAR(255) NULL,
  BESCHREIBUNG  VARCHAR(255) NULL,
  PATH          VARCHAR(1000) NULL,
  KUERZEL       VARCHAR(12) NULL,
  PWD           VARCHAR(255) NULL,
  IP            VARCHAR(255) NULL,
  PORT          INT NOT NULL DEFAULT 0,
  BINDING       INT NOT NULL DEFAULT 0,
  TYP           INT NOT NULL DEFAULT 0,
  ARCHIV        INT NOT NULL DEFAULT 0,
  MODUL         INT NOT NULL DEFAULT 0,
  PRIMARY KEY (SYS_ID)
);

CREATE TABLE IF NOT EXISTS SYS_LAGERORTE (
  LO_ID      INT NOT NULL,
  PATH       VARCHAR(1000) NULL,
  NAME       VARCHAR(255) NULL,
  SEGSIZE    INT NOT NULL DEFAULT 0,
  LO_ART_ID  VARCHAR(64) NULL,
  ZUS_INFO1  VARCHAR(255) NULL,
  PRIMARY KEY (LO_ID)
);

-- Tables of the typed DataSets' table adapters (047 added/DB and added/UAServiceDS, 005 added/Dralalio/DB and added/UAServiceDS): Fibu accounts and
-- suppliers (KONTEN, LIEFERANTEN; the latter in the layout of CL1_UID_Updater.PaymentsAndXmlExport plus the later
-- columns of DsLieferanten), recognition masks and rules (SYS_MASKEN, SYS_REGELN: ids given by
-- the database, Mask.SaveMaskToDB reads them back), watched import folders (SYS_UEDIRS), CSV
-- profiles (SYS_CSV_PROFILES), stacks, documents, pages and files of the capture (SYS_MAPPEN,
-- SYS_DMS_HEFT, SYS_DMS_PAGES, SYS_DMS_DOC), DMS notes (SYS_DMS_INFO2), workflow jobs and
-- deputies (SYS_DMS_JOBS, SYS_BENUTZER_STELLVERTRETER), booking data and its archive copies
-- (SYS_BU_MAIN, SYS_BU_SPLIT, *_ARC). Columns: those of the typed tables plus those the code's
-- INSERT/UPDATE/WHERE statements name; keys are those the code looks rows up by, so that the
-- adapters' Update (OdbcCommandBuilder) can write them. The accounting system's views
-- (vTORDALIO_* of DsWAC) live in that system's database, not here.

CREATE TABLE IF NOT EXISTS KONTEN (
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL,
  FIBU                         INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  NR                           BIGINT NOT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  V_ID                         VARCHAR(64) NULL,
  PRIMARY KEY (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR)
);

CREATE TABLE IF NOT EXISTS LIEFERANTEN (
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL,
  FIBU                         INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  NR                           BIGINT NOT NULL,
  SA                           INT NOT NULL,
  BEZEICHNUNG                  VARCHAR(255) NULL,
  KONTO                        INT NULL,
  FORMULAR                     VARCHAR(255) NULL,
  U_ST_ID                      VARCHAR(25) NULL,
  STEUERNR                     VARCHAR(32) NULL,
  KOST_1                       VARCHAR(8) NULL,
  KOST_2                       VARCHAR(8) NULL,
  KOST_WERT                    VARCHAR(11) NULL,
  NZT                          INT NULL,
  ZKZ                          INT NULL,
  SP                           VARCHAR(5) NULL,
  ST                           INT NULL,
  MKZ                          INT NULL,
  BANKKONTO                    VARCHAR(64) NULL,
  BLZ                          VARCHAR(64) NULL,
  BANKKONTO2                   VARCHAR(64) NULL,
  BLZ2                         VARCHAR(64) NULL,
  IBAN                         VARCHAR(64) NULL,
  IBAN2                        VARCHAR(64) NULL,
  STRASSE                      VARCHAR(64) NULL,
  PLZ                          VARCHAR(64) NULL,
  ORT                          VARCHAR(64) NULL,
  POSTFACH                     VARCHAR(64) NULL,
  LAND                         VARCHAR(64) NULL,
  TEL1                         VARCHAR(255) NULL,
  TEL2                         VARCHAR(255) NULL,
  FAX                          VARCHAR(255) NULL,
  EMAIL                        VARCHAR(255) NULL,
  KUNDENNR                     VARCHAR(64) NOT NULL,
  FIRMENBEZ                    VARCHAR(255) NULL,
  MND_NAME                     VARCHAR(64) NULL,
  MND_STRASSE                  VARCHAR(64) NULL,
  MND_PLZ                      VARCHAR(64) NULL,
  MND_ORT                      VARCHAR(64) NULL,
  MND_POSTFACH                 VARCHAR(64) NULL,
  MND_13B                      INT NULL,
  MND_RNR_MUSTER               VARCHAR(64) NULL,
  MND_EU                       INT NULL,
  PROBLEMFLAG                  INT NULL,
  UKNR                         BIGINT NULL,
  VORSCHLAG_UID                VARCHAR(64) NULL,
  ASK_USER_IF_EMPTY_VORSCHLAG  INT NULL,
  BIC1                         VARCHAR(64) NULL,
  BIC2                         VARCHAR(64) NULL,
  WORKFLOW                     VARCHAR(255) NULL,
  ENABLE_WFNOTES               INT NULL,
  LKZ                          VARCHAR(12) NULL,
  MND_LKZ                      VARCHAR(12) NULL,
  KI_ENABLED                   INT NULL,
  MINUS_GUTSCHRIFT             INT NOT NULL DEFAULT 0,
  ALT_BU_KONTO                 BIGINT NULL,
  SEPA                         INT NULL,
  W_IDNR                       VARCHAR(255) NULL,
  PRIMARY KEY (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, KUNDENNR, SA)
);

CREATE TABLE IF NOT EXISTS SYS_MASKEN (
  MASK_ID                      INT NOT NULL AUTO_INCREMENT,
  ARO                          VARCHAR(255) NULL,
  ART                          INT NULL,
  BELEG_KENNUNG                INT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  BETRIEB                      INT NULL,
  DEBITOR                      BIGINT NULL,
  ERSTELLER                    VARCHAR(255) NULL,
  FIBU                         INT NULL,
  FIX_PAGES                    INT NULL,
  KANZLEI                      INT NULL,
  KREDITOR                     BIGINT NULL,
  LAST_EDITOR                  VARCHAR(255) NULL,
  LAST_UPDATE                  DATETIME NULL,
  MANDANT                      INT NULL,
  MASK_NAME                    VARCHAR(255) NULL,
  MASK_CAPTION                 VARCHAR(255) NULL,
  USER_LOCKED                  VARCHAR(255) NULL,
  PRIMARY KEY (MASK_ID)
);

CREATE TABLE IF NOT EXISTS SYS_REGELN (
  REGEL_ID                     INT NOT NULL AUTO_INCREMENT,
  MASK_ID                      INT NULL,
  ANKER_H                      FLOAT NULL,
  ANKER_TEXT                   VARCHAR(255) NULL,
  ANKER_W                      FLOAT NULL,
  ANKER_X                      FLOAT NULL,
  ANKER_Y                      FLOAT NULL,
  FELD_ART                     INT NULL,
  FELD_NAME                    VARCHAR(255) NULL,
  KENNUNG_1                    INT NULL,
  KENNUNG_2                    INT NULL,
  LINK_X                       FLOAT NULL,
  LINK_Y                       FLOAT NULL,
  MUSTER_H                     FLOAT NULL,
  MUSTER_TEXT                  VARCHAR(255) NULL,
  MUSTER_W                     FLOAT NULL,
  MUSTER_X                     FLOAT NULL,
  MUSTER_Y                     FLOAT NULL,
  VARIANTE                     INT NULL,
  VORSCHLAG_UID                VARCHAR(64) NULL,
  PRIMARY KEY (REGEL_ID)
);

CREATE TABLE IF NOT EXISTS SYS_UEDIRS (
  KUERZEL                      VARCHAR(12) NOT NULL,
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL,
  FIBU                         INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  MODUL                        INT NOT NULL,
  PATH                         VARCHAR(255) NOT NULL,
  AUTOIMPORT                   INT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  PRIMARY KEY (KUERZEL, MANDNR, KANZLEI, FIBU, BETRIEBNR, MODUL, PATH)
);

CREATE TABLE IF NOT EXISTS SYS_CSV_PROFILES (
  NAME                         VARCHAR(255) NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  TYPE                         INT NOT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  KANZLEI_NR                   INT NULL,
  MAND_NR                      INT NULL,
  XML_SETTINGS                 LONGTEXT NULL,
  PRIMARY KEY (NAME, KUERZEL, TYPE)
);

CREATE TABLE IF NOT EXISTS SYS_MAPPEN (
  ID                           VARCHAR(64) NOT NULL,
  ARO                          VARCHAR(255) NULL,
  ERROR_FLAG                   INT NULL,
  ERSTELLER                    VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  FOLDERTYPE                   INT NULL,
  INFO                         VARCHAR(255) NULL,
  NAME                         VARCHAR(255) NULL,
  POS                          INT NULL,
  PROJEKTNR                    VARCHAR(255) NULL,
  STAPEL_ID                    VARCHAR(64) NULL,
  WORKING_JOB_ID               VARCHAR(64) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_HEFT (
  ID                           VARCHAR(64) NOT NULL,
  ARCHIVID                     VARCHAR(64) NULL,
  DOCFIX                       INT NULL,
  DUPL_ID                      VARCHAR(64) NULL,
  ERROR_FLAG                   INT NULL,
  ERSTELLER                    VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  FROM_MULTITIFF               INT NULL,
  GMI_UID                      INT NULL,
  HAS_ALL_DATA                 INT NULL,
  LOCKED                       VARCHAR(255) NULL,
  LOCK_TIME                    DATETIME NULL,
  MAPPEN_ID                    VARCHAR(64) NULL,
  NAME                         VARCHAR(255) NULL,
  POS                          INT NULL,
  PROJEKTNR                    VARCHAR(255) NULL,
  READ_ONLY                    INT NULL,
  RG_ART                       VARCHAR(255) NULL,
  SEPA_STATE                   INT NULL,
  SIGNAL_STATE                 INT NULL,
  STAPEL_ID                    VARCHAR(64) NULL,
  STAT_ARC                     INT NULL,
  STAT_EXP_DMS                 INT NULL,
  STAT_EXP_FIBU                INT NULL,
  STAT_GESP                    INT NULL,
  WF_BEGIN_ARCHIVID            VARCHAR(255) NULL,
  WF_END_ARCHIVID              VARCHAR(255) NULL,
  WF_HAS_USERNOTE              INT NULL,
  WORKING_JOB_ID               VARCHAR(64) NULL,
  ZIELARO                      VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_PAGES (
  SYS_ID                       VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  ORGINAL                      VARCHAR(64) NULL,
  POS                          INT NULL,
  PRIMARY KEY (SYS_ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_DOC (
  SYS_ID                       VARCHAR(64) NOT NULL,
  ARO                          VARCHAR(255) NULL,
  ART                          INT NULL,
  DATEINAME                    VARCHAR(255) NULL,
  ERSTELLER                    VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  EXTENSION                    VARCHAR(255) NULL,
  FILESIZE                     BIGINT NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  LO_ID                        INT NULL,
  MD5                          VARCHAR(255) NULL,
  OFFS                         INT NULL,
  PAGE_ID                      VARCHAR(64) NULL,
  SEG                          INT NULL,
  SEITE                        INT NULL,
  VERSION                      INT NULL,
  PRIMARY KEY (SYS_ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_INFO2 (
  U_ID                         VARCHAR(64) NOT NULL,
  AN                           VARCHAR(255) NULL,
  ANSICHT                      VARCHAR(255) NULL,
  ARO                          VARCHAR(255) NULL,
  ART                          INT NULL,
  BEARBEITER                   VARCHAR(255) NULL,
  BETREFF                      VARCHAR(255) NULL,
  BETRIEBNR                    INT NULL,
  EMPFAENGER_ART               INT NULL,
  ERSTELLER                    VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  FAELLIG                      DATETIME NULL,
  FIX                          VARCHAR(255) NULL,
  FOLDER_ID                    VARCHAR(64) NULL,
  INFO                         LONGTEXT NULL,
  KANZLEI                      INT NULL,
  LETZTE_AENDERUNG             DATETIME NULL,
  MANDANTENNR                  INT NULL,
  MANDANTNAME                  VARCHAR(255) NULL,
  MODUL                        INT NULL,
  NEU                          INT NULL,
  VERLAUF                      LONGTEXT NULL,
  VERSION                      INT NULL,
  WICHTIGKEIT                  INT NULL,
  PRIMARY KEY (U_ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_JOBS (
  ID                           VARCHAR(64) NOT NULL,
  AN                           VARCHAR(255) NULL,
  AUTO_JOB_CONTAINER_TYPE      INT NULL,
  AUTO_JOB_TYPE                INT NULL,
  BETREFF                      VARCHAR(255) NULL,
  BETRIEBNR                    INT NULL,
  COMPANYID                    VARCHAR(64) NULL,
  CONTAINS_XRECHNUNG           INT NULL,
  EMPFAENGERART                INT NULL,
  ERSTELLT                     DATETIME NULL,
  EXTMETADATA                  LONGTEXT NULL,
  FOLDERID                     VARCHAR(64) NULL,
  INFO                         LONGTEXT NULL,
  ISPOSTBACKWF                 INT NULL,
  IS_LIEFERSCHEIN              INT NULL,
  KANZLEI                      INT NULL,
  MANDNR                       INT NULL,
  NEXTWORKFLOW                 VARCHAR(255) NULL,
  PK_NR                        INT NULL,
  POSTBACKTYPE                 INT NULL,
  POSTBACK_REASON              VARCHAR(1000) NULL,
  POSTBACK_TIGGERKEY           VARCHAR(255) NULL,
  POSTBACK_TIMESTAMP           DATETIME NULL,
  POSTBACK_TRIGGERTYPE         INT NULL,
  SECURITYTOKEN                LONGTEXT NULL,
  SERVERTYP                    INT NULL,
  SERVER_ID                    VARCHAR(64) NULL,
  SOURCEMODUL                  INT NULL,
  STATUS                       INT NULL,
  TRYCOUNT                     INT NULL,
  TRYCOUNT_TIMESTAMP           DATETIME NULL,
  USERID                       VARCHAR(64) NULL,
  VOLLTEXT                     LONGTEXT NULL,
  WFCOMPLETEDSTATUS            VARCHAR(255) NULL,
  WFMODUL                      INT NULL,
  WF_BASE_ID                   VARCHAR(64) NULL,
  WF_BEGIN_ARCHIVID            VARCHAR(255) NULL,
  WF_END_ARCHIVID              VARCHAR(255) NULL,
  WF_ID                        VARCHAR(64) NULL,
  ZIELARO                      VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_BENUTZER_STELLVERTRETER (
  ID                           VARCHAR(64) NOT NULL,
  BEGINDATE                    DATETIME NULL,
  DESCRIPTION                  VARCHAR(255) NULL,
  ENDDATE                      DATETIME NULL,
  KUERZEL                      VARCHAR(255) NULL,
  NAME                         VARCHAR(255) NULL,
  TRANSITIV                    INT NULL,
  TYP                          INT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_MAIN (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  AUFTR_NR_                    VARCHAR(255) NULL,
  BANKKONTO                    VARCHAR(255) NULL,
  BELEGART                     INT NULL,
  BELEGDATUM                   DATETIME NULL,
  BELEGFELD1                   VARCHAR(255) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  BKZ                          INT NULL,
  BLZ                          VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  BUTEXT                       VARCHAR(255) NULL,
  EING_DATUM                   DATETIME NULL,
  FAELLIGKEIT                  DATETIME NULL,
  GKONTO                       BIGINT NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KONTO                        BIGINT NULL,
  KONTO_BEZ_                   VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  LEISTUNGSDATUM               DATETIME NULL,
  MW1                          INT NULL,
  MW2                          INT NULL,
  MWST                         DOUBLE NULL,
  MWST_BETRAG_1                DOUBLE NULL,
  MWST_BETRAG_2                DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  N_T                          INT NULL,
  RA                           INT NULL,
  RG_ART                       VARCHAR(255) NULL,
  SA                           INT NULL,
  SH                           VARCHAR(255) NULL,
  SK_FRIST                     DATETIME NULL,
  SK_PERCENT                   DOUBLE NULL,
  SK_SKONTOABZUG               DOUBLE NULL,
  SK_T                         INT NULL,
  SL_BU                        VARCHAR(255) NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  UKNR                         INT NULL,
  UST_ID                       VARCHAR(64) NULL,
  VERWENDUNGSZWECK             VARCHAR(255) NULL,
  WKZ                          VARCHAR(255) NULL,
  ZKZ                          INT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_SPLIT (
  BU_SLPIT_GUID                VARCHAR(64) NOT NULL,
  BU_SPLIT_ID                  INT NOT NULL AUTO_INCREMENT,
  HEFT_ID                      VARCHAR(64) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  BUCHFLAG                     INT NULL,
  BUTEXT                       VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  GKONTO                       BIGINT NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  KUERZEL                      VARCHAR(255) NULL,
  LEISTUNGSDATUM               DATETIME NULL,
  MWST                         DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  POS                          INT NULL,
  SL_BU                        VARCHAR(255) NULL,
  SPLITNR                      INT NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  UKNR                         INT NULL,
  WF_ID                        VARCHAR(64) NULL,
  PRIMARY KEY (BU_SLPIT_GUID),
  KEY (BU_SPLIT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_MAIN_ARC (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  AUFTR_NR_                    VARCHAR(255) NULL,
  BANKKONTO                    VARCHAR(255) NULL,
  BELEGART                     INT NULL,
  BELEGDATUM                   DATETIME NULL,
  BELEGFELD1                   VARCHAR(255) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  BKZ                          INT NULL,
  BLZ                          VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  BUTEXT                       VARCHAR(255) NULL,
  EING_DATUM                   DATETIME NULL,
  FAELLIGKEIT                  DATETIME NULL,
  GKONTO                       BIGINT NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KONTO                        BIGINT NULL,
  KONTO_BEZ_                   VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  LEISTUNGSDATUM               DATETIME NULL,
  MW1                          INT NULL,
  MW2                          INT NULL,
  MWST                         DOUBLE NULL,
  MWST_BETRAG_1                DOUBLE NULL,
  MWST_BETRAG_2                DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  N_T                          INT NULL,
  RA                           INT NULL,
  RG_ART                       VARCHAR(255) NULL,
  SA                           INT NULL,
  SH                           VARCHAR(255) NULL,
  SK_FRIST                     DATETIME NULL,
  SK_PERCENT                   DOUBLE NULL,
  SK_SKONTOABZUG               DOUBLE NULL,
  SK_T                         INT NULL,
  SL_BU                        VARCHAR(255) NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  UKNR                         INT NULL,
  UST_ID                       VARCHAR(64) NULL,
  VERWENDUNGSZWECK             VARCHAR(255) NULL,
  WKZ                          VARCHAR(255) NULL,
  ZKZ                          INT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_SPLIT_ARC (
  BU_SLPIT_GUID                VARCHAR(64) NOT NULL,
  BU_SPLIT_ID                  INT NOT NULL AUTO_INCREMENT,
  HEFT_ID                      VARCHAR(64) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  BUCHFLAG                     INT NULL,
  BUTEXT                       VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  GKONTO                       BIGINT NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  KUERZEL                      VARCHAR(255) NULL,
  LEISTUNGSDATUM               DATETIME NULL,
  MWST                         DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  POS                          INT NULL,
  SL_BU                        VARCHAR(255) NULL,
  SPLITNR                      INT NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  UKNR                         INT NULL,
  WF_ID                        VARCHAR(64) NULL,
  PRIMARY KEY (BU_SLPIT_GUID),
  KEY (BU_SPLIT_ID)
);


-- e-invoice account-assignment suggestions (047 added/UACommonUD/CZUGFerd.cs): which suggestion
-- fields are used per mandant key, and the suggestions per tax type, tax category and VAT rate.
CREATE TABLE IF NOT EXISTS SYS_ZUGFERD_FIELD_SETTINGS (
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  FIBU                         INT NOT NULL,
  USE_GKONTO                   INT NOT NULL DEFAULT 0,
  USE_KOST1                    INT NOT NULL DEFAULT 0,
  USE_KOST2                    INT NOT NULL DEFAULT 0,
  USE_SL_BU                    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (MANDNR, KANZLEI, BETRIEBNR, FIBU)
);

CREATE TABLE IF NOT EXISTS SYS_ZUGFERD_SETTINGS (
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  FIBU                         INT NOT NULL,
  STEUERART                    VARCHAR(20) NOT NULL,
  STEUERKATEGORIE              VARCHAR(20) NOT NULL,
  MWST                         VARCHAR(20) NOT NULL,
  GKONTO                       BIGINT NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  SL_BU                        VARCHAR(255) NULL,
  PRIMARY KEY (MANDNR, KANZLEI, BETRIEBNR, FIBU, STEUERART, STEUERKATEGORIE, MWST)
);

-- ZUGFeRD/XRechnung XML of a document (047 added/UACommon/ZUGPFeRDIndex.cs): one row per
-- document in capture (HEFT_ID) and per archived document; ID is the XML's own id. XMLFILENAME
-- and DATA are the names Archive reads (Common/Archive.ExportAndTypes.cs).
CREATE TABLE IF NOT EXISTS SYS_ZUGFERD_XMLS (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  ID                           VARCHAR(64) NOT NULL,
  XMLFILENAME                  VARCHAR(255) NULL,
  DATA                         LONGTEXT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_ZUGFERD_XMLS_ARC (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  ID                           VARCHAR(64) NOT NULL,
  XMLFILENAME                  VARCHAR(255) NULL,
  DATA                         LONGTEXT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_MODUL_VERSIONS (
  MODUL                        INT NOT NULL,
  VERSION                      VARCHAR(50) NULL,
  GEAENDERT                    DATETIME NULL,
  PRIMARY KEY (MODUL)
);

CREATE TABLE IF NOT EXISTS SYS_COLSETTINGS (
  KUERZEL                      VARCHAR(64) NOT NULL,
  MODUL                        INT NOT NULL,
  COLHASH                      VARCHAR(64) NOT NULL,
  SETTINGS                     LONGTEXT NULL,
  PRIMARY KEY (KUERZEL, MODUL, COLHASH)
);

CREATE TABLE IF NOT EXISTS SYS_INDEX (
  ID                           INT NOT NULL AUTO_INCREMENT,
  HEFT_ID                      VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NOT NULL,
  WERT                         VARCHAR(2000) NULL,
  PRIMARY KEY (ID),
  KEY (HEFT_ID)
);

-- Archive structure: archives (ARCHIVE), shelves (REGALE, key AR = "ANAME:RNAME") and folders
-- (ORDNER, key ARO = "ANAME:RNAME:ONAME"; each name part up to 20 characters, Ordner.GetById),
-- the index fields of each folder (FELDER; ART is the field kind of CAROFieldHelpers, the
-- positions XA..YE are read as int) and the rights per group (GRUPPENRECHTE), per user
-- (BENUTZERRECHTE, filled from V_BENUTZERRECHTE by Rechte) and per index field (FELDERRECHTE).
-- Some statements insert without a column list (Ordner, BasisregalAutoMail), so the column
-- order is that of their SELECT lists.
CREATE TABLE IF NOT EXISTS ARCHIVE (
  ANAME                        VARCHAR(20) NOT NULL,
  BESCHR                       VARCHAR(255) NULL,
  PATH                         VARCHAR(255) NULL,
  PRIMARY KEY (ANAME)
);

CREATE TABLE IF NOT EXISTS REGALE (
  AR                           VARCHAR(41) NOT NULL,
  ANAME                        VARCHAR(20) NOT NULL,
  RNAME                        VARCHAR(20) NOT NULL,
  BESCHR                       VARCHAR(255) NULL,
  PATH                         VARCHAR(255) NULL,
  PRIMARY KEY (AR),
  KEY (ANAME, RNAME)
);

CREATE TABLE IF NOT EXISTS ORDNER (
  ARO                          VARCHAR(62) NOT NULL,
  ONAME                        VARCHAR(20) NOT NULL,
  RNAME                        VARCHAR(20) NOT NULL,
  ANAME                        VARCHAR(20) NOT NULL,
  BESCHR                       VARCHAR(255) NULL,
  PATH                         VARCHAR(255) NULL,
  ANZFELDER                    INT NULL DEFAULT 0,
  FARBE                        INT NULL DEFAULT 0,
  ANZDOK                       INT NULL DEFAULT 0,
  GESP                         INT NULL DEFAULT 0,
  BITMAP                       VARCHAR(255) NULL,
  REPL                         CHAR(1) NULL,
  BENACHR                      VARCHAR(255) NULL,
  AUTO_OCR                     INT NULL DEFAULT 0,
  PRIMARY KEY (ARO),
  KEY (ANAME, RNAME)
);

CREATE TABLE IF NOT EXISTS FELDER (
  ARO                          VARCHAR(62) NOT NULL,
  NAME                         VARCHAR(255) NOT NULL,
  XA                           INT NOT NULL DEFAULT 0,
  YA                           INT NOT NULL DEFAULT 0,
  XE                           INT NOT NULL DEFAULT 0,
  YE                           INT NOT NULL DEFAULT 0,
  ART                          INT NOT NULL DEFAULT 4,
  TAB                          INT NOT NULL DEFAULT 0,
  INFO                         VARCHAR(2000) NULL,
  INDEX_BEZ                    VARCHAR(255) NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  DBUSER                       VARCHAR(255) NULL,
  DBPWD                        VARCHAR(255) NULL,
  APPENDED_FLAG                INT NOT NULL DEFAULT 0,
  EXT_ART                      INT NOT NULL DEFAULT 0,
  MUSTER                       VARCHAR(255) NULL,
  LIST_EDIT                    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ARO, NAME),
  KEY (NAME)
);

CREATE TABLE IF NOT EXISTS GRUPPENRECHTE (
  NAME                         VARCHAR(255) NOT NULL,
  ARO                          VARCHAR(62) NOT NULL,
  SCHREIBEN                    CHAR(1) NOT NULL DEFAULT 'N',
  LESEN                        CHAR(1) NOT NULL DEFAULT 'N',
  LOESCHEN                     CHAR(1) NOT NULL DEFAULT 'N',
  PRIMARY KEY (NAME, ARO),
  KEY IDX_GRUPPENRECHTE_ARO (ARO)
);

CREATE TABLE IF NOT EXISTS BENUTZERRECHTE (
  KUERZEL                      VARCHAR(12) NOT NULL,
  ARO                          VARCHAR(62) NOT NULL,
  SCHREIBEN                    CHAR(1) NULL,
  LESEN                        CHAR(1) NULL,
  LOESCHEN                     CHAR(1) NULL,
  PRIMARY KEY (KUERZEL, ARO)
);

CREATE TABLE IF NOT EXISTS FELDERRECHTE (
  FELD_NAME                    VARCHAR(255) NOT NULL,
  GRP_NAME                     VARCHAR(255) NOT NULL,
  WERT_FILTER                  VARCHAR(2000) NULL,
  AKTION                       INT NOT NULL DEFAULT 0,
  PRIMARY KEY (FELD_NAME, GRP_NAME, AKTION)
);

-- The rights of each user on each folder over the user's groups, as the updater's MySQL view
-- (CL1_UID_Updater.RightsViewsAndLocks CreateBENUTZERRECHTEView) has it: MIN over 'J'/'N', so a right that one
-- of the groups grants counts.
CREATE OR REPLACE VIEW V_BENUTZERRECHTE AS
SELECT GRPBEN.BENKUERZEL AS KUERZEL,
       CASE WHEN GR_LOESCHEN.ARO IS NULL THEN
              CASE WHEN GR_SCHREIBEN.ARO IS NULL THEN GR_LESEN.ARO ELSE GR_SCHREIBEN.ARO END
            ELSE GR_LOESCHEN.ARO END AS ARO,
       MIN(GR_LESEN.LESEN) AS LESEN,
       MIN(GR_SCHREIBEN.SCHREIBEN) AS SCHREIBEN,
       MIN(GR_LOESCHEN.LOESCHEN) AS LOESCHEN
  FROM BENUTZER
  INNER JOIN GRPBEN ON BENUTZER.KUERZEL = GRPBEN.BENKUERZEL
  INNER JOIN GRUPPE ON GRUPPE.NAME = GRPBEN.GRPNAME
  INNER JOIN GRUPPENRECHTE AS GR_LESEN ON GR_LESEN.NAME = GRPBEN.GRPNAME
  INNER JOIN GRUPPENRECHTE AS GR_SCHREIBEN ON GR_SCHREIBEN.NAME = GR_LESEN.NAME AND GR_SCHREIBEN.ARO = GR_LESEN.ARO
  INNER JOIN GRUPPENRECHTE AS GR_LOESCHEN ON GR_SCHREIBEN.NAME = GR_LOESCHEN.NAME AND GR_SCHREIBEN.ARO = GR_LOESCHEN.ARO
 GROUP BY KUERZEL, ARO;

-- The search table of the archive: one row per archived document (UID_THIS), its binder of
-- pages (UID_HEFT), version chain (UID_PARENT, UID_BASE, CHILD_COUNT), folder (ARO), the
-- standard fields A_NAME, A_DATUM ('yyyy-MM-dd') and A_ZEIT ('HH:mm', both read as text by
-- Archiv.GetDateTimeFromA_DatumA_Zeit), the full text (VOLLTEXT, searched with MATCH ... IN
-- BOOLEAN MODE), the place in the archive store (SEG, OFFS) and the archiving time (SYS_TSA, by
-- which the search sorts). Each index field of a folder is
-- one further column, named after the field (CDbFunctions.NormElementNameVorSql): the code adds
-- it with ALTER TABLE when the field is created (Feld.AddNewIndexField), so only the columns of
-- the folders that db/data.sql ships stand here.
CREATE TABLE IF NOT EXISTS SYS_SUCHTAB (
  UID_THIS                     VARCHAR(64) NOT NULL,
  UID_PARENT                   VARCHAR(64) NULL,
  UID_BASE                     VARCHAR(64) NULL,
  UID_HEFT                     VARCHAR(64) NULL,
  ARO                          VARCHAR(62) NULL,
  SYS_USER                     VARCHAR(12) NULL,
  CHILD_COUNT                  INT NOT NULL DEFAULT 0,
  SEG                          INT NULL,
  OFFS                         BIGINT NULL,
  A_NAME                       VARCHAR(255) NULL,
  A_DATUM                      VARCHAR(10) NULL,
  A_ZEIT                       VARCHAR(8) NULL,
  VOLLTEXT                     MEDIUMTEXT NULL,
  HAS_ORIGIN                   INT NOT NULL DEFAULT 0,
  SYS_TSA                      DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (UID_THIS),
  KEY idx_SYS_SUCHTAB_ARO (ARO),
  KEY idx_SYS_SUCHTAB_UID_BASE (UID_BASE),
  KEY idx_SYS_SUCHTAB_UID_HEFT (UID_HEFT),
  KEY idx_SYS_SUCHTAB_A_DATUM_A_ZEIT (A_DATUM, A_ZEIT),
  FULLTEXT KEY IDX_VOLLTEXT (VOLLTEXT)
);

-- MSSQL's LEN (length without trailing blanks), which the archive search counts filled columns
-- with (SuchTabTypedPaging).
CREATE FUNCTION IF NOT EXISTS LEN(s LONGTEXT) RETURNS INT DETERMINISTIC RETURN CHAR_LENGTH(RTRIM(s));

-- The files of an archived binder (HEFT_ID = SYS_SUCHTAB.UID_HEFT): one row per page (SEITE,
-- from 1) and file kind (ART: 0 the page image, others its text, thumbnail, annotations, index),
-- with checksum, file name, format version (VERSION 1: pages listed here) and where the archive
-- store keeps it (storage place LO_ID of SYS_LAGERORTE, segment SEG and offset OFFS).
CREATE TABLE IF NOT EXISTS SYS_DOKUMENTE (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  SEITE                        INT NOT NULL DEFAULT 1,
  ART                          INT NOT NULL DEFAULT 0,
  MD5                          VARCHAR(64) NULL,
  DATEINAME                    VARCHAR(255) NULL,
  VERSION                      INT NOT NULL DEFAULT 1,
  LO_ID                        INT NULL,
  SEG                          INT NULL,
  OFFS                         BIGINT NULL,
  ARO                          VARCHAR(62) NULL,
  KEY idx_SYS_DOKUMENTE_HEFT_ID (HEFT_ID),
  KEY idx_SYS_DOKUMENTE_MD5 (MD5),
  KEY idx_SYS_DOKUMENTE_SEG (SEG),
  KEY IDX_DATEINAME (DATEINAME)
);


-- Archive: search and display masks of the users (SYS_SUCHMASKE, SYS_ANZEIGEMASKE; KUERZEL '**'
-- for all users), the technical search-table fields (SYS_ARC_FELDER; filled by the product's
-- content script, which the tree lacks), projects (PROJEKTE), file links of a mandant's archive
-- documents (ARCHIV_FILE_LINKS), external index values (SYS_EXT_DOC_INDEX), file passwords
-- (SYS_FILEPWDS), origins of a document's pages (SYS_ORIGINS), stamps (SYS_STAMPS: title, SVG and
-- the signal the annotation toolbar gives the stamp, ExtCustomStempProvider).
CREATE TABLE IF NOT EXISTS SYS_SUCHMASKE (
  MASKNAME                     VARCHAR(255) NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  FELDNAME                     VARCHAR(255) NOT NULL,
  POS                          INT NOT NULL DEFAULT 0,
  VALUE                        VARCHAR(2000) NULL,
  IST_DATUM                    INT NOT NULL DEFAULT 0,
  IST_COMBOBOX                 INT NOT NULL DEFAULT 0,
  IST_BAUM                     INT NOT NULL DEFAULT 0,
  IST_NUMBER                   INT NOT NULL DEFAULT 0,
  MASK_DEFAULT                 INT NOT NULL DEFAULT 0,
  KEY (MASKNAME, KUERZEL)
);

CREATE TABLE IF NOT EXISTS SYS_ANZEIGEMASKE (
  MASKNAME                     VARCHAR(255) NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  FELDNAME                     VARCHAR(255) NOT NULL,
  POS                          INT NOT NULL DEFAULT 0,
  KEY (MASKNAME, KUERZEL)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_FELDER (
  UID                          VARCHAR(255) NOT NULL,
  CAPTION                      VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  INDEX_BEZ                    VARCHAR(255) NULL,
  `SYSTEM`                     INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS PROJEKTE (
  PROJECT_ID                   VARCHAR(64) NOT NULL,
  NUMMER                       VARCHAR(64) NULL,
  BEZEICHNUNG                  VARCHAR(255) NULL,
  STATUS                       INT NOT NULL DEFAULT 0,
  CHECK1                       INT NOT NULL DEFAULT 0,
  CHECK2                       INT NOT NULL DEFAULT 0,
  BESCHREIBUNG                 VARCHAR(2000) NULL,
  PRIMARY KEY (PROJECT_ID)
);

CREATE TABLE IF NOT EXISTS ARCHIV_FILE_LINKS (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NULL,
  ARCHIV_ID                    VARCHAR(64) NULL,
  DATEINAME                    VARCHAR(1000) NULL,
  PRIMARY KEY (ID),
  KEY (ARCHIV_ID)
);

CREATE TABLE IF NOT EXISTS SYS_EXT_DOC_INDEX (
  DOC_UID                      VARCHAR(64) NOT NULL,
  SOURCE                       VARCHAR(255) NOT NULL,
  NAME                         VARCHAR(255) NOT NULL,
  VALUE                        VARCHAR(2000) NULL,
  KEY (DOC_UID, SOURCE)
);

CREATE TABLE IF NOT EXISTS SYS_FILEPWDS (
  ID                           VARCHAR(64) NOT NULL,
  PWD                          VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_ORIGINS (
  ORIGIN_ID                    VARCHAR(64) NOT NULL,
  CHILD_ID                     VARCHAR(64) NOT NULL,
  PAGE_POS                     INT NOT NULL DEFAULT 0,
  KEY (CHILD_ID),
  KEY (ORIGIN_ID)
);

CREATE TABLE IF NOT EXISTS SYS_STAMPS (
  TITLE                        VARCHAR(255) NOT NULL,
  SVG                          LONGTEXT NULL,
  STEMP_SIGNAL                 INT NOT NULL DEFAULT 0,
  PRIMARY KEY (TITLE)
);

-- Versions and chains of archived documents: chained documents (predecessor -> successor, and
-- their archived copies), standard names of chain documents, deleted documents (marker rows and
-- the log), the documents' locks and check-outs with the views over the version chain
-- (CL1_UID_Updater.RightsViewsAndLocks), the doc-to-doc transfer log, publications (deep links) and the
-- workflow/DMS history of a document, resubmissions (Wiedervorlage) and the downloads that the job
-- server prepares for a user.
CREATE TABLE IF NOT EXISTS SYS_CHAIN_DOCUMENTS (
  PREDECESSOR                  VARCHAR(64) NOT NULL,
  SUCCESSOR                    VARCHAR(64) NOT NULL,
  ERSTELLT                     DATETIME NULL,
  ERSTELLER                    VARCHAR(64) NULL,
  PRIMARY KEY (PREDECESSOR, SUCCESSOR),
  KEY (SUCCESSOR)
);

CREATE TABLE IF NOT EXISTS SYS_CHAIN_DOCUMENTS_ARC (
  PREDECESSOR                  VARCHAR(64) NOT NULL,
  SUCCESSOR                    VARCHAR(64) NOT NULL,
  ERSTELLT                     DATETIME NULL,
  ERSTELLER                    VARCHAR(64) NULL,
  PRIMARY KEY (PREDECESSOR, SUCCESSOR),
  KEY (SUCCESSOR)
);

CREATE TABLE IF NOT EXISTS SYS_CHAIN_STD_DOCS (
  ARC_UID                      VARCHAR(64) NOT NULL,
  STD_NAME                     VARCHAR(255) NULL,
  PRIMARY KEY (ARC_UID)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_DELETED (
  UID_THIS                     VARCHAR(64) NOT NULL,
  SYS_DT                       TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
  BEN_KUERZEL                  VARCHAR(12) NULL,
  PRIMARY KEY (UID_THIS)
);

CREATE OR REPLACE VIEW V_SYS_ARC_DOC_WITHOUT_DELETED AS
SELECT a.UID_THIS AS UID_THIS_VSADWD FROM SYS_SUCHTAB a
  LEFT JOIN SYS_ARC_DOC_DELETED b ON (b.UID_THIS = a.UID_THIS) WHERE b.UID_THIS IS NULL;

CREATE TABLE IF NOT EXISTS SYS_ARC_DELETED_DOCS_LOG (
  UID_THIS                     VARCHAR(64) NOT NULL,
  SYS_DT                       TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
  BEN_KUERZEL                  VARCHAR(12) NULL,
  A_NAME                       VARCHAR(255) NULL,
  KEY (UID_THIS)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_LOCKS (
  DOC_UID                      VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  LOCK_MODE                    INT NOT NULL,
  CHECK_OUT_PATH               VARCHAR(255) NOT NULL,
  LOCK_TIME                    DATETIME NOT NULL,
  PRIMARY KEY (DOC_UID, KUERZEL)
);

CREATE OR REPLACE VIEW V_ASSOCIATED_DOC_LOCKS AS
SELECT CURRENT_DOC.UID_THIS AS DOC_UID, LOCKED_DOCS.DOC_UID AS LOCKED_DOC_UID,
       LOCKED_DOCS.LOCK_MODE AS LOCKED_DOC_LOCK_MODE, LOCKED_DOCS.KUERZEL AS LOCKED_DOC_KUERZEL,
       LOCKED_DOCS.CHECK_OUT_PATH AS LOCKED_DOC_CHECK_OUT_PATH, LOCKED_DOCS.LOCK_TIME AS LOCKED_DOC_LOCK_TIME
  FROM SYS_SUCHTAB AS CURRENT_DOC
  INNER JOIN SYS_SUCHTAB AS BASE_DOCS ON (CURRENT_DOC.UID_BASE = BASE_DOCS.UID_BASE)
  INNER JOIN SYS_ARC_DOC_LOCKS AS LOCKED_DOCS ON (BASE_DOCS.UID_THIS = LOCKED_DOCS.DOC_UID);

CREATE OR REPLACE VIEW V_DOC_LOCKS AS
SELECT * FROM V_ASSOCIATED_DOC_LOCKS
 WHERE DOC_UID = LOCKED_DOC_UID OR LOCKED_DOC_LOCK_MODE = 2 OR LOCKED_DOC_LOCK_MODE = 3;

CREATE OR REPLACE VIEW V_DOC_LOCKS_AGR AS
SELECT DOC_UID, MIN(LOCKED_DOC_LOCK_MODE) AS LOCK_MODE FROM V_DOC_LOCKS GROUP BY DOC_UID;

CREATE TABLE IF NOT EXISTS SYS_OUTSOURCED_DOCS (
  LOCK_DOC_UID                 VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  POS                          INT NOT NULL,
  FILE_PATH                    VARCHAR(256) NOT NULL,
  PRIMARY KEY (LOCK_DOC_UID, KUERZEL, POS)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_TRANSFER (
  UID_TRANS                    VARCHAR(64) NOT NULL,
  UID_DOC                      VARCHAR(64) NOT NULL,
  START_TIME                   DATETIME NULL,
  END_TIME                     DATETIME NULL,
  BENUTZER_KUERZEL             VARCHAR(12) NULL,
  KEY (UID_TRANS)
);

CREATE TABLE IF NOT EXISTS SYS_PUBLISHED_DOCS (
  UID                          VARCHAR(64) NOT NULL,
  DOC_UID                      VARCHAR(64) NULL,
  DOC_SOURCE                   INT NOT NULL DEFAULT 0,
  ISSUE_TYPE                   INT NOT NULL DEFAULT 0,
  ISSUED_FROM                  VARCHAR(12) NULL,
  ISSUED_TO                    VARCHAR(255) NULL,
  VALID_FROM                   DATETIME NULL,
  VALID_TO                     DATETIME NULL,
  HOSTNAME                     VARCHAR(255) NULL,
  ISSUED_TIME                  DATETIME NULL,
  PRIMARY KEY (UID),
  KEY (DOC_UID)
);

CREATE TABLE IF NOT EXISTS SYS_PUBLISHED_DOCS_ARC (
  UID                          VARCHAR(64) NOT NULL,
  DOC_UID                      VARCHAR(64) NULL,
  DOC_SOURCE                   INT NOT NULL DEFAULT 0,
  ISSUE_TYPE                   INT NOT NULL DEFAULT 0,
  ISSUED_FROM                  VARCHAR(12) NULL,
  ISSUED_TO                    VARCHAR(255) NULL,
  VALID_FROM                   DATETIME NULL,
  VALID_TO                     DATETIME NULL,
  HOSTNAME                     VARCHAR(255) NULL,
  ISSUED_TIME                  DATETIME NULL,
  PRIMARY KEY (UID)
);

CREATE OR REPLACE VIEW V_SYS_PUBLISHED_DOCS AS
SELECT SYS_PUBLISHED_DOCS.UID AS LINK_ID, DOC_UID, DOC_SOURCE, ISSUE_TYPE, ISSUED_FROM,
       BEN_I_FROM.NAME AS ISSUED_FROM_NAME, ISSUED_TO, BEN_I_TO.NAME AS ISSUED_TO_NAME, VALID_FROM,
       VALID_TO, ISSUED_TIME, HOSTNAME
  FROM SYS_PUBLISHED_DOCS
  LEFT JOIN BENUTZER AS BEN_I_FROM ON (SYS_PUBLISHED_DOCS.ISSUED_FROM = BEN_I_FROM.KUERZEL)
  LEFT JOIN BENUTZER AS BEN_I_TO ON (SYS_PUBLISHED_DOCS.ISSUED_TO = BEN_I_TO.KUERZEL);

CREATE TABLE IF NOT EXISTS SYS_DMS_HISTORY (
  GUID                         VARCHAR(64) NOT NULL,
  WF_ID                        VARCHAR(64) NULL,
  DOC_ID                       VARCHAR(64) NULL,
  KUERZEL                      VARCHAR(64) NULL,
  TIME_STEMP                   DATETIME NULL,
  ANMERKUNG                    TEXT NULL,
  ENTRYTYPE                    INT NOT NULL DEFAULT 1,
  USERINFO                     VARCHAR(255) NULL,
  WF_PROCESSTYPE               INT NOT NULL DEFAULT 0,
  PRIMARY KEY (GUID),
  KEY (WF_ID),
  KEY (DOC_ID)
);

CREATE TABLE IF NOT EXISTS SYS_SCHLAGWOERTER (
  ID                           VARCHAR(64) NOT NULL,
  ID_GRUPPE                    VARCHAR(64) NOT NULL,
  SCHLAGWORT                   VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_WIEDERVORLAGE (
  UID                          VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NOT NULL,
  WV_DATUM                     DATETIME NOT NULL,
  AN_WEN                       VARCHAR(64) NOT NULL,
  EMPFAENGERART                INT NOT NULL,
  BETREFF                      VARCHAR(255) NULL,
  VON_WEM                      VARCHAR(64) NOT NULL,
  MODUL                        INT NOT NULL DEFAULT 0,
  STATE                        INT NOT NULL DEFAULT 0,
  MANDANTNR                    INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  INFO                         TEXT NULL,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_WIEDERVORLAGE_ARC (
  UID                          VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NOT NULL,
  WV_DATUM                     DATETIME NOT NULL,
  AN_WEN                       VARCHAR(64) NOT NULL,
  EMPFAENGERART                INT NOT NULL,
  BETREFF                      VARCHAR(255) NULL,
  VON_WEM                      VARCHAR(64) NOT NULL,
  MANDANTNR                    INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  DATUMSTEMPEL                 DATETIME NOT NULL,
  MODUL                        INT NOT NULL DEFAULT 0,
  STATE                        INT NOT NULL DEFAULT 0,
  INFO                         TEXT NULL,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_DOWNLOADABLE_CONTENTS (
  FOLDER_REFERENCE_ID          VARCHAR(64) NOT NULL,
  RECEIVER_ID                  VARCHAR(64) NULL,
  MANDNR                       INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  JOB_SERVER_ID                VARCHAR(64) NULL,
  DOWNLOAD_NAME                VARCHAR(255) NULL,
  CONTENT_TYPE                 INT NOT NULL DEFAULT 0,
  CONTENT_SYSTEM               INT NOT NULL DEFAULT 0,
  TIME_STAMP                   DATETIME NULL,
  UNSEEN_BY_USER               INT DEFAULT 0 NULL,
  CONTENT_STATE                INT DEFAULT 0 NULL,
  WORKING_JOB_ID               VARCHAR(64) NULL,
  PRIMARY KEY (FOLDER_REFERENCE_ID)
);

CREATE TABLE IF NOT EXISTS SYS_WORKING_SYSTEM_FOLDERS (
  FOLDER_ID                    VARCHAR(64) NOT NULL,
  ERSTELLT                     DATETIME NULL,
  PRIMARY KEY (FOLDER_ID)
);



-- Users and settings: the display name of each user (BEN_FULLNAME, CL1_UID_Updater.MySqlWorkflowTables), the
-- mandants a user used last (SYS_LASTUSERMANDS), settings per user and mandant
-- (SYS_USERMAND_PREF) and per mandant (SYS_MAND_PREF), the description tables of the event log
-- (EVENT_*_DESCRIP, as CDbFunctions.CreateDescriptionTabeleFromEnum creates them; their rows in
-- data.sql) and the login log view (V_LOGIN_LOGS, CL1_UID_Updater.TrackingAndZugferdSettings).
CREATE OR REPLACE VIEW BEN_FULLNAME AS
SELECT NAME, KUERZEL, CONCAT(NAME, ' (', KUERZEL, ')') AS FULLNAME FROM BENUTZER;

CREATE TABLE IF NOT EXISTS SYS_LASTUSERMANDS (
  KUERZEL                      VARCHAR(12) NOT NULL,
  MANDNR                       INT NOT NULL,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  LASTUSE_DATUM                DATETIME NULL,
  KEY (KUERZEL)
);

CREATE TABLE IF NOT EXISTS SYS_USERMAND_PREF (
  MANDNR                       INT NOT NULL,
  KUERZEL                      VARCHAR(12) NOT NULL,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  SCHLUESSEL                   VARCHAR(255) NOT NULL,
  WERT                         VARCHAR(2000) NULL,
  PRIMARY KEY (MANDNR, KUERZEL, KANZLEI, FIBU, SCHLUESSEL)
);

CREATE TABLE IF NOT EXISTS SYS_MAND_PREF (
  MANDANT                      INT NOT NULL,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  SCHLUESSEL                   VARCHAR(255) NOT NULL,
  WERT                         VARCHAR(2000) NULL,
  XML_SETTINGS                 LONGTEXT NULL,
  PRIMARY KEY (MANDANT, KANZLEI, SCHLUESSEL)
);

CREATE TABLE IF NOT EXISTS EVENT_ART_DESCRIP (
  INTWERT                      INT NOT NULL,
  DESCRIPT                     VARCHAR(255) NULL,
  PRIMARY KEY (INTWERT)
);

CREATE TABLE IF NOT EXISTS EVENT_MODUL_DESCRIP (
  INTWERT                      INT NOT NULL,
  DESCRIPT                     VARCHAR(255) NULL,
  PRIMARY KEY (INTWERT)
);

CREATE TABLE IF NOT EXISTS EVENT_LEVEL_DESCRIP (
  INTWERT                      INT NOT NULL,
  DESCRIPT                     VARCHAR(255) NULL,
  PRIMARY KEY (INTWERT)
);

CREATE OR REPLACE VIEW V_LOGIN_LOGS AS
SELECT SERVER_TIME, CLIENT_TIME, EVENT_ART_DESCRIP.DESCRIPT AS ACTIVITY, USER_ID, BENUTZER.NAME,
       BENUTZER.WIN_KTO_NAME, CLIENT, EVENT_MODUL_DESCRIP.DESCRIPT AS MODUL, INFO, DEEP_LINK_ID
  FROM SYS_LOGIN_LOGS
  LEFT JOIN EVENT_MODUL_DESCRIP ON EVENT_MODUL_DESCRIP.INTWERT = SYS_LOGIN_LOGS.MODUL_ID
  LEFT JOIN EVENT_ART_DESCRIP ON EVENT_ART_DESCRIP.INTWERT = SYS_LOGIN_LOGS.ART_ID
  LEFT JOIN BENUTZER ON SYS_LOGIN_LOGS.USER_ID = BENUTZER.KUERZEL;

-- Capture: entry masks (SYS_ERF_MASKEN, their fields SYS_ERF_FELDER placed by
-- SYS_ERF_MASKEN_FELDER, and the folder a mask belongs to, SYS_ERF_MASKEN_ORDNER with
-- ERF_MASKE_UID as Archiv reads it), the check marks of archived documents (SYS_DMS_PRUEF), the
-- documents a user has open (SYS_DMS_DOC_IN_USE, inserted by position: document, user), the
-- file kinds of a capture document (V_DOC_EXTENSIONS, CL1_UID_Updater.AccountingTemplateFields), the e-invoice data of a
-- document in capture and archived (*_ARC): EPC QR code lines, KoSIT validation results (the
-- archive copy is inserted by position), XRechnung header, positions and their notes, and the
-- mapping of UNTDID 1001 codes to booking keys; the marks of split bookings on pages
-- (SYS_SPLIT_MARK, CL1_UID_Updater.Pop3AndSupportTypes) and the WIADOK transactions (SYS_WIADOK_DATA).
CREATE TABLE IF NOT EXISTS SYS_ERF_MASKEN (
  UID                          VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_ERF_FELDER (
  UID                          VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  EXT_ART                      INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_ERF_MASKEN_FELDER (
  ERF_MASK_UID                 VARCHAR(64) NOT NULL,
  ERF_FELD_UID                 VARCHAR(64) NOT NULL,
  XA                           INT NOT NULL DEFAULT 0,
  YA                           INT NOT NULL DEFAULT 0,
  XE                           INT NOT NULL DEFAULT 0,
  YE                           INT NOT NULL DEFAULT 0,
  TAB                          INT NOT NULL DEFAULT 0,
  INFO                         VARCHAR(2000) NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  DBUSER                       VARCHAR(255) NULL,
  DBPWD                        VARCHAR(255) NULL,
  ARC_IDX_KEY                  VARCHAR(256) NULL,
  PRIMARY KEY (ERF_MASK_UID, ERF_FELD_UID)
);

CREATE TABLE IF NOT EXISTS SYS_ERF_MASKEN_ORDNER (
  ERF_MASKE_UID                VARCHAR(64) NOT NULL,
  ARO                          VARCHAR(62) NOT NULL,
  PRIMARY KEY (ERF_MASKE_UID, ARO)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_PRUEF (
  ARO                          VARCHAR(62) NOT NULL,
  U_ID                         VARCHAR(64) NOT NULL,
  DMS_HISTORY                  TEXT NULL,
  R1                           VARCHAR(255) NULL,
  R2                           VARCHAR(255) NULL,
  R3                           VARCHAR(255) NULL,
  R4                           VARCHAR(255) NULL,
  R5                           VARCHAR(255) NULL,
  R6                           VARCHAR(255) NULL,
  R7                           VARCHAR(255) NULL,
  STEMPEL                      VARCHAR(255) NULL,
  PROJ_NR                      VARCHAR(64) NULL,
  PROJ_BEZ                     VARCHAR(255) NULL,
  PRIMARY KEY (ARO, U_ID)
);

CREATE TABLE IF NOT EXISTS SYS_DMS_DOC_IN_USE (
  DOC_ID                       VARCHAR(64) NOT NULL,
  USER_ID                      VARCHAR(12) NOT NULL,
  PRIMARY KEY (DOC_ID, USER_ID)
);

CREATE OR REPLACE VIEW V_DOC_EXTENSIONS AS
SELECT DISTINCT sdd.EXTENSION, sdh.ID FROM SYS_DMS_HEFT AS sdh
  LEFT OUTER JOIN SYS_DMS_PAGES AS sdp ON sdh.ID = sdp.HEFT_ID
  LEFT OUTER JOIN SYS_DMS_DOC AS sdd ON sdp.SYS_ID = sdd.PAGE_ID
 WHERE (sdd.ART = 0);

CREATE TABLE IF NOT EXISTS SYS_EPCQR (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  Z01                          VARCHAR(255) NULL,
  Z02                          VARCHAR(255) NULL,
  Z03                          VARCHAR(255) NULL,
  Z04                          VARCHAR(255) NULL,
  Z05                          VARCHAR(255) NULL,
  Z06                          VARCHAR(255) NULL,
  Z07                          VARCHAR(255) NULL,
  Z08                          VARCHAR(255) NULL,
  Z09                          VARCHAR(255) NULL,
  Z10                          VARCHAR(255) NULL,
  Z11                          VARCHAR(255) NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_EPCQR_ARC (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  Z01                          VARCHAR(255) NULL,
  Z02                          VARCHAR(255) NULL,
  Z03                          VARCHAR(255) NULL,
  Z04                          VARCHAR(255) NULL,
  Z05                          VARCHAR(255) NULL,
  Z06                          VARCHAR(255) NULL,
  Z07                          VARCHAR(255) NULL,
  Z08                          VARCHAR(255) NULL,
  Z09                          VARCHAR(255) NULL,
  Z10                          VARCHAR(255) NULL,
  Z11                          VARCHAR(255) NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_KOSIT_VALIDATION_INDEX (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  COUNT_WARNINGS               INT NOT NULL DEFAULT 0,
  COUNT_ERRORS                 INT NOT NULL DEFAULT 0,
  HTML_DATA                    LONGTEXT NULL,
  XML_DATA                     LONGTEXT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_KOSIT_VALIDATION_INDEX_ARC (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  COUNT_WARNINGS               INT NOT NULL DEFAULT 0,
  COUNT_ERRORS                 INT NOT NULL DEFAULT 0,
  HTML_DATA                    LONGTEXT NULL,
  XML_DATA                     LONGTEXT NULL,
  PRIMARY KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_POSITIONHEADER (
  ID                           VARCHAR(64) NOT NULL,
  INVOICETYPECODE              VARCHAR(64) NULL,
  BUYERREFERENCE               VARCHAR(255) NULL,
  INVOICENUMBER                VARCHAR(255) NULL,
  PRECEDINGINVOICEREFERENCE    VARCHAR(255) NULL,
  INVOICEISSUEDATE             DATETIME NULL,
  INVOICECURRENCYCODE          VARCHAR(16) NULL,
  PURCHASEORDERREFERENCE       VARCHAR(255) NULL,
  PAYMENTDUEDATE               DATETIME NULL,
  SELLERNAME                   VARCHAR(255) NULL,
  BUYERNAME                    VARCHAR(255) NULL,
  SUMNETAMOUNTALLLINES         DECIMAL(19,4) NULL,
  SUMOFALLOWANCESONDOCUMENTLEVEL DECIMAL(19,4) NULL,
  SUMOFCHARGESONDOCUMENTLEVEL  DECIMAL(19,4) NULL,
  TOTALAMOUNTWITHOUTVAT        DECIMAL(19,4) NULL,
  TOTALVATAMOUNT               DECIMAL(19,4) NULL,
  TOTALVATAMOUNTINACCOUNTINGCURRENCY DECIMAL(19,4) NULL,
  TOTALAMOUNTWITHVAT           DECIMAL(19,4) NULL,
  PAIDAMOUNT                   DECIMAL(19,4) NULL,
  ROUNDINGAMOUNT               DECIMAL(19,4) NULL,
  DUEAMOUNT                    DECIMAL(19,4) NULL,
  HASTHIRDPARTYPAYMENT         INT NOT NULL DEFAULT 0,
  SELLERVATIDENTIFIER          VARCHAR(255) NULL,
  SELLERTAXREGISTRATIONIDENTIFIER VARCHAR(255) NULL,
  ACTUALDELIVERYDATE           DATETIME NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_POSITIONHEADER_ARC (
  ID                           VARCHAR(64) NOT NULL,
  INVOICETYPECODE              VARCHAR(64) NULL,
  BUYERREFERENCE               VARCHAR(255) NULL,
  INVOICENUMBER                VARCHAR(255) NULL,
  PRECEDINGINVOICEREFERENCE    VARCHAR(255) NULL,
  INVOICEISSUEDATE             DATETIME NULL,
  INVOICECURRENCYCODE          VARCHAR(16) NULL,
  PURCHASEORDERREFERENCE       VARCHAR(255) NULL,
  PAYMENTDUEDATE               DATETIME NULL,
  SELLERNAME                   VARCHAR(255) NULL,
  BUYERNAME                    VARCHAR(255) NULL,
  SUMNETAMOUNTALLLINES         DECIMAL(19,4) NULL,
  SUMOFALLOWANCESONDOCUMENTLEVEL DECIMAL(19,4) NULL,
  SUMOFCHARGESONDOCUMENTLEVEL  DECIMAL(19,4) NULL,
  TOTALAMOUNTWITHOUTVAT        DECIMAL(19,4) NULL,
  TOTALVATAMOUNT               DECIMAL(19,4) NULL,
  TOTALVATAMOUNTINACCOUNTINGCURRENCY DECIMAL(19,4) NULL,
  TOTALAMOUNTWITHVAT           DECIMAL(19,4) NULL,
  PAIDAMOUNT                   DECIMAL(19,4) NULL,
  ROUNDINGAMOUNT               DECIMAL(19,4) NULL,
  DUEAMOUNT                    DECIMAL(19,4) NULL,
  HASTHIRDPARTYPAYMENT         INT NOT NULL DEFAULT 0,
  SELLERVATIDENTIFIER          VARCHAR(255) NULL,
  SELLERTAXREGISTRATIONIDENTIFIER VARCHAR(255) NULL,
  ACTUALDELIVERYDATE           DATETIME NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_POSITIONS (
  ID                           VARCHAR(64) NOT NULL,
  UID                          VARCHAR(64) NOT NULL,
  INVOICELINEIDENTIFIER        VARCHAR(255) NULL,
  ITEMSELLERSIDENTIFIER        VARCHAR(255) NULL,
  ITEMNAME                     VARCHAR(255) NULL,
  INVOICEDQUANTITY             VARCHAR(64) NULL,
  INVOICEDQUANTITYUNITOFMEASURECODE VARCHAR(64) NULL,
  ITEMNETPREIS                 DOUBLE NULL,
  INVOICELINENETAMOUNT         DOUBLE NULL,
  VATCODE                      VARCHAR(16) NULL,
  VATPERCENT                   VARCHAR(16) NULL,
  ITEMDESCRIPTION              TEXT NULL,
  INVOICELINEBUYERACCOUNTINGREFERENCE VARCHAR(255) NULL,
  REFERENCEDPURCHASEORDERLINEREFERENCE VARCHAR(255) NULL,
  ITEMBUYERSIDENTIFIER         VARCHAR(255) NULL,
  SYSBUSPLIT_ID                VARCHAR(64) NULL,
  PRIMARY KEY (ID),
  KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_POSITIONS_ARC (
  ID                           VARCHAR(64) NOT NULL,
  UID                          VARCHAR(64) NOT NULL,
  INVOICELINEIDENTIFIER        VARCHAR(255) NULL,
  ITEMSELLERSIDENTIFIER        VARCHAR(255) NULL,
  ITEMNAME                     VARCHAR(255) NULL,
  INVOICEDQUANTITY             VARCHAR(64) NULL,
  INVOICEDQUANTITYUNITOFMEASURECODE VARCHAR(64) NULL,
  ITEMNETPREIS                 DOUBLE NULL,
  INVOICELINENETAMOUNT         DOUBLE NULL,
  VATCODE                      VARCHAR(16) NULL,
  VATPERCENT                   VARCHAR(16) NULL,
  ITEMDESCRIPTION              TEXT NULL,
  INVOICELINEBUYERACCOUNTINGREFERENCE VARCHAR(255) NULL,
  REFERENCEDPURCHASEORDERLINEREFERENCE VARCHAR(255) NULL,
  ITEMBUYERSIDENTIFIER         VARCHAR(255) NULL,
  SYSBUSPLIT_ID                VARCHAR(64) NULL,
  PRIMARY KEY (ID),
  KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_ANNO (
  ID                           VARCHAR(64) NOT NULL,
  X_RECH_POSITION_ID           VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(12) NULL,
  CREATED                      DATETIME NULL,
  LAST_EDITED                  DATETIME NULL,
  ANNOTEXT                     TEXT NULL,
  PRIMARY KEY (ID),
  KEY (X_RECH_POSITION_ID)
);

CREATE TABLE IF NOT EXISTS SYS_XRECH_ANNO_ARC (
  ID                           VARCHAR(64) NOT NULL,
  X_RECH_POSITION_ID           VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(12) NULL,
  CREATED                      DATETIME NULL,
  LAST_EDITED                  DATETIME NULL,
  ANNOTEXT                     TEXT NULL,
  PRIMARY KEY (ID),
  KEY (X_RECH_POSITION_ID)
);

CREATE TABLE IF NOT EXISTS SYS_XR_CODELIST1001_TO_BKZ (
  MANDNR                       INT NOT NULL,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  CODEKEY                      INT NOT NULL,
  BKZ_KEY                      INT NULL,
  PRIMARY KEY (MANDNR, BETRIEBNR, CODEKEY)
);

CREATE TABLE IF NOT EXISTS SYS_SPLIT_MARK (
  ID_SPLIT_MARK                VARCHAR(64) NOT NULL,
  UID_HEFT                     VARCHAR(64) NULL,
  UID_SPLIT                    VARCHAR(64) NULL,
  UID_PAGE                     VARCHAR(64) NULL,
  UID_WK                       VARCHAR(64) NULL,
  TIME_STAMP                   DATETIME NULL,
  STATE                        INT NULL,
  HIGHLIGHT_RECTS              TEXT NULL,
  PRIMARY KEY (ID_SPLIT_MARK)
);

CREATE TABLE IF NOT EXISTS SYS_WIADOK_DATA (
  ID                           VARCHAR(64) NOT NULL,
  MANDANTENNR                  INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  TRANSACTION_ID               VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);



-- Invoice booking and accounts: ERP queries (ERPQUERYS), bank accounts of a mandant
-- (MAND_BANKKONTEN), booking-key mapping (SYS_BU_MAPPING), booking proposals of a supplier or
-- mask (SYS_BU_VORSCHLAG, SYS_KONTEN_VORSCHLAG as CL1_UID_Updater.RightsViewsAndLocks builds it), cost centres
-- (SYS_KOSTENSTELLEN2, SYS_KOSTENSTELLEN_460 as CL1_UID_Updater.SearchMasksAndFullText creates it), cost-centre
-- splits of a document and archived (SYS_KOSTENSTELLENAUFTEILUNG*), country codes (SYS_LKZ), cash
-- accounts of a mandant (SYS_MAND_KASSE), sub-account numbers of an account (SYS_UKNR), payment
-- orders (SYS_ZV, archived SYS_ZV_ARC) and the journal views over capture and archive bookings
-- (V_JOURNAL_BU_MAIN, V_JOURNAL_BU_SPLIT, V_SYS_BU_MAIN_SUCHTAB, CL1_UID_Updater.ExternalWorkflowUsers; the last also
-- with the performance date LEISTUNGSDATUM, which the archive journal UAJournalCtrl reads from it).
CREATE TABLE IF NOT EXISTS ERPQUERYS (
  ID                           VARCHAR(64) NOT NULL,
  DSN                          VARCHAR(255) NULL,
  NAME                         VARCHAR(255) NULL,
  USR                          VARCHAR(255) NULL,
  PASSWD                       VARCHAR(255) NULL,
  QUERY                        TEXT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS MAND_BANKKONTEN (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  NAME                         VARCHAR(255) NULL,
  IBAN                         VARCHAR(64) NULL,
  BIC                          VARCHAR(64) NULL,
  KONTONR                      INT NULL,
  BLZ                          VARCHAR(64) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_MAPPING (
  ID                           VARCHAR(64) NOT NULL,
  BU                           INT NULL,
  MAP                          VARCHAR(64) NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_VORSCHLAG (
  UID                          VARCHAR(64) NOT NULL,
  POS                          INT NOT NULL DEFAULT 0,
  GKONTO                       BIGINT NULL,
  BU                           INT NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  UKNR                         INT NULL,
  TEXT                         VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  WERT                         DOUBLE NULL,
  STEUER_SATZ                  INT NOT NULL DEFAULT 0,
  KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_KONTEN_VORSCHLAG (
  UID                          VARCHAR(64) NOT NULL,
  KONTO                        INT DEFAULT -1 NULL,
  BU                           INT DEFAULT -1 NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  UKNR                         INT NOT NULL DEFAULT -1,
  BETRAG_TYP                   INT NOT NULL DEFAULT 0,
  STEUER_SATZ                  INT NOT NULL DEFAULT 0,
  MINUS_GUTSCHRIFT             INT NOT NULL DEFAULT 0,
  BUCHUNGS_ART                 INT NOT NULL DEFAULT 0,
  TEXT                         VARCHAR(256) NULL,
  PRIMARY KEY (UID)
);

CREATE TABLE IF NOT EXISTS SYS_KOSTENSTELLEN2 (
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  KOSTENSTELLE                 VARCHAR(255) NOT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, ART)
);

CREATE TABLE IF NOT EXISTS SYS_KOSTENSTELLEN_460 (
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  KOSTENSTELLE                 VARCHAR(255) NOT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  ID                           VARCHAR(64) NOT NULL,
  PRIMARY KEY (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, ART),
  UNIQUE KEY UNQ_SYS_KOSTENSTELLEN_460_ID (ID)
);

CREATE TABLE IF NOT EXISTS SYS_KOSTENSTELLENAUFTEILUNG (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  BU_ID_ART                    INT NOT NULL DEFAULT 0,
  BU_ID                        VARCHAR(64) NULL,
  KOST_ART                     INT NOT NULL DEFAULT 0,
  KOST_NR                      VARCHAR(255) NULL,
  KOST_BEZ                     VARCHAR(255) NULL,
  BETRAG                       DOUBLE NOT NULL DEFAULT 0,
  PROZENT                      DOUBLE NOT NULL DEFAULT 0,
  MENGE                        VARCHAR(64) NULL,
  KUERZEL                      VARCHAR(12) NULL,
  ERSTELLT                     DATETIME NULL,
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_KOSTENSTELLENAUFTEILUNG_ARC (
  HEFT_ID                      VARCHAR(64) NOT NULL,
  BU_ID_ART                    INT NOT NULL DEFAULT 0,
  BU_ID                        VARCHAR(64) NULL,
  KOST_ART                     INT NOT NULL DEFAULT 0,
  KOST_NR                      VARCHAR(255) NULL,
  KOST_BEZ                     VARCHAR(255) NULL,
  BETRAG                       DOUBLE NOT NULL DEFAULT 0,
  PROZENT                      DOUBLE NOT NULL DEFAULT 0,
  MENGE                        VARCHAR(64) NULL,
  KUERZEL                      VARCHAR(12) NULL,
  ERSTELLT                     DATETIME NULL,
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_LKZ (
  LKZ                          VARCHAR(10) NOT NULL,
  COUNTRY                      VARCHAR(255) NULL,
  PRIMARY KEY (LKZ)
);

CREATE TABLE IF NOT EXISTS SYS_MAND_KASSE (
  ID                           VARCHAR(64) NOT NULL,
  MANDANTENNR                  INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  KASSENNR                     BIGINT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_UKNR (
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  SK_NR                        BIGINT NOT NULL,
  UKNR                         INT NOT NULL,
  BEZEICHNUNG                  VARCHAR(255) NULL,
  PRIMARY KEY (MANDNR, KANZLEI, FIBU, BETRIEBNR, SK_NR, UKNR)
);

CREATE TABLE IF NOT EXISTS SYS_ZV (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  HEFT_ID                      VARCHAR(64) NULL,
  BEZAHLT_AM                   DATETIME NULL,
  FAELLIGKEIT                  DATETIME NULL,
  ZAHLBAR_AM                   DATETIME NULL,
  KREDITOR_NR                  BIGINT NULL,
  ZAHLER_STRASSE               VARCHAR(255) NULL,
  ZAHLER_ORT                   VARCHAR(255) NULL,
  ZAHLER_IBAN                  VARCHAR(64) NULL,
  ZAHLER_BIC                   VARCHAR(64) NULL,
  BELEGDATUM                   DATETIME NULL,
  BELEGNR1                     VARCHAR(255) NULL,
  BELEGNR2                     VARCHAR(255) NULL,
  RECHNUNGSBETRAG              DECIMAL(19,4) NULL,
  ZAHLUNGSBETRAG               DECIMAL(19,4) NULL,
  RESTBETRAG                   DECIMAL(19,4) NULL,
  SKONTO_BETRAG                DECIMAL(19,4) NULL,
  SKONTO_PRZ                   DECIMAL(19,4) NULL,
  SKONTO_BIS                   DATETIME NULL,
  TEXT                         VARCHAR(255) NULL,
  TEXT2                        VARCHAR(255) NULL,
  ZAHLER_KONTOINHABER          VARCHAR(255) NULL,
  EMPFAENGER_NAME              VARCHAR(255) NULL,
  EMPFAENGER_BIC               VARCHAR(64) NULL,
  EMPFAENGER_IBAN              VARCHAR(64) NULL,
  ERR_MSG                      TEXT NULL,
  ERR_STATE                    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_ZV_ARC (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  HEFT_ID                      VARCHAR(64) NULL,
  ARCHIVID                     VARCHAR(64) NULL,
  BEZAHLT_AM                   DATETIME NULL,
  FAELLIGKEIT                  DATETIME NULL,
  ZAHLBAR_AM                   DATETIME NULL,
  KREDITOR_NR                  BIGINT NULL,
  ZAHLER_STRASSE               VARCHAR(255) NULL,
  ZAHLER_ORT                   VARCHAR(255) NULL,
  ZAHLER_IBAN                  VARCHAR(64) NULL,
  ZAHLER_BIC                   VARCHAR(64) NULL,
  BELEGDATUM                   DATETIME NULL,
  BELEGNR1                     VARCHAR(255) NULL,
  BELEGNR2                     VARCHAR(255) NULL,
  RECHNUNGSBETRAG              DECIMAL(19,4) NULL,
  ZAHLUNGSBETRAG               DECIMAL(19,4) NULL,
  RESTBETRAG                   DECIMAL(19,4) NULL,
  SKONTO_BETRAG                DECIMAL(19,4) NULL,
  SKONTO_PRZ                   DECIMAL(19,4) NULL,
  SKONTO_BIS                   DATETIME NULL,
  TEXT                         VARCHAR(255) NULL,
  TEXT2                        VARCHAR(255) NULL,
  ZAHLER_KONTOINHABER          VARCHAR(255) NULL,
  EMPFAENGER_NAME              VARCHAR(255) NULL,
  EMPFAENGER_BIC               VARCHAR(64) NULL,
  EMPFAENGER_IBAN              VARCHAR(64) NULL,
  SEPA_STATE                   INT NOT NULL DEFAULT 0,
  ERR_MSG                      TEXT NULL,
  ERR_STATE                    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (ARCHIVID)
);

CREATE OR REPLACE VIEW V_JOURNAL_BU_MAIN AS
SELECT SYS_STAPEL.ID AS STAPEL_ID, SYS_MAPPEN.ID AS MAPPEN_ID, SYS_MAPPEN.POS AS MAPPEN_POS,
       SYS_DMS_HEFT.ID AS HEFT_ID, SYS_DMS_HEFT.POS AS HEFT_POS, SYS_DMS_HEFT.NAME AS HEFT_NAME,
       SYS_DMS_HEFT.STAT_ARC AS HEFT_STAT_ARC, SYS_DMS_HEFT.STAT_EXP_FIBU AS HEFT_STAT_EXP_FIBU,
       SYS_DMS_HEFT.STAT_EXP_DMS AS HEFT_STAT_EXP_DMS, SYS_DMS_HEFT.STAT_GESP AS HEFT_STAT_GESP,
       SYS_DMS_HEFT.READ_ONLY AS HEFT_READ_ONLY, SYS_DMS_HEFT.SIGNAL_STATE AS HEFT_SIGNAL_STATE,
       sbm.BELEGDATUM, sbm.BRUTTO, sbm.SH, sbm.WKZ, sbm.NETTO, sbm.BELEGFELD1, sbm.KONTO,
       sbm.KONTO_BEZ_, sbm.UST_ID, sbm.FAELLIGKEIT, sbm.SL_BU, sbm.GKONTO, sbm.GKONTO_BEZ_,
       sbm.BUTEXT, sbm.KOST1, sbm.KOST_1_BEZ_, sbm.KOST2, sbm.KOST_2_BEZ_, sbm.KOSTMENGE,
       sbm.BELEGFELD2, sbm.MWST, sbm.BELEGART, sbm.SA, sbm.BKZ, sbm.EING_DATUM, sbm.MW1,
       sbm.MWST_BETRAG_1, sbm.MW2, sbm.MWST_BETRAG_2, sbm.KST, sbm.KTR, sbm.ZKZ, sbm.N_T,
       sbm.SK_PERCENT, sbm.SK_SKONTOABZUG, sbm.SK_T, sbm.RA, sbm.BLZ, sbm.BANKKONTO,
       sbm.VERWENDUNGSZWECK, sbm.SK_FRIST, sbm.AUFTR_NR_, sbm.UKNR,
       sbm.SYS_STRING_01, sbm.SYS_STRING_02, sbm.SYS_STRING_03, sbm.SYS_STRING_04, sbm.SYS_STRING_05,
       sbm.SYS_STRING_06, sbm.SYS_STRING_07, sbm.SYS_STRING_08, sbm.SYS_STRING_09, sbm.SYS_STRING_10,
       sbm.SYS_DATUM_01, sbm.SYS_DATUM_02, sbm.SYS_DATUM_03, sbm.SYS_DATUM_04, sbm.SYS_DATUM_05
  FROM SYS_STAPEL LEFT JOIN SYS_MAPPEN ON SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID
  LEFT JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
  LEFT JOIN SYS_BU_MAIN sbm ON SYS_DMS_HEFT.ID = sbm.HEFT_ID
 WHERE SYS_MAPPEN.ID IS NOT NULL AND SYS_DMS_HEFT.ID IS NOT NULL;

CREATE OR REPLACE VIEW V_JOURNAL_BU_SPLIT AS
SELECT SYS_STAPEL.ID AS STAPEL_ID, SYS_MAPPEN.ID AS MAPPEN_ID, SYS_MAPPEN.POS AS MAPPEN_POS,
       SYS_DMS_HEFT.ID AS HEFT_ID, SYS_DMS_HEFT.POS AS HEFT_POS, sbs.BU_SPLIT_ID, sbs.SL_BU,
       sbs.GKONTO, sbs.GKONTO_BEZ_, sbs.BUTEXT, sbs.KOST1, sbs.KOST_1_BEZ_, sbs.KOST2, sbs.KOST_2_BEZ_,
       sbs.KOSTMENGE, sbs.BELEGFELD2, sbs.BRUTTO, sbs.NETTO, sbs.MWST, sbs.BUCHFLAG, sbs.SPLITNR,
       sbs.KST, sbs.KTR, sbs.UKNR,
       sbs.SYS_STRING_01, sbs.SYS_STRING_02, sbs.SYS_STRING_03, sbs.SYS_STRING_04, sbs.SYS_STRING_05,
       sbs.SYS_STRING_06, sbs.SYS_STRING_07, sbs.SYS_STRING_08, sbs.SYS_STRING_09, sbs.SYS_STRING_10,
       sbs.SYS_DATUM_01, sbs.SYS_DATUM_02, sbs.SYS_DATUM_03, sbs.SYS_DATUM_04, sbs.SYS_DATUM_05
  FROM SYS_STAPEL LEFT OUTER JOIN SYS_MAPPEN ON SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID
  LEFT OUTER JOIN SYS_DMS_HEFT ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
  LEFT OUTER JOIN SYS_BU_MAIN AS sbm ON SYS_DMS_HEFT.ID = sbm.HEFT_ID
  LEFT OUTER JOIN SYS_BU_SPLIT AS sbs ON sbm.HEFT_ID = sbs.HEFT_ID
 WHERE (SYS_MAPPEN.ID IS NOT NULL) AND (SYS_DMS_HEFT.ID IS NOT NULL) AND (sbs.BU_SPLIT_ID IS NOT NULL);

CREATE OR REPLACE VIEW V_SYS_BU_MAIN_SUCHTAB AS
SELECT sst.UID_THIS, sst.ARO, sst.A_NAME, sst.A_DATUM, sst.A_ZEIT,
       sbma.WKZ, sbma.BRUTTO, sbma.NETTO, sbma.SH, sbma.BELEGFELD1, sbma.BELEGDATUM, sbma.KONTO,
       sbma.KONTO_BEZ_, sbma.UST_ID, sbma.FAELLIGKEIT, sbma.SL_BU, sbma.GKONTO, sbma.GKONTO_BEZ_,
       sbma.BUTEXT, sbma.KOST1, sbma.KOST_1_BEZ_, sbma.KOST2, sbma.KOST_2_BEZ_, sbma.KOSTMENGE,
       sbma.BELEGFELD2, sbma.MWST, sbma.BELEGART, sbma.SA, sbma.BKZ, sbma.EING_DATUM, sbma.MW1,
       sbma.MWST_BETRAG_1, sbma.MW2, sbma.MWST_BETRAG_2, sbma.KST, sbma.KTR, sbma.ZKZ, sbma.N_T,
       sbma.SK_PERCENT, sbma.SK_SKONTOABZUG, sbma.SK_T, sbma.RA, sbma.BLZ, sbma.BANKKONTO,
       sbma.VERWENDUNGSZWECK, sbma.SK_FRIST, sbma.AUFTR_NR_, sbma.UKNR,
       sbma.SYS_STRING_01, sbma.SYS_STRING_02, sbma.SYS_STRING_03, sbma.SYS_STRING_04, sbma.SYS_STRING_05,
       sbma.SYS_STRING_06, sbma.SYS_STRING_07, sbma.SYS_STRING_08, sbma.SYS_STRING_09, sbma.SYS_STRING_10,
       sbma.SYS_DATUM_01, sbma.SYS_DATUM_02, sbma.SYS_DATUM_03, sbma.SYS_DATUM_04, sbma.SYS_DATUM_05,
       sbma.LEISTUNGSDATUM
  FROM SYS_SUCHTAB sst INNER JOIN SYS_BU_MAIN_ARC sbma ON sst.UID_THIS = sbma.HEFT_ID;



-- Goods receipt and orders: the goods receipts of a delivery note (SYS_WARENEINGANG, archived
-- SYS_WARENEINGANG_ARC), the receipts an outside system delivers (SYS_EXT_WE, archived
-- SYS_EXT_WE_ARC, which SysExtWe.LoadFromArc reads by DOC_UID_ARC), the
-- matches of invoice lines with receipts and their corrections (SYS_BU_WK, archived SYS_BU_WK_ARC),
-- orders (SYS_ORDER) and the CSV import profiles of orders with their field positions and their
-- watched folders per mandant (SYS_CSV2ORDER_*). Columns as the code's INSERT lists name them;
-- quantities and prices are read as double.
CREATE TABLE IF NOT EXISTS SYS_WARENEINGANG (
  ID                           VARCHAR(64) NOT NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  PARENT_UID                   VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  PRIMARY KEY (ID),
  KEY (LIEF_HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_WARENEINGANG_ARC (
  ID                           VARCHAR(64) NOT NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  PARENT_UID                   VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  PRIMARY KEY (ID),
  KEY (LIEF_HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_EXT_WE (
  EXT_WE_ID                    VARCHAR(64) NOT NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  PARENT_UID                   VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  PROCESSED_BY_WFSERVER        INT NOT NULL DEFAULT 0,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  DELETE_FLAG                  INT NOT NULL DEFAULT 0,
  KONTENVORSCHLAG              BIGINT NULL,
  PRIMARY KEY (EXT_WE_ID),
  KEY (LIEF_HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_EXT_WE_ARC (
  EXT_WE_ID                    VARCHAR(64) NOT NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  DOC_UID                      VARCHAR(64) NULL,
  DOC_UID_ARC                  VARCHAR(64) NULL,
  PARENT_UID                   VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  PROCESSED_BY_WFSERVER        INT NOT NULL DEFAULT 0,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  DELETE_FLAG                  INT NOT NULL DEFAULT 0,
  KONTENVORSCHLAG              BIGINT NULL,
  PRIMARY KEY (EXT_WE_ID),
  KEY (DOC_UID_ARC)
);

CREATE TABLE IF NOT EXISTS SYS_BU_WK (
  ID_BU_WK                     VARCHAR(64) NOT NULL,
  RECH_HEFT_ID                 VARCHAR(64) NULL,
  UID_SPLIT                    VARCHAR(64) NULL,
  UID_WK                       VARCHAR(64) NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  TIME_STAMP                   DATETIME NULL,
  STATE                        INT NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  KORREKTUR_MENGE              DOUBLE NULL,
  KORREKTUR_MENGE_ART          VARCHAR(255) NULL,
  KORREKTUR_BRUTTO_PREIS       DOUBLE NULL,
  KORREKTUR_NETTO_PREIS        DOUBLE NULL,
  KORREKTUR_MWST               DOUBLE NULL,
  MENGE_KORREKTUR_GRUND        INT NULL,
  PREIS_KORREKTUR_GRUND        INT NULL,
  MENGE_KORREKTUR_TEXT         VARCHAR(255) NULL,
  PREIS_KORREKTUR_TEXT         VARCHAR(255) NULL,
  MENGE_KORREKTUR_TYPE         INT NULL,
  PREIS_KORREKTUR_TYPE         INT NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  KORREKTUR_BRUTTO_PREIS_GESAMT DOUBLE NULL,
  KORREKTUR_NETTO_PREIS_GESAMT DOUBLE NULL,
  BRUTTO_PREIS_GESAMT          DOUBLE NULL,
  NETTO_PREIS_GESAMT           DOUBLE NULL,
  KONTENVORSCHLAG              BIGINT NULL,
  PRIMARY KEY (ID_BU_WK),
  KEY (RECH_HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_BU_WK_ARC (
  ID_BU_WK                     VARCHAR(64) NOT NULL,
  RECH_HEFT_ID                 VARCHAR(64) NULL,
  UID_SPLIT                    VARCHAR(64) NULL,
  UID_WK                       VARCHAR(64) NULL,
  ID_CSV2ORDER                 VARCHAR(64) NULL,
  EINLESE_DATUM                DATETIME NULL,
  EINLESER                     VARCHAR(255) NULL,
  QUELLE                       VARCHAR(255) NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  NETTO_PREIS                  DOUBLE NULL,
  BRUTTO_PREIS                 DOUBLE NULL,
  MWST                         DOUBLE NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  IDENT1                       VARCHAR(255) NULL,
  IDENT2                       VARCHAR(255) NULL,
  IDENT3                       VARCHAR(255) NULL,
  IDENT4                       VARCHAR(255) NULL,
  IDENT5                       VARCHAR(255) NULL,
  IDENT6                       VARCHAR(255) NULL,
  IDENT7                       VARCHAR(255) NULL,
  IDENT8                       VARCHAR(255) NULL,
  IDENT9                       VARCHAR(255) NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  ORIGIN                       TEXT NULL,
  TIME_STAMP                   DATETIME NULL,
  STATE                        INT NULL,
  RECH_HEFT_ID_ARC             VARCHAR(64) NULL,
  LIEF_HEFT_ID                 VARCHAR(64) NULL,
  INT_LIEFERANT                BIGINT NOT NULL DEFAULT 0,
  EXT_LIEFERANT                VARCHAR(255) NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FIBU                         INT NULL,
  WE_DATUM                     DATETIME NULL,
  KORREKTUR_MENGE              DOUBLE NULL,
  KORREKTUR_MENGE_ART          VARCHAR(255) NULL,
  KORREKTUR_BRUTTO_PREIS       DOUBLE NULL,
  KORREKTUR_NETTO_PREIS        DOUBLE NULL,
  KORREKTUR_MWST               DOUBLE NULL,
  MENGE_KORREKTUR_GRUND        INT NULL,
  PREIS_KORREKTUR_GRUND        INT NULL,
  MENGE_KORREKTUR_TEXT         VARCHAR(255) NULL,
  PREIS_KORREKTUR_TEXT         VARCHAR(255) NULL,
  MENGE_KORREKTUR_TYPE         INT NULL,
  PREIS_KORREKTUR_TYPE         INT NULL,
  WE_SCHEIN_NR                 VARCHAR(255) NULL,
  KORREKTUR_BRUTTO_PREIS_GESAMT DOUBLE NULL,
  KORREKTUR_NETTO_PREIS_GESAMT DOUBLE NULL,
  BRUTTO_PREIS_GESAMT          DOUBLE NULL,
  NETTO_PREIS_GESAMT           DOUBLE NULL,
  KONTENVORSCHLAG              BIGINT NULL,
  PRIMARY KEY (ID_BU_WK),
  KEY (RECH_HEFT_ID_ARC)
);

CREATE TABLE IF NOT EXISTS SYS_ORDER (
  ID                           VARCHAR(64) NOT NULL,
  BESTELL_DATUM                DATETIME NULL,
  BESTELLER                    VARCHAR(255) NULL,
  MENGE                        DOUBLE NULL,
  MENGE_ART                    VARCHAR(255) NULL,
  PREIS_NETTO                  DOUBLE NULL,
  MWST                         DOUBLE NULL,
  PREIS_BRUTTO                 DOUBLE NULL,
  INT_ARTIKEL_NR               VARCHAR(255) NULL,
  INT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  EXT_ARTIKEL_NR               VARCHAR(255) NULL,
  EXT_ARTIKEL_BEZ              VARCHAR(255) NULL,
  EAN                          VARCHAR(255) NULL,
  PZN                          VARCHAR(255) NULL,
  FIRMEN_ID                    VARCHAR(64) NULL,
  ANGEBOT_HEFT_ID              VARCHAR(64) NULL,
  ERLEDIGT                     INT NOT NULL DEFAULT 0,
  MANDNR                       INT NULL,
  BETRIEBNR                    INT NULL,
  KANZLEI                      INT NULL,
  FIBU                         INT NULL,
  ORIGIN                       TEXT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_CSV2ORDER_PROFILES (
  ID                           VARCHAR(64) NOT NULL,
  PROFILENAME                  VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_CSV2ORDER_FIELDIDX (
  ID                           VARCHAR(64) NOT NULL,
  ID_CSV2ORDER                 VARCHAR(64) NOT NULL,
  INT_FIELDTYPE                INT NOT NULL DEFAULT 0,
  INT_FIELD_NAME               VARCHAR(255) NULL,
  EXT_FIELD_IDX                INT NOT NULL DEFAULT 0,
  EXT_FIELD_NAME               VARCHAR(255) NULL,
  STD_VALUE                    VARCHAR(255) NULL,
  PRIMARY KEY (ID),
  KEY (ID_CSV2ORDER)
);

CREATE TABLE IF NOT EXISTS SYS_CSV2ORDER_PROFILES_MANDANT (
  ID                           VARCHAR(64) NOT NULL,
  MANDANTENNR                  INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  CSV2ORDER_PROFILE_ID         VARCHAR(64) NULL,
  WATCH_DIR                    VARCHAR(1000) NULL,
  IMPORT_TYPE                  INT NOT NULL DEFAULT 0,
  WATCHER_TIMEOUT              INT NOT NULL DEFAULT 0,
  FILE_FILTER                  VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);




-- Job server, mail polling and classification: the jobs handed to the job server (SYS_JOBS, in
-- the columns of SYS_DMS_JOBS it shares) with their archive activities and the binders each
-- archived (SYS_JOBS_ARCHIV_ACTIVITY*), job definitions and start options (SYS_JOB_DEF, as
-- Uid_updator creates it, SYS_JOB_START_OPTION), companies (SYS_COMPANYS), the mail polling
-- (SYS_POP3_*: accounts with IMAP/SMTP/OAuth settings, pollings, address-to-mandant mapping,
-- message log; CL1_UID_Updater.Pop3AndSupportTypes and Uid_updator), the documents already read by OCR
-- (SYS_ARC_DOC_OCR) and the text classification (SYS_KI_*: domains, categories, terms, tags of
-- the learnt invoices, statistics; the statistics row is inserted by position).
CREATE TABLE IF NOT EXISTS SYS_JOBS (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  FOLDERID                     VARCHAR(64) NULL,
  COMPANYID                    VARCHAR(64) NULL,
  WFMODUL                      INT NULL,
  ZIELARO                      VARCHAR(255) NULL,
  STATUS                       INT NULL,
  INFO                         LONGTEXT NULL,
  USERID                       VARCHAR(64) NULL,
  AN                           VARCHAR(255) NULL,
  EMPFAENGERART                INT NULL,
  ERSTELLT                     DATETIME NULL,
  BETREFF                      VARCHAR(255) NULL,
  SECURITYTOKEN                LONGTEXT NULL,
  EXTMETADATA                  LONGTEXT NULL,
  NEXTWORKFLOW                 VARCHAR(255) NULL,
  SERVERTYP                    INT NULL,
  SERVER_ID                    VARCHAR(64) NULL,
  BEENDET                      DATETIME NULL,
  PK_NR                        BIGINT NULL,
  WFCOMPLETEDSTATUS            VARCHAR(255) NULL,
  WF_ID                        VARCHAR(64) NULL,
  SOURCEMODUL                  INT NULL,
  STATUSMESSAGE                VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_JOBS_ARCHIV_ACTIVITY (
  ACTIVITY_ID                  VARCHAR(64) NOT NULL,
  JOB_ID                       VARCHAR(64) NULL,
  START_TIME                   DATETIME NULL,
  END_TIME                     DATETIME NULL,
  DESCRIPTION                  VARCHAR(2000) NULL,
  PRIMARY KEY (ACTIVITY_ID),
  KEY JOB_ID (JOB_ID)
);

CREATE TABLE IF NOT EXISTS SYS_JOBS_ARCHIV_ACTIVITY_HEFT (
  ID                           VARCHAR(64) NOT NULL,
  ACTIVITY_ID                  VARCHAR(64) NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  ARCHIV_ID                    VARCHAR(64) NULL,
  HEFT_NAME                    VARCHAR(255) NULL,
  POS                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (ACTIVITY_ID)
);

CREATE TABLE IF NOT EXISTS SYS_JOB_DEF (
  ID                           VARCHAR(50) NOT NULL,
  ABSENDER_KUERZEL             VARCHAR(50) NULL,
  ABSENDER_FULLNAME            VARCHAR(250) NULL,
  ABLEGEN_ART                  INT NULL,
  ABLEGEN_NAME                 VARCHAR(250) NULL,
  JOB_ART                      INT NULL,
  JOB_MAND_NR                  INT NULL,
  JOB_MAND_NAME                VARCHAR(250) NULL,
  JOB_NAME                     VARCHAR(250) NULL,
  ABLEGEN_KUERZEL              VARCHAR(50) NULL,
  JOB_KANZLEI                  INT NOT NULL DEFAULT 0,
  JOB_FIBU                     INT NOT NULL DEFAULT 0,
  JOB_BETRIEBNR                INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_JOB_START_OPTION (
  JOBDISPLAYNAME               VARCHAR(255) NOT NULL,
  MODUL                        INT NOT NULL DEFAULT 0,
  STARTOPTION                  INT NOT NULL DEFAULT 0,
  STARTTIME                    DATETIME NULL,
  PRIMARY KEY (JOBDISPLAYNAME, MODUL)
);

CREATE TABLE IF NOT EXISTS SYS_COMPANYS (
  ID                           VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  KONTAKTPERSON                VARCHAR(255) NULL,
  EMAIL                        VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_POP3_ACCOUNTS (
  ID                           VARCHAR(50) NOT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  NAME                         VARCHAR(255) NOT NULL,
  PORT                         INT NULL,
  IS_SSL                       INT NULL,
  USER_NAME                    VARCHAR(255) NULL,
  USER_PASSWD                  VARCHAR(255) NULL,
  IS_IMAP                      INT NOT NULL DEFAULT 0,
  IMAP_FOLDER                  VARCHAR(255) NULL,
  IMAP_FOLDER_MOVING_ACTIVE    INT NOT NULL DEFAULT 0,
  IMAP_FOLDER_OK               VARCHAR(255) NULL,
  IMAP_FOLDER_ERROR            VARCHAR(255) NULL,
  SMTP_HOST                    VARCHAR(255) NULL,
  SMTP_PORT                    INT NOT NULL DEFAULT 0,
  SMTP_IS_SSL                  INT NOT NULL DEFAULT 0,
  SMTP_USER_NAME               VARCHAR(255) NULL,
  SMTP_USER_PASSWD             VARCHAR(255) NULL,
  SMTP_EMAIL_FROM              VARCHAR(255) NULL,
  SMTP_EMAIL_TO_OK             VARCHAR(255) NULL,
  SMTP_EMAIL_TO_ERROR          VARCHAR(255) NULL,
  SMTP_DEL_AFTER_FORWARD       INT NOT NULL DEFAULT 0,
  OAUTH_CLIENT_ID              VARCHAR(255) NULL,
  OAUTH_TENANT_ID              VARCHAR(255) NULL,
  OAUTH_REDIRECT_URI           VARCHAR(1000) NULL,
  OAUTH_MAIL_SCOPE             VARCHAR(1000) NULL,
  OAUTH_MSALV3_TOKEN           LONGTEXT NULL,
  OAUTH_ENABLED                INT NOT NULL DEFAULT 0,
  OAUTH_SMTP_CLIENT_ID         VARCHAR(255) NULL,
  OAUTH_SMTP_TENANT_ID         VARCHAR(255) NULL,
  OAUTH_SMTP_REDIRECT_URI      VARCHAR(1000) NULL,
  OAUTH_SMTP_MAIL_SCOPE        VARCHAR(1000) NULL,
  OAUTH_SMTP_MSALV3_TOKEN      LONGTEXT NULL,
  OAUTH_SMTP_ENABLED           INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_POP3_POLLING (
  ID                           VARCHAR(50) NOT NULL,
  ID_JOB_DEF                   VARCHAR(50) NULL,
  ID_POP3_ACC                  VARCHAR(50) NULL,
  POLL_TIME                    INT NULL,
  BESCHREIBUNG                 VARCHAR(255) NULL,
  RUN_AS_SERVICE               INT NOT NULL DEFAULT 0,
  DOCFIX                       INT NOT NULL DEFAULT 0,
  CONVERT_ON_JOBSERVER         INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_POP3_MAIL_MAPPING (
  ID                           VARCHAR(50) NOT NULL,
  ID_POP3_POLLING              VARCHAR(50) NOT NULL,
  EMAIL                        VARCHAR(255) NOT NULL,
  JOB_MAND_NR                  INT NOT NULL,
  JOB_MAND_NAME                VARCHAR(250) NOT NULL,
  TIME_STAMP                   DATETIME NOT NULL,
  JOB_KANZLEI                  INT NOT NULL,
  JOB_FIBU                     INT NOT NULL,
  JOB_BETRIEBNR                INT NOT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_POP3_MESSAGE_LOG (
  ID                           VARCHAR(50) NOT NULL,
  MESSAGE_ID                   VARCHAR(255) NOT NULL,
  TIME_STAMP                   DATETIME NOT NULL,
  MAND_NR                      INT NULL,
  MAND_NAME                    VARCHAR(250) NULL,
  FROM_EMAIL                   VARCHAR(255) NULL,
  PROCESS_TYPE                 INT NULL,
  KANZLEI                      INT NOT NULL,
  FIBU                         INT NOT NULL,
  BETRIEBNR                    INT NOT NULL,
  KREDITOR_NR                  BIGINT NULL,
  KREDITOR_NAME                VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_DOC_OCR (
  DOC_UID                      VARCHAR(255) NOT NULL,
  PRIMARY KEY (DOC_UID)
);

CREATE TABLE IF NOT EXISTS SYS_KI_DOMAIN (
  ID                           INT NOT NULL AUTO_INCREMENT,
  NAME                         VARCHAR(255) DEFAULT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_KI_CATEGORIES (
  ID                           INT NOT NULL AUTO_INCREMENT,
  DOMAIN_ID                    INT NULL,
  NAME                         VARCHAR(255) NULL,
  DOC_COUNT                    INT NOT NULL DEFAULT 0,
  PARAMETER                    TEXT NULL,
  SUPPORT_T_CONDITION          TEXT NULL,
  MAX_SUPPORT_T_COUNT          INT NULL,
  SUPPORT_MODE                 INT NULL,
  MIN_DOC_COUNT                INT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_KI_TERMS (
  NAME                         VARCHAR(255) NOT NULL,
  STATISTIC                    LONGTEXT NULL,
  LAST_ACCESS                  DATETIME NULL,
  T_CLASS                      VARCHAR(255) NULL,
  PRIMARY KEY (NAME)
);

CREATE TABLE IF NOT EXISTS SYS_KI_TAGS (
  ID                           INT NOT NULL AUTO_INCREMENT,
  DOKID                        VARCHAR(255) NULL,
  PAGE                         INT NULL,
  TAG                          BIGINT NOT NULL,
  X                            INT NULL,
  Y                            INT NULL,
  REL                          INT NULL,
  KT                           INT NULL,
  HI                           INT NULL,
  FU                           INT NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  FIBU                         INT NULL,
  BETRIEBNR                    INT NULL,
  NR                           BIGINT NULL,
  ART                          INT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_KI_STATISTIC (
  DOC_UID                      VARCHAR(64) NOT NULL,
  CLASSIFY_MODUS               INT NULL,
  CATEGORY                     VARCHAR(255) NULL,
  TRUE_CATEGORY                INT NULL,
  POSITIVE_CLASSIFY            INT NULL,
  CLASSIFY_DURATION            INT NULL,
  TRAINING_DURATION            INT NULL,
  TERMBUILD_DURATION           INT NULL,
  ERSTELLT                     DATETIME NULL,
  DOC_TERM_COUNT               INT NULL,
  KEY (DOC_UID)
);



-- DATEV, GetMyInvoices and XML export: the DATEV companies and the connect log
-- (DatevConnectApiClient), the invoices exchanged with the invoice portal and its companies per
-- mandant (SYS_GETMYINVOICE_*, SYS_GMI_MANDANT_COMPANIES), and the saved profiles of the XML
-- export (SYS_XMLEXPORT_SETTING_PROFILE). The accounting system's own views (vTORDALIO_*) live in
-- that system's database.
CREATE TABLE IF NOT EXISTS SYS_DTV_COMPANY (
  DATEV_COMPANY_ID             VARCHAR(64) NOT NULL,
  DATEV_COMPANY_NR             INT NULL,
  DATEV_COMPANY_NAME           VARCHAR(255) NULL,
  DATEV_CLIENT_NR              INT NULL,
  DATEV_SKTOLEN                INT NOT NULL DEFAULT 0,
  PRIMARY KEY (DATEV_COMPANY_ID)
);

CREATE TABLE IF NOT EXISTS SYS_DTV_CONNECT_LOGGING (
  ID                           VARCHAR(64) NOT NULL,
  MANDANTENNR                  INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  MESSAGE_TYPE                 INT NOT NULL DEFAULT 0,
  REQUEST_TYPE                 INT NOT NULL DEFAULT 0,
  TIMESTAMP                    DATETIME NULL,
  MESSAGE                      TEXT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SYS_GETMYINVOICE_UPLOADED (
  GMI_DOC_ID                   VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  UPLOAD_DATUM                 DATETIME NULL,
  USER_KUERZEL                 VARCHAR(12) NULL,
  GROSS_AMOUNT                 DOUBLE NULL,
  DOC_DATUM                    DATETIME NULL,
  DOC_NR                       VARCHAR(255) NULL,
  COMP_NAME                    VARCHAR(255) NULL,
  COMP_ID                      INT NOT NULL DEFAULT 0,
  KEY (GMI_DOC_ID),
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_GETMYINVOICE_DOWNLOADED (
  GMI_DOC_ID                   VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  DOWNLOAD_DATUM               DATETIME NULL,
  USER_KUERZEL                 VARCHAR(12) NULL,
  GROSS_AMOUNT                 DOUBLE NULL,
  DOC_DATUM                    DATETIME NULL,
  DOC_NR                       VARCHAR(255) NULL,
  COMP_NAME                    VARCHAR(255) NULL,
  COMP_ID                      INT NOT NULL DEFAULT 0,
  KEY (GMI_DOC_ID),
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS SYS_GMI_MANDANT_COMPANIES (
  MandNr                       INT NOT NULL,
  Kanzlei                      INT NOT NULL DEFAULT 0,
  BetriebNr                    INT NOT NULL DEFAULT 0,
  Fibu                         INT NOT NULL DEFAULT 0,
  Prim_Uid                     INT NOT NULL,
  Name                         VARCHAR(255) NULL,
  Company_Type                 VARCHAR(255) NULL,
  Note                         TEXT NULL,
  Tags                         TEXT NULL,
  Activated                    INT NOT NULL DEFAULT 0,
  KontoNr                      BIGINT NULL,
  SA                           INT NULL,
  Workflow                     VARCHAR(255) NULL,
  PRIMARY KEY (MandNr, Kanzlei, BetriebNr, Fibu, Prim_Uid)
);

CREATE TABLE IF NOT EXISTS SYS_XMLEXPORT_SETTING_PROFILE (
  NAME                         VARCHAR(255) NOT NULL,
  OUTPUTFILENAME               VARCHAR(1000) NULL,
  EMBEDDED_XML_SCHEMA          INT NOT NULL DEFAULT 0,
  NESTEDXMLFORMAT              INT NOT NULL DEFAULT 0,
  MAXPACKAGEDDOCCOUNT          INT NOT NULL DEFAULT 0,
  MANDANTENINFOEXPORT          INT NOT NULL DEFAULT 0,
  PERSONENKONTENEXPORT         INT NOT NULL DEFAULT 0,
  SACHKONTENEXPORT             INT NOT NULL DEFAULT 0,
  INDEXEXPORT                  INT NOT NULL DEFAULT 0,
  DMSHISTORYEXPORT             INT NOT NULL DEFAULT 0,
  BUCHUNGSEXPORT               INT NOT NULL DEFAULT 0,
  USEABSOLUTEFILEPATH          INT NOT NULL DEFAULT 0,
  USEORIGINALDOCFILENAME       INT NOT NULL DEFAULT 0,
  DOCOUTPUT                    INT NOT NULL DEFAULT 0,
  DOCVIEWOUTPUT                INT NOT NULL DEFAULT 0,
  DOCANNOBRANDINGVIEWOUTPUT    INT NOT NULL DEFAULT 0,
  THUMBOUTPUT                  INT NOT NULL DEFAULT 0,
  THUMBVIEWOUTPUT              INT NOT NULL DEFAULT 0,
  ANNOTATIONOUTPUT             INT NOT NULL DEFAULT 0,
  VOLLTEXTOUTPUT               INT NOT NULL DEFAULT 0,
  EXPORTASZIPFILE              INT NOT NULL DEFAULT 0,
  ZIPMAXOUTPUTSEGEMENTSIZE     INT NOT NULL DEFAULT 0,
  SHOWPROGRESSBAR              INT NOT NULL DEFAULT 0,
  PRIMARY KEY (NAME)
);



-- Workflow (approval server, WF activities, monitor): workflow definitions (WFPOOL, templates
-- WFTEMPLATE with their data fields WFDATAFIELDS/WFTEMPLATEFIELDS, mandatory fields
-- WF_PFLICHTFELDER, the XAML fragments the approval server generates workflows from
-- WFGENERATEDEFS, filing states WFABLAGESTATUS), which group, mandant and folder may start which
-- workflow (GRP_WF, MAND_WF, ARC_WF), the steps and invited users of running workflows (WFSTEPS,
-- WFINVITEDUSER, WFINVITED_ALIASES, ACTIVITY_CAN_EXPIRE), decisions, collected mails and
-- postback reasons (SYS_WF_DECISIONS, SYS_SAMMEL_EMAIL, WF_CUSTOM_POSTBACK_REASONS), external
-- users of a workflow (EXTERN_WORKFLOW_USER, LINKED_EXTERN_USER_TO_WORKFLOW with its archive copy,
-- inserted by position), the archived workflows with their history and full text (SYS_WF_ARC,
-- SYS_WF_ARC_HISTORY, SYS_WF_FULLTEXT), and the booking data a workflow carries (WF_MAIN,
-- WF_SPLITS). The tracking tables, the trace of workflow instances and the UAK profiles are in
-- the document-management database (db/schema-dms.sql).
CREATE TABLE IF NOT EXISTS WFPOOL (
  SYS_ID                       VARCHAR(64) NOT NULL,
  TEMPLATE_ID                  VARCHAR(64) NULL,
  BASE_ID                      VARCHAR(64) NULL,
  NAME                         VARCHAR(255) NULL,
  XAML                         LONGTEXT NULL,
  INACTIV                      INT NOT NULL DEFAULT 0,
  SYSTEM_WORKFLOW              INT NOT NULL DEFAULT 0,
  REVISION                     INT DEFAULT 0 NULL,
  HAS_EXTERNUSER               INT NOT NULL DEFAULT 0,
  WE_PRUEFUNG                  INT NOT NULL DEFAULT 0,
  MODUL_ABLAGEN                INT NOT NULL DEFAULT 0,
  WFTYPE                       INT NOT NULL DEFAULT 0,
  PRIMARY KEY (SYS_ID),
  KEY (NAME)
);

CREATE TABLE IF NOT EXISTS WFTEMPLATE (
  SYS_ID                       VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NULL,
  DESCRIPTION                  VARCHAR(2000) NULL,
  XAML                         LONGTEXT NULL,
  PRIMARY KEY (SYS_ID)
);

CREATE TABLE IF NOT EXISTS WFDATAFIELDS (
  SYS_ID                       VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NULL,
  ART                          INT NOT NULL DEFAULT 0,
  ARCFIELD                     VARCHAR(255) NULL,
  FIELDTYPE                    INT NOT NULL DEFAULT 0,
  LABEL                        VARCHAR(255) NULL,
  PRIMARY KEY (SYS_ID)
);

CREATE TABLE IF NOT EXISTS WFTEMPLATEFIELDS (
  TEMPLATE_ID                  VARCHAR(64) NOT NULL,
  FIELD_ID                     VARCHAR(64) NOT NULL,
  POS                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (TEMPLATE_ID, FIELD_ID)
);

CREATE TABLE IF NOT EXISTS WF_PFLICHTFELDER (
  ID                           VARCHAR(64) NOT NULL,
  TEMPLATE_ID                  VARCHAR(64) NULL,
  DATAFIELD_ID                 VARCHAR(64) NULL,
  FELDNAME                     VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS WFGENERATEDEFS (
  NAME                         VARCHAR(255) NOT NULL,
  WERT                         LONGTEXT NULL,
  PRIMARY KEY (NAME)
);

CREATE TABLE IF NOT EXISTS WFABLAGESTATUS (
  NAME                         VARCHAR(255) NOT NULL,
  TYP                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (NAME)
);

CREATE TABLE IF NOT EXISTS GRP_WF (
  ID                           VARCHAR(64) NOT NULL,
  GRP_NAME                     VARCHAR(255) NULL,
  WF_NAME                      VARCHAR(255) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS MAND_WF (
  MAND_WF_GUID                 VARCHAR(64) NULL,
  MANDANTENNR                  INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  WF_NAME                      VARCHAR(255) NOT NULL,
  PRIMARY KEY (MANDANTENNR, KANZLEI, FIBU, BETRIEBNR, WF_NAME)
);

CREATE TABLE IF NOT EXISTS ARC_WF (
  ID                           VARCHAR(64) NOT NULL,
  ARO                          VARCHAR(62) NULL,
  NAME                         VARCHAR(255) NULL,
  PRIMARY KEY (ID),
  KEY (ARO)
);

CREATE TABLE IF NOT EXISTS WFSTEPS (
  WF_ID                        VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(64) NULL,
  ASK                          INT NOT NULL DEFAULT 0,
  DOC_ID                       VARCHAR(64) NULL,
  DF_ID                        VARCHAR(64) NULL,
  DF_VALUE                     VARCHAR(2000) NULL,
  TIME_STAMP                   DATETIME NULL,
  TEMPLATE_ID                  VARCHAR(64) NULL,
  STACKID                      VARCHAR(64) NULL,
  EXECUTIONTYP                 INT NOT NULL DEFAULT 0,
  KEY (WF_ID)
);

CREATE TABLE IF NOT EXISTS WFINVITEDUSER (
  WF_INSTANCEID                VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(64) NOT NULL,
  WF_ID                        VARCHAR(64) NULL,
  TIME_STAMP                   DATETIME NULL,
  MODUL                        INT NOT NULL DEFAULT 0,
  VON                          VARCHAR(64) NULL,
  DOCID                        VARCHAR(64) NULL,
  HEADER                       VARCHAR(255) NULL,
  LABEL1                       VARCHAR(64) NULL,
  LABEL2                       VARCHAR(64) NULL,
  LOCKED                       INT NOT NULL DEFAULT 0,
  EDITOR                       VARCHAR(64) NULL,
  LOCKEDTIMESTAMP              DATETIME NULL,
  ACTIVITY_INSTANCE_ID         VARCHAR(64) NULL,
  KEY (WF_INSTANCEID),
  KEY (KUERZEL)
);

CREATE TABLE IF NOT EXISTS WFINVITED_ALIASES (
  ID                           VARCHAR(64) NOT NULL,
  WF_INSTANCEID                VARCHAR(64) NULL,
  SUBMITTER_ID                 VARCHAR(64) NULL,
  ALIAS                        VARCHAR(255) NULL,
  ISGROUP                      INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (WF_INSTANCEID)
);

CREATE TABLE IF NOT EXISTS ACTIVITY_CAN_EXPIRE (
  WF_INSTANCEID                VARCHAR(64) NOT NULL,
  ACTIVITY_INSTANCE_ID         VARCHAR(64) NULL,
  BOOKMARK                     VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  ESCALATIONTICKS              BIGINT NULL,
  KEY (WF_INSTANCEID)
);

CREATE TABLE IF NOT EXISTS SYS_WF_DECISIONS (
  ID                           VARCHAR(64) NOT NULL,
  KUERZEL                      VARCHAR(64) NULL,
  WF_INSTANCEID                VARCHAR(64) NULL,
  WF_ACTION                    INT NULL,
  TIME_STAMP                   DATETIME NULL,
  ROLE_INFO                    VARCHAR(64) NULL,
  ADRESSAT_ART                 INT DEFAULT -1 NULL,
  PRIMARY KEY (ID),
  KEY IDX_SYS_WF_DECISIONS (KUERZEL, WF_INSTANCEID)
);

CREATE TABLE IF NOT EXISTS SYS_SAMMEL_EMAIL (
  WF_INSTANCEID                VARCHAR(64) NULL,
  AN                           VARCHAR(255) NULL,
  SUBJECT                      VARCHAR(1000) NULL,
  BODY                         LONGTEXT NULL,
  ADRESSTYPE                   INT NOT NULL DEFAULT 0,
  ERSTELLT                     DATETIME NULL,
  ABSENDER                     VARCHAR(255) NULL,
  WORKFLOWNAME                 VARCHAR(255) NULL,
  ERROR_FLAG                   INT NOT NULL DEFAULT 0,
  IS_NOTIFICATION_MAIL         INT NOT NULL DEFAULT 0,
  IS_ESCALATION_MAIL           INT NOT NULL DEFAULT 0,
  KEY (AN)
);

CREATE TABLE IF NOT EXISTS WF_CUSTOM_POSTBACK_REASONS (
  ID                           VARCHAR(64) NOT NULL,
  REASON                       VARCHAR(1000) NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS EXTERN_WORKFLOW_USER (
  ID                           VARCHAR(64) NOT NULL,
  MANDNR                       INT NOT NULL DEFAULT 0,
  KANZLEI                      INT NOT NULL DEFAULT 0,
  BETRIEBNR                    INT NOT NULL DEFAULT 0,
  FIBU                         INT NOT NULL DEFAULT 0,
  KUERZEL                      VARCHAR(64) NULL,
  EXT_USERNAME                 VARCHAR(255) NULL,
  EXT_EMAIL                    VARCHAR(255) NULL,
  EXT_SCOPE_TYPE               INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS LINKED_EXTERN_USER_TO_WORKFLOW (
  EXTERN_WORKFLOW_USER_ID      VARCHAR(64) NULL,
  WORKFLOW_ID                  VARCHAR(64) NULL,
  PUBLISH_ID                   VARCHAR(64) NULL,
  EXT_USERNAME                 VARCHAR(255) NULL,
  EXT_EMAIL                    VARCHAR(255) NULL,
  KEY (WORKFLOW_ID),
  KEY (PUBLISH_ID)
);

CREATE TABLE IF NOT EXISTS LINKED_EXTERN_USER_TO_WORKFLOW_ARC (
  EXTERN_WORKFLOW_USER_ID      VARCHAR(64) NULL,
  WORKFLOW_ID                  VARCHAR(64) NULL,
  PUBLISH_ID                   VARCHAR(64) NULL,
  EXT_USERNAME                 VARCHAR(255) NULL,
  EXT_EMAIL                    VARCHAR(255) NULL,
  KEY (WORKFLOW_ID),
  KEY (PUBLISH_ID)
);

CREATE TABLE IF NOT EXISTS SYS_WF_ARC (
  ID                           VARCHAR(64) NOT NULL,
  WF_INSTANCEID                VARCHAR(64) NULL,
  MANDNR                       INT NULL,
  KANZLEI                      INT NULL,
  BETRIEBNR                    INT NULL,
  DOC_ID                       VARCHAR(64) NULL,
  DOC_ARCHIVID                 VARCHAR(64) NULL,
  COMPANYID                    VARCHAR(64) NULL,
  WFMODUL                      INT NULL,
  ZIELARO                      VARCHAR(255) NULL,
  EXECUTIONSTATE               INT NULL,
  INFO                         LONGTEXT NULL,
  ABSENDER                     VARCHAR(64) NULL,
  AN                           VARCHAR(255) NULL,
  EMPFAENGERART                INT NULL,
  ERSTELLT                     DATETIME NULL,
  BETREFF                      VARCHAR(255) NULL,
  SERVERTYP                    INT NULL,
  WFCOMPLETEDSTATUS            VARCHAR(255) NULL,
  WF_ID                        VARCHAR(64) NULL,
  SOURCEMODUL                  INT NULL,
  VOLLTEXT                     TEXT NULL,
  WF_BEGIN_ARCHIVID            VARCHAR(255) NULL,
  WF_END_ARCHIVID              VARCHAR(255) NULL,
  ABHOLER                      VARCHAR(64) NULL,
  ABGEHOLT_AM                  DATETIME NULL,
  WF_BASE_ID                   VARCHAR(64) NULL,
  PRIMARY KEY (ID),
  KEY (WF_INSTANCEID),
  KEY (DOC_ID),
  FULLTEXT KEY VOLLTEXT (VOLLTEXT)
);

CREATE TABLE IF NOT EXISTS SYS_WF_ARC_HISTORY (
  ID                           VARCHAR(64) NOT NULL,
  SYS_WF_ARC_ID                VARCHAR(64) NULL,
  KUERZEL                      VARCHAR(64) NULL,
  ERSTELLT                     DATETIME NULL,
  ANMERKUNG                    TEXT NULL,
  ENTRYTYPE                    INT NOT NULL DEFAULT 1,
  USERINFO                     VARCHAR(255) NULL,
  WF_PROCESSTYPE               INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (SYS_WF_ARC_ID)
);

CREATE TABLE IF NOT EXISTS SYS_WF_FULLTEXT (
  DOC_ID                       VARCHAR(64) NOT NULL,
  VOLLTEXT                     LONGTEXT NULL,
  KEY (DOC_ID)
);

CREATE TABLE IF NOT EXISTS WF_MAIN (
  ID                           VARCHAR(64) NOT NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  WKZ                          VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  SH                           VARCHAR(255) NULL,
  BELEGFELD1                   VARCHAR(255) NULL,
  BELEGDATUM                   DATETIME NULL,
  KONTO                        BIGINT NULL,
  UST_ID                       VARCHAR(64) NULL,
  FAELLIGKEIT                  DATETIME NULL,
  SL_BU                        VARCHAR(255) NULL,
  GKONTO                       BIGINT NULL,
  BUTEXT                       VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  MWST                         DOUBLE NULL,
  BELEGART                     INT NULL,
  SA                           INT NULL,
  BKZ                          INT NULL,
  EING_DATUM                   DATETIME NULL,
  MW1                          INT NULL,
  MWST_BETRAG_1                DOUBLE NULL,
  MW2                          INT NULL,
  MWST_BETRAG_2                DOUBLE NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  ZKZ                          INT NULL,
  N_T                          INT NULL,
  SK_PERCENT                   DOUBLE NULL,
  SK_SKONTOABZUG               DOUBLE NULL,
  SK_T                         INT NULL,
  RA                           INT NULL,
  BLZ                          VARCHAR(255) NULL,
  BANKKONTO                    VARCHAR(255) NULL,
  VERWENDUNGSZWECK             VARCHAR(255) NULL,
  SK_FRIST                     DATETIME NULL,
  AUFTR_NR_                    VARCHAR(255) NULL,
  KONTO_BEZ_                   VARCHAR(255) NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  UKNR                         INT NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  PRIMARY KEY (ID),
  KEY (HEFT_ID)
);

CREATE TABLE IF NOT EXISTS WF_SPLITS (
  WF_ID                        VARCHAR(64) NULL,
  KUERZEL                      VARCHAR(64) NULL,
  HEFT_ID                      VARCHAR(64) NULL,
  POS                          INT NULL,
  SPLIT_ID                     VARCHAR(64) NULL,
  ERSTELLT                     DATETIME NULL,
  SL_BU                        VARCHAR(255) NULL,
  GKONTO                       BIGINT NULL,
  BUTEXT                       VARCHAR(255) NULL,
  KOST1                        VARCHAR(255) NULL,
  KOST2                        VARCHAR(255) NULL,
  KOSTMENGE                    VARCHAR(255) NULL,
  BELEGFELD2                   VARCHAR(255) NULL,
  BRUTTO                       DOUBLE NULL,
  NETTO                        DOUBLE NULL,
  MWST                         DOUBLE NULL,
  BUCHFLAG                     INT NULL,
  KST                          VARCHAR(255) NULL,
  KTR                          VARCHAR(255) NULL,
  UKNR                         INT NULL,
  GKONTO_BEZ_                  VARCHAR(255) NULL,
  KOST_1_BEZ_                  VARCHAR(255) NULL,
  KOST_2_BEZ_                  VARCHAR(255) NULL,
  SYS_STRING_01                VARCHAR(255) NULL,
  SYS_STRING_02                VARCHAR(255) NULL,
  SYS_STRING_03                VARCHAR(255) NULL,
  SYS_STRING_04                VARCHAR(255) NULL,
  SYS_STRING_05                VARCHAR(255) NULL,
  SYS_STRING_06                VARCHAR(255) NULL,
  SYS_STRING_07                VARCHAR(255) NULL,
  SYS_STRING_08                VARCHAR(255) NULL,
  SYS_STRING_09                VARCHAR(255) NULL,
  SYS_STRING_10                VARCHAR(255) NULL,
  SYS_DATUM_01                 DATETIME NULL,
  SYS_DATUM_02                 DATETIME NULL,
  SYS_DATUM_03                 DATETIME NULL,
  SYS_DATUM_04                 DATETIME NULL,
  SYS_DATUM_05                 DATETIME NULL,
  KEY (WF_ID)
);

-- Workflow escalation (escalation server 020, 028 Types/Escalation): the escalations of a
-- workflow by level (WFESCALATIONLEVELS, ESCALATIONTICKS read as long), the actions
-- (WFESCALATIONS as CL1_UID_Updater.DeputyAndChainDocuments creates it) with their notify and fetch-back settings
-- (WFNOTIFY_ESCALATION, WFFETCHBACK_ESCALATION), which action a level uses (WFUSED_ESCALATIONS)
-- and which ran for an instance (WFEXECUTED_ESCALATIONS). The updater writes these only for SQL
-- Server; here in their MariaDB form.
CREATE TABLE IF NOT EXISTS WFESCALATIONS (
  ID                           VARCHAR(64) NOT NULL,
  ESCALATIONTYP                INT NOT NULL,
  DESCRIPTION                  VARCHAR(255) NOT NULL,
  INCLUDE_POSTBACKWF           INT NULL,
  EXECUTE_ON_STATE_FINISHED    INT NULL,
  PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS WFESCALATIONLEVELS (
  ID                           VARCHAR(64) NOT NULL,
  WFID                         VARCHAR(64) NOT NULL,
  DESCRIPTION                  VARCHAR(255) NULL,
  ESCALATIONLEVEL              INT NOT NULL DEFAULT 0,
  ESCALATIONTICKS              BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (ID),
  KEY (WFID)
);

CREATE TABLE IF NOT EXISTS WFUSED_ESCALATIONS (
  ESCALATIONLEVELID            VARCHAR(64) NOT NULL,
  ESCALATIONID                 VARCHAR(64) NOT NULL,
  POS                          INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ESCALATIONLEVELID, ESCALATIONID)
);

CREATE TABLE IF NOT EXISTS WFEXECUTED_ESCALATIONS (
  ESCALATIONID                 VARCHAR(64) NOT NULL,
  WFID                         VARCHAR(64) NOT NULL,
  WFINSTANCEID                 VARCHAR(64) NOT NULL,
  ESCALATIONLEVELID            VARCHAR(64) NOT NULL,
  PHASE                        INT NOT NULL DEFAULT 0,
  WITHERROR                    INT NOT NULL DEFAULT 0,
  KEY (WFINSTANCEID)
);

CREATE TABLE IF NOT EXISTS WFNOTIFY_ESCALATION (
  ESCALATIONID                 VARCHAR(64) NOT NULL,
  SUBJECT                      VARCHAR(1000) NULL,
  MESSAGE                      LONGTEXT NULL,
  USESTANDARDSMTP              INT NOT NULL DEFAULT 0,
  USESSL                       INT NOT NULL DEFAULT 0,
  SMTPHOST                     VARCHAR(255) NULL,
  SMTPPORT                     INT NOT NULL DEFAULT 0,
  SMTPUSER                     VARCHAR(255) NULL,
  SMTPPASSWD                   TEXT NULL,
  SMTP_AUTHTYPE                INT NOT NULL DEFAULT 0,
  MAIL_FROMTYPE                INT NOT NULL DEFAULT 0,
  MAIL_FROM                    VARCHAR(255) NULL,
  MAIL_TOTYPE                  INT NOT NULL DEFAULT 0,
  MAIL_TO                      VARCHAR(1000) NULL,
  MAIL_CCTYPE                  INT NOT NULL DEFAULT 0,
  MAIL_CC                      VARCHAR(1000) NULL,
  INCLUDE_WF_DATA              INT NOT NULL DEFAULT 0,
  MAIL_TO_ADRESSINGTYPE        INT NOT NULL DEFAULT 0,
  EXECUTE_AS_SAMMELMAIL        INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ESCALATIONID)
);

CREATE TABLE IF NOT EXISTS WFFETCHBACK_ESCALATION (
  ESCALATIONID                 VARCHAR(64) NOT NULL,
  RECEIVERTYP                  INT NOT NULL DEFAULT 0,
  RECEIVER                     VARCHAR(255) NULL,
  PRIMARY KEY (ESCALATIONID)
);


-- Approval server: the job store reads TRYCOUNT of a job as a number, and the start of
-- an approval workflow (ApproveService.StartWorkflowFromId) does not set it.
ALTER TABLE SYS_DMS_JOBS MODIFY TRYCOUNT INT NOT NULL DEFAULT 0;

-- Job server (011): the job store enters a job (DBJobStore.AddJob) without SOURCEMODUL and reads it
-- back as a number (GetJobInfoObject: source module of a job-server job), so a new job starts with 0.
ALTER TABLE SYS_DMS_JOBS MODIFY SOURCEMODUL INT NOT NULL DEFAULT 0;

-- Web services: columns the capture code reads as numbers. Stapel reads LO_ID and
-- BUPERIODE of SYS_STAPEL as int; Document reads DOCFIX, SEPA_STATE, GMI_UID and RG_ART of
-- SYS_DMS_HEFT as int, and the document the web upload inserts leaves the first three to the
-- table's defaults; Folder reads ERROR_FLAG of SYS_MAPPEN as int, which the folder the web
-- creates leaves to its default.
ALTER TABLE SYS_STAPEL MODIFY LO_ID INT NULL, MODIFY BUPERIODE INT NULL;
ALTER TABLE SYS_MAPPEN MODIFY ERROR_FLAG INT NOT NULL DEFAULT 0;
ALTER TABLE SYS_DMS_HEFT MODIFY DOCFIX INT NOT NULL DEFAULT 0, MODIFY SEPA_STATE INT NOT NULL DEFAULT 0,
  MODIFY GMI_UID INT NOT NULL DEFAULT 0, MODIFY RG_ART INT NULL;

-- Capture SDK: the booking of a document is read back with RG_ART as a number
-- (SysBuMain.GetByHeftID, also of the archived booking), as in SYS_DMS_HEFT.
ALTER TABLE SYS_BU_MAIN MODIFY RG_ART INT NULL;
ALTER TABLE SYS_BU_MAIN_ARC MODIFY RG_ART INT NULL;
