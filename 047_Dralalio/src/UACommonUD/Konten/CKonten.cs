/*
 * Manages account master data for the active mandant: CKonten reads, creates, edits and deletes
 * Sachkonten (ledger accounts with Unterkonten) and Personenkonten (Kreditor and Debitor
 * accounts), checks whether accounts exist, builds DataTables for account lists and maintains
 * Sachkonto keywords. Most work is handed to static methods of the UAManagement.Fibu classes,
 * keyed by MandantNr, Kanzlei, Fibu, BetriebNr and account number, taken either from the two
 * context objects or from the record passed in. Most instance methods share one ODBC connection,
 * which the constructor opens and Dispose closes, so every instance must be disposed after use.
 * The description lookups, UnterkontoExists and the DataTable builders open a short-lived
 * connection of their own instead. The Add, Edit and Delete overloads for Sachkonten and
 * Personenkonten raise the matching event after success, unless SupressMessage is set.
 */
using Infragistics.Win.DataSource;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Dralalio;
using Dralalio.DB;
using Dralalio.DB.DsKontenTableAdapters;
using Dralalio.DB.DsLieferantenTableAdapters;
using Dralalio.UACommonUD.Konten;
using Dralalio.Context;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Context;
using UAManagement.CAbgleich;

namespace Dralalio.UACommonUD.Konten
{
    /// <summary>
    /// Diese Klasse ist das Zentrale stück für Kontenverarbeitung jeglicher
    /// Art 
    /// </summary>
    public class CKonten : IDisposable
    {
        /// <summary>
        /// Flag das verhindert dass eine Nachricht von einem CCacheLayer 
        /// gesendet wird, falls dies vom Client unerwünscht ist
        /// </summary>
        public bool SupressMessage { get { return _bSupressMessage; } set { _bSupressMessage = value; } }

        

        /// <summary>
        /// System-wide context. It supplies the ODBC connection string, the Fibu number passed to
        /// the lookups, and the DATEV_CONNECT_ISACTIVE switch that chooses the path taken by
        /// Edit(CPersonenkonto).
        /// </summary>
        CSystemContext _SystemContext = null;
        /// <summary>
        /// Context of the active mandant. It supplies MandantNr, Kanzlei and GlbBetriebNr, which
        /// scope the lookups, existence checks and list builders that do not take their keys from a
        /// passed record.
        /// </summary>
        CMandantContext _MandantenContext = null;
        
        /// <summary>
        /// Shared connection, opened in the constructor and closed by Dispose. The Get, Add, Edit,
        /// Delete, existence and keyword methods all run on it, so they rely on it still being
        /// open.
        /// </summary>
        OdbcConnection _con = null;
        
        /// <summary>
        /// Backing field of SupressMessage. When it is true, every On... method returns without
        /// raising its event, and that notification is dropped rather than held back for later.
        /// </summary>
        bool _bSupressMessage = false;
        /// <summary>
        /// Backing field of CurrentPersKontoNr. The class keeps it only for callers and does not
        /// use it in any lookup.
        /// </summary>
        int _nCurrentPersKontoNr = 0;

        /// <summary>
        /// Set by Dispose(bool), so that a second Dispose call does not try to close the connection
        /// again.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Klassenkonstruktor
        /// </summary>
        /// <param name="systemContext">der systemweite Context</param>
        /// <param name="mandantenContext">der Context des aktiven Mandanten</param>
        public CKonten(CSystemContext systemContext,CMandantContext mandantenContext)
        {
            _SystemContext = systemContext;
            _MandantenContext = mandantenContext;
            // The connection string is the UD string from the system context. If Open fails, the
            // exception leaves the constructor, so the caller never receives an instance without
            // an open connection.
            _con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            _con.Open();
        }
        /// <summary>
        /// Gibt die aktuell ausgewhälte Personenkontonummer
        /// </summary>
        public int CurrentPersKontoNr { get { return _nCurrentPersKontoNr; } set { _nCurrentPersKontoNr = value; } }

        #region Events fuer Aufrufer
        /// <summary>
        /// Erstellt für Personenkonten
        /// </summary>
        public event EventHandler<PersonenkontoChangedEventArgs> PersonenkontoAdded;
        /// <summary>
        /// Gelöscht für Personenkonten
        /// </summary>
        public event EventHandler<PersonenkontoChangedEventArgs> PersonenkontoDeleted;
        /// <summary>
        /// Erstellt für Sachkonten
        /// </summary>
        public event EventHandler<SachkontoChangedEventArgs> SachkontoAdded;
        /// <summary>
        /// Gelöscht für Sachkonten
        /// </summary>
        public event EventHandler<SachkontoChangedEventArgs> SachkontoDeleted;

        /// <summary>
        /// Bearbeitet und geändert für Personenkonten
        /// </summary>
        public event EventHandler<PersonenkontoChangedEventArgs> PersonenkontoEdited;
        /// <summary>
        /// Bearbeitet und geändert für Sachkonten
        /// </summary>
        public event EventHandler<SachkontoChangedEventArgs> SachkontoEdited;
        #endregion

        /// <summary>
        /// Allgemeines Event das ausgelöst wird wenn die Personenkontendaten geändert wurden.
        /// </summary>
        /// <param name="args">Argument beschreibt Kontonummer und Fibu</param>
        protected virtual void OnPersonenkontoEdited(PersonenkontoChangedEventArgs args)
        {
            // Raises the event only when at least one handler is attached and messages are not
            // suppressed. Handlers run synchronously before Edit returns 0, so an exception in a
            // handler reaches the caller of Edit.
            if (PersonenkontoEdited != null && !_bSupressMessage)
                PersonenkontoEdited(this, args);
        }
        /// <summary>
        /// Allgemeines Event das ausgelöst wird wenn der Sachkontenstamm geändert wurde,
        /// bzw. es ein UNterkonto zum Stamm gibt, das der Klasse bekannt gemacht werden 
        /// soll
        /// </summary>
        /// <param name="args">argument beschreibt nummer und fibu des sachkontos</param>
        protected virtual void OnSachkontoEdited(SachkontoChangedEventArgs args)
        {
            // Raised by Edit(CSachkonto, bool) after a successful update, with CONTENT_CHANGED and
            // the record the caller passed, not a freshly read copy.
            if (SachkontoEdited != null && !_bSupressMessage)
                SachkontoEdited(this, args);
        }

        /// <summary>
        /// Allgemeines Event das ausgelöst wird wenn ein neues Personenkonto angelegt
        /// wurde
        /// </summary>
        /// <param name="args">Argument beschreibt Kontonr und fibu</param>
        protected virtual void OnPersonenkontoAdded(PersonenkontoChangedEventArgs args)
        {
            // Raised by Add(CPersonenkonto) with CREATED. The args carry the caller's own object,
            // including any Kanzlei that Add replaced.
            if (PersonenkontoAdded != null && !_bSupressMessage)
                PersonenkontoAdded(this, args);
            
        }
        /// <summary>
        /// allgemeines Event das ausgelöst wird wenn ein Personenkoto gelöscht wird
        /// </summary>
        /// <param name="args">Argument beschreibt Kontonr. und Fibu</param>
        protected virtual void OnPersonenkontoDeleted(PersonenkontoChangedEventArgs args)
        {
            // Raised by Delete(CPersonenkonto) with DELETED, and only after the store returned no
            // error object.
            if (PersonenkontoDeleted != null && !_bSupressMessage)
                PersonenkontoDeleted(this, args);
            
        }
        /// <summary>
        /// allgemeines Event das ausgelöst wird wenn ein Sachkonto angelgt wird
        /// </summary>
        /// <param name="args">Argument beschreibt Kontonr. und Fibu</param>
        protected virtual void OnSachkontoAdded(SachkontoChangedEventArgs args)
        {
            // Raised by Add(CSachkonto) with CREATED, once Create has returned an info object
            // without Error.
            if (SachkontoAdded != null && !_bSupressMessage)
                SachkontoAdded(this, args);
        }
        /// <summary>
        /// allgemeines Event das ausgelöst wird wenn ein Sachkonto gelöscht wird
        /// </summary>
        /// <param name="args">Argument beschreibt Kontonr. und Fibu</param>
        protected virtual void OnSachkontoDeleted(SachkontoChangedEventArgs args)
        {
            // Raised by Delete(CSachkonto) with DELETED. A failed delete returns false before this
            // point, so listeners only hear about deletes the store accepted.
            if (SachkontoDeleted != null && !_bSupressMessage)
                SachkontoDeleted(this, args);
            
        }
        /// <summary>
        /// Holt ein SachkontoDatenSatz
        /// </summary>
        /// <param name="nNr">Kontonr.</param>
        /// <returns></returns>
        public CSachkonto GetSachkonto(long nNr)
        {
            int iKanzei = 0;
            if(_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.MandantNr;
            // Looks the account up on the shared connection. Fibu comes from the system context,
            // and MandantNr and BetriebNr come from the mandant context.
            SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, iKanzei,
            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nNr,_con);

            // A missing account gives null rather than an exception.
            if (skInfo == null) return null;
            else
            {
                CSachkonto res = new CSachkonto();
                res.BetriebsNr = skInfo.BETRIEBNR;
                res.Fibu = skInfo.FIBU;
                res.Kanzlei = skInfo.KANZLEI;
                // KST and KTR are copied only when they are non-empty, so an empty stored value
                // leaves whatever the new CSachkonto already holds.
                if (!string.IsNullOrEmpty(skInfo.KST)) res.KST = skInfo.KST;
                if (!string.IsNullOrEmpty(skInfo.KTR)) res.KTR = skInfo.KTR;
                res.MandNr = skInfo.MANDNR;
                res.Nr = skInfo.NR;
                res.StrBeschreibung = skInfo.BEZEICHNUNG;
                res.Unterkonten = skInfo.Unterkonten;
                
                return res;
            }



        }

