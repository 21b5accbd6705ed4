/*
 * Keeps the list of USt1TG exemption certificates for one Mandant's creditor accounts and lets the
 * user edit, check and print it. Initialize locks a library context and loads the Buchen project,
 * the current business year and its debtor and creditor account collections. It then fills the
 * DataSet through RefreshData and reads the personal account number ranges. Account name, tax
 * number and VAT ID come from three per-account caches. The Get methods fill these caches on
 * demand, and RefreshData and RefreshKontodaten clear them. Create and Delete reload the table
 * after success, and the four print methods each turn the current rows into report entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorrinex.Business.ReWe.Base;
using Dorrinex.Reporting.Bescheinigungsdaten;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;
using rconnectfibu;
using Static = Dorrinex.Resources.Logging.Static;

namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
	
	internal struct CurrentRowData
	{
		public KreditorSteuerFreistellungInfo Data { get; set; }
		public Int32 RowHandler { get; set; }
	}

	internal class BescheinigungBO
	{
		/// <summary>
		/// Table that the certificate rows are loaded into; the DataSource property exposes it and
		/// the print methods read it.
		/// </summary>
		private DataSetBescheinigung _dataSource;
		private KreditorFreistellungen _Bescheinigungen;
		private IContext _context;

		/// <summary>
		/// Caches keyed by account number, filled on demand by GetName, GetSteuernummer and
		/// GetUStID. Clearing them in RefreshData and RefreshKontodaten makes the next read fetch
		/// current master data.
		/// </summary>
		private SortedDictionary<ulong, string> _ktoNames;
		private SortedDictionary<ulong, string> _ktoSteuernummern;
		private SortedDictionary<ulong, string> _ktoUStIDs;

		private IMandant _mandant;
		/// <summary>
		/// Account collections of the current business year, set only by LoadDebitorKonten and
		/// LoadKreditorKonten. Every lookup tries the creditor collection first and falls back to
		/// the debtor one.
		/// </summary>
		private IKonten _Debkonten;
		private IKonten _Kredkonten;
		private IFibu _fibu;
		private IWirtschaftsjahr _wj;

		/// <summary>
		/// Personal account number ranges read at the end of Initialize. If no current year comes
		/// back they stay 0, and CheckKontoNr then treats every nonzero number as out of range.
		/// </summary>
		private double _persktobereichVonDeb;
		private double _persktobereichBisDeb;
		private double _persktobereichVonKred;
		private double _persktobereichBisKred;

		private IFibuProject _fibuproject;

		/// <summary>
		/// Check period read from the fibu project item and written back by SaveStammdaten; it
		/// stays 0 when the stored text does not parse as an integer.
		/// </summary>
		public Int32 _zeitraumPrueffall;
		/// <summary>
		/// Numbers of accounts that certificates still reference but that exist in neither
		/// collection; rebuilt on each RefreshData.
		/// </summary>
		private List<string> _fehlendeKonten;

		#region Konstruktoren

		public BescheinigungBO()
		{
			_dataSource = new DataSetBescheinigung();
			_ktoNames = new SortedDictionary<ulong, string>();
			_ktoSteuernummern = new SortedDictionary<ulong, string>();
			_ktoUStIDs = new SortedDictionary<ulong, string>();
			_fehlendeKonten = new List<string>();
			_zeitraumPrueffall = 0;
		}
		#endregion Konstruktoren

		/// <summary>
		/// Returns false and shows a message when any step fails. The account loading, RefreshData
		/// and the range reading after the library block run even when an earlier step failed. The
		/// account loaders do nothing while no business year was loaded.
		/// </summary>
		public bool Initialize(uint mandantennummer)
		{
			Boolean retVal = true;
			_zeitraumPrueffall = 0;

			try
			{
				// The library is disposed at the end of the block, but the locked context stays in
				// _context until UnLock releases it.
				using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
				{
					if (_library != null)
					{
						// Kontext aufbauen

						_context = _library.Lock();

						if (_context != null)
						{
							_Bescheinigungen = new KreditorFreistellungen(mandantennummer);
							_Bescheinigungen.SetUSt1TGBescheinigungFlag(true);
							if (_Bescheinigungen != null)
							{
								_mandant = _library.GetMandant(mandantennummer);
								if (_mandant != null)
								{
									// Only a non-abstract Buchen project at index 0 is accepted,
									// and it is cast to IFibuProject to reach the fibu items and
									// the business year.
									IProject tempproject = _mandant.GetProject(ProjektSachgebiet.Buchen, 0);

									if (tempproject != null && !tempproject.IsAbstract)
									{
										_fibuproject = (IFibuProject)tempproject;

										int zeitraum;
										// Example: a stored "12" sets the period to 12; text that
										// does not parse leaves it at 0, the value set at the
										// start of the method.
										if (Int32.TryParse(_fibuproject.GetFibuItem((int)FibuProjektItems.UST1TG_Prueffall_Zeitraum), out zeitraum))
										{
											_zeitraumPrueffall = zeitraum;
										}

										_wj = _fibuproject.AktuellesWJ;
										if (_wj == null)
										{
											MessageBox.Show("Das Wirtschaftsjahr konnte nicht geladen werden.", "DORRINEX", MessageBoxButtons.OK);
											retVal = false;
										}
									}
									else
									{
										MessageBox.Show("Das Fibu-Projekt konnte nicht geladen werden.", "DORRINEX", MessageBoxButtons.OK);
										retVal = false;
									}
								}
								else
								{
									MessageBox.Show("Der Mandant konnte nicht gefunden werden.", "DORRINEX", MessageBoxButtons.OK);
									retVal = false;
								}
							}
							else
							{
								MessageBox.Show("Die Bescheinigungsverwaltung konnte nicht angelegt werden.", "DORRINEX", MessageBoxButtons.OK);
								retVal = false;
							}
						}
						else
						{
							MessageBox.Show("Der Kontext konnte nicht angelegt werden.", "DORRINEX", MessageBoxButtons.OK);
							retVal = false;
						}
						_library.Close();
					}
					else
					{
						MessageBox.Show("Die Library konnte nicht geöffnet werden.", "DORRINEX", MessageBoxButtons.OK);
						retVal = false;
					}
				}
				// The accounts must be loaded before RefreshData, because building the rows
				// resolves names and tax data through _Kredkonten and _Debkonten.
				LoadDebitorKonten();
				LoadKreditorKonten();

				RefreshData();

				// The ranges come from a second year object obtained through FibuFactory; that
				// object is disposed right after its four bounds are read.
				_fibu = FibuFactory.GetFibu();
				Dorrinex.Business.ReWe.Base.IWirtschaftsjahr aktuellesWj = _fibu.GetAktuellesWirtschaftsjahr(Convert.ToInt32(mandantennummer));
				if (aktuellesWj != null)
				{
					_persktobereichVonDeb = aktuellesWj.QueryDebitorenBereichVon();
					_persktobereichBisDeb = aktuellesWj.QueryDebitorenBereichBis();
					_persktobereichVonKred = aktuellesWj.QueryKreditorenBereichVon();
					_persktobereichBisKred = aktuellesWj.QueryKreditorenBereichBis();
					aktuellesWj.Dispose();
				}
			}
			catch (Exception _exc)
			{
				MessageBox.Show(String.Format("Die USt1TG Bescheinigungsverwaltung konnte nicht geöffnet werden: {0}", _exc.ToString()), "DORRINEX", MessageBoxButtons.OK);
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Writes the period back as text and returns the project's status code; it needs a prior
		/// successful Initialize for _fibuproject.
		/// </summary>
		public Int32 SaveStammdaten()
		{
			return _fibuproject.SetFibuItem((Int32)FibuProjektItems.UST1TG_Prueffall_Zeitraum, _zeitraumPrueffall.ToString());
		}

		/// <summary>
		/// Releases the business year, the fibu object and the context in that order; any failure
		/// is rethrown with the original exception text.
		/// </summary>
		internal void UnLock()
		{
			try
			{
				using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
				{
					if (_wj != null)
					{
						_wj.Dispose();
						_wj = null;
					}
					if (_fibu != null)
					{
						_fibu.Dispose();
					}
					if (_context != null)
					{
						_context.Dispose();
						_context = null;
					}
					_library.Close();
				}
			}
			catch (Exception _exc)
			{
				throw new Exception(String.Format("Fehler beim Schließen des Kontext: {0}", _exc.ToString()));
			}
		}

		#region Daten laden, aktualisieren

		/// <summary>
		/// Rebuilds the whole table from the stored certificates and then warns about references to
		/// accounts that no longer exist.
		/// </summary>
		public void RefreshData()
		{
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Clearing all rows and caches here forces every name, tax number and VAT ID to be
			// fetched again while the rows are built.
			_dataSource.Clear();
			_dataSource.Dispose();
			// BeginLoadData suspends notifications and constraint checks for the bulk insert until
			// EndLoadData below.
			_dataSource.DataTableBescheinigung.BeginLoadData();
			_fehlendeKonten.Clear();

			_ktoSteuernummern.Clear();
			_ktoUStIDs.Clear();
			_ktoNames.Clear();

			List<KreditorSteuerFreistellungInfo> _allData;
			try
			{
				using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
				{
					_allData = _Bescheinigungen.GetKreditorFreistellungen();
				}
			}
			catch (Exception _exc)
			{
				MessageBox.Show(String.Format("Die Daten konnten nicht geladen werden: {0}", _exc), "DORRINEX", MessageBoxButtons.OK);
				// If loading fails the table ends up empty, but it is still committed and the
				// missing-account check still runs.
				_allData = new List<KreditorSteuerFreistellungInfo>();
			}
			foreach (KreditorSteuerFreistellungInfo _entry in _allData)
			{
				DataSetBescheinigung.DataTableBescheinigungRow row = _dataSource.DataTableBescheinigung.NewDataTableBescheinigungRow();
				row.Kontonummer = _entry.Kreditorkonto;
				// Account 0 marks a certificate without an account link, so its name, tax number
				// and VAT ID come from fields stored on the certificate itself.
				if (_entry.Kreditorkonto == 0)
				{
					row.Name = _entry.Name_ohneKontoVerknuepfung;
					row.Steuernummer = _entry.Steuernr_ohneKontoVerknuepfung;
					row.UStID = _entry.UStID_ohneKontoVerknuepfung;
				}
				else
				{
					row.Name = GetName(_entry.Kreditorkonto);
					row.Steuernummer = GetSteuernummer(_entry.Kreditorkonto);
					row.UStID = GetUStID(_entry.Kreditorkonto);
				}
				row.Bauleistungen = _entry.Bauleistungen;
				row.Gültigkeit = _entry.GueltigBis;
				row.Gebäudereinigungsleistungen = _entry.Gebaeudereinigungsleistungen;
				row.Dateiverknüpfung = _entry.DateiVerk;
				row.ID = _entry.ID;

				// Example: a certificate linked to 70001, which exists in neither collection, is
				// still added (named "Konto nicht vorhanden" by GetName), and 70001 is listed in
				// the warning.
				if (_entry.Kreditorkonto != 0 && !ExistsKonto(_entry.Kreditorkonto))
					_fehlendeKonten.Add(_entry.Kreditorkonto.ToString());

				_dataSource.DataTableBescheinigung.AddDataTableBescheinigungRow(row);
			}
			_dataSource.DataTableBescheinigung.EndLoadData();
			// AcceptChanges marks every loaded row as unchanged, so later grid edits count as
			// changes against this state.
			_dataSource.AcceptChanges();
			Cursor.Current = cur;

			if (_fehlendeKonten.Count > 0)
			{
				// Joins the numbers with commas; for example 70001 and 70005 give "70001, 70005".
				string konten = _fehlendeKonten[0];
				if (_fehlendeKonten.Count > 1)
					_fehlendeKonten.GetRange(1, _fehlendeKonten.Count - 1).ForEach(s => { konten += ", " + s; });
				MessageBox.Show(String.Format("Folgende Konten existieren nicht mehr: {0}.", konten), "DORRINEX", MessageBoxButtons.OK);
			}
		}
		/// <summary>
		/// Clears all three caches, then caches name, tax number and VAT ID only for kNr. Returns
		/// -1 when the account is in neither collection or the lookup throws, otherwise 0. An
		/// account without personal account data returns 0 and caches nothing.
		/// </summary>
		public Int32 RefreshKontodaten(ulong kNr)
		{
			Int32 nRetVal = 0;
			IKonto konto = null;

			_ktoSteuernummern.Clear();
			_ktoUStIDs.Clear();
			_ktoNames.Clear();

			try
			{
				using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
				{
					konto = _Kredkonten.GetKonto(kNr);

					if (konto == null)
					{
						konto = _Debkonten.GetKonto(kNr);
					}
				}
			}
			catch (Exception)
			{
				nRetVal = -1;
			}

			if (konto == null)
			{
				nRetVal = -1;
			}
			else
			{
				// The caches are filled only when personal account data exists; otherwise later
				// Get calls look the account up again.
				IPersKonto _persKto = konto.GetPersKonto();

				if (_persKto != null)
				{
					if (_ktoSteuernummern.ContainsKey(kNr))
					{
						_ktoSteuernummern[kNr] = _persKto.Steuernummer;
					}
					else
					{
						_ktoSteuernummern.Add(kNr, _persKto.Steuernummer);
					}

					if (_ktoUStIDs.ContainsKey(kNr))
					{
						_ktoUStIDs[kNr] = konto.UStId;
					}
					else
					{
						_ktoUStIDs.Add(kNr, konto.UStId);
					}
					if (_ktoNames.ContainsKey(kNr))
					{
						_ktoNames[kNr] = konto.Kurzbezeichnung;
					}
					else
					{
						_ktoNames.Add(kNr, konto.Kurzbezeichnung);
					}
				}
			}
			return nRetVal;
		}

		/// <summary>
		/// Returns "" for account 0 without a lookup. A found name is cached under the account's
		/// own number. "Konto nicht vorhanden" is returned for unknown numbers but not cached, so
		/// the next call looks again. On an exception a message is shown and "" is returned.
		/// </summary>
		public string GetName(ulong kNr)
		{
			String retVal = "";

			if (kNr != 0)
			{
				if (_ktoNames.ContainsKey(kNr))
				{
					retVal = _ktoNames[kNr];
				}
				else
				{
					try
					{
						using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
						{
							IKonto konto = _Kredkonten.GetKonto(kNr);
							if (konto != null)
							{
								retVal = konto.Kurzbezeichnung;
								_ktoNames.Add(konto.Nummer, konto.Kurzbezeichnung);
							}
							else
							{
								konto = _Debkonten.GetKonto(kNr);
								if (konto != null)
								{
									retVal = konto.Kurzbezeichnung;
									_ktoNames.Add(konto.Nummer, konto.Kurzbezeichnung);
								}
								else
								{
									retVal = "Konto nicht vorhanden";
								}
							}
						}
					}
					catch (Exception _exc)
					{
						MessageBox.Show(String.Format("Der Name konnte nicht geladen werden: {0}", _exc), "DORRINEX", MessageBoxButtons.OK);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Same cache-then-lookup pattern as GetName, without the account-0 shortcut. The tax
		/// number comes from the personal account data, and lookup exceptions are swallowed so the
		/// result stays "".
		/// </summary>
		public string GetSteuernummer(ulong kNr)
		{
			String retVal = "";

			if (_ktoSteuernummern.ContainsKey(kNr))
			{
				retVal = _ktoSteuernummern[kNr];
			}
			else
			{
				try
				{
					using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
					{
						IKonto konto = _Kredkonten.GetKonto(kNr);
						if (konto != null)
						{
							IPersKonto persKonto = konto.GetPersKonto();
							retVal = persKonto.Steuernummer;
							_ktoSteuernummern.Add(konto.Nummer, persKonto.Steuernummer);
						}
						else
						{
							konto = _Debkonten.GetKonto(kNr);
							if (konto != null)
							{
								IPersKonto persKonto = konto.GetPersKonto();
								retVal = persKonto.Steuernummer;
								_ktoSteuernummern.Add(konto.Nummer, persKonto.Steuernummer);
							}
							else
							{
								retVal = "";
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			return retVal;
		}

		/// <summary>
		/// Same pattern as GetSteuernummer, but the VAT ID is read from the account itself rather
		/// than from its personal account data; failures give "".
		/// </summary>
		public string GetUStID(ulong kNr)
		{
			String retVal = "";

			if (_ktoUStIDs.ContainsKey(kNr))
			{
				retVal = _ktoUStIDs[kNr];
			}
			else
			{
				try
				{
					using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
					{
						IKonto konto = _Kredkonten.GetKonto(kNr);
						if (konto != null)
						{
							retVal = konto.UStId;
							_ktoUStIDs.Add(konto.Nummer, konto.UStId);
						}
						else
						{
							konto = _Debkonten.GetKonto(kNr);
							if (konto != null)
							{
								retVal = konto.UStId;
								_ktoUStIDs.Add(konto.Nummer, konto.UStId);
							}
							else
							{
								retVal = "";
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			return retVal;
		}
		/// <summary>
		/// True when the number is found in either collection. If the lookup throws, a message is
		/// shown and the result stays true, so a failed check does not block the caller.
		/// </summary>
		private bool ExistsKonto(ulong kNr)
		{
			bool retVal = true;

			try
			{
				using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
				{
					IKonto konto = _Kredkonten.GetKonto(kNr);
					if (konto == null)
					{
						konto = _Debkonten.GetKonto(kNr);
						if (konto == null)
							retVal = false;
					}
				}
			}
			catch (Exception _exc)
			{
				MessageBox.Show(String.Format("Die Kontoüberprüfung ist fehlgeschlagen: {0}", _exc), "DORRINEX", MessageBoxButtons.OK);
			}
			return retVal;
		}

		/// <summary>
		/// Keeps the previous collection when there is no business year, the year returns null or
		/// loading throws.
		/// </summary>
		private void LoadDebitorKonten()
		{
			if (_wj != null)
			{
				try
				{
					using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
					{
						var myk = _wj.GetDebitorkonten();
						if (myk != null)
						{
							_Debkonten = myk;
						}
					}
				}
				catch (Exception _exc)
				{
					MessageBox.Show(String.Format("Die Debitorkonten konnten nicht geladen werden: {0}", _exc), "DORRINEX", MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Mirrors LoadDebitorKonten for the creditor collection, with the same fallback of keeping
		/// the previous value.
		/// </summary>
		private void LoadKreditorKonten()
		{
			if (_wj != null)
			{
				try
				{
					using (IBOLibrary _library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Client))
					{
						var myk = _wj.GetKreditorkonten();
						if (myk != null)
						{
							_Kredkonten = myk;
						}
					}
				}
				catch (Exception _exc)
				{
					MessageBox.Show(String.Format("Die Kreditorkonten konnten nicht geladen werden: {0}", _exc), "DORRINEX", MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Needs Initialize to have found the Mandant; otherwise _mandant is null.
		/// </summary>
		public string GetMandantKurzbezeichnung()
		{
			return _mandant.GetKurzbezeichnung();
		}

		/// <summary>
		/// Rejects nonzero numbers outside both ranges, while 0 (no account link) passes. Example:
		/// with ranges 10000-69999 and 70000-99999, 5000 is rejected and 75000 goes on to the
		/// existence check. For an unknown account the user may open the account master dialog;
		/// answering Yes keeps the result true.
		/// </summary>
		public bool CheckKontoNr(IntPtr parentHandle, ulong persKtoNr)
		{
			bool returnbool = true;
			bool neustart = false;
			if ((persKtoNr < _persktobereichVonDeb || persKtoNr > _persktobereichBisDeb) && (persKtoNr < _persktobereichVonKred || persKtoNr > _persktobereichBisKred) && persKtoNr != 0)
			{
				MessageBox.Show(
					String.Format("Die Kontonummer befindet sich nicht im Personenkontenbereich ({0}-{1}), bzw. ({2}-{3})."
					, _persktobereichVonDeb, _persktobereichBisDeb, _persktobereichVonKred, _persktobereichBisKred), "DORRINEX", MessageBoxButtons.OK);
				returnbool = false;
			}
			else
			{
				if (persKtoNr != 0 && !ExistsKonto(persKtoNr))
				{
					if (MessageBox.Show("Konto nicht gefunden, wollen Sie in den Kontenstamm wechseln?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.No)
						returnbool = false;
					else
					{
						try
						{
							if (persKtoNr != 0)
							{
								_fibu.StarteSachkontenstammGUI(parentHandle, persKtoNr);
								neustart = true;
							}
						}
						catch (Exception exc)
						{
							Static.Trace.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, exc.ToString());
						}
					}
				}
			}
			// After the master dialog the collections are reloaded, so an account created there
			// becomes visible to later lookups.
			if (neustart)
			{
				LoadDebitorKonten();
				LoadKreditorKonten();
			}

			// Runs on every path, including rejected numbers, leaving the caches holding at most
			// this one account.
			RefreshKontodaten(persKtoNr);

			return returnbool;
		}

		/// <summary>
		/// Opens the master dialog only for an existing nonzero account and returns its result
		/// code; otherwise returns 0.
		/// </summary>
		public Int32 StartePersonenkontenStammDialog(IntPtr parentHandle, ulong kNr)
		{
			Int32 retVal = 0;

			if (kNr != 0 && ExistsKonto(kNr))
			{
				retVal = _fibu.StarteSachkontenstammGUI(parentHandle, kNr);
			}
			return retVal;
		}

		/// <summary>
		/// Returns the chosen number, or 0 when there is no business year, the search dialog
		/// returns nonzero, or the choice lies outside both personal account ranges (after a
		/// message).
		/// </summary>
		public Double StarteKontenSuchDialog(IntPtr parentHandle)
		{
			Double retVal = 0;
			double _nr = 0;
			double _konto = 0;
			string _bezeichnung = "";
			if (_wj != null && _fibu.StarteKontensuchdialog(parentHandle, _wj.Beginn, KontenBereich.PersonenkontenDebKred, KontoSucheKontentyp.Debitor, KontoSucheKontentyp.Kreditor, out _nr, out _bezeichnung, out _konto) == 0)
			{
				if ((_nr < _persktobereichVonDeb || _nr > _persktobereichBisDeb) && (_nr < _persktobereichVonKred || _nr > _persktobereichBisKred) && _nr != 0)
				{
					MessageBox.Show(
					String.Format("Die Kontonummer befindet sich nicht im Personenkontenbereich ({0}-{1}), bzw. ({2}-{3})."
	, _persktobereichVonDeb, _persktobereichBisDeb, _persktobereichVonKred, _persktobereichBisKred), "DORRINEX", MessageBoxButtons.OK);
				}
				else
				{
					retVal = _nr;
				}
			}

			return retVal;
		}

		#endregion Daten laden, aktualisieren

		#region Allgemeine Properties

		/// <summary>
		/// Setting a new DataSet changes which table RefreshData fills and the print methods read.
		/// </summary>
		public DataSetBescheinigung DataSource
		{
			get { return _dataSource; }
			set { _dataSource = value; }
		}

		#endregion Allgemeine Properties

		#region Befehle

		/// <summary>
		/// Checks existence only for linked certificates. An unknown account shows a message and
		/// returns 0 without updating. The original account number identifies the stored entry.
		/// Unlike Create and Delete, this method does not reload the table.
		/// </summary>
		public int UpdateBescheinigung(ulong originalKtoKNr, KreditorSteuerFreistellungInfo aKreditorSteuerBescheinigungInfo)
		{
			Int32 retVal = 0;
			if (aKreditorSteuerBescheinigungInfo.Kreditorkonto != 0)
			{
				if (ExistsKonto(aKreditorSteuerBescheinigungInfo.Kreditorkonto))
				{
					retVal = _Bescheinigungen.UpdateFreistellung((int)originalKtoKNr, aKreditorSteuerBescheinigungInfo);
				}
				else
				{
					MessageBox.Show("Das angegebene Konto existiert nicht.", "DORRINEX", MessageBoxButtons.OK);
				}
			}
			else
			{
				retVal = _Bescheinigungen.UpdateFreistellung((int)originalKtoKNr, aKreditorSteuerBescheinigungInfo);
			}
			return retVal;
		}
		/// <summary>
		/// A return value of 0 means success here, and only then is the table reloaded.
		/// </summary>
		public int CreateBescheinigung(KreditorSteuerFreistellungInfo aKreditorSteuerBescheinigungInfo)
		{
			Int32 retVal = _Bescheinigungen.CreateFreistellung(aKreditorSteuerBescheinigungInfo);
			if (retVal == 0)
			{
				RefreshData();
			}
			return retVal;
		}
		/// <summary>
		/// The table is reloaded only when the delete reports true.
		/// </summary>
		public bool DeleteBescheinigung(ulong KontoNr, string ID)
		{
			Boolean retVal = _Bescheinigungen.DeleteFreistellung((int)KontoNr, ID);
			if (retVal)
				RefreshData();
			return retVal;
		}

		#endregion Befehle

		#region Print

		/// <summary>
		/// Turns each current row into a report entry, with true flags shown as "Ja" and false ones
		/// as empty text. The column widths go to the report unchanged, and the report opens the
		/// print dialog.
		/// </summary>
		public void Print(List<int> widhts)
		{
			List<Bescheinigung> daten = new List<Bescheinigung>();

			foreach (DataSetBescheinigung.DataTableBescheinigungRow eintrag in _dataSource.DataTableBescheinigung.Rows)
			{
				String _bauleistungen = "";
				String _gebäudereinigung = "";

				if (eintrag.Bauleistungen)
				{
					_bauleistungen = "Ja";
				}
				if (eintrag.Gebäudereinigungsleistungen)
				{
					_gebäudereinigung = "Ja";
				}

				Bescheinigung bescheinigung = new Bescheinigung{
					Kontonummer = eintrag.Kontonummer,
					Name = eintrag.Name,
					Gueltigkeit = eintrag.Gültigkeit,
					Bauleistungen = _bauleistungen,
					Gebaeudereinigungsleistungen = _gebäudereinigung,
					Steuernummer = eintrag.Steuernummer,
					UStID = eintrag.UStID,
					Dateiverknuepfung = eintrag.Dateiverknüpfung };

				daten.Add(bescheinigung);
			}
			string _mandantKurzbezeichnung = _mandant.GetKurzbezeichnung();
			ulong _mandantNr = _mandant.MandantNr;

			XtraReportBescheinigungen _xtraReport = new XtraReportBescheinigungen(daten, _mandantKurzbezeichnung, _mandantNr, widhts);
			_xtraReport.PrintDialog();
		}

		/// <summary>
		/// Builds the same entries as Print but sends the report to print without showing the print
		/// dialog.
		/// </summary>
		public void PrintDirectly(List<int> widhts)
		{
			List<Bescheinigung> daten = new List<Bescheinigung>();

			foreach (DataSetBescheinigung.DataTableBescheinigungRow eintrag in _dataSource.DataTableBescheinigung.Rows)
			{
				String _bauleistungen = "";
				String _gebäudereinigung = "";

				if (eintrag.Bauleistungen)
				{
					_bauleistungen = "Ja";
				}
				if (eintrag.Gebäudereinigungsleistungen)
				{
					_gebäudereinigung = "Ja";
				}

				Bescheinigung bescheinigung = new Bescheinigung	{
					Kontonummer = eintrag.Kontonummer,
					Name = eintrag.Name,
					Gueltigkeit = eintrag.Gültigkeit,
					Bauleistungen = _bauleistungen,
					Gebaeudereinigungsleistungen = _gebäudereinigung,
					Steuernummer = eintrag.Steuernummer,
					UStID = eintrag.UStID,
					Dateiverknuepfung = eintrag.Dateiverknüpfung
				};

				daten.Add(bescheinigung);
			}

			string _mandantKurzbezeichnung = _mandant.GetKurzbezeichnung();
			ulong _mandantNr = _mandant.MandantNr;

			XtraReportBescheinigungen _xtraReport = new XtraReportBescheinigungen(daten, _mandantKurzbezeichnung, _mandantNr, widhts);
			_xtraReport.Print("");
		}

		/// <summary>
		/// Builds the same entries as Print and shows the report in the preview window instead of
		/// printing.
		/// </summary>
		public void Preview(List<int> widhts)
		{
			List<Bescheinigung> daten = new List<Bescheinigung>();

			foreach (DataSetBescheinigung.DataTableBescheinigungRow eintrag in _dataSource.DataTableBescheinigung.Rows)
			{
				String _bauleistungen = "";
				String _gebäudereinigung = "";

				if (eintrag.Bauleistungen)
				{
					_bauleistungen = "Ja";
				}
				if (eintrag.Gebäudereinigungsleistungen)
				{
					_gebäudereinigung = "Ja";
				}

				Bescheinigung bescheinigung = new Bescheinigung()
				{
					Kontonummer = eintrag.Kontonummer,
					Name = eintrag.Name,
					Gueltigkeit = eintrag.Gültigkeit,
					Bauleistungen = _bauleistungen,
					Gebaeudereinigungsleistungen = _gebäudereinigung,
					Steuernummer = eintrag.Steuernummer,
					UStID = eintrag.UStID,
					Dateiverknuepfung = eintrag.Dateiverknüpfung
				};

				daten.Add(bescheinigung);
			}

			string _mandantKurzbezeichnung = _mandant.GetKurzbezeichnung();
			ulong _mandantNr = _mandant.MandantNr;

			XtraReportBescheinigungen _xtraReport = new XtraReportBescheinigungen(daten, _mandantKurzbezeichnung, _mandantNr, widhts);
			_xtraReport.ShowPreview();
		}

		/// <summary>
		/// Builds the same entries and asks for a CSV target file; the export runs only when the
		/// dialog returns a file name.
		/// </summary>
		public void Export(List<int> widhts)
		{
			List<Bescheinigung> daten = new List<Bescheinigung>();

			foreach (DataSetBescheinigung.DataTableBescheinigungRow eintrag in _dataSource.DataTableBescheinigung.Rows)
			{
				String _bauleistungen = "";
				String _gebäudereinigung = "";

				if (eintrag.Bauleistungen)
				{
					_bauleistungen = "Ja";
				}
				if (eintrag.Gebäudereinigungsleistungen)
				{
					_gebäudereinigung = "Ja";
				}

				Bescheinigung bescheinigung = new Bescheinigung{
					Kontonummer = eintrag.Kontonummer,
					Name = eintrag.Name,
					Gueltigkeit = eintrag.Gültigkeit,
					Bauleistungen = _bauleistungen,
					Gebaeudereinigungsleistungen = _gebäudereinigung,
					Steuernummer = eintrag.Steuernummer,
					UStID = eintrag.UStID,
					Dateiverknuepfung = eintrag.Dateiverknüpfung
				};

				daten.Add(bescheinigung);
			}

			string _mandantKurzbezeichnung = _mandant.GetKurzbezeichnung();
			ulong _mandantNr = _mandant.MandantNr;

			XtraReportBescheinigungen _xtraReport = new XtraReportBescheinigungen(daten, _mandantKurzbezeichnung, _mandantNr, widhts);
			SaveFileDialog _speicherort = new SaveFileDialog();
			_speicherort.Filter = "csv|*.csv";
			_speicherort.Title = "Speichern unter...";
			_speicherort.ShowDialog();

			if (_speicherort.FileName != "")
			{
				_xtraReport.ExportToCsv(_speicherort.FileName);
			}
		}

		#endregion Print
	}
}
