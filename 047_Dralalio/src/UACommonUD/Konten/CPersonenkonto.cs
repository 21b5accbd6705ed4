/*
 * Holds the master data of a debtor or creditor account and converts it to and from a
 * PersonenKontoInfo transfer object; CSachkonto holds a general ledger account with tenant keys
 * and cost fields. ConvertFromPersonenKontoInfo builds the account through the constructor, which
 * rejects ledger account types, and then copies every field across. Its stored posting suggestion
 * is turned into a CLiefKonto by ConvertVorschlagInfo, which opens the ODBC connection if needed
 * to look up a description. ConvertToPersonenKontoInfo goes the other way and uses
 * ConvertStandardKontierung, which gives the suggestion a new UID on every call.
 */
using System;


using System.Data.Odbc;

using UAManagement.CAbgleich;
using UAManagement.Fibu;
using Dralalio.DB;


namespace Dralalio.UACommonUD.Konten
{
    /// <summary>
    /// Most properties are plain field wrappers. Identity comes from MandNr, Kanzlei, FIBU,
    /// BetriebsNr, Nr and SA, which Initialize sets and the converters carry in both directions.
    /// </summary>
    public class CPersonenkonto : CFibuKonto
    {
        KontoTyp _SA;
        long _nKONTO;
        long _nALT_BU_KONTO;

        /// <summary>
        /// After construction this is a fresh, empty CLiefKonto, not null. It stays null only if a
        /// caller assigns null.
        /// </summary>
        public CLiefKonto StandardKontierung
        {
            get
            {
                return _liefkonto;
            }
            set
            {
                _liefkonto = value;
            }
        }

        /// <summary>
        /// Exported as 1 or 0. On import only the value 1 gives true, so 2 or -1 also become false.
        /// </summary>
        public bool AskUserIfEmptyVorschlag
        {
            get
            {
                return _bAskUserIfEmpty;
            }
            set
            {
                _bAskUserIfEmpty = value;
            }
        }

        CLiefKonto _liefkonto = null;
        /// <summary>
        /// Defaults to true, so an account built directly asks the user unless told otherwise.
        /// </summary>
        bool _bAskUserIfEmpty = true;

        /// <summary>
        /// String fields start as empty strings, so reading an unloaded account gives "" instead of
        /// null. The importer can still write nulls coming from the info object.
        /// </summary>
        string _strFORMULAR = string.Empty;
        string _strU_ST_ID = string.Empty;
        string _strSTEUERNR = string.Empty;
        string _strKOST_WERT = string.Empty;
        int _nNZT;
        int _nZKZ;
        public int _nST;
        string _strSP = string.Empty;
        int _nMKZ;
        string _strBANKKONTO = string.Empty;
        string _strBLZ = string.Empty;
        string _strBANKKONTO2 = string.Empty;
        string _strBLZ2 = string.Empty;
        string _strIBAN = string.Empty;
        string _strIBAN2 = string.Empty;
        string _sBIC1 = string.Empty;
        string _sBIC2 = string.Empty;
        Kontakt _kontakt;

        string _strKUNDENNR = string.Empty;
        string _strFIRMENBEZ = string.Empty;
        string _strMND_NAME = string.Empty;
        string _strMND_STRASSE = string.Empty;
        string _sMND_PLZ_AN = string.Empty;
        string _strMND_ORT = string.Empty;
        string _strMND_POSTFACH = string.Empty;
        int _nMND_13B;
        string _strMND_RNR_MUSTER = string.Empty;
        int _nMND_EU;

        int _nKANZLEI;
        int _nFIBU;
        int _nMANDNR;
        int _nBETRIEBSNR;
        int m_nUkNr = 0;
        string _sWorkflowId = string.Empty;
        string _sWorkflowName = string.Empty;
        int m_nProblemFlag;
        int m_nEnableWFNotes;
        int m_nSEPA;

