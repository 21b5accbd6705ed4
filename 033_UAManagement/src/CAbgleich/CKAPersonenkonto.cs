using System;
using System.Collections.Generic;

using UAManagement.Helpers;

namespace UAManagement.CAbgleich
{
	/// <summary>
	/// Holds the fields of a customer (Debitor) or supplier (Kreditor) account as a name-to-value
	/// map. Properties are write-only; only keys that were set appear in Data.
	/// </summary>
	public class CKAPersonenkonto
	{
		public CKAPersonenkonto(int mandantNr, int kanzleiNr, FIBUState fibu, int betriebsNummer, int nKontonummer, KontoTyp kontotyp)
		{
			// Undefined and Sachkonto are rejected; every other value, including ones outside the
			// named cases, is accepted via default.
			switch (kontotyp)
			{
				case KontoTyp.Undefined:
				case KontoTyp.Sachkonto:
					{
						throw new Exception("Personenkonto kann nur vom KontoTyp \"Debitor\" oder \"Kreditor\" sein.");
					}
				case KontoTyp.Debitor:
				case KontoTyp.Kreditor:
				default:
					{

						MandNr = mandantNr;
						Kanzlei = kanzleiNr;
						FIBU = (int)fibu;
						BetriebsNr = betriebsNummer;
						Nr = nKontonummer;
						SA = kontotyp;

						break;
					}
			}
		}




		/// <summary>
		/// Short form for callers without office or business number; both are stored as 0.
		/// </summary>
		public CKAPersonenkonto(int mandantNr, FIBUState fibu, int nKontonummer, KontoTyp kontotyp)
		{
			switch (kontotyp)
			{
				case KontoTyp.Undefined:
				case KontoTyp.Sachkonto:
					{
						throw new Exception("Personenkonto kann nur vom KontoTyp \"Debitor\" oder \"Kreditor\" sein.");
					}
				case KontoTyp.Debitor:
				case KontoTyp.Kreditor:
				default:
					{

						MandNr = mandantNr;
						Kanzlei = 0;
						FIBU = (int)fibu;
						BetriebsNr = 0;
						Nr = nKontonummer;
						SA = kontotyp;

						break;
					}
			}
		}





		/// <summary>
		/// Keys are the uppercase field names used by the setters; setting a property again
		/// overwrites its entry.
		/// </summary>
		private Dictionary<string, object> _Data = new Dictionary<string, object>();

		public Dictionary<string, object> Data
		{
			get { return _Data; }
		}



		/// <summary>
		/// Kontonummer
		/// </summary>
		public int Nr { set { _Data["NR"] = value; } }

		/// <summary>
		/// SA
		/// </summary>
		public KontoTyp SA { set { _Data["SA"] = value; } }

		/// <summary>
		/// Sachkonto
		/// </summary>
		public int KONTO { set { _Data["KONTO"] = value; } }

		/// <summary>
		/// Vorlage Bilanzkonto
		/// </summary>
		public string FORMULAR { set { _Data["FORMULAR"] = value; } }

		/// <summary>
		/// Umsatzsteuer Identifikationsnummer
		/// </summary>
		public string U_ST_ID { set { _Data["U_ST_ID"] = value; } }

		/// <summary>
		/// Steuernummer
		/// </summary>
		public string STEUERNR { set { _Data["STEUERNR"] = value; } }

		/// <summary>
		/// Hauptkostenstelle
		/// </summary>
		public string KOST_1 { set { _Data["KOST_1"] = value; } }

		/// <summary>
		/// Nebenkostenstelle
		/// </summary>
		public string KOST_2 { set { _Data["KOST_2"] = value; } }

		/// <summary>
		/// Kostenträger
		/// </summary>
		public string KOST_WERT { set { _Data["KOST_WERT"] = value; } }

		/// <summary>
		/// Zahlungsbedingung
		/// </summary>
		public int NZT { set { _Data["NZT"] = value; } }

		/// <summary>
		/// Zahlungsverzug in Tagen
		/// </summary>
		public int ZKZ { set { _Data["ZKZ"] = value; } }

		/// <summary>
		/// Sperrkennzeichen
		/// </summary>
		public string SP { set { _Data["SP"] = value; } }

		/// <summary>
		/// Steuern zahlfällig am
		/// </summary>
		public int ST { set { _Data["ST"] = value; } }

		/// <summary>
		/// Mahnkennzeichen (Nichtsetzen der automatischen Mahnprozedur) 1=Kunde gemahnt
		/// </summary>
		public int MKZ { set { _Data["MKZ"] = value; } }