        /// <summary>
        /// Gibt den Text eines Sachkontos zurück.
        /// </summary>
        /// <remarks>
        /// Wirft in keinem Fall Exceptions, wenn der Text nicht gefunden werden kann, wird ein Leerstring
        /// zurück geliefert.
        /// </remarks>
        /// <param name="sSachKontoNr">Konto- oder Unterkontonummer im Format "XXX.XX"</param>
        /// <returns>Text des Sachkonto (Konto- oder Unterkonto)</returns>
        public string GetSachkontoDescription(string sSachKontoNr)
        {
            // -1 stands for "no Unterkonto". It stays -1 when the string has no separator, or when
            // the part after the separator is not a number.
            long lSKNr = -1;
            long lSKKontonr = 0;
            string s = sSachKontoNr;
            // Both '.' and ',' separate account from Unterkonto. For example, "4400.12" and
            // "4400,12" both give account 4400 and Unterkonto 12, while "4400" gives account 4400
            // and Unterkonto -1.
            string[] sa = sSachKontoNr.Split(new char[] { '.', ',' });
            s = sa[0];
            // Only the first two parts are used. In "1.2.3", the trailing "3" is ignored.
            if (sa.Length > 1)
            {
                if (!Int64.TryParse(sa[1], out lSKNr))
                    lSKNr = -1;
            }
            // If the account part does not parse, lSKKontonr stays 0. Together with Unterkonto -1,
            // that makes the overload below return an empty string without querying the database.
            Int64.TryParse(s, out lSKKontonr);

            string sResult = GetSachkontoDescription(lSKKontonr, lSKNr);
            return sResult;
        }


        /// <summary>
        /// Gibt den Text eines Sachkonto zurück.
        /// </summary>
        /// <remarks>
        /// Wirft in keinem Fall Exceptions, wenn der Text nicht gefunden werden kann, wird ein Leerstring
        /// zurück geliefert.
        /// </remarks>
        /// <param name="sSachKontoNr">Konto- oder Unterkontonummer im Format "XXX.XX"</param>
        /// <returns>Text des Sachkonto (Konto- oder Unterkonto)</returns>

