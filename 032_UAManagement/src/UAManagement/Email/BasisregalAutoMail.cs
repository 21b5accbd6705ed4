/*
 * Adds a MAILS folder to the Mandant template shelf and to every Mandant shelf, as a one-time
 * update guarded by a marker row in SYS_UPDATETAB. CheckMailsFolder opens its own connection and
 * acts only when that marker is absent. It then builds or completes the template folder
 * MANDANTEN:BASISREGAL:MAILS with its index fields and copies three things to each Mandant shelf:
 * the folder, the group rights of the Mandant's RECHNUNGEN or EINGANGSRECHNUNGEN folder, and every
 * template field. Only after that is the marker written. SyncBasisOrdnerMailsWithMandanten is also
 * public and works on an open connection for one Mandant number or for all. Each of the three copy
 * inserts has a NOT EXISTS guard, so running it again adds only what is absent.
 */
using System;
using System.Data.Odbc;
using UAManagement.Archiv;
using Dralalio.Context;

namespace UAManagement.Email
{
    public static class BasisregalAutoMail
    {
        /// <summary>
        /// Key of the marker row that records that this update has run. The count query in
        /// CheckMailsFolder repeats the same literal, so both must stay identical, or the update
        /// runs again on every call.
        /// </summary>
        private const string MAILS_FOLDER_UPDATE_GUID = "7344A8BA-97FB-4230-AD9D-EBEE52AF5660";

        /// <summary>
        /// dbType and fibu are only passed on: dbType picks the SQL dialect and fibu picks which
        /// folder's group rights are copied. sUDUpdateVersion is stored only as PROD_VERSION in the
        /// marker row.
        /// </summary>
        public static void CheckMailsFolder(string connStrUD, DBType dbType, FIBU fibu, string sUDUpdateVersion)
        {
            using (var conn = new OdbcConnection(connStrUD))
            {
                conn.Open();

                var count = 0;
                using (var cmd = new OdbcCommand("SELECT count(1) FROM SYS_UPDATETAB WHERE UPDATE_UID = '7344A8BA-97FB-4230-AD9D-EBEE52AF5660'", conn))
                {
                    count = Convert.ToInt32(cmd.ExecuteScalar());
                }

                // The marker is written only after UpdateBasisregalAndMandanten returns. If that
                // call throws, no marker exists and the next call retries the whole update, which
                // the existence checks and NOT EXISTS guards make repeatable.
                if (count == 0)
                {
                    UpdateBasisregalAndMandanten(conn, dbType, fibu);
                    // ODBC binds the unnamed '?' placeholders by position, so the three values
                    // must be added in the column order UPDATE_UID, RUN_ON, PROD_VERSION.
                    using (var cmd = new OdbcCommand("INSERT INTO SYS_UPDATETAB(UPDATE_UID, RUN_ON, PROD_VERSION) VALUES (?,?,?)", conn))
                    {
                        cmd.Parameters.AddWithValue("", MAILS_FOLDER_UPDATE_GUID);
                        cmd.Parameters.AddWithValue("", DateTime.Now);
                        cmd.Parameters.AddWithValue("", sUDUpdateVersion);
                        cmd.ExecuteNonQuery();
                    }



                }
            }
        }

