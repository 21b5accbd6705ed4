-- Schema of the main database ("unides") for MariaDB/MySQL, in its plainest working form: the
-- tables that the start chain reads and writes (system parameters and revision, users, groups,
-- mandants, sessions, licences, server registry, user settings, system stacks, login and event
-- logs), with the columns that the code's SQL names. The product's own base scripts (resources
-- MYSQL_* of Dralalio.L1) are not in the tree; the further tables come with the product's updater
-- (CL1_UID_Updater). Column lists follow: 032/033 CBaseContext + CHelpFunctions (SYSPARA_),
-- CL1_UID_Updater.32 (SYS_UPDATETAB), FENSAREX User / StartDlg2 / CUserContext (BENUTZER),
-- L1 CHelpFunctions (GRUPPE, GRPBEN), Fibu/Mandant (MANDANTEN), MandantenRechteInfo
-- (MANDANTENRECHTE), CSessionMng (SYS_SESSIONS), LicMan (LIC, LICUSER, LICAKT, LICCHK),
-- Server/Server.cs (SYS_SERVER), SysUserPrefHelper (SYS_USER_PREF), Capture/Stapel.cs and
-- CSystemContextData.5 (SYS_STAPEL), Logging/Logger.cs + CL1_UID_Updater.23/.29 (SYS_LOGIN_LOGS,
-- EVENTS2), CapManage/CSysLoArt + CSysLagerorte (SYS_LO_ART, SYS_LAGERORTE: storage places, whose
-- defaults CLOContext writes at the first start; both inserts bind by column position).
-- The tables of the typed DataSets' table adapters follow at the end. Loaded by db/create.sh into
-- the main database.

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
  NAME     VARCHAR(255) NOT NULL,
  BESCHR   VARCHAR(255) NULL,
  RECHTE   VARCHAR(255) NULL,
  INAKTIV  INT NOT NULL DEFAULT 0,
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

-- Tables of the typed DataSets' table adapters (047/005 added/DB): Fibu accounts and
-- suppliers (KONTEN, LIEFERANTEN; the latter in the layout of CL1_UID_Updater.22 plus the later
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
  PRIMARY KEY (BU_SLPIT_GUID)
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
  PRIMARY KEY (BU_SLPIT_GUID)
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

-- ZUGFeRD/XRechnung XML of a document (047 added/Other/UACommon/ZUGPFeRDIndex.cs): one row per
-- document in capture (HEFT_ID) and per archived document; ID is the XML's own id. XMLFILENAME
-- and DATA are the names Archive reads (Common/Archive.11.cs).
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
  HEFT_ID                      VARCHAR(64) NOT NULL,
  NAME                         VARCHAR(255) NOT NULL,
  WERT                         VARCHAR(2000) NULL,
  KEY (HEFT_ID)
);