        string _sLKZ = string.Empty;
        string _sMND_LKZ = string.Empty;
        public CPersonenkonto(long nKontonummer, KontoTyp kontotyp, int nMandNr, int nKanzlei, int nBetriebNr,
            Context.FIBU fibu)
        {
            // Debitor and Kreditor are accepted; Sachkonto and Override throw before any field is
            // set.
            Initialize(nKontonummer, kontotyp, nMandNr, nKanzlei, nBetriebNr, fibu);
        }

        public CPersonenkonto(long nKontonummer, KontoTyp kontotyp, int nMandNr, int nKanzlei, int nBetriebNr,
            Context.FIBU fibu, string sConnStr)
        {
            Initialize(nKontonummer, kontotyp, nMandNr, nKanzlei, nBetriebNr, fibu);
        }

        private void Initialize(long nKontonummer, KontoTyp kontotyp, int nMandNr, int nKanzlei, int nBetriebNr,
            Context.FIBU fibu)
        {
            // The switch has no default branch. A KontoTyp value with no case, for example an
            // unlisted integer cast from PersonenKontoInfo.SA, passes without error.
            switch (kontotyp)
            {
                case KontoTyp.Debitor:
                    break;

                case KontoTyp.Kreditor:
                    break;

                case KontoTyp.Sachkonto:
                case KontoTyp.Override:
                    throw new Exception("Personenkonto kann nur vom KontoTyp \"Debitor\" oder \"Kreditor\" sein.");
            }

            // Kontakt must exist before the converters run, because they read and write its
            // members without a null check.
            _kontakt = new Kontakt();

            MandNr = nMandNr;
            Kanzlei = nKanzlei;
            FIBU = (int)fibu;
            BetriebsNr = nBetriebNr;
            Nr = nKontonummer;
            SA = kontotyp;

            // This replaces the null field initialiser. The suggestion therefore exists from the
            // start, and ConvertToPersonenKontoInfo always exports one unless a caller has cleared
            // it.
            _liefkonto = new CLiefKonto();
		}

