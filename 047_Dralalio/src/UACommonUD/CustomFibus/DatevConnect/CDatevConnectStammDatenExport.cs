/*
 * Serves DATEV Connect master data through the IStammDatenExportV4 interface, using a
 * DatevConnectApiClientController and its StammDatenOperator for every fetch and every
 * account-number conversion. The list methods fetch debtor, creditor or general-ledger accounts
 * and return them as number/description pairs. As a side effect, each list method replaces the
 * matching instance cache. The info methods search only that cache, so the list call has to come
 * first, or every output keeps its default. Found records are flattened into out parameters: null
 * strings become empty ones, and two shared static helpers pick the bank and communication
 * entries. For creditors, a per-mandant flag decides where the customer number comes from; it is
 * read from the controller's mandant context and refreshed only when the mandant number changes.
 */
using DatevConnectApiClient.Controller;
using DatevConnectApiClient.Management;
using DatevConnectApiClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement;

namespace Dralalio.UACommonUD.CustomFibus.DatevConnect
{
    /// <summary>
    /// The account caches and the mandant flag live on the instance, so a list call and the lookups
    /// that depend on it must go to the same object.
    /// </summary>
    public class CDatevConnectStammDatenExport : IStammDatenExportV4
    {
        #region private variables
        /// <summary>
        /// Set once by the constructor and never reassigned; every fetch, every ID conversion and
        /// the mandant context come through it.
        /// </summary>
        private DatevConnectApiClientController _DatevApiController = null;
        /// <summary>
        /// MandantNr seen at the last flag refresh; the starting value of -1 makes the first
        /// Refresh_LFR_NR_EQ_KTO_NR call read the flag.
        /// </summary>
        private int _bMandantByLastUse = -1;
        /// <summary>
        /// DATEVConnect liefert bei aktiviertem Mandanten-Flag "Kontonummerngleich debitor/kreditor-Nr." die Nr als Kontonummer
        /// _nLFR_NR_EQ_KTO_NR: 0: oder ???: Export liefert Nr = Kos-Nr, 1: Export liefert Nr = Kontonummer_ohne_Dop
        /// </summary>
        private int _nLFR_NR_EQ_KTO_NR = -1;
        /// <summary>
        /// These caches are handed as out to GetKontosAsIntern, which replaces them.
        /// Every lookup reads whatever the last List call left here.
        /// </summary>
        List<Debitor> _listDatevDebitors = new List<Debitor>();
        List<Creditor> _listDatevCreditors = new List<Creditor>();
        /// <summary>
        /// Filled by both GetSachkontoList and GetSachkontoListExt, so either one prepares
        /// GetSachkontoInfo and GetSachkontoExt.
        /// </summary>
        List<GeneralLedgerAccount> _listDatevSachkontos = new List<GeneralLedgerAccount>();
        #endregion

        #region methods
        /// <summary>
        /// Nachschauen, ob sich der Mandant geändert hat, dann DATEVConnect-Mandant-Flag abfragen
        /// </summary>
        private void Refresh_LFR_NR_EQ_KTO_NR()
        {
            // The flag is read again only when the mandant number differs from the one cached;
            // repeated creditor lookups for the same mandant reuse _nLFR_NR_EQ_KTO_NR.
            if (_DatevApiController.MandContext.Data.MandantNr != _bMandantByLastUse)
            {
                // Any flag value other than 1 is treated as 0. For example, a mandant flag of 2
                // still yields 0, so the business partner number is used.
                _nLFR_NR_EQ_KTO_NR = (_DatevApiController.MandContext.Data.LFR_NR_EQ_KTO_NR == 1) ? 1 : 0;
                // Stored after the flag, so the next call with the same MandantNr skips the
                // re-read.
                _bMandantByLastUse = _DatevApiController.MandContext.Data.MandantNr;
            }
        }

        /// <summary>Konstruktur</summary>
        /// <param name="usedDatevApiController">der aktuell verwendete DatevApiController</param>
        public CDatevConnectStammDatenExport(DatevConnectApiClientController usedDatevApiController)
        {
            // No null check here; a null controller only surfaces at the first method that uses
            // it.
            _DatevApiController = usedDatevApiController;
        }

        /// <summary>liefert einen DATEVConnectApiController</summary>
        /// <returns>den aktuell von dieser Instanz verwendeten Controller</returns>
        /// <remarks>Testversuch, um sich evtl. die ganze Schnittstellenunterscheidung zu sparen</remarks>
        public DatevConnectApiClientController DatevApiController
        { get { return _DatevApiController; } }
        #endregion

        #region IStammDatenExportV4 Members
        /// <summary>
        /// gibt die Debitor-Stammdaten aus Datev zurück
        /// </summary>
        public void GetDebitorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2, out string sSTRASSE, out string sPLZ_AN, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2, out string sLKZ)
        {
            #region try
            try
            {
                Debitor datevKreditor = null;
                // Searches only the debtor cache filled by GetDebitorList. The DATEV account ID is
                // rebuilt from nNR for each cached entry it is compared with, and it is converted
                // with Convert.ToInt32. A number that is not in the cache yields null, and the
                // method then returns only defaults.
                datevKreditor = _listDatevDebitors.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevKtoID(nNR))).FirstOrDefault();