		/// <summary>
		/// Bankkonto
		/// </summary>
		public string BANKKONTO { set { _Data["BANKKONTO"] = value; } }

		/// <summary>
		/// Bankleitzahl
		/// </summary>
		public string BLZ { set { _Data["BLZ"] = value; } }

		/// <summary>
		/// Bankkonto für Zahlungsvorschläge
		/// </summary>
		public string BANKKONTO2 { set { _Data["BANKKONTO2"] = value; } }

		/// <summary>
		/// Bankleitzahl für Zahlungsvorschläge
		/// </summary>
		public string BLZ2 { set { _Data["BLZ2"] = value; } }

		/// <summary>
		/// IBAN (Internationale Bankkontonummer)
		/// </summary>
		public string IBAN { set { _Data["IBAN"] = value; } }

		/// <summary>
		/// IBAN für Zahlungsvorschläge
		/// </summary>
		public string IBAN2 { set { _Data["IBAN2"] = value; } }

		/// <summary>
		/// Strasse
		/// </summary>
		public string Strasse { set { _Data["STRASSE"] = value; } }

		/// <summary>
		/// Postleitzahl
		/// </summary>
		public int PLZ { set { _Data["PLZ"] = value; } }

		/// <summary>
		/// Ort
		/// </summary>
		public string Ort { set { _Data["ORT"] = value; } }

		/// <summary>
		/// Land
		/// </summary>
		public string Land { set { _Data["LAND"] = value; } }

		/// <summary>
		/// Telefon 1
		/// </summary>
		public string Tel1 { set { _Data["TEL1"] = value; } }

		/// <summary>
		/// Telefon 2
		/// </summary>
		public string Tel2 { set { _Data["TEL2"] = value; } }

		/// <summary>
		/// Faxnummer
		/// </summary>
		public string Fax { set { _Data["FAX"] = value; } }

		/// <summary>
		/// E-Mail
		/// </summary>
		public string EMail { set { _Data["EMAIL"] = value; } }

		/// <summary>
		/// Postfach
		/// </summary>
		public string Postfach { set { _Data["POSTFACH"] = value; } }

		/// <summary>
		/// Kunden-/Lieferantennummer
		/// </summary>
		public string KundenNr { set { _Data["KUNDENNR"] = value; } }

		/// <summary>
		/// Firmenbezeichnung
		/// </summary>
		public string FirmenBez { set { _Data["FIRMENBEZ"] = value; } }

		/// <summary>
		/// Mandantenname
		/// </summary>
		public string MND_NAME { set { _Data["MND_NAME"] = value; } }

		/// <summary>
		/// Mandantenstrasse
		/// </summary>
		public string MND_STRASSE { set { _Data["MND_STRASSE"] = value; } }

		/// <summary>
		/// Mandanten-Postleitzahl
		/// </summary>
		public int MND_PLZ { set { _Data["MND_PLZ"] = value; } }

		/// <summary>
		/// Mandantenort
		/// </summary>
		public string MND_ORT { set { _Data["MND_ORT"] = value; } }

		/// <summary>
		/// Mandantenpostfach
		/// </summary>
		public string MND_POSTFACH { set { _Data["MND_POSTFACH"] = value; } }

		/// <summary>
		/// 1=13B-Rechnungsnummer vorhanden
		/// </summary>
		public int MND_13B { set { _Data["MND_13B"] = value; } }

		/// <summary>
		/// Rechnungsnummer-Muster (NNNNN=Debkreditor-Nummer, IIII=Rechnungsnummer,
		/// AAAA=Jahr, MM=Monat, TT=Tag)
		/// </summary>
		public string MND_RNR_MUSTER { set { _Data["MND_RNR_MUSTER"] = value; } }

		/// <summary>
		/// Innergemeinschaftliche Lieferung
		/// </summary>
		public int MND_EU { set { _Data["MND_EU"] = value; } }

		public int Kanzlei { set { _Data["KANZLEI"] = value; } }

		public int FIBU { set { _Data["FIBU"] = value; } }

		public int MandNr { set { _Data["MANDNR"] = value; } }

		public int BetriebsNr { set { _Data["BETRIEBNR"] = value; } }

		public string Bezeichung { set { _Data["BEZEICHNUNG"] = value; } }

		public int ProblemFlag { set { _Data["PROBLEMFLAG"] = value; } }

		public long UKNR { set { _Data["UKNR"] = value; } }




	}
}
