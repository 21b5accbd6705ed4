using Dralalio.UACommonUD.Konten;
using UAManagement;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.FibuSettingsCtrl;

using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Contract a bookkeeping connector implements so the archive can exchange account, cost-centre
	/// and mandant master data, validate index fields and export documents.
	/// </summary>
	public interface IExternFibu
	{
				/// <summary>
		/// Das UAManagement.Konto gibt Auskunft über den bereitzustellenden Sachkonto-, Personenkontotyp, 
		/// sowie dessen zu verwendende einzelne Felder ( inkl. Zuordnung von Fibu-Indexfeld und Konto-Eigenschaftsfeld )
		/// </summary>
		CKonten				Konten { get; set; }
		
		/// <summary>
		/// Indikator, ob ein Konto pro Buchung automatisch in die Fibu exportiert
		/// wird, wenn eine SEPA-PI-Zahlung mit dem Buchungskonto ausgelöst wird.
		/// </summary>
		bool AutoExport { get; set; }


		/// <summary>
		/// Sets the booking period for the given mandant; the false return is the only failure
		/// signal the caller gets.
		/// </summary>
		bool				SetBuPeriode( int nMandNr, string strBuPeriode );

		/// <summary>
		/// Period last set through SetBuPeriode, read back by callers that pass it on to imports
		/// and exports.
		/// </summary>
		string				BUPeriode { get; }

		/// <summary>
		/// The CanExport flags let callers test whether a single or bulk export of person and
		/// general ledger accounts exists before offering it.
		/// </summary>
		bool				CanExportSinglePK { get; }

		bool				CanExportSingleSK { get; }

		bool				CanExportAllSK { get; }

		bool				CanExportAllPK { get; }

		/// <summary>
		/// <b>VS2010:</b>Die Fibu wird aufgefordert das Sachkonto in die Fibu zu schreiben bzw. ggf. __alle__ Sachkonten in die Fibu zu schreiben.
		/// </summary>
		/// <param name="sk"></param>
		/// <returns></returns>
		bool ExportSingle( CSachkonto sk );
		/// <summary>
		/// <b>VS2010:</b>Die Fibu wird aufgefordert das Personenkonto in die Fibu zu schreiben bzw. ggf. __alle__ Personenkonten in die Fibu zu schreiben.
		/// </summary>
		/// <param name="pk"></param>
		/// <returns></returns>
		bool ExportSingle( CPersonenkonto pk );
		/// <summary>
		/// Import aller PK-Konto-Stammdaten, die noch nicht im Dralalio vorhanden sind
		/// </summary>
		/// <param name="strBuPeriode"></param>
		/// <param name="kontotyp"></param>
		/// <returns></returns>
		bool				ImportPK( string strBuPeriode, CAbgleich.KontoTyp kontotyp );
		/// <summary>
		/// Import aller Sachkonto-Daten
		/// </summary>
		/// <param name="strBUPeriode"></param>
		/// <returns></returns>
		bool				ImportSK( string strBUPeriode );

		/// <summary>
		/// Gibt zurück, ob von der fibu Kostenstellen exportiert werden können.
		/// </summary>
		bool				CanExportKostenstellen { get; }

		/// <summary>
		/// Gibt zurück, ob von der fibu Kostenstellen importiert werden können.
		/// </summary>
		bool				CanImportKostenstellen { get; }

		/// <summary>
		/// Indicates whether the connector supports the third version of master data import;
		/// callers check this before using the extended contracts.
		/// </summary>
		bool				SupportStammImportV3 { get; }

		bool				SupportStammExportV3 { get; }

		/// <summary>
		/// Import des Mandanten
		/// </summary>
		/// <returns></returns>
		int					ImportMandant();

		/// <summary>
		/// Import aller Kostenstellen 
		/// </summary>
		bool				ImportKostenstellen();

		/// <summary>
		/// Export einer Kostenstelle in die Fibu
		/// </summary>
		/// <param name="kostenstelle"></param>
		/// <returns></returns>
		bool				ExportSingle(UDKostenStelleInfo kostenstelle);

		/// <summary>
		/// Das Interface bietet eine klar vorgegebene Validierung.
		/// Es gibt zwei Möglichkeiten ob im Validator der UA-Client Indexinformationen hinzufügt
		///		- alle relevanten Informationen sind bereits vorhanden (selbesitzend)
		///			somit muss je Indexinformation, die Fehlermeldung, der State alle
		///			Infos für ALLE Indexfelder ausgearbeitet werden
		///		- der IdxFieldValidatorHandler kann der UA-Client die eigenen Infos mitgeben -> alleinstehend
		///			somit muss je Indexinformation, lediglich die Fehlermeldung ausgearbeitet werden
		/// </summary>
		CFibuValidatorManager ValidatorManager { get; set; }

		/// <summary>
		/// Defaultwert ist die Nummer des Buchungskreises aus dem Dralalio
		/// </summary>
		/// <param name="bu">Buchungskreisnummer aus dem Dralalio</param>
		/// <returns></returns>
		int				ValidateBUField(int bu);

		/// <summary>
		/// Erwartet ein Dictionary<string, string> mit den Indexfeldwerten
		/// inkl. Pagestore und BLAZ und Betriebnr
		/// </summary>
		/// <param name="PruefData">Dictionary<IdxFeldname, IdxFeldWert></param>
		/// <returns></returns>
		bool ValidateAllFields(Dictionary<string, string> PruefData);

		/// <summary>
		/// Ends the connector session; returns false if it could not be closed.
		/// </summary>
		bool				Close();

		/// <summary>
		/// Bietet die Ansicht des Fibu-Menüs/-Settungsbereich
		/// </summary>
		CFibuSettingsViewBuilder SettingsProvider { get; set; }

		/// <summary>
		/// When the mandant managed by the current instance of the fibu connector changes, this method will be called
		/// to signalize the change of the mandant and let the connector react accordingly to that event
		/// </summary>
		void OnMandantChanged();

		/// <summary>
		/// The three ExportBW overloads export a document, a folder or a whole stack for one
		/// booking period and mandant into the target directory.
		/// </summary>
		void ExportBW( CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir );
		void ExportBW( CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir );
		void ExportBW( CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir );
	}
}
