/*
 * Connects an external accounting plug-in (ICustomFibu) to the local store behind the IExternFibu
 * contract. Capability checks test which parts of the plug-in are present (StammdatenExport,
 * StammdatenImport, BewegungsdatenImport, MandantExport) and which versioned interfaces they
 * implement, and every public operation is gated by one of them. Import methods pull person
 * accounts, general ledger accounts, cost centres or the Mandant from the plug-in's export side
 * and add or edit them locally through CKonten or UAManagement.Fibu. Export methods push single
 * accounts, cost centres or booking data to the plug-in's import side. Per-account failures are
 * collected into LastErrorMessage rather than thrown, and CKonten message output is suppressed for
 * the length of each bulk import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Fibu;
using Dralalio.UACommonUD.Konten;
using System.Data.Odbc;
using System.Data;
using Dralalio.Common;
using Dralalio.DB;
using UAManagement;
using Dralalio.Context;
using Dralalio.DB.Sql;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.FibuSettingsCtrl;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// the gateway for connect to the Custom-DLL
	/// </summary>
	public class CCustomConnect : IExternFibu
	{
		/// <summary>
		/// The plug-in given to the constructor, which may be null; every capability check tests
		/// for null before any member is used.
		/// </summary>
		public ICustomFibu ICustomFib
		{
			get { return _iCustomFib; }
		}

		private CMandantContext _MandantenContext = null;
		private CSystemContext _SystemContext = null;
		private CUserContext _UserContext = null;
		/// <summary>
		/// All calls to the plug-in go through a capability check that first tests this field and
		/// the sub-interface involved for null.
		/// </summary>
		private ICustomFibu _iCustomFib;
		/// <summary>
		/// Cleared at the start of ImportPK, ImportSK and ImportMandant and filled with a joined
		/// list of failures when any account or the Mandant could not be written.
		/// </summary>
		private string _LastErrorMessage = String.Empty;
		/// <summary>
		/// Performs local lookups, Add and Edit for accounts; bulk imports set its SupressMessage
		/// to true and reset it in a finally block.
		/// </summary>
		private CKonten _konten = null;
		/// <summary>
		/// Written only by SetBuPeriode and read back only by BUPeriode.
		/// </summary>
		private string _strBuPeriode = String.Empty;
		/// <summary>
		/// Built with this instance as its argument and replaceable through the ValidatorManager
		/// setter.
		/// </summary>
		private CFibuValidatorManager _ValidatorManager;
		private CFibuSettingsViewBuilder _SettingsProvider;

		/// <summary>
		/// systemContext and userContext must be non-null because their Data is read here;
		/// customFibu may be null, and then every capability check reports false.
		/// </summary>
		public CCustomConnect(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext, ICustomFibu customFibu)
		{
			_konten = new CKonten(systemContext, mandantenContext);
			_MandantenContext = mandantenContext;
			_SystemContext = systemContext;
			_UserContext = userContext;
			_iCustomFib = customFibu;
			_ValidatorManager = new CFibuValidatorManager(this);
			// The settings provider always starts as the Dorrinex builder, and the setter can
			// replace it.
			_SettingsProvider = new CDorrinexSettingsViewBuilder(_SystemContext.Data, userContext.Data);
		}

		/// <summary>
		/// accessor for the Konten-Object
		/// </summary>
		public CKonten Konten
		{
			get { return _konten; }
			set { _konten = value; }
		}

		public string LastErrorMessage
		{
			get { return _LastErrorMessage; }
		}

		/// <summary>
		/// Reports true only when the plug-in exposes a StammdatenImport.
		/// </summary>
		public bool AutoExport
		{
			get { return CanImportStammdaten(); }
			// Assignments are ignored, and the value always follows CanImportStammdaten.
			set { }
		}

		/// <summary>
		/// nMandNr is ignored, and the call always reports success.
		/// </summary>
		public bool SetBuPeriode(int nMandNr, string strBuPeriode)
		{
			_strBuPeriode = strBuPeriode;
			return true;
		}

		public string BUPeriode
		{
			get { return _strBuPeriode; }
		}

		/// <summary>
		/// The four account export flags share one test, so a plug-in exposing any StammdatenImport
		/// is reported as able to take single and bulk person and general ledger accounts.
		/// </summary>
		public bool CanExportSinglePK
		{
			get { return CanImportStammdaten(); }
		}

		public bool CanExportSingleSK
		{
			get { return CanImportStammdaten(); }
		}

		public bool CanExportAllSK
		{
			get { return CanImportStammdaten(); }
		}

		public bool CanExportAllPK
		{
			get { return CanImportStammdaten(); }
		}

		/// <summary>
		/// This flag tests the plug-in's export side, which ImportKostenstellen reads from.
		/// CanImportKostenstellen tests the import side, which ExportSingle(UDKostenStelleInfo)
		/// writes to. The names describe the plug-in's direction.
		/// </summary>
		public bool CanExportKostenstellen
		{
			get { return SupportExportKostenstellen(); }
		}

		public bool CanImportKostenstellen
		{
			get { return SupportImportKostenstellen(); }
		}



		/// <summary>
		///  checks if we could an extern FIBU-System and if he supports <br/>
		///  the StammdatenExport.
		/// </summary>
		/// <returns>
		/// True if the Extern-Fibu-System assigned and support <br/>
		/// his StammdatenExport-Interface
		/// </returns>
		private bool CanExportStammdaten()
		{
			// Gate for ImportPK and ImportSK, which read from the plug-in's export side.
			if (_iCustomFib != null && _iCustomFib.StammdatenExport != null)
				return true;
			else
				return false;
		}

		private bool SupportExportKostenstellen()
		{
			// Only the V2 export interface offers GetKostenstellenList, so a plug-in with an older
			// export interface cannot supply cost centres.
			if (_iCustomFib != null && _iCustomFib.StammdatenExport != null && _iCustomFib.StammdatenExport is IStammDatenExportV2)
				return true;
			else
				return false;
		}


		private bool SupportImportKostenstellen()
		{
			// The V2 import interface is needed because SetKostenstelle is called through a cast
			// to it.
			if (_iCustomFib != null && _iCustomFib.StammdatenImport != null && _iCustomFib.StammdatenImport is IStammDatenImportV2)
				return true;
			else
				return false;
		}

		private bool CanImportStammdaten()
		{
			// Gate for every ExportSingle overload on accounts and for the four CanExport flags.
			if (_iCustomFib != null && _iCustomFib.StammdatenImport != null)
				return true;
			else
				return false;
		}

		private bool CanExportBW()
		{
			// Booking data goes to the plug-in's BewegungsdatenImport, so all three ExportBW
			// overloads depend on this check.
			if (_iCustomFib != null && _iCustomFib.BewegungsdatenImport != null)
				return true;
			else
				return false;
		}
		private bool CanImportMandant()
		{
			// Gate for ImportMandant.
			if (_iCustomFib != null && _iCustomFib.MandantExport != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// The cast to IStammDatenImportV2 cannot fail here because CanImportKostenstellen has
		/// already confirmed the type. Any exception from the plug-in becomes false, and
		/// LastErrorMessage is not touched.
		/// </summary>
		public bool ExportSingle(UDKostenStelleInfo kostenstelle)
		{
			if (!CanImportKostenstellen)
				return false;

			try
			{
				((IStammDatenImportV2)_iCustomFib.StammdatenImport).SetKostenstelle(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, kostenstelle);
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fetches the plug-in's cost centres and hands the whole array to CUDKostenStelle.Delete
		/// before any of them is re-created with CKostenStelle.Create. A failed Create does not
		/// stop the loop. Exceptions from the plug-in or the database propagate to the caller.
		/// </summary>
		public bool ImportKostenstellen()
		{
			if (!CanExportKostenstellen)
				return false;

			// Despite the name, this holds success: it starts true and turns false on the first
			// Create that reports an Error.
			bool nError = true;

			try
			{
				// One ODBC connection on the UD connection string is opened and passed to every
				// Create call. It is disposed when the block ends.
				using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					conn.Open();

					// Holt externe Kostenstellen ab, die importiert werden sollen
					UDKostenStelleInfo[] extKostenstellen = ((IStammDatenExportV2)_iCustomFib.StammdatenExport).GetKostenstellenList(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr);

					// Extisierende löschen
					CUDKostenStelle Kostenstellen = new CUDKostenStelle(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr);
					Kostenstellen.Delete(extKostenstellen);

					// Neu einfügen
					foreach (UDKostenStelleInfo extKostenstellenEntry in extKostenstellen)
					{
						UAManagement.Fibu.KostenStelleInfo newKostenstelle = UAManagement.Fibu.CKostenStelle.Create(
								_MandantenContext.Data.MandantNr,
								_MandantenContext.Data.Kanzlei,
								(int)_SystemContext.Data.Fibu,
								_MandantenContext.Data.GlbBetriebNr,
								extKostenstellenEntry.Kostenstelle,
								extKostenstellenEntry.Beschreibung,
								(int)extKostenstellenEntry.Art,
								conn, null,
								extKostenstellenEntry.Schlagwoerter);
						// A non-null Error marks this entry as failed, but the remaining entries
						// are still created.
						if (newKostenstelle.Error != null)
						{
							nError = false;
						}
					}


				}
			}
			catch
			{
				throw;
			}
			return nError;
		}

		/// <summary>
		/// Pulls debitors or creditors from the plug-in and edits existing local accounts or adds
		/// new ones. When the plug-in has no StammdatenExport, nothing is done and true is
		/// returned. Failures of single accounts are listed in LastErrorMessage and make the result
		/// false.
		/// </summary>
		public bool ImportPK(string strBuPeriode, CAbgleich.KontoTyp kontotyp)
		{
			bool nError = true;

			// Cleared before the capability check, so a run that does nothing still leaves an
			// empty message.
			_LastErrorMessage = String.Empty;
			// Hole Personenkonten aus Finanzbuchhaltung
			if (CanExportStammdaten())
			{
				try
				{
					// Kunden-/Lieferantendaten holen
					CCustomKonto[] ListPkonto = null;
					// Only Debitor and Kreditor fill ListPkonto.
					switch (kontotyp)
					{
						case CAbgleich.KontoTyp.Debitor:
							ListPkonto = _iCustomFib.StammdatenExport.GetDebitorList(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr);
							break;
						case CAbgleich.KontoTyp.Kreditor:
							ListPkonto = _iCustomFib.StammdatenExport.GetKreditorList(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr);
							break;
					}

					string strName = String.Empty; // Bezeichnung des Kunden/Lieferanten
					string strUStID = String.Empty; // US StID des Kunden/Lieferanten
					// sIDNr is never an out argument, so W_IDNR is always written as an empty
					// string.
					string sIDNr = String.Empty;
					string strSteuerNr = String.Empty;
					string strZusatz1 = String.Empty;
					string strZusatz2 = String.Empty;
					string strKOSTwert = String.Empty;
					string strKontoNr = String.Empty;
					string blz = String.Empty;
					string strKontoNr2 = String.Empty;
					string blz2 = String.Empty;
					string strIBAN1 = String.Empty;
					string strIBAN2 = String.Empty;
					string strStrasse = String.Empty;
					// Each branch overwrites this. The V4 path returns the postcode as a string,
					// while the older path returns an int that is converted, e.g. 80331 becomes
					// "80331".
					string strPLZ = "0";
					int nPruefZiffer = 0;
					string strOrt = String.Empty;
					string strPostfach = String.Empty;
					string strLand = String.Empty;
					string strTel1 = String.Empty;
					string strTel2 = String.Empty;
					string strFax = String.Empty;
					string strEmail = String.Empty;
					string KundenNr = String.Empty;
					string FirmenBez = String.Empty;
					string BIC1 = String.Empty;
					string BIC2 = String.Empty;
					// In the older path lkz is not an out argument, so it keeps its empty start
					// value unless a V4 call earlier in the same run set it.
					string lkz = String.Empty;

					int uk = 0;

					// One formatted entry per account whose Add or Edit failed. They are joined
					// into LastErrorMessage after the loop.
					List<string> badKonten = new List<string>();
					// True only outside SBA, with Fibu set to dorrinex and DTV_PK_DescriptionNeeded
					// set.
					bool supressStammdatenManSetLanguage = (!_MandantenContext.Data.SystemContext.Data.SBA && _MandantenContext.Data.SystemContext.Data.Fibu == FIBU.dorrinex &&
																	 _MandantenContext.Data.SystemContext.Data.DTV_PK_DescriptionNeeded);

					// Set for the loop so CKonten does not report each account individually. The
					// finally block resets it even if the plug-in throws.
					_konten.SupressMessage = true;

					// pkonto.nNr is the key both for fetching details from the plug-in and for
					// finding the local account.
					foreach (CCustomKonto pkonto in ListPkonto)
					{
						string bez = String.Empty;
            int kontoart = 0;
						CPersonenkonto neuPkonto = null;
						switch (kontotyp)
						{
							case CAbgleich.KontoTyp.Debitor:
								// The value is cast back to CAbgleich.KontoTyp when a new account
								// is created, so this relies on Debitor being 1 and Kreditor being
								// 2 in that enum.
								kontoart = 1;
								// The interface version is tested per account. V4 supplies the
								// postcode as a string plus a country code, and the older call
								// supplies an int postcode and no country code.
								if (_iCustomFib.StammdatenExport is IStammDatenExportV4)
								{
									((IStammDatenExportV4)_iCustomFib.StammdatenExport).GetDebitorInfo(
										pkonto.nNr,
										out strName,
										out strUStID,
										out strSteuerNr,
										out strZusatz1,
										out strZusatz2,
										out strKOSTwert,
										out strKontoNr,
										out blz,
										out strKontoNr2,
										out blz2,
										out strIBAN1,
										out strIBAN2,
										out strStrasse,
										out strPLZ,
										out strOrt,
										out strPostfach,
										out strLand,
										out strTel1,
										out strTel2,
										out strFax,
										out strEmail,
										out KundenNr,
										out FirmenBez,
										out uk,
										out BIC1,
										out BIC2,
										out lkz
									);
								}
								else
								{
									_iCustomFib.StammdatenExport.GetDebitorInfo(
										pkonto.nNr,
										out strName,
										out strUStID,
										out strSteuerNr,
										out strZusatz1,
										out strZusatz2,
										out strKOSTwert,
										out strKontoNr,
										out blz,
										out strKontoNr2,
										out blz2,
										out strIBAN1,
										out strIBAN2,
										out strStrasse,
										out nPruefZiffer,
										out strOrt,
										out strPostfach,
										out strLand,
										out strTel1,
										out strTel2,
										out strFax,
										out strEmail,
										out KundenNr,
										out FirmenBez,
										out uk,
										out BIC1,
										out BIC2
									);
									strPLZ = nPruefZiffer.ToString();
								}

								// A null result means the account is not stored locally, and it is
								// created in the else branch below.
								neuPkonto = _konten.GetPersonenkonto(pkonto.nNr, CAbgleich.KontoTyp.Debitor, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu);
								break;
							case CAbgleich.KontoTyp.Kreditor:
								kontoart = 2;
								if (_iCustomFib.StammdatenExport is IStammDatenExportV4)
								{
									((IStammDatenExportV4)_iCustomFib.StammdatenExport).GetKreditorInfo(
										pkonto.nNr,
										out strName,
										out strUStID,
										out strSteuerNr,
										out strZusatz1,
										out strZusatz2,
										out strKOSTwert,
										out strKontoNr,
										out blz,
										out strKontoNr2,
										out blz2,
										out strIBAN1,
										out strIBAN2,
										out strStrasse,
										out strPLZ,
										out strOrt,
										out strPostfach,
										out strLand,
										out strTel1,
										out strTel2,
										out strFax,
										out strEmail,
										out KundenNr,
										out FirmenBez,
										out uk,
										out BIC1,
										out BIC2,
										out lkz
									);
								}
								else
								{
									_iCustomFib.StammdatenExport.GetKreditorInfo(
										pkonto.nNr,
										out strName,
										out strUStID,
										out strSteuerNr,
										out strZusatz1,
										out strZusatz2,
										out strKOSTwert,
										out strKontoNr,
										out blz,
										out strKontoNr2,
										out blz2,
										out strIBAN1,
										out strIBAN2,
										out strStrasse,
										out nPruefZiffer,
										out strOrt,
										out strPostfach,
										out strLand,
										out strTel1,
										out strTel2,
										out strFax,
										out strEmail,
										out KundenNr,
										out FirmenBez,
										out uk,
										out BIC1,
										out BIC2
									);
									strPLZ = nPruefZiffer.ToString();
								}
								neuPkonto = _konten.GetPersonenkonto(pkonto.nNr, CAbgleich.KontoTyp.Kreditor, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu);
								break;
						}
						// insert stays true unless the language flag is set. In that case an
						// account whose name and FirmenBez are both empty is skipped entirely and
						// not counted as a failure.
						bool insert = true;
						if (supressStammdatenManSetLanguage)
							insert = (!String.IsNullOrEmpty(strName) || !String.IsNullOrEmpty(FirmenBez));   // Use FIBU provided descriptions only if they are not empty

						// Since insert is always true when the flag is off, this condition reduces
						// to insert.
						if (!supressStammdatenManSetLanguage || supressStammdatenManSetLanguage && insert)
						{
							if (neuPkonto != null)
							{
								// Every fetched field is written when it differs, including empty
								// values, so an empty value from the plug-in clears the local one.
								if (neuPkonto.Bezeichung != strName) neuPkonto.Bezeichung = strName;
								if (neuPkonto.U_ST_ID != strUStID) neuPkonto.U_ST_ID = strUStID;
								if (neuPkonto.W_IDNR != sIDNr) neuPkonto.W_IDNR = sIDNr;
								if (neuPkonto.STEUERNR != strSteuerNr) neuPkonto.STEUERNR = strSteuerNr;
								if (neuPkonto.KOST_WERT != strKOSTwert) neuPkonto.KOST_WERT = strKOSTwert;
								if (neuPkonto.BANKKONTO != strKontoNr) neuPkonto.BANKKONTO = strKontoNr;
								if (neuPkonto.BLZ != blz) neuPkonto.BLZ = blz;
								if (neuPkonto.BANKKONTO2 != strKontoNr2) neuPkonto.BANKKONTO2 = strKontoNr2;
								if (neuPkonto.BLZ2 != blz2) neuPkonto.BLZ2 = blz2;
								if (neuPkonto.IBAN != strIBAN1) neuPkonto.IBAN = strIBAN1;
								if (neuPkonto.IBAN2 != strIBAN2) neuPkonto.IBAN2 = strIBAN2;
								if (neuPkonto.Kontakt.Strasse != strStrasse) neuPkonto.Kontakt.Strasse = strStrasse;
								if (neuPkonto.Kontakt.PLZ_AN != strPLZ) neuPkonto.Kontakt.PLZ_AN = strPLZ;
								if (neuPkonto.Kontakt.Ort != strOrt) neuPkonto.Kontakt.Ort = strOrt;
								if (neuPkonto.Kontakt.Postfach != strPostfach) neuPkonto.Kontakt.Postfach = strPostfach;
								if (neuPkonto.Kontakt.Land != strLand) neuPkonto.Kontakt.Land = strLand;
								if (neuPkonto.Kontakt.Tel1 != strTel1) neuPkonto.Kontakt.Tel1 = strTel1;
								if (neuPkonto.Kontakt.Tel2 != strTel2) neuPkonto.Kontakt.Tel2 = strTel2;
								if (neuPkonto.Kontakt.Fax != strFax) neuPkonto.Kontakt.Fax = strFax;
								if (neuPkonto.Kontakt.EMail != strEmail) neuPkonto.Kontakt.EMail = strEmail;
								if (neuPkonto.KundenNr != KundenNr) neuPkonto.KundenNr = KundenNr;
								if (neuPkonto.FirmenBez != FirmenBez) neuPkonto.FirmenBez = FirmenBez;
								if (neuPkonto.UkNr != uk) neuPkonto.UkNr = uk;
								if (neuPkonto.BIC1 != BIC1) neuPkonto.BIC1 = BIC1;
								if (neuPkonto.BIC2 != BIC2) neuPkonto.BIC2 = BIC2;
								if (neuPkonto.LKZ != lkz) neuPkonto.LKZ = lkz;

								try
								{
									// A non-zero result and an exception are treated alike: the
									// account is listed using the plug-in's list description
									// sBeschreibung, and the loop continues.
									if (_konten.Edit(neuPkonto) != 0)
									{
										badKonten.Add(String.Format("\nKontoNr : {0} - {1}", pkonto.nNr, pkonto.sBeschreibung));
									}
								}
								catch (Exception)
								{
									badKonten.Add(String.Format("\nKontoNr : {0} - {1}", pkonto.nNr, pkonto.sBeschreibung));
								}
							}
							else
							{
								// New accounts take their type from kontoart and their keys from
								// the current Mandant context.
								neuPkonto = new CPersonenkonto(pkonto.nNr, (CAbgleich.KontoTyp)kontoart, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu);
								neuPkonto.Bezeichung = strName;
								neuPkonto.U_ST_ID = strUStID;
								neuPkonto.W_IDNR = sIDNr;
								neuPkonto.STEUERNR = strSteuerNr;
								neuPkonto.KOST_WERT = strKOSTwert;
								neuPkonto.BANKKONTO = strKontoNr;
								neuPkonto.BLZ = blz;
								neuPkonto.BANKKONTO2 = strKontoNr2;
								neuPkonto.BLZ2 = blz2;
								neuPkonto.IBAN = strIBAN1;
								neuPkonto.IBAN2 = strIBAN2;
								neuPkonto.Kontakt.Strasse = strStrasse;
								neuPkonto.Kontakt.PLZ_AN = strPLZ;
								neuPkonto.Kontakt.Ort = strOrt;
								neuPkonto.Kontakt.Postfach = strPostfach;
								neuPkonto.Kontakt.Land = strLand;
								neuPkonto.Kontakt.Tel1 = strTel1;
								neuPkonto.Kontakt.Tel2 = strTel2;
								neuPkonto.Kontakt.Fax = strFax;
								neuPkonto.Kontakt.EMail = strEmail;
								neuPkonto.KundenNr = KundenNr;
								neuPkonto.FirmenBez = FirmenBez;
								neuPkonto.UkNr = uk;
								neuPkonto.BIC1 = BIC1;
								neuPkonto.BIC2 = BIC2;
								neuPkonto.LKZ = lkz;

								try
								{
									// Same failure handling as Edit: a non-zero result or an
									// exception lists the account and the loop goes on.
									if (_konten.Add(neuPkonto) != 0)
									{
										badKonten.Add(String.Format("\nKontoNr : {0} - {1}", pkonto.nNr, pkonto.sBeschreibung));
									}
								}
								catch (Exception)
								{
									badKonten.Add(String.Format("\nKontoNr : {0} - {1}", pkonto.nNr, pkonto.sBeschreibung));
								}
							}
						}
					}
					// Also reset in finally; this earlier reset comes before the failure check
					// only.
					_konten.SupressMessage = false;

					// With two failures the message becomes the prefix followed by "\nKontoNr :
					// 10001 - A,\nKontoNr : 10002 - B", because each entry starts with a newline
					// and the entries are joined by commas.
					if (badKonten.Count > 0)
					{
						nError = false;
						_LastErrorMessage = "Fehler beim aktualisieren folgender Konten :  \n" + String.Join(",", badKonten.ToArray());
					}
				}
				catch
				{
					throw;
				}
				finally
				{
					_konten.SupressMessage = false;
				}
			}
			// True when every account succeeded, and also when the plug-in offered no export side
			// at all.
			return nError;
		}

		/// <summary>
		/// Reads general ledger accounts from the plug-in, stamps them with the current Mandant
		/// keys and adds or edits them locally. Unlike ImportPK, there is no try around Add or
		/// Edit, so an exception ends the whole run and propagates after the finally resets
		/// SupressMessage.
		/// </summary>
		public bool ImportSK(string strBUPeriode)
		{
			bool nError = true;

			if (CanExportStammdaten())
			{
				try
				{
					List<CSachkonto> konten = new List<CSachkonto>();
					// Records that the list came from the V3 extended call. It is passed to
					// _konten.Edit for existing accounts.
					bool IsConIPEXExt = false;

					// V3 returns complete CSachkonto objects including sub-accounts. The older
					// call only yields number and description, so those accounts carry no
					// sub-account data from the plug-in.
					if (_iCustomFib.StammdatenExport is IStammDatenExportV3)
					{
						IStammDatenExportV3 sdv3 = _iCustomFib.StammdatenExport as IStammDatenExportV3;
						// extObj should resolve us the Sachkonto incl. UNKR
						konten.AddRange(sdv3.GetSachkontoListExt(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr));

						IsConIPEXExt = true;
					}
					else
					{
						CCustomKonto[] ListSkonto = _iCustomFib.StammdatenExport.GetSachkontoList(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr);
						foreach (CCustomKonto extKonto in ListSkonto)
						{
							CSachkonto neuSKonto = new CSachkonto();
							neuSKonto.StrBeschreibung = extKonto.sBeschreibung;
							neuSKonto.Nr = extKonto.nNr;
							konten.Add(neuSKonto);
						}
					}


					List<string> badKonten = new List<string>();
					// Cleared only after the fetch succeeds, so if fetching throws, the message
					// from an earlier call remains.
					_LastErrorMessage = String.Empty;

					_konten.SupressMessage = true;
					foreach (CSachkonto neuSKonto in konten)
					{
						// Mandant, Kanzlei, Betrieb and Fibu always come from the local context
						// and override whatever the plug-in may have set.
						neuSKonto.MandNr = _MandantenContext.Data.MandantNr;
						neuSKonto.Kanzlei = _MandantenContext.Data.Kanzlei;
						neuSKonto.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;
						neuSKonto.Fibu = (int)_SystemContext.Data.Fibu;

						// korrigieren der Unterkontendaten
						if (neuSKonto.Unterkonten != null)
						{
							foreach (UKNRInfo uk in neuSKonto.Unterkonten)
							{
								uk.MANDNR = _MandantenContext.Data.MandantNr;
								uk.KANZLEI = _MandantenContext.Data.Kanzlei;
								uk.BETRIEBNR = _MandantenContext.Data.GlbBetriebNr;
								uk.FIBU = (int)_SystemContext.Data.Fibu;
								// Each sub-account is linked to its parent by setting SK_NR to the
								// parent's number.
								uk.SK_NR = neuSKonto.Nr;
							}
						}

						// Lookup is by account number alone.
						CSachkonto skonto = _konten.GetSachkonto(neuSKonto.Nr);
						if (skonto != null)
						{
							bool bUpdate = false;
							// A null sub-account array counts as zero, so null and empty compare
							// equal.
							int nOldUKNr = (skonto.Unterkonten == null ? 0 : skonto.Unterkonten.Length);
							int nNewUKNr = (neuSKonto.Unterkonten == null ? 0 : neuSKonto.Unterkonten.Length);

							// An update is needed when the description differs or the number of
							// sub-accounts changes.
							if (skonto.StrBeschreibung != neuSKonto.StrBeschreibung /* nicht noetig da die SK-Nummer bereits passt */ || nOldUKNr != nNewUKNr)
								bUpdate = true;
							// With equal, non-zero counts, every incoming sub-account must match a
							// local one on both UKNR and BEZEICHNUNG. For example, local {1 "A", 2
							// "B"} against incoming {1 "A", 2 "C"} triggers an update. The check
							// runs only from incoming to local, so duplicates in the incoming list
							// can pass, e.g. {1 "A", 1 "A"} against local {1 "A", 2 "B"}.
							if (!bUpdate && nOldUKNr > 0)
							{
								foreach (UKNRInfo externUk in neuSKonto.Unterkonten)
								{
									if (!Array.Exists(skonto.Unterkonten, u => u.UKNR == externUk.UKNR && u.BEZEICHNUNG == externUk.BEZEICHNUNG))
									{
										bUpdate = true;
										break;
									}
								}
							}

							if (bUpdate)
							{
								skonto.StrBeschreibung = neuSKonto.StrBeschreibung;
								// The whole sub-account array is replaced, not merged.
								skonto.Unterkonten = neuSKonto.Unterkonten;
								if (_konten.Edit(skonto, IsConIPEXExt) != 0)
								{
									badKonten.Add(String.Format("\nKontoNr : {0} - {1}", neuSKonto.Nr, neuSKonto.StrBeschreibung));
								}
							}
						}
						else
						{
							if (_konten.Add(neuSKonto) != 0)
							{
								badKonten.Add(String.Format("\nKontoNr : {0} - {1}", neuSKonto.Nr, neuSKonto.StrBeschreibung));
							}
						}
					}

					// The message is assigned twice, and the second assignment wins, so the final
					// text has no newline after the colon.
					if (badKonten.Count > 0)
					{
						_LastErrorMessage = "Fehler beim aktualisieren folgender Konten :  \n" + String.Join(",", badKonten.ToArray());
						nError = false;
						_LastErrorMessage = "Fehler beim aktualisieren folgender Konten : " + String.Join(",", badKonten.ToArray());
					}
					_konten.SupressMessage = false;
				}
				catch
				{
					throw;
				}
				finally
				{
					_konten.SupressMessage = false;
				}
			}
			return nError;
		}

		# region IExternFibu Members
		/// <summary>
		/// Copies the Mandant's master data from the plug-in into the local Mandant record,
		/// creating the record if it is missing. It returns 0 in every case, success or failure.
		/// Failures are visible only through LastErrorMessage, which is not cleared when the
		/// plug-in has no MandantExport.
		/// </summary>
		public int ImportMandant()
		{
			if (CanImportMandant())
			{
				List<string> badMandanten = new List<string>();
				_LastErrorMessage = String.Empty;
				string strBescheinigung = string.Empty;
				int nWirtschaftsJahr = 0;
				int nBuchungsmonat = 0;
				string strSteuernr = string.Empty;
				string strUStID = string.Empty;
				string strBankkonto1 = string.Empty;
				string strBankkonto2 = string.Empty;
				string strBLZ1 = string.Empty;
				string strBLZ2 = string.Empty;
				string strIban1 = string.Empty;
				string strIban2 = string.Empty;
				string strFirmenBezeichnung = string.Empty;
				string strStrasse = string.Empty;
				int nPLZ = 0;
				string strPLZ = string.Empty;
				string strOrt = string.Empty;
				string strLand = string.Empty;
				string strTel1 = string.Empty;
				string strTel2 = string.Empty;
				string strFax = string.Empty;
				string strEmail = string.Empty;
				string Postfach = string.Empty;
				string Lkz = string.Empty;

				// V2 returns the postcode as a string plus a country code. The older call returns
				// an int postcode, and Lkz stays empty.
				if (_iCustomFib.MandantExport is IMandantExportV2)
				{
					((IMandantExportV2)_iCustomFib.MandantExport).GetMandantInfo(
						_MandantenContext.Data.MandantNr,
						_MandantenContext.Data.Kanzlei,
						out strBescheinigung,
						out nWirtschaftsJahr,
						out nBuchungsmonat,
						out strSteuernr,
						out strUStID,
						out strBankkonto1,
						out strBankkonto2,
						out strBLZ1,
						out strBLZ2,
						out strIban1,
						out strIban2,
						out strFirmenBezeichnung,
						out strStrasse,
						out strPLZ,
						out strOrt,
						out strLand,
						out strTel1,
						out strTel2,
						out strFax,
						out strEmail,
						out Postfach,
						out Lkz
						);
				}
				else
				{
					_iCustomFib.MandantExport.GetMandantInfo(
						_MandantenContext.Data.MandantNr,
						_MandantenContext.Data.Kanzlei,
						out strBescheinigung,
						out nWirtschaftsJahr,
						out nBuchungsmonat,
						out strSteuernr,
						out strUStID,
						out strBankkonto1,
						out strBankkonto2,
						out strBLZ1,
						out strBLZ2,
						out strIban1,
						out strIban2,
						out strFirmenBezeichnung,
						out strStrasse,
						out nPLZ,
						out strOrt,
						out strLand,
						out strTel1,
						out strTel2,
						out strFax,
						out strEmail,
						out Postfach
						);
					strPLZ = nPLZ.ToString();
				}

				// Look if we have already a  Mandant
				using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					conn.Open();

					// The record is looked up by MandantNr, Kanzlei and Fibu on this connection.
					// Null leads to creation in the else branch.
					MandantInfo newMandanten = UAManagement.Fibu.Mandant.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, conn);
					if (newMandanten != null)
					{
						newMandanten.BESCHR = strBescheinigung;
						newMandanten.WIRT_JAHR = nWirtschaftsJahr;
						newMandanten.BUCHUNGSMONAT = nBuchungsmonat;

						newMandanten.STEUERNR = strSteuernr;
						newMandanten.USTID = strUStID;
						newMandanten.BANKKONTO = strBankkonto1;
						newMandanten.BANKKONTO2 = strBankkonto2;
						newMandanten.BLZ = strBLZ1;
						newMandanten.BLZ2 = strBLZ2;
						newMandanten.IBAN = strIban1;
						newMandanten.IBAN2 = strIban2;
						newMandanten.FIRMENBEZ = strFirmenBezeichnung;
						newMandanten.STRASSE = strStrasse;
						newMandanten.PLZ = strPLZ;
						newMandanten.ORT = strOrt;
						newMandanten.LAND = strLand;
						newMandanten.TEL1 = strTel1;
						newMandanten.TEL2 = strTel2;
						newMandanten.FAX = strFax;
						newMandanten.EMAIL = strEmail;
						newMandanten.POSTFACH = Postfach;
						newMandanten.LKZ = Lkz;

						// Update Mandanteninformationen
						if (!UAManagement.Fibu.Mandant.Update(ref newMandanten, conn))
						{
							badMandanten.Add(String.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", newMandanten.VolleBezeichnung));
						}
					}
					else
					{
						// Create new Mandant
						newMandanten = UAManagement.Fibu.Mandant.Create(
							_MandantenContext.Data.MandantNr,
							_MandantenContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu,
							_SystemContext.Data.VALLERA, conn, -1);

						// With no record there is no full name, so the failure is listed under the
						// Mandant number.
						if (newMandanten == null)
						{
							badMandanten.Add(String.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", _MandantenContext.Data.MandantNr));
						}
						else
						{
							newMandanten.BESCHR = strBescheinigung;
							newMandanten.WIRT_JAHR = nWirtschaftsJahr;
							newMandanten.BUCHUNGSMONAT = nBuchungsmonat;

							newMandanten.STEUERNR = strSteuernr;
							newMandanten.USTID = strUStID;
							newMandanten.BANKKONTO = strBankkonto1;
							newMandanten.BANKKONTO2 = strBankkonto2;
							newMandanten.BLZ = strBLZ1;
							newMandanten.BLZ2 = strBLZ2;
							newMandanten.IBAN = strIban1;
							newMandanten.IBAN2 = strIban2;
							newMandanten.FIRMENBEZ = strFirmenBezeichnung;
							newMandanten.STRASSE = strStrasse;
							newMandanten.PLZ = strPLZ;
							newMandanten.ORT = strOrt;
							newMandanten.LAND = strLand;
							newMandanten.TEL1 = strTel1;
							newMandanten.TEL2 = strTel2;
							newMandanten.FAX = strFax;
							newMandanten.EMAIL = strEmail;
							newMandanten.POSTFACH = Postfach;
							newMandanten.LKZ = Lkz;

							// Update Mandanteninformationen
							if (!UAManagement.Fibu.Mandant.Update(ref newMandanten, conn))
							{
								badMandanten.Add(String.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", newMandanten.VolleBezeichnung));
							}
						}
					}
				}

				if (badMandanten.Count > 0)
				{
					_LastErrorMessage = "Fehler beim aktualisieren folgendem Mandanten : " + String.Join(",", badMandanten.ToArray());
				}

				// Runs after the connection is disposed and whether or not the update failed, so
				// the context refreshes from whatever was stored.
				_MandantenContext.Data.UpdateManddantenInfo();

				return 0;
			}
			else
			{
				return 0;
			}
		}
		#endregion

		#region IExportFibu-Implementierung

		/// <summary>
		/// exports a single standard-account
		/// </summary>
		/// <param name="sk">the account to export</param>
		/// <returns>
		/// True for success or false on error
		/// </returns>
		public bool ExportSingle(CSachkonto sk)
		{
			// Exceptions from SetSachkonto are not caught. True is returned once the call
			// completes.
			if (!CanImportStammdaten())
				return false;

			// setting the account in the EXTERN-FIBU-SYSTEM
			_iCustomFib.StammdatenImport.SetSachkonto(sk);

			return true;
		}

		public CFibuValidatorManager ValidatorManager
		{
			get
			{
				return _ValidatorManager;
			}
			set
			{
				_ValidatorManager = value;
			}
		}

		/// <summary>
		/// Returns 1 for every input; this class performs no booking field validation.
		/// </summary>
		public int ValidateBUField(int bu)
		{
			return 1;
		}

		public bool ValidateAllFields(Dictionary<string, string> PruefData)
		{
			// Accepts every input without inspecting PruefData.
			return true;
		}

		/// <summary>
		/// Export a single debitor or creditor account
		/// </summary>
		/// <param name="pk">the account to export</param>
		/// <returns>
		/// True for success or false on error
		/// </returns>
		public bool ExportSingle(CPersonenkonto pk)
		{
			// If pk.SA is neither Debitor nor Kreditor, no plug-in call is made and true is
			// returned.
			bool nRet = true;
			if (!CanImportStammdaten())
				return false;

			switch (pk.SA)
			{
				case CAbgleich.KontoTyp.Debitor:
					try
					{
						// A false result from the plug-in becomes false here. Exceptions propagate
						// to the caller unchanged.
						if (!_iCustomFib.StammdatenImport.SetDebitorKonto(pk))
						{
							nRet = false;
						}
					}
					catch
					{
						throw;
					}
					break;
				case CAbgleich.KontoTyp.Kreditor:
					try
					{
						if (!_iCustomFib.StammdatenImport.SetKreditorKonto(pk))
						{
							nRet = false;
						}
					}
					catch
					{
						throw;
					}
					break;
			}
			return nRet;
		}

		public bool Close()
		{
			// There is nothing to release, so this always succeeds.
			return true;
		}

		public CFibuSettingsViewBuilder SettingsProvider
		{
			get
			{
				return _SettingsProvider;
			}
			set
			{
				_SettingsProvider = value;
			}
		}
		# endregion

		/// <summary>
		/// Appends one document's booking index to dsCustBW and marks the document as exported to
		/// FIBU and locked. Documents already exported, or whose signal light is not green, are
		/// skipped with no change. The caller sends the dataset to the plug-in only after this
		/// returns.
		/// </summary>
		private void ExportDoc(CCapUDDocument doc, ref DSCustom_BW dsCustBW)
		{
			if (doc.ExportStatus == ExportingState.FIBU_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
				return;

			if (doc.SignalLightState != ThumbSLightState.GREEN)
			{
				return;
			}

			// Load DataSet for Document Index
			UDDocIndex docIndex = new UDDocIndex(_SystemContext);
			// The index is loaded from the database by the document's Guid.
			docIndex.LoadFromDB(_SystemContext, doc.Guid);
			// Get Main-Table and Split-Data (every Main-Table may have more than one Split Data)
			dSBewegungsDaten.SYS_BU_MAINRow mainDef = docIndex.Sys_bu_MainRow;
			// Split rows are copied only when there is more than one, so a document with a single
			// split row contributes only its main row.
			bool hasMoreSplitData = (docIndex.Sys_bu_SplitDataTable.Rows.Count > 1);
			// Add main data
			DSCustom_BW.SYS_BU_MAINRow targetMainDef = dsCustBW.SYS_BU_MAIN.NewSYS_BU_MAINRow();
			// ImportRow copies the main row into the target table.
			dsCustBW.SYS_BU_MAIN.ImportRow(docIndex.Sys_bu_MainRow);
			// Add split data
			if (hasMoreSplitData)
			{
				System.Data.DataColumn splitIDColumn = docIndex.Sys_bu_SplitDataTable.Columns["BU_SPLIT_ID"];
				// The column is made writable so the split ID can be renumbered before the row is
				// copied.
				splitIDColumn.ReadOnly = false;
				foreach (dSBewegungsDaten.SYS_BU_SPLITRow splitData in docIndex.Sys_bu_SplitDataTable.Rows)
				{
					DataRow dt = splitData;
					// Split IDs are renumbered across the whole target dataset: if it already
					// holds 3 split rows, the next row gets 4. This keeps IDs unique when several
					// documents are combined.
					dt["BU_SPLIT_ID"] = dsCustBW.SYS_BU_SPLIT.Rows.Count+1;
					dsCustBW.SYS_BU_SPLIT.ImportRow(dt);
				}
			}

			// Update document state so it can't be exported more than once
			DocState state = new DocState();
			// NONE is first turned into NOT_EXPORTED, so the new state is always an existing flag
			// value with FIBU_EXPORTED added.
			if (doc.ExportStatus == ExportingState.NONE)
				doc.ExportStatus = ExportingState.NOT_EXPORTED;
			state.ExportingState = doc.ExportStatus | ExportingState.FIBU_EXPORTED;
			// Locking the document keeps it from being edited after its data has been handed over.
			state.EditingState = EditingState.LOCKED;
			doc.DocumentState = state;
		}

		/// <summary>
		/// Builds a dataset for one document and passes it to the plug-in once. The plug-in is
		/// still called with an empty dataset when the document was skipped.
		/// </summary>
		public void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
		{
			if (!CanExportBW())
				return;

			DSCustom_BW dsCustBW = new DSCustom_BW();

			ExportDoc(doc, ref dsCustBW);

			_iCustomFib.BewegungsdatenImport.ImportBW(dsCustBW);
		}

		/// <summary>
		/// All documents of the folder go into one dataset, so split IDs keep counting across
		/// documents, and ImportBW is called once.
		/// </summary>
		public void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
		{
			if (!CanExportBW())
				return;

			DSCustom_BW dsCustBW = new DSCustom_BW();

			foreach (CCapUDDocument doc in folder.ItemCollection)
			{
				ExportDoc(doc, ref dsCustBW);
			}

			_iCustomFib.BewegungsdatenImport.ImportBW(dsCustBW);
		}

		/// <summary>
		/// Walks every folder of the stack and every document in it into a single dataset, then
		/// makes one ImportBW call.
		/// </summary>
		public void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
		{
			if (!CanExportBW())
				return;

			DSCustom_BW dsCustBW = new DSCustom_BW();

			foreach (CFolder folder in stack.ItemCollection)
			{
				foreach (CCapUDDocument doc in folder.ItemCollection)
				{
					ExportDoc(doc, ref dsCustBW);
				}
			}

			_iCustomFib.BewegungsdatenImport.ImportBW(dsCustBW);
		}

		/// <summary>
		/// No action is taken when the Mandant changes.
		/// </summary>
		public void OnMandantChanged()
		{
		}

		public bool SupportStammImportV3
		{
			// The is test is false for a null StammdatenImport, so this is safe when the plug-in
			// lacks an import side.
			get { return (_iCustomFib != null && _iCustomFib.StammdatenImport is IStammDatenImportV3); }
		}

		public bool SupportStammExportV3
		{
			// True only when the export side implements V3, the same condition under which
			// ImportSK uses GetSachkontoListExt.
			get { return (_iCustomFib != null && _iCustomFib.StammdatenExport is IStammDatenExportV3); }
		}
	}
}