		/// <summary>
		/// Flattens the account, its Kontakt and its standard suggestion into one transfer object.
		/// The boolean AskUserIfEmptyVorschlag becomes 1 or 0 so it can go into an integer column.
		/// </summary>
		public static PersonenKontoInfo ConvertToPersonenKontoInfo(CPersonenkonto cPersKonto)
		{
			// MND_NAME here is taken from Kontakt.Nachname, not from the MND_NAME property. The
			// importer fills both from the same value.
			PersonenKontoInfo result = new PersonenKontoInfo
			{
				BANKKONTO = cPersKonto.BANKKONTO,
				BANKKONTO2 = cPersKonto.BANKKONTO2,
				BEZEICHNUNG = cPersKonto.Bezeichung,
				BLZ = cPersKonto.BLZ,
				BLZ2 = cPersKonto.BLZ2,
				FIRMENBEZ = cPersKonto.FirmenBez,
				FORMULAR = cPersKonto.FORMULAR,
				IBAN = cPersKonto.IBAN,
				IBAN2 = cPersKonto.IBAN2,
				EMAIL = cPersKonto.Kontakt.EMail,
				FAX = cPersKonto.Kontakt.Fax,
				LAND = cPersKonto.Kontakt.Land,
				MND_NAME = cPersKonto.Kontakt.Nachname,
				ORT = cPersKonto.Kontakt.Ort,
				PLZ = cPersKonto.Kontakt.PLZ_AN,
				POSTFACH = cPersKonto.Kontakt.Postfach,
				STRASSE = cPersKonto.Kontakt.Strasse,
				TEL1 = cPersKonto.Kontakt.Tel1,
				TEL2 = cPersKonto.Kontakt.Tel2,
				KONTO = cPersKonto.KONTO,
				KOST_WERT = cPersKonto.KOST_WERT,
				KUNDENNR = cPersKonto.KundenNr,
				MKZ = cPersKonto.MKZ,
				MND_13B = cPersKonto.MND_13B,
				MND_EU = cPersKonto.MND_EU,
				MND_ORT = cPersKonto.MND_ORT,
				MND_PLZ = cPersKonto.MND_PLZ_AN,
				MND_POSTFACH = cPersKonto.MND_POSTFACH,
				MND_RNR_MUSTER = cPersKonto.MND_RNR_MUSTER,
				MND_STRASSE = cPersKonto.MND_STRASSE,
				NZT = cPersKonto.NZT,
				PROBLEMFLAG = cPersKonto.ProblemFlag,
				SP = cPersKonto.SP,
				ST = cPersKonto.ST,
				UKNR = cPersKonto.UkNr,
				U_ST_ID = cPersKonto.U_ST_ID,
				W_IDNR = cPersKonto.W_IDNR,
				ZKZ = cPersKonto.ZKZ,
				STEUERNR = cPersKonto.STEUERNR,
				BIC1 = cPersKonto.BIC1,
				BIC2 = cPersKonto.BIC2,
				WORKFLOWId = cPersKonto.WorkflowId,
				WORKFLOWNAME = cPersKonto.WorkflowName,
				ENABLE_WFNOTES = cPersKonto.EnableWFNotes,
				SEPA = cPersKonto.SEPA,
				ALT_BU_KONTO = cPersKonto.ALT_BU_KONTO,
				LKZ = cPersKonto.LKZ,
				MND_LKZ = cPersKonto.MND_LKZ,
				ASK_USER_IF_EMPTY_VORSCHLAG = cPersKonto.AskUserIfEmptyVorschlag ? 1 : 0,

				BETRIEBNR = cPersKonto.BetriebsNr,
				MANDNR = cPersKonto.MandNr,
				FIBU = cPersKonto.FIBU,
				NR = cPersKonto.Nr,
				KANZLEI = cPersKonto.Kanzlei,
				SA = (int)cPersKonto.SA
			};
			result.MINUS_GUTSCHRIFT = cPersKonto.MINUS_GUTSCHRIFT;
			result.W_IDNR = cPersKonto.W_IDNR;

			// Skipped only when StandardKontierung was set to null. Otherwise each export creates
			// a suggestion with a new UID.
			if (cPersKonto.StandardKontierung != null)
			{
				result.KontenVorschlag = ConvertStandardKontierung(cPersKonto.StandardKontierung);
			}

			// Clears Error explicitly, so the returned object reports success.
			result.Error = null;

			return result;
		}

