/*
 * Reads and writes client rows in the MANDANTEN table, keyed by client number, KANZLEI and FIBU,
 * together with the rows that hang off a client: user rights in MANDANTENRECHTE, per-user settings
 * in SYS_USERMAND_PREF, KI mask and tag data, archive folders, and the document, job and stack
 * tables that decide whether a client is still in use. Every method is static and works over ODBC
 * with positional ? parameters, so the order of AddWithValue calls must match the placeholders.
 * Full rows are read through GetByWhereCondition and mapped by GetMandInfoFromReader, and Update
 * compares against that mapping so it writes only changed columns. Most methods use the caller's
 * connection, opening it when it is closed and leaving it open, while several expect it to be open
 * already. Failures are mostly returned as CManageError or BoolResult values, though some checks
 * let database exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using UAManagement.FENSAREX;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Email;
using UAManagement.Helpers;
using static UAManagement.Helpers.CDbFunctions;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Holds no instance state. Methods that touch the database either receive a connection or
    /// build their own from a connection string or a system context.
    /// </summary>
    public class Mandant
    {
        /// <summary>
        /// Setting names exposed as public constants; no method in this class reads them.
        /// </summary>
        public const string AUTOADDNEWMANDANTTOSUENABLED_SETTINGSNAME = "Automatische Zugriffsrechte für den Systembenutzer (SU)";
        public const string AUTOKIFLAGFORNEWMANDANTBYSUENABLED_SETTINGSNAME = "Jobserver verwendet Lerndaten";

        /// <summary>
        /// Convenience overload: it passes a CBaseSystemContext built from two null arguments, and
        /// the full overload takes its ConContext.ConnStrUD for its own connection.
        /// </summary>
        public static MandantDocumentInfo GetDocumentStatistic(int nMandNr, int nKanzlei, int nBetriebNr, UniarchModulInternal modul) { return GetDocumentStatistic(nMandNr, nKanzlei, nBetriebNr, modul,  new CBaseSystemContext(null, null)); }
        /// <summary>
        /// Counts the distinct Heft rows and the page rows reachable from the stacks of one
        /// MANDNR/KANZLEI/BETRIEBNR owner and one module. It opens and disposes its own connection,
        /// so a caller's connection is never touched.
        /// </summary>
        public static MandantDocumentInfo GetDocumentStatistic(int nMandNr, int nKanzlei, int nBetriebNr, UniarchModulInternal modul, CBaseSystemContext baseSysContext)
        {
            MandantDocumentInfo di = new MandantDocumentInfo();
            // The connection lives only inside this using block. It is closed on return even when
            // the query throws, and exceptions are not caught here.
            using (OdbcConnection con = new OdbcConnection(baseSysContext.ConContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand com = new OdbcCommand("", con);
                // The inner joins drop stacks, folders or Hefte that have no pages, so those add
                // nothing to either count. COUNT(distinct HEFT.ID) counts each Heft once even
                // though the join repeats it for every page, while COUNT(PAGES.SYS_ID) counts
                // every joined page row. Example: one Heft with three pages gives 1 and 3. Rows
                // whose ART is 2 or 4 are left out.
                com.CommandText =
                @"select COUNT(distinct SYS_DMS_HEFT.ID) as ANZAHL_HEFTUNG, COUNT(SYS_DMS_PAGES.SYS_ID) as ANZAHL_PAGES  from SYS_STAPEL
inner join sys_mappen on SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID
inner join sys_dms_heft on sys_dms_heft.MAPPEN_ID = SYS_MAPPEN.ID
inner join sys_dms_pages on sys_dms_pages.HEFT_ID = SYS_DMS_HEFT.ID

where SYS_STAPEL.MANDNR=? and SYS_STAPEL.KANZLEI=? and SYS_STAPEL.BETRIEBNR=? and SYS_STAPEL.MODUL=? and (ART<>2  and ART<>4)";
                // The four values bind in order to the placeholders MANDNR, KANZLEI, BETRIEBNR and
                // MODUL. The module enum is passed as its int value.
                com.Parameters.AddWithValue("", nMandNr);
                com.Parameters.AddWithValue("", nKanzlei);
                com.Parameters.AddWithValue("", nBetriebNr);
                com.Parameters.AddWithValue("", (int)modul);
                using (OdbcDataReader dr = com.ExecuteReader())
                {
                    // An aggregate without GROUP BY returns exactly one row even when nothing
                    // matches, with both counts 0, so this if only guards the read.
                    if (dr.Read())
                    {
                        // The direct (int) unboxing needs the driver to return the COUNT columns
                        // as Int32. Any other numeric type would throw InvalidCastException here.
                        di.AnzahlHeftungen = (int)dr["ANZAHL_HEFTUNG"];
                        di.AnzahlPages = (int)dr["ANZAHL_PAGES"];
                    }
                }
            }
            return di;
        }

        /// <summary>
        /// Same default-context convenience as above, for the per-user variant.
        /// </summary>
        public static MandantDocumentInfo GetDocumentStatisticByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel, UniarchModulInternal modul) { return GetDocumentStatisticByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel, modul, new CBaseSystemContext(null, null)); }

        /// <summary>
        /// Gives the same counts as GetDocumentStatistic, narrowed to stacks whose USER_ID equals
        /// sKuerzel.
        /// </summary>
        public static MandantDocumentInfo GetDocumentStatisticByUser(int nMandNr, int nKanzlei, int nBetriebNr, string sKuerzel, UniarchModulInternal modul, CBaseSystemContext baseSysContext)
        {
            MandantDocumentInfo di = new MandantDocumentInfo();
            using (OdbcConnection con = new OdbcConnection(baseSysContext.ConContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand com = new OdbcCommand("", con);
                com.CommandText =
                @"select COUNT(distinct SYS_DMS_HEFT.ID) as ANZAHL_HEFTUNG, COUNT(SYS_DMS_PAGES.SYS_ID) as ANZAHL_PAGES  from SYS_STAPEL
inner join sys_mappen on SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID
inner join sys_dms_heft on sys_dms_heft.MAPPEN_ID = SYS_MAPPEN.ID
inner join sys_dms_pages on sys_dms_pages.HEFT_ID = SYS_DMS_HEFT.ID

where SYS_STAPEL.MANDNR=? and SYS_STAPEL.KANZLEI=? and SYS_STAPEL.BETRIEBNR=? and SYS_STAPEL.MODUL=? and (ART<>2  and ART<>4) and SYS_STAPEL.USER_ID=?";
                com.Parameters.AddWithValue("", nMandNr);
                com.Parameters.AddWithValue("", nKanzlei);
                com.Parameters.AddWithValue("", nBetriebNr);
                com.Parameters.AddWithValue("", (int)modul);
                // sKuerzel binds to the fifth placeholder, SYS_STAPEL.USER_ID, so it must be added
                // after the module value.
                com.Parameters.AddWithValue("", sKuerzel);
                using (OdbcDataReader dr = com.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        di.AnzahlHeftungen = (int)dr["ANZAHL_HEFTUNG"];
                        di.AnzahlPages = (int)dr["ANZAHL_PAGES"];
                    }
                }
            }
            return di;
        }

        /// <summary>
        /// Returns the existing row unchanged when the key already exists; otherwise inserts a new
        /// one. A maxKontoLenght of -1 means SKTOLEN is derived from the Fibu and bVALLERA flag. Any
        /// exception is swallowed, and the partly built object (or null) is returned.
        /// </summary>
        public static MandantInfo Create(int iMandNr, int iKanzleiNr, int iFIBU, bool bVALLERA, OdbcConnection con, int maxKontoLenght = -1)
        {
            MandantInfo retValue = null;
            try
            {
                // GetById returns null only when no row exists. A failed lookup gives a non-null
                // MandantInfo with Error set, and that object is returned here as it is, without
                // an insert.
                retValue = Mandant.GetById(iMandNr, iKanzleiNr, iFIBU, con);
                if (retValue != null)
                {
                    return retValue;
                }

                retValue = new MandantInfo();
                retValue.MANDANTENNR = iMandNr;
                retValue.KANZLEI = iKanzleiNr;
                retValue.FIBU = iFIBU;
                // Example: calling with the default -1 lets CHelpFunctions.GetSKTOLENbyFibu choose
                // the length from the Fibu and the bVALLERA flag, while passing 5 stores 5
                // directly.
                if (maxKontoLenght != -1)
                {
                    retValue.SKTOLEN = maxKontoLenght;
                }
                else
                {
                    retValue.SKTOLEN = CHelpFunctions.GetSKTOLENbyFibu(iFIBU, bVALLERA);
                }

                // Update finds no stored row and takes its insert branch, writing every column
                // from this partly filled object. Its bool result is not used here, so a failure
                // shows up only as retValue.Error, which Update sets through the ref argument.
                Mandant.Update(ref retValue, con);
            }
            catch (Exception)
            {
            }

            return retValue;
        }

        /// <summary>
        /// Sets BELEGNUMMER for one client row and returns true only when exactly one row changed.
        /// A missing row gives false and nothing is inserted. It opens the connection if needed,
        /// leaves it open, and does not catch database exceptions.
        /// </summary>
        public static bool UpdateBelegnummer(int nMandNr, int nKanzlei, FIBU fibu, int nBelegnummer, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();

            using (OdbcCommand com = new OdbcCommand("update MANDANTEN set BELEGNUMMER =?  where MANDANTENNR=? and KANZLEI=? and FIBU=?", con))
            {
                com.Parameters.AddWithValue("", nBelegnummer);
                com.Parameters.AddWithValue("", nMandNr);
                com.Parameters.AddWithValue("", nKanzlei);
                // fibu is an enum and is bound as its int value to match the FIBU column.
                com.Parameters.AddWithValue("", (int)fibu);
                int rowsAffected = com.ExecuteNonQuery();
                if (rowsAffected == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method updates or insert a Mandanten-Rec. Depend on given parameter mandantInfo,PK of the record mandt.MANDNR, mandt.KANZLEI, mandt.FIBU
        /// The During the update/insert PK the (mandt.MANDNR, mandt.KANZLEI and mandt.FIBU) *must match* to given PK of the given parameter
        /// </summary>
        /// <param name="mandantInfo"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool Update(ref MandantInfo mandantInfo, OdbcConnection con)
        {
            try
            {
                // The stored row is the baseline for the change check. A null result means no row
                // has this key, which selects the full-insert branch. A non-null result that
                // carries Error means the lookup failed, so the method aborts through the catch
                // rather than treating the row as missing.
                MandantInfo retrieveingMand = Mandant.GetById(mandantInfo.MANDANTENNR, mandantInfo.KANZLEI, mandantInfo.FIBU, con);
                if (retrieveingMand != null && retrieveingMand.Error != null)
                    throw new Exception("Bei der Methode Mandant.GetById ist ein Fehler aufgetreten.");
                // The three key columns form the where list and also start the value list, so the
                // value list is never shorter than the where list.
                var sqlWhereStatement = new List<SQL_PARA>();
                sqlWhereStatement.Add(new SQL_PARA("MANDANTENNR", mandantInfo.MANDANTENNR, false));
                sqlWhereStatement.Add(new SQL_PARA("KANZLEI", mandantInfo.KANZLEI, false));
                sqlWhereStatement.Add(new SQL_PARA("FIBU", mandantInfo.FIBU, false));
                // This is a separate copy of the where entries. Later Add calls grow only this
                // list and leave sqlWhereStatement at three entries for the count check below.
                var sqlParameters = new List<CDbFunctions.SQL_PARA>(sqlWhereStatement.ToArray());

                if (retrieveingMand != null)
                { 
                    // Only columns whose value differs from the stored row are added, and strings
                    // compare by value with !=. Because GetMandInfoFromReader turns NULL text
                    // columns into "", a property left null here compares unequal to a stored NULL
                    // and gets written. Example: stored BESCHR is NULL and reads back as "",
                    // mandantInfo.BESCHR is null, so BESCHR is included.
                    if (retrieveingMand.SKTOLEN != mandantInfo.SKTOLEN)
                    {
                        sqlParameters.Add(new SQL_PARA("SKTOLEN", mandantInfo.SKTOLEN, false));
                    }
                    if (retrieveingMand.BESCHR != mandantInfo.BESCHR)
                    {
                        sqlParameters.Add(new SQL_PARA("BESCHR", mandantInfo.BESCHR, false));
                    }
                    if (retrieveingMand.ASSFRM != mandantInfo.ASSFRM)
                    {
                        sqlParameters.Add(new SQL_PARA("ASSFRM", mandantInfo.ASSFRM, false));
                    }

                    if (retrieveingMand.WIRT_JAHR != mandantInfo.WIRT_JAHR)
                    {
                        sqlParameters.Add(new SQL_PARA("WIRT_JAHR", mandantInfo.WIRT_JAHR, false));
                    }


                    if (retrieveingMand.BUCHUNGSMONAT != mandantInfo.BUCHUNGSMONAT)
                    {
                        sqlParameters.Add(new SQL_PARA("BUCHUNGSMONAT", mandantInfo.BUCHUNGSMONAT, false));
                    }
                    if (retrieveingMand.DSN != mandantInfo.DSN)
                    {
                        sqlParameters.Add(new SQL_PARA("DSN", mandantInfo.DSN, false));
                    }
                    if (retrieveingMand.PWD != mandantInfo.PWD)
                    {
                        sqlParameters.Add(new SQL_PARA("PWD", mandantInfo.PWD, false));
                    }
                    if (retrieveingMand.PLZ != mandantInfo.PLZ)
                    {
                        sqlParameters.Add(new SQL_PARA("PLZ", mandantInfo.PLZ, false));
                    }
                    if (retrieveingMand.STEUERNR != mandantInfo.STEUERNR)
                    {
                        sqlParameters.Add(new SQL_PARA("STEUERNR", mandantInfo.STEUERNR, false));
                    }
                    if (retrieveingMand.USTID != mandantInfo.USTID)
                    {
                        sqlParameters.Add(new SQL_PARA("USTID", mandantInfo.USTID, false));
                    }
                    if (retrieveingMand.BANKKONTO != mandantInfo.BANKKONTO)
                    {
                        sqlParameters.Add(new SQL_PARA("BANKKONTO", mandantInfo.BANKKONTO, false));
                    }
                    if (retrieveingMand.BANKKONTO2 != mandantInfo.BANKKONTO2)
                    {
                        sqlParameters.Add(new SQL_PARA("BANKKONTO2", mandantInfo.BANKKONTO2, false));
                    }
                    if (retrieveingMand.BLZ != mandantInfo.BLZ)
                    {
                        sqlParameters.Add(new SQL_PARA("BLZ", mandantInfo.BLZ, false));
                    }
                    if (retrieveingMand.BLZ2 != mandantInfo.BLZ2)
                    {
                        sqlParameters.Add(new SQL_PARA("BLZ2", mandantInfo.BLZ2, false));
                    }
                    if (retrieveingMand.IBAN != mandantInfo.IBAN)
                    {
                        sqlParameters.Add(new SQL_PARA("IBAN", mandantInfo.IBAN, false));
                    }
                    if (retrieveingMand.IBAN2 != mandantInfo.IBAN2)
                    {
                        sqlParameters.Add(new SQL_PARA("IBAN2", mandantInfo.IBAN2, false));
                    }               
                    if (retrieveingMand.FIRMENBEZ != mandantInfo.FIRMENBEZ)
                    {
                        sqlParameters.Add(new SQL_PARA("FIRMENBEZ", mandantInfo.FIRMENBEZ, false));
                    }
                    if (retrieveingMand.STRASSE != mandantInfo.STRASSE)
                    {
                        sqlParameters.Add(new SQL_PARA("STRASSE", mandantInfo.STRASSE, false));
                    }
                    if (retrieveingMand.ORT != mandantInfo.ORT)
                    {
                        sqlParameters.Add(new SQL_PARA("ORT", mandantInfo.ORT, false));
                    }
                    if (retrieveingMand.LAND != mandantInfo.LAND)
                    {
                        sqlParameters.Add(new SQL_PARA("LAND", mandantInfo.LAND, false));
                    }
                    if (retrieveingMand.TEL1 != mandantInfo.TEL1)
                    {
                        sqlParameters.Add(new SQL_PARA("TEL1", mandantInfo.TEL1, false));
                    }
                    if (retrieveingMand.TEL2 != mandantInfo.TEL2)
                    {
                        sqlParameters.Add(new SQL_PARA("TEL2", mandantInfo.TEL2, false));
                    }
                    if (retrieveingMand.FAX != mandantInfo.FAX)
                    {
                        sqlParameters.Add(new SQL_PARA("FAX", mandantInfo.FAX, false));
                    }
                    if (retrieveingMand.EMAIL != mandantInfo.EMAIL)
                    {
                        sqlParameters.Add(new SQL_PARA("EMAIL", mandantInfo.EMAIL, false));
                    }
                    if (retrieveingMand.WEB != mandantInfo.WEB)
                    {
                        sqlParameters.Add(new SQL_PARA("WEB", mandantInfo.WEB, false));
                    }
                    if (retrieveingMand.POSTFACH != mandantInfo.POSTFACH)
                    {
                        sqlParameters.Add(new SQL_PARA("POSTFACH", mandantInfo.POSTFACH, false));
                    }
                    if (retrieveingMand.DEBIVON != mandantInfo.DEBIVON)
                    {
                        sqlParameters.Add(new SQL_PARA("DEBIVON", mandantInfo.DEBIVON, false));
                    }
                    if (retrieveingMand.DEBIBIS != mandantInfo.DEBIBIS)
                    {
                        sqlParameters.Add(new SQL_PARA("DEBIBIS", mandantInfo.DEBIBIS, false));
                    }
                    if (retrieveingMand.KREDIVON != mandantInfo.KREDIVON)
                    {
                        sqlParameters.Add(new SQL_PARA("KREDIVON", mandantInfo.KREDIVON, false));
                    }
                    if (retrieveingMand.KREDIBIS != mandantInfo.KREDIBIS)
                    {
                        sqlParameters.Add(new SQL_PARA("KREDIBIS", mandantInfo.KREDIBIS, false));
                    }
                    if (retrieveingMand.FTPPASSWD != mandantInfo.FTPPASSWD)
                    {
                        sqlParameters.Add(new SQL_PARA("FTPPASSWD", mandantInfo.FTPPASSWD, false));
                    }
                    if (retrieveingMand.FTPSERV != mandantInfo.FTPSERV)
                    {
                        sqlParameters.Add(new SQL_PARA("FTPSERV", mandantInfo.FTPSERV, false));
                    }
                    if (retrieveingMand.FTPUSER != mandantInfo.FTPUSER)
                    {
                        sqlParameters.Add(new SQL_PARA("FTPUSER", mandantInfo.FTPUSER, false));
                    }
                    if (retrieveingMand.JOBSRV_ALLOWED != mandantInfo.JOBSRV_ALLOWED)
                    {
                        sqlParameters.Add(new SQL_PARA("JOBSRV_ALLOWED", mandantInfo.JOBSRV_ALLOWED, false));
                    }
                    if (retrieveingMand.DMS_OVERWRITEGLOBAL_ALLOWED != mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_OVERWRITEGLOBAL_ALLOWED", mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED, false));
                    }
                    if (retrieveingMand.DMS_EXPORT_ALLOWED != mandantInfo.DMS_EXPORT_ALLOWED)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_EXPORT_ALLOWED", mandantInfo.DMS_EXPORT_ALLOWED, false));
                    }
                    if (retrieveingMand.DMS_EXPORT_FOLDER != mandantInfo.DMS_EXPORT_FOLDER)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_EXPORT_FOLDER", mandantInfo.DMS_EXPORT_FOLDER, false));
                    }
                    if (retrieveingMand.DMS_EXPORT_OUTFILEFORMAT != mandantInfo.DMS_EXPORT_OUTFILEFORMAT)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_EXPORT_OUTFILEFORMAT", mandantInfo.DMS_EXPORT_OUTFILEFORMAT, false));
                    }
                    if (retrieveingMand.DMS_POSTEXECUTING_ALLOW != mandantInfo.DMS_POSTEXECUTING_ALLOW)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_POSTEXECUTING_ALLOW", mandantInfo.DMS_POSTEXECUTING_ALLOW, false));
                    }
                    if (retrieveingMand.DMS_POSTEXECUTINGAPP_PATH != mandantInfo.DMS_POSTEXECUTINGAPP_PATH)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_POSTEXECUTINGAPP_PATH", mandantInfo.DMS_POSTEXECUTINGAPP_PATH, false));
                    }
                    if (retrieveingMand.DMS_XML_ONLY != mandantInfo.DMS_XML_ONLY)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_XML_ONLY", mandantInfo.DMS_XML_ONLY, false));
                    }
                    if (retrieveingMand.BELEGNUMMER != mandantInfo.BELEGNUMMER)
                    {
                        sqlParameters.Add(new SQL_PARA("BELEGNUMMER", mandantInfo.BELEGNUMMER, false));
                    }
                    if (retrieveingMand.LFR_NR_EQ_KTO_NR != mandantInfo.LFR_NR_EQ_KTO_NR)
                    {
                        sqlParameters.Add(new SQL_PARA("LFR_NR_EQ_KTO_NR", mandantInfo.LFR_NR_EQ_KTO_NR, false));
                    }
                    if (retrieveingMand.DMS_WITHANNOBRANDING != mandantInfo.DMS_WITHANNOBRANDING)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_WITHANNOBRANDING", mandantInfo.DMS_WITHANNOBRANDING, false));
                    }
                    if (retrieveingMand.DMS_WITHORIGINS != mandantInfo.DMS_WITHORIGINS)
                    {
                        sqlParameters.Add(new SQL_PARA("DMS_WITHORIGINS", mandantInfo.DMS_WITHORIGINS, false));
                    }
                    if (retrieveingMand.LKZ != mandantInfo.LKZ)
                    {
                        sqlParameters.Add(new SQL_PARA("LKZ", mandantInfo.LKZ, false));
                    }
                    if (retrieveingMand.DATEV_CLIENT_ID != mandantInfo.DATEV_CLIENT_ID)
                    {
                        sqlParameters.Add(new SQL_PARA("DATEV_CLIENT_ID", mandantInfo.DATEV_CLIENT_ID, false));
                    }
                    if (retrieveingMand.DATEV_INTERN_MANDNR != mandantInfo.DATEV_INTERN_MANDNR)
                    {
                        sqlParameters.Add(new SQL_PARA("DATEV_INTERN_MANDNR", mandantInfo.DATEV_INTERN_MANDNR, false));
                    }
                    // KI_DISABLED is added on every update as 1 or 0 from the bool, whether or not
                    // it changed.
                    sqlParameters.Add(new SQL_PARA("KI_DISABLED", (mandantInfo.KI_DISABLED ? 1 : 0), false));
                    if (retrieveingMand.DATEV_UO_INTERN_MANDNR != mandantInfo.DATEV_UO_INTERN_MANDNR)
                    {
                        sqlParameters.Add(new SQL_PARA("DATEV_UO_INTERN_MANDNR", mandantInfo.DATEV_UO_INTERN_MANDNR, false));
                    }
                    if (retrieveingMand.GMI_API_KEY != mandantInfo.GMI_API_KEY)
                    {
                        sqlParameters.Add(new SQL_PARA("GMI_API_KEY", mandantInfo.GMI_API_KEY, false));
                    }
                    if (retrieveingMand.GMI_WORKFLOW != mandantInfo.GMI_WORKFLOW)
                    {
                        sqlParameters.Add(new SQL_PARA("GMI_WORKFLOW", mandantInfo.GMI_WORKFLOW, false));
                    }
                }
                else
                {
                    // Insert branch: no row exists yet, so every column is listed with the
                    // object's current values, including empty or default ones.
                    sqlParameters.Add(new SQL_PARA("SKTOLEN", mandantInfo.SKTOLEN, false));
                    sqlParameters.Add(new SQL_PARA("BESCHR", mandantInfo.BESCHR, false));
                    sqlParameters.Add(new SQL_PARA("ASSFRM", mandantInfo.ASSFRM, false));
                    sqlParameters.Add(new SQL_PARA("WIRT_JAHR", mandantInfo.WIRT_JAHR, false));
                    sqlParameters.Add(new SQL_PARA("BUCHUNGSMONAT", mandantInfo.BUCHUNGSMONAT, false));
                    sqlParameters.Add(new SQL_PARA("DSN", mandantInfo.DSN, false));
                    sqlParameters.Add(new SQL_PARA("PWD", mandantInfo.PWD, false));
                    sqlParameters.Add(new SQL_PARA("PLZ", mandantInfo.PLZ, false));
                    sqlParameters.Add(new SQL_PARA("STEUERNR", mandantInfo.STEUERNR, false));
                    sqlParameters.Add(new SQL_PARA("USTID", mandantInfo.USTID, false));
                    sqlParameters.Add(new SQL_PARA("BANKKONTO", mandantInfo.BANKKONTO, false));
                    sqlParameters.Add(new SQL_PARA("BANKKONTO2", mandantInfo.BANKKONTO2, false));
                    sqlParameters.Add(new SQL_PARA("BLZ", mandantInfo.BLZ, false));
                    sqlParameters.Add(new SQL_PARA("BLZ2", mandantInfo.BLZ2, false));
                    sqlParameters.Add(new SQL_PARA("IBAN", mandantInfo.IBAN, false));
                    sqlParameters.Add(new SQL_PARA("IBAN2", mandantInfo.IBAN2, false));
                    sqlParameters.Add(new SQL_PARA("FIRMENBEZ", mandantInfo.FIRMENBEZ, false));
                    sqlParameters.Add(new SQL_PARA("STRASSE", mandantInfo.STRASSE, false));
                    sqlParameters.Add(new SQL_PARA("ORT", mandantInfo.ORT, false));
                    sqlParameters.Add(new SQL_PARA("LAND", mandantInfo.LAND, false));
                    sqlParameters.Add(new SQL_PARA("TEL1", mandantInfo.TEL1, false));
                    sqlParameters.Add(new SQL_PARA("TEL2", mandantInfo.TEL2, false));
                    sqlParameters.Add(new SQL_PARA("FAX", mandantInfo.FAX, false));
                    sqlParameters.Add(new SQL_PARA("EMAIL", mandantInfo.EMAIL, false));
                    sqlParameters.Add(new SQL_PARA("WEB", mandantInfo.WEB, false));
                    sqlParameters.Add(new SQL_PARA("POSTFACH", mandantInfo.POSTFACH, false));
                    sqlParameters.Add(new SQL_PARA("DEBIVON", mandantInfo.DEBIVON, false));
                    sqlParameters.Add(new SQL_PARA("DEBIBIS", mandantInfo.DEBIBIS, false));
                    sqlParameters.Add(new SQL_PARA("KREDIVON", mandantInfo.KREDIVON, false));
                    sqlParameters.Add(new SQL_PARA("KREDIBIS", mandantInfo.KREDIBIS, false));
                    sqlParameters.Add(new SQL_PARA("FTPPASSWD", mandantInfo.FTPPASSWD, false));
                    sqlParameters.Add(new SQL_PARA("FTPSERV", mandantInfo.FTPSERV, false));
                    sqlParameters.Add(new SQL_PARA("FTPUSER", mandantInfo.FTPUSER, false));
                    sqlParameters.Add(new SQL_PARA("JOBSRV_ALLOWED", mandantInfo.JOBSRV_ALLOWED, false));
                    sqlParameters.Add(new SQL_PARA("DMS_OVERWRITEGLOBAL_ALLOWED", mandantInfo.DMS_OVERWRITEGLOBAL_ALLOWED, false));
                    sqlParameters.Add(new SQL_PARA("DMS_EXPORT_ALLOWED", mandantInfo.DMS_EXPORT_ALLOWED, false));
                    sqlParameters.Add(new SQL_PARA("DMS_EXPORT_FOLDER", mandantInfo.DMS_EXPORT_FOLDER, false));
                    sqlParameters.Add(new SQL_PARA("DMS_EXPORT_OUTFILEFORMAT", mandantInfo.DMS_EXPORT_OUTFILEFORMAT, false));
                    sqlParameters.Add(new SQL_PARA("DMS_POSTEXECUTING_ALLOW", mandantInfo.DMS_POSTEXECUTING_ALLOW, false));
                    sqlParameters.Add(new SQL_PARA("DMS_POSTEXECUTINGAPP_PATH", mandantInfo.DMS_POSTEXECUTINGAPP_PATH, false));
                    sqlParameters.Add(new SQL_PARA("DMS_XML_ONLY", mandantInfo.DMS_XML_ONLY, false));
                    sqlParameters.Add(new SQL_PARA("BELEGNUMMER", mandantInfo.BELEGNUMMER, false));
                    sqlParameters.Add(new SQL_PARA("LFR_NR_EQ_KTO_NR", mandantInfo.LFR_NR_EQ_KTO_NR, false));
                    sqlParameters.Add(new SQL_PARA("DMS_WITHANNOBRANDING", mandantInfo.DMS_WITHANNOBRANDING, false));
                    sqlParameters.Add(new SQL_PARA("DMS_WITHORIGINS", mandantInfo.DMS_WITHORIGINS, false));
                    sqlParameters.Add(new SQL_PARA("LKZ", mandantInfo.LKZ, false));
                    sqlParameters.Add(new SQL_PARA("DATEV_CLIENT_ID", mandantInfo.DATEV_CLIENT_ID, false));
                    sqlParameters.Add(new SQL_PARA("DATEV_INTERN_MANDNR", mandantInfo.DATEV_INTERN_MANDNR, false));
                    // A new row always starts with KI_DISABLED 0, whatever mandantInfo.KI_DISABLED
                    // holds.
                    sqlParameters.Add(new SQL_PARA("KI_DISABLED", 0, false));
                    sqlParameters.Add(new SQL_PARA("DATEV_UO_INTERN_MANDNR", mandantInfo.DATEV_UO_INTERN_MANDNR, false));
                    sqlParameters.Add(new SQL_PARA("GMI_API_KEY", mandantInfo.GMI_API_KEY, false));
                    sqlParameters.Add(new SQL_PARA("GMI_WORKFLOW", mandantInfo.GMI_WORKFLOW, false));

                }

                // For an existing row, a value list with no more entries than the three keys means
                // no column differs, and the method reports success without writing.
                if (retrieveingMand != null && sqlParameters.Count <= sqlWhereStatement.Count)
                {
                    return true;
                }

                // InsertOrUpdateTable gets the key list apart from the value list. A false result
                // is turned into an exception so that the single catch below records it.
                if (CDbFunctions.InsertOrUpdateTable("MANDANTEN", sqlWhereStatement.ToArray(), sqlParameters.ToArray(), con)==false)
                {
                    throw new Exception("Fehler beim Ausführen einer Datenbankoperation!");
                }
            }
            catch (Exception exp)
            {
                // The error is stored on the caller's object through ref, and the method returns
                // false instead of throwing. The message starts with a fixed German line followed
                // by the exception message.
                mandantInfo.Error = new CManageError("Fehler bei der Aktualisierung der Mandantendaten.\n" + exp.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up one client by its full key. It returns null when no row matches, the first row
        /// when one does, and a new MandantInfo holding only Error when the query fails. Callers
        /// tell that last case apart from a real row by checking Error.
        /// </summary>
        public static MandantInfo GetById(int iMandantenNr, int iKanzlei, int iFibu, OdbcConnection con)
        {
            // The key values are ints formatted straight into the where text. Example: 7, 0, 3
            // gives "MANDANTENNR = 7 AND KANZLEI=0 AND FIBU=3".
            MandantInfos retValue = Mandant.GetByWhereCondition(String.Format("MANDANTENNR = {0} AND KANZLEI={1} AND FIBU={2}", iMandantenNr, iKanzlei, iFibu), con);
            if (retValue.Error == null)
            {
                if (retValue.Mandanten == null || retValue.Mandanten.Length == 0)
                    return null;
                return retValue.Mandanten[0];
            }

            return new MandantInfo() { Error = retValue.Error };
        }

        /// <summary>
        /// Runs select * on MANDANTEN with a where text built by the caller and maps each row
        /// through GetMandInfoFromReader. The text is inserted verbatim, without parameters; the
        /// callers in this class build it only from int values.
        /// </summary>
        private static MandantInfos GetByWhereCondition(string sSQLWhereClausel, OdbcConnection con)
        {
            MandantInfos retValue = new MandantInfos();
            // A null connection yields null rather than a MandantInfos with Error set.
            if (con == null) { return null; }

            string sStatement = string.Format(@"select * from MANDANTEN where {0}", sSQLWhereClausel);

            OdbcCommand com = new OdbcCommand(sStatement, con);
            try
            {
                // A closed connection is opened here and left open afterwards for the caller.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                List<MandantInfo> mandantenTempList = new List<MandantInfo>();
                // Rows are collected in a list and copied to Mandanten only after the reader
                // finishes. A failure part-way leaves Mandanten unassigned by this method rather
                // than partly filled.
                using (OdbcDataReader dr = com.ExecuteReader())
                    while (dr.Read())
                    {
                        MandantInfo mand = Mandant.GetMandInfoFromReader(null, dr);
                        mandantenTempList.Add(mand);
                    }
                retValue.Mandanten = mandantenTempList.ToArray();
            }
            catch (Exception exp)
            {
                // On failure Error is set and Mandanten is not assigned. GetById checks Error
                // before it reads Mandanten.
                retValue.Error = new CManageError(@"Fehler beim Abfragen der Mandantendaten!
Fehlerbeschreibung:
" + exp.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Die Liste der Mandanten einer Fibu wird durch den Parameter iFibu bestimmt.
        /// </summary>
        /// <param name="iFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static MandantInfos GetAll(int iFibu, OdbcConnection con)
        {
            // Returns every client of the Fibu, in any KANZLEI, through the same where-text path.
            // Example: iFibu 3 gives "FIBU=3".
            return Mandant.GetByWhereCondition(String.Format("FIBU={0}", iFibu), con);
        }

        /// <summary>
        /// Die Liste der Mandanten einer Fibu und einer Kanzlei wird durch die Parameter iFibu und iKanzlei bestimmt.
        /// </summary>
        /// <param name="iFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static MandantInfos GetAll(int iFibu, int nKanzlei, OdbcConnection con)
        {
            // Same as above, narrowed to one KANZLEI. Example: 3 and 0 give "FIBU=3 and KANZLEI =
            // 0".
            return Mandant.GetByWhereCondition(String.Format("FIBU={0} and KANZLEI = {1}", iFibu, nKanzlei), con);
        }

        /// <summary>
        /// bestimmt eine Liste von Mandanten, die zu der angegebenen Fibu dazugehören und vom angegebenen User verwaltet werden
        /// </summary>
        /// <param name="sUserKuerzel">Kennung des Bearbeiters</param>
        /// <param name="iFibu">Seriennummer der verwendeten FIBU</param>
        /// <param name="con">Datenbankverbindung</param>
        /// <returns>Objekt mit einer Liste der gewünschten Mandanten, der Source wird ggfs. auch gesetzt</returns>
        public static MandatBasisInfos GetByFibuUser(string sUserKuerzel, int iFibu, OdbcConnection con)
        {
            // Result stays unset for an empty or null user code, for a query with no matching rows
            // and on any error. Error is set for a null connection and for a failed query.
            MandatBasisInfos retValue = new MandatBasisInfos();
            string sErrBeginText = "Das Objekt MandatBasisInfos konnte nicht erzeugt werden.";
            if (con == null)
            {
                retValue.Error = new CManageError(String.Format("{0} Der Parameter con ist null.", sErrBeginText));
                return retValue;
            }
            // An empty user code returns neither a result nor an error, so a caller sees it the
            // same way as a user with no rights.
            if (String.IsNullOrEmpty(sUserKuerzel))
                return retValue;
            // The inner joins keep only clients that have a MANDANTENRECHTE row for this user code
            // in the same Fibu and KANZLEI, and whose code also exists in BENUTZER. Rows come back
            // sorted by client number.
            string sStatement = @"
SELECT MANDANTENNR, m.KANZLEI, m.FIBU, BESCHR     
  FROM MANDANTEN m 
  inner join MANDANTENRECHTE mr on (mr.FIBU =m.FIBU and mr.KANZLEI = m.KANZLEI and mr.MANDANT = m.MANDANTENNR )
  inner join BENUTZER b on (b.KUERZEL= mr.KUERZEL)
  where  m.FIBU= ? and b.KUERZEL = ?
  order by MANDANTENNR";

            OdbcCommand com = new OdbcCommand(sStatement, con);

            List<MandatBasisInfo> liBasisInfos = new List<MandatBasisInfo>();
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                // The values bind in placeholder order: Fibu first, then the user code.
                com.Parameters.AddWithValue("", iFibu);
                com.Parameters.AddWithValue("", sUserKuerzel);
                // The reader is closed when the loop ends, so the connection is free again.
                using (OdbcDataReader dr = com.ExecuteReader())
                while (dr.Read())
                {
                    MandatBasisInfo mbInfo = new MandatBasisInfo();
                    // int.Parse on ToString() throws for NULL or non-numeric values. The exception
                    // ends the loop and becomes the Error below, and no Result is set, so rows
                    // already read are dropped.
                    mbInfo.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
                    mbInfo.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
                    mbInfo.FIBU = int.Parse(dr["FIBU"].ToString());
                    mbInfo.BESCHR = dr["BESCHR"].ToString();
                    liBasisInfos.Add(mbInfo);
                }
            }
            catch (Exception exception)
            {
                retValue.Error = new CManageError(String.Format("{0}{1}{2}", sErrBeginText, Environment.NewLine, exception.Message));
            }
            // Result is assigned only on success with at least one row.
            if (retValue.Error == null && liBasisInfos.Count > 0)
                retValue.Result = liBasisInfos.ToArray();

            return retValue;
        }

        /// <summary>
        /// bestimmt eine Liste von BasisInfos (Mandanten- und Kanzlei-Nummer, Fibu, Beschreibung und Anschrift) der zur Fibu gehörenden 
        /// Mandanten ohne Kanzlei.
        /// </summary>
        /// <param name="iFibu">Seriennummer der Fibu</param>
        /// <param name="con">Datenbankverbindung</param>
        /// <returns>Objekt mit der Serie der BasisInfos-Objekte, ref. Source wird ggfs. gesetzt</returns>
        public static MandatBasisInfos GetAllBasisInfos(int iFibu, OdbcConnection con)
        {
            // Returns the name and address basics of clients with KANZLEI 0 in the given Fibu. The
            // connection is not opened here and must be open before the call; on a closed
            // connection ExecuteReader throws, and that is reported through Error.
            MandatBasisInfos erg = new MandatBasisInfos();
            List<MandatBasisInfo> liBasisInfos = new List<MandatBasisInfo>();

            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select * from MANDANTEN where FIBU=? and KANZLEI = 0";
            com.Parameters.AddWithValue("", iFibu);

            OdbcDataReader dr = null;
            try
            {
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    MandatBasisInfo mbInfo = new MandatBasisInfo();
                    mbInfo.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
                    mbInfo.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
                    mbInfo.FIBU = int.Parse(dr["FIBU"].ToString());
                    mbInfo.BESCHR = dr["BESCHR"].ToString();
                    mbInfo.PLZ = dr["PLZ"].ToString();
                    mbInfo.ORT = dr["ORT"].ToString();
                    mbInfo.STRASSE = dr["STRASSE"].ToString();
                    liBasisInfos.Add(mbInfo);
                }
            }
            catch (Exception)
            {
                // The exception text is dropped; only a fixed German message is kept.
                erg.Error = new CManageError("Fehler beim ermitteln der MandantBasisInfos");
            }
            finally
            {
                // The reader is closed in finally so the shared connection can run further
                // commands after an error.
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            // Result is set even after an error. It then holds the rows read before the failure,
            // which may be none.
            erg.Result = liBasisInfos.ToArray();
            return erg;
        }

        /// <summary>
        /// Deletes the single MANDANTEN row for the key and returns null on success or a
        /// CManageError. The row count is not checked, so a key with no row also returns null. Rows
        /// in other tables for this client are not touched here.
        /// </summary>
        public static CManageError Delete(int iMandNr, int iKanzlei, int iFibu, OdbcConnection con)
        {
            CManageError ret = null;
            if (con == null)
            {
                ret = new CManageError("Der Parameter 'con' ist null."); return ret;
            }
            try
            {
                string sCommandTxt = "delete from MANDANTEN where MANDANTENNR = ? and KANZLEI = ? and FIBU = ?";

                // A closed connection is opened and left open for the caller.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                OdbcCommand com = new OdbcCommand(sCommandTxt, con);
                com.Parameters.AddWithValue("", iMandNr);
                com.Parameters.AddWithValue("", iKanzlei);
                com.Parameters.AddWithValue("", iFibu);
                com.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                ret = new CManageError("Fehler beim Löschen des Mandanten.\nFehlerbeschreibung:" + exp.Message);
            }
            return ret;
        }

        /// <summary>
        /// Stellt die Mandanten-Daten für den aktuellen Mandanten, die aktuelle Kanzlei und die aktuelle Fibu bereit.
        /// </summary>
        /// <param name="iMandantenNr"></param>
        /// <param name="iKanzlei"></param>
        /// <param name="iFibu"></param>
        /// <param name="sUsrKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static MandantInfo GetMandById2User(int iMandantenNr, int iKanzlei, int iFibu, string sUsrKuerzel, OdbcConnection con)
        {
            // Loads a full client row only if the given user has a rights entry for it. It returns
            // null when the client is missing or the user has no right, a MandantInfo holding only
            // Error when the query fails, and the mapped row otherwise.
            MandantInfo retValue = null;
            if (con == null)
            {
                return null;
            }

            // The explicit column list must contain every column that GetMandInfoFromReader reads
            // by name. If one is missing, the indexer throws and the call ends as an error result.
            // The m. prefix pins EMAIL, GMI_API_KEY and the key columns to MANDANTEN.
            string sStatement = @"SELECT MANDANTENNR
  ,m.KANZLEI, m.FIBU, BESCHR, ASSFRM, SKTOLEN, WIRT_JAHR, BUCHUNGSMONAT, DSN, PWD
  ,STEUERNR, USTID, BANKKONTO, BANKKONTO2, BLZ, BLZ2, IBAN, IBAN2, FIRMENBEZ, STRASSE, PLZ
  ,ORT, LAND, TEL1, TEL2, FAX, m.EMAIL, WEB, POSTFACH, DEBIVON, DEBIBIS, KREDIVON
  ,KREDIBIS, FTPSERV, FTPPASSWD, FTPUSER, JOBSRV_ALLOWED        
  ,DMS_OVERWRITEGLOBAL_ALLOWED,DMS_EXPORT_ALLOWED,DMS_EXPORT_FOLDER,DMS_EXPORT_OUTFILEFORMAT,DMS_POSTEXECUTING_ALLOW,DMS_POSTEXECUTINGAPP_PATH,DMS_XML_ONLY, BELEGNUMMER, LFR_NR_EQ_KTO_NR,  DMS_WITHANNOBRANDING, DMS_WITHORIGINS, LKZ, DATEV_CLIENT_ID, DATEV_INTERN_MANDNR, KI_DISABLED, DATEV_UO_INTERN_MANDNR, m.GMI_API_KEY, GMI_WORKFLOW
  FROM MANDANTEN m inner join MANDANTENRECHTE mr on (mr.FIBU =m.FIBU and mr.KANZLEI = m.KANZLEI and mr.MANDANT = m.MANDANTENNR )
  inner join BENUTZER b on (b.KUERZEL= mr.KUERZEL)
  where m.MANDANTENNR = ? and m.KANZLEI= ? and m.FIBU= ? and b.KUERZEL = ?";
            OdbcCommand com = new OdbcCommand(sStatement, con);
            // The four placeholders bind in this order: client number, KANZLEI, Fibu, user code.
            com.Parameters.AddWithValue("", iMandantenNr);
            com.Parameters.AddWithValue("", iKanzlei);
            com.Parameters.AddWithValue("", iFibu);
            com.Parameters.AddWithValue("", sUsrKuerzel);
            OdbcDataReader dr = null;
            try
            {
                dr = com.ExecuteReader();

                // Only the first matching row is used. If the user has more than one rights row
                // for the same client, the extra joined rows are ignored.
                if (dr.Read())
                {
                    // retValue is still null here. GetMandInfoFromReader ignores that argument and
                    // always builds a new object.
                    retValue = Mandant.GetMandInfoFromReader(retValue, dr);
                }
            }
            catch (Exception exp)
            {
                retValue = new MandantInfo();
                retValue.Error = new CManageError(@"Fehler beim Abfragen der Mandantendaten!
Fehlerbeschreibung:
" + exp.Message);
            }
            finally
            {
                // The reader is closed in finally so the connection is usable again whether or not
                // the read failed. The connection itself stays open.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                    dr = null;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Maps the current reader row to a new MandantInfo; the incoming retValue is overwritten
        /// at once, so passing null or an object makes no difference. The three key columns use
        /// int.Parse and throw on NULL or non-numeric text. Every other numeric column goes through
        /// TryParse and falls back to 0, and text columns take ToString() of the value, which is ""
        /// for NULL.
        /// </summary>
        private static MandantInfo GetMandInfoFromReader(MandantInfo retValue, OdbcDataReader dr)
        {
            retValue = new MandantInfo();
            // Example: a MANDANTENNR value of 42 reads as "42" and parses to 42. A DBNull reads as
            // "", and int.Parse throws FormatException, which the calling method catches.
            retValue.MANDANTENNR = int.Parse(dr["MANDANTENNR"].ToString());
            retValue.KANZLEI = int.Parse(dr["KANZLEI"].ToString());
            retValue.FIBU = int.Parse(dr["FIBU"].ToString());

            int iPrueferg = 0;

            // TryParse fails on the "" produced by a NULL column, so a NULL SKTOLEN becomes 0. The
            // same pattern repeats for every int and long column below.
            if (int.TryParse(dr["SKTOLEN"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.SKTOLEN = iPrueferg;

            // Text columns come through ToString(), so a NULL becomes "" and never null. Update
            // later compares against these values.
            retValue.BESCHR = dr["BESCHR"].ToString();
            retValue.ASSFRM = dr["ASSFRM"].ToString();

            if (int.TryParse(dr["WIRT_JAHR"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.WIRT_JAHR = iPrueferg;

            if (int.TryParse(dr["BUCHUNGSMONAT"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.BUCHUNGSMONAT = iPrueferg;

            retValue.DSN = dr["DSN"].ToString();
            retValue.PWD = dr["PWD"].ToString();
            retValue.PLZ = dr["PLZ"].ToString();
            retValue.STEUERNR = dr["STEUERNR"].ToString();
            retValue.USTID = dr["USTID"].ToString();
            retValue.BANKKONTO = dr["BANKKONTO"].ToString();
            retValue.BANKKONTO2 = dr["BANKKONTO2"].ToString();
            retValue.BLZ = dr["BLZ"].ToString();
            retValue.BLZ2 = dr["BLZ2"].ToString();
            retValue.IBAN = dr["IBAN"].ToString();
            retValue.IBAN2 = dr["IBAN2"].ToString();
            retValue.FIRMENBEZ = dr["FIRMENBEZ"].ToString();
            retValue.STRASSE = dr["STRASSE"].ToString();
            retValue.ORT = dr["ORT"].ToString();
            retValue.LAND = dr["LAND"].ToString();
            retValue.TEL1 = dr["TEL1"].ToString();
            retValue.TEL2 = dr["TEL2"].ToString();
            retValue.FAX = dr["FAX"].ToString();
            retValue.EMAIL = dr["EMAIL"].ToString();
            retValue.WEB = dr["WEB"].ToString();
            retValue.POSTFACH = dr["POSTFACH"].ToString();

            // DEBIVON, DEBIBIS, KREDIVON and KREDIBIS are parsed as long, so values beyond the int
            // range still load. A non-numeric or NULL value gives 0.
            long lPruefWert = 0;
            if (long.TryParse(dr["DEBIVON"].ToString(), out lPruefWert) == false)
            {
                lPruefWert = 0;
            }
            retValue.DEBIVON = lPruefWert;

            if (long.TryParse(dr["DEBIBIS"].ToString(), out lPruefWert) == false)
            {
                lPruefWert = 0;
            }
            retValue.DEBIBIS = lPruefWert;

            if (long.TryParse(dr["KREDIVON"].ToString(), out lPruefWert) == false)
            {
                lPruefWert = 0;
            }
            retValue.KREDIVON = lPruefWert;

            if (long.TryParse(dr["KREDIBIS"].ToString(), out lPruefWert) == false)
            {
                lPruefWert = 0;
            }
            retValue.KREDIBIS = lPruefWert;

            retValue.FTPPASSWD = dr["FTPPASSWD"].ToString();
            retValue.FTPSERV = dr["FTPSERV"].ToString();
            retValue.FTPUSER = dr["FTPUSER"].ToString();

            if (int.TryParse(dr["JOBSRV_ALLOWED"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.JOBSRV_ALLOWED = iPrueferg;

            if (int.TryParse(dr["DMS_OVERWRITEGLOBAL_ALLOWED"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_OVERWRITEGLOBAL_ALLOWED = iPrueferg;

            if (int.TryParse(dr["DMS_EXPORT_ALLOWED"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_EXPORT_ALLOWED = iPrueferg;


            retValue.DMS_EXPORT_FOLDER = dr["DMS_EXPORT_FOLDER"].ToString();

            if (int.TryParse(dr["DMS_EXPORT_OUTFILEFORMAT"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_EXPORT_OUTFILEFORMAT = iPrueferg;

            if (int.TryParse(dr["DMS_POSTEXECUTING_ALLOW"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_POSTEXECUTING_ALLOW = iPrueferg;

            retValue.DMS_POSTEXECUTINGAPP_PATH = dr["DMS_POSTEXECUTINGAPP_PATH"].ToString();


            if (int.TryParse(dr["BELEGNUMMER"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.BELEGNUMMER = iPrueferg;

            if (int.TryParse(dr["LFR_NR_EQ_KTO_NR"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.LFR_NR_EQ_KTO_NR = iPrueferg;

            if (int.TryParse(dr["DMS_WITHANNOBRANDING"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_WITHANNOBRANDING = iPrueferg;

            if (int.TryParse(dr["DMS_WITHORIGINS"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_WITHORIGINS = iPrueferg;

            if (int.TryParse(dr["DMS_XML_ONLY"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DMS_XML_ONLY = iPrueferg;

            retValue.LKZ = dr["LKZ"].ToString();
            // The reader indexer returns DBNull rather than null for a NULL column, so this also
            // gives "" for NULL.
            retValue.DATEV_CLIENT_ID = dr["DATEV_CLIENT_ID"]?.ToString();

            if (int.TryParse(dr["DATEV_INTERN_MANDNR"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DATEV_INTERN_MANDNR = iPrueferg;

            int Prueferg = 0;
            if (int.TryParse(dr["KI_DISABLED"].ToString(), out Prueferg) == false)
            {
                Prueferg = 0;
            }

            // KI_DISABLED is true only for the exact value 1. A stored 0, NULL, 2 or non-numeric
            // text all give false.
            retValue.KI_DISABLED = ((Prueferg == 1) ? true : false);

            if (int.TryParse(dr["DATEV_UO_INTERN_MANDNR"].ToString(), out iPrueferg) == false)
            {
                iPrueferg = 0;
            }
            retValue.DATEV_UO_INTERN_MANDNR = iPrueferg;
            retValue.GMI_API_KEY = dr["GMI_API_KEY"].ToString();
            retValue.GMI_WORKFLOW = dr["GMI_WORKFLOW"].ToString();

            return retValue;
        }

        /// <summary>
        /// Löscht eine Zeile in des Tabelle SYS_USERMAND_PREF (wenn vorhanden)
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="sKuerzel"></param>
        /// <param name="sSchluessel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult DeleteSYS_USERMAND_PREF_ROW(int nMandNr, int nKanzlei, int nFibu, string sKuerzel, string sSchluessel, OdbcConnection con)
        {
            // Deletes the preference row for one client, user and key. On failure it reports
            // Result false with a CManageError. Success only means the statement ran: Result is
            // also true when no row matched.
            BoolResult ret = new BoolResult() { Result = true, Error = null };

            string sql =
@"delete from SYS_USERMAND_PREF where 
MANDNR      = ?
and KUERZEL    = ?
and KANZLEI    = ?
and FIBU       = ?
and SCHLUESSEL = ? ";
            try
            {
                using (OdbcCommand com = new OdbcCommand(sql, con))
                {
                    if (con.State != System.Data.ConnectionState.Open)
                        con.Open();
                    // The placeholder order is MANDNR, KUERZEL, KANZLEI, FIBU, SCHLUESSEL, which
                    // differs from this method's parameter order. The values are therefore bound
                    // as client number, user code, KANZLEI, Fibu, key.
                    com.Parameters.AddWithValue("", nMandNr);
                    com.Parameters.AddWithValue("", sKuerzel);
                    com.Parameters.AddWithValue("", nKanzlei);
                    com.Parameters.AddWithValue("", nFibu);
                    com.Parameters.AddWithValue("", sSchluessel);
                    com.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The message lists all five inputs, so the error text alone identifies the row
                // that failed.
                string sMsg = string.Format("DeleteSYS_USERMAND_PREF_ROW konnte nicht ausgeführt werden bei folgenden Paremetern: nMandNr[{0}], Kanzlei[{1}], Fibu[{2}], Kuerzel{3}, Schluessel{4}", nMandNr, nKanzlei, nFibu, sKuerzel, sSchluessel);
                ret = new BoolResult() { Result = false, Error = new CManageError(sMsg, ex) };
            }
            finally
            {
            }

            return ret;
        }

        /// <summary>
        /// Sets user SU's KI_ENABLED preference for one client to "1" or "0". It deletes any
        /// existing row and inserts a new one, which leaves exactly one row for that key when both
        /// statements succeed. The connection is not opened here and must already be open.
        /// </summary>
        public static BoolResult SetKIEnabledForMandantBySUUser(int nMandNr, int nKanzlei, int nFibu, bool bValue, OdbcConnection con)
        {
            BoolResult retval = new BoolResult() { Error = null, Result = true };
            string sValue = (bValue) ? "1" : "0";
            // The key values are ints, so only numbers are formatted into the delete text.
            string sql_Delete = string.Format(@"delete from SYS_USERMAND_PREF where KUERZEL = 'SU' and SCHLUESSEL = 'KI_ENABLED' and MANDNR = {0} and KANZLEI = {1} and FIBU = {2}", nMandNr, nKanzlei, nFibu);

            try
            {
                using (OdbcCommand com = new OdbcCommand(sql_Delete, con))
                {
                    // The delete runs first, so an insert that then fails leaves the client with
                    // no SU KI_ENABLED row at all.
                    com.ExecuteNonQuery();

                    // The same command object is reused. The delete had no parameters, so the six
                    // added now map one-to-one to the insert placeholders.
                    com.CommandText = "insert into SYS_USERMAND_PREF (MANDNR,KUERZEL,KANZLEI, FIBU, SCHLUESSEL, WERT) values (?,?,?,?,?,?) ";
                    com.Parameters.AddWithValue("", nMandNr);
                    com.Parameters.AddWithValue("", "SU");
                    com.Parameters.AddWithValue("", nKanzlei);
                    com.Parameters.AddWithValue("", nFibu);
                    com.Parameters.AddWithValue("", "KI_ENABLED");
                    com.Parameters.AddWithValue("", sValue);
                    com.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                string sMsg = string.Format("SetKIEnabledForMandantBySUUser konnte nicht ausgeführt werden bei folgenden Paremetern: nMandNr[{0}], Kanzlei[{1}], Fibu[{2}], Value{3}", nMandNr, nKanzlei, nFibu, sValue);
                // On failure only Error is filled and Result keeps its initial true, so the
                // outcome must be read from Error.
                retval.Error = new CManageError(sMsg, ex);
            }
            finally
            {
            }


            return retval;
        }

        /// <summary>
        /// Opens its own connection from the string, runs the connection overload, and disposes the
        /// connection when the using block ends. An exception while opening becomes a BoolResult
        /// with Result false.
        /// </summary>
        public static BoolResult AddAllMandantsToSU(int nFibu, string sUDConnectionString)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sUDConnectionString))
                {
                    con.Open();
                    // Returning inside the using block still disposes the connection before the
                    // caller receives the result.
                    return Mandant.AddAllMandantsToSU(nFibu, con);
                }
            }
            catch (Exception exp)
            {
                return new BoolResult() { Result = false, Error = new CManageError(@"Fehler in AddAllMandantsToSU: ", exp) };
            }
            finally
            {
            }

        }
        /// <summary>
        /// Gives user SU a MANDANTENRECHTE row for every client of the Fibu that has none yet, in a
        /// single insert-select. The connection must already be open.
        /// </summary>
        public static BoolResult AddAllMandantsToSU(int nFibu, OdbcConnection con)
        {
            // The insert has no column list, so the select columns KUERZEL, MANDANT, FIBU, KANZLEI
            // fill the table's columns in their declared order. The left join with "is null" keeps
            // only clients without an SU row, so a second run right after the first adds nothing.
            string sql = string.Format(@"insert into MANDANTENRECHTE  
select 'SU' as KUERZEL , m.MANDANTENNR as MANDANT, m.FIBU, m.KANZLEI from MANDANTEN m 
left join(select MANDANT, KANZLEI, FIBU from MANDANTENRECHTE mr where KUERZEL = 'SU' and mr.FIBU = {0}) as T_MR
on T_MR.MANDANT = m.MANDANTENNR and T_MR.KANZLEI = m.KANZLEI and T_MR.FIBU = T_MR.FIBU
where m.FIBU = {1} and T_MR.MANDANT is null", nFibu, nFibu);
            BoolResult ret = new BoolResult() { Error = null, Result = true };
            try
            {
                using (OdbcCommand com = new OdbcCommand(sql, con))
                {
                    com.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                string sMsg = string.Format("AddKIFlagForAllMandantBySU konnte nicht ausgeführt werden bei folgenden Paremetern: Fibu[{0}]", nFibu);
                // On failure Error is set while Result stays true.
                ret.Error = new CManageError(sMsg, ex);
            }
            finally
            {
            }
            return ret;
        }

        /// <summary>
        /// Opens and disposes its own connection in the same way as the string overload of
        /// AddAllMandantsToSU.
        /// </summary>
        public static BoolResult SetKIEnabledForAllMandantsBySUUser(int nFibu, bool bValue, string sUDConnectionString)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sUDConnectionString))
                {
                    con.Open();
                    return Mandant.SetKIEnabledForAllMandantsBySUUser(nFibu, bValue, con);
                }

            }
            catch (Exception exp)
            {
                return new BoolResult() { Result = false, Error = new CManageError(@"Fehler in SetKIEnabledForAllMandantsBySUUser: ", exp) };
            }
            finally
            {
            }
        }
        /// <summary>
        /// Resets the SU KI_ENABLED preference for every client of a Fibu. It removes all existing
        /// SU rows for that key, then inserts one row per SU entry in MANDANTENRECHTE. Clients
        /// without an SU rights row get no preference row, so AddAllMandantsToSU must run first for
        /// every client to be covered. The connection must already be open.
        /// </summary>
        public static BoolResult SetKIEnabledForAllMandantsBySUUser(int nFibu, bool bValue, OdbcConnection con)
        {
            BoolResult retval = new BoolResult() { Error = null, Result = true };
            string sValue = (bValue) ? "1" : "0";
            string sql_Delete = string.Format(@"delete from SYS_USERMAND_PREF where KUERZEL = 'SU' and SCHLUESSEL = 'KI_ENABLED'  and FIBU = {0}", nFibu);

            try
            {
                using (OdbcCommand com = new OdbcCommand(sql_Delete, con))
                {
                    com.ExecuteNonQuery();

                    // sValue can only be "1" or "0" and nFibu is an int, so only those values are
                    // formatted in. Like the rights insert, this has no column list and relies on
                    // SYS_USERMAND_PREF's columns being ordered MANDNR, KUERZEL, KANZLEI, FIBU,
                    // SCHLUESSEL, WERT.
                    com.CommandText = string.Format(@"insert into SYS_USERMAND_PREF select
mr.MANDANT as MANDNR, 'SU' as KUERZEL,  KANZLEI, FIBU, 'KI_ENABLED' as SCHLUESSEL, '{0}' as WERT
from MANDANTENRECHTE mr where KUERZEL = 'SU' and FIBU = {1}", sValue, nFibu);

                    com.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Failure fills Error only; Result stays true as it was initialized.
                string sMsg = string.Format("SetKIEnabledForMandantBySUUser konnte nicht ausgeführt werden bei folgenden Paremetern:  Fibu[{0}], Value{1}", nFibu, sValue);
                retval.Error = new CManageError(sMsg, ex);
            }
            finally
            {
            }

            return retval;
        }

        /// <summary>
        /// Outcome codes for BuildMandantFolder: 0 means success, and each negative value names the
        /// step that failed.
        /// </summary>
        public enum BuildMandantFolderResult
        {
            OK = 0,
            GROUP_RIGHT_CAN_NOT_UPDATED = -2,
            FOLDER_CAN_NOT_CREATED = -3,
            // Added for callers that use these names.
            SUCCESS = OK,
            BuildMandantFolderResult_NoError = OK
        }

        /// <summary>
        /// Erzeugt die automatische Gruppe, den Mandanten-Ordner und setzt die Rechte
        /// </summary>
        /// <param name="InternHerstellerID"></param>
        /// <param name="strInternKuerzel"></param>
        /// <param name="strUserName"></param>
        /// <param name="mandantNr"></param>
        /// <param name="kanzleiNr"></param>
        /// <param name="fIBU"></param>
        /// <param name="bSBAFlag"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static BuildMandantFolderResult BuildMandantFolder(string InternHerstellerID, string strInternKuerzel, string strUserName, int mandantNr, int kanzleiNr, FIBU fIBU, bool bSBAFlag, Dralalio.Context.DBType dbType, System.Data.Odbc.OdbcConnection conn, GlobaleRechteInfo autoUserRights = null)
        {
            #region Mandanten-Ordner anlegen und Rechte setzen

            // With a KANZLEI number the folder is created per KANZLEI: kanzleiNr goes into the
            // client-number slot, -1 into the KANZLEI slot, and mandantNr is not used. In this
            // branch the folder is created before the group, the reverse of the other branch.
            if (kanzleiNr > 0)
            {
                UAManagement.Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, kanzleiNr, -1, @"Rechnungen", fIBU, dbType, conn);

                // A failure here returns before any group is created. Later returns keep whatever
                // folders or groups were created before them.
                if (mandFolder.Error != null)
                {
                    return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                }

                // When the group's OrdnerRechte is not null, it is searched for an entry whose ARO
                // equals the new folder's Id.
                GruppenInfo autoGrp = UAManagement.FENSAREX.Gruppe.CreateAutoUserGroup(InternHerstellerID, strInternKuerzel, strUserName, bSBAFlag, conn, autoUserRights);
                RechteInfo exsistIDRight = null;


                if (autoGrp.OrdnerRechte != null)
                {
                    exsistIDRight = Array.Find(autoGrp.OrdnerRechte, r => r.ARO == mandFolder.Id);
                }

                // Rights are written when the group has no entry for the folder or lacks read or
                // write on it. Example: an entry with LESEN true and SCHREIBEN false triggers the
                // update. The Administratoren group then gets the same folder with true, true,
                // true, where the auto group receives true, true, null.
                if (exsistIDRight == null || exsistIDRight.LESEN == false || exsistIDRight.SCHREIBEN == false)
                {
                    var _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(autoGrp.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                    if (_ret.Error != null)
                    {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                    }
                    _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                    if (_ret.Error != null)
                    {
                        return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                    }

                }
            }
            else
            {
                // Without a KANZLEI the group is created first. ADATA clients then get two folders
                // and every other Fibu gets one, each with the same rights check.
                GruppenInfo autoGrp = UAManagement.FENSAREX.Gruppe.CreateAutoUserGroup(InternHerstellerID, strInternKuerzel, strUserName, bSBAFlag, conn, autoUserRights);

                if (fIBU == FIBU.ADATA)
                {
                    UAManagement.Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, @"Eingangsrechnungen", fIBU, dbType, conn);
                    if (mandFolder.Error != null)
                    {
                        return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }
                    RechteInfo exsistIDRight = null;
                    if (autoGrp.OrdnerRechte != null)
                    {
                        exsistIDRight = Array.Find(autoGrp.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }

                    if (exsistIDRight == null || exsistIDRight.LESEN == false || exsistIDRight.SCHREIBEN == false)
                    {
                        var _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(autoGrp.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                        _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn);
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }


                    // The second folder reuses exsistIDRight. When OrdnerRechte is null, no lookup
                    // runs and the variable stays null from the first folder, so the rights update
                    // still runs.
                    mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, @"Ausgangsrechnungen", fIBU, dbType, conn);
                    if (mandFolder.Error != null)
                    {
                        return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }

                    if (autoGrp.OrdnerRechte != null)
                    {
                        exsistIDRight = Array.Find(autoGrp.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }
                    if (exsistIDRight == null || exsistIDRight.LESEN == false || exsistIDRight.SCHREIBEN == false)
                    {
                        var _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(autoGrp.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                        _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn); ;
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }

                }
                else
                {
                    UAManagement.Archiv.OrdnerInfo mandFolder = UAManagement.Archiv.Ordner.CreateMandantFolder(strInternKuerzel, mandantNr, kanzleiNr, @"Rechnungen", fIBU, dbType, conn);
                    if (mandFolder.Error != null)
                    {
                        return BuildMandantFolderResult.FOLDER_CAN_NOT_CREATED;
                    }
                    RechteInfo exsistIDRight = null;


                    if (autoGrp.OrdnerRechte != null)
                    {
                        exsistIDRight = Array.Find(autoGrp.OrdnerRechte, r => r.ARO == mandFolder.Id);
                    }

                    if (exsistIDRight == null || exsistIDRight.LESEN == false || exsistIDRight.SCHREIBEN == false)
                    {
                        var _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte(autoGrp.NAME, new string[] { mandFolder.Id }, true, true, null, conn);
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                        _ret = UAManagement.FENSAREX.Rechte.UpdateGruppenRechte("Administratoren", new string[] { mandFolder.Id }, true, true, true, conn); ;
                        if (_ret.Error != null)
                        {
                            return BuildMandantFolderResult.GROUP_RIGHT_CAN_NOT_UPDATED;
                        }
                    }
                }
                // Only this path, the one without a KANZLEI, syncs the base-folder mails for the
                // client; the KANZLEI path returns OK without this call.
                UAManagement.Email.BasisregalAutoMail.SyncBasisOrdnerMailsWithMandanten(conn, dbType, fIBU, mandantNr);


            }
            #endregion
            return BuildMandantFolderResult.OK;
        }

        private static string GetPKMsgString(int nMandNr, int nKanzlei, int nFibu)
        {
            // Formats a key for messages. Example: 42, 0, 3 gives "Mandantnummer: 42, Kanzlei: 0,
            // Fibu: 3".
            return String.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}", nMandNr, nKanzlei, nFibu);
        }
        /// <summary>
        /// The overloads pass the key fields of either info type to the formatter above.
        /// </summary>
        internal static string GetPKMsgString(MandantInfo mandInf)
        {
            return GetPKMsgString(mandInf.MANDANTENNR, mandInf.KANZLEI, mandInf.FIBU);
        }
        internal static string GetPKMsgString(MandatBasisInfo mandInf)
        {
            return GetPKMsgString(mandInf.MANDANTENNR, mandInf.KANZLEI, mandInf.FIBU);
        }

        /// <summary>
        /// prüft ob dieser Mandant genutzt wird (vor dem Löschen z.B.)
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult IsInUse(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Runs three checks in order and stops at the first hit: archive entries, then jobs,
            // then stacks. Result true means the client is in use and comes with a German message;
            // false with a null message means no use was found. The connection must be open, and
            // database exceptions are not caught.
            string sArchivPattern = "MANDANTEN:" + nMandNr.ToString("00000000") + ":%";
            OdbcCommand com = new OdbcCommand("", con);
            // Example: nMandNr 42 gives "MANDANTEN:00000042:%", which matches any archive ARO
            // under that client number. KANZLEI and BETRIEBNR are not part of this pattern.
            com.CommandText = "select UID_THIS, ARO from SYS_SUCHTAB where ARO like ?";
            com.Parameters.AddWithValue("", sArchivPattern);
            using (OdbcDataReader dr = com.ExecuteReader())
            {
                if (dr.Read())
                {
                    return new BoolResult(true, @"Der Mandant kann nicht gelöscht werden. Es befinden sich Dokumente im Archiv.");
                }
            }

            OdbcCommand comJobs = new OdbcCommand("", con);
            // Any job row for the three keys counts, whatever its server type; HasJobs and
            // HasWorkflows below filter on the type.
            comJobs.CommandText = "select MandNr from SYS_DMS_JOBS where MandNr=? and Kanzlei=? and BetriebNr=?";
            comJobs.Parameters.AddWithValue("", nMandNr);
            comJobs.Parameters.AddWithValue("", nKanzlei);
            comJobs.Parameters.AddWithValue("", nBetriebNr);
            using (OdbcDataReader dr = comJobs.ExecuteReader())
            {
                if (dr.Read())
                {
                    return new BoolResult(true, @"Der Mandant kann nicht gelöscht werden. Es befinden sich Jobs/Workflows im Umlauf.");
                }
            }

            // Stapel.IsInUse is checked last. A null answer is treated as an error and also
            // returns Result true, which blocks the delete.
            BoolResult retValue = Stapel.IsInUse(nMandNr, nKanzlei, nBetriebNr, con);
            if (retValue == null)
            {
                return new BoolResult(true, @"Ein Unerwarteter Fehler ist aufgetreten. Der Mandant kann nicht gelöscht werden.");
            }
            if (retValue.Result == true)
            {
                return new BoolResult(true, @"Der Mandant kann nicht gelöscht werden. Es befinden sich Stapel im System.");
            }
            return new BoolResult(false, (string)null);
        }

        public static bool HasJobs(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Returns true as soon as one SYS_DMS_JOBS row for the keys has the job-server type.
            // The connection must be open, and exceptions pass to the caller.
            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select MandNr from SYS_DMS_JOBS where MandNr=? and Kanzlei=? and BetriebNr=? and SERVERTYP=?";
            com.Parameters.AddWithValue("", nMandNr);
            com.Parameters.AddWithValue("", nKanzlei);
            com.Parameters.AddWithValue("", nBetriebNr);
            com.Parameters.AddWithValue("", (int)UAManagement.Server.WCFServerType.WCFJobServer);
            using (OdbcDataReader dr = com.ExecuteReader())
            {
                if (dr.Read())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasWorkflows(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Same query as HasJobs, filtered on the approve-server type instead.
            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select MandNr from SYS_DMS_JOBS where MandNr=? and Kanzlei=? and BetriebNr=? and SERVERTYP=?";
            com.Parameters.AddWithValue("", nMandNr);
            com.Parameters.AddWithValue("", nKanzlei);
            com.Parameters.AddWithValue("", nBetriebNr);
            com.Parameters.AddWithValue("", (int)UAManagement.Server.WCFServerType.WCFApproveServer);
            using (OdbcDataReader dr = com.ExecuteReader())
            {
                if (dr.Read())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasVorgang(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Returns true when any SYS_DMS_INFO2 row exists for the client number, KANZLEI and
            // BETRIEBNR.
            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select MANDANTENNR from SYS_DMS_INFO2 where MANDANTENNR=? and KANZLEI=? and BETRIEBNR=? ";
            com.Parameters.AddWithValue("", nMandNr);
            com.Parameters.AddWithValue("", nKanzlei);
            com.Parameters.AddWithValue("", nBetriebNr);
            using (OdbcDataReader dr = com.ExecuteReader())
            {
                if (dr.Read())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasWiedervorlage(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            // Returns true when any SYS_WIEDERVORLAGE row exists for the client number, KANZLEI
            // and BETRIEBNR.
            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select MANDANTNR from SYS_WIEDERVORLAGE where MANDANTNR=? and KANZLEI=? and BETRIEBNR=? ";
            com.Parameters.AddWithValue("", nMandNr);
            com.Parameters.AddWithValue("", nKanzlei);
            com.Parameters.AddWithValue("", nBetriebNr);
            using (OdbcDataReader dr = com.ExecuteReader())
            {
                if (dr.Read())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Es wird in den Stapeln des Mandanten (Tabelle SYS_STAPEL) nach einem DMS_DOC mit ART=0 gesucht
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool? HasDokuments(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Returns null when the stack list cannot be read, true at the first stack that holds
            // a SYS_DMS_DOC with ART 0, and false otherwise, including when the client has no
            // stacks. All stack IDs are read, and the reader is closed, before the per-stack
            // queries run on the same connection.
            List<string> liStapelIDs = new List<string>();
            OdbcCommand comStapel = new OdbcCommand("", con);
            comStapel.CommandText = @"select ID from SYS_STAPEL where SYS_STAPEL.MANDNR = ?  and SYS_STAPEL.KANZLEI = ? and SYS_STAPEL.BETRIEBNR = ?";
            comStapel.Parameters.AddWithValue("", nMandNr);
            comStapel.Parameters.AddWithValue("", nKanzlei);
            comStapel.Parameters.AddWithValue("", nBetriebNr);

            try
            {
                using (OdbcDataReader dr = comStapel.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        liStapelIDs.Add(dr["ID"].ToString());
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            foreach (string exsistStapel in liStapelIDs)
            {

                // Runs one query per stack, reaching documents through folder, Heft and page
                // joins. Exceptions from these queries are not caught and reach the caller.
                string sql = @"select SYS_DMS_DOC.* from SYS_STAPEL
inner join SYS_MAPPEN on SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID
inner join SYS_DMS_HEFT on SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID
inner join SYS_DMS_PAGES on SYS_DMS_PAGES.HEFT_ID = SYS_DMS_HEFT.ID
inner join SYS_DMS_DOC on SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID 
where SYS_STAPEL.ID=? and SYS_DMS_DOC.ART=0";
                comStapel = new OdbcCommand("", con);
                comStapel.CommandText = sql;
                comStapel.Parameters.AddWithValue("", exsistStapel);
                using (OdbcDataReader dr = comStapel.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// SYS_USERMAND_PREF-Tabelle: KI_ENABLED des Mandanten für den angegebenen Benutzer
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFIBU"></param>
        /// <param name="sKuerzel"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool? Is_KI_Enabled_ByUser(int nMandNr, int nKanzlei, int nFIBU, string sKuerzel, OdbcConnection con)
        {
            // Reads the KI_ENABLED value for one user and client: true only for "1", false for any
            // other value or a missing row, and null when the query fails. A closed connection is
            // opened and left open.
            OdbcCommand comStapel = new OdbcCommand("", con);
            comStapel.CommandText = @"select WERT from SYS_USERMAND_PREF where SYS_USERMAND_PREF.MANDNR = ?  and SYS_USERMAND_PREF.KANZLEI = ? 
and SYS_USERMAND_PREF.FIBU = ? and SYS_USERMAND_PREF.KUERZEL = ?  and SYS_USERMAND_PREF.SCHLUESSEL = ?";
            comStapel.Parameters.AddWithValue("", nMandNr);
            comStapel.Parameters.AddWithValue("", nKanzlei);
            comStapel.Parameters.AddWithValue("", nFIBU);
            comStapel.Parameters.AddWithValue("", sKuerzel);
            comStapel.Parameters.AddWithValue("", "KI_ENABLED");

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                using (OdbcDataReader dr = comStapel.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        return dr["WERT"].ToString() == "1";
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return false;
        }

        public static bool Update_KI_Enabled_ByUser(int nMandNr, int nKanzlei, int nFIBU, bool bNewValue, string sKuerzel, OdbcConnection con)
        {
            using (OdbcCommand com = new OdbcCommand("", con))
            {
                // Replaces the row by a delete followed by an insert. It returns whether the
                // insert wrote a row, and false on any exception. If the insert fails after the
                // delete, the preference row is gone.
                com.CommandText = @"delete from SYS_USERMAND_PREF  
where MANDNR = ?  and KANZLEI = ? and FIBU = ? and KUERZEL = ? and SCHLUESSEL = ?";
                com.Parameters.AddWithValue("", nMandNr);
                com.Parameters.AddWithValue("", nKanzlei);
                com.Parameters.AddWithValue("", nFIBU);
                com.Parameters.AddWithValue("", sKuerzel);
                com.Parameters.AddWithValue("", "KI_ENABLED");
                try
                {
                    if (con.State != System.Data.ConnectionState.Open)
                        con.Open();
                    com.ExecuteNonQuery();

                    com.CommandText = "insert into SYS_USERMAND_PREF  (MANDNR, KANZLEI, FIBU, KUERZEL, SCHLUESSEL, WERT) values (?,?,?,?,?,?)";
                    // The five delete parameters stay on the command and line up with the first
                    // five insert placeholders, MANDNR, KANZLEI, FIBU, KUERZEL and SCHLUESSEL;
                    // only WERT is appended as the sixth.
                    com.Parameters.AddWithValue("", (bNewValue ? "1" : "0"));

                    return com.ExecuteNonQuery() > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// löschen der gelernte Tags
        /// </summary>
        /// <param name="nMandantNr"></param>
        /// <param name="nKanzleiNr"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool Delete_KI_LearnData(int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU nFibu, OdbcConnection con)
        {
            // A null connection skips the open. The first command then fails, and the method
            // returns false.
            if (con != null && con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
            // In LIKE, _ matches any single character, so '%_KI' matches every name that ends in
            // KI with at least one character before it, not only names ending in "_KI".
            string sql_getMaskenIDs = @"select MASK_ID from SYS_MASKEN where MANDANT = ? and KANZLEI = ? and FIBU=? and MASK_NAME like ('%_KI')";

            try
            {
                using (OdbcCommand com = new OdbcCommand(sql_getMaskenIDs, con))
                {
                    List<int> liMaskenIDs = new List<int>();
                    com.Parameters.AddWithValue("", nMandantNr);
                    com.Parameters.AddWithValue("", nKanzleiNr);
                    com.Parameters.AddWithValue("", (int)nFibu);
                    // Mask IDs are collected, and the reader closed, before the deletes, because
                    // the same command and connection run those deletes.
                    using (OdbcDataReader dr = com.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // The direct (int) cast requires MASK_ID to arrive as Int32.
                            liMaskenIDs.Add((int)dr["MASK_ID"]);
                        }
                    }
                    foreach (int exsistMaskId in liMaskenIDs)
                    {
                        // For each mask the SYS_MASKEN row is deleted first, then its SYS_REGELN
                        // rows. Parameters are cleared before each statement because the command
                        // is shared.
                        com.Parameters.Clear();
                        com.CommandText = "delete from SYS_MASKEN where MASK_ID = ?";
                        com.Parameters.AddWithValue("", exsistMaskId);
                        com.ExecuteNonQuery();
                        com.Parameters.Clear();
                        com.CommandText = "delete from SYS_REGELN where MASK_ID = ?";
                        com.Parameters.AddWithValue("", exsistMaskId);
                        com.ExecuteNonQuery();
                    }
                    com.Parameters.Clear();
                    // Learned tags are removed by client, KANZLEI, Fibu and BETRIEBNR, whether or
                    // not any masks were found. A failure anywhere returns false, possibly after
                    // some rows are already deleted.
                    com.CommandText = "delete from SYS_KI_TAGS where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? ";
                    com.Parameters.AddWithValue("", nMandantNr);
                    com.Parameters.AddWithValue("", nKanzleiNr);
                    com.Parameters.AddWithValue("", nFibu);
                    com.Parameters.AddWithValue("", nBetriebNr);
                    com.ExecuteNonQuery();


                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static string GetMandantenEingangsRechnungsARO(int nMandNr, int nKanzlei, FIBU eFibu)
        {
            // Builds the archive ARO string of a client's incoming-invoice folder. Example:
            // nMandNr 42 with ADATA gives "MANDANTEN:00000042:EINGANGSRECHNUNGEN". ADATA with
            // nMandNr 0 or less breaks out of the switch and gets the default
            // "MANDANTEN:...:RECHNUNGEN" form.
            switch (eFibu)
            {
                case FIBU.ADATA:
                    if (nMandNr > 0)
                        return "MANDANTEN:" + nMandNr.ToString("00000000") + ":EINGANGSRECHNUNGEN";
                    break;
                // For WAC with KANZLEI above 0, the result starts with "KANZLEI:" but still
                // carries nMandNr padded to eight digits. With neither number above 0 the result
                // is "".
                case FIBU.WAC:
                    string retValue = "";
                    if (nKanzlei > 0)
                    {
                        retValue = "KANZLEI:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                    else if (nMandNr > 0)
                    {
                        retValue = "MANDANTEN:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
                    }
                    return retValue;
            }
            // All other Fibu values end here, as does ADATA without a positive client number.
            return "MANDANTEN:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
        }

        public static string[] GetMandantenRechnungsARO(int nMandNr, int nKanzlei, FIBU eFibu)
        {
            // Returns the invoice-folder AROs for a client as an array. DATEV, DORRINEX, SIMBA,
            // WAC and INTEGRA give one entry; ADATA gives the outgoing entry, then the incoming
            // one; any other Fibu gives an empty array.
            List<string> retValue = new List<string> { };

            switch (eFibu)
            {
                case FIBU.DATEV:
                case FIBU.DORRINEX:
                case FIBU.SIMBA:
                case FIBU.WAC:
                case FIBU.INTEGRA:
                    {
                        string retOne = "";
                        // Here the prefix is spelled "Kanzlei:" and, as above, carries nMandNr.
                        // When neither number is above 0, the single entry is "" rather than the
                        // array being empty.
                        if (nKanzlei > 0)
                        {
                            retOne = "Kanzlei:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
                        }
                        else if (nMandNr > 0)
                        {
                            retOne = "MANDANTEN:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
                        }
                        retValue.Add(retOne);
                    }

                    break;
                case FIBU.ADATA:
                    // With nMandNr 0 or less, ADATA adds nothing and the array is empty. Example:
                    // 42 gives "MANDANTEN:00000042:AUSGANGSRECHNUNGEN" and
                    // "MANDANTEN:00000042:EINGANGSRECHNUNGEN".
                    if (nMandNr > 0)
                    {
                        retValue.Add("MANDANTEN:" + nMandNr.ToString("00000000") + ":AUSGANGSRECHNUNGEN");
                        retValue.Add("MANDANTEN:" + nMandNr.ToString("00000000") + ":EINGANGSRECHNUNGEN");
                    }

                    break;
            }
            return retValue.ToArray();
        }
    }
}