        /// <summary>
        /// Creates MANDANTEN:BASISREGAL:MAILS and any of its five index fields that are missing
        /// first, then copies them to every client, because the sync reads the template's fields.
        /// </summary>
        private static void UpdateBasisregalAndMandanten(OdbcConnection conn, DBType dbType, FIBU fibu)
        {
            // A lookup that returns null or carries an Error is treated as "folder absent", and
            // the folder is then created under the template shelf. Without that shelf the method
            // throws before writing anything, so no marker is written either.
            var basisMailsFolderInfo = UAManagement.Archiv.Ordner.GetById("MANDANTEN:BASISREGAL:MAILS", conn, false, false, true, false);
            if (basisMailsFolderInfo == null || basisMailsFolderInfo.Error != null)
            {
                var basisregalInfo = UAManagement.Archiv.Regal.GetById("MANDANTEN:BASISREGAL", conn, false, false, false);
                if (basisregalInfo == null || basisregalInfo.Error != null)
                {
                    throw new Exception("Kein Basisregal gefunden MANDANTEN:BASISREGAL!");
                }
                basisMailsFolderInfo = UAManagement.Archiv.Ordner.Create(basisregalInfo, "Mails", null, conn, dbType, fibu, true, true);
                if (basisMailsFolderInfo == null || basisMailsFolderInfo.Error != null)
                {
                    throw new Exception("Fehler beim Anlegen von MANDANTEN:BASISREGAL:MAILS!");
                }
            }

            // These type codes are passed unchanged to Feld.AddNewIndexField. They reach the
            // Mandant folders later only by being copied from the template field's ART.
            int feldArtEmpfaenger = 4;
            int feldArtAbsender = 4;
            int feldArtDatum = 14;
            int feldArtCC = 11;
            int feldArtBetreff = 11;

            // Each field is created only when the template folder has no field of that name. After
            // a partial failure, a rerun therefore adds just the fields still lacking. The four
            // numbers after the type code are passed through unchanged.
            if (!BasisFeldExists(conn, "Empfänger"))
                UAManagement.Archiv.Feld.AddNewIndexField("Empfänger", feldArtEmpfaenger, 10, 10, 255, 30, basisMailsFolderInfo.Id, dbType, conn);
            if (!BasisFeldExists(conn, "Absender Name"))
                UAManagement.Archiv.Feld.AddNewIndexField("Absender Name", feldArtAbsender, 10, 50, 255, 70, basisMailsFolderInfo.Id, dbType, conn);
            if (!BasisFeldExists(conn, "Datum"))
                UAManagement.Archiv.Feld.AddNewIndexField("Datum", feldArtDatum, 10, 130, 100, 150, basisMailsFolderInfo.Id, dbType, conn);
            if (!BasisFeldExists(conn, "CC"))
                UAManagement.Archiv.Feld.AddNewIndexField("CC", feldArtCC, 10, 170, 255, 270, basisMailsFolderInfo.Id, dbType, conn);
            if (!BasisFeldExists(conn, "Betreff"))
                UAManagement.Archiv.Feld.AddNewIndexField("Betreff", feldArtBetreff, 10, 290, 255, 350, basisMailsFolderInfo.Id, dbType, conn);
            // A null Mandant number syncs every Mandant shelf instead of a single one.
            SyncBasisOrdnerMailsWithMandanten(conn, dbType, fibu, null);
        }