		/// <summary>
		/// Rebuilds an account from the transfer object. The account type comes from pkInfo.SA, so
		/// a Sachkonto or Override value makes the constructor throw before anything is copied. The
		/// numeric tenant keys come from the parameters, not from pkInfo.
		/// </summary>
		public static CPersonenkonto ConvertFromPersonenKontoInfo(PersonenKontoInfo pkInfo, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection odbcCon)
		{
			CPersonenkonto cPersKonto = new CPersonenkonto(pkInfo.NR, (KontoTyp)pkInfo.SA, nMandNr, nKanzlei, nBetriebNr, (Context.FIBU)nFibu);
			cPersKonto.BANKKONTO = pkInfo.BANKKONTO;
			cPersKonto.BANKKONTO2 = pkInfo.BANKKONTO2;
			cPersKonto.Bezeichung = pkInfo.BEZEICHNUNG;
			cPersKonto.BLZ = pkInfo.BLZ;
			cPersKonto.BLZ2 = pkInfo.BLZ2;
			cPersKonto.FirmenBez = pkInfo.FIRMENBEZ;
			cPersKonto.FORMULAR = pkInfo.FORMULAR;
			cPersKonto.IBAN = pkInfo.IBAN;
			cPersKonto.IBAN2 = pkInfo.IBAN2;
			// Kontakt was created in Initialize, so these assignments cannot hit a null Kontakt.
			cPersKonto.Kontakt.EMail = pkInfo.EMAIL;
			cPersKonto.Kontakt.Fax = pkInfo.FAX;
			cPersKonto.Kontakt.Land = pkInfo.LAND;
			cPersKonto.Kontakt.Nachname = pkInfo.MND_NAME;
			cPersKonto.Kontakt.Ort = pkInfo.ORT;
			cPersKonto.Kontakt.PLZ_AN = pkInfo.PLZ;
			cPersKonto.Kontakt.Postfach = pkInfo.POSTFACH;
			cPersKonto.Kontakt.Strasse = pkInfo.STRASSE;
			cPersKonto.Kontakt.Tel1 = pkInfo.TEL1;
			cPersKonto.Kontakt.Tel2 = pkInfo.TEL2;
			cPersKonto.KONTO = pkInfo.KONTO;
			cPersKonto.KOST_WERT = pkInfo.KOST_WERT;
			cPersKonto.KundenNr = pkInfo.KUNDENNR;
			cPersKonto.MKZ = pkInfo.MKZ;
			cPersKonto.MND_13B = pkInfo.MND_13B;
			cPersKonto.MND_EU = pkInfo.MND_EU;
			// The same MND_NAME feeds both Kontakt.Nachname and this property, which keeps the two
			// equal after an import.
			cPersKonto.MND_NAME = pkInfo.MND_NAME;
			cPersKonto.MND_ORT = pkInfo.MND_ORT;
			cPersKonto.MND_PLZ_AN = pkInfo.MND_PLZ;
			cPersKonto.MND_POSTFACH = pkInfo.MND_POSTFACH;
			cPersKonto.MND_RNR_MUSTER = pkInfo.MND_RNR_MUSTER;
			cPersKonto.MND_STRASSE = pkInfo.MND_STRASSE;
			cPersKonto.NZT = pkInfo.NZT;
			cPersKonto.ProblemFlag = pkInfo.PROBLEMFLAG;
			cPersKonto.SP = pkInfo.SP;
			cPersKonto.ST = pkInfo.ST;
			cPersKonto.UkNr = pkInfo.UKNR;
			cPersKonto.U_ST_ID = pkInfo.U_ST_ID;
			cPersKonto.ZKZ = pkInfo.ZKZ;
			cPersKonto.STEUERNR = pkInfo.STEUERNR;
			cPersKonto.BIC1 = pkInfo.BIC1;
			cPersKonto.BIC2 = pkInfo.BIC2;
			cPersKonto.WorkflowId = pkInfo.WORKFLOWId;
			cPersKonto.WorkflowName = pkInfo.WORKFLOWNAME;
			cPersKonto.EnableWFNotes = pkInfo.ENABLE_WFNOTES;
			cPersKonto.SEPA = pkInfo.SEPA;
			cPersKonto.ALT_BU_KONTO = pkInfo.ALT_BU_KONTO;
			cPersKonto.LKZ = pkInfo.LKZ;
			cPersKonto.MND_LKZ= pkInfo.MND_LKZ;
			cPersKonto.AskUserIfEmptyVorschlag = pkInfo.ASK_USER_IF_EMPTY_VORSCHLAG == 1;

			// The suggestion is converted only if it has a non-empty UID; only then is odbcCon
			// used. Otherwise the account keeps the empty CLiefKonto created by the constructor.
			if (pkInfo.KontenVorschlag != null && !String.IsNullOrEmpty(pkInfo.KontenVorschlag.UID))
			{
				cPersKonto.StandardKontierung = ConvertVorschlagInfo(pkInfo.KontenVorschlag, nMandNr, nKanzlei, nBetriebNr, nFibu, odbcCon);
			}

			// The booking suggestions are taken over as they arrive, with the same UID test. If
			// the test fails, BuchungsVorschlag is left unset.
			if (pkInfo.KontenVorschlaege != null && !String.IsNullOrEmpty(pkInfo.KontenVorschlaege.UID))
			{
				cPersKonto.BuchungsVorschlag = pkInfo.KontenVorschlaege;
			}
			cPersKonto.MINUS_GUTSCHRIFT = pkInfo.MINUS_GUTSCHRIFT;
			cPersKonto.W_IDNR = pkInfo.W_IDNR;
			return cPersKonto;
		}

