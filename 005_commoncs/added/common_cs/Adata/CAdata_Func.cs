using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using System.Text;
using Dralalio.DB;
using Dralalio.Context;

namespace common_cs.Adata
{
    /// <summary>
    /// Access to the ADATA accounting system (external Fibu) over its ODBC data sources: the
    /// global DSN of the installation and the DSN of each Mandant. The tables inside the ADATA
    /// database (Mandanten, Betriebe) are not described in the snapshot; MandantExistInGlobal and
    /// GetAdataBetriebe therefore cannot look into them and report NOT_OK, which makes the
    /// Mandant work decoupled from ADATA (the mode the programs offer for that case); the VAT keys
    /// and cost centres of ADATA come back as empty tables for the same reason. The code lists of
    /// the entry mask (SA, BKZ, ZKZ, RA, WKZ) hold the codes the ADATA booking export
    /// (CExportAdataBW) writes for them. The account values of a posting (GetAdataKontoWerteExt)
    /// come from the native library commonVALLERA.
    /// </summary>
    public static class CAdata_Func
    {
        public enum Status
        {
            OK = 0,
            NO_ERROR = 1,
            NOT_OK = 2,
            NOT_FOUND_ENTRY = 3,
            ERROR = 4,
            CONNECTION_ERROR = 5,
            OP_OBJH_OP_INDX2 = 6,
            OP_OBJH_OP_INDX = 7,
            MODUS_OBJH = 8
        }

