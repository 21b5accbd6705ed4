-- Schema of the document-management database ("uadms", DSN [LOGIN] DSNDMS of Unides.ini) for
-- MariaDB/MySQL, loaded by db/create.sh: the tables the code reaches over the document-management
-- connection (ConnStrUADMS / UADMSConnectionString). The approval server writes the tracking
-- records of running workflow instances and their variable values (SYS_TRACKING_RECORDS,
-- SYS_TRACKING_RECORD_VALUES); when a workflow is archived they are copied into the archived
-- tracking tables with the target folder as DOC_ID (SYS_ARC_TRACKING_*; WorkflowManagerBase).
-- The job server logs each workflow instance it starts and ends (TraceWF,
-- CWorkflowInstanceExtension); the UAK profiles (UAK_PROFILES, the UAK read as bytes) hold the
-- accounts the approval server authenticates and that are switched off with a deleted mandant.
CREATE TABLE IF NOT EXISTS SYS_TRACKING_RECORDS (
  WF_INSTANCE_ID               VARCHAR(64) NOT NULL,
  ACTIVITY_ID                  VARCHAR(255) NULL,
  RECORD_NUMBER                BIGINT NOT NULL DEFAULT 0,
  ACTIVITY_NAME                VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  WF_ID                        VARCHAR(64) NOT NULL DEFAULT '',
  KEY (WF_INSTANCE_ID)
);

CREATE TABLE IF NOT EXISTS SYS_TRACKING_RECORD_VALUES (
  WF_INSTANCE_ID               VARCHAR(64) NOT NULL,
  ACTIVITY_ID                  VARCHAR(255) NULL,
  RECORD_NUMBER                BIGINT NOT NULL DEFAULT 0,
  ACTIVITY_NAME                VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  VAR_NAME                     VARCHAR(255) NULL,
  VAR_VALUE                    LONGTEXT NULL,
  KEY (WF_INSTANCE_ID)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_TRACKING_RECORDS (
  WF_INSTANCE_ID               VARCHAR(64) NOT NULL,
  ACTIVITY_ID                  VARCHAR(255) NULL,
  RECORD_NUMBER                BIGINT NOT NULL DEFAULT 0,
  ACTIVITY_NAME                VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  WF_ID                        VARCHAR(64) NOT NULL DEFAULT '',
  DOC_ID                       VARCHAR(64) NULL,
  KEY (WF_INSTANCE_ID),
  KEY (DOC_ID)
);

CREATE TABLE IF NOT EXISTS SYS_ARC_TRACKING_RECORD_VALUES (
  WF_INSTANCE_ID               VARCHAR(64) NOT NULL,
  DOC_ID                       VARCHAR(64) NULL,
  ACTIVITY_ID                  VARCHAR(255) NULL,
  RECORD_NUMBER                BIGINT NOT NULL DEFAULT 0,
  ACTIVITY_NAME                VARCHAR(255) NULL,
  ERSTELLT                     DATETIME NULL,
  VAR_NAME                     VARCHAR(255) NULL,
  VAR_VALUE                    LONGTEXT NULL,
  KEY (WF_INSTANCE_ID),
  KEY (DOC_ID)
);

CREATE TABLE IF NOT EXISTS TraceWF (
  WF_ID                        VARCHAR(64) NOT NULL,
  StartTime                    DATETIME NULL,
  StartedFrom                  VARCHAR(255) NULL,
  FetchedFrom                  VARCHAR(255) NULL,
  EndTime                      DATETIME NULL,
  Adressat                     VARCHAR(255) NULL,
  AdressatArt                  INT NOT NULL DEFAULT 0,
  Persisted                    INT NOT NULL DEFAULT 0,
  KEY (WF_ID)
);

CREATE TABLE IF NOT EXISTS UAK_PROFILES (
  ID                           VARCHAR(50) NOT NULL,
  UAK                          LONGBLOB NULL,
  DESCRIPTION                  VARCHAR(255) NULL,
  APPLICATIONTYP               INT NULL,
  ACTIVATED                    INT NULL,
  USERNAME                     VARCHAR(255) NULL,
  PASSWD                       VARCHAR(2000) NULL,
  MANDANT_DELETED              INT NULL,
  KANZLEI                      INT NULL,
  PRIMARY KEY (ID)
);