		/// <summary>
		/// Returns null for a null input. BETRAG_TYP, MINUS_GUTSCHRIFT and STEUER_SATZ are always
		/// written as 0, whatever values liefKonto holds. Cost values turn into strings, and null
		/// stays null.
		/// </summary>
		public static Sys_Konten_VorschlagInfo ConvertStandardKontierung(CLiefKonto liefKonto)
		{
			Sys_Konten_VorschlagInfo svInfo = null;

			if (liefKonto != null)
			{
				// The "N" format gives 32 hex digits without hyphens, and ToUpper makes them
				// capitals. Two exports of the same account therefore get different UIDs.
				svInfo = new Sys_Konten_VorschlagInfo
				{
					BETRAG_TYP = 0,
					BU = liefKonto.BU,
					KONTO = liefKonto.Nr,
					KOST1 = liefKonto.Kost_1 == null ? null : liefKonto.Kost_1.ToString(),
					KOST2 = liefKonto.Kost_2 == null ? null : liefKonto.Kost_2.ToString(),
					MINUS_GUTSCHRIFT = 0,
					STEUER_SATZ = 0,
					UID = Guid.NewGuid().ToString("N").ToUpper()
				};
			}
			return svInfo;
		}

		/// <summary>
		/// Returns null for a null input without touching the connection. The UID is not checked
		/// here; ConvertFromPersonenKontoInfo does that before calling.
		/// </summary>
		public static CLiefKonto ConvertVorschlagInfo(Sys_Konten_VorschlagInfo kvInfo, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection odbcCon)
		{
			CLiefKonto liefKonto = null;
			if (kvInfo != null)
			{
				// The connection is opened for the description lookup if needed and is not closed
				// here. Closing it afterwards is up to the caller.
				if (odbcCon.State != System.Data.ConnectionState.Open)
				{
					odbcCon.Open();
				}

				liefKonto = new CLiefKonto();
				liefKonto.MandNr = nMandNr;
				liefKonto.Kanzlei = nKanzlei;
				liefKonto.BetriebsNr = nBetriebNr;
				liefKonto.Fibu = nFibu;
				// The description comes from the database through the connection, not from kvInfo.
				// It therefore needs the connection opened above.
				liefKonto.StrBeschreibung = Sys_Konten_Vorschlag.GetDescriptionByID(kvInfo, odbcCon);
				liefKonto.BU = kvInfo.BU;
				liefKonto.Nr = kvInfo.KONTO;
				liefKonto.STEUERSATZ = kvInfo.STEUER_SATZ;
				liefKonto.Kost_1 = kvInfo.KOST1;
				liefKonto.Kost_2 = kvInfo.KOST2;
                liefKonto.MINUS_GUTSCHRIFT = kvInfo.MINUS_GUTSCHRIFT;
				// A null TEXT becomes "", so consumers of Text never see null from this path.
				liefKonto.Text = kvInfo.TEXT ?? "";
                liefKonto.UKNR = kvInfo.UKNR;
            }
            return liefKonto;
		}

		public KontoTyp SA
		{
			get { return _SA; }
			set { _SA = value; }
		}

		public long KONTO
		{
			get { return _nKONTO; }
			set { _nKONTO = value; }
		}

		public long ALT_BU_KONTO
		{
			get { return _nALT_BU_KONTO; }
			set { _nALT_BU_KONTO = value; }
		}

