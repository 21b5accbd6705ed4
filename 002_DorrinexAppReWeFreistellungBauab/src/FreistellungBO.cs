/*
 * Manages a client's (Mandant) tax-exemption records for personal accounts and keeps them in the
 * DataTableFreistellung of a DataSetFreistellung for the UI. Initialize must run first: it locks a
 * library context, resolves the Mandant, its Fibu project and current fiscal year, loads the
 * debtor and creditor account lists, fills the table and reads the personal-account number ranges.
 * Later calls depend on that state. Account checks look in the creditor accounts first and then in
 * the debtor accounts. Create and delete reload the table on success, and the four report methods
 * turn the loaded rows into report objects. UnLock releases the fiscal year, the Fibu facade and
 * the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RConnect.Definitions.Fibu;
using fibu = RConnect.Definitions.Fibu;
using System.Windows.Forms;
using Dorrinex.Framework.Windows.AppBase;
using Dorrinex.Business.ReWe.Base;
using Dorrinex.Reporting.Freistellungsdaten;
using DevExpress.XtraReports.UI;

namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    using RConnect = RConnect.Definitions;

    internal class FreistellungBO
    {
        /// <summary>
        /// Grid data. RefreshData rebuilds it, and every print, preview and export method reads its
        /// rows.
        /// </summary>
        private DataSetFreistellung _dataSource;
        private rconnectfibu.KreditorFreistellungen _freistellungen;
        private RConnect.IContext _context;
        /// <summary>
        /// Cache of account number to short name, filled only by GetKurzbezeichnung with accounts
        /// that were found.
        /// </summary>
        private SortedDictionary<ulong, string> _kreditorNames;
        private RConnect.IMandant _mandant;
        /// <summary>
        /// Debtor accounts of the current fiscal year. This is the fallback list when a number is
        /// not a creditor account.
        /// </summary>
        private RConnect.Fibu.IKonten _Debkonten = null;
        private RConnect.Fibu.IKonten _Kredkonten = null;
        private Dorrinex.Business.ReWe.Base.IFibu _fibu;
        private RConnect.Fibu.IWirtschaftsjahr _wj = null;
        /// <summary>
        /// Lower and upper bounds of the debtor and creditor number ranges. They stay 0 when
        /// Initialize gets no fiscal year from the Fibu facade, so then only account 0 passes the
        /// range checks.
        /// </summary>
        private double _persktobereichVonDeb;
        private double _persktobereichBisDeb;
        private double _persktobereichVonKred;
        private double _persktobereichBisKred;
        /// <summary>
        /// Creditor account numbers seen by the last RefreshData that exist in neither account
        /// list.
        /// </summary>
        private List<string> _fehlendeKonten;
        /// <summary>
        /// Initialize reads this from Fibu project item 2018, and SaveStammdaten writes it back to
        /// the same item.
        /// </summary>
        public int _zeitraumPrueffall = 0; //aus den Projektstammdaten
        private RConnect.Fibu.IFibuProject _fibuproject;

        public FreistellungBO()
        {
            _dataSource = new DataSetFreistellung();
            _kreditorNames = new SortedDictionary<ulong, string>();
            _fehlendeKonten = new List<string>();
            _zeitraumPrueffall = 0;
        }

        /// <summary>
        /// Returns false after any failure. Each failure has already been reported in a message
        /// box. A failed lookup does not stop the steps after the using block, because they are
        /// guarded by null checks or caught exceptions.
        /// </summary>
        public bool Initialize(uint mandantennummer)
        {
            bool loaded = true;
            _zeitraumPrueffall = 0;

            try
            {
                using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                {
                    if (library != null)
                    {
                        // The locked context outlives this using block and the library.Close call,
                        // and stays held until UnLock disposes it.
                        _context = library.Lock();

                        if (_context != null)
                        {
                            _freistellungen = new rconnectfibu.KreditorFreistellungen(mandantennummer);

                            if (_freistellungen != null)
                            {
                                _mandant = (RConnect.IMandant)library.GetMandant(mandantennummer);

                                if (_mandant != null)
                                {
                                    RConnect.IProject project = _mandant.GetProject(RConnect.ProjektSachgebiet.Fibu);
                                    if (project != null && !project.IsAbstract)
                                    {
                                        _fibuproject = (RConnect.Fibu.IFibuProject)project;
                                        _wj = _fibuproject.AktuellesWJ;
                                        int zeitraumPF;
                                        // A missing or non-numeric item leaves _zeitraumPrueffall
                                        // at the 0 set above.
                                        if (int.TryParse(_fibuproject.GetFibuItem(2018),out zeitraumPF))
                                        {
                                            _zeitraumPrueffall = zeitraumPF;
                                        }

                                        if (_wj == null)
                                        {
                                            MessageBox.Show("Das Wirtschaftsjahr konnte nicht geladen werden.", "DORRINEX", MessageBoxButtons.OK);
                                            loaded = false;
                                        }
                                               
                                    }
                                    else
                                    {
                                        MessageBox.Show("Das Fibu-Projekt konnte nicht geladen werden.", "DORRINEX", MessageBoxButtons.OK);
                                        loaded = false;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Der Mandant konnte nicht gefunden werden.", "DORRINEX", MessageBoxButtons.OK);
                                    loaded = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Die Freistellungsverwaltung konnte nicht angelegt werden.", "DORRINEX", MessageBoxButtons.OK);
                                loaded = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Der Kontext konnte nicht angelegt werden.", "DORRINEX", MessageBoxButtons.OK);
                            loaded = false;
                        }

                        library.Close();
                    }
                    else
                    {
                        MessageBox.Show("Die Library konnte nicht geöffnet werden.", "DORRINEX", MessageBoxButtons.OK);
                        loaded = false;
                    }

                }

                // Runs whether or not the checks above succeeded. Both loaders do nothing when _wj
                // is null.
                LoadDebitorKonten();
                LoadKreditorKonten();
                // Needs the account lists just loaded, because RefreshData resolves short names
                // and flags missing accounts through them.
                RefreshData();

                _fibu = FibuFactory.GetFibu();
                // Convert.ToInt32 throws OverflowException for a Mandant number above
                // int.MaxValue, and the catch below then reports the failure and returns false.
                Dorrinex.Business.ReWe.Base.IWirtschaftsjahr deskWj = _fibu.GetAktuellesWirtschaftsjahr(Convert.ToInt32(mandantennummer));
                if (deskWj != null)
                {
                    _persktobereichVonDeb = deskWj.QueryDebitorenBereichVon();
                    _persktobereichBisDeb = deskWj.QueryDebitorenBereichBis();
                    _persktobereichVonKred = deskWj.QueryKreditorenBereichVon();
                    _persktobereichBisKred = deskWj.QueryKreditorenBereichBis();
                    // Only the four range bounds are kept, so this second fiscal-year object is
                    // released at once.
                    deskWj.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Die Freistellungsbescheinigung konnte nicht geöffnet werden: {0}", ex), "DORRINEX", MessageBoxButtons.OK);
                loaded = false;
            }

            return loaded;
        }

        /// <summary>
        /// Teardown for Initialize. _wj and _context are set to null so a second call skips them.
        /// Any failure comes back as a new Exception whose message contains the original
        /// exception's text.
        /// </summary>
        internal void UnLock()
        {
            try
            {
                using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                {

                    if (_wj != null)
                    {
                        _wj.Dispose();
                        _wj = null;
                    }

                    if (_fibu != null)
                        _fibu.Dispose();

                    if (_context != null)
                    {
                        _context.Dispose();
                        _context = null;
                    }

                    library.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Fehler beim Schließen des Kontext: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Rebuilds the table from the stored exemptions. The wait cursor is shown during the load
        /// and is restored before any warning dialog.
        /// </summary>
        public void RefreshData()
        {
            System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            _dataSource.Clear();
            _dataSource.Dispose();
            _dataSource.DataTableFreistellung.BeginLoadData();
            _fehlendeKonten.Clear();

            List<fibu.KreditorSteuerFreistellungInfo> temp;
            try
            {
                using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                {
                    temp = _freistellungen.GetKreditorFreistellungen();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Die Daten konnten nicht geladen werden: {0}", ex), "DORRINEX", MessageBoxButtons.OK);
                // After a load failure the empty list gives an empty table, rather than leaving
                // the old rows in place.
                temp = new List<fibu.KreditorSteuerFreistellungInfo>();
            }
            foreach (fibu.KreditorSteuerFreistellungInfo x in temp)
            {
                DataSetFreistellung.DataTableFreistellungRow newRow = _dataSource.DataTableFreistellung.NewDataTableFreistellungRow();

                newRow.Kontonummer = x.Kreditorkonto;
                // Account 0 marks an exemption with no linked account, so its stored free-text
                // name is shown instead of a looked-up short name.
                if (x.Kreditorkonto == 0)
                {
                    newRow.Kurzbezeichnung = x.Name_ohneKontoVerknuepfung;
                }
                else
                {
                    newRow.Kurzbezeichnung = GetKurzbezeichnung(x.Kreditorkonto);
                }
                newRow.GueltigVon = x.GueltigVon;
                newRow.GueltigBis = x.GueltigBis;
                newRow.Sicherheitsnummer = x.SicherheitsNr;
                newRow.Projekt = x.Projekt;
                newRow.Dateiverknüpfung = x.DateiVerk;
                newRow.ID = x.ID;

                // Account 0 is never reported as missing, because it has no account to look up.
                if (x.Kreditorkonto != 0 && !ExistsKonto(x.Kreditorkonto))
                    _fehlendeKonten.Add(x.Kreditorkonto.ToString());


                _dataSource.DataTableFreistellung.AddDataTableFreistellungRow(newRow);
            }
            _dataSource.DataTableFreistellung.EndLoadData();
            // Accepting changes marks the freshly loaded rows as unchanged.
            _dataSource.AcceptChanges();
            System.Windows.Forms.Cursor.Current = oldCursor;

            if (_fehlendeKonten.Count > 0)
            {
                // Builds a comma-separated list. For example, missing accounts 70001 and 70005
                // produce "70001, 70005" in one warning.
                String konten = _fehlendeKonten[0];
                if (_fehlendeKonten.Count > 1)
                    _fehlendeKonten.Skip(1).ToList().ForEach(s => konten = konten + ", " + s);

                MessageBox.Show(String.Format("Folgende Konten existieren nicht mehr: {0}.", konten), "DORRINEX", MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// Returns "" for account 0 or when the lookup throws. Returns "Konto nicht vorhanden" when
        /// neither list has the number. That text is not cached, so the next call queries both
        /// lists again.
        /// </summary>
        public string GetKurzbezeichnung(ulong kNr)
        {
            string kontoKurzbezeichnung = "";

            if (kNr != 0)
            {
                if (_kreditorNames.ContainsKey(kNr))
                {
                    kontoKurzbezeichnung = _kreditorNames[kNr];
                }
                else
                {
                    try
                    {
                        using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                        {
                            // Creditor accounts are searched before debtor accounts, so a number
                            // found in the creditor list gets its creditor short name.
                            RConnect.Fibu.IKonto kto = _Kredkonten.GetKonto(kNr);
                            if (kto != null)
                            {
                                kontoKurzbezeichnung = kto.Kurzbezeichnung;
                                // The key is the number reported by the found account, and a later
                                // call with kNr finds it through ContainsKey.
                                _kreditorNames.Add(kto.Nummer, kto.Kurzbezeichnung);
                            }
                            else
                            {
                                kto = _Debkonten.GetKonto(kNr);
                                if (kto != null)
                                {
                                    kontoKurzbezeichnung = kto.Kurzbezeichnung;
                                    _kreditorNames.Add(kto.Nummer, kto.Kurzbezeichnung);
                                }
                                else
                                {
                                    kontoKurzbezeichnung = "Konto nicht vorhanden";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(String.Format("Die Kurzbezeichnung konnte nicht geladen werden: {0}", ex), "DORRINEX", MessageBoxButtons.OK);
                    }
                }
            }
            return kontoKurzbezeichnung;
        }

        /// <summary>
        /// Returns false only when both account lists return null. Because exists starts as true, a
        /// lookup that throws counts the account as existing after the error message.
        /// </summary>
        private bool ExistsKonto(ulong kNr)
        {
            bool exists = true;

            try
            {
                using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                {
                    RConnect.Fibu.IKonto kto = _Kredkonten.GetKonto(kNr);
                    if (kto == null)
                    {

                        kto = _Debkonten.GetKonto(kNr);
                        if (kto == null)
                        {
                            exists = false;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Die Kontoüberprüfung ist fehlgeschlagen: {0}", e), "DORRINEX", MessageBoxButtons.OK);
            }
            return exists;
        }

        private void LoadDebitorKonten()
        {
            if (_wj != null)
            {
                try
                {
                    using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                    {
                        IKonten debkto;

                        // The field is replaced only when a list is returned, so an earlier list
                        // stays in use if this returns null or throws.
                        debkto = _wj.GetDebitorkonten();
                        if (debkto != null)
                        {
                            _Debkonten = debkto;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("Die Debitorkonten konnten nicht geladen werden: {0}",ex), "DORRINEX", MessageBoxButtons.OK);
                }
            }
        }

        private void LoadKreditorKonten()
        {
            if (_wj != null)
            {
                try
                {
                    using (RConnect.IBOLibrary library = RConnect.ResourceConnection.ConnectToLibrary())
                    {
                        IKonten kreditkto;

                        kreditkto = _wj.GetKreditorkonten();
                        if (kreditkto != null)
                        {
                            _Kredkonten = kreditkto;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("Die Kreditorkonten konnten nicht geladen werden: {0}", ex), "DORRINEX", MessageBoxButtons.OK);
                }
            }
        }

        public string GetMandantKurzbezeichnung()
        {
            return _mandant.GetKurzbezeichnung();
        }

        /// <summary>
        /// Returns false when the number is outside both personal-account ranges, or when it is
        /// unknown and the user declines to open the account master. For example, with debtor range
        /// 10000-69999 and creditor range 70000-99999, account 5000 is rejected with the range
        /// message. Account 0 skips the range test.
        /// </summary>
        public bool CheckKreditorNr(IntPtr parentHandle, ulong persKtoNr)
        {
            bool correct = true;
            bool konstammAnzeigen = false;

           
            if (!(persKtoNr >= _persktobereichVonDeb && persKtoNr <= _persktobereichBisDeb) && 
                !(persKtoNr >= _persktobereichVonKred && persKtoNr <= _persktobereichBisKred) && 
                 persKtoNr !=0)
            {
                MessageBox.Show(string.Format("Die Kontonummer befindet sich nicht im Personenkontenbereich ({0}-{1}), bzw. ({2}-{3}).", _persktobereichVonDeb, _persktobereichBisDeb,_persktobereichVonKred,_persktobereichBisKred),"DORRINEX", MessageBoxButtons.OK);
                correct = false;

            }
            else if (!ExistsKonto(persKtoNr))
            {
                if (MessageBox.Show("Konto nicht gefunden, wollen Sie in den Kontenstamm wechseln?", "DORRINEX", MessageBoxButtons.YesNo) == DialogResult.No)
                    correct = false;
                else
                {
                    try
                    {
                        // For account 0 the Yes answer does nothing and the method still returns
                        // true.
                        if (persKtoNr != 0.0)
                        {
                            _fibu.StarteSachkontenstammGUI(parentHandle, (double)persKtoNr);
                            konstammAnzeigen = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure to open the account master is only traced. konstammAnzeigen
                        // stays false, so the account lists are not reloaded.
                        Static.Trace.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, e.ToString());
                    }

       
                }

            }

            // Reloads the account lists after the account master was opened, so that accounts
            // created there are found by the next check.
            if(konstammAnzeigen)
            {
                LoadDebitorKonten();
                LoadKreditorKonten();
            }
           
            return correct;
        }

        /// <summary>
        /// Returns the chosen account number, or 0 when there is no fiscal year, when the search
        /// dialog returns a nonzero result, or when the choice lies outside both personal-account
        /// ranges.
        /// </summary>
        public double StarteKontenSuchDialog(IntPtr parentHandle)
        {
            double kto = 0;
            double kontoint = 0;
            double duplettenAnzahl = 0;
            string fehler = "";

            // The _wj null check short-circuits, so without a fiscal year the search dialog is
            // never opened. The search starts at the fiscal year's beginning and covers debtor and
            // creditor accounts in the Mandant currency.
            if (_wj!=null && _fibu.StarteKontensuchdialog(parentHandle, _wj.Beginn, Dorrinex.Business.ReWe.Base.KontenBereich.BEDEUTUNG_DEB_KRED_UND_OP, Dorrinex.Business.ReWe.Base.KontoSucheKontentyp.DEBITORKONTO_IN_MANDWAEHRUNG, Dorrinex.Business.ReWe.Base.KontoSucheKontentyp.KREDITORKONTO_IN_MANDWAEHRUNG, out kontoint, out fehler, out duplettenAnzahl) == 0)
            {
 
 
                // The same range rule as CheckKreditorNr: a result of 0 passes and is returned as
                // 0.
                if (!(kontoint >= _persktobereichVonDeb && kontoint <= _persktobereichBisDeb) &&
                !(kontoint >= _persktobereichVonKred && kontoint <= _persktobereichBisKred) &&
                 kontoint !=0)
                {
                    MessageBox.Show(string.Format("Die Kontonummer befindet sich nicht im Personenkontenbereich ({0}-{1}), bzw. ({2}-{3}).", 
                    _persktobereichVonDeb, _persktobereichBisDeb, _persktobereichVonKred, _persktobereichBisKred), 
                    "DORRINEX", MessageBoxButtons.OK);
                }
                else
                    kto = kontoint;

            }
            return kto;
        }

        /// <summary>
        /// Replacing the data set here changes what the print and export methods read. RefreshData
        /// then loads the replacement.
        /// </summary>
        public DataSetFreistellung DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Returns 0 without saving when the new record has account 0 or names an account that
        /// exists in neither list. The stored record is addressed by its original account number,
        /// cast to int. Unlike create and delete, this does not reload the table.
        /// </summary>
        public int UpdateFreistellung(ulong originalKreditorKNr, fibu.KreditorSteuerFreistellungInfo aKreditorSteuerFreistellungInfo)
        {
            int ret = 0;

            if (aKreditorSteuerFreistellungInfo.Kreditorkonto != 0)
            {
                if (ExistsKonto(aKreditorSteuerFreistellungInfo.Kreditorkonto))
                    ret = _freistellungen.UpdateFreistellung((int)originalKreditorKNr, aKreditorSteuerFreistellungInfo);
                else
                    MessageBox.Show("Das angegebene Kreditorkonto existiert nicht.", "DORRINEX", MessageBoxButtons.OK);
            }

            return ret;
        }

        public int CreateFreistellung(fibu.KreditorSteuerFreistellungInfo aKreditorSteuerFreistellungInfo)
        {
            // A return of 0 means success, and only then is the table reloaded, so a failed create
            // leaves the grid unchanged.
            int ret = _freistellungen.CreateFreistellung(aKreditorSteuerFreistellungInfo);
            if (ret == 0) //fehlerfreie Ausführung
                RefreshData();
            return ret;
        }

        public int SaveStammdaten()
        {
            // Persists the value read in Initialize, or set since then, to the same Fibu project
            // item 2018, and returns the setter's result.
            return _fibuproject.SetFibuItem(2018, _zeitraumPrueffall.ToString());
        }

        public bool DeleteFreistellung(ulong kreditorKontoNr, string ID)
        {
          
            // Only a true result reloads the table. The account number is passed as int.
            bool ret = _freistellungen.DeleteFreistellung((int)kreditorKontoNr, ID);
            if (ret) //die Ausführung war fehlerfrei
                RefreshData();
            return ret;
        }

        /// <summary>
        /// Copies each row in table order into a report object. The column widths go through
        /// unchanged to the report, which is then sent to a print dialog.
        /// </summary>
        public void Print(List<int> widhts)
        {
            List<Dorrinex.Reporting.Freistellungsdaten.Freistellung> freistellungen = new List<Dorrinex.Reporting.Freistellungsdaten.Freistellung>();
            foreach(DataSetFreistellung.DataTableFreistellungRow row in _dataSource.DataTableFreistellung.Rows)
            {
                Dorrinex.Reporting.Freistellungsdaten.Freistellung freistellung = new Dorrinex.Reporting.Freistellungsdaten.Freistellung();
                freistellung.Kontonummer = row.Kontonummer;
                freistellung.Kurzbezeichnung = row.Kurzbezeichnung;
                freistellung.Von = row.GueltigVon;
                freistellung.Bis = row.GueltigBis;
                freistellung.Sicherheitsnummer = row.Sicherheitsnummer;
                freistellung.Projekt = row.Projekt;
                freistellung.Dateiverknuepfung = row.Dateiverknüpfung;
                freistellungen.Add(freistellung);
            }

            string mandantenBezeichnung = _mandant.GetKurzbezeichnung();
            ulong mandantennummer = _mandant.MandantNr;

            XtraReportFreistellungen xtraReport1 = new XtraReportFreistellungen(freistellungen, mandantenBezeichnung, mandantennummer, widhts);
            xtraReport1.PrintDialog();
        }

        /// <summary>
        /// Same rows and report as Print, but printed with Print("") instead of through the print
        /// dialog.
        /// </summary>
        public void PrintDirectly(List<int> widhts)
        {
            List<Dorrinex.Reporting.Freistellungsdaten.Freistellung> freistellungen = new List<Dorrinex.Reporting.Freistellungsdaten.Freistellung>();
            foreach (DataSetFreistellung.DataTableFreistellungRow row in _dataSource.DataTableFreistellung.Rows)
            {
                Dorrinex.Reporting.Freistellungsdaten.Freistellung freistellung = new Dorrinex.Reporting.Freistellungsdaten.Freistellung();
                freistellung.Kontonummer = row.Kontonummer;
                freistellung.Kurzbezeichnung = row.Kurzbezeichnung;
                freistellung.Von = row.GueltigVon;
                freistellung.Bis = row.GueltigBis;
                freistellung.Sicherheitsnummer = row.Sicherheitsnummer;
                freistellung.Projekt = row.Projekt;
                freistellung.Dateiverknuepfung = row.Dateiverknüpfung;
                freistellungen.Add(freistellung);
            }

            string mandantenBezeichnung = _mandant.GetKurzbezeichnung();
            ulong mandantennummer = _mandant.MandantNr;

            XtraReportFreistellungen xtraReport1 = new XtraReportFreistellungen(freistellungen, mandantenBezeichnung, mandantennummer, widhts);
            xtraReport1.Print("");
        }

        /// <summary>
        /// Same rows and report as Print, shown in a preview window.
        /// </summary>
        public void Preview(List<int> widhts)
        {
            List<Dorrinex.Reporting.Freistellungsdaten.Freistellung> freistellungen = new List<Dorrinex.Reporting.Freistellungsdaten.Freistellung>();
            foreach (DataSetFreistellung.DataTableFreistellungRow row in _dataSource.DataTableFreistellung.Rows)
            {
                Dorrinex.Reporting.Freistellungsdaten.Freistellung freistellung = new Dorrinex.Reporting.Freistellungsdaten.Freistellung();
                freistellung.Kontonummer = row.Kontonummer;
                freistellung.Kurzbezeichnung = row.Kurzbezeichnung;
                freistellung.Von = row.GueltigVon;
                freistellung.Bis = row.GueltigBis;
                freistellung.Sicherheitsnummer = row.Sicherheitsnummer;
                freistellung.Projekt = row.Projekt;
                freistellung.Dateiverknuepfung = row.Dateiverknüpfung;
                freistellungen.Add(freistellung);
            }

            string mandantenBezeichnung = _mandant.GetKurzbezeichnung();
            ulong mandantennummer = _mandant.MandantNr;

            XtraReportFreistellungen xtraReport1 = new XtraReportFreistellungen(freistellungen, mandantenBezeichnung, mandantennummer, widhts);
            xtraReport1.ShowPreview() ;
        }

		/// <summary>
		/// Builds the same report and writes it as CSV to the file picked in the save dialog.
		/// </summary>
		public void Export(List<int> widhts)
		{
            List<Dorrinex.Reporting.Freistellungsdaten.Freistellung> freistellungen = new List<Dorrinex.Reporting.Freistellungsdaten.Freistellung>();
            foreach (DataSetFreistellung.DataTableFreistellungRow row in _dataSource.DataTableFreistellung.Rows)
            {
                Dorrinex.Reporting.Freistellungsdaten.Freistellung freistellung = new Dorrinex.Reporting.Freistellungsdaten.Freistellung();
                freistellung.Kontonummer = row.Kontonummer;
                freistellung.Kurzbezeichnung = row.Kurzbezeichnung;
                freistellung.Von = row.GueltigVon;
                freistellung.Bis = row.GueltigBis;
                freistellung.Sicherheitsnummer = row.Sicherheitsnummer;
                freistellung.Projekt = row.Projekt;
                freistellung.Dateiverknuepfung = row.Dateiverknüpfung;
                freistellungen.Add(freistellung);
            }

            string mandantenBezeichnung = _mandant.GetKurzbezeichnung();
            ulong mandantennummer = _mandant.MandantNr;

            XtraReportFreistellungen xtraReport1 = new XtraReportFreistellungen(freistellungen, mandantenBezeichnung, mandantennummer, widhts);
            var file = new System.Windows.Forms.SaveFileDialog();
            file.Filter = "csv|*.csv";
            file.Title = "Speichern unter...";
 
            file.ShowDialog();
            // A cancelled dialog normally leaves FileName empty, and then nothing is exported.
            if (file.FileName != "")
            {
                xtraReport1.ExportToCsv(file.FileName);
            }
        }
    }
}