        private static bool CanOpen(string sConn)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sConn))
                {
                    con.Open();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Connection string of the global ADATA DSN ([ADATA] of the configuration); NOT_FOUND_ENTRY
        /// when no global DSN is active, CONNECTION_ERROR when bCheckConnection and it cannot be opened.
        /// </summary>
        public static Status GetAdataGlobalDSN(string sConnStrUD, bool bCheckConnection, out string sGlobalDSN, bool bSilent)
        {
            sGlobalDSN = null;
            try
            {
                CAdataContext ctx = new CAdataContext(L1.CHelpFunctions.GetUnidesIniPath(), L1.CHelpFunctions.GetSNIniPath(), sConnStrUD);
                if (!ctx.GlobalDSN_IsActiv)
                    return Status.NOT_FOUND_ENTRY;
                sGlobalDSN = CAdataContext.GetStringFromSecureString(ctx.GetConnStr());
                if (string.IsNullOrEmpty(sGlobalDSN))
                    return Status.NOT_FOUND_ENTRY;
                if (bCheckConnection && !CanOpen(sGlobalDSN))
                    return Status.CONNECTION_ERROR;
                return Status.OK;
            }
            catch
            {
                return Status.ERROR;
            }
        }

        /// <summary>Builds the connection string of a Mandant DSN and checks that it opens.</summary>
        public static Status CheckAdataMandantenDSN(string sDSN, string sPwd, ref string sConnStr, bool bSilent)
        {
            if (string.IsNullOrWhiteSpace(sDSN))
                return Status.NOT_FOUND_ENTRY;
            OdbcConnectionStringBuilder b = new OdbcConnectionStringBuilder { Dsn = sDSN };
            if (!string.IsNullOrEmpty(sPwd))
                b["PWD"] = sPwd;
            sConnStr = b.ConnectionString;
            return CanOpen(sConnStr) ? Status.OK : Status.NOT_OK;
        }

        /// <summary>OK when the Mandant has its own ADATA DSN in MANDANTEN, else NOT_FOUND_ENTRY.</summary>
        public static Status HasAdataMandantenDSN(int nMandNr, string sConnStrUD)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sConnStrUD))
                {
                    con.Open();
                    OdbcCommand cmd = new OdbcCommand("select DSN from MANDANTEN where MANDANTENNR=?", con);
                    cmd.Parameters.AddWithValue("", nMandNr);
                    object o = cmd.ExecuteScalar();
                    return (o == null || o == DBNull.Value || string.IsNullOrWhiteSpace(o.ToString())) ? Status.NOT_FOUND_ENTRY : Status.OK;
                }
            }
            catch
            {
                return Status.ERROR;
            }
        }

        /// <summary>Whether the Mandant exists in the global ADATA database (not readable here: NOT_OK).</summary>
        public static Status MandantExistInGlobal(string sGlobalDSN, int nMandNr)
        {
            return CanOpen(sGlobalDSN) ? Status.NOT_OK : Status.CONNECTION_ERROR;
        }

        /// <summary>Betriebe of the Mandant in ADATA (not readable here: the list stays empty, NOT_OK).</summary>
        public static Status GetAdataBetriebe(string sDSN, int nMandNr, bool bGlobalDSN, ref List<int> lstBetriebNr)
        {
            if (lstBetriebNr == null)
                lstBetriebNr = new List<int>();
            return CanOpen(sDSN) ? Status.NOT_OK : Status.CONNECTION_ERROR;
        }

        /// <summary>Default values of an ADATA account (VAT key, currency, bank, terms, suggested contra account).</summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "GetAdataKontoWerteExt")]
        public static extern int GetAdataKontoWerteExt(int nSA, long nKonto, StringBuilder sbMw1MwstKz, StringBuilder sbWKZ, StringBuilder sbBLZ,
                                                       StringBuilder sbBankkonto, StringBuilder sbZKZ, StringBuilder sbNT, StringBuilder sbSKTage,
                                                       StringBuilder sbSKProzent, StringBuilder sbGKonto);

        /// <summary>Booking types: SA 1 books on a debtor, 2 on a creditor account (CExportAdataBW eKreditor).</summary>
        public static DSAdataErfassung.SADataTable GetAdataSATable()
        {
            DSAdataErfassung.SADataTable dt = new DSAdataErfassung().SA;
            AddCodes(dt, 1, "Debitor", "Kreditor");
            return dt;
        }

        /// <summary>
        /// Document codes 0..8 as the export writes them: odd codes and 0 an invoice, even codes a
        /// credit note; 3/4 cancel (storno), 5/6 carry forward (vortrag), 7/8 both.
        /// </summary>
        public static DSAdataErfassung.BKZDataTable GetBKZTable()
        {
            DSAdataErfassung.BKZDataTable dt = new DSAdataErfassung().BKZ;
            AddCodes(dt, 0, "Rechnung", "Rechnung", "Gutschrift", "Rechnung Storno", "Gutschrift Storno",
                "Rechnung Vortrag", "Gutschrift Vortrag", "Rechnung Vortrag Storno", "Gutschrift Vortrag Storno");
            return dt;
        }

        /// <summary>Payment media 0..4 (CExportAdataBW zahlungsTraeger).</summary>
        public static DSAdataErfassung.ZKZDataTable GetZKZTable()
        {
            DSAdataErfassung.ZKZDataTable dt = new DSAdataErfassung().ZKZ;
            AddCodes(dt, 0, "Standard", "Scheck", "Ueberweisung", "manuell", "Lastschrift");
            return dt;
        }

        /// <summary>Invoice kinds 1..4 (CExportAdataBW eKontenArten).</summary>
        public static DSAdataErfassung.RADataTable GetRATable()
        {
            DSAdataErfassung.RADataTable dt = new DSAdataErfassung().RA;
            AddCodes(dt, 1, "Eingangsrechnung", "Ausgangsrechnung", "Abschlagsrechnung", "Schlussrechnung");
            return dt;
        }

        /// <summary>Currencies: euro, the one the export writes without a currency element.</summary>
        public static DSAdataErfassung.WKZDataTable GetWKZTable()
        {
            DSAdataErfassung.WKZDataTable dt = new DSAdataErfassung().WKZ;
            dt.Rows.Add("EUR", "Euro");
            return dt;
        }

        // Rows Nr/Value with the numbers nFirst, nFirst + 1, ... for the given texts.
        private static void AddCodes(System.Data.DataTable dt, int nFirst, params string[] values)
        {
            for (int i = 0; i < values.Length; i++)
                dt.Rows.Add((nFirst + i).ToString(), values[i]);
        }

        public static DSAdataErfassung.MWDataTable GetMWKrediTable() { return new DSAdataErfassung().MW; }
        public static DSAdataErfassung.MWDataTable GetMWDebiTable() { return new DSAdataErfassung().MW; }
        public static DSAdataErfassung.KSTDataTable GetAdataKstTable(string sDSN, int nBetriebNr, int? nMandNr) { return new DSAdataErfassung().KST; }
        public static DSAdataErfassung.KTRDataTable GetAdataKTRTable(string sDSN, int nBetriebNr, int? nMandNr) { return new DSAdataErfassung().KTR; }
    }
}