		public string FORMULAR
		{
			get { return _strFORMULAR; }
			set { _strFORMULAR = value; }
		}

		public string U_ST_ID
		{
			get { return _strU_ST_ID; }
			set { _strU_ST_ID = value; }
		}

		public string STEUERNR
		{
			get { return _strSTEUERNR; }
			set { _strSTEUERNR = value; }
		}

		public string KOST_WERT
		{
			get { return _strKOST_WERT; }
			set { _strKOST_WERT = value; }
		}

		public int NZT
		{
			get { return _nNZT; }
			set { _nNZT = value; }
		}

		public int ZKZ
		{
			get { return _nZKZ; }
			set { _nZKZ = value; }
		}

		public string SP
		{
			get { return _strSP; }
			set { _strSP = value; }
		}

		public int ST
		{
			get { return _nST; }
			set { _nST = value; }
		}

		public int MKZ
		{
			get { return _nMKZ; }
			set { _nMKZ = value; }
		}

		public string BANKKONTO
		{
			get { return _strBANKKONTO; }
			set { _strBANKKONTO = value; }
		}

		public string BLZ
		{
			get { return _strBLZ; }
			set { _strBLZ = value; }
		}

		public string BANKKONTO2
		{
			get { return _strBANKKONTO2; }
			set { _strBANKKONTO2 = value; }
		}

		public string BLZ2
		{
			get { return _strBLZ2; }
			set { _strBLZ2 = value; }
		}

		public string IBAN
		{
			get { return _strIBAN; }
			set { _strIBAN = value; }
		}

		public string IBAN2
		{
			get { return _strIBAN2; }
			set { _strIBAN2 = value; }
		}

		public string BIC1
		{
			get { return _sBIC1; }
			set { _sBIC1 = value; }
		}

		public string BIC2
		{
			get { return _sBIC2; }
			set { _sBIC2 = value; }
		}

		public Kontakt Kontakt
		{
			get { return _kontakt; }
			set { _kontakt = value; }
		}
		public string KundenNr
		{
			get { return _strKUNDENNR; }
			set { _strKUNDENNR = value; }
		}

		public string FirmenBez
		{
			get { return _strFIRMENBEZ; }
			set { _strFIRMENBEZ = value; }
		}

		public string MND_NAME
		{
			get { return _strMND_NAME; }
			set { _strMND_NAME = value; }
		}

		public string MND_STRASSE
		{
			get { return _strMND_STRASSE; }
			set { _strMND_STRASSE = value; }
		}

		/// <summary>
		/// Numeric view of the stored postcode text. Text that does not parse gives 0, for example
		/// an empty string or "A-1010", while "80331" gives 80331. Leading zeros are lost: "01067"
		/// reads as 1067, and writing that back stores "1067".
		/// </summary>
		public int MND_PLZ
		{
			get
			{
				int result = 0;
				int.TryParse(_sMND_PLZ_AN, out result);
				return result;
			}
			set { _sMND_PLZ_AN = value.ToString(); }
		}

		/// <summary>
		/// Raw postcode text kept as entered. It is the value that is actually exported.
		/// </summary>
		public string MND_PLZ_AN
		{
			get { return _sMND_PLZ_AN; }
			set { _sMND_PLZ_AN = value; }
		}

		public string MND_ORT
		{
			get { return _strMND_ORT; }
			set { _strMND_ORT = value; }
		}

		public string MND_POSTFACH
		{
			get { return _strMND_POSTFACH; }
			set { _strMND_POSTFACH = value; }
		}
		public int MND_13B
		{
			get { return _nMND_13B; }
			set { _nMND_13B = value; }
		}

		public string MND_RNR_MUSTER
		{
			get { return _strMND_RNR_MUSTER; }
			set { _strMND_RNR_MUSTER = value; }
		}

		public int MND_EU
		{
			get { return _nMND_EU; }
			set { _nMND_EU = value; }
		}

