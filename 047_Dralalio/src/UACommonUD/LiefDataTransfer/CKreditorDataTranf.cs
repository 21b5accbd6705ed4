/*
 * Finds supplier accounts in LIEFERANTEN by VAT ID, checks whether other matching suppliers exist,
 * and copies booking defaults, company data and rule sets from one supplier account to another.
 * Both queries join MANDANTENRECHTE on client, Fibu and Kanzlei and filter by the current user's
 * Kuerzel, so only rows that user has rights to count. When the user's MBF is above zero they also
 * narrow to the current client's BetriebNr, Kanzlei and MandantNr. Account data is loaded and
 * saved through the injected IExternFibu's Konten, while rules go through Mask. The three
 * ApplyKreditorData overloads differ only in how they obtain the target account and all end in the
 * third one.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Fibu;
using Dralalio.Context;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.LiefDataTransfer
{
    /// <summary>
    /// Holds the system, user and client contexts plus the external Fibu, all set once in the
    /// constructor and read by every method.
    /// </summary>
    public class CKreditorDataTranf
    {
        private CSystemContext _SystemContext;
        private CUserContext _UserContext;
        private CMandantContext _MandContext;
        private IExternFibu _ExternFibu = null;

        public CKreditorDataTranf(CSystemContext systemContext, CUserContext userContext, CMandantContext mandContext, IExternFibu iFibu)
        {
            _ExternFibu = iFibu;
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandContext = mandContext;
        }

        /// <summary>
        /// Returns the accounts whose U_ST_ID equals sUstID with SA 2. The result is null if any
        /// exception occurs and an empty list if nothing matches.
        /// </summary>
        public List<CPersonenkonto> GetKreditors(string sUstID)
        {
            // Used only as the SA filter in the SQL; the enum value passed on later is read back
            // from each row's SA column.
            const int KontoTypLieferant = 2;

            string strLstCmd = string.Empty;

            // With MBF above zero only the current client's rows are searched; otherwise every
            // client the user's Kuerzel has rights to in the current Fibu.
            if (_UserContext.Data.UsrInfo.MBF > 0)
            {
                // Context values are formatted into the text, while the two ? markers are
                // positional ODBC parameters filled below in order: Kuerzel first, then VAT ID.
                strLstCmd = string.Format(@"
select LIEFERANTEN.MANDNR, LIEFERANTEN.NR, LIEFERANTEN.KANZLEI,
    LIEFERANTEN.BETRIEBNR, LIEFERANTEN.SA 
from LIEFERANTEN inner join MANDANTENRECHTE on 
    (LIEFERANTEN.MANDNR=MANDANTENRECHTE.MANDANT and LIEFERANTEN.FIBU=MANDANTENRECHTE.FIBU 
    AND MANDANTENRECHTE.KANZLEI = LIEFERANTEN.KANZLEI) 
where LIEFERANTEN.BETRIEBNR={0} AND LIEFERANTEN.KANZLEI={1} AND LIEFERANTEN.MANDNR={2} AND MANDANTENRECHTE.FIBU = {3} AND MANDANTENRECHTE.KUERZEL = ? AND U_ST_ID=? AND SA={4}",
_MandContext.Data.GlbBetriebNr, _MandContext.Data.Kanzlei, _MandContext.Data.MandantNr, (int)_SystemContext.Data.Fibu, KontoTypLieferant);
            }
            else
            {
                strLstCmd = string.Format(@"
select LIEFERANTEN.MANDNR, LIEFERANTEN.NR, LIEFERANTEN.KANZLEI,
    LIEFERANTEN.BETRIEBNR, LIEFERANTEN.SA 
from LIEFERANTEN inner join MANDANTENRECHTE on 
    (LIEFERANTEN.MANDNR=MANDANTENRECHTE.MANDANT and LIEFERANTEN.FIBU=MANDANTENRECHTE.FIBU 
    AND MANDANTENRECHTE.KANZLEI = LIEFERANTEN.KANZLEI) 
where MANDANTENRECHTE.FIBU = {0}
    AND MANDANTENRECHTE.KUERZEL = ? AND U_ST_ID=? AND SA={1}",
(int)_SystemContext.Data.Fibu, KontoTypLieferant);
            }

            List<CPersonenkonto> list = new List<CPersonenkonto>();
            try
            {
                OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();

                OdbcCommand cmd = new OdbcCommand(strLstCmd, conn);
                // ODBC binds by position, so these two AddWithValue calls must stay in the order
                // of the ? markers. A null Kuerzel or VAT ID is compared as an empty string rather
                // than as NULL.
                cmd.Parameters.AddWithValue("@KUERZEL", _UserContext.Data.StrKuerzel ?? string.Empty);
                cmd.Parameters.AddWithValue("@U_ST_ID", sUstID ?? string.Empty);
                OdbcDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    // The selected row supplies only the key, and the account itself is loaded
                    // from the external Fibu together with the current Fibu value.
                    CPersonenkonto kto = _ExternFibu.Konten.GetPersonenkonto(
                        Convert.ToInt64(rd["NR"]),
                        (UAManagement.CAbgleich.KontoTyp)Convert.ToInt32(rd["SA"]),
                        Convert.ToInt32(rd["MANDNR"]),
                        Convert.ToInt32(rd["KANZLEI"]),
                        Convert.ToInt32(rd["BETRIEBNR"]),
                        (int)_SystemContext.Data.Fibu);
                    // Rows for which the external Fibu returns no account are skipped, so the list
                    // can be shorter than the row count.
                    if (kto != null)
                        list.Add(kto);
                }
                rd.Close();
                conn.Close();
            }
            catch (Exception)
            {
                // Callers can tell failure (null) apart from no match (empty list).
                list = null;
            }
            return list;
        }
        
        /// <summary>
        /// True if a visible supplier with the same VAT ID exists other than the one account
        /// identified by the current client plus iExcludeKontoNr. Any exception leaves the result
        /// false.
        /// </summary>
        public bool KreditorExist(string sUstID, long iExcludeKontoNr)
        {
            const int KontoTypLieferant = 2;
            bool bRetVal = false;

            string strLstCmd = string.Empty;
            try
            {
                if (_UserContext.Data.UsrInfo.MBF > 0)
                {
                    strLstCmd = string.Format(@"
select count(*)
from LIEFERANTEN inner join MANDANTENRECHTE on 
    (LIEFERANTEN.MANDNR=MANDANTENRECHTE.MANDANT and LIEFERANTEN.FIBU=MANDANTENRECHTE.FIBU 
    AND MANDANTENRECHTE.KANZLEI = LIEFERANTEN.KANZLEI) 
where LIEFERANTEN.BETRIEBNR={0} AND LIEFERANTEN.KANZLEI={1} AND LIEFERANTEN.MANDNR={2} AND MANDANTENRECHTE.FIBU = {3} AND MANDANTENRECHTE.KUERZEL = ? AND U_ST_ID=? AND SA={4}",
_MandContext.Data.GlbBetriebNr, _MandContext.Data.Kanzlei, _MandContext.Data.MandantNr, (int)_SystemContext.Data.Fibu, KontoTypLieferant);
                }
                else
                {
                    strLstCmd = string.Format(@"
select count(*)
from LIEFERANTEN inner join MANDANTENRECHTE on 
    (LIEFERANTEN.MANDNR=MANDANTENRECHTE.MANDANT and LIEFERANTEN.FIBU=MANDANTENRECHTE.FIBU 
    AND MANDANTENRECHTE.KANZLEI = LIEFERANTEN.KANZLEI) 
where MANDANTENRECHTE.FIBU = {0}
    AND MANDANTENRECHTE.KUERZEL = ? AND U_ST_ID=? AND SA={1}",
(int)_SystemContext.Data.Fibu, KontoTypLieferant);
                }
                // A row is dropped only when all four key parts match. For example, account 70001
                // in the current client is excluded, but 70001 under another Kanzlei still counts.
                // The clause is appended after the SA filter, so it is ANDed with the rest.
                strLstCmd += string.Format(" AND (LIEFERANTEN.BETRIEBNR<>{0} OR LIEFERANTEN.KANZLEI<>{1} OR LIEFERANTEN.MANDNR<>{2} OR LIEFERANTEN.NR<>{3})",
                    _MandContext.Data.GlbBetriebNr, _MandContext.Data.Kanzlei, _MandContext.Data.MandantNr, iExcludeKontoNr);

                OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();

                OdbcCommand cmd = new OdbcCommand(strLstCmd, conn);
                cmd.Parameters.AddWithValue("@KUERZEL", _UserContext.Data.StrKuerzel ?? string.Empty);
                cmd.Parameters.AddWithValue("@U_ST_ID", sUstID ?? string.Empty);

                // count(*) yields one value. Parsing its string form works whatever numeric type
                // the driver returns.
                object res = cmd.ExecuteScalar();
                conn.Close();

                // A null scalar leaves the result false.
                if (res != null)
                    bRetVal = int.Parse(res.ToString()) > 0;
            }
            catch
            {
            }
            return bRetVal;
        }

        /// <summary>
        /// Loads a supplier by its full key, using the current Fibu.
        /// </summary>
        public CPersonenkonto GetKreditor(long nNr, int nMandNr, int nKanzei, int betriebNr)
        {
            return _ExternFibu.Konten.GetPersonenkonto(nNr, UAManagement.CAbgleich.KontoTyp.Kreditor, nMandNr, nKanzei, betriebNr, (int)_SystemContext.Data.Fibu);
        }

        /// <summary>
        /// Targets an account with the source's number in the current client's MandantNr, Kanzlei
        /// and GlbBetriebNr, built new here rather than loaded.
        /// </summary>
        public bool ApplyKreditorData(CPersonenkonto sourcePersKonto, bool bApplyBuchungsvorschlag, bool bApplyUnternehmensInfo, bool bApplyRules)
        {
            CPersonenkonto targetPersKonto = new CPersonenkonto(sourcePersKonto.Nr, UAManagement.CAbgleich.KontoTyp.Kreditor, _MandContext.Data.MandantNr, _MandContext.Data.Kanzlei, _MandContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu);
            return this.ApplyKreditorData(sourcePersKonto, targetPersKonto, bApplyBuchungsvorschlag, bApplyUnternehmensInfo, bApplyRules);
        }

        public bool ApplyKreditorData(CPersonenkonto sourcePersKonto, long iTargetKontoNr, bool bApplyBuchungsvorschlag, bool bApplyUnternehmensInfo, bool bApplyRules)
        {
            // The target is looked up by number and account type only, without the client key used
            // elsewhere.
            CPersonenkonto targetPersKonto = _ExternFibu.Konten.GetPersonenkonto(iTargetKontoNr,
                UAManagement.CAbgleich.KontoTyp.Kreditor);

            return this.ApplyKreditorData(sourcePersKonto, targetPersKonto, bApplyBuchungsvorschlag, bApplyUnternehmensInfo, bApplyRules);
        }

        /// <summary>
        /// Each flag selects a group of fields to copy, but Edit runs even when both are false.
        /// Returns true only when Edit returns 0, and the rule copy has no effect on the return
        /// value.
        /// </summary>
        public bool ApplyKreditorData(CPersonenkonto sourcePersKonto, CPersonenkonto targetPersKonto, bool bApplyBuchungsvorschlag, bool bApplyUnternehmensInfo, bool bApplyRules)
        {
            if (bApplyBuchungsvorschlag)
            {
                targetPersKonto.StandardKontierung.BU = sourcePersKonto.StandardKontierung.BU;
                targetPersKonto.StandardKontierung.Kost_1 = sourcePersKonto.StandardKontierung.Kost_1;
                targetPersKonto.StandardKontierung.Kost_2 = sourcePersKonto.StandardKontierung.Kost_2;
                targetPersKonto.StandardKontierung.KTR = sourcePersKonto.StandardKontierung.KTR;
                targetPersKonto.StandardKontierung.Nr = sourcePersKonto.StandardKontierung.Nr;
                targetPersKonto.StandardKontierung.StrBeschreibung = sourcePersKonto.StandardKontierung.StrBeschreibung;
                // A null text is stored as an empty string, while the other defaults are copied as
                // they are.
                targetPersKonto.StandardKontierung.Text = (sourcePersKonto.StandardKontierung.Text ?? "");

                // The target's booking proposal is replaced only if the source has at least one
                // item; otherwise the target keeps its own.
                if (sourcePersKonto.BuchungsVorschlag != null
                    && sourcePersKonto.BuchungsVorschlag.Items != null
                    && sourcePersKonto.BuchungsVorschlag.Items.Length > 0)
                {
                    // The copy gets its own UID, 32 uppercase hex digits from the "N" format, and
                    // each item goes through Clone() rather than sharing the source array.
                    targetPersKonto.BuchungsVorschlag = new SysBuVorschlagInfos();
                    targetPersKonto.BuchungsVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();
                    targetPersKonto.BuchungsVorschlag.Items = sourcePersKonto.BuchungsVorschlag.Items.Select(
                        info => info.Clone()).ToArray();
                }
            }

            if (bApplyUnternehmensInfo)
            {
                // Copies form, tax, bank, contact and address fields one by one; fields not listed
                // keep the target's values.
                targetPersKonto.FORMULAR = sourcePersKonto.FORMULAR;

                targetPersKonto.U_ST_ID = sourcePersKonto.U_ST_ID;
                targetPersKonto.STEUERNR = sourcePersKonto.STEUERNR;

                targetPersKonto.KOST_WERT = sourcePersKonto.KOST_WERT;
                targetPersKonto.NZT = sourcePersKonto.NZT;
                targetPersKonto.ZKZ = sourcePersKonto.ZKZ;
                targetPersKonto.SP = sourcePersKonto.SP;
                targetPersKonto.ST = sourcePersKonto.ST;
                targetPersKonto.MKZ = sourcePersKonto.MKZ;

                targetPersKonto.BANKKONTO = sourcePersKonto.BANKKONTO;
                targetPersKonto.BLZ = sourcePersKonto.BLZ;
                targetPersKonto.BANKKONTO2 = sourcePersKonto.BANKKONTO2;
                targetPersKonto.BLZ2 = sourcePersKonto.BLZ2;
                targetPersKonto.IBAN = sourcePersKonto.IBAN;
                targetPersKonto.IBAN2 = sourcePersKonto.IBAN2;

                targetPersKonto.Kontakt = sourcePersKonto.Kontakt;
                targetPersKonto.KundenNr = sourcePersKonto.KundenNr;

                targetPersKonto.FirmenBez = sourcePersKonto.FirmenBez;
                targetPersKonto.MND_NAME = sourcePersKonto.MND_NAME;
                targetPersKonto.MND_STRASSE = sourcePersKonto.MND_STRASSE;
                targetPersKonto.MND_PLZ = sourcePersKonto.MND_PLZ;
                targetPersKonto.MND_ORT = sourcePersKonto.MND_ORT;
                targetPersKonto.MND_POSTFACH = sourcePersKonto.MND_POSTFACH;
                targetPersKonto.MND_13B = sourcePersKonto.MND_13B;
                targetPersKonto.MND_RNR_MUSTER = sourcePersKonto.MND_RNR_MUSTER;
                targetPersKonto.MND_EU = sourcePersKonto.MND_EU;
                targetPersKonto.Bezeichung = sourcePersKonto.Bezeichung;
                targetPersKonto.MINUS_GUTSCHRIFT = sourcePersKonto.MINUS_GUTSCHRIFT;
            }

            // The account is saved before rules are handled, so a failed Edit does not stop the
            // rule copy.
            int iSaveResult = _ExternFibu.Konten.Edit(targetPersKonto);

            // Regelwerk hier behandeln
            if (bApplyRules)
            {
                // Only the target mask is loaded with the lock flag set, since it is the one
                // written back.
                var targetMask = LoadMaskFromPersonenKonto(targetPersKonto, true);
                var sourceMask = LoadMaskFromPersonenKonto(sourcePersKonto, false);

                sourceMask.LoadRulesFromDB(_SystemContext.Data.DBContext.ConnStrUD);
                // The target's rules are replaced as a whole by clones of the source's. Rules are
                // saved before the mask itself.
                targetMask.Rules = sourceMask.CloneAllRules(false);
                targetMask.SaveRulesToDB(_SystemContext.Data.DBContext.ConnStrUD);
                targetMask.SaveMaskToDB(_SystemContext.Data.DBContext.ConnStrUD, _UserContext.Data.StrKuerzel, false);
            }

            return (iSaveResult == 0);
        }

        /// <summary>
        /// Builds the mask key from the account's own MandNr, Kanzlei, Nr and BetriebsNr, with the
        /// current user's Kuerzel and Fibu.
        /// </summary>
        Mask LoadMaskFromPersonenKonto(CPersonenkonto persKonto, bool bLock)
        {
            return Mask.LoadOrCreateKreditorMaskRechnungen(_SystemContext.Data.DBContext.ConnStrUD, _UserContext.Data.StrKuerzel, persKonto.MandNr, persKonto.Kanzlei, persKonto.Nr, persKonto.BetriebsNr, _SystemContext.Data.Fibu, bLock);
        }
    }
}