        public string GetSachkontoDescription(long nSachkontoNr, long nUKNr)
        {
            string sRes = "";
            // The lookup is skipped only when the account is zero or less and no Unterkonto is
            // given. A call such as (0, 5) still runs a query.
            if (nSachkontoNr <= 0 && nUKNr == -1)
            {
                sRes = "";
            }
            else
            {
                try
                {
                    // Uses its own short-lived connection instead of _con. The shared connection
                    // is left untouched, and this one is closed when the using block ends, even
                    // after an exception.
                    using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        SachKontoInfo sachKontoDesc = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nSachkontoNr,con);

                        // A missing account and an account returned with Error are both treated as
                        // not found.
                        if (sachKontoDesc != null && sachKontoDesc.Error == null)
                        {

                            // nUKNr -1 selects the account's own description. Any other value is
                            // looked up in Unterkonten by UKNR: the first match wins, and no match
                            // gives an empty string.
                            if (nUKNr != -1)
                            {

                                UKNRInfo ukInfo = sachKontoDesc.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr);
                                if (ukInfo != null) sRes = ukInfo.BEZEICHNUNG;
                                else sRes = ""; 
                            }
                            else
                                sRes = sachKontoDesc.BEZEICHNUNG;

                        }
                        else
                            sRes = ""; //"Nicht gefunden"
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including a failed Open, becomes an empty string, so callers
                    // cannot tell a database failure from an unknown account.
                    sRes = ""; //"Nicht gefunden"
                }
            }
            return sRes;
        }

        /// <summary>
        /// Gibt den Text eines Sachkonto zurück.
        /// </summary>
        /// <remarks>
        /// Wirft in keinem Fall Exceptions, wenn der Text nicht gefunden werden kann, wird ein Leerstring
        /// zurück geliefert.
        /// </remarks>
        /// <param name="sSachKontoNr">Konto- oder Unterkontonummer im Format "XXX.XX"</param>
        /// <returns>Text des Sachkonto (Konto- oder Unterkonto)</returns>
        public static string GetSachkontoDescription(CMandantContextData mcd, long nSachkontoNr, long nUKNr)
        {
            // Same result rules as the instance overload, but every scope value comes from the
            // CMandantContextData passed in, so no CKonten instance is needed.
            string sRes = "";
            if (nSachkontoNr <= 0 && nUKNr == -1)
            {
                sRes = "";
            }
            else
            {
                try
                {
                    // The connection string and Fibu are read through mcd.SystemContext, so the
                    // mandant data must carry a system context.
                    using (OdbcConnection con = new OdbcConnection(mcd.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        con.Open();
                        
                        SachKontoInfo sachKontoDesc = SachKonto.GetById(mcd.MandantNr, mcd.Kanzlei,
                        (int)mcd.SystemContext.Data.Fibu, mcd.GlbBetriebNr, nSachkontoNr,con);

                        if (sachKontoDesc != null && sachKontoDesc.Error == null)
                        {

                            // Same -1 convention as the other overloads: -1 means the account's
                            // own text, and any other number selects an Unterkonto.
                            if (nUKNr !=  -1)
                            {

                                UKNRInfo ukInfo = sachKontoDesc.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr);
                                if (ukInfo != null) sRes = ukInfo.BEZEICHNUNG;
                                else sRes = ""; //"Nicht gefunden"
                            }
                            else
                                sRes = sachKontoDesc.BEZEICHNUNG;

                        }
                        else
                            sRes = ""; //"Nicht gefunden"
                    }
                }
                catch (Exception e)
                {
                    sRes = ""; //"Nicht gefunden"
                }
            }
            return sRes;
        }
        /// <summary>
        /// Gibt den Text eines Sachkonto zurück.
        /// </summary>
        /// <remarks>
        /// Wirft in keinem Fall Exceptions, wenn der Text nicht gefunden werden kann, wird ein Leerstring
        /// zurück geliefert.
        /// </remarks>
        /// <param name="sSachKontoNr">Konto- oder Unterkontonummer im Format "XXX.XX"</param>
        /// <returns>Text des Sachkonto (Konto- oder Unterkonto)</returns>
        public static string GetSachkontoDescription(CBaseSystemContext baseSystemContext, long nSachkontoNr, long nUKNr, int nMandNr, int nKanzlei, int nBetriebNr)
        {
            string sRes = "";
            if (nSachkontoNr <= 0 && nUKNr == -1)
            {
                sRes = "";
            }
            else
            {
                try
                {
                    // For callers without a mandant context. Only the connection string and Fibu
                    // come from baseSystemContext.ConContext; mandant, Kanzlei and BetriebNr are
                    // explicit arguments.
                    using (OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                    {
                        con.Open();

                        // GetById expects mandant, Kanzlei, Fibu, BetriebNr, account. nBetriebNr
                        // is this method's last parameter but goes fourth here.
                        SachKontoInfo sachKontoDesc = SachKonto.GetById(nMandNr, nKanzlei,

                        (int)baseSystemContext.ConContext.Fibu, nBetriebNr, nSachkontoNr, con);

                        if (sachKontoDesc != null && sachKontoDesc.Error == null)
                        {

                            if (nUKNr != -1)
                            {

                                UKNRInfo ukInfo = sachKontoDesc.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr);
                                if (ukInfo != null) sRes = ukInfo.BEZEICHNUNG;
                                else sRes = ""; //"Nicht gefunden"
                            }
                            else
                                sRes = sachKontoDesc.BEZEICHNUNG;

                        }
                        else
                            sRes = ""; //"Nicht gefunden"
                    }
                }
                catch (Exception e)
                {
                    sRes = ""; //"Nicht gefunden"
                }
            }
            return sRes;
        }
        /// <summary>
        /// versucht ein Kreditor- oder Debitorkonto mit dieser Nummer zu finden
        /// </summary>
        /// <param name="nNr">kontonr.</param>
        /// <returns>PK Konto falls es irgendeines zu dieser 
        /// Kontonummer gibt, null sonst</returns>
        public CPersonenkonto TryGetPersonenkonto(long nNr)
        {
            // Kreditor is tried before Debitor, so a number used by both types returns the
            // Kreditor account.
            CPersonenkonto res = GetPersonenkonto(nNr, KontoTyp.Kreditor);
            if (res != null) return res;

            res = GetPersonenkonto(nNr, KontoTyp.Debitor);
            if (res != null) return res;

            return null;
            
        }
        /// <summary>
        /// Holt einen Personenkonto-Datensatz
        /// </summary>
        /// <param name="nNr">Kontonr</param>
        /// <param name="typ">
        /// Art des Kontos D- oder K-Konto
        /// </param>
        /// <returns>CPersonenkonto oder null</returns>
        public CPersonenkonto GetPersonenkonto(long nNr, KontoTyp typ)
        {
            // Fills the scope from the current contexts. The internal overload lets other code in
            // the assembly query with any mandant, Kanzlei, BetriebNr or Fibu.
            return GetPersonenkonto(nNr, typ, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu);
        }
        /// <summary>
        /// liest ein personenkonto ohne Einschränkung 
        /// des Kontotyps, falls es nict eindeutig ist wird zu erst Kreditor
        /// gesucht. danach debitor
        /// </summary>
        /// <param name="nNr"></param>
        /// <returns></returns>
        public CPersonenkonto GetPersonenkonto(long nNr)
        {
            // Same order as TryGetPersonenkonto: Kreditor first, and Debitor only when that
            // returned null.
            CPersonenkonto res = GetPersonenkonto(nNr, KontoTyp.Kreditor);
            if(res == null) res = GetPersonenkonto(nNr, KontoTyp.Debitor);
            return res;

        }

        internal CPersonenkonto GetPersonenkonto(long nNr, KontoTyp typ,int nMandNr,int nKanzei,int nBetriebsNr,int iFibu)
        {
            // Reads on the shared connection. The KontoTyp value is cast to the int type code that
            // PersonenKonto.GetById takes.
            PersonenKontoInfo pkInfo = PersonenKonto.GetById(nMandNr, nKanzei,
                iFibu, nBetriebsNr, nNr, (int)typ,_con,true);
            // The conversion reuses _con, so any further reads it makes run on the same open
            // connection.
            if (pkInfo == null) return null;
            else return ToPersonenKontoInfo(pkInfo, _con);
        }
        /// <summary>
        /// Erstellt ein neues Personenkonto
        /// </summary>
        /// <param name="pk">personenkontodatensatz</param>
        /// <returns>0 wenn erfolgreich -1 wenn es das Konto 
        /// bereits gibt -2 (oder anderer Wert) wenn 
        /// anderer fehler auftritt</returns>
        public int Add(CPersonenkonto pk)
        {
            // Kanzlei -1 is replaced by MandNr on the caller's object before anything else. The
            // change stays visible after the call and in the event args.
            if (pk.Kanzlei == -1) pk.Kanzlei = pk.MandNr;
            // Checks existence with the same key that Create will use. Any non-null result, even
            // one carrying Error, is reported as -1, and nothing is written.
            PersonenKontoInfo pkTest = PersonenKonto.GetById(pk.MandNr, 
                pk.Kanzlei,
                pk.FIBU, 
                pk.BetriebsNr, pk.Nr,(int)pk.SA,_con,true);
            if (pkTest != null) return -1;

           
            // The bool flag is passed to Create as 1 or 0.
            int nAsk = pk.AskUserIfEmptyVorschlag ? 1 : 0;



            Sys_Konten_VorschlagInfo sys_KtoInfo = null;
            // A standard Kontierung is built only when it is present and not empty. Otherwise null
            // is passed to Create in its place.
            if(pk.StandardKontierung != null && !pk.StandardKontierung.IsEmpty())
            {
                sys_KtoInfo = new Sys_Konten_VorschlagInfo();
                sys_KtoInfo.BETRAG_TYP = 0;
                sys_KtoInfo.BU = pk.StandardKontierung.BU;
                sys_KtoInfo.KONTO = pk.StandardKontierung.Nr;
                sys_KtoInfo.KOST1 = pk.StandardKontierung.Kost_1;
                sys_KtoInfo.KOST2 = pk.StandardKontierung.Kost_2;
                sys_KtoInfo.MINUS_GUTSCHRIFT = 0;
                sys_KtoInfo.STEUER_SATZ = pk.StandardKontierung.STEUERSATZ;
                sys_KtoInfo.UKNR = pk.StandardKontierung.UKNR;
                sys_KtoInfo.TEXT = pk.StandardKontierung.Text ?? "";
                // The new UID is a Guid in "N" format, which is 32 hexadecimal digits without
                // hyphens, converted to upper case.
                sys_KtoInfo.UID = Guid.NewGuid().ToString("N").ToUpper();
                // Also resets MINUS_GUTSCHRIFT on the caller's record, matching the 0 written into
                // the Vorschlag above.
                pk.MINUS_GUTSCHRIFT = 0;

            }
            // The arguments are positional, so adding a field means keeping this list aligned with
            // the parameters of PersonenKonto.Create. pk.Kontakt is dereferenced here and must not
            // be null.
            PersonenKontoInfo pkInfo = PersonenKonto.Create(pk.MandNr, pk.Kanzlei,
                pk.FIBU, pk.BetriebsNr, pk.Nr, (int)pk.SA, pk.Bezeichung,
                pk.FORMULAR, pk.U_ST_ID,
                pk.STEUERNR, pk.KOST_WERT, pk.NZT, pk.ZKZ, 
                pk.SP, pk.ST, pk.MKZ, pk.BANKKONTO, pk.BLZ, 
                pk.BANKKONTO2, pk.BLZ2, pk.IBAN, 
                pk.IBAN2, pk.Kontakt.Strasse, 
                pk.Kontakt.PLZ_AN, pk.Kontakt.Ort, 
                pk.Kontakt.Postfach, pk.Kontakt.Land, 
                pk.Kontakt.Tel1, pk.Kontakt.Tel2, 
                pk.Kontakt.Fax, pk.Kontakt.EMail, 
                pk.KundenNr, pk.FirmenBez, 
                pk.MND_NAME, pk.MND_STRASSE, 
                pk.MND_PLZ_AN, pk.MND_ORT, 
                pk.MND_POSTFACH, pk.MND_13B, 
                pk.MND_RNR_MUSTER, pk.MND_EU, 
                pk.ProblemFlag, pk.UkNr, 
                pk.BuchungsVorschlag, sys_KtoInfo,nAsk,
                pk.BIC1,pk.BIC2,
                pk.WorkflowId,pk.WorkflowName,pk.EnableWFNotes,pk.SEPA,pk.ALT_BU_KONTO,
                pk.LKZ,pk.MND_LKZ,pk.W_IDNR,
                _con);
            // -2 is returned when Create hands back an info object with Error. Otherwise the add
            // counts as successful, and PersonenkontoAdded is raised.
            if (pkInfo != null && pkInfo.Error != null)
            {
                return -2;
            }
            else
            {
                // Event um die Form fuer den zentralen Cache beim Client zu aktualisieren (wenn 
                // der Client das wünscht)
                OnPersonenkontoAdded(new PersonenkontoChangedEventArgs(Common.CONTAINER_ACTION.CREATED, pk));
                return 0;
            }

        }

        /// <summary>
        /// Konvertiert Managementklasse zu CBDKontodaten
        /// </summary>
        /// <param name="pkInfo"></param>
        /// <returns></returns>
        public static CPersonenkonto ToPersonenKontoInfo(PersonenKontoInfo pkInfo,OdbcConnection con)
        {
            // Passes the key fields read from pkInfo itself, so the result is scoped to the stored
            // record, not to this instance's contexts.
            return CPersonenkonto.ConvertFromPersonenKontoInfo(pkInfo, pkInfo.MANDNR,
                pkInfo.KANZLEI, pkInfo.BETRIEBNR, pkInfo.FIBU,con);

        }

        /// <summary>
        /// Konvertier Liefkonto zu Sys_Konten_VorschlagInfo
        /// </summary>
        /// <param name="liefKonto"></param>
        /// <returns></returns>
        public static Sys_Konten_VorschlagInfo ConvertStandardKontierung(CLiefKonto liefKonto)
        {
            // A null CLiefKonto gives null. Otherwise a new Vorschlag is built with a fresh
            // upper-case UID in "N" format.
            Sys_Konten_VorschlagInfo sys_KtoInfo = null;
            {
                if (liefKonto != null)
                {
                    sys_KtoInfo = new Sys_Konten_VorschlagInfo();
                    sys_KtoInfo.BETRAG_TYP = 0;
                    sys_KtoInfo.BU = liefKonto.BU;
                    sys_KtoInfo.KONTO = liefKonto.Nr;
                  
                    // The cost values are turned into strings through ?., so a null cost centre
                    // stays null instead of becoming an empty string.
                    sys_KtoInfo.KOST1 = liefKonto.Kost_1?.ToString();
                    sys_KtoInfo.KOST2 = liefKonto.Kost_2?.ToString();
                    sys_KtoInfo.MINUS_GUTSCHRIFT = 0;
                    // The tax rate is fixed at 0 and BETRAG_TYP at 0. TEXT and UKNR are not set by
                    // this conversion.
                    sys_KtoInfo.STEUER_SATZ = 0;
                    sys_KtoInfo.UID = Guid.NewGuid().ToString("N").ToUpper();
                }

            }
            return sys_KtoInfo;
        }
        /// <summary>
        /// Konvertier Sys_Konten_VorschlagInfo zu Liefkonto
        /// </summary>
        /// <param name="kvInfo"></param>
        /// <returns></returns>
        public static CLiefKonto ConvertStandardKontierung(Sys_Konten_VorschlagInfo kvInfo, int nMandantNr, int nKanzlei, int nGlbBetriebNr, int nFibu, OdbcConnection con)
        {
            CLiefKonto liefKonto = null;
            {
                if (kvInfo != null)
                {
                    // Opens the caller's connection when it is not already open, and leaves it
                    // open afterwards, so closing it remains the caller's job.
                    if (!(con.State == ConnectionState.Open))
                    {
                        con.Open();
                    }
                    // A null kvInfo skips everything, including opening the connection, and the
                    // method returns null.
                    liefKonto = new CLiefKonto();


                    liefKonto.MandNr = nMandantNr;
                    liefKonto.Kanzlei = nKanzlei;
                    liefKonto.BetriebsNr = nGlbBetriebNr;
                    liefKonto.Fibu = nFibu;

                    // The description is read for the account and Unterkonto named by KONTO and
                    // UKNR, on the same connection and within the mandant scope passed in.
                    liefKonto.StrBeschreibung = UAManagement.Fibu.SachKonto.GetDescription(nMandantNr, nKanzlei, nGlbBetriebNr, nFibu, kvInfo.KONTO, kvInfo.UKNR, con);
                    liefKonto.BU = kvInfo.BU;
                    liefKonto.Nr = kvInfo.KONTO;
                    liefKonto.UKNR = kvInfo.UKNR;
                    liefKonto.STEUERSATZ = kvInfo.STEUER_SATZ;


                  
                    liefKonto.Kost_1 = kvInfo.KOST1;
                    liefKonto.Kost_2 = kvInfo.KOST2;
                    liefKonto.MINUS_GUTSCHRIFT = kvInfo.MINUS_GUTSCHRIFT;
                    // TEXT falls back to an empty string when null. The Kost strings above are
                    // copied as they are.
                    liefKonto.Text = kvInfo.TEXT ?? "";


                }

            }
            return liefKonto;
        }

        /// <summary>
        /// Copies every field of pkSource onto the stored info, as UpdatePersonenKontoInfo does.
        /// The difference is that here KontenVorschlag is replaced only when a non-empty standard
        /// Kontierung is given, and neither the Buchungsvorschlag list nor the Kontierung's own
        /// MINUS_GUTSCHRIFT is copied.
        /// </summary>
        PersonenKontoInfo UpdatePersonenKontoInfoNG(PersonenKontoInfo pkInfoExist, CPersonenkonto pkSource)
        {
            pkInfoExist.BANKKONTO = pkSource.BANKKONTO;
            pkInfoExist.BANKKONTO2 = pkSource.BANKKONTO2;
            pkInfoExist.BETRIEBNR = pkSource.BetriebsNr;
            pkInfoExist.BEZEICHNUNG = pkSource.Bezeichung;
            pkInfoExist.BLZ = pkSource.BLZ;
            pkInfoExist.BLZ2 = pkSource.BLZ2;
            pkInfoExist.EMAIL = pkSource.Kontakt.EMail;
            pkInfoExist.FAX = pkSource.Kontakt.Fax;
            pkInfoExist.FIBU = pkSource.FIBU;
            pkInfoExist.FIRMENBEZ = pkSource.FirmenBez;
            pkInfoExist.FORMULAR = pkSource.FORMULAR;
            pkInfoExist.IBAN = pkSource.IBAN;
            pkInfoExist.IBAN2 = pkSource.IBAN2;
            pkInfoExist.KANZLEI = pkSource.Kanzlei;
            pkInfoExist.BIC1 = pkSource.BIC1;
            pkInfoExist.BIC2 = pkSource.BIC2;
            pkInfoExist.WORKFLOWNAME = pkSource.WorkflowName;
            pkInfoExist.ENABLE_WFNOTES = pkSource.EnableWFNotes;

            pkInfoExist.MINUS_GUTSCHRIFT = pkSource.MINUS_GUTSCHRIFT;
            pkInfoExist.W_IDNR = pkSource.W_IDNR;


            if (pkSource.StandardKontierung != null &&
                !pkSource.StandardKontierung.IsEmpty())
            {
                // A new object replaces any stored Vorschlag, so fields not set below are not
                // carried over from the stored one.
                pkInfoExist.KontenVorschlag = new Sys_Konten_VorschlagInfo();
                pkInfoExist.KontenVorschlag.BU = pkSource.StandardKontierung.BU;
                pkInfoExist.KontenVorschlag.KONTO = pkSource.StandardKontierung.Nr;
                pkInfoExist.KontenVorschlag.KOST1 = pkSource.StandardKontierung.Kost_1;
                pkInfoExist.KontenVorschlag.KOST2 = pkSource.StandardKontierung.Kost_2;
                pkInfoExist.KontenVorschlag.STEUER_SATZ = pkSource.StandardKontierung.STEUERSATZ;
                pkInfoExist.KontenVorschlag.UKNR = pkSource.StandardKontierung.UKNR;
                pkInfoExist.KontenVorschlag.TEXT = pkSource.StandardKontierung.Text ?? "";
                if (String.IsNullOrEmpty(pkInfoExist.KontenVorschlag.UID))
                    pkInfoExist.KontenVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();
            }
            pkInfoExist.KONTO = pkSource.KONTO;
            pkInfoExist.KOST_WERT = pkSource.KOST_WERT;
            pkInfoExist.KUNDENNR = pkSource.KundenNr;
            pkInfoExist.LAND = pkSource.Kontakt.Land;
            pkInfoExist.MANDNR = pkSource.MandNr;
            pkInfoExist.MKZ = pkSource.MKZ;
            pkInfoExist.MND_13B = pkSource.MND_13B;
            pkInfoExist.MND_EU = pkSource.MND_EU;
            pkInfoExist.MND_NAME = pkSource.MND_NAME;
            pkInfoExist.MND_ORT = pkSource.MND_ORT;
            pkInfoExist.MND_PLZ = pkSource.MND_PLZ_AN;
            pkInfoExist.MND_LKZ = pkSource.MND_LKZ;
            pkInfoExist.MND_POSTFACH = pkSource.MND_POSTFACH;
            pkInfoExist.MND_RNR_MUSTER = pkSource.MND_RNR_MUSTER;
            pkInfoExist.MND_STRASSE = pkSource.MND_STRASSE;
            pkInfoExist.NR = pkSource.Nr;
            pkInfoExist.NZT = pkSource.NZT;
            pkInfoExist.ORT = pkSource.Kontakt.Ort;
            pkInfoExist.PLZ = pkSource.Kontakt.PLZ_AN;
            pkInfoExist.POSTFACH = pkSource.Kontakt.Postfach;
            pkInfoExist.PROBLEMFLAG = pkSource.ProblemFlag;
            pkInfoExist.SA = (int)pkSource.SA;
            pkInfoExist.SP = pkSource.SP;
            pkInfoExist.ST = pkSource.ST;
            pkInfoExist.STEUERNR = pkSource.STEUERNR;
            pkInfoExist.STRASSE = pkSource.Kontakt.Strasse;
            pkInfoExist.TEL1 = pkSource.Kontakt.Tel1;
            pkInfoExist.TEL2 = pkSource.Kontakt.Tel2;
            pkInfoExist.U_ST_ID = pkSource.U_ST_ID;
            pkInfoExist.UKNR = pkSource.UkNr;
            pkInfoExist.ZKZ = pkSource.ZKZ;
            pkInfoExist.ASK_USER_IF_EMPTY_VORSCHLAG = pkSource.AskUserIfEmptyVorschlag ? 1 : 0;

            pkInfoExist.BIC1 = pkSource.BIC1;
            pkInfoExist.BIC2 = pkSource.BIC2;
            pkInfoExist.WORKFLOWNAME = pkSource.WorkflowName;
            pkInfoExist.ENABLE_WFNOTES = pkSource.EnableWFNotes;
            pkInfoExist.SEPA = pkSource.SEPA;
            pkInfoExist.LKZ = pkSource.LKZ;
            

            return pkInfoExist;
        }

        /// <summary>
        /// Merges a CPersonenkonto into the stored info object in place and returns that same
        /// object. Both Edit paths call it before writing. pkSource.Kontakt is dereferenced and
        /// must not be null.
        /// </summary>
        PersonenKontoInfo UpdatePersonenKontoInfo(PersonenKontoInfo pkInfoExist, CPersonenkonto pkSource)
        {
            pkInfoExist.BANKKONTO = pkSource.BANKKONTO;
            pkInfoExist.BANKKONTO2 = pkSource.BANKKONTO2;
            pkInfoExist.BETRIEBNR = pkSource.BetriebsNr;
            pkInfoExist.BEZEICHNUNG = pkSource.Bezeichung;
            pkInfoExist.BLZ = pkSource.BLZ;
            pkInfoExist.BLZ2 = pkSource.BLZ2;
            pkInfoExist.EMAIL = pkSource.Kontakt.EMail;
            pkInfoExist.FAX = pkSource.Kontakt.Fax;
            pkInfoExist.FIBU = pkSource.FIBU;
            pkInfoExist.FIRMENBEZ = pkSource.FirmenBez;
            pkInfoExist.FORMULAR = pkSource.FORMULAR;
            pkInfoExist.IBAN = pkSource.IBAN;
            pkInfoExist.IBAN2 = pkSource.IBAN2;
            pkInfoExist.KANZLEI = pkSource.Kanzlei;
            pkInfoExist.BIC1 = pkSource.BIC1;
            pkInfoExist.BIC2 = pkSource.BIC2;
            pkInfoExist.WORKFLOWNAME = pkSource.WorkflowName;
            pkInfoExist.ENABLE_WFNOTES = pkSource.EnableWFNotes;

            pkInfoExist.MINUS_GUTSCHRIFT =  pkSource.MINUS_GUTSCHRIFT;
            pkInfoExist.W_IDNR = pkSource.W_IDNR;

            // After this line KontenVorschlag is never null, even when the source has no standard
            // Kontierung. The UID step for the Buchungsvorschlag list relies on it.
            if (pkInfoExist.KontenVorschlag == null)
                pkInfoExist.KontenVorschlag = new Sys_Konten_VorschlagInfo();
            // Unlike Add, an empty Kontierung is still copied here. Only a null Kontierung leaves
            // the stored Vorschlag values unchanged.
            if (pkSource.StandardKontierung != null)
            {
                // An existing UID is kept; only a missing one gets a new upper-case Guid in "N"
                // format.
                if (String.IsNullOrEmpty(pkInfoExist.KontenVorschlag.UID))
                    pkInfoExist.KontenVorschlag.UID = Guid.NewGuid().ToString("N").ToUpper();

                pkInfoExist.KontenVorschlag.BU = pkSource.StandardKontierung.BU;
                pkInfoExist.KontenVorschlag.KONTO = pkSource.StandardKontierung.Nr;
                pkInfoExist.KontenVorschlag.KOST1 = pkSource.StandardKontierung.Kost_1;
                pkInfoExist.KontenVorschlag.KOST2 = pkSource.StandardKontierung.Kost_2;
                pkInfoExist.KontenVorschlag.MINUS_GUTSCHRIFT = pkSource.StandardKontierung.MINUS_GUTSCHRIFT;
                pkInfoExist.KontenVorschlag.STEUER_SATZ = pkSource.StandardKontierung.STEUERSATZ;
                pkInfoExist.KontenVorschlag.UKNR = pkSource.StandardKontierung.UKNR;
                pkInfoExist.KontenVorschlag.TEXT = pkSource.StandardKontierung.Text ?? "";
            }
            // The Buchungsvorschlag list is replaced only when the source has at least one item. A
            // null or empty list leaves the stored list as it is, so this method never clears it.
            if (pkSource.BuchungsVorschlag?.Items?.Length > 0)
            {
                if(pkInfoExist.KontenVorschlaege == null)
                {
                    pkInfoExist.KontenVorschlaege = new SysBuVorschlagInfos();
                }
                // The list takes the single Vorschlag's UID, so both share one key. A new Guid is
                // generated only when neither object has one.
                if (!String.IsNullOrEmpty(pkInfoExist?.KontenVorschlag?.UID))
                    pkInfoExist.KontenVorschlaege.UID = pkInfoExist.KontenVorschlag.UID;

                if (String.IsNullOrEmpty(pkInfoExist.KontenVorschlaege.UID))
                    pkInfoExist.KontenVorschlaege.UID = Guid.NewGuid().ToString("N").ToUpper();

                // Each item is copied through Clone() into a new array, instead of the info object
                // holding the caller's array.
                pkInfoExist.KontenVorschlaege.Items = pkSource.BuchungsVorschlag.Items.Select(info => info.Clone()).ToArray();
            }
            pkInfoExist.KONTO = pkSource.KONTO;
            pkInfoExist.KOST_WERT = pkSource.KOST_WERT;
            pkInfoExist.KUNDENNR = pkSource.KundenNr;
            pkInfoExist.LAND = pkSource.Kontakt.Land;
            pkInfoExist.MANDNR = pkSource.MandNr;
            pkInfoExist.MKZ = pkSource.MKZ;
            pkInfoExist.MND_13B = pkSource.MND_13B;
            pkInfoExist.MND_EU = pkSource.MND_EU;
            pkInfoExist.MND_NAME = pkSource.MND_NAME;
            pkInfoExist.MND_ORT = pkSource.MND_ORT;
            pkInfoExist.MND_PLZ = pkSource.MND_PLZ_AN;
            pkInfoExist.MND_LKZ = pkSource.MND_LKZ;
            pkInfoExist.MND_POSTFACH = pkSource.MND_POSTFACH;
            pkInfoExist.MND_RNR_MUSTER = pkSource.MND_RNR_MUSTER;
            pkInfoExist.MND_STRASSE = pkSource.MND_STRASSE;
            pkInfoExist.NR = pkSource.Nr;
            pkInfoExist.NZT = pkSource.NZT;
            pkInfoExist.ORT = pkSource.Kontakt.Ort;
            pkInfoExist.PLZ = pkSource.Kontakt.PLZ_AN;
            pkInfoExist.POSTFACH = pkSource.Kontakt.Postfach;
            pkInfoExist.PROBLEMFLAG = pkSource.ProblemFlag;
            pkInfoExist.SA = (int)pkSource.SA;
            pkInfoExist.SP = pkSource.SP;
            pkInfoExist.ST = pkSource.ST;
            pkInfoExist.STEUERNR = pkSource.STEUERNR;
            pkInfoExist.STRASSE = pkSource.Kontakt.Strasse;
            pkInfoExist.TEL1 = pkSource.Kontakt.Tel1;
            pkInfoExist.TEL2 = pkSource.Kontakt.Tel2;
            pkInfoExist.U_ST_ID = pkSource.U_ST_ID;
            pkInfoExist.UKNR = pkSource.UkNr;
            pkInfoExist.ZKZ = pkSource.ZKZ;
            // Stored as 1 or 0, matching what Add passes to Create.
            pkInfoExist.ASK_USER_IF_EMPTY_VORSCHLAG = pkSource.AskUserIfEmptyVorschlag ? 1 : 0;

            pkInfoExist.BIC1 = pkSource.BIC1;
            pkInfoExist.BIC2 = pkSource.BIC2;
            pkInfoExist.WORKFLOWNAME = pkSource.WorkflowName;
            pkInfoExist.ENABLE_WFNOTES = pkSource.EnableWFNotes;
            pkInfoExist.SEPA = pkSource.SEPA;
            pkInfoExist.LKZ = pkSource.LKZ;
            return pkInfoExist;
        }

        /// <summary>
        /// Erstellt ein neues Sachkonto-Datensatz
        /// </summary>
        /// <param name="sk">personenkontodatensatz</param>
        /// <returns>0 wenn erfolgreich -1 wenn es das Konto 
        /// bereits gibt -2 (oder anderer Wert) wenn 
        /// anderer fehler auftritt</returns>
        public int Add(CSachkonto sk)
        {
            // Kanzlei -1 means "use MandNr", and the caller's record is changed accordingly.
            if (sk.Kanzlei == -1) sk.Kanzlei = sk.MandNr;
            // No separate existence check runs first. The outcome of Create alone decides the
            // return value.
            SachKontoInfo skInfo = SachKonto.Create(sk.MandNr,sk.Kanzlei ,sk.Fibu,
            sk.BetriebsNr, sk.Nr, sk.StrBeschreibung, sk.KST, sk.KTR, _con, null, sk.Unterkonten);

            

            // Create returning null gives -2, and an info object with Error gives -1. Anything
            // else gives 0 and raises SachkontoAdded.
            if (skInfo == null)
            {
                return -2;
            }
            else if(skInfo.Error != null)
            {
                return -1;
            }
            else
            {
                OnSachkontoAdded(new SachkontoChangedEventArgs(Common.CONTAINER_ACTION.CREATED, sk));
                return 0;
            }

        }
        /// <summary>
        /// Erstellt ein neues Lieferanten-Datensatz
        /// </summary>
        /// <param name="sk">Lieferantendatensatz</param>
        /// <returns>0 wenn erfolgreich -1 wenn es das Konto 
        /// bereits gibt -2 (oder anderer Wert) wenn 
        /// anderer fehler auftritt</returns>
        public int Add(CLiefKonto lk)
        {
            return 0;
        }
        [Obsolete("Benutzen Sie bitte die Funktion: Edit(CSachkonto sk, bool bUpdateUnterkonten=false)")]
        /// <summary>
        /// Ändert den Sachkontenstamm 
        /// </summary>
        /// <param name="sk">stamm</param>
        /// <returns>0 wenn alles ok -1 wenn fehler</returns>
        public int Edit(CSachkonto sk)
        {
            // Forwards with bUpdateUnterkonten false. A plain call Edit(sk) binds to this obsolete
            // overload, because C# prefers an overload that needs no default argument.
            return Edit(sk, false);
        }
        /// <summary>
        /// Ändert den Sachkontenstamm
        /// </summary>
        /// <param name="sk">stamm</param>
        /// <param name="bUpdateUnterkonten">true bedeutet wenn unterkonten bekannt sein sollen</param>
        /// <returns>0 wenn alles ok -1 wenn fehler</returns>
        public int Edit(CSachkonto sk, bool bUpdateUnterkonten = false)
        {
            if (sk.Kanzlei == -1)
                sk.Kanzlei = sk.MandNr;
            // A fresh info object is built from sk instead of reading the stored record first.
            // Fields not set below keep the info class's own initial values when they are passed
            // to Update.
            SachKontoInfo skInfo = new SachKontoInfo();
            skInfo.BETRIEBNR = sk.BetriebsNr;
            skInfo.BEZEICHNUNG = sk.StrBeschreibung;
            skInfo.FIBU = sk.Fibu;
            skInfo.KANZLEI = sk.Kanzlei;
            skInfo.KST = sk.KST;
            skInfo.KTR = sk.KTR;
            skInfo.MANDNR = sk.MandNr;
            skInfo.NR = sk.Nr;
            skInfo.Unterkonten = sk.Unterkonten;
            UAManagement.BoolResult br = SachKonto.Update(skInfo,bUpdateUnterkonten,_con);

            // A BoolResult with Result false gives -1. Success raises SachkontoEdited with the
            // caller's record.
            if (br.Result == false)
            {
                return -1;
            }
            else
            {
                OnSachkontoEdited(new SachkontoChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, sk));
                return 0;
            }
        }
        /// <summary>
        /// Ändert ein bestehendes personenkonto
        /// </summary>
        /// <param name="pk">personenkontodatensatz</param>
        /// <returns>0 wenn erfolgreich
        ///  -1 wenn das Konto nicht existiert,
        ///  -2 wenn ein anderer Fehler auftritt</returns>
        public int Edit(CPersonenkonto pk)
        {
            // When DATEV_CONNECT_ISACTIVE is set, the account is deleted, recreated with only its
            // key and Bezeichnung, and then updated with the merged data. Otherwise the merged
            // record is updated in place.
            if(_SystemContext.Data.DATEV_CONNECT_ISACTIVE)
            {
                if (pk.Kanzlei == -1) pk.Kanzlei = pk.MandNr;
                // The stored record is read first. If it is absent, the method returns -1 before
                // anything changes.
                PersonenKontoInfo pkInfoExist = PersonenKonto.GetById(pk.MandNr, pk.Kanzlei, pk.FIBU, pk.BetriebsNr, pk.Nr, (int)pk.SA, _con, true);
                

                if (pkInfoExist == null) return -1;


                // The merge happens before the delete, so the full data is held in memory when the
                // record is recreated and updated.
                pkInfoExist = UpdatePersonenKontoInfo(pkInfoExist, pk);
                try
                {
                    //Dritt-Ebene
                    CManageError meDel = PersonenKonto.Delete(pkInfoExist.MANDNR, pkInfoExist.KANZLEI, pkInfoExist.FIBU, pkInfoExist.BETRIEBNR, pkInfoExist.NR, pkInfoExist.SA, _con);
                    // A failed delete stops here with -2, before Create is called.
                    if (meDel != null) return -2;
                    //Zweit-Ebene
                    PersonenKonto.Create(pkInfoExist.MANDNR, pkInfoExist.KANZLEI, pkInfoExist.FIBU, pkInfoExist.BETRIEBNR, pkInfoExist.NR, pkInfoExist.SA, pkInfoExist.BEZEICHNUNG, _con);
                    //Erst-Ebene
                    UAManagement.BoolResult upDatev = PersonenKonto.Update(pkInfoExist, _con);
                    // A null BoolResult also counts as failure.
                    if (upDatev == null || upDatev.Result == false) return -2;
                }
                catch
                {
                    // Any exception from the delete, create or update steps maps to -2.
                    return -2;
                }



                {
                    // Raised only after all three steps have run without returning early.
                    OnPersonenkontoEdited(new PersonenkontoChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, pk));
                    return 0;
                }

            }
            else
            {
                
                if (pk.Kanzlei == -1) pk.Kanzlei = pk.MandNr;
                PersonenKontoInfo pkInfoExist = PersonenKonto.GetById(pk.MandNr, pk.Kanzlei, pk.FIBU, pk.BetriebsNr, pk.Nr, (int)pk.SA, _con, true);


                if (pkInfoExist == null) return -1;

                // Same merge as above: the stored info object is overwritten with the caller's
                // fields and then written back.
                pkInfoExist = UpdatePersonenKontoInfo(pkInfoExist, pk);

                UAManagement.BoolResult upRes = PersonenKonto.Update(pkInfoExist, _con);

                // A failed update gives -2. Success raises PersonenkontoEdited with the caller's
                // record.
                if (upRes.Result == false)
                    return -2;
                else
                {
                    OnPersonenkontoEdited(new PersonenkontoChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, pk));
                    return 0;
                }
            }
        }
        /// <summary>
        /// Löscht einen Sachkontendateinsatz
        /// </summary>
        /// <param name="sk">Sachkontendatensatz</param>
        /// <returns>true wenn ok false wenn Error</returns>
        public bool Delete(CSachkonto sk)
        {
            if (sk.Kanzlei == -1) sk.Kanzlei = sk.MandNr;
            // A null CManageError means success. Any error object makes the method return false,
            // and no event is raised.
            CManageError me = SachKonto.Delete(sk.MandNr,sk.Kanzlei,sk.Fibu, sk.BetriebsNr, sk.Nr,_con);
            if (me != null)
            {
                return false;
            }
            else
            {
                OnSachkontoDeleted(new SachkontoChangedEventArgs(Common.CONTAINER_ACTION.DELETED, sk));
                return true;
            }
        }
        /// <summary>
        /// Entfernt einen Kreditor- oder einen Debitordatensatz
        /// </summary>
        /// <param name="pk">pkDatensatz</param>
        /// <returns>0 wenn ok -2 sonst</returns>
        public int Delete(CPersonenkonto pk)
        {
            if (pk.Kanzlei == -1) pk.Kanzlei = pk.MandNr;
            CManageError me = PersonenKonto.Delete(pk.MandNr,pk.Kanzlei,
            pk.FIBU, pk.BetriebsNr, pk.Nr, (int)pk.SA,_con);

            // Any error gives -2. This overload never returns -1, even for an account that cannot
            // be found.
            if (me != null)
                return -2;
            else
            {
                OnPersonenkontoDeleted(new PersonenkontoChangedEventArgs(Common.CONTAINER_ACTION.DELETED, pk));
                return 0;
            }
        }
        /// <summary>
        /// liefert 0
        /// </summary>
        /// <param name="lk">liefKonto</param>
        /// <returns>0 </returns>
        public int Delete(CLiefKonto lk)
        {
            return 0;
        }
        

        /// <summary>
        /// Standardkontierung  prüfen
        /// </summary>
        /// <param name="nLieferant">Lieferant mit Standardkontierung</param>
        /// <param name="sk">sachkonto</param>
        /// <returns>true wenn istz</returns>
        public bool CheckStandardKontierung(long nLieferant, CSachkonto sk)
        {
            // Kanzlei -1 is replaced by MandNr on sk before its value is bound.
            if (sk.Kanzlei == -1) sk.Kanzlei = sk.MandNr;
            // ODBC parameters are positional. The six AddWithValue calls must stay in the order
            // of the "?" placeholders: MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, KONTO.
            using (OdbcCommand cmd = new OdbcCommand("", _con))
            {
                // Counts LIEFERANTEN rows whose linked Vorschlag books to sk.Nr. The mandant,
                // Kanzlei, Fibu and BetriebNr come from sk, not from the contexts.
                cmd.CommandText = "select COUNT(*) from LIEFERANTEN\r\n" +
                "inner join SYS_KONTEN_VORSCHLAG on LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID\r\n" +
                "where\r\n" +
                "LIEFERANTEN.MANDNR=? and LIEFERANTEN.KANZLEI=? and LIEFERANTEN.FIBU=? and LIEFERANTEN.BETRIEBNR=? and LIEFERANTEN.NR=? and SYS_KONTEN_VORSCHLAG.KONTO=? ";

                cmd.Parameters.AddWithValue("", sk.MandNr);
                cmd.Parameters.AddWithValue("", sk.Kanzlei);
                cmd.Parameters.AddWithValue("", sk.Fibu);
                cmd.Parameters.AddWithValue("", sk.BetriebsNr);
                cmd.Parameters.AddWithValue("", nLieferant);
                cmd.Parameters.AddWithValue("", sk.Nr);
                
                // A count above zero means that Lieferant's standard Kontierung uses this
                // Sachkonto. Zero falls through to false.
                if ((int)cmd.ExecuteScalar() > 0) return true;

            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nKreditorNr"></param>
        /// <returns></returns>
        public bool KreditorExists(long nKreditorNr)
        {
            int iKanzei = 0;
            if (_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.Kanzlei;
            else iKanzei = _MandantenContext.Data.Kanzlei;
            // Reads the Kreditor with the mandant's Kanzlei as it is. Any non-null result counts
            // as existing.
            PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKreditorNr, (int)KontoTyp.Kreditor, _con,true);

            if (pkInfo != null) return true;
            else return false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="nDebitorNr"></param> 
        /// <returns></returns>
        public bool DebitorExists(long nDebitorNr)
        {
            int iKanzei = 0;
           
            if(_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.Kanzlei;
            else iKanzei = _MandantenContext.Data.Kanzlei;
            // Unlike KreditorExists, the last argument is false here, and a result carrying Error
            // counts as not existing.
            PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nDebitorNr, (int)KontoTyp.Debitor, _con, false);

            if (pkInfo != null && pkInfo.Error == null) return true;
            else return false;
        }
        /// <summary>
        /// überprüft ob es ein konto d oder ein konto k gibt
        /// </summary>
        /// <param name="nKontoNr"></param>
        /// <returns></returns>
        public bool KontoExists(long nKontoNr)
        {
            
            // Debitor is checked before Kreditor. A non-null info for either type counts as
            // existing, without looking at Error.
            PersonenKontoInfo pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, (int)KontoTyp.Debitor,  _con, false);
            if(pkInfo == null) pkInfo = PersonenKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr, (int)KontoTyp.Kreditor, _con, false);


            if (pkInfo == null) return false;
            else return true;
        }

        public bool SachkontoExists(long nKontoNr)
        {

            // Uses the context's Kanzlei as it is. A null result means no such account.
            SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nKontoNr,_con);

            if (skInfo == null) return false;
            else return true;
        }

        public bool UnterkontoExists(long nSachkontoNr, int nUKNr)
        {
            bool sachkontoExists = false;

            // Own connection, closed when the using block ends. The shared _con is not used for
            // this check.
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // The argument order differs from GetById: here BetriebNr comes before Fibu.
                UAManagement.BoolResult br = UKNR.Exists(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei
                , _MandantenContext.Data.GlbBetriebNr,
                (int)_SystemContext.Data.Fibu, nSachkontoNr, nUKNr, con);

                // If the check reports an error, the method returns false, so an error and a
                // missing Unterkonto look the same to the caller.
                if (br.Error == null)
                {
                    sachkontoExists = br.Result;
                }
            }
            return sachkontoExists;
        }
        /// <summary>
        /// Erstellt eine Liste mit allen PK aus der a-Tabelle
        /// </summary>
        /// <returns></returns>
        public DsLieferanten.LIEFERANTEN_OLD_PKDataTable BuildPersonenkontenOldPkDataTable()
        {
            // A MandantNr of zero or less means no usable mandant, and null is returned without a
            // query.
            int mandID = _MandantenContext.Data.MandantNr;
            if (mandID <= 0) return null;

            try
            {

                Dralalio.DB.DsLieferanten ds = new Dralalio.DB.DsLieferanten();

                DsLieferantenTableAdapters.LIEFERANTEN_OLD_PKTableAdapter daLief =
                new DsLieferantenTableAdapters.LIEFERANTEN_OLD_PKTableAdapter();


                // Own connection. The filled table is disconnected data and stays usable after the
                // connection closes.
                using (OdbcConnection conUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conUD.Open();
                    daLief.Connection = conUD;
                    daLief.ClearBeforeFill = true;


                    // The first fill clears the table. The Debitor and Kreditor fills then add
                    // their rows to it, so the result holds Undefined, Debitor and Kreditor
                    // accounts together.
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN_OLD_PK, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Undefined,
                    _MandantenContext.Data.GlbBetriebNr);
                    daLief.ClearBeforeFill = false;//Da sonst der zweite Aufruf die tabelle leert -> Fehler
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN_OLD_PK, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Debitor,
                    _MandantenContext.Data.GlbBetriebNr);
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN_OLD_PK, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Kreditor,
                    _MandantenContext.Data.GlbBetriebNr);

                    daLief.ClearBeforeFill = true;

                    return ds.LIEFERANTEN_OLD_PK;
                    


                }

            }
            catch
            {
                // Any failure, whether in connecting or in querying, gives null, the same value as
                // an invalid mandant.
                return null;
            }


        }

        /// <summary>
        /// Erstellt eine Liste mit allen PK aus der a-Tabelle
        /// </summary>
        /// <returns></returns>
        public DsLieferanten.LIEFERANTENDataTable BuildPersonenkontenDataTable()
        {
            int mandID = _MandantenContext.Data.MandantNr;
            // The same guard as the OLD_PK builder: no positive MandantNr, no table.
            if (mandID <= 0) return null;

            try
            {

                Dralalio.DB.DsLieferanten ds = new Dralalio.DB.DsLieferanten();

                Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter daLief = 
                new Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter();


                using (OdbcConnection conUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conUD.Open();
                    daLief.Connection = conUD;
                    daLief.ClearBeforeFill = true;


                    // Same three-step fill as BuildPersonenkontenOldPkDataTable, but into the
                    // LIEFERANTEN table instead of LIEFERANTEN_OLD_PK.
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Undefined,
                    _MandantenContext.Data.GlbBetriebNr);
                    daLief.ClearBeforeFill = false;//Da sonst der zweite Aufruf die tabelle leert -> Fehler
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Debitor,
                    _MandantenContext.Data.GlbBetriebNr);
                    daLief.FillByBetriebsNr(ds.LIEFERANTEN, mandID, (int)_SystemContext.Data.Fibu, _MandantenContext.Data.Kanzlei,
                    (int)KontoTyp.Kreditor,
                    _MandantenContext.Data.GlbBetriebNr);

                    daLief.ClearBeforeFill = true;

                    return ds.LIEFERANTEN;

                }

            }
            catch
            {
                // Any failure gives null, so callers must handle null both for an invalid mandant
                // and for a database error.
                return null;
            }


        }
        /// <summary>
        /// Erstellt eine Liste mit Sachkonten
        /// </summary>
        /// <returns></returns>
        public Dralalio.DB.DsKonten.KONTENDataTable BuildSachkontenDataTable()
        {
            int mandID = _MandantenContext.Data.MandantNr;
            // Returns null without a query when no positive MandantNr is set.
            if (mandID <= 0) return null;
            
            
            try
            {

                KONTENTableAdapter daUKN = 
                new KONTENTableAdapter();

                Dralalio.DB.DsKonten ds = new Dralalio.DB.DsKonten();

                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {

                    con.Open();
                    daUKN.ClearBeforeFill = true;
                    daUKN.Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    daUKN.Connection = con;
                    // A positive Kanzlei loads by mandant alone, through FillByMandNrKanzleiModus.
                    // Otherwise Kanzlei and BetriebNr narrow the query.
                    if(_MandantenContext.Data.Kanzlei > 0)
                        daUKN.FillByMandNrKanzleiModus(ds.KONTEN, mandID);
                    else daUKN.FillByMandKanzleiBetriebNr(ds.KONTEN, mandID,
                        _MandantenContext.Data.Kanzlei,
                    _MandantenContext.Data.GlbBetriebNr);

                    return ds.KONTEN;

                }

            }
            catch
            {
                // Errors are swallowed and reported as null, like the other table builders.
                return null;
            }


        }



        
        
        /// <summary>
        /// Dispose Pattern
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls do nothing.
            if (!_disposed)
            {
                // Only the explicit Dispose path touches _con. This class declares no finalizer,
                // so a call with false only sets the flag.
                if (disposing)
                {

                    // Closes the connection only when it is open; any other state is left as it
                    // is.
                    if (_con.State == System.Data.ConnectionState.Open) _con.Close();
                }
                _disposed = true;    // mark as disposed
            }
        }
        /// <summary>
        /// Dispose Pattern
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Prevents the finalizer of any derived class from running once the object has been
            // disposed explicitly.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Returns the keyword strings of a Sachkonto. Unlike AddSKSchlagwort, it throws on a
        /// missing account or a read error instead of returning a result object.
        /// </summary>
        public string[] GetSK_Schlagwoerter(long nSK_Nummer)
        {
            string[] ret = null;
            int iKanzei = 0;
            if (_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.MandantNr;
            SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, iKanzei,
            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nSK_Nummer, _con);

            if (skInfo == null)
            {
                throw new Exception(string.Format("Sachkonto mit Nummer {0} existiert nicht.", nSK_Nummer));
            } 
            if (skInfo.Error != null)
            {
                // The store's error message is passed on as the exception text.
                throw new Exception(skInfo.Error.ErrorMsg);
            }
            else
            {
                

                // No keyword records give an empty array, never null.
                if (skInfo.SCHLAGWOERTER == null)
                {
                    ret = new string[0];
                }
                else
                {
                    ret = new string[skInfo.SCHLAGWOERTER.Length];
                    for(int i = 0; i < skInfo.SCHLAGWOERTER.Length; i++)
                    {
                        // Keeps the stored order. The same word stored in different groups appears
                        // once per record.
                        ret[i] = skInfo.SCHLAGWOERTER[i].SCHLAGWORT;
                    }
                    
                }
            }

            return ret;


        }

        /// <summary>
        /// Fügt ein oder mehrere Schlagwörter hinzu
        /// </summary>
        /// <remarks>
        /// Wenn es unterschiedliche Gruppen im bestehenden SachkontenSchlagwortDatensatz gibt, dann wird das Schlagwort zu der vorhandenen ersten GruppeID hinzugefügt
        /// </remarks>
        /// <param name="nSK_Nummer"></param>
        /// <param name="sSchlagwort"></param>
        /// <returns></returns>
        public BoolResult AddSKSchlagwort(long nSK_Nummer, string sSchlagwort)
        {
            BoolResult ret = new BoolResult();

            int iKanzei = 0;
            if (_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.MandantNr;
            SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, iKanzei,
            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nSK_Nummer, _con);

            // A missing account and a read error both return Result false with a message, and
            // nothing is written.
            if (skInfo == null)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Sachkonto mit Nummer {0} existiert nicht.", nSK_Nummer));
                
                return ret;
                
                
            }
            else if(skInfo.Error != null)
            {

                ret.Result = false;
                ret.Error = new CManageError(string.Format("Das Lesen von Sachkontodaten war nicht erfolgreich. {0}{1} ", Environment.NewLine, skInfo.Error.ErrorMsg));

                return ret;

                
            }
            else
            {


                //Wenn es vorhandene Schlagwort-Records gibt, dann muss geprüft werden, ob
                //das neue Schlagwort sich zwischen den vorhandenen Schlagwörtern befindet,
                //wenn dies nicht der Fall ist, dann muss das neue auch hinzugefügt werden.


                if (skInfo.SCHLAGWOERTER !=  null && skInfo.SCHLAGWOERTER.Length > 0)
                {
                    bool bFound = false;
                    for (int i = 0; i < skInfo.SCHLAGWOERTER.Length; i++)
                    {
                        // The comparison is exact and case-sensitive, so "Miete" and "miete" count
                        // as different words here, while DeleteSKSchlagwort ignores case.
                        if (skInfo.SCHLAGWOERTER[i].SCHLAGWORT == sSchlagwort)
                        {
                            bFound = true;
                            break;
                        }

                    }
                    // A keyword that is already present is not added again, and the method still
                    // reports success.
                    if (bFound == false)
                    {
                        //die Schlagwörter werden einzeln hinzugefügt
                        CSys_Schlagwort adapter = new CSys_Schlagwort();
                        CSys_SchlagwortInfo newInfo = new CSys_SchlagwortInfo();

                        //wenn es mehrere Gruppen gibt, dann wird die erste Gruppe benutzt
                        newInfo.ID_GRUPPE = skInfo.SCHLAGWOERTER[0].ID_GRUPPE;
                        newInfo.SCHLAGWORT = sSchlagwort;

                        // The new keyword row is written directly through the keyword adapter on
                        // the shared connection, in the group of the first existing entry.
                        CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>.Result createRes = adapter.Create(newInfo, _con);
                        
                        // If the create fails, its message becomes the CManageError, and Result is
                        // false.
                        if (createRes.Error)
                        {
                            ret.Result = false;
                            ret.Error = new CManageError(createRes.Message);
                            return ret;
                            

                        }

                    }

                }
                else
                {
                    // With no keywords yet, a new group id is created, and the keyword is saved
                    // through SachKonto.Update with the changed info object, not through the
                    // keyword adapter.
                    string gruppeID = Guid.NewGuid().ToString("N").ToUpper();
                    skInfo.SCHLAGWOERTER = new CSys_SchlagwortInfo[1];
                    CSys_SchlagwortInfo ninfo = new CSys_SchlagwortInfo();
                    ninfo.ID_GRUPPE = gruppeID;
                    ninfo.SCHLAGWORT = sSchlagwort;
                    skInfo.SCHLAGWOERTER[0] = ninfo;

                    CSys_Schlagwort adapter = new CSys_Schlagwort();
                    BoolResult uskRes = SachKonto.Update(skInfo,_con);
                    if (uskRes.Error != null)
                    {
                        ret.Result = false;
                        ret.Error = new CManageError(uskRes.Error.ErrorMsg);
                        return ret;


                    }
                    
                }

                // Reached after a new keyword was added, after an existing keyword was found, or
                // after a first keyword was saved with the account.
                ret.Result = true;
                return ret;

            }

        }



        /// <summary>
        /// Löscht die Sachkontenschlagwörter, kann mehrere pro Sachkontenschlagwortkey löschen
        /// </summary>
        /// <param name="nSK_Nummer"></param>
        /// <param name="sSchlagwort"></param>
        /// <returns></returns>
        public BoolResult DeleteSKSchlagwort(long nSK_Nummer, string sSchlagwort)
        {

            BoolResult ret = new BoolResult();

            int iKanzei = 0;
            if (_MandantenContext.Data.Kanzlei > 0)
                iKanzei = _MandantenContext.Data.MandantNr;
            SachKontoInfo skInfo = SachKonto.GetById(_MandantenContext.Data.MandantNr, iKanzei,
            (int)_SystemContext.Data.Fibu, _MandantenContext.Data.GlbBetriebNr, nSK_Nummer, _con);

            // The same lookup and error handling as AddSKSchlagwort. Nothing is deleted when the
            // account cannot be read.
            if (skInfo == null)
            {
                ret.Result = false;
                ret.Error = new CManageError(string.Format("Sachkonto mit Nummer {0} existiert nicht.", nSK_Nummer));

                return ret;


            }
            else if (skInfo.Error != null)
            {

                ret.Result = false;
                ret.Error = new CManageError(string.Format("Das Lesen von Sachkontodaten war nicht erfolgreich. {0}{1} ", Environment.NewLine, skInfo.Error.ErrorMsg));

                return ret;


            }
            else
            {
                // An account with no keyword records is not an error: the method falls through to
                // Result true.
                if(skInfo.SCHLAGWOERTER != null)
                {
                    List<string> lstKeys = new List<string>();
                    for(int i = 0; i < skInfo.SCHLAGWOERTER.Length; i++)
                    {
                        // The match ignores case through ToUpper, and every matching row is
                        // collected. For example, "Miete" and "MIETE" stored in different groups
                        // are both removed.
                        if (skInfo.SCHLAGWOERTER[i].SCHLAGWORT.ToUpper() == sSchlagwort.ToUpper())
                            lstKeys.Add(skInfo.SCHLAGWOERTER[i].PKey.ID);
                    }
                    CSys_Schlagwort adapter = new CSys_Schlagwort();
                    bool bErrorSchlagwortKey = false;
                    string sErrMessage = "";
                    //wenn es mehrere wäre: werden alle gelöscht
                    foreach (string  key in lstKeys)
                    {
                        CSys_SchlagwortKey sysSchlagwortKey = new CSys_SchlagwortKey();
                        sysSchlagwortKey.ID = key;
                        CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>.Result deleteResult = adapter.Delete(sysSchlagwortKey,_con);
                        // A failed delete does not stop the loop. Its message is appended, and the
                        // remaining keys are still tried.
                        if (deleteResult.Error)
                        {
                            bErrorSchlagwortKey = true;
                            sErrMessage = string.Format("{0}{1}{2}", sErrMessage, Environment.NewLine, deleteResult.Message);
                        }
                    }
                    // Result is false if any single delete failed, even when others succeeded, so
                    // some matching rows may already be gone.
                    if (bErrorSchlagwortKey)
                    {
                        ret.Result = false;
                        ret.Error = new CManageError(string.Format("Das Löschen vom Schlagwort war nicht erfolgreich. {0}{1}", Environment.NewLine, sErrMessage));
                        return ret;

                    }
                }


                // Also returned when no keyword matched, so Result true does not mean that
                // something was deleted.
                ret.Result = true;
                return ret;

            }
        }


    }
}
