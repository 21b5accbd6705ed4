/*
 * Turns an electronic invoice file (XRechnung UBL or CII, or ZUGFeRD) into booking and document
 * index data, and offers static helpers to show, check and tabulate such invoices. ExtracktData
 * normalises the file with XR2HTML.Normiere and deserialises the result into the invoice model. It
 * then resolves a creditor or debtor account over one ODBC connection, fills a SysBuMainIndex and
 * a SysDocIndex through overridable Set_* hooks, builds split rows in a UDDocSplitCollection, and
 * saves everything through a CapIndexCollection. SaveIndex4PositionsView repeats the normalisation
 * in a temporary folder and stores header and line data once per document. GetAsDecimal and
 * GetAsDouble are the shared amount parsers, and GetBookingCoreData4View is the common reader
 * behind the plausibility checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;

using System.IO;
using System.Linq;
using System.Text;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD.XRechnungSemanticModel;
using Dralalio.UACommonUD.XMLConverter;

namespace Dralalio.UACommonUD.XRechnung
{
    /// <summary>
    /// Base implementation of IXRechnungIdxExtractorBase. Derived classes change the booking fields
    /// by overriding the virtual Set_* methods and KontoBezogeneFelderSetzen, several of which are
    /// empty here, while ExtracktData fixes the order in which they are called.
    /// </summary>
    public class XRechnungIdxExtractorBase : IXRechnungIdxExtractorBase
    {
        /// <summary>
        /// Supplies the sync directory, the UD connection string, the current culture and the Fibu
        /// kind used by ExtracktData, SaveIndex4PositionsView and the parsing helpers.
        /// </summary>
        protected UAManagement.Context.CBaseSystemContext _baseSystemContext;
        /// <summary>
        /// Mandate, office and company numbers handed unchanged to the account lookups, the
        /// proposal queries and SetBuText, so all of them work in the same client scope.
        /// </summary>
        protected int _nMandNr, _nKanzlei, _nBetriebNr;
        /// <summary>
        /// When true, ExtracktData builds split rows from invoice lines, allowances, charges and
        /// the VAT breakdown. When false, no split rows are built and only the main and document
        /// indexes are filled.
        /// </summary>
        protected bool _bSplitSupport;

        const int _SH_TOGGLE = -1;

        #region CONSTRUCTOR
        /// <summary>
        /// Only stores the values. No connection is opened and no file is touched until a method
        /// runs.
        /// </summary>
        public XRechnungIdxExtractorBase(UAManagement.Context.CBaseSystemContext baseSystemContext, int nMandNr, int nKanzlei, int nBetriebNr, bool bSplitSupport)
        {
            _baseSystemContext = baseSystemContext;
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _bSplitSupport = bSplitSupport;
        }
        #endregion


        /// <summary>
        /// Indexes one e-invoice file for document docUID. The result is false with an error text
        /// when the file type is not recognised, normalisation fails, an exception occurs while
        /// filling the indexes, or saving fails. A blank or missing path and a missing normalised
        /// file are thrown instead. RgArt is written to SYS_DMS_HEFT.RG_ART before any invoice
        /// content is read.
        /// </summary>
        public virtual UAManagement.BoolResult ExtracktData(string docUID, string sXRechnungXml, UAManagement.Capture.DocContainerArt RgArt = UAManagement.Capture.DocContainerArt.XRECHNUNG)
        {
            // Starts as success, and later steps only downgrade it. A missing seller name adds an
            // Error but leaves Result true, so indexing continues with that note attached.
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult() { Result = true, Error = null };

            // sXRechnungXml is a file path, not XML text. A blank or non-existent path is treated
            // as a calling error and throws instead of returning a result.
            if (string.IsNullOrWhiteSpace(sXRechnungXml))
                throw new ArgumentException("Parameter sXRechnungXml darf nicht null oder string.Empty sein.");
            if (!File.Exists(sXRechnungXml))
                throw new ArgumentException("Parameter sXRechnungXml : Datei existiert nicht.");

            // Erstmal die Xrechnung normieren
            string sNormedFile = "";
            string sErrorText = "";
            // UBL and CII XRechnung files and ZUGFeRD files are normalised here; any other type
            // ends with an error text.
            switch (common_cs.CHelpers.GetXInvoiceType(sXRechnungXml))
            {
                case common_cs.CHelpers.XRECHNUNG_TYPE.XRECHNUNG_UBL:
                case common_cs.CHelpers.XRECHNUNG_TYPE.XRECHNUNG_CROSS_INDUSTRY:
                case common_cs.CHelpers.XRECHNUNG_TYPE.ZUGFERD_FACTUR_CROSS_INDUSTRY:
                    // Normiere writes a normalised copy using the XR folder beneath the DEF_SYNC
                    // directory and returns its path. An empty return becomes the "eingeladen"
                    // error text, while an unrecognised type gets the "erkannt" text.
                    sNormedFile = XR2HTML.Normiere(sXRechnungXml, _baseSystemContext.Dirs.DEF_SYNC + @"\XR");
                    if (String.IsNullOrEmpty(sNormedFile))
                        sErrorText = $@"Die Datei {sXRechnungXml} Konnte nicht als E-Rechnung eingeladen werden.";
                    break;
                default:
                    sErrorText = $@"Die Datei {sXRechnungXml} Konnte nicht als E-Rechnung erkannt werden.";
                    break;
            }
            // Any error text ends the call here, before the capture index is loaded or the
            // database is touched.
            if (!String.IsNullOrEmpty(sErrorText))
            {
                boolResult = new UAManagement.BoolResult() { Result = false, Error = new UAManagement.CManageError(sErrorText) }; ;
                return boolResult;
            }


            // Dann die Indexdaten anlegen
            CapIndexCollection capIndexCollection = new CapIndexCollection(_baseSystemContext, docUID, false, false, true, false, false, true, true, true, false, false, false, false, true, false);
            capIndexCollection.Load();


            // A single connection serves the RG_ART update, the account and proposal lookups,
            // SetBuText and the split ordering. The using block closes it on every exit, including
            // the exception thrown for a missing normalised file.
            using (OdbcConnection con = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();


                // The raw XML, not the normalised copy, is stored as the ZUGFeRD attachment, read
                // as UTF-8, under a fresh 32-character hex GUID. The ZUGFERDXML index field set
                // later refers to this ID.
                string sXmlData = File.ReadAllText(sXRechnungXml, System.Text.Encoding.UTF8);
                capIndexCollection.ZUGFeRD.SetInfoData(new Dralalio.UACommon.ZUGPFeRDIndexInfo()
                {
                    ID = Guid.NewGuid().ToString("N"),
                    XMLFilename = Path.GetFileName(sXRechnungXml),
                    XMLData = sXmlData
                });

                Dralalio.UACommon.SysBuMainIndex sysBuMainIndex = new Dralalio.UACommon.SysBuMainIndex(_baseSystemContext, docUID);
                Dralalio.UACommon.UDDocSplitCollection uDDocSplitCollection = new Dralalio.UACommon.UDDocSplitCollection(_baseSystemContext, docUID);
                Dralalio.UACommon.SysDocIndex sysDocIndex = new Dralalio.UACommon.SysDocIndex(_baseSystemContext, docUID);

                // RGART (Rechnung/Gutschrift) Feld in der SYS_DMS_HEFT updaten
                sysBuMainIndex.Data.RG_ART = (int)RgArt;
                // ODBC binds the unnamed ? placeholders by position, so RG_ART must be added
                // before the document ID.
                using (OdbcCommand com = new OdbcCommand("update SYS_DMS_HEFT set RG_ART = ? where ID = ?", con))
                {
                    com.Parameters.AddWithValue("", sysBuMainIndex.Data.RG_ART);
                    com.Parameters.AddWithValue("", docUID);
                    com.ExecuteNonQuery();
                }



                // RG_ART is already written above when this throws. The exception is outside the
                // try below, so it leaves the method instead of ending up in boolResult.
                if (string.IsNullOrEmpty(sNormedFile) || !File.Exists(sNormedFile))
                {
                    throw new Exception("Unzulässiger Parameter 'sNormedFile'. Der Pfad ist leer oder nicht erreichbar.");
                }


                // Filling only proceeds while boolResult still reports success.
                if (UAManagement.BoolResult.ToBool(boolResult))
                {
                    // leere_zeile takes the result of the mandate check and, when true, sends the
                    // invoice down the debtor path. hsToggle starts at -1 and is flipped further
                    // down to sign every amount written.
                    bool leere_zeile = false;
                    bool bIsGutschrift = false;
                    int hsToggle = -1;
                    uDDocSplitCollection = new Dralalio.UACommon.UDDocSplitCollection(_baseSystemContext, docUID);
                    sysBuMainIndex = new Dralalio.UACommon.SysBuMainIndex(_baseSystemContext, docUID);
                    sysDocIndex = new Dralalio.UACommon.SysDocIndex(_baseSystemContext, docUID);
                    try
                    {
                        // Reopens the connection if its state is anything but Open, so the lookups
                        // below get a usable connection.
                        if (!(con.State == ConnectionState.Open)) con.Open();
                        invoice oInvoice = null;

                        // EXTENDED: ZUGFERD-XML setzen
                        sysDocIndex.SetIndexField("ZUGFERDXML", capIndexCollection.ZUGFeRD.ID);

                        List<TradeTaxType> VAT_BREAKDOWNList = new List<TradeTaxType>();

                        // These lists and the decimal totals carry invoice parts from the oInvoice
                        // block into the split step after it. They stay empty or 0 when the
                        // invoice has no such parts or could not be read.
                        List<VAT_BREAKDOWNType> VatBreakList = new List<VAT_BREAKDOWNType>();
                        List<DOCUMENT_LEVEL_ALLOWANCESType> docLevelAllowances = new List<DOCUMENT_LEVEL_ALLOWANCESType>();
                        List<DOCUMENT_LEVEL_CHARGESType> docLevelCharges = new List<DOCUMENT_LEVEL_CHARGESType>();
                        List<LogisticsServiceChargeType> ServiceChargeList = new List<LogisticsServiceChargeType>();

                        decimal total = 0;
                        decimal totalnetamount = 0;
                        decimal totaldocumentlevelcharges = 0;
                        decimal totaldocumentlevelallowances = 0;
                        decimal invoicetotalvat = 0;

                        // The normalised file is deserialised only when the raw text is non-empty.
                        // A null oInvoice skips all field filling, but the split post-processing
                        // below still runs with empty lists.
                        if (!string.IsNullOrEmpty(sXmlData))
                            oInvoice = UAManagement.Serializer.CXmlSerializer.Deserialize<invoice>(sNormedFile, System.Text.Encoding.UTF8);

                        if (oInvoice != null)
                        {
                            // The seller tax representative's VAT identifier wins. The seller's
                            // own VAT identifier is used only when the representative's is missing
                            // or empty.
                            string sVatID = string.Empty;
                            if (oInvoice.SELLER_TAX_REPRESENTATIVE_PARTY?.Seller_tax_representative_VAT_identifier != null &&
                                !string.IsNullOrEmpty(oInvoice.SELLER_TAX_REPRESENTATIVE_PARTY?.Seller_tax_representative_VAT_identifier.Value))
                            {
                                sVatID = oInvoice.SELLER_TAX_REPRESENTATIVE_PARTY?.Seller_tax_representative_VAT_identifier.Value;
                            }
                            if (string.IsNullOrEmpty(sVatID))
                            {
                                if (oInvoice.SELLER != null && oInvoice.SELLER.Seller_VAT_identifier != null &&
                                    !string.IsNullOrEmpty(oInvoice.SELLER.Seller_VAT_identifier.Value))
                                {
                                    sVatID = oInvoice.SELLER.Seller_VAT_identifier.Value;
                                }
                            }
                            // Tax registration number, passed to the mandate check and to
                            // TryGetKreditor next to the VAT ID.
                            string sTaxID = string.Empty;
                            if (oInvoice.SELLER != null && oInvoice.SELLER.Seller_tax_registration_identifier != null &&
                                !string.IsNullOrEmpty(oInvoice.SELLER.Seller_tax_registration_identifier.Value))
                            {
                                sTaxID = oInvoice.SELLER.Seller_tax_registration_identifier.Value;
                            }

                            // Payment account identifiers of all non-null credit-transfer entries
                            // are collected for TryGetKreditor, and provider identifiers are
                            // collected separately.
                            List<string> kontoListByIBAN = new List<string>();
                            List<string> kontoListByBIC = new List<string>();

                            //  Bankverbindungsdaten besorgen und in einer Liste verstauen
                            if (oInvoice.PAYMENT_INSTRUCTIONS != null && oInvoice.PAYMENT_INSTRUCTIONS.CREDIT_TRANSFER != null && oInvoice.PAYMENT_INSTRUCTIONS.CREDIT_TRANSFER != null)
                            {
                                foreach (var item in oInvoice.PAYMENT_INSTRUCTIONS.CREDIT_TRANSFER)
                                {
                                    if (item != null)
                                    {
                                        if (item.Payment_account_identifier != null && !string.IsNullOrEmpty(item.Payment_account_identifier.Value))
                                            kontoListByIBAN.Add(item.Payment_account_identifier.Value);
                                        if (item.Payment_service_provider_identifier != null && !string.IsNullOrEmpty(item.Payment_service_provider_identifier.Value))
                                            kontoListByBIC.Add(item.Payment_service_provider_identifier.Value);
                                    }
                                }
                            }



                            string sLieferantName = "";
                            // Without a seller name, the message is appended to boolResult.Error,
                            // after a newline and two spaces when an error already exists. Result
                            // stays true, and the later name-based account lookup is skipped.
                            if (oInvoice.SELLER != null && oInvoice.SELLER.Seller_name != null && !string.IsNullOrEmpty(oInvoice.SELLER.Seller_name.Value))
                            {
                                sLieferantName = oInvoice.SELLER.Seller_name.Value.Trim();
                            }
                            else
                            {
                                string sErrorMsg = "Der Name des Verkäufers fehlt!";
                                if (boolResult.Error != null) boolResult.Error.ErrorMsg = boolResult.Error.ErrorMsg + Environment.NewLine + "  " + sErrorMsg;
                                else boolResult.Error = new UAManagement.CManageError(sErrorMsg);
                            }


                            // Side 2 is the creditor side passed to PersonenKonto.GetById,
                            // SetAroByMandant and KontoBezogeneFelderSetzen. The debtor path
                            // switches it to 1.
                            int nKontoSollHaben = 2; // Kreditor
                            UAManagement.Fibu.PersonenKontoInfo personenKonto = null;


                            // The check decides the direction only when it returns no error; a
                            // true Result then selects the debtor path. Any error forces the
                            // creditor path.
                            UAManagement.BoolResult boolCheckResult = CZUGFerd.CheckRechnungsDatenByMandant(_nMandNr, _nKanzlei, _nBetriebNr, (int)_baseSystemContext.ConContext.Fibu, sVatID, sTaxID, con);
                            if (boolCheckResult.Error == null)
                            {
                                leere_zeile = boolCheckResult.Result;
                            }
                            else
                            {
                                leere_zeile = false;
                            }


                            long nFibuKonto = -1;
                            // Creditor path. The VAT ID is put into the document index before
                            // TryGetKreditor, which receives sysDocIndex together with the IBAN
                            // list and the tax number.
                            if (!leere_zeile)
                            {
                                sysDocIndex.SetIndexField(@"U.St.Id", sVatID);
                                nFibuKonto = CZUGFerd.TryGetKreditor(_nMandNr, _nKanzlei, _nBetriebNr, sysDocIndex, kontoListByIBAN, sTaxID, con);

                                // A result of -1 means no creditor was found. The supplier-name
                                // lookup PruefeKonto is then tried, but only when a name was read.
                                if (nFibuKonto == -1 && !string.IsNullOrWhiteSpace(sLieferantName))
                                {
                                    nFibuKonto = Dralalio.UACommon.ZUGPFeRDIndex.PruefeKonto(_nMandNr, _nKanzlei, _nBetriebNr, sLieferantName, con);
                                }
                            }
                            else
                            {
                                // Debtor path. Buyer VAT ID and buyer identifier go to
                                // TryGetDebitorNr first.
                                nKontoSollHaben = 1; // DEBITOR
                                string sBuyerReference = "";
                                string sBuyerID = "";

                                if (!string.IsNullOrEmpty(oInvoice.BUYER?.Buyer_identifier?.Value))
                                {
                                    sBuyerReference = oInvoice.BUYER.Buyer_identifier.Value;
                                }
                                if (!string.IsNullOrEmpty(oInvoice.BUYER?.Buyer_VAT_identifier?.Value))
                                {
                                    sBuyerID = oInvoice.BUYER.Buyer_VAT_identifier.Value;
                                }

                                nFibuKonto = CZUGFerd.TryGetDebitorNr(_nMandNr, _nKanzlei, _nBetriebNr, (int)_baseSystemContext.ConContext.Fibu, sBuyerID, sBuyerReference, con);
                                // über die UST-ID noch weitersuchen...
                                if (!string.IsNullOrEmpty(sBuyerID))
                                {
                                    // From here the buyer's VAT ID, when present, replaces the
                                    // seller's. It is the value later written to U.St.Id and
                                    // UST_ID.
                                    sVatID = sBuyerID;
                                }
                                if (nFibuKonto == -1 && oInvoice.BUYER.BUYER_POSTAL_ADDRESS != null)
                                {
                                    string sAdressLand = string.Empty;
                                    string sAdressOrt = string.Empty;
                                    string sAdressPlz = string.Empty;
                                    string sAdressStrasse = string.Empty;
                                    string sAdressStrasse1 = string.Empty;

                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_city?.Value)) { sAdressOrt = oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_city.Value; }
                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_post_code?.Value)) { sAdressPlz = oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_post_code.Value; }
                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_country_code?.Value)) { sAdressLand = oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_country_code.Value; }

                                    List<string> AdressteilListe = new List<string>();
                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_1?.Value)) { AdressteilListe.Add(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_1.Value.Trim()); }
                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_2?.Value)) { AdressteilListe.Add(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_2.Value.Trim()); }
                                    if (!string.IsNullOrEmpty(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_3?.Value)) { AdressteilListe.Add(oInvoice.BUYER.BUYER_POSTAL_ADDRESS.Buyer_address_line_3.Value.Trim()); }

                                    sAdressStrasse = string.Join(" ", AdressteilListe);

                                    nFibuKonto = CZUGFerd.TryGetDebitorNrByAdress(_nMandNr, _nKanzlei, _nBetriebNr,
                                        (int)_baseSystemContext.ConContext.Fibu, sAdressLand, sAdressOrt, sAdressPlz, sAdressStrasse, sAdressStrasse1, con);
                                }

                            }


                            // -1 means no account was found. personenKonto then stays null, which
                            // skips the Konto field, the posting proposals, the account-based
                            // HEFTNAME and the account defaults on split rows.
                            if (nFibuKonto != -1)
                            {
                                personenKonto = UAManagement.Fibu.PersonenKonto.GetById(_nMandNr, _nKanzlei, (int)_baseSystemContext.ConContext.Fibu, _nBetriebNr, nFibuKonto, nKontoSollHaben, con, true);
                            }

                            // Runs whether or not an account was found, using the side chosen
                            // above.
                            Dralalio.UACommon.ZUGPFeRDIndex.SetAroByMandant(_nMandNr, _nKanzlei, (int)_baseSystemContext.ConContext.Fibu, sysDocIndex, nKontoSollHaben);

                            string _buText = personenKonto?.BEZEICHNUNG;
                            // With an account, its number goes to the Konto index field and to
                            // KONTO, and its default posting values are applied through
                            // KontierungsVorschlagswerteUebernehmen.
                            if (personenKonto != null)
                            {
                                sysDocIndex.SetIndexField("Konto", nFibuKonto.ToString());
                                sysBuMainIndex.Data.KONTO = nFibuKonto;
                                Dralalio.UACommon.ZUGPFeRDIndex.KontierungsVorschlagswerteUebernehmen(_baseSystemContext, sysBuMainIndex, sysDocIndex, personenKonto);
                            }

                            // Written again here so that the buyer VAT ID from the debtor path,
                            // which was never put into the index before, is stored too.
                            if (!string.IsNullOrEmpty(sVatID))
                            {
                                sysDocIndex.SetIndexField(@"U.St.Id", sVatID);
                                sysBuMainIndex.Data.UST_ID = sVatID;
                            }

                            // The invoice number and issue date returned here are reused for the
                            // fallback purpose-of-payment text.
                            string belegNummer = Set_Belegnummer_Field(sysBuMainIndex, sysDocIndex, oInvoice);
                            string belegDatum = Set_Belegdatum_Field(sysBuMainIndex, sysDocIndex, oInvoice);
                            // Type codes 381 and 389 set bIsGutschrift, which only affects the
                            // sign factor hsToggle.
                            if (oInvoice.Invoice_type_code != null && (oInvoice.Invoice_type_code.Value == "381" || oInvoice.Invoice_type_code.Value == "389"))
                            {
                                bIsGutschrift = true;
                            }
                            // Set_BKZ_Field, Set_Eing_Datum_Field and Set_AuftrNr_Field are empty
                            // in this class. Set_Eing_Datum_Field is the one that receives the
                            // open connection.
                            Set_BKZ_Field(sysBuMainIndex, sysDocIndex, oInvoice);
                            Set_Eing_Datum_Field(docUID, con, sysBuMainIndex, sysDocIndex);
                            Set_AuftrNr_Field(sysBuMainIndex, sysDocIndex, oInvoice);
                            Set_Verwendungszweck_Field(sysBuMainIndex, sysDocIndex, belegNummer, belegDatum, oInvoice);
                            // The due date goes to the Fälligkeit field as yyyy-MM-dd text and to
                            // FAELLIGKEIT as a DateTime.
                            if (oInvoice.Payment_due_date != null)
                            {
                                DateTime faelligkeit = Dralalio.UACommon.ZUGPFeRDIndex.GetPaymentDueDate(oInvoice.Payment_due_date.Value);
                                sysDocIndex.SetIndexField("Fälligkeit", faelligkeit.ToString("yyyy-MM-dd"));
                                sysBuMainIndex.Data.FAELLIGKEIT = faelligkeit;
                            }
                            Set_Waehrung_Field(sysBuMainIndex, sysDocIndex, oInvoice);
                            // HEFTNAME is the trimmed account description, or "Beleg" when no
                            // account or no description was found.
                            if (!string.IsNullOrEmpty(_buText))
                            {
                                sysDocIndex.SetIndexField("HEFTNAME", _buText.Trim());
                            }
                            else
                            {
                                sysDocIndex.SetIndexField("HEFTNAME", "Beleg");

                            }

                            //Document_level_allowance_amount
                            if (oInvoice.DOCUMENT_LEVEL_ALLOWANCES != null)
                            {
                                foreach (var item in oInvoice.DOCUMENT_LEVEL_ALLOWANCES)
                                {
                                    if (item.Document_level_allowance_amount != null)
                                    {
                                        docLevelAllowances.Add(item);
                                    }
                                }
                            }

                            //Document_level_charge_amount
                            if (oInvoice.DOCUMENT_LEVEL_CHARGES != null)
                            {
                                foreach (var item in oInvoice.DOCUMENT_LEVEL_CHARGES)
                                {
                                    if (item.Document_level_charge_amount != null)
                                    {
                                        docLevelCharges.Add(item);
                                    }
                                }
                            }

                            // The factor is -1 × (debtor ? -1 : 1) × (credit note ? -1 : 1). A
                            // creditor invoice gives -1, a creditor credit note +1, a debtor
                            // invoice +1 and a debtor credit note -1. The gross amount and every
                            // split amount are multiplied by it.
                            hsToggle = hsToggle * (leere_zeile ? -1 : 1) * (bIsGutschrift ? -1 : 1);

                            // The VAT breakdown and all totals are read only when DOCUMENT_TOTALS
                            // exists. Without it the VAT list stays empty and every total remains
                            // 0.
                            if (oInvoice.DOCUMENT_TOTALS != null)
                            {
                                if (oInvoice.VAT_BREAKDOWN != null)
                                {
                                    foreach (var item in oInvoice.VAT_BREAKDOWN)
                                    {
                                        //Steuerbetrag der MwSt-Gruppe
                                        //Basisbetrag der MwSt-Gruppe

                                        VatBreakList.Add(item);
                                    }
                                }

                                // Set_Umsatz_Field writes the signed gross amount to the indexes
                                // and returns the unsigned gross, which is kept in total.
                                total = Set_Umsatz_Field(sysBuMainIndex, sysDocIndex, hsToggle, oInvoice);

                                if (oInvoice.DOCUMENT_TOTALS.Sum_of_Invoice_line_net_amount != null && !string.IsNullOrEmpty(oInvoice.DOCUMENT_TOTALS.Sum_of_Invoice_line_net_amount.Value))
                                {
                                    totalnetamount = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_Invoice_line_net_amount.Value);
                                }
                                if (oInvoice.DOCUMENT_TOTALS.Sum_of_charges_on_document_level != null && !string.IsNullOrEmpty(oInvoice.DOCUMENT_TOTALS.Sum_of_charges_on_document_level.Value))
                                {
                                    totaldocumentlevelcharges = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_charges_on_document_level.Value);
                                }
                                if (oInvoice.DOCUMENT_TOTALS.Sum_of_allowances_on_document_level != null && !string.IsNullOrEmpty(oInvoice.DOCUMENT_TOTALS.Sum_of_allowances_on_document_level.Value))
                                {
                                    totaldocumentlevelallowances = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_allowances_on_document_level.Value);
                                }
                                if (oInvoice.DOCUMENT_TOTALS.Invoice_total_amount_without_VAT != null && !string.IsNullOrEmpty(oInvoice.DOCUMENT_TOTALS.Invoice_total_amount_without_VAT.Value))
                                {
                                    invoicetotalvat = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_amount_without_VAT.Value);
                                }
                                if (oInvoice.DOCUMENT_TOTALS.Invoice_total_VAT_amount != null && !string.IsNullOrEmpty(oInvoice.DOCUMENT_TOTALS.Invoice_total_VAT_amount.Value))
                                {
                                    invoicetotalvat = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_VAT_amount.Value);
                                }
                            }

                            // Hook for account-dependent fields. It is also called when nFibuKonto
                            // is -1, together with side 1 or 2.
                            KontoBezogeneFelderSetzen(con, sysBuMainIndex, sysDocIndex, nFibuKonto, nKontoSollHaben);

                            // Achtung! Bei ER ohne Splitbelegen OCR werden Indexwerte in u.g. Methode gesetzt, reinfolge ist nicht willkürlich
                            Dralalio.UACommon.ZUGPFeRDIndex.SetBuText(sysBuMainIndex, sysDocIndex, sLieferantName, personenKonto, _nMandNr, _nKanzlei, _nBetriebNr, (int)_baseSystemContext.ConContext.Fibu, con);


                            // One split row is built per non-null invoice line.
                            if (_bSplitSupport)
                            {
                                if (oInvoice.INVOICE_LINE != null)
                                {
                                    foreach (var item in oInvoice.INVOICE_LINE)
                                    {
                                        if (item != null)
                                        {
                                            Dralalio.Common.SplitInfo splitInfo = new Dralalio.Common.SplitInfo();
                                            // Contra account defaults to 0. A non-empty
                                            // KontenVorschlag of the found account supplies contra
                                            // account, cost centres and BU key where these are
                                            // set.
                                            splitInfo.GKONTO = 0;
                                            splitInfo.HEFT_ID = docUID;
                                            if (personenKonto != null && personenKonto.KontenVorschlag != null && !personenKonto.KontenVorschlag.IsEmpty())
                                            {
                                                if (personenKonto.KontenVorschlag.KONTO != 0)
                                                    splitInfo.GKONTO = personenKonto.KontenVorschlag.KONTO;
                                                else
                                                    splitInfo.GKONTO = 0;
                                                if (!string.IsNullOrEmpty(personenKonto.KontenVorschlag.KOST1)) splitInfo.KOST1 = personenKonto.KontenVorschlag.KOST1;
                                                if (!string.IsNullOrEmpty(personenKonto.KontenVorschlag.KOST2)) splitInfo.KOST2 = personenKonto.KontenVorschlag.KOST2;
                                                if (personenKonto.KontenVorschlag.BU != 0) splitInfo.SL_BU = personenKonto.KontenVorschlag.BU.ToString();
                                            }
                                            else
                                                splitInfo.GKONTO = 0;
                                            // Line net amount times hsToggle, with BRUTTO set
                                            // equal to NETTO so the line's tax is not included.
                                            // For example, net "100.00" on a creditor invoice
                                            // (hsToggle -1) gives NETTO and BRUTTO of -100. A
                                            // missing amount gives 0.
                                            if (item.Invoice_line_net_amount != null && !string.IsNullOrEmpty(item.Invoice_line_net_amount.Value))
                                            {
                                                splitInfo.NETTO = GetAsDouble(item.Invoice_line_net_amount.Value) * hsToggle;
                                                splitInfo.BRUTTO = splitInfo.NETTO;
                                            }
                                            else
                                            {
                                                splitInfo.NETTO = 0;
                                                splitInfo.BRUTTO = 0;
                                            }

                                            if (item.LINE_VAT_INFORMATION != null)
                                            {
                                                // Each VAT entry of a line is processed in turn.
                                                // MWST and any proposal fields therefore end with
                                                // the values of the last entry that sets them.
                                                foreach (var LVATItem in item.LINE_VAT_INFORMATION)
                                                {
                                                    //Steuersatz
                                                    if (LVATItem != null && LVATItem.Invoiced_item_VAT_rate != null && !string.IsNullOrEmpty(LVATItem.Invoiced_item_VAT_rate.Value))
                                                    {
                                                        // The VAT rate of this entry goes to MWST. It is
                                                        // compared with the proposal rates below and appears
                                                        // in BUTEXT.
                                                        splitInfo.MWST = GetAsDouble(LVATItem.Invoiced_item_VAT_rate.Value);
                                                    }
                                                    // Proposal settings are fetched from the database
                                                    // once for each VAT entry of each line.
                                                    UAManagement.Fibu.ZUGFeRDVorschlagFelderInfo cVorschlagFeld = CZUGFerd.GetVorschlagFelderInfoById(_nMandNr, _nKanzlei, _nBetriebNr, (int)_baseSystemContext.ConContext.Fibu, con);
                                                    // Account proposals are applied again for every VAT
                                                    // entry. They overwrite a proposal matched for an
                                                    // earlier entry of the same line before the next
                                                    // match is searched.
                                                    if (personenKonto != null)
                                                    {
                                                        if (personenKonto != null && personenKonto.KontenVorschlag != null && !personenKonto.KontenVorschlag.IsEmpty())
                                                        {

                                                            string sBez = string.Empty;
                                                            if (personenKonto.KontenVorschlag.KONTO != 0)
                                                            {
                                                                sBez = "Gegenkonto";

                                                                splitInfo.GKONTO = personenKonto.KontenVorschlag.KONTO;
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(personenKonto.KontenVorschlag.KOST1)) splitInfo.KOST1 = personenKonto.KontenVorschlag.KOST1.ToString();
                                                            if (!string.IsNullOrWhiteSpace(personenKonto.KontenVorschlag.KOST2)) splitInfo.KOST2 = personenKonto.KontenVorschlag.KOST2.ToString();
                                                            if (personenKonto.KontenVorschlag.BU != 0) splitInfo.SL_BU = personenKonto.KontenVorschlag.BU.ToString();
                                                        }
                                                    }
                                                    // Only the first proposal with tax type "VAT", a
                                                    // category equal to the line's VAT category code and
                                                    // a parsed rate equal to MWST is applied. Only
                                                    // fields whose USE_ flag is set are taken over, and
                                                    // break stops the search after that proposal.
                                                    if (null != cVorschlagFeld && cVorschlagFeld.KontierungsVoschlaege.Length > 0)
                                                    {
                                                        foreach (UAManagement.Fibu.ZUGFeRDKontierungsInfo cKontoVS in cVorschlagFeld.KontierungsVoschlaege)
                                                        {
                                                            double dMwSt = 0;
                                                            string itemValueInvoiceTax = cKontoVS.MWST;
                                                            // The proposal rate is parsed with the current
                                                            // culture. Unparseable text leaves dMwSt at 0, so
                                                            // such a proposal can only match lines with rate 0.
                                                            double.TryParse(itemValueInvoiceTax, System.Globalization.NumberStyles.Any, _baseSystemContext.CurrentCultureInfo, out dMwSt);

                                                            if (LVATItem != null && LVATItem.Invoiced_item_VAT_rate != null && LVATItem.Invoiced_item_VAT_category_code != null &&
                                                                                    cKontoVS.STEUERART == @"VAT" && cKontoVS.STEUERKATEGORIE == LVATItem.Invoiced_item_VAT_category_code.Value && dMwSt == splitInfo.MWST)
                                                            {
                                                                if (cVorschlagFeld.USE_GKONTO) splitInfo.GKONTO = cKontoVS.GKONTO;
                                                                if (cVorschlagFeld.USE_KOST1) splitInfo.KOST1 = cKontoVS.KOST1;
                                                                if (cVorschlagFeld.USE_KOST2) splitInfo.KOST2 = cKontoVS.KOST2;
                                                                if (cVorschlagFeld.USE_SL_BU) splitInfo.SL_BU = cKontoVS.SL_BU;
                                                                break;
                                                            }

                                                        }

                                                    }

                                                }

                                            }
                                            if (item.ITEM_INFORMATION != null && item.ITEM_INFORMATION.Item_name != null && item.ITEM_INFORMATION.Item_name.Value != null)
                                            {
                                                // For example, item "Schrauben" with MWST 19 gives
                                                // "Schrauben (zzgl. 19% MwSt)". Lines without an
                                                // item name leave BUTEXT unset.
                                                splitInfo.BUTEXT = string.Format(@"{0} (zzgl. {1}% MwSt)", item.ITEM_INFORMATION.Item_name.Value, splitInfo.MWST);
                                            }
                                            splitInfo.SPLITNR = 0;
                                            uDDocSplitCollection.AddRow(splitInfo);
                                        }
                                    }
                                }
                            }
                        }


                        // spezifisches, nachträgliches Splitting von wegen "Abzugsbetrag" oder OCRR-interner Splits:
                        if (_bSplitSupport)
                        {
                            bool uebernimm_sachkonto = false;
                            // With exactly one split row, its contra account (only if positive),
                            // cost centres and BU key move onto the main document and the row list
                            // is cleared. No allowance, charge or VAT rows are then built. Null
                            // cost centres and BU become empty strings in the document index.
                            if (uDDocSplitCollection.GetRows().Length == 1)
                            {
                                Dralalio.Common.SplitInfo curSplitInfo = uDDocSplitCollection.GetRow(0);

                                string sBez = "";
                                sBez = "Gegenkonto";
                                if (curSplitInfo.GKONTO > 0) sysDocIndex.SetIndexField(sBez, curSplitInfo.GKONTO.ToString());
                                sysDocIndex.SetIndexField("Kost 1", curSplitInfo.KOST1 == null ? "" : curSplitInfo.KOST1.ToString());
                                sysBuMainIndex.Data.KOST1 = curSplitInfo.KOST1;
                                sysDocIndex.SetIndexField("Kost 2", curSplitInfo.KOST2 == null ? "" : curSplitInfo.KOST2.ToString());
                                sysBuMainIndex.Data.KOST2 = curSplitInfo.KOST2;
                                sysDocIndex.SetIndexField("BU", curSplitInfo.SL_BU == null ? "" : curSplitInfo.SL_BU.ToString());
                                sysBuMainIndex.Data.SL_BU = curSplitInfo.SL_BU;

                                sysDocIndex.SetIndexField("UID_THIS", docUID);

                                uDDocSplitCollection.ClearRows();
                                uebernimm_sachkonto = true;
                            }
                            else
                            {
                                // With zero or several rows, the main BU field and SL_BU are
                                // cleared.
                                sysDocIndex.SetIndexField("BU", "");
                                sysBuMainIndex.Data.SL_BU = "";
                            }

                            if (!uebernimm_sachkonto)
                            {
                                // MWST of the existing rows is reset to 0, and tax is instead
                                // carried by the separate "MwSt-Betrag" rows added at the end.
                                foreach (var item in uDDocSplitCollection.GetRows())
                                {
                                    item.MWST = 0;
                                }

                                // Worst case: wir haben in den Splitbelegen nichts zum rechnen
                                //              nur Umsatz steht fest
                                decimal residualTaxValue = (invoicetotalvat - totalnetamount);
                                decimal vatByPercent = 0;
                                decimal vatByPercentAV = 0;
                                decimal vatByPercentDataBlockCount = 0;

                                if (VatBreakList.Count > 0)
                                {
                                    // diverse Kombinationen sind denkbar...
                                    foreach (var item in VatBreakList)
                                    {
                                        // For each VAT breakdown entry, allowance and charge
                                        // amounts whose VAT rate text equals the entry's rate are
                                        // summed into these locals.
                                        decimal dSplitTaxWithoutOCRRLogicsVAT = 0;
                                        decimal dSplitTaxWithoutOCRRLogicsDataBlockCount = 0;
                                        decimal dSplitTaxWithoutOCRRLogicsVATAV = 0;

                                        // 1.) Abzugsbetrag checken
                                        if (docLevelAllowances.Count > 0)
                                        {
                                            foreach (var da in docLevelAllowances)
                                            {
                                                // Rates are compared as plain strings, so "19" and
                                                // "19.00" do not match and the allowance is skipped
                                                // for that entry.
                                                if (item.VAT_category_rate == null || da.Document_level_allowance_VAT_rate == null)
                                                {
                                                    continue;       // Skip...
                                                }
                                                if (item.VAT_category_rate.Value != da.Document_level_allowance_VAT_rate.Value)
                                                {
                                                    continue;
                                                }
                                                decimal dValueAmount = GetAsDecimal(da.Document_level_allowance_amount.Value);
                                                // The allowance's own sign is dropped. The sign
                                                // comes from its base amount, or, without one, from
                                                // the VAT entry's taxable amount; with neither it
                                                // stays positive. For example, amount "-10.00" with
                                                // base "200.00" gives +10, with base "-200.00" gives
                                                // -10, and a zero base gives 0.
                                                decimal dAbztAmount = Math.Abs(dValueAmount);

                                                //  VAT_category_taxable_amount sollte dem Nettobetrag der Zeile entsprechen ...
                                                if (da.Document_level_allowance_base_amount != null)
                                                {
                                                    decimal dBaseAmount__ = GetAsDecimal(da.Document_level_allowance_base_amount.Value);
                                                    dAbztAmount = Math.Sign(dBaseAmount__) * dAbztAmount;
                                                }
                                                else
                                                {
                                                    if (item.VAT_category_taxable_amount != null)
                                                    {
                                                        decimal dBaseTaxAmount__ = GetAsDecimal(item.VAT_category_taxable_amount.Value);
                                                        dAbztAmount = Math.Sign(dBaseTaxAmount__) * dAbztAmount;
                                                    }
                                                }

                                                var splitInfoALLOW = new Dralalio.Common.SplitInfo();
                                                splitInfoALLOW.GKONTO = 0;
                                                splitInfoALLOW.HEFT_ID = docUID;
                                                splitInfoALLOW.BUTEXT = string.Format(@"{0} (zzgl. {1}% MwSt)", da.Document_level_allowance_reason?.Value, da.Document_level_allowance_VAT_rate.Value);
                                                splitInfoALLOW.SPLITNR = 0;

                                                uDDocSplitCollection.AddRow(splitInfoALLOW);

                                                dSplitTaxWithoutOCRRLogicsVAT += dAbztAmount;

                                                // Allowance rows get the sign opposite to invoice
                                                // lines. For example, 10 on a creditor invoice
                                                // (hsToggle -1) becomes 10 × -1 × -1 = +10, against
                                                // -100 for a line of net 100.
                                                splitInfoALLOW.BRUTTO = (double)dAbztAmount * hsToggle * -1;
                                                splitInfoALLOW.NETTO = (double)dAbztAmount * hsToggle * -1;
                                            }
                                        }
                                        // \ Abzugsbetrag checken

                                        // 2.) Zuschlagsbetrag checken
                                        if (docLevelCharges.Count > 0)
                                        {
                                            foreach (var dc in docLevelCharges)
                                            {
                                                if (item.VAT_category_rate == null || dc.Document_level_charge_VAT_rate == null)
                                                {
                                                    continue;           // Skip
                                                }
                                                if (item.VAT_category_rate.Value != dc.Document_level_charge_VAT_rate.Value)
                                                {
                                                    continue;
                                                }

                                                decimal dValueAmount = GetAsDecimal(dc.Document_level_charge_amount.Value);
                                                // Same string match on the rate and same sign rule
                                                // as for allowances.
                                                decimal dAbztAmount = Math.Abs(dValueAmount);

                                                //  die Basisbeträge sollten hier auch dem Nettobetrag entsprechen ...
                                                if (dc.Document_level_charge_base_amount != null)
                                                {
                                                    decimal dBaseAmount__ = GetAsDecimal(dc.Document_level_charge_base_amount.Value);
                                                    dAbztAmount = Math.Sign(dBaseAmount__) * dAbztAmount;
                                                }
                                                else
                                                {
                                                    if (item.VAT_category_taxable_amount != null)
                                                    {
                                                        decimal dBaseTaxAmount__ = GetAsDecimal(item.VAT_category_taxable_amount.Value);
                                                        dAbztAmount = Math.Sign(dBaseTaxAmount__) * dAbztAmount;
                                                    }
                                                }


                                                var splitInfoALLOW = new Dralalio.Common.SplitInfo();
                                                splitInfoALLOW.GKONTO = 0;
                                                splitInfoALLOW.HEFT_ID = docUID;
                                                splitInfoALLOW.BUTEXT = string.Format(@"{0} (zzgl. {1}% MwSt)", dc.Document_level_charge_reason?.Value, dc.Document_level_charge_VAT_rate.Value);
                                                splitInfoALLOW.SPLITNR = 0;

                                                uDDocSplitCollection.AddRow(splitInfoALLOW);

                                                dSplitTaxWithoutOCRRLogicsVATAV += dAbztAmount;

                                                // Charge rows carry the same sign as invoice lines.
                                                // For example, 5 with hsToggle -1 gives -5.
                                                splitInfoALLOW.BRUTTO = (double)dAbztAmount * hsToggle;
                                                splitInfoALLOW.NETTO = (double)dAbztAmount * hsToggle;
                                            }
                                        }
                                        // \ Zuschlagsbetrag checken
                                        vatByPercentAV += dSplitTaxWithoutOCRRLogicsVATAV;
                                        vatByPercentDataBlockCount += dSplitTaxWithoutOCRRLogicsVAT;
                                        vatByPercent += dSplitTaxWithoutOCRRLogicsDataBlockCount;
                                    }
                                }

                                // A lump-sum "Zuschläge" row is added when no charge was matched
                                // to a VAT rate but the document's charge sum is positive. Its
                                // sign follows totalnetamount, so a net sum of 0 makes the row 0.
                                // For example, charges 5, net 100 and hsToggle -1 give -5.
                                if ((vatByPercent == (decimal)0) && (vatByPercentAV == (decimal)0) && totaldocumentlevelcharges > (decimal)0)
                                {
                                    decimal dCharge = totaldocumentlevelcharges;
                                    dCharge = Math.Sign(totalnetamount) * dCharge;
                                    var splitInfoALLOW = new Dralalio.Common.SplitInfo();
                                    splitInfoALLOW.GKONTO = 0;
                                    splitInfoALLOW.HEFT_ID = docUID;
                                    splitInfoALLOW.BRUTTO = (double)dCharge * hsToggle;
                                    splitInfoALLOW.NETTO = (double)dCharge * hsToggle;
                                    splitInfoALLOW.BUTEXT = "Zuschläge";
                                    splitInfoALLOW.SPLITNR = 0;

                                    uDDocSplitCollection.AddRow(splitInfoALLOW);
                                }


                                // A lump-sum "Abschläge" row is added the same way for allowances,
                                // with the sign inverted. For example, allowances 5, net 100 and
                                // hsToggle -1 give +5.
                                if (vatByPercent == (decimal)0 && vatByPercentDataBlockCount == (decimal)0 && totaldocumentlevelallowances > (decimal)0)
                                {
                                    decimal dAllow = totaldocumentlevelallowances;
                                    dAllow = Math.Sign(totalnetamount) * dAllow;
                                    var splitInfoALLOW = new Dralalio.Common.SplitInfo();
                                    splitInfoALLOW.GKONTO = 0;
                                    splitInfoALLOW.HEFT_ID = docUID;
                                    splitInfoALLOW.BRUTTO = (double)dAllow * hsToggle * -1;
                                    splitInfoALLOW.NETTO = (double)dAllow * hsToggle * -1;
                                    splitInfoALLOW.BUTEXT = "Abschläge";
                                    splitInfoALLOW.SPLITNR = 0;

                                    uDDocSplitCollection.AddRow(splitInfoALLOW);
                                }

                                // Each VAT breakdown entry gets one "MwSt-Betrag <rate>%" row
                                // holding its tax amount times hsToggle. Entries with an empty
                                // rate or the exact text "0" get no row. For example, rate "19"
                                // with tax "19.00" and hsToggle -1 gives -19 and the text
                                // "MwSt-Betrag 19%".
                                if (VatBreakList.Count > 0)
                                {
                                    foreach (var item in VatBreakList)
                                    {
                                        Dralalio.Common.SplitInfo splitInfoVAT = new Dralalio.Common.SplitInfo();
                                        splitInfoVAT.GKONTO = 0;
                                        splitInfoVAT.HEFT_ID = docUID;
                                        if (item.VAT_category_rate != null && !string.IsNullOrEmpty(item.VAT_category_rate.Value) && item.VAT_category_rate.Value != "0")
                                        {
                                            double value = GetAsDouble(item.VAT_category_tax_amount.Value);
                                            splitInfoVAT.BRUTTO = value * hsToggle;
                                            splitInfoVAT.NETTO = splitInfoVAT.BRUTTO;
                                            splitInfoVAT.BUTEXT = "MwSt-Betrag " + item.VAT_category_rate.Value + "%";
                                            splitInfoVAT.SPLITNR = 0;

                                            uDDocSplitCollection.AddRow(splitInfoVAT);
                                        }
                                    }
                                }
                            }
                        }
                        // Runs even when split support is off or no invoice was read. The returned
                        // rows replace the collection's rows before the document's own UID goes to
                        // UID_THIS.
                        var rows = Dralalio.Common.UDDocSplit.SplitToRightOrder(uDDocSplitCollection.GetRows(), con, false, true);
                        uDDocSplitCollection.SetRows(rows);
                        sysDocIndex.SetIndexField("UID_THIS", docUID);

                        // Mindestens ein SplitBeleg sollte vorhanden sein
                        if (uDDocSplitCollection.GetRows().Length != 0)
                        {
                            sysBuMainIndex.Data.GKONTO = 0;
                            sysBuMainIndex.Data.GKONTO_BEZ_ = "";

                            sysBuMainIndex.Data.UKNR = -1;
                            string Gegenkontofeld = "";
                            string gegenkontobez = "0";
                            string gegenkontonr = "";
                            //Splitbelege ? ja ok Hauptbeleg komplett sperren
                            Gegenkontofeld = Set_GKonto_Field(sysDocIndex, gegenkontobez, gegenkontonr);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception raised while filling becomes a failed result holding the
                        // full exception text, stack trace included. The capture index is then not
                        // saved.
                        boolResult.Result = false;
                        boolResult.Error = new UAManagement.CManageError(e.ToString());
                    }
                }

                // Only on success are the three filled indexes copied into the capture collection
                // and saved together. A save exception is replaced by a fixed message without its
                // details.
                if (UAManagement.BoolResult.ToBool(boolResult))
                {
                    capIndexCollection.FibuMainIndex.SetInfoData(sysBuMainIndex.GetInfoData());
                    capIndexCollection.FibuSplitIndex.SetInfoData(uDDocSplitCollection.GetInfoData());
                    capIndexCollection.DocIndex.SetInfoData(sysDocIndex.GetInfoData());
                    try
                    {
                        capIndexCollection.Save();
                    }
                    catch (Exception)
                    {
                        boolResult.Result = false;
                        boolResult.Error = new UAManagement.CManageError("E-Rechnung: Fehler beim Speichen der Indexdaten");
                    }
                }
                else
                    capIndexCollection = null;

                // The normalised copy is removed on both the success and the failure path reaching
                // this point. Errors while deleting are ignored.
                if (!string.IsNullOrEmpty(sNormedFile) && File.Exists(sNormedFile))
                {
                    try
                    {
                        File.Delete(sNormedFile);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return boolResult;
        }


        /// <summary>
        /// Stores header and line data of an e-invoice for document sDocGuid. It also returns
        /// success when the normalised file yields no invoice object. Other failures come back as
        /// results with a message, and the temporary folder is removed in every case.
        /// </summary>
        public virtual UAManagement.BoolResult SaveIndex4PositionsView(string sXML_FileName, string sDocGuid)
        {
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult() { Result = true, Error = null };

            // Prüfen, ob die Ansichtsdaten für das Dokument (e-Rechnung ) vorhanden sind
            // Wenn nicht...
            Dralalio.UACommon.InvoicePositionDataCollection invoicePositionDataCollection = new Dralalio.UACommon.InvoicePositionDataCollection(_baseSystemContext, sDocGuid);
            {
                invoicePositionDataCollection.Load();
                // Existing position rows mean the data were stored before, so the call returns
                // success without normalising again.
                if (invoicePositionDataCollection.GetRows().Length > 0) return boolResult;
            }

            // Temp. Verzeichnis erzeugen
            string sNormedFileDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A GUID-named folder under the temp path holds the normalised file. The finally block
            // deletes it with all its contents, also on early returns.
            if (!Directory.Exists(sNormedFileDirectory))
            {
                Directory.CreateDirectory(sNormedFileDirectory);
            }

            // Die Zieldatei für die Normierung temp. Verzeichnis generieren (Dateiname: Guid, Erweiterung: *.xml)
            string sNormedFile = Path.Combine(sNormedFileDirectory, Path.ChangeExtension(Guid.NewGuid().ToString("N"), @"xml"));
            string sSyncDir = $@"{ _baseSystemContext.Dirs.DEF_SYNC}\XR";
            try
            {
                try
                {
                    // Here Normiere receives an explicit target path inside the temporary folder.
                    string normalizedFile = XR2HTML.Normiere(sXML_FileName, sSyncDir, sNormedFile);
                    if (string.IsNullOrEmpty(normalizedFile))
                    {
                        return new UAManagement.BoolResult(false, "Fehler beim Transformieren der E-Rechnung für die Ansicht.");
                    }

                    // Normierte Datei laden, weiterarbeiten...
                    invoice oInvoice = null;
                    if (!string.IsNullOrEmpty(normalizedFile))
                    {
                        oInvoice = UAManagement.Serializer.CXmlSerializer.Deserialize<invoice>(normalizedFile, System.Text.Encoding.UTF8);
                    }

                    if (oInvoice != null)
                    {
                        // Header data are read first. Position data are read, and either part
                        // saved, only when the header read succeeds.
                        var coreDataResult = GetBookingCoreData4View(oInvoice,
                            _baseSystemContext.CurrentCultureInfo, out var kernBuchungsdaten);
                        var hasCoreData = UAManagement.BoolResult.ToBool(coreDataResult);
                        // BookingCoreData  persistieren
                        if (hasCoreData)
                        {
                            var posDataResult = GetInvoicePositionDataInfos4View(oInvoice, _baseSystemContext.CurrentCultureInfo,
                                    out var positionDataInfos);
                            var bHasPosData = UAManagement.BoolResult.ToBool(posDataResult);

                            if (bHasPosData)
                            {
                                // Kernbuchungsdaten in SysXRechPositionHeaderIndex persistieren
                                Dralalio.UACommon.SysXRechPositionHeaderIndex sysXRechPositionHeaderIndex
                                    = new Dralalio.UACommon.SysXRechPositionHeaderIndex(_baseSystemContext, sDocGuid);
                                // The header is saved before the line rows. If saving the rows
                                // throws, the exception is caught below and the header stays
                                // saved.
                                sysXRechPositionHeaderIndex.Data
                                    = new UAManagement.Fibu.SysXRechPositionHeaderInfo(sDocGuid, kernBuchungsdaten);
                                sysXRechPositionHeaderIndex.Save();

                                // Positionsdaten in SysXRechPositionDataIndex persistieren
                                if (positionDataInfos != null)
                                {
                                    foreach (var item in positionDataInfos)
                                    {
                                        UAManagement.Fibu.InvoicePositionDataViewModelInfo positionData
                                            = new UAManagement.Fibu.InvoicePositionDataViewModelInfo(sDocGuid, item);
                                        invoicePositionDataCollection.AddRow(positionData);
                                    }

                                    invoicePositionDataCollection.Save();
                                }
                            }
                            else
                            {
                                return new UAManagement.BoolResult(false,
                                    "Fehler beim Ermitteln der Daten zu Positionen der E-Rechnung. Details: " +
                                    posDataResult.Error.ErrorMsg);
                            }
                        }
                        else
                        {
                            return new UAManagement.BoolResult(false,
                                "Fehler beim Ermitteln des Kernbuchungssatzes  der E-Rechnung. Details: " +
                                coreDataResult.Error.ErrorMsg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from deserialising or saving come back as a failed result with
                    // the full exception text.
                    return new UAManagement.BoolResult(false,
                        string.Format("Fehler beim Verarbeiten der normierten E-Rechnung. Details: {0}", ex));
                }
            }
            finally
            {
                // Clean-Up des temp. Verzeichnisses.
                if (Directory.Exists(sNormedFileDirectory))
                {
                    Directory.Delete(sNormedFileDirectory, true);
                }
            }

            return boolResult;
        }

        /// <summary>
        /// Writes sGKontoValue to "Gegenkonto" and sGKontoBez to "GKonto Bez.", and returns the
        /// field name "Gegenkonto".
        /// </summary>
        protected virtual string Set_GKonto_Field(Dralalio.UACommon.SysDocIndex sysIndex, string sGKontoValue, string sGKontoBez)
        {
            string sBez = "Gegenkonto";

            sysIndex.SetIndexField(sBez, sGKontoValue);
            sysIndex.SetIndexField(@"GKonto Bez.", sGKontoBez);
            return sBez;
        }

        /// <summary>
        /// Acts only when a gross total is present. The value is parsed twice: as an unsigned
        /// decimal for the return value, and as a double times SH_TOGGLE for BRUTTO. ERP
        /// bookkeeping uses the field "Brutto" and all other kinds "Umsatz", formatted with "F".
        /// For example, "119.00" with SH_TOGGLE -1 stores -119 and returns 119. Without a gross
        /// amount nothing is written and 0 is returned.
        /// </summary>
        protected virtual decimal Set_Umsatz_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, int SH_TOGGLE, invoice invoiceObj)
        {
            decimal total = 0;
            if (invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT != null && !string.IsNullOrEmpty(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value))
            {
                total = GetAsDecimal(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value);
                string fieldName = string.Empty;
                if (_baseSystemContext.ConContext.Fibu == Dralalio.Context.FIBU.ERP) fieldName = "Brutto";
                else fieldName = "Umsatz";
                sysBuMainIndex.Data.BRUTTO = GetAsDouble(invoiceObj.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT.Value) * SH_TOGGLE;
                sysIndex.SetIndexField(fieldName, sysBuMainIndex.Data.BRUTTO.ToString("F"));
            }
            return total;
        }

        /// <summary>
        /// The currency code goes to "Währung" and WKZ only when it is non-empty.
        /// </summary>
        protected virtual void Set_Waehrung_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, invoice invoiceObj)
        {
            if (invoiceObj.Invoice_currency_code != null && !string.IsNullOrEmpty(invoiceObj.Invoice_currency_code.Value))
            {
                sysIndex.SetIndexField(@"Währung", invoiceObj.Invoice_currency_code.Value);
                sysBuMainIndex.Data.WKZ = invoiceObj.Invoice_currency_code.Value;
            }
        }

        /// <summary>
        /// Converts the issue date with GetDate102 and stores it as yyyy-MM-dd text in "Datum" and
        /// as BELEGDATUM. Returns the same text, or an empty string when the invoice has no issue
        /// date.
        /// </summary>
        protected virtual string Set_Belegdatum_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, invoice invoiceObj)
        {
            string sBuDat = "";
            if (invoiceObj.Invoice_issue_date != null)
            {
                DateTime belegdatum = Dralalio.UACommon.ZUGPFeRDIndex.GetDate102(invoiceObj.Invoice_issue_date.Value);
                string fieldName = "Datum";
                sysIndex.SetIndexField(fieldName, belegdatum.ToString("yyyy-MM-dd"));
                sysBuMainIndex.Data.BELEGDATUM = belegdatum;

                sBuDat = belegdatum.ToString("yyyy-MM-dd");
            }
            return sBuDat;
        }

        /// <summary>
        /// Copies a non-empty invoice number to "Belegfeld 1" and BELEGFELD1 and returns it.
        /// Without one it returns an empty string.
        /// </summary>
        protected virtual string Set_Belegnummer_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, invoice invoiceObj)
        {
            string sBuNr = "";
            if (invoiceObj.Invoice_number != null && !string.IsNullOrEmpty(invoiceObj.Invoice_number.Value))
            {
                string fieldName = string.Empty;
                fieldName = "Belegfeld 1";
                sysBuMainIndex.Data.BELEGFELD1 = invoiceObj.Invoice_number.Value;
                sysIndex.SetIndexField(fieldName, invoiceObj.Invoice_number.Value);

                sBuNr = invoiceObj.Invoice_number.Value;
            }

            return sBuNr;
        }

        /// <summary>
        /// Acts only when a remittance element exists. Non-empty remittance text is used as it is.
        /// Otherwise "Rg. &lt;number&gt; vom &lt;date&gt;" is built when both number and date are
        /// known; for example, number "R-100" gives "Rg. R-100 vom " followed by the yyyy-MM-dd
        /// date. Without a remittance element nothing is written, even when number and date exist.
        /// </summary>
        protected virtual void Set_Verwendungszweck_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, string sBelegNummer, string sBelegdatum, invoice invoiceObj)
        {
            // Verwendungszweck im Dokument notieren
            if (invoiceObj.PAYMENT_INSTRUCTIONS != null && invoiceObj.PAYMENT_INSTRUCTIONS.Remittance_information != null)
            {
                if (!string.IsNullOrEmpty(invoiceObj.PAYMENT_INSTRUCTIONS.Remittance_information.Value))
                {
                    sysIndex.SetIndexField(@"Verwendungszweck", invoiceObj.PAYMENT_INSTRUCTIONS.Remittance_information.Value);
                    sysBuMainIndex.Data.VERWENDUNGSZWECK = invoiceObj.PAYMENT_INSTRUCTIONS.Remittance_information.Value;
                }
                // Verwendungszweck aus Belegnummer und Belegdatum
                else
                {
                    if (!string.IsNullOrEmpty(sBelegNummer) && !string.IsNullOrEmpty(sBelegdatum))
                    {
                        string sVerwendungszweck = $@"Rg. {sBelegNummer} vom {sBelegdatum}";
                        sysIndex.SetIndexField(@"Verwendungszweck", sVerwendungszweck);
                        sysBuMainIndex.Data.VERWENDUNGSZWECK = sVerwendungszweck;
                    }
                }
            }
        }

        /// <summary>
        /// Empty in this class. It is called after the totals with the account number (-1 when none
        /// was found) and the side (1 debtor, 2 creditor), before SetBuText.
        /// </summary>
        protected virtual void KontoBezogeneFelderSetzen(OdbcConnection con, Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, long nKonto, int nSA)
        {
        }

        /// <summary>
        /// Empty in this class. It is called after the receipt date hook and before the
        /// purpose-of-payment text.
        /// </summary>
        protected virtual void Set_AuftrNr_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, invoice invoiceObj)
        {
        }

        /// <summary>
        /// Empty in this class. It receives the document ID and the open connection for any lookup
        /// it needs.
        /// </summary>
        protected virtual void Set_Eing_Datum_Field(string docUID, OdbcConnection con, Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex)
        {
        }

        /// <summary>
        /// Empty in this class. It is called right after the credit note type has been decided.
        /// </summary>
        protected virtual void Set_BKZ_Field(Dralalio.UACommon.SysBuMainIndex sysBuMainIndex, Dralalio.UACommon.SysDocIndex sysIndex, invoice invoiceObj)
        {
        }

        /// <summary>
        /// Parses with the context's current culture.
        /// </summary>
        protected decimal GetAsDecimal(string sValue)
        {
            return GetAsDecimal(sValue, _baseSystemContext.CurrentCultureInfo);
        }

        /// <summary>
        /// Rewrites amount text before parsing: dots become commas, and a comma is appended when
        /// none is present, so "100" becomes "100," and "12.50" becomes "12,50". The text then
        /// passes through NormUmsatz and decimal.TryParse with ci. Null, blank or text that
        /// NormUmsatz reduces to empty gives 0, as does a failed parse. A leading minus on the
        /// input negates the parsed value.
        /// </summary>
        public static decimal GetAsDecimal(string sValue, System.Globalization.CultureInfo ci)
        {
            if (String.IsNullOrWhiteSpace(sValue)) return 0m;

            sValue = sValue.Replace('.', ',');
            if (!sValue.Contains(',')) sValue = sValue + ",";
            string tmpDoubleOfUmsatz = common_cs.CHelpers.NormUmsatz(sValue);
            if (tmpDoubleOfUmsatz == "") return 0m;
            decimal res = 0;
            decimal.TryParse(tmpDoubleOfUmsatz, System.Globalization.NumberStyles.Any, ci, out res);
            if (sValue.StartsWith(@"-")) res = -1 * res;
            return res;
        }

        /// <summary>
        /// Parses with the context's current culture.
        /// </summary>
        protected double GetAsDouble(string sValue)
        {
            return GetAsDouble(sValue, _baseSystemContext.CurrentCultureInfo);
        }
        /// <summary>
        /// Same steps as GetAsDecimal with double.TryParse. There is no blank check up front, so
        /// the input must not be null.
        /// </summary>
        public static double GetAsDouble(string sValue, System.Globalization.CultureInfo ci)
        {
            sValue = sValue.Replace('.', ',');
            if (!sValue.Contains(',')) sValue = sValue + ",";
            string tmpDoubleOfUmsatz = common_cs.CHelpers.NormUmsatz(sValue);

            if (tmpDoubleOfUmsatz == "") return 0;
            double res = 0;
            double.TryParse(tmpDoubleOfUmsatz, System.Globalization.NumberStyles.Any, ci, out res);
            if (sValue.StartsWith(@"-")) res = -1 * res;
            return res;
        }


        /// <summary>
        /// Copies the file's text into a fresh temp file written as UTF-8 and starts the viewer
        /// with the quoted temp path as its only argument. It waits for the viewer to exit, then
        /// deletes the temp file. Returns true whenever the viewer executable exists, and false
        /// only when it does not.
        /// </summary>
        public static bool ShowXRechnungExtern(string sFilename, string UAXRVIEWER)
        {
            if (System.IO.File.Exists(UAXRVIEWER))
            {
                // GetTempFileName creates an empty file at once. If the copy below fails, the
                // viewer is therefore started on that empty file.
                var tempFile = System.IO.Path.GetTempFileName();
                try
                {
                    // Inhalt der Datei in eine temp. Datei für den Viewer kopieren
                    System.IO.File.WriteAllText(tempFile, System.IO.File.ReadAllText(sFilename), System.Text.Encoding.UTF8);
                }
                catch (Exception)
                {
                }

                if (!string.IsNullOrEmpty(tempFile) && System.IO.File.Exists(tempFile))
                {
                    // Kommandozeilenargumente vorbereiten
                    System.Text.StringBuilder args = new System.Text.StringBuilder();

                    // Kommandozeilenargument 1 (Input-Dateipfad + Dateiname mit Extension) 
                    args.Append("\"" + tempFile + "\"");

                    try
                    {
                        // Prozess-Objekt instanziieren
                        System.Diagnostics.Process proc = new System.Diagnostics.Process();

                        // Pfad zum Viewer definieren
                        proc.StartInfo.FileName = UAXRVIEWER;

                        // Argumente der Applikation übergeben
                        proc.StartInfo.Arguments = args.ToString();
                        if (null != proc.StartInfo.Arguments)
                        {
                            proc.Start();
                            proc.WaitForExit();
                        }
                    }
                    finally
                    {
                        {
                            // Temp-Datei wieder löschen, aber nur, wenn erstellt.
                            if (System.IO.File.Exists(tempFile))
                                System.IO.File.Delete(tempFile);
                        }
                    }
                }
                return true;
            }

            return false;

        }

        /// <summary>
        /// Starts the viewer with the quoted report path plus the argument "1" and waits for it to
        /// exit. Afterwards, or if starting fails, the file named by sFilename is deleted, so the
        /// caller's file is consumed. Returns true whenever the viewer exists, even when sFilename
        /// is missing and nothing is started.
        /// </summary>
        public static bool ShowReportExtern(string sFilename, string UAXRVIEWER)
        {
            if (System.IO.File.Exists(UAXRVIEWER))
            {
                if (!string.IsNullOrEmpty(sFilename) && System.IO.File.Exists(sFilename))
                {
                    // Kommandozeilenargumente vorbereiten
                    System.Text.StringBuilder args = new System.Text.StringBuilder();

                    // Kommandozeilenargument 1 (Input-Dateipfad + Dateiname mit Extension) 
                    args.Append("\"" + sFilename + "\"");

                    args.Append(" ");
                    args.Append("1");

                    try
                    {
                        // Prozess-Objekt instanziieren
                        System.Diagnostics.Process proc = new System.Diagnostics.Process();

                        // Pfad zum Viewer definieren
                        proc.StartInfo.FileName = UAXRVIEWER;

                        // Argumente der Applikation übergeben
                        proc.StartInfo.Arguments = args.ToString();
                        if (null != proc.StartInfo.Arguments)
                        {
                            proc.Start();
                            proc.WaitForExit();
                        }
                    }
                    finally
                    {
                        {
                            // Temp-Datei wieder löschen, aber nur, wenn erstellt.
                            if (System.IO.File.Exists(sFilename))
                                System.IO.File.Delete(sFilename);
                        }
                    }
                }
                return true;
            }

            return false;

        }

        /// <summary>
        /// Normalises an e-invoice in a GUID-named temp folder and returns the normalised XML text
        /// in Result. When Normiere returns nothing, it returns an Error naming the file instead.
        /// The folder is deleted in both cases.
        /// </summary>
        public static UAManagement.StringResult GetNormalizedDataString(string Filename, string sDEF_SYNC)
        {
            UAManagement.StringResult stringResult = new UAManagement.StringResult();

            string sNormedFileDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            if (!Directory.Exists(sNormedFileDirectory))
            {
                Directory.CreateDirectory(sNormedFileDirectory);
            }

            //  Die Zieldatei für die Normierung im temp. Verzeichnis generieren (Dateiname: Guid, Erweiterung: *.xml)
            string sNormedFile = Path.Combine(sNormedFileDirectory, Path.ChangeExtension(Guid.NewGuid().ToString("N"), @"xml"));
            string sSyncDir = $@"{ sDEF_SYNC }\XR";

            // The input is first copied to the target path, and Normiere is then given the
            // original file together with that target.
            File.Copy(Filename, sNormedFile);
            string normalizedFile = XR2HTML.Normiere(Filename, sSyncDir, sNormedFile);

            if (string.IsNullOrEmpty(normalizedFile))
            {
                stringResult.Error = new UAManagement.CManageError(Path.GetFileName(Filename) + "\n\tE - Rechnungsdaten konnten nicht normiert werden!");
                if (Directory.Exists(sNormedFileDirectory))
                {
                    Directory.Delete(sNormedFileDirectory, true);
                }
                return stringResult;
            }

            // The text is read from the path Normiere returned.
            stringResult.Result = System.IO.File.ReadAllText(normalizedFile);

            if (Directory.Exists(sNormedFileDirectory))
            {
                Directory.Delete(sNormedFileDirectory, true);
            }

            return stringResult;
        }


        /// <summary>
        /// Result is false with no Error when the core data can be read but a required value is
        /// missing: amount due 0, the fixed issue-date value compared below, or an empty number,
        /// seller name or buyer name. A read failure passes its Error through.
        /// </summary>
        public static UAManagement.BoolResult HasCoreBookingData(invoice oInvoice, System.Globalization.CultureInfo ci)
        {
            var result = new UAManagement.BoolResult() { Result = true };
            var readCoreDataResoult
                = GetBookingCoreData4View(oInvoice, ci, out var kernBuchungsdaten);

            if (UAManagement.BoolResult.ToBool(readCoreDataResoult))
            {
                if (kernBuchungsdaten.AmountDueForPayment == 0
                    || kernBuchungsdaten.InvoiceIssueDate == new DateTime(1900, 1, 1, 0, 0, 0)
                    || string.IsNullOrEmpty(kernBuchungsdaten.InvoiceNumber)
                    || string.IsNullOrEmpty(kernBuchungsdaten.SellerName)
                    || string.IsNullOrEmpty(kernBuchungsdaten.BuyerName))
                    result.Result = false;
            }
            else
            {
                result.Result = false;
                result.Error = readCoreDataResoult.Error;
            }

            return result;
        }

        /// <summary>
        /// Prüft die von der XRechnung-Datei gelesenen Daten auf Plausibilität.
        /// Zum Lesen der XRechung wird die Datei zuerst mit dem XR-Transformer normiert.
        /// Danach wird geprüft, ob sich die normierten Daten nach HTML transformieren lassen.
        /// </summary>
        /// <param name="xmlERFile">XML-Datei mit der e-Rechnung</param>
        /// <param name="ci">Kultur zum Lesen der Beträge</param>
        /// <param name="sDirSYNC">Verzeichnis mit den Synchdaten</param>
        /// <returns>(true, null) wenn die Daten vollständig sind und transformiert werden können;
        /// sonst Result = false, Error.ErrorMsg liefert ggf. den Grund für das Scheitern.</returns>
        public static UAManagement.BoolResult HasCoreBookingDataFromFile(string xmlERFile, System.Globalization.CultureInfo ci, string sDirSYNC)
        {
            var result = new UAManagement.BoolResult() { Result = true };

            // A normalisation failure returns early with the normaliser's error embedded in the
            // message.
            var strRes = GetNormalizedDataString(xmlERFile, sDirSYNC);
            if (strRes.Error != null)
            {
                result.Result = false;
                result.Error = new UAManagement.CManageError($"Transformation zu Semantic-Model ist fehlgeschlagen.{System.Environment.NewLine}\t{strRes.Error}");
                return result;
            }
            // Empty normalised text leaves oInvoice null. GetBookingCoreData4View then fails on
            // its first access and reports that failure as the error.
            invoice oInvoice = null;
            if (!string.IsNullOrEmpty(strRes.Result))
            {
                try
                {
                    // A deserialisation exception returns at once with the file name and the
                    // exception text.
                    oInvoice = UAManagement.Serializer.CXmlSerializer.DeserializeFromString<invoice>(strRes.Result, System.Text.Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError($"Desirealisieren von Semantic-Model ist fehlgeschlagen.{System.IO.Path.GetFileName(xmlERFile)}" +
                        $"{System.Environment.NewLine}\t{ex}");
                    return result;
                }
            }
            var readCoreDataResoult
                = GetBookingCoreData4View(oInvoice, ci, out var kernBuchungsdaten);

            if (UAManagement.BoolResult.ToBool(readCoreDataResoult))
            {
                if (kernBuchungsdaten.AmountDueForPayment == 0
                    || kernBuchungsdaten.InvoiceIssueDate == new DateTime(1900, 1, 1, 0, 0, 0)
                    || string.IsNullOrEmpty(kernBuchungsdaten.InvoiceNumber)
                    || string.IsNullOrEmpty(kernBuchungsdaten.SellerName)
                    || string.IsNullOrEmpty(kernBuchungsdaten.BuyerName))
                {
                    result.Result = false;
                }
                else
                {
                    // The HTML check runs only when the core data are complete. Its Result and
                    // Error become this method's result, using xrechnung-html.xsl from the "xr"
                    // subfolder of sDirSYNC.
                    string HTMLNormiererXSL = System.IO.Path.Combine(sDirSYNC, "xr", "xrechnung-html.xsl");
                    var noHrml = Dralalio.UACommonUD.XMLConverter.XR2HTML.CanTransform2HtmlFromString(strRes.Result, HTMLNormiererXSL);
                    result.Result = noHrml.Result;
                    result.Error = noHrml.Error;
                }
            }
            else
            {
                result.Result = false;
                result.Error = readCoreDataResoult.Error;
            }

            return result;
        }

        /// <summary>
        /// Copies header fields of the invoice model into a CoreBookingDataViewModel. Any
        /// exception, such as a missing SELLER or BUYER element or a null oInvoice, gives Result
        /// false with only the exception message. kernBuchungsdaten then holds the partly filled
        /// object.
        /// </summary>
        public static UAManagement.BoolResult GetBookingCoreData4View(
            invoice oInvoice, System.Globalization.CultureInfo ci, out UAManagement.Fibu.CoreBookingDataViewModel kernBuchungsdaten)
        {
            kernBuchungsdaten = null;
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult() { Result = true };
            try
            {
                kernBuchungsdaten = new UAManagement.Fibu.CoreBookingDataViewModel();

                kernBuchungsdaten.InvoiceTypeCode = oInvoice.Invoice_type_code?.Value;
                kernBuchungsdaten.BuyerReference = oInvoice.Buyer_reference?.Value;
                kernBuchungsdaten.InvoiceNumber = oInvoice.Invoice_number?.Value;
                // Preceding invoice references are joined with ";", so references A1 and A2 give
                // "A1;A2".
                if (oInvoice.PRECEDING_INVOICE_REFERENCE != null && oInvoice.PRECEDING_INVOICE_REFERENCE.Length > 0)
                {
                    kernBuchungsdaten.PrecedingInvoiceReference
                        = string.Join(";", oInvoice.PRECEDING_INVOICE_REFERENCE.Select(f => f.Preceding_Invoice_reference.Value).ToArray());
                }
                kernBuchungsdaten.InvoiceIssueDate = Dralalio.UACommon.ZUGPFeRDIndex.GetDate102(oInvoice.Invoice_issue_date?.Value);
                kernBuchungsdaten.InvoiceCurrencyCode = oInvoice.Invoice_currency_code?.Value;
                kernBuchungsdaten.PurchaseOrderReference = oInvoice.Purchase_order_reference?.Value;
                kernBuchungsdaten.PaymentDueDate = Dralalio.UACommon.ZUGPFeRDIndex.GetPaymentDueDate(oInvoice.Payment_due_date?.Value);

                kernBuchungsdaten.SellerName = oInvoice.SELLER.Seller_name?.Value;
                kernBuchungsdaten.SellerVATIdentifier = oInvoice.SELLER.Seller_VAT_identifier?.Value;
                kernBuchungsdaten.SellerTaxRegistrationIdentifier = oInvoice.SELLER.Seller_tax_registration_identifier?.Value;

                if (oInvoice.DELIVERY_INFORMATION != null)
                    kernBuchungsdaten.ActualDeliveryDate
                        = Dralalio.UACommon.ZUGPFeRDIndex.GetDate102(oInvoice.DELIVERY_INFORMATION.Actual_delivery_date?.Value);

                kernBuchungsdaten.BuyerName = oInvoice.BUYER.Buyer_name?.Value;

                // Amounts are read only when a totals element exists, and missing amount elements
                // become 0 through GetAsDecimal.
                if (oInvoice.DOCUMENT_TOTALS != null)
                {
                    kernBuchungsdaten.SumNetAmountAllLines = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_Invoice_line_net_amount?.Value, ci);
                    kernBuchungsdaten.Sum_of_allowances_on_document_level = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_allowances_on_document_level?.Value, ci);
                    kernBuchungsdaten.Sum_of_charges_on_document_level = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Sum_of_charges_on_document_level?.Value, ci);
                    kernBuchungsdaten.TotalAmountWithoutVAT = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_amount_without_VAT?.Value, ci);
                    kernBuchungsdaten.Invoice_total_VAT_amount = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_VAT_amount?.Value, ci);
                    kernBuchungsdaten.Invoice_total_VAT_amount_in_accounting_currency = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_VAT_amount_in_accounting_currency?.Value, ci);
                    kernBuchungsdaten.Paid_amount = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Paid_amount?.Value, ci);
                    kernBuchungsdaten.Rounding_amount = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Rounding_amount?.Value, ci);
                    kernBuchungsdaten.TotalAmountWithVAT = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Invoice_total_amount_with_VAT?.Value, ci);
                    kernBuchungsdaten.AmountDueForPayment = GetAsDecimal(oInvoice.DOCUMENT_TOTALS.Amount_due_for_payment?.Value, ci);
                }

                kernBuchungsdaten.HasThirdPartyPayment = oInvoice.THIRD_PARTY_PAYMENT != null && oInvoice.THIRD_PARTY_PAYMENT.Length > 0;
            }
            catch (Exception e)
            {
                boolResult.Result = false;
                boolResult.Error = new UAManagement.CManageError(e.Message);
            }

            return boolResult;
        }

        /// <summary>
        /// German column captions keyed by InvoicePositionDataViewModel property names.
        /// </summary>
        public static readonly Dictionary<string, string> DIC_IvoicePositionDataColumnCaption4ViewModel_DE
            = new Dictionary<string, string>()
            {
                { "InvoiceLineIdentifier", "Positionsnummer" },
                { "ItemSellersIdentifier", "Artikelnummer" },
                { "ItemName", "Bezeichnung" },
                { "InvoicedQuantity", "Menge" },
                { "InvoicedQuantityUnitOfMeasureCode", "Einheit" },
                { "ItemNetPreis", "Preis pro Einheit (netto)" },
                { "InvoiceLineNetAmount", "Gesamtpreis (netto)" },
                { "InvoicedItemVATInfo", "Umsatzsteuersatz" },
                { "ItemDescription", "Beschreibung" },
                { "InvoiceLineBuyerAccountingReference", "Kontierungshinweis" },
                { "ReferencedPurchaseOrderLineReference", "Nummer der Auftragsposition" },
                { "ItemBuyersIdentifier", "Artikelkennung des Käufers" }
            };
        /// <summary>
        /// Builds one view row per invoice line, each with a new GUID ID, reading only the first
        /// VAT entry of each line. Price details, line net amount and the first VAT category are
        /// required. A line lacking them fails the whole call with the exception message and leaves
        /// positionDataInfos as the empty array.
        /// </summary>
        public static UAManagement.BoolResult GetInvoicePositionDataInfos4View(invoice oInvoice, System.Globalization.CultureInfo ci, out UAManagement.Fibu.InvoicePositionDataViewModel[] positionDataInfos)
        {
            positionDataInfos = new UAManagement.Fibu.InvoicePositionDataViewModel[0];
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult() { Result = true };
            try
            {
                List<UAManagement.Fibu.InvoicePositionDataViewModel> tempPositionDataInfos = null;
                // The list exists only when there is at least one line. With no lines the result
                // below is null rather than an empty array.
                if (oInvoice.INVOICE_LINE != null && oInvoice.INVOICE_LINE.Length > 0)
                    tempPositionDataInfos = new List<UAManagement.Fibu.InvoicePositionDataViewModel>();
                if (oInvoice.INVOICE_LINE != null)
                {
                    for (int i = 0; i < oInvoice.INVOICE_LINE.Length; i++)
                    {
                        var positionInfo = new UAManagement.Fibu.InvoicePositionDataViewModel()
                        {
                            ID = Guid.NewGuid().ToString("N"),
                            InvoiceLineIdentifier = oInvoice.INVOICE_LINE[i].Invoice_line_identifier?.Value,
                            ItemSellersIdentifier = oInvoice.INVOICE_LINE[i].ITEM_INFORMATION?.Item_Sellers_identifier?.Value,
                            ItemName = oInvoice.INVOICE_LINE[i].ITEM_INFORMATION?.Item_name?.Value,
                            InvoicedQuantity = oInvoice.INVOICE_LINE[i].Invoiced_quantity?.Value,
                            InvoicedQuantityUnitOfMeasureCode = oInvoice.INVOICE_LINE[i].Invoiced_quantity_unit_of_measure_code?.Value,

                            ItemNetPreis = GetAsDouble(oInvoice.INVOICE_LINE[i].PRICE_DETAILS.Item_net_price.Value, ci),
                            InvoiceLineNetAmount = GetAsDouble(oInvoice.INVOICE_LINE[i].Invoice_line_net_amount.Value, ci),
                            InvoicedItemVATInfo = new UAManagement.Fibu.LineVATInfo()
                            {
                                VATCode = oInvoice.INVOICE_LINE[i].LINE_VAT_INFORMATION[0].Invoiced_item_VAT_category_code.Value,
                                VATPercent = oInvoice.INVOICE_LINE[i].LINE_VAT_INFORMATION[0].Invoiced_item_VAT_rate?.Value
                            },
                            ReferencedPurchaseOrderLineReference = oInvoice.INVOICE_LINE[i].Invoice_line_Buyer_accounting_reference?.Value,
                            ItemBuyersIdentifier = oInvoice.INVOICE_LINE[i].ITEM_INFORMATION?.Item_Buyers_identifier?.Value
                        };

                        tempPositionDataInfos.Add(positionInfo);
                    }
                }

                positionDataInfos = tempPositionDataInfos?.ToArray();
            }
            catch (Exception e)
            {
                boolResult.Result = false;
                boolResult.Error = new UAManagement.CManageError(e.Message);
            }

            return boolResult;
        }
    }
}