        /// <summary>
        /// Counts FELDER rows on the template folder with the given name; any count above zero
        /// means the field is present.
        /// </summary>
        private static bool BasisFeldExists(OdbcConnection conn, string sName)
        {
            using (var cmd = new OdbcCommand("SELECT count(1) FROM FELDER WHERE ARO = 'MANDANTEN:BASISREGAL:MAILS' AND NAME = ?", conn))
            {
                cmd.Parameters.AddWithValue("", sName);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }


        /// <summary>
        /// The template folder read here supplies the row values and the Felder list used by all
        /// three copy steps. If it cannot be read, the method returns without changing anything.
        /// With nMandNr null, every Mandant shelf except the template is targeted; otherwise only
        /// the shelf whose RNAME is that number.
        /// </summary>
        public static void SyncBasisOrdnerMailsWithMandanten(OdbcConnection conn, DBType dbType, FIBU fibu, int? nMandNr)
        {
            var basisMailsFolderInfo = UAManagement.Archiv.Ordner.GetById("MANDANTEN:BASISREGAL:MAILS", conn, true, false, true, false);
            if (basisMailsFolderInfo == null || basisMailsFolderInfo.Error != null)
            {
                return;
            }

            // Example: nMandNr 1234 gives "00001234". That text is compared with REGALE.RNAME and
            // later built into the GRUPPENRECHTE key.
            var sMandNr = nMandNr != null ? String.Format("{0:00000000}", nMandNr.Value) : null;

            string sSQL;
            if (dbType == DBType.MSSQL)
            {
                // The insert has no column list, so the SELECT must produce values in ORDNER's
                // column order. ARO is AR plus ':' plus the template's ONAME, while the NOT EXISTS
                // guard rebuilds the key as ANAME:RNAME:MAILS. The guard prevents duplicates only
                // when both forms give the same text.
                sSQL = @"
                insert into ORDNER
                SELECT AR +':'+? as ARO,? as ONAME, RNAME,ANAME,? as BESCHR, ? as PATH, ? as ANZFELDER, ? AS FARBE, ? as ANZDOK, ? as GESP,  ? as BITMAP,  ? as REPL, ? as BENACHR,  ? as AUTO_OCR
                FROM REGALE
                where ANAME = 'MANDANTEN' and RNAME!='BASISREGAL' " + (sMandNr == null ? "" : "and RNAME='" + sMandNr + "'") + @"
                AND NOT EXISTS (SELECT 1 FROM ORDNER WHERE ORDNER.ARO = REGALE.ANAME+':'+REGALE.RNAME+':MAILS')";

            }
            else
            {
                // Same statement for the other database types, with CONCAT in place of '+'
                // concatenation.
                sSQL = @"
                insert into ORDNER
                SELECT CONCAT(AR ,':',?) as ARO,? as ONAME, RNAME,ANAME,? as BESCHR, ? as PATH, ? as ANZFELDER, ? AS FARBE, ? as ANZDOK, ? as GESP,  ? as BITMAP,  ? as REPL, ? as BENACHR,  ? as AUTO_OCR
                FROM REGALE
                where ANAME = 'MANDANTEN' and RNAME!='BASISREGAL' " + (sMandNr == null ? "" : "and RNAME='" + sMandNr + "'") + @"
                AND NOT EXISTS (SELECT 1 FROM ORDNER WHERE ORDNER.ARO = CONCAT(REGALE.ANAME, ':', REGALE.RNAME, ':MAILS'))";

            }

            using (var cmd = new OdbcCommand(sSQL, conn))
            {
                // The twelve values bind to the '?' placeholders in order. ONAME comes twice, once
                // as the ARO suffix and once as the ONAME column, then the template Name goes in
                // as BESCHR, and the remaining template columns follow one to one.
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.ONAME);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.ONAME);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.Name);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.Path);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.ANZFELDER);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.FARBE);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.ANZDOK);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.GESP);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.BITMAP);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.REPL);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.BENACHR);
                cmd.Parameters.AddWithValue("", basisMailsFolderInfo.AUTO_OCR);
                cmd.ExecuteNonQuery();
            }

            // Group rights for the new MAILS folders are taken from each Mandant's RECHNUNGEN
            // folder, or from EINGANGSRECHNUNGEN when fibu is FIBU.ADATA.
            var folderRechnungsPosten = fibu == FIBU.ADATA ? "EINGANGSRECHNUNGEN" : "RECHNUNGEN";
            if (dbType == DBType.MSSQL)
            {
                // SUBSTRING(ARO, 1, 18) keeps "MANDANTEN:" (10 characters) plus the
                // eight-character shelf name. For example, "MANDANTEN:00001234:RECHNUNGEN" becomes
                // "MANDANTEN:00001234:MAILS", which holds only for shelf names of exactly eight
                // characters. NOT EXISTS skips group and folder pairs that already have a row.
                sSQL = @"
                INSERT INTO GRUPPENRECHTE(NAME, ARO, SCHREIBEN, LESEN, LOESCHEN)
                SELECT NAME, SUBSTRING(ARO, 1, 18) + ':MAILS', SCHREIBEN, LESEN, LOESCHEN
                FROM GRUPPENRECHTE A
                WHERE ARO LIKE 'MANDANTEN:%:" + folderRechnungsPosten + @"' AND ARO NOT LIKE 'MANDANTEN:BASISREGAL:%' " + (sMandNr == null ? "" : "and ARO = 'MANDANTEN:" + sMandNr + ":" + folderRechnungsPosten + "'") + @"
                AND NOT EXISTS(SELECT 1 FROM GRUPPENRECHTE WHERE NAME = A.NAME AND ARO = SUBSTRING(A.ARO, 1, 18) + ':MAILS')";

            }
            else
            {

                // Same copy with CONCAT in place of '+'.
                sSQL = @"
                INSERT INTO GRUPPENRECHTE(NAME, ARO, SCHREIBEN, LESEN, LOESCHEN)
                SELECT NAME, CONCAT(SUBSTRING(ARO, 1, 18), ':MAILS'), SCHREIBEN, LESEN, LOESCHEN
                FROM GRUPPENRECHTE A
                WHERE ARO LIKE 'MANDANTEN:%:" + folderRechnungsPosten + @"' AND ARO NOT LIKE 'MANDANTEN:BASISREGAL:%' " + (sMandNr == null ? "" : "and ARO = 'MANDANTEN:" + sMandNr + ":" + folderRechnungsPosten + "'") + @"
                AND NOT EXISTS(SELECT 1 FROM GRUPPENRECHTE WHERE NAME = A.NAME AND ARO = CONCAT(SUBSTRING(A.ARO, 1, 18), ':MAILS'))";

            }
            using (var cmd = new OdbcCommand(sSQL, conn))
            {
                cmd.ExecuteNonQuery();
            }

            // Every template field is copied, including fields that existed before this update, to
            // each Mandant MAILS folder that lacks a field of that name.
            foreach (var basisFieldInfo in basisMailsFolderInfo.Felder)
            {
                AddIndexFieldForAllMandanten(conn, dbType, basisFieldInfo, sMandNr);
            }

        }

        /// <summary>
        /// Copies one template field to the MAILS folder of each Mandant shelf, or only of the
        /// shelf given by sMandNr, when that folder has no field of the same name yet.
        /// </summary>
        private static void AddIndexFieldForAllMandanten(OdbcConnection conn, DBType dbType, FeldInfo basisFieldInfo, string sMandNr)
        {
            // Takes the third ':' segment of the template field's ARO and appends it to each
            // shelf's AR; for example, "MANDANTEN:BASISREGAL:MAILS" gives "MAILS". An ARO with
            // fewer than three segments throws IndexOutOfRangeException.
            var aro = basisFieldInfo.ARO.Split(':')[2];

            string sSQL;
            if (dbType == DBType.MSSQL)
            {
                // This is again a positional insert without a column list, so the 17 selected
                // values must follow FELDER's column order. The 18th '?' is the field name used by
                // the NOT EXISTS guard.
                sSQL = @"
                insert into FELDER
                SELECT AR+':'+ ? as ARO, ? as NAME, ? as XA, ? as YA, ? as XE, ? as YE,? as ART,? as TAB,? as INFO, ? as INDEX_BEZ, ? as BESCHREIBUNG, ? as DBUSER, ? as DBPWD,? as APPENDED_FLAG, ? as EXT_ART, ? as MUSTER, ? as LIST_EDIT
                FROM REGALE
                where ANAME = 'MANDANTEN' and RNAME!='BASISREGAL' " + (sMandNr == null ? "" : "and RNAME = '" + sMandNr + "'") + @"
                AND NOT EXISTS (SELECT 1 FROM FELDER WHERE FELDER.ARO = REGALE.ANAME+':'+REGALE.RNAME+':MAILS' AND FELDER.NAME = ?)";

            }
            else
            {


                sSQL = @"
                insert into FELDER
                SELECT CONCAT(AR , ':' , ?) as ARO, ? as NAME, ? as XA, ? as YA, ? as XE, ? as YE,? as ART,? as TAB,? as INFO, ? as INDEX_BEZ, ? as BESCHREIBUNG, ? as DBUSER, ? as DBPWD,? as APPENDED_FLAG, ? as EXT_ART, ? as MUSTER, ? as LIST_EDIT
                FROM REGALE
                where ANAME = 'MANDANTEN' and RNAME!='BASISREGAL' " + (sMandNr == null ? "" : "and RNAME = '" + sMandNr + "'") + @"
                AND NOT EXISTS (SELECT 1 FROM FELDER WHERE FELDER.ARO = CONCAT(REGALE.ANAME, ':', REGALE.RNAME, ':MAILS') AND FELDER.NAME = ?)";
            }

            using (var cmd = new OdbcCommand(sSQL, conn))
            {
                // The parameter order mirrors the SELECT. ART is bound twice, as ART and as
                // EXT_ART, and MUSTER is always an empty string. Template text columns that are
                // null become empty strings, and the last value is the name for the NOT EXISTS
                // check.
                cmd.Parameters.AddWithValue("", aro);
                cmd.Parameters.AddWithValue("", basisFieldInfo.Name);
                cmd.Parameters.AddWithValue("", basisFieldInfo.XA);
                cmd.Parameters.AddWithValue("", basisFieldInfo.YA);
                cmd.Parameters.AddWithValue("", basisFieldInfo.XE);
                cmd.Parameters.AddWithValue("", basisFieldInfo.YE);
                cmd.Parameters.AddWithValue("", basisFieldInfo.ART);
                cmd.Parameters.AddWithValue("", basisFieldInfo.TAB);
                cmd.Parameters.AddWithValue("", basisFieldInfo.INFO ?? "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.INDEX_BEZ ?? "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.BESCHREIBUNG ?? "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.DBUSER ?? "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.DBPWD ?? "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.APPENDED_FLAG);
                cmd.Parameters.AddWithValue("", basisFieldInfo.ART);
                cmd.Parameters.AddWithValue("", "");
                cmd.Parameters.AddWithValue("", basisFieldInfo.IsListeEditierbar ? 1 : 0);
                cmd.Parameters.AddWithValue("", basisFieldInfo.Name);
                cmd.ExecuteNonQuery();
            }
        }


    }
}