                #region Variablen vorbelegen
                // Every out parameter is assigned before any branch, so a missed lookup still
                // returns empty strings and zeros instead of leaving outputs unassigned.
                sBEZEICHNUNG = "";
                sU_ST_ID = "";
                sSTEUERNR = "";
                sKOST_1 = "";
                sKOST_2 = "";
                sKOST_WERT = "";
                sBANKKONTO = "";
                sBLZ = "";
                sIBAN = "";
                sBANKKONTO2 = "";
                sBLZ2 = "";
                sIBAN2 = "";
                sSTRASSE = "";
                sPLZ_AN = "";
                sORT = "";
                sLAND = "";
                sPOSTFACH = "";
                sTEL1 = "";
                sTEL2 = "";
                sEMAIL = "";
                sFAX = "";
                nUKNR = 0;
                sKUNDENNR = "";
                sFIRMENBEZ = "";
                sBIC1 = "";
                sBIC2 = "";
                sLKZ = "";
                #endregion

                // All fields below are filled only for a found debtor. sKOST_1, sKOST_2,
                // sKOST_WERT and nUKNR stay empty or zero in every path.
                if (datevKreditor != null)
                {
                    sBEZEICHNUNG = (datevKreditor.ShortName == null) ? "" : datevKreditor.ShortName;
                    // Joins country code and number, treating either null part as empty. For
                    // example, "DE" and "123456789" give "DE123456789"; a null code with "123"
                    // gives "123".
                    sU_ST_ID = ((datevKreditor.EuVatIdCountryCode == null) ? "" : datevKreditor.EuVatIdCountryCode) + ((datevKreditor.EuVatIdNumber == null) ? "" : datevKreditor.EuVatIdNumber);
                    if (datevKreditor.AccountingInformation != null)
                    { sSTEUERNR = (datevKreditor.AccountingInformation.TaxNumber == null) ? "" : datevKreditor.AccountingInformation.TaxNumber; }
                    sKOST_1 = "";
                    sKOST_2 = "";
                    sKOST_WERT = "";
                    // The helper decides which bank becomes the first connection and which becomes
                    // the second; a null or empty Banks list leaves all eight outputs empty.
                    GetDatevBankverbindingValues(out sBANKKONTO, out sBLZ, out sBANKKONTO2, out sBLZ2, out sIBAN, out sIBAN2, out sBIC1, out sBIC2, datevKreditor.Banks);
                    if (datevKreditor.Addresses != null)
                    {
                        // Only the first address is used; further addresses are ignored, and an
                        // empty list leaves the address outputs empty.
                        if (datevKreditor.Addresses.Count > 0)
                        {
                            sSTRASSE = (datevKreditor.Addresses[0].Street == null) ? "" : datevKreditor.Addresses[0].Street;
                            sPLZ_AN = (datevKreditor.Addresses[0].PostalCode == null) ? "" : datevKreditor.Addresses[0].PostalCode;
                            sORT = (datevKreditor.Addresses[0].City == null) ? "" : datevKreditor.Addresses[0].City;
                            sLAND = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;
                            // sLKZ receives the same country code as sLAND; this overload differs
                            // from the int-postcode overload by this output and by keeping the
                            // postcode as text.
                            sLKZ = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;

                            sPOSTFACH = (datevKreditor.Addresses[0].PostOfficeBox == null) ? "" : datevKreditor.Addresses[0].PostOfficeBox;
                        }
                    }
                    // Phone, fax and e-mail are chosen by the shared helper according to
                    // main-usage markers and content ordering.
                    GetDatevCommunicationValues(out sTEL1, out sTEL2, out sFAX, out sEMAIL, datevKreditor.Communications);
                    // Debtors always take the business partner number; unlike the creditor
                    // overloads, the mandant flag is not consulted here.
                    sKUNDENNR = (datevKreditor.BusinessPartnerNumber == null) ? "" : datevKreditor.BusinessPartnerNumber;
                    if (datevKreditor.LegalPerson != null)
                    {
                        sFIRMENBEZ = (datevKreditor.LegalPerson.LegalName == null) ? "" : datevKreditor.LegalPerson.LegalName;
                    }
                    else
                    {
                        sFIRMENBEZ = "";
                    }
                }
            }
            catch
            {
                // Rethrows the original exception unchanged, so callers see the stack trace of the
                // failing call.
                throw;
            }
            #endregion
        }

        /// <summary>
        /// gibt die Debitor-Stammdaten aus Datev zurück
        /// </summary>
        public void GetDebitorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2, out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2)
        {
            #region try
            try
            {
                Debitor datevKreditor = null;
                // Same cache lookup as the string-postcode overload; both read whatever the last
                // GetDebitorList call left in the debtor cache.
                datevKreditor = _listDatevDebitors.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevKtoID(nNR))).FirstOrDefault();

                #region Variablen vorbelegen
                sBEZEICHNUNG = "";
                sU_ST_ID = "";
                sSTEUERNR = "";
                sKOST_1 = "";
                sKOST_2 = "";
                sKOST_WERT = "";
                sBANKKONTO = "";
                sBLZ = "";
                sIBAN = "";
                sBANKKONTO2 = "";
                sBLZ2 = "";
                sIBAN2 = "";
                sSTRASSE = "";
                nPLZ = 0;
                sORT = "";
                sLAND = "";
                sPOSTFACH = "";
                sTEL1 = "";
                sTEL2 = "";
                sEMAIL = "";
                sFAX = "";
                nUKNR = 0;
                sKUNDENNR = "";
                sFIRMENBEZ = "";
                sBIC1 = "";
                sBIC2 = "";
                #endregion

                if (datevKreditor != null)
                {
                    sBEZEICHNUNG = (datevKreditor.ShortName == null) ? "" : datevKreditor.ShortName;
                    sU_ST_ID = ((datevKreditor.EuVatIdCountryCode == null) ? "" : datevKreditor.EuVatIdCountryCode) + ((datevKreditor.EuVatIdNumber == null) ? "" : datevKreditor.EuVatIdNumber);
                    if (datevKreditor.AccountingInformation != null)
                    { sSTEUERNR = (datevKreditor.AccountingInformation.TaxNumber == null) ? "" : datevKreditor.AccountingInformation.TaxNumber; }
                    sKOST_1 = "";
                    sKOST_2 = "";
                    sKOST_WERT = "";
                    GetDatevBankverbindingValues(out sBANKKONTO, out sBLZ, out sBANKKONTO2, out sBLZ2, out sIBAN, out sIBAN2, out sBIC1, out sBIC2, datevKreditor.Banks);
                    if (datevKreditor.Addresses != null)
                    {
                        if (datevKreditor.Addresses.Count > 0)
                        {
                            sSTRASSE = (datevKreditor.Addresses[0].Street == null) ? "" : datevKreditor.Addresses[0].Street;
                            // The postcode is parsed into an int. A null or non-numeric value such
                            // as "D-12345" leaves 0, and "01234" becomes 1234, so leading zeros
                            // are lost.
                            int i = 0;
                            int.TryParse(datevKreditor.Addresses[0].PostalCode, out i);
                            nPLZ = i;
                            sORT = (datevKreditor.Addresses[0].City == null) ? "" : datevKreditor.Addresses[0].City;
                            sLAND = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;

                            sPOSTFACH = (datevKreditor.Addresses[0].PostOfficeBox == null) ? "" : datevKreditor.Addresses[0].PostOfficeBox;
                        }
                    }
                    // Communication values use the same helper and rules as the other debtor
                    // overload.
                    GetDatevCommunicationValues(out sTEL1, out sTEL2, out sFAX, out sEMAIL, datevKreditor.Communications);
                    // As in the other debtor overload, the business partner number is used without
                    // checking the mandant flag.
                    sKUNDENNR = (datevKreditor.BusinessPartnerNumber == null) ? "" : datevKreditor.BusinessPartnerNumber;
                    if (datevKreditor.LegalPerson != null)
                    {
                        sFIRMENBEZ = (datevKreditor.LegalPerson.LegalName == null) ? "" : datevKreditor.LegalPerson.LegalName;
                    }
                    else
                    {
                        sFIRMENBEZ = "";
                    }
                }
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Debitor-Konten aus Datev bestimmen
        /// </summary>
        public CCustomKonto[] GetDebitorList(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            List<CCustomKonto> indexList = new List<CCustomKonto>();

            #region try
            try
            {
                var listUAKontos = new Dictionary<long, string>();
                // The out argument replaces _listDatevDebitors whatever ret reports, so even a
                // failed fetch resets the cache that GetDebitorInfo searches.
                StringArrayResult ret = _DatevApiController.StammDatenOperator.GetKontosAsIntern(out listUAKontos, out _listDatevDebitors);
                // A null Error means success; each returned key/value pair becomes one
                // CCustomKonto with number and description.
                if (ret.Error is null)
                {
                    foreach (KeyValuePair<long, string> kto in listUAKontos)
                    {
                        CCustomKonto sk = new CCustomKonto();
                        sk.nNr = kto.Key;
                        sk.sBeschreibung = kto.Value;

                        indexList.Add(sk);
                    }

                    return indexList.ToArray();
                }
                else
                {
                    // On an error, an empty array is returned rather than an exception, so callers
                    // cannot tell a failure from a mandant without debtors.
                    return indexList.ToArray();
                }
            }
            catch
            {
                throw;
            }
            #endregion 
        }

        /// <summary>
        /// Kostenstellen-Liste anhand vom WirtschaftsJahr übergeben
        /// als UDKostenstelle Info - Object
        /// </summary>
        public UDKostenStelleInfo[] GetKostenstellenList(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            List<UDKostenStelleInfo> udKostenStellen = new List<UDKostenStelleInfo>();

            #region try
            try
            {
                // Both cost-centre queries use the controller's current WirtschaftsJahr, not one
                // passed in by the caller.
                var wirtschaftsJahr = _DatevApiController.WirtschaftsJahr;

                #region KOST 1
                Dictionary<string, string> kost1Entries = new Dictionary<string, string>();
                Dictionary<string, string> kost2Entries = new Dictionary<string, string>();
                // Both kinds are fetched before either result is checked; each kind is added only
                // if its own call reports no error, so one failing kind does not suppress the
                // other.
                StringArrayResult returnKST1 = _DatevApiController.StammDatenOperator.GetKostenstellenAsIntern(wirtschaftsJahr, KostenStellenArt.KOST1, out kost1Entries);
                StringArrayResult returnKST2 = _DatevApiController.StammDatenOperator.GetKostenstellenAsIntern(wirtschaftsJahr, KostenStellenArt.KOST2, out kost2Entries);
                // KOST1 entries are added before KOST2, so the returned array lists all KOST1
                // entries first.
                if (returnKST1.Error is null)
                {
                    if (kost1Entries.Count > 0)
                    {
                        foreach (var kst1 in kost1Entries)
                        {
                            UDKostenStelleInfo udKST = new UDKostenStelleInfo();
                            udKST.Art = CUDKostenStelle.KStArt.KOST1;
                            udKST.Beschreibung = kst1.Value;
                            // Leading zeros are stripped from the key. For example, "00420"
                            // becomes "420"; an all-zero key becomes an empty string.
                            udKST.Kostenstelle = kst1.Key.TrimStart('0');
                            udKostenStellen.Add(udKST);
                        }
                    }
                }
                #endregion
                #region KOST 2
                // Checked independently of KOST1, so a KOST1 error still lets KOST2 entries
                // through.
                if (returnKST2.Error is null)
                {
                    if (kost2Entries.Count > 0)
                    {
                        foreach (var kst2 in kost2Entries)
                        {
                            UDKostenStelleInfo udKST = new UDKostenStelleInfo();
                            udKST.Art = CUDKostenStelle.KStArt.KOST2;
                            udKST.Beschreibung = kst2.Value;
                            udKST.Kostenstelle = kst2.Key.TrimStart('0');
                            udKostenStellen.Add(udKST);
                        }
                    }
                }
                #endregion
                // Returns an empty array when both calls fail or return nothing.
                return udKostenStellen.ToArray();
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// gibt die Kreditor-Stammdaten aus Datev zurück
        /// </summary>
        public void GetKreditorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2, out string sSTRASSE, out string sPLZ_AN, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2, out string sLKZ)
        {
            #region try
            try
            {
                Creditor datevKreditor = null;
                // Searches only the creditor cache filled by GetKreditorList, using the same ID
                // conversion as the debtor lookup.
                datevKreditor = _listDatevCreditors.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevKtoID(nNR))).FirstOrDefault();

                #region Variablen vorbelegen
                sBEZEICHNUNG = "";
                sU_ST_ID = "";
                sSTEUERNR = "";
                sKOST_1 = "";
                sKOST_2 = "";
                sKOST_WERT = "";
                sBANKKONTO = "";
                sBLZ = "";
                sIBAN = "";
                sBANKKONTO2 = "";
                sBLZ2 = "";
                sIBAN2 = "";
                sSTRASSE = "";
                sPLZ_AN = "";
                sORT = "";
                sLAND = "";
                sPOSTFACH = "";
                sTEL1 = "";
                sTEL2 = "";
                sEMAIL = "";
                sFAX = "";
                nUKNR = 0;
                sKUNDENNR = "";
                sFIRMENBEZ = "";
                sBIC1 = "";
                sBIC2 = "";
                sLKZ = "";
                #endregion

                if (datevKreditor != null)
                {
                    sBEZEICHNUNG = (datevKreditor.ShortName == null) ? "" : datevKreditor.ShortName;
                    sU_ST_ID = ((datevKreditor.EuVatIdCountryCode == null) ? "" : datevKreditor.EuVatIdCountryCode) + ((datevKreditor.EuVatIdNumber == null) ? "" : datevKreditor.EuVatIdNumber);
                    if (datevKreditor.AccountingInformation != null)
                    { sSTEUERNR = (datevKreditor.AccountingInformation.TaxNumber == null) ? "" : datevKreditor.AccountingInformation.TaxNumber; }
                    sKOST_1 = "";
                    sKOST_2 = "";
                    sKOST_WERT = "";
                    GetDatevBankverbindingValues(out sBANKKONTO, out sBLZ, out sBANKKONTO2, out sBLZ2, out sIBAN, out sIBAN2, out sBIC1, out sBIC2, datevKreditor.Banks);
                    if (datevKreditor.Addresses != null)
                    {
                        if (datevKreditor.Addresses.Count > 0)
                        {
                            sSTRASSE = (datevKreditor.Addresses[0].Street == null) ? "" : datevKreditor.Addresses[0].Street;
                            sPLZ_AN = (datevKreditor.Addresses[0].PostalCode == null) ? "" : datevKreditor.Addresses[0].PostalCode;
                            sORT = (datevKreditor.Addresses[0].City == null) ? "" : datevKreditor.Addresses[0].City;
                            sLAND = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;
                            sLKZ = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;

                            sPOSTFACH = (datevKreditor.Addresses[0].PostOfficeBox == null) ? "" : datevKreditor.Addresses[0].PostOfficeBox;
                        }
                    }
                    GetDatevCommunicationValues(out sTEL1, out sTEL2, out sFAX, out sEMAIL, datevKreditor.Communications);
                    // Re-reads the mandant flag only if the mandant changed since the last
                    // creditor lookup. It runs after the other fields are filled, and only for a
                    // found creditor.
                    Refresh_LFR_NR_EQ_KTO_NR();
                    // With flag 1, the customer number is derived from the DATEV AccountNumber via
                    // BuildKtoFromAccountNr and converted to text. Otherwise the business partner
                    // number is used, with null mapped to an empty string.
                    if (_nLFR_NR_EQ_KTO_NR == 1)
                        sKUNDENNR = _DatevApiController.StammDatenOperator.BuildKtoFromAccountNr(Convert.ToInt32(datevKreditor.AccountNumber)).ToString();
                    else
                        sKUNDENNR = (datevKreditor.BusinessPartnerNumber == null) ? "" : datevKreditor.BusinessPartnerNumber;

                    if (datevKreditor.LegalPerson != null)
                    {
                        sFIRMENBEZ = (datevKreditor.LegalPerson.LegalName == null) ? "" : datevKreditor.LegalPerson.LegalName;
                    }
                    else
                    {
                        sFIRMENBEZ = "";
                    }
                }
            }
            catch
            {
                // Rethrows unchanged, so conversion or controller errors reach the caller as they
                // were raised.
                throw;
            }
            #endregion
        }

        /// <summary>
        /// gibt die Kreditor-Stammdaten aus Datev zurück
        /// </summary>
        public void GetKreditorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2, out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2)
        {
            #region try
            try
            {
                Creditor datevKreditor = null;
                // Same creditor cache lookup as the other overload; both depend on a prior
                // GetKreditorList call.
                datevKreditor = _listDatevCreditors.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevKtoID(nNR))).FirstOrDefault();

                #region Variablen vorbelegen
                sBEZEICHNUNG = "";
                sU_ST_ID = "";
                sSTEUERNR = "";
                sKOST_1 = "";
                sKOST_2 = "";
                sKOST_WERT = "";
                sBANKKONTO = "";
                sBLZ = "";
                sIBAN = "";
                sBANKKONTO2 = "";
                sBLZ2 = "";
                sIBAN2 = "";
                sSTRASSE = "";
                nPLZ = 0;
                sORT = "";
                sLAND = "";
                sPOSTFACH = "";
                sTEL1 = "";
                sTEL2 = "";
                sEMAIL = "";
                sFAX = "";
                nUKNR = 0;
                sKUNDENNR = "";
                sFIRMENBEZ = "";
                sBIC1 = "";
                sBIC2 = "";
                #endregion

                if (datevKreditor != null)
                {
                    sBEZEICHNUNG = (datevKreditor.ShortName == null) ? "" : datevKreditor.ShortName;
                    sU_ST_ID = ((datevKreditor.EuVatIdCountryCode == null) ? "" : datevKreditor.EuVatIdCountryCode) + ((datevKreditor.EuVatIdNumber == null) ? "" : datevKreditor.EuVatIdNumber);
                    if (datevKreditor.AccountingInformation != null)
                    { sSTEUERNR = (datevKreditor.AccountingInformation.TaxNumber == null) ? "" : datevKreditor.AccountingInformation.TaxNumber; }
                    sKOST_1 = "";
                    sKOST_2 = "";
                    sKOST_WERT = "";
                    GetDatevBankverbindingValues(out sBANKKONTO, out sBLZ, out sBANKKONTO2, out sBLZ2, out sIBAN, out sIBAN2, out sBIC1, out sBIC2, datevKreditor.Banks);
                    if (datevKreditor.Addresses != null)
                    {
                        if (datevKreditor.Addresses.Count > 0)
                        {
                            sSTRASSE = (datevKreditor.Addresses[0].Street == null) ? "" : datevKreditor.Addresses[0].Street;
                            int i = 0;
                            // The same parsing rule as the debtor int overload applies:
                            // non-numeric or null postcodes give 0, and leading zeros are dropped.
                            int.TryParse(datevKreditor.Addresses[0].PostalCode, out i);
                            nPLZ = i;
                            sORT = (datevKreditor.Addresses[0].City == null) ? "" : datevKreditor.Addresses[0].City;
                            sLAND = (datevKreditor.Addresses[0].CountryCode == null) ? "" : datevKreditor.Addresses[0].CountryCode;

                            sPOSTFACH = (datevKreditor.Addresses[0].PostOfficeBox == null) ? "" : datevKreditor.Addresses[0].PostOfficeBox;
                        }
                    }
                    GetDatevCommunicationValues(out sTEL1, out sTEL2, out sFAX, out sEMAIL, datevKreditor.Communications);
                    // The flag check and the customer-number choice match the string-postcode
                    // creditor overload.
                    Refresh_LFR_NR_EQ_KTO_NR();
                    if (_nLFR_NR_EQ_KTO_NR == 1)
                        sKUNDENNR = _DatevApiController.StammDatenOperator.BuildKtoFromAccountNr(Convert.ToInt32(datevKreditor.AccountNumber)).ToString();
                    else
                        sKUNDENNR = (datevKreditor.BusinessPartnerNumber == null) ? "" : datevKreditor.BusinessPartnerNumber;

                    if (datevKreditor.LegalPerson != null)
                    {
                        sFIRMENBEZ = (datevKreditor.LegalPerson.LegalName == null) ? "" : datevKreditor.LegalPerson.LegalName;
                    }
                    else
                    {
                        sFIRMENBEZ = "";
                    }
                }
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// gibt die Datevbanken der betreffenden Kreditorstammdaten zurück
        /// </summary>
        private static void GetDatevBankverbindingValues(out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2, out string sBIC1, out string sBIC2, List<DatevBank> lDtvBanks)
        {
            #region Variablen vorbelegen
            sBANKKONTO = "";
            sBLZ = "";
            sBANKKONTO2 = "";
            sBLZ2 = "";
            sIBAN = "";
            sIBAN2 = "";
            sBIC1 = "";
            sBIC2 = "";
            #endregion

            if (lDtvBanks != null)
            {
                if (lDtvBanks.Count > 0)
                {
                    // Bank der mit IsBusinessPartnerBank = true ist, kommt auf Position 1
                    DatevBank first = lDtvBanks.FirstOrDefault(f => f.IsBusinessPartnerBank == true);
                    // The Id of the business partner bank is kept only so that this bank can be
                    // left out of the remaining list.
                    string sBpbUid = (first != null) ? first.Id : "";
                    // The remaining banks are sorted by BusinessPartnerBankPosition. For example,
                    // A (position 2), B (flagged) and C (position 0) give first = B and rest = [C,
                    // A], so the second connection is C.
                    List<DatevBank> lDtvBanksRest = lDtvBanks.Where(f => f.Id != sBpbUid).OrderBy(f => f.BusinessPartnerBankPosition).ToList<DatevBank>();
                    // With a flagged bank, that bank fills the first outputs and the
                    // lowest-positioned other bank fills the second outputs.
                    if (first != null)
                    {
                        sBANKKONTO = (first.BankAccountNumber == null) ? "" : first.BankAccountNumber;
                        sBLZ = (first.BankCode == null) ? "" : first.BankCode;
                        sIBAN = (first.Iban == null) ? "" : first.Iban;
                        sBIC1 = (first.Bic == null) ? "" : first.Bic;

                        // A single flagged bank with no others leaves the second connection empty.
                        if (lDtvBanksRest.Count > 0)
                        {
                            sBANKKONTO2 = (lDtvBanksRest[0].BankAccountNumber == null) ? "" : lDtvBanksRest[0].BankAccountNumber;
                            sBLZ2 = (lDtvBanksRest[0].BankCode == null) ? "" : lDtvBanksRest[0].BankCode;
                            sIBAN2 = (lDtvBanksRest[0].Iban == null) ? "" : lDtvBanksRest[0].Iban;
                            sBIC2 = (lDtvBanksRest[0].Bic == null) ? "" : lDtvBanksRest[0].Bic;
                        }
                    }
                    else
                    {
                        // Without a flagged bank, the two lowest positions fill the first and
                        // second connection in that order.
                        if (lDtvBanksRest.Count > 0)
                        {
                            sBANKKONTO = (lDtvBanksRest[0].BankAccountNumber == null) ? "" : lDtvBanksRest[0].BankAccountNumber;
                            sBLZ = (lDtvBanksRest[0].BankCode == null) ? "" : lDtvBanksRest[0].BankCode;
                            sIBAN = (lDtvBanksRest[0].Iban == null) ? "" : lDtvBanksRest[0].Iban;
                            sBIC1 = (lDtvBanksRest[0].Bic == null) ? "" : lDtvBanksRest[0].Bic;

                            // A lone unflagged bank fills only the first connection.
                            if (lDtvBanksRest.Count > 1)
                            {
                                sBANKKONTO2 = (lDtvBanksRest[1].BankAccountNumber == null) ? "" : lDtvBanksRest[1].BankAccountNumber;
                                sBLZ2 = (lDtvBanksRest[1].BankCode == null) ? "" : lDtvBanksRest[1].BankCode;
                                sIBAN2 = (lDtvBanksRest[1].Iban == null) ? "" : lDtvBanksRest[1].Iban;
                                sBIC2 = (lDtvBanksRest[1].Bic == null) ? "" : lDtvBanksRest[1].Bic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>The value DATEV sends for a communication type (its EnumMember value, e.g. "phone").</summary>
        private static string WireName(CommunicationTypeEnum type)
        {
            // Looks up the enum field by name via reflection and reads its EnumMemberAttribute.
            var member = typeof(CommunicationTypeEnum).GetField(type.ToString()).GetCustomAttributes(typeof(System.Runtime.Serialization.EnumMemberAttribute), false);
            // Falls back to the enum name itself when the field has no EnumMember attribute. The
            // reflection runs again for each element a filter tests.
            return member.Length > 0 ? ((System.Runtime.Serialization.EnumMemberAttribute)member[0]).Value : type.ToString();
        }

        /// <summary>
        /// gibt Persönliche Kommunikationen der betreffenden Kreditorstammdaten zurück
        /// </summary>
        private static void GetDatevCommunicationValues(out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, List<DatevCommunication> lDtvCommuniction)
        {
            #region Variablen vorbelegen
            sTEL1 = "";
            sTEL2 = "";
            sFAX = "";
            sEMAIL = "";
            #endregion

            if (lDtvCommuniction != null)
            {
                // CommunicationType carries the wire value of the type ("phone", "fax", "email"),
                // which WireName reads from the enum's EnumMember attribute.
                int nPhones = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Phone)).Count();
                // Without any phone entries both phone outputs stay empty, and the method goes
                // straight to fax.
                if (nPhones > 0)
                {
                    // The first phone marked as main usage type becomes sTEL1.
                    DatevCommunication datevTel1 = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Phone) && a.CommunicationUsageType.IsMainCommunicationUsageType == true).FirstOrDefault();
                    if (datevTel1 != null)
                    {
                        sTEL1 = (datevTel1.CommunicationDataContent == null) ? "" : datevTel1.CommunicationDataContent;
                        // A second phone is searched for only when more than one phone exists.
                        if (nPhones > 1)
                        {
                            // The second phone is preferably one marked as main management phone
                            // with a different Id than sTEL1's entry.
                            DatevCommunication datevTel2 = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Phone) && a.CommunicationUsageType.IsMainManagementPhone == true && a.Id != datevTel1.Id).FirstOrDefault();
                            if (datevTel2 != null)
                                sTEL2 = (datevTel2.CommunicationDataContent == null) ? "" : datevTel2.CommunicationDataContent;
                            else
                            {
                                // Otherwise it is the remaining phone whose content sorts first.
                                // For example, with "0301" as TEL1 and others "089…" and "040…",
                                // "040…" is chosen.
                                datevTel2 = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Phone) && a.Id != datevTel1.Id).OrderBy(b => b.CommunicationDataContent).FirstOrDefault();
                                if (datevTel2 != null)
                                    sTEL2 = (datevTel2.CommunicationDataContent == null) ? "" : datevTel2.CommunicationDataContent;
                            }
                        }
                    }
                    else
                    {
                        // No phone is marked main, so all phones are sorted by content, and the
                        // first two become sTEL1 and sTEL2. Index 0 exists because nPhones was
                        // greater than 0.
                        List<DatevCommunication> dtlList = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Phone)).OrderBy(b => b.CommunicationDataContent).ToList<DatevCommunication>();
                        // A null content gives an empty string here, the same as in the other
                        // branches.
                        sTEL1 = dtlList[0].CommunicationDataContent != null ? dtlList[0].CommunicationDataContent.ToString() : "";
                        if (dtlList.Count > 1)
                            sTEL2 = dtlList[1].CommunicationDataContent != null ? dtlList[1].CommunicationDataContent.ToString() : "";
                    }
                }
                // The fax uses main usage type first and falls back to the fax whose content sorts
                // first; with no fax entry, sFAX stays empty.
                DatevCommunication datevFax = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Fax) && a.CommunicationUsageType.IsMainCommunicationUsageType == true).FirstOrDefault();

                if (datevFax != null)
                    sFAX = (datevFax.CommunicationDataContent != null) ? datevFax.CommunicationDataContent.ToString() : "";
                else
                {
                    // The fallback covers faxes of which none is marked as main usage type.
                    datevFax = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.Fax)).OrderBy(b => b.CommunicationDataContent).FirstOrDefault();
                    if (datevFax != null)
                        sFAX = (datevFax.CommunicationDataContent != null) ? datevFax.CommunicationDataContent.ToString() : "";
                }

                // The e-mail follows the same rule as the fax: the main one first, otherwise the
                // one whose content sorts first.
                DatevCommunication datevEMail = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.ElectronicMail) && a.CommunicationUsageType.IsMainCommunicationUsageType == true).FirstOrDefault();
                if (datevEMail != null)
                    sEMAIL = (datevEMail.CommunicationDataContent != null) ? datevEMail.CommunicationDataContent.ToString() : "";
                else
                {
                    // With no e-mail entries at all, datevEMail stays null and sEMAIL keeps its
                    // empty default.
                    datevEMail = lDtvCommuniction.Where(a => a.CommunicationType == WireName(CommunicationTypeEnum.ElectronicMail)).OrderBy(b => b.CommunicationDataContent).FirstOrDefault();
                    if (datevEMail != null)
                        sEMAIL = (datevEMail.CommunicationDataContent != null) ? datevEMail.CommunicationDataContent.ToString() : "";
                }
            }
        }

        /// <summary>
        /// Kreditor-Konten aus Datev bestimmen
        /// </summary>
        public CCustomKonto[] GetKreditorList(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            #region try
            try
            {
                List<CCustomKonto> listSk = new List<CCustomKonto>();

                var listUAKontos = new Dictionary<long, string>();
                // The out argument replaces _listDatevCreditors even when ret reports an error, so
                // later GetKreditorInfo calls search whatever was returned.
                StringArrayResult ret = _DatevApiController.StammDatenOperator.GetKontosAsIntern(out listUAKontos, out _listDatevCreditors);
                if (ret.Error is null)
                {
                    foreach (KeyValuePair<long, string> kto in listUAKontos)
                    {
                        CCustomKonto sk = new CCustomKonto();
                        sk.nNr = kto.Key;
                        sk.sBeschreibung = kto.Value;

                        listSk.Add(sk);
                    }
                }

                // An error yields an empty array, not an exception.
                return listSk.ToArray();
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// nicht angeforderte Funktionalität / unrequested functionality
        /// </summary>
        public CExtSachkonto GetSachkontoExt(int nMandNr, int nKanzleiNr, int nBetriebNr, long nNummer)
        {
            #region try
            try
            {
                // Reads the general-ledger cache that the last GetSachkontoList or
                // GetSachkontoListExt call left behind.
                if (_listDatevSachkontos != null)
                {
                    if (_listDatevSachkontos.Count > 0)
                    {
                        #region CExtSachkonto anlegen
                        CExtSachkonto extKonto = null;
                        #endregion
                        GeneralLedgerAccount GLAccount = null;

                        // The general-ledger ID is built with BuildDatevSKToID rather than the
                        // debtor/creditor BuildDatevKtoID, then converted with Convert.ToInt32 for
                        // each cached entry it is compared with.
                        GLAccount = _listDatevSachkontos.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevSKToID(nNummer))).FirstOrDefault();
                        if (GLAccount != null)
                        {
                            extKonto = new CExtSachkonto(nNummer, GLAccount.Caption);
                        }
                        // Returns null when no cached account matches; otherwise the result
                        // carries the caller's nNummer and the DATEV Caption.
                        return extKonto;
                    }
                    else
                    {
                        // An empty cache, for example before any Sachkonto list call, also gives
                        // null.
                        return null;
                    }
                }
            }
            catch
            {
                throw;
            }
            // Reached only when the cache field is null.
            return null;
            #endregion
        }

        /// <summary>
        /// Sachkontoinformationen anhand der übergebenen Nummer holen
        /// </summary>
        public void GetSachkontoInfo(long nNumber, out string sBeschreibung)
        {
            #region try
            try
            {
                // Assigned first, so the out parameter is set on every path, including an empty or
                // missing cache.
                sBeschreibung = "";
                if (_listDatevSachkontos != null)
                {
                    if (_listDatevSachkontos.Count > 0)
                    {
                        GeneralLedgerAccount GLAccount = null;

                        // Same ID conversion and cache as GetSachkontoExt; a missing account
                        // leaves sBeschreibung empty.
                        GLAccount = _listDatevSachkontos.Where(item => item.AccountNumber == Convert.ToInt32(_DatevApiController.StammDatenOperator.BuildDatevSKToID(nNumber))).FirstOrDefault();

                        if (GLAccount != null)
                        {
                            sBeschreibung = GLAccount.Caption;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// Sachkontenliste der Sachkonten des Mandanten aus Datev bestimmen.
        /// </summary>
        public CCustomKonto[] GetSachkontoList(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            #region try
            try
            {
                List<CCustomKonto> listSk = new List<CCustomKonto>();

                var listUAKontos = new Dictionary<long, string>();
                // Replaces _listDatevSachkontos through the out argument regardless of the result,
                // which prepares GetSachkontoInfo and GetSachkontoExt.
                StringArrayResult ret = _DatevApiController.StammDatenOperator.GetKontosAsIntern(out listUAKontos, out _listDatevSachkontos);
                if (ret.Error is null)
                {
                    foreach (KeyValuePair<long, string> kto in listUAKontos)
                    {
                        CCustomKonto sk = new CCustomKonto();
                        sk.nNr = kto.Key;
                        sk.sBeschreibung = kto.Value;

                        listSk.Add(sk);
                    }
                }

                return listSk.ToArray();
            }
            catch
            {
                throw;
            }
            #endregion
        }

        /// <summary>
        /// nicht angeforderte Funktionalität / unrequested functionality
        /// </summary>
        public CExtSachkonto[] GetSachkontoListExt(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            #region try
            try
            {
                List<CExtSachkonto> listExSk = new List<CExtSachkonto>();

                var listUAKontos = new Dictionary<long, string>();
                // Refills the same general-ledger cache as GetSachkontoList, so calling either one
                // prepares the Sachkonto lookups.
                StringArrayResult ret = _DatevApiController.StammDatenOperator.GetKontosAsIntern(out listUAKontos, out _listDatevSachkontos);
                if (ret.Error is null)
                {
                    foreach (KeyValuePair<long, string> kto in listUAKontos)
                    {
                        // Each number/description pair becomes one CExtSachkonto; on an error, the
                        // returned array is empty.
                        CExtSachkonto exsk = new CExtSachkonto(kto.Key, kto.Value);
                        listExSk.Add(exsk);
                    }
                }

                return listExSk.ToArray();
            }
            catch
            {
                throw;
            }
            #endregion
        }

        #endregion
    }
}
