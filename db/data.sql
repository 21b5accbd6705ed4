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
