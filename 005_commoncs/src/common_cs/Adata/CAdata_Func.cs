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
    /// Mandant work decoupled from ADATA (the mode the programs offer for that case); the code
    /// lists and cost centres of ADATA come back as empty tables for the same reason. The account
    /// values of a posting (GetAdataKontoWerteExt) come from the native library commonVALLERA.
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

        public static DSAdataErfassung.SADataTable GetAdataSATable() { return new DSAdataErfassung().SA; }
        public static DSAdataErfassung.BKZDataTable GetBKZTable() { return new DSAdataErfassung().BKZ; }
        public static DSAdataErfassung.ZKZDataTable GetZKZTable() { return new DSAdataErfassung().ZKZ; }
        public static DSAdataErfassung.RADataTable GetRATable() { return new DSAdataErfassung().RA; }
        public static DSAdataErfassung.WKZDataTable GetWKZTable() { return new DSAdataErfassung().WKZ; }
        public static DSAdataErfassung.MWDataTable GetMWKrediTable() { return new DSAdataErfassung().MW; }
        public static DSAdataErfassung.MWDataTable GetMWDebiTable() { return new DSAdataErfassung().MW; }
        public static DSAdataErfassung.KSTDataTable GetAdataKstTable(string sDSN, int nBetriebNr, int? nMandNr) { return new DSAdataErfassung().KST; }
        public static DSAdataErfassung.KTRDataTable GetAdataKTRTable(string sDSN, int nBetriebNr, int? nMandNr) { return new DSAdataErfassung().KTR; }
    }
}
