// Added for the build: interfaces of the custom-bookkeeping contracts that the connectors
// (CCustomConnectEx, CDatevConnectStammDatenImport) implement or consume but whose declarations
// are not in the snapshot. Members are the ones the callers use.
namespace Dralalio.UACommonUD
{
    /// <summary>
    /// A custom bookkeeping for the extended connector (CCustomConnectEx): master data both ways
    /// and the mandant export, without booking import.
    /// </summary>
    public interface ICustomFibuEx
    {
        IStammDatenExportEx StammdatenExport { get; }

        IStammDatenImportEx StammdatenImport { get; }

        IMandantExportEx MandantExport { get; }
    }

    /// <summary>
    /// Master data read from the extended bookkeeping: account lists as rows of strings (column 0
    /// is the account number, column 1 its name) and the fields of one personal account.
    /// </summary>
    public interface IStammDatenExportEx
    {
        string[,] GetDebitorList(int nMandNr, int nKanzlei, int nBetriebNr);

        string[,] GetKreditorList(int nMandNr, int nKanzlei, int nBetriebNr);

        string[,] GetSachkontoList(int nMandNr, int nKanzlei, int nBetriebNr);

        void GetDebitorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sLCC_ID, out string sTAX_INFO,
                            out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN,
                            out string sIBAN2, out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1,
                            out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR,
                            out string sBIC1, out string sBIC2);

        void GetKreditorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sLCC_ID, out string sTAX_INFO,
                             out string sKOST_WERT, out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN,
                             out string sIBAN2, out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1,
                             out string sTEL2, out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR,
                             out string sBIC1, out string sBIC2);
    }

    /// <summary>Master data written into the extended bookkeeping, field by field.</summary>
    public interface IStammDatenImportEx
    {
        void SetSachkonto(long nNr, int nMandNr, string sBeschreibung);

        void SetDebitorKonto(long nNr, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                             string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sKUNDENNR, string sFIRMENBEZ,
                             string sMND_NAME, string sMND_STRASSE, int nMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG);

        void SetKreditorKonto(long nNr, int nSA, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                              string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sKUNDENNR, string sFIRMENBEZ,
                              string sMND_NAME, string sMND_STRASSE, int nMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG,
                              string sKOST1, string sKOST2, long nSachkontoNr, int nSteuersatz, int nBU);
    }

    /// <summary>
    /// Version 2 sends the country code, the contact fields and the postcode as text (leading zeros
    /// kept).
    /// </summary>
    public interface IStammDatenImportExV2 : IStammDatenImportEx
    {
        void SetDebitorKonto(long nNr, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                             string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sLKZ, string sSTRASSE,
                             string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL,
                             string sKUNDENNR, string sFIRMENBEZ, string sMND_NAME, string sMND_LKZ, string sMND_STRASSE, string sMND_PLZ,
                             string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG);

        void SetKreditorKonto(long nNr, int nSA, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                              string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sLKZ, string sSTRASSE,
                              string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL,
                              string sKUNDENNR, string sFIRMENBEZ, string sMND_NAME, string sMND_LKZ, string sMND_STRASSE, string sMND_PLZ,
                              string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG, string sKOST1, string sKOST2,
                              long nSachkontoNr, int nSteuersatz, int nBU);
    }

    /// <summary>The mandant's data read from the extended bookkeeping (postcode as a number).</summary>
    public interface IMandantExportEx
    {
        void GetMandantInfo(int nMandNr, int nKanzlei, out string sBESCHR, out int nWIRT_JAHR, out int nBUCHUNGSMONAT, out string sSTEUERNR,
                            out string sUSTID, out string sBANKKONTO, out string sBANKKONTO2, out string sBLZ, out string sBLZ2, out string sIBAN,
                            out string sIBAN2, out string sFIRMENBEZ, out string sSTRASSE, out int nPLZ, out string sORT, out string sLAND,
                            out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sPOSTFACH);
    }

    /// <summary>Version 2 delivers the postcode as text and an extra information field.</summary>
    public interface IMandantExportExV2 : IMandantExportEx
    {
        void GetMandantInfo(int nMandNr, int nKanzlei, out string sBESCHR, out int nWIRT_JAHR, out int nBUCHUNGSMONAT, out string sSTEUERNR,
                            out string sUSTID, out string sBANKKONTO, out string sBANKKONTO2, out string sBLZ, out string sBLZ2, out string sIBAN,
                            out string sIBAN2, out string sFIRMENBEZ, out string sSTRASSE, out string sPLZ, out string sORT, out string sLAND,
                            out string sTEL1, out string sTEL2, out string sFAX, out string sEMAIL, out string sPOSTFACH, out string sEXTRA_INFO);
    }

    /// <summary>
    /// Version 3 of the master data import: a bookkeeping that implements it takes single edited
    /// accounts (CCustomConnect.SupportStammImportV3 tests for it before exporting a single account).
    /// It adds no member to version 2.
    /// </summary>
    public interface IStammDatenImportV3 : IStammDatenImportV2, IStammDatenImport
    {
    }
}

namespace Dralalio.UACommonUD.CSVConnector.SubListSettings
{
    /// <summary>
    /// Chooser of export fields that the CSV export settings name in their SubPropertyList
    /// attribute; the base form lists the available fields with check boxes.
    /// </summary>
    public class DlgSubItemFactory : common_cs.AppSettings.SubListSettings.SubItemFactoryForm
    {
        public DlgSubItemFactory()
        {
            Text = "Export-Felder";
        }
    }
}