-- Approval workflow server (013/014/015/028): workflow pool, templates and their fields, the
-- building blocks the server builds approval workflows from (WFGENERATEDEFS, seeded by the
-- updater), invited users and aliases, workflow steps, decisions and the history; the archive
-- structure the user folder views read (ARCHIVE, REGALE, ORDNER, GRUPPENRECHTE, V_BENUTZERRECHTE) and
-- FELDER. Columns: those the code reads and writes. The tracking tables live in the
-- document-management database (schema-dms.sql).
CREATE TABLE IF NOT EXISTS WFGENERATEDEFS (
  ID            INT NOT NULL AUTO_INCREMENT,
  NAME          VARCHAR(64) NOT NULL,
  WERT          LONGTEXT NULL,
  PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS WFPOOL (
  SYS_ID          VARCHAR(64) NOT NULL,
  TEMPLATE_ID     VARCHAR(64) NULL,
  BASE_ID         VARCHAR(64) NULL,
  NAME            VARCHAR(255) NULL,
  XAML            VARCHAR(255) NULL,
  INACTIV         INT NOT NULL DEFAULT 0,
  SYSTEM_WORKFLOW INT NOT NULL DEFAULT 0,
  REVISION        INT NOT NULL DEFAULT 0,
  HAS_EXTERNUSER  INT NOT NULL DEFAULT 0,
  WE_PRUEFUNG     INT NOT NULL DEFAULT 0,
  WFTYPE          INT NULL,
  PRIMARY KEY (SYS_ID)
);
CREATE TABLE IF NOT EXISTS WFTEMPLATE (
  SYS_ID        VARCHAR(64) NOT NULL,
  NAME          VARCHAR(255) NULL,
  DESCRIPTION   VARCHAR(255) NULL,
  XAML          VARCHAR(255) NULL,
  PRIMARY KEY (SYS_ID)
);
CREATE TABLE IF NOT EXISTS WFDATAFIELDS (
  SYS_ID        VARCHAR(64) NOT NULL,
  NAME          VARCHAR(255) NULL,
  ART           INT NULL,
  ARCFIELD      VARCHAR(255) NULL,
  FIELDTYPE     INT NULL,
  LABEL         VARCHAR(255) NULL,
  PRIMARY KEY (SYS_ID)
);
CREATE TABLE IF NOT EXISTS WFTEMPLATEFIELDS (
  TEMPLATE_ID   VARCHAR(64) NOT NULL,
  FIELD_ID      VARCHAR(64) NOT NULL,
  POS           INT NULL,
  PRIMARY KEY (TEMPLATE_ID, FIELD_ID)
);
CREATE TABLE IF NOT EXISTS WF_PFLICHTFELDER (
  TEMPLATE_ID   VARCHAR(64) NOT NULL,
  DATAFIELD_ID  VARCHAR(64) NOT NULL,
  FELDNAME      VARCHAR(255) NOT NULL,
  PRIMARY KEY (TEMPLATE_ID, DATAFIELD_ID, FELDNAME)
);
CREATE TABLE IF NOT EXISTS WFINVITEDUSER (
  WF_INSTANCEID VARCHAR(64) NOT NULL,
  KUERZEL       VARCHAR(255) NOT NULL,
  WF_ID         VARCHAR(64) NULL,
  TIME_STAMP    DATETIME NULL,
  MODUL         INT NULL,
  VON           VARCHAR(255) NULL,
  DOCID         VARCHAR(64) NULL,
  HEADER        VARCHAR(64) NULL,
  LABEL1        VARCHAR(255) NULL,
  LABEL2        VARCHAR(255) NULL,
  LOCKED        INT NULL,
  EDITOR        VARCHAR(255) NULL,
  EXPIREINFO    VARCHAR(255) NULL,
  INVITE_DATE   DATETIME NULL,
  ACTIVITY_INSTANCE_ID VARCHAR(64) NULL,
  PRIMARY KEY (WF_INSTANCEID, KUERZEL)
);
CREATE TABLE IF NOT EXISTS WFINVITED_ALIASES (
  ID            VARCHAR(64) NOT NULL,
  WF_INSTANCEID VARCHAR(64) NULL,
  SUBMITTER_ID  VARCHAR(255) NULL,
  ALIAS         VARCHAR(255) NULL,
  ISGROUP       INT NULL,
  PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS WFSTEPS (
  WF_ID         VARCHAR(64) NOT NULL,
  KUERZEL       VARCHAR(255) NULL,
  ASK           INT NULL,
  DOC_ID        VARCHAR(64) NULL,
  DF_ID         VARCHAR(64) NULL,
  DF_VALUE      LONGTEXT NULL,
  TIME_STAMP    DATETIME NULL,
  TEMPLATE_ID   VARCHAR(64) NULL,
  STACKID       VARCHAR(64) NULL,
  EXECUTIONTYP  INT NULL,
  KEY (WF_ID)
);
CREATE TABLE IF NOT EXISTS SYS_DMS_HISTORY (
  GUID          VARCHAR(64) NOT NULL,
  WF_ID         VARCHAR(64) NULL,
  DOC_ID        VARCHAR(64) NULL,
  KUERZEL       VARCHAR(255) NULL,
  TIME_STEMP    DATETIME NULL,
  ANMERKUNG     LONGTEXT NULL,
  ENTRYTYPE     INT NULL,
  USERINFO      VARCHAR(255) NULL,
  WF_PROCESSTYPE INT NOT NULL DEFAULT 0,
  PRIMARY KEY (GUID)
);
CREATE TABLE IF NOT EXISTS SYS_WF_DECISIONS (
  ID            VARCHAR(64) NOT NULL,
  KUERZEL       VARCHAR(255) NULL,
  WF_INSTANCEID VARCHAR(64) NULL,
  WF_ACTION     INT NULL,
  TIME_STAMP    DATETIME NULL,
  ROLE_INFO     VARCHAR(255) NULL,
  ADRESSAT_ART  INT NULL,
  PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS FELDER (
  NAME          VARCHAR(255) NOT NULL,
  ART           INT NULL,
  TAB           INT NULL,
  ARO           VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS ARCHIVE (
  ANAME         VARCHAR(64) NOT NULL,
  BESCHR        VARCHAR(255) NULL,
  PRIMARY KEY (ANAME)
);
CREATE TABLE IF NOT EXISTS REGALE (
  ANAME         VARCHAR(64) NOT NULL,
  RNAME         VARCHAR(64) NOT NULL,
  BESCHR        VARCHAR(255) NULL,
  PRIMARY KEY (ANAME, RNAME)
);
CREATE TABLE IF NOT EXISTS ORDNER (
  ARO           VARCHAR(255) NOT NULL,
  ONAME         VARCHAR(64) NULL,
  RNAME         VARCHAR(64) NULL,
  ANAME         VARCHAR(64) NULL,
  BESCHR        VARCHAR(255) NULL,
  PATH          VARCHAR(255) NULL,
  ANZFELDER     INT NULL,
  FARBE         INT NULL,
  ANZDOK        INT NULL,
  GESP          VARCHAR(1) NULL,
  BITMAP        INT NULL,
  REPL          INT NULL,
  BENACHR       INT NULL,
  PRIMARY KEY (ARO)
);
CREATE TABLE IF NOT EXISTS GRUPPENRECHTE (
  NAME          VARCHAR(255) NOT NULL,
  ARO           VARCHAR(255) NOT NULL,
  SCHREIBEN     VARCHAR(1) NULL,
  LESEN         VARCHAR(1) NULL,
  LOESCHEN      VARCHAR(1) NULL,
  PRIMARY KEY (NAME, ARO)
);
-- A user's rights on the archive folders: those of the groups the user belongs to.
CREATE OR REPLACE VIEW V_BENUTZERRECHTE AS
  SELECT r.ARO, b.BENKUERZEL AS KUERZEL, r.LESEN, r.SCHREIBEN, r.LOESCHEN FROM GRUPPENRECHTE r JOIN GRPBEN b ON b.GRPNAME = r.NAME;
-- The job store reads TRYCOUNT of a job as a number; the workflow start does not set it.
ALTER TABLE SYS_DMS_JOBS MODIFY TRYCOUNT INT NOT NULL DEFAULT 0;
-- Escalations of workflows (020 EscalationService, 028 Types.Escalation): the actions, the levels
-- of a workflow with the actions assigned to them, what was executed, and the data of the
-- fetch-back and notify actions.
CREATE TABLE IF NOT EXISTS WFESCALATIONS (
  ID                        VARCHAR(64) NOT NULL,
  ESCALATIONTYP             INT NOT NULL,
  DESCRIPTION               VARCHAR(255) NOT NULL,
  INCLUDE_POSTBACKWF        INT NULL,
  EXECUTE_ON_STATE_FINISHED INT NULL,
  PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS WFESCALATIONLEVELS (
  ID              VARCHAR(64) NOT NULL,
  WFID            VARCHAR(64) NULL,
  DESCRIPTION     VARCHAR(255) NULL,
  ESCALATIONLEVEL INT NULL,
  ESCALATIONTICKS BIGINT NULL,
  PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS WFUSED_ESCALATIONS (
  ESCALATIONLEVELID VARCHAR(64) NOT NULL,
  ESCALATIONID      VARCHAR(64) NOT NULL,
  POS               INT NULL,
  PRIMARY KEY (ESCALATIONLEVELID, ESCALATIONID)
);
CREATE TABLE IF NOT EXISTS WFEXECUTED_ESCALATIONS (
  ESCALATIONID      VARCHAR(64) NOT NULL,
  WFID              VARCHAR(64) NULL,
  WFINSTANCEID      VARCHAR(64) NOT NULL,
  ESCALATIONLEVELID VARCHAR(64) NOT NULL,
  PHASE             INT NULL,
  WITHERROR         INT NULL,
  KEY (WFINSTANCEID)
);
CREATE TABLE IF NOT EXISTS WFFETCHBACK_ESCALATION (
  ESCALATIONID VARCHAR(64) NOT NULL,
  RECEIVERTYP  INT NULL,
  RECEIVER     VARCHAR(255) NULL,
  PRIMARY KEY (ESCALATIONID)
);
CREATE TABLE IF NOT EXISTS WFNOTIFY_ESCALATION (
  ESCALATIONID           VARCHAR(64) NOT NULL,
  SUBJECT                VARCHAR(255) NULL,
  MESSAGE                LONGTEXT NULL,
  MAIL_FROM              VARCHAR(255) NULL,
  MAIL_FROMTYPE          INT NULL,
  MAIL_TO                VARCHAR(1000) NULL,
  MAIL_TOTYPE            INT NULL,
  MAIL_TO_ADRESSINGTYPE  INT NULL,
  MAIL_CC                VARCHAR(1000) NULL,
  MAIL_CCTYPE            INT NULL,
  INCLUDE_WF_DATA        INT NULL,
  EXECUTE_AS_SAMMELMAIL  INT NULL,
  USESTANDARDSMTP        INT NULL,
  SMTPHOST               VARCHAR(255) NULL,
  SMTPPORT               INT NULL,
  SMTPUSER               VARCHAR(255) NULL,
  SMTPPASSWD             VARCHAR(255) NULL,
  SMTP_AUTHTYPE          INT NULL,
  USESSL                 INT NULL,
  PRIMARY KEY (ESCALATIONID)
);