		public int Kanzlei
		{
			get { return _nKANZLEI; }
			set { _nKANZLEI = value; }
		}

		public int FIBU
		{
			get { return _nFIBU; }
			set { _nFIBU = value; }
		}

		public int MandNr
		{
			get { return _nMANDNR; }
			set { _nMANDNR = value; }
		}

		public int BetriebsNr
		{
			get { return _nBETRIEBSNR; }
			set { _nBETRIEBSNR = value; }
		}

		/// <summary>
		/// Backed by the inherited sDescription, so it always matches the base class description.
		/// </summary>
		public string Bezeichung
		{
			get { return sDescription; }
			set { sDescription = value; }
		}

		public int UkNr
		{
			get { return m_nUkNr; }
			set { m_nUkNr = value; }
		}

		public int ProblemFlag
		{
			get { return m_nProblemFlag; }
			set { m_nProblemFlag = value; }
		}

		public int EnableWFNotes
		{
			get { return m_nEnableWFNotes; }
			set { m_nEnableWFNotes = value; }
		}

		public string WorkflowId
		{
			get { return _sWorkflowId; }
			set { _sWorkflowId = value; }
		}

		public string WorkflowName
		{
			get { return _sWorkflowName; }
			set { _sWorkflowName = value; }
		}

		public int SEPA
		{
			get { return m_nSEPA; }
			set { m_nSEPA = value; }
		}

		public string LKZ
		{
			get { return _sLKZ; }
			set { _sLKZ = value; }
		}
		public string MND_LKZ
		{
			get { return _sMND_LKZ; }
			set { _sMND_LKZ = value; }
  }

		/// <summary>
		/// Imported and exported outside the object initialisers. It stays independent of the
		/// MINUS_GUTSCHRIFT of StandardKontierung.
		/// </summary>
		public int MINUS_GUTSCHRIFT { get; set; }

		public string W_IDNR { get; set; }

		/// <summary>
		/// Only set on import when the incoming set has a non-empty UID.
		/// </summary>
		public SysBuVorschlagInfos BuchungsVorschlag { get; set; }
	}

    /// <summary>
    /// Ledger account with tenant keys, a description and cost fields. It is separate from
    /// CPersonenkonto, which refuses the Sachkonto type.
    /// </summary>
    public class CSachkonto : CFibuKonto
    {
        /// <summary>
        /// The key fields start at -1, so an account whose keys were never assigned can be told
        /// apart from one with key 0.
        /// </summary>
        private int _nMandNr = -1;
        private int _nKanzlei = -1;
        private int _nFibu = -1;
        private int _nBetriebsNr = -1;
        /// <summary>
        /// KTR and KST are strings despite the _n prefix, and they start as "".
        /// </summary>
        private string _nKTR = "";
        private string _nKST = "";

        public int MandNr
        {
            get { return _nMandNr; }
            set { _nMandNr = value; }
        }

        public int Kanzlei
        {
            get { return _nKanzlei; }
            set { _nKanzlei = value; }
        }

        public int Fibu
        {
            get { return _nFibu; }
            set { _nFibu = value; }
        }

        public int BetriebsNr
        {
            get { return _nBetriebsNr; }
            set { _nBetriebsNr = value; }
        }

        /// <summary>
        /// Shares the inherited sDescription, like Bezeichung in CPersonenkonto.
        /// </summary>
        public string StrBeschreibung
        {
            get { return sDescription; }
            set { sDescription = value; }
        }

        public string KTR
        {
            get { return _nKTR; }
            set { _nKTR = value; }
        }

        public string KST
        {
            get { return _nKST; }
            set { _nKST = value; }
        }

        public CSachkonto()
        {
	        // Starts as an empty array, so code can loop over the sub-accounts of a new account
	        // without a null check. A caller can still assign null later.
	        Unterkonten = new UKNRInfo[0];
        }

	    public UKNRInfo[] Unterkonten { get; set; }
    }
}
