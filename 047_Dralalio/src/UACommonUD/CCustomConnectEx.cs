/*
 * Connects the program's accounting side to an external ICustomFibuEx object, in both directions.
 * The import methods pull debtor, creditor and general-ledger account lists from its
 * StammdatenExport part. They match each row against the local CKonten store by account number and
 * either edit the existing account or add a new one. ImportMandant pulls client data from
 * MandantExport and writes it through an ODBC connection, while ExportSingle pushes one local
 * account out through StammdatenImport, using the wider V2 call when that interface is present.
 * Each feature depends on the matching part of the external object being non-null, and failures in
 * a batch are collected into LastErrorMessage instead of being thrown.
 */
using System;
using System.Collections.Generic;

using System.Data.Odbc;

using UAManagement;
using UAManagement.Fibu;
using Dralalio.Context;


using Dralalio.DB;

using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
  /// <summary>
  /// Implements IExternFibu by passing work to the injected ICustomFibuEx; cost-centre, BW-export
  /// and V3 features report themselves as unsupported.
  /// </summary>
  public class CCustomConnectEx : IExternFibu
  {
    /// <summary>
    /// May be null; each Can* helper that reads it checks it first, so with no object those
    /// features report false.
    /// </summary>
    private ICustomFibuEx _iCustomFib;

    private Dralalio.Context.CMandantContext _MandantenContext = null;
    private Dralalio.Context.CSystemContext _SystemContext = null;
    private Dralalio.Context.CUserContext _UserContext = null;

    #region private member's

    public ICustomFibuEx ICustomFib
    {
      get { return _iCustomFib; }
    }

    /// <summary>
    /// Set by ImportPK, ImportSK and ImportMandant; empty means the last batch recorded no failure,
    /// otherwise it holds a German heading followed by one entry per failed account or client.
    /// </summary>
    private string _LastErrorMessage = string.Empty;

    private CKonten _konten = null;
    /// <summary>
    /// Only stored by SetBuPeriode and returned by BUPeriode; the import methods do not read it.
    /// </summary>
    private string _strBuPeriode = string.Empty;
    private CFibuValidatorManager _ValidatorManager;
    private CFibuSettingsViewBuilder _SettingsProvider;

    public string LastErrorMessage
    {
      get { return _LastErrorMessage; }
    }
    

    #endregion

    /// <summary>
    /// Reads Data from the system and user contexts, so those must be non-null, while customFibu
    /// may be null. The validator manager is handed this instance while SettingsProvider is still
    /// null, because the settings builder is created afterwards.
    /// </summary>
    public CCustomConnectEx(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantenContext, ICustomFibuEx customFibu)
    {
      _konten = new CKonten(systemContext, mandantenContext);
      _MandantenContext = mandantenContext;
      _SystemContext = systemContext;
      _UserContext = userContext;

      _iCustomFib = customFibu;

      _ValidatorManager = new CFibuValidatorManager(this);

      _SettingsProvider = new CDatevSettingsViewBuilder(_SystemContext.Data, userContext.Data, _MandantenContext);
    }

    #region private methods

    /// <summary>
    /// The two Stammdaten checks look at opposite parts: StammdatenExport is what ImportPK and
    /// ImportSK read from, while StammdatenImport is what ExportSingle and the CanExport*
    /// properties depend on.
    /// </summary>
    private bool CanExportStammdaten()
    {
      if ((this._iCustomFib != null)
        && (this._iCustomFib.StammdatenExport != null))
        return true;
      return false;
    }

    private bool CanImportStammdaten()
    {
      if ((this._iCustomFib != null)
        && (this._iCustomFib.StammdatenImport != null))
        return true;
      return false;
    }

    private bool CanExportBW()
    {
      // Constant false, so every ExportBW overload returns at once.
      return false;
    }

    /// <summary>
    /// Gates ImportMandant on the presence of MandantExport.
    /// </summary>
    private bool CanImportMandant()
    {
      if ((this._iCustomFib != null)
        && (this._iCustomFib.MandantExport != null))
        return true;
      return false;
    }
    #endregion

    #region IStammdaten Members

    /// <summary>
    /// A replaced store is the one that later imports read from and write to.
    /// </summary>
    public CKonten Konten
    {
      get
      {
        return _konten;
      }
      set
      {
        _konten = value;
      }
    }

    /// <summary>
    /// Reports whether StammdatenImport exists; assigned values are ignored.
    /// </summary>
    public bool AutoExport
    {
      get
      {
        return this.CanImportStammdaten();
      }
      set
      {
      }
    }

    /// <summary>
    /// Always returns true; nMandNr is not used, and any earlier period is overwritten.
    /// </summary>
    public bool SetBuPeriode(int nMandNr, string strBuPeriode)
    {
      _strBuPeriode = strBuPeriode;

      return true;
    }

    public string BUPeriode
    {
      get
      {
        return _strBuPeriode;
      }
    }

    /// <summary>
    /// All four CanExport* properties depend on StammdatenImport, the part that ExportSingle writes
    /// through.
    /// </summary>
    public bool CanExportSinglePK
    {
      get { return this.CanImportStammdaten(); }
    }

    public bool CanExportSingleSK
    {
      get { return this.CanImportStammdaten(); }
    }

    public bool CanExportAllSK
    {
      get { return this.CanImportStammdaten(); }
    }

    public bool CanExportAllPK
    {
      get { return this.CanImportStammdaten(); }
    }

    /// <summary>
    /// Returns true whenever it completes, even if some accounts failed, so callers must read
    /// LastErrorMessage to learn of failures. Exceptions from the list or info calls are not caught
    /// and leave the method; the finally block still turns message output back on.
    /// </summary>
    public bool ImportPK(string strBuPeriode, CAbgleich.KontoTyp kontotyp)
    {
      this._LastErrorMessage = string.Empty;
      // With no export interface there is nothing to read, and true is returned.
      if (this.CanExportStammdaten() == false)
        return true;

      try
      {
        // Each row holds the account number as text in column 0, and column 1 supplies the name
        // used in error entries.
        string[,] data = null;

        switch (kontotyp)
        {
          case CAbgleich.KontoTyp.Debitor:	// Debitoren
            data = this._iCustomFib.StammdatenExport.GetDebitorList(this._MandantenContext.Data.MandantNr,
              this._MandantenContext.Data.Kanzlei, this._MandantenContext.Data.GlbBetriebNr);
            break;

          case CAbgleich.KontoTyp.Kreditor:	// Kreditoren
            data = this._iCustomFib.StammdatenExport.GetKreditorList(this._MandantenContext.Data.MandantNr,
              this._MandantenContext.Data.Kanzlei, this._MandantenContext.Data.GlbBetriebNr);
            break;
        }

        // These receive the out values of GetDebitorInfo or GetKreditorInfo, and since a callee
        // must assign every out parameter, each row's call overwrites them all. w_idnr is not
        // passed to either call and keeps its empty start value.
        string name1 = string.Empty;
        string vat_id = string.Empty;
        string w_idnr = string.Empty;
        string tax_id = string.Empty;
        string lcc_id = string.Empty;
        string tax_info = string.Empty;
        string acct1 = string.Empty;
        string blz1 = string.Empty;
        string acct2 = string.Empty;
        string blz2 = string.Empty;
        string iban = string.Empty;
        string iban2 = string.Empty;
        string street = string.Empty;

        string ort = string.Empty;
        int plz = 0;
        string postfach = string.Empty;
        string land = string.Empty;
        string tel1 = string.Empty;
        string tel2 = string.Empty;
        string fax = string.Empty;
        string email = string.Empty;
        string kost_wert = string.Empty;
        string knr = string.Empty;
        string firmenbez = string.Empty;
        int uk_nr = 0;
        string bic1 = string.Empty;
        string bic2 = string.Empty;

        // Gets one entry per account whose Edit or Add returned nonzero or threw; for account
        // 10001 the entry is a newline, then "KontoNr : 10001 - " and the text from column 1.
        List<string> Fehler_Kontonummern = new List<string>();
        // Silences the store's messages during the batch; the finally block turns them back on
        // even if the loop throws.
        this._konten.SupressMessage = true;
        for (int i = 0; i < data.GetLength(0); i++)
        {
          string strBez = string.Empty;
          int iSA = 0;
          CPersonenkonto pk = null;
          long lngKontoNr = 0;
          // A number that does not parse leaves lngKontoNr at 0, and the row is then looked up and
          // stored as account 0.
          long.TryParse(data[i, 0], out lngKontoNr);

          switch (kontotyp)
          {
            case CAbgleich.KontoTyp.Debitor:	// Debitoren
              // iSA records the type for the new-account branch: 1 for debtor, 2 for creditor,
              // cast back to KontoTyp there.
              iSA = 1;
              this._iCustomFib.StammdatenExport.GetDebitorInfo(lngKontoNr, out name1, out vat_id, out tax_id,
                out lcc_id, out tax_info, out kost_wert, out acct1, out blz1, out acct2, out blz2,
                out iban, out iban2, out street, out plz, out ort, out postfach,
                out land, out tel1, out tel2, out fax, out email, out knr,
                out firmenbez, out uk_nr, out bic1, out bic2);

              pk = this._konten.GetPersonenkonto(lngKontoNr, CAbgleich.KontoTyp.Debitor,
                this._MandantenContext.Data.MandantNr, this._MandantenContext.Data.Kanzlei,
                this._MandantenContext.Data.GlbBetriebNr, (int)this._SystemContext.Data.Fibu);
              break;

            case CAbgleich.KontoTyp.Kreditor:	// Kreditoren
              iSA = 2;
              this._iCustomFib.StammdatenExport.GetKreditorInfo(lngKontoNr, out name1, out vat_id, out tax_id,
                out lcc_id, out tax_info, out kost_wert, out acct1, out blz1, out acct2, out blz2,
                out iban, out iban2, out street, out plz, out ort, out postfach,
                out land, out tel1, out tel2, out fax, out email, out knr,
                out firmenbez, out uk_nr, out bic1, out bic2);

              pk = this._konten.GetPersonenkonto(lngKontoNr, CAbgleich.KontoTyp.Kreditor,
                this._MandantenContext.Data.MandantNr, this._MandantenContext.Data.Kanzlei,
                this._MandantenContext.Data.GlbBetriebNr, (int)this._SystemContext.Data.Fibu);
              break;
          }
          // abgleichen wenn bereits vorhanden
          if (pk != null)
          {
            // Each field is assigned only when it differs from the external value, and an empty
            // external value overwrites stored data.
            if (pk.Bezeichung != name1) pk.Bezeichung = name1;

            if (pk.U_ST_ID != vat_id) pk.U_ST_ID = vat_id;

            if (pk.W_IDNR != w_idnr) pk.W_IDNR = w_idnr;

            if (pk.STEUERNR != tax_id) pk.STEUERNR = tax_id;

            if (pk.KOST_WERT != kost_wert) pk.KOST_WERT = kost_wert;

            if (pk.BANKKONTO != acct1) pk.BANKKONTO = acct1;

            if (pk.BLZ != blz1) pk.BLZ = blz1;

            if (pk.BANKKONTO2 != acct2) pk.BANKKONTO2 = acct2;

            if (pk.BLZ2 != blz2) pk.BLZ2 = blz2;

            if (pk.IBAN != iban) pk.IBAN = iban;

            if (pk.IBAN2 != iban2) pk.IBAN2 = iban2;

            if (pk.Kontakt.Strasse != street) pk.Kontakt.Strasse = street;

            // The postal code arrives as an int and is compared as text, so 80331 becomes "80331"
            // and 0 becomes "0".
            if (pk.Kontakt.PLZ_AN != plz.ToString()) pk.Kontakt.PLZ_AN = plz.ToString();

            if (pk.Kontakt.Ort != ort) pk.Kontakt.Ort = ort;

            if (pk.Kontakt.Postfach != postfach) pk.Kontakt.Postfach = postfach;

            if (pk.Kontakt.Land != land) pk.Kontakt.Land = land;

            if (pk.Kontakt.Tel1 != tel1) pk.Kontakt.Tel1 = tel1;

            if (pk.Kontakt.Tel2 != tel2) pk.Kontakt.Tel2 = tel2;

            if (pk.Kontakt.Fax != fax) pk.Kontakt.Fax = fax;

            if (pk.Kontakt.EMail != email) pk.Kontakt.EMail = email;

            if (pk.KundenNr != knr) pk.KundenNr = knr;

            if (pk.FirmenBez != firmenbez) pk.FirmenBez = firmenbez;

            if (pk.UkNr != uk_nr) pk.UkNr = uk_nr;

            if (pk.BIC1 != bic1) pk.BIC1 = bic1;

            if (pk.BIC2 != bic2) pk.BIC2 = bic2;

            try
            {
              // A nonzero return from Edit counts as failure, and an exception is treated the same
              // way, so one bad account does not stop the loop.
              if (this._konten.Edit(pk) != 0)
              {
                Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                  data[i, 1]));
              }
            }
            catch (Exception)
            {
              Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                  data[i, 1]));
            }
          }
          else // neu
          {
            // A new account is built for the current client, office and company numbers and the
            // system's Fibu setting, then filled from the external values.
            pk = new CPersonenkonto(lngKontoNr, (CAbgleich.KontoTyp)iSA,
              this._MandantenContext.Data.MandantNr, this._MandantenContext.Data.Kanzlei,
              this._MandantenContext.Data.GlbBetriebNr, this._SystemContext.Data.Fibu);
            pk.Bezeichung = name1;

            pk.U_ST_ID = vat_id;

            pk.STEUERNR = tax_id;

            pk.KOST_WERT = kost_wert;

            pk.BANKKONTO = acct1;

            pk.BLZ = blz1;

            pk.BANKKONTO2 = acct2;

            pk.BLZ2 = blz2;

            pk.IBAN = iban;

            pk.IBAN2 = iban2;

            pk.Kontakt.Strasse = street;

            pk.Kontakt.PLZ_AN = plz.ToString();

            pk.Kontakt.Ort = ort;

            pk.Kontakt.Postfach = postfach;

            pk.Kontakt.Land = land;

            pk.Kontakt.Tel1 = tel1;

            pk.Kontakt.Tel2 = tel2;

            pk.Kontakt.Fax = fax;

            pk.Kontakt.EMail = email;

            pk.KundenNr = knr;

            pk.FirmenBez = firmenbez;

            pk.UkNr = uk_nr;

            pk.BIC1 = bic1;

            pk.BIC2 = bic2;

            try
            {
              // Same failure rule as for Edit: a nonzero result or an exception adds an entry and
              // the loop goes on.
              if (this._konten.Add(pk) != 0)
              {
                Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                  data[i, 1]));
              }
            }
            catch (Exception)
            {
              Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                  data[i, 1]));
            }
          }
        }

        this._konten.SupressMessage = false;

        // The heading is added once and the entries are joined with commas; each entry already
        // starts with a newline.
        if (Fehler_Kontonummern.Count > 0)
        {
          this._LastErrorMessage = "Fehler beim aktualisieren folgender Konten :  \n" +
            string.Join(",", Fehler_Kontonummern);
        }
      }
      finally
      {
        this._konten.SupressMessage = false;
      }

      return true;
    }

    /// <summary>
    /// Does for general-ledger accounts what ImportPK does for personal accounts, taking over only
    /// the description in column 1. There is no try/catch around Add or Edit here, so an exception
    /// ends the whole batch and leaves the method. LastErrorMessage is cleared only after the list
    /// is fetched, so the early return keeps the previous call's message.
    /// </summary>
    public bool ImportSK(string strBUPeriode)
    {
      if (this.CanExportStammdaten() == false)
        return true;
      try
      {
        string[,] data = this._iCustomFib.StammdatenExport.GetSachkontoList(this._MandantenContext.Data.MandantNr,
              this._MandantenContext.Data.Kanzlei, this._MandantenContext.Data.GlbBetriebNr);

        List<string> Fehler_Kontonummern = new List<string>();

        this._LastErrorMessage = string.Empty;
        this._konten.SupressMessage = true;

        for (int i = 0; i < data.GetLength(0); i++)
        {
          long lngKontoNr = 0;
          long.TryParse(data[i, 0], out lngKontoNr);
          CSachkonto sk = this._konten.GetSachkonto(lngKontoNr);

          if (sk != null)
          {
            // Edit is called only when the description differs, so unchanged accounts cause no
            // write.
            if (sk.StrBeschreibung != data[i, 1])
            {
              sk.StrBeschreibung = data[i, 1];

              if (this._konten.Edit(sk, false) != 0)
              {
                Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                  data[i, 1]));
              }
            }
          }
          else // neu
          {
            sk = new CSachkonto();
            sk.StrBeschreibung = data[i, 1];

            sk.Nr = lngKontoNr;
            sk.MandNr = this._MandantenContext.Data.MandantNr;
            sk.Kanzlei = this._MandantenContext.Data.Kanzlei;
            sk.BetriebsNr = this._MandantenContext.Data.GlbBetriebNr;
            sk.Fibu = (int)this._SystemContext.Data.Fibu;

            // A nonzero result from Add is recorded; new accounts get the current client, office,
            // company and Fibu values.
            if (this._konten.Add(sk) != 0)
            {
              Fehler_Kontonummern.Add(string.Format("\nKontoNr : {0} - {1}", lngKontoNr,
                data[i, 1]));
            }
          }
        }

        if (Fehler_Kontonummern.Count > 0)
        {
          this._LastErrorMessage = "Fehler beim aktualisieren folgender Konten :  \n" +
            string.Join(",", Fehler_Kontonummern);
        }
        this._konten.SupressMessage = false;
      }
      finally
      {
        this._konten.SupressMessage = false;
      }

      return true;
    }

    /// <summary>
    /// Always returns 0, even when MandantExport is missing, so the result is reported only through
    /// LastErrorMessage. Ends by asking the client context to refresh its information.
    /// </summary>
    public int ImportMandant()
    {
      if (this.CanImportMandant() == false)
        return 0;

      List<string> Fehler_Mandanten = new List<string>();
      this._LastErrorMessage = string.Empty;

      string name1 = string.Empty;
      int year = 0;
      int month = 0;
      string tax_id = string.Empty;
      string vat_id = string.Empty;
      string acct1 = string.Empty;
      string acct2 = string.Empty;
      string blz1 = string.Empty;
      string blz2 = string.Empty;
      string iban1 = string.Empty;
      string iban2 = string.Empty;
      string name2 = string.Empty;
      string street = string.Empty;
      int plz_int = 0;
      string plz_str = string.Empty;
      string ort = string.Empty;
      string land = string.Empty;
      string tel1 = string.Empty;
      string tel2 = string.Empty;
      string fax = string.Empty;
      string email = string.Empty;
      string zippch = string.Empty;
      string extra_info = string.Empty;

      // The V2 interface supplies the postal code as text and adds extra_info, which is not
      // stored; the older call gives an int that is turned into text below.
      if (this._iCustomFib.MandantExport is IMandantExportExV2)
      {
        (this._iCustomFib.MandantExport as IMandantExportExV2).GetMandantInfo(this._MandantenContext.Data.MandantNr,
          this._MandantenContext.Data.Kanzlei, out name1, out year, out month, out tax_id,
          out vat_id, out acct1, out acct2, out blz1, out blz2, out iban1, out iban2,
          out name2, out street, out plz_str, out ort, out land, out tel1, out tel2,
          out fax, out email, out zippch, out extra_info);
      }
      else
      {
        this._iCustomFib.MandantExport.GetMandantInfo(this._MandantenContext.Data.MandantNr,
          this._MandantenContext.Data.Kanzlei, out name1, out year, out month, out tax_id,
          out vat_id, out acct1, out acct2, out blz1, out blz2, out iban1, out iban2,
          out name2, out street, out plz_int, out ort, out land, out tel1, out tel2,
          out fax, out email, out zippch);

        plz_str = plz_int.ToString();
      }

      // The connection is opened for this method only and is disposed at the end of the using
      // block.
      using (OdbcConnection source = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
      {
        source.Open();
        MandantInfo mandadt = UAManagement.Fibu.Mandant.GetById(this._MandantenContext.Data.MandantNr, this._MandantenContext.Data.Kanzlei,
          (int)this._SystemContext.Data.Fibu, source);
        // An existing client row is overwritten field by field with whatever the external system
        // returned, empty values included.
        if (mandadt != null)
        {
          mandadt.BESCHR = name1;
          mandadt.WIRT_JAHR = year;
          mandadt.BUCHUNGSMONAT = month;
          mandadt.STEUERNR = tax_id;
          mandadt.USTID = vat_id;
          mandadt.BANKKONTO = acct1;
          mandadt.BANKKONTO2 = acct2;
          mandadt.BLZ = blz1;
          mandadt.BLZ2 = blz2;
          mandadt.IBAN = iban1;
          mandadt.IBAN2 = iban2;
          mandadt.FIRMENBEZ = name2;
          mandadt.STRASSE = street;
          mandadt.PLZ = plz_str;
          mandadt.ORT = ort;
          mandadt.LAND = land;
          mandadt.TEL1 = tel1;
          mandadt.TEL2 = tel2;
          mandadt.FAX = fax;
          mandadt.EMAIL = email;
          mandadt.POSTFACH = zippch;

          if (UAManagement.Fibu.Mandant.Update(ref mandadt, source) == false)
          {
            Fehler_Mandanten.Add(string.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", mandadt.VolleBezeichnung));
          }
        }
        else
        { // neuer Mandant
          // A new row is created first and then filled and written with the same Update call used
          // for existing rows; if Create returns null, the error names the client number because
          // there is no description to show.
          mandadt = UAManagement.Fibu.Mandant.Create(this._MandantenContext.Data.MandantNr,
              this._MandantenContext.Data.Kanzlei, (int)this._SystemContext.Data.Fibu,
              this._SystemContext.Data.VALLERA, source, -1);
          if (mandadt == null)
          {
            Fehler_Mandanten.Add(string.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", this._MandantenContext.Data.MandantNr));
          }
          else
          {

            mandadt.BESCHR = name1;
            mandadt.WIRT_JAHR = year;
            mandadt.BUCHUNGSMONAT = month;
            mandadt.STEUERNR = tax_id;
            mandadt.USTID = vat_id;
            mandadt.BANKKONTO = acct1;
            mandadt.BANKKONTO2 = acct2;
            mandadt.BLZ = blz1;
            mandadt.BLZ2 = blz2;
            mandadt.IBAN = iban1;
            mandadt.IBAN2 = iban2;
            mandadt.FIRMENBEZ = name2;
            mandadt.STRASSE = street;
            mandadt.PLZ = plz_str;
            mandadt.ORT = ort;
            mandadt.LAND = land;
            mandadt.TEL1 = tel1;
            mandadt.TEL2 = tel2;
            mandadt.FAX = fax;
            mandadt.EMAIL = email;
            mandadt.POSTFACH = zippch;

            if (UAManagement.Fibu.Mandant.Update(ref mandadt, source) == false)
            {
              Fehler_Mandanten.Add(string.Format("Fehler beim aktualisieren der Mandanten-Informationen : {0}", mandadt.VolleBezeichnung));
            }
          }
        }

      }

      if (Fehler_Mandanten.Count > 0)
      {
        this._LastErrorMessage = "Fehler beim aktualisieren folgendem Mandanten : " +
          string.Join(",", Fehler_Mandanten);
      }
      // Runs after the connection is closed, and also when an update failed.
      this._MandantenContext.Data.UpdateManddantenInfo();
      return 0;
    }

    /// <summary>
    /// Returns false only when no StammdatenImport exists. The external call returns no result that
    /// is checked, so true means "sent", not "accepted".
    /// </summary>
    public bool ExportSingle(CSachkonto sk)
    {
      if (this.CanImportStammdaten() == false)
        return false;

      this._iCustomFib.StammdatenImport.SetSachkonto(sk.Nr, sk.MandNr, sk.StrBeschreibung);
      return true;
    }    

    /// <summary>
    /// Can be replaced after construction; the default manager was created with this instance.
    /// </summary>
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
    /// Accepts any value by returning 1.
    /// </summary>
    public int ValidateBUField(int bu)
    {
      return 1;
    }

    /// <summary>
    /// Accepts any input without looking at it.
    /// </summary>
    public bool ValidateAllFields(Dictionary<string, string> PruefData)
    {
      return true;
    }

    /// <summary>
    /// Sends a debtor or creditor through StammdatenImport, using the V2 overload when the object
    /// implements IStammDatenImportExV2, which adds country codes, full contact details and PLZ_AN;
    /// the older overload sends MND_PLZ instead. Any other SA value sends nothing and still returns
    /// true. The catch blocks rethrow unchanged, so external errors reach the caller.
    /// </summary>
    public bool ExportSingle(CPersonenkonto pk)
    {
      if (this.CanImportStammdaten() == false)
        return false;

      switch (pk.SA)
      {
        case CAbgleich.KontoTyp.Debitor:	// Debitoren
          {
            try
            {
              if (this._iCustomFib.StammdatenImport is IStammDatenImportExV2)
              {
                (this._iCustomFib.StammdatenImport as IStammDatenImportExV2).SetDebitorKonto(pk.Nr, pk.MandNr,
                  pk.U_ST_ID, pk.STEUERNR, pk.KOST_WERT, pk.BANKKONTO, pk.BLZ, pk.BANKKONTO2, pk.BLZ2,
                  pk.IBAN, pk.IBAN2, pk.BIC1, pk.BIC2, pk.LKZ, pk.Kontakt.Strasse, pk.Kontakt.PLZ_AN,
                  pk.Kontakt.Ort, pk.Kontakt.Postfach, pk.Kontakt.Land, pk.Kontakt.Tel1, pk.Kontakt.Tel2,
                  pk.Kontakt.Fax, pk.Kontakt.EMail, pk.KundenNr, pk.FirmenBez, pk.MND_NAME, pk.MND_LKZ, pk.MND_STRASSE,
                  pk.MND_PLZ_AN, pk.MND_ORT, pk.MND_POSTFACH, pk.MND_13B, pk.Bezeichung);
              }
              else
                this._iCustomFib.StammdatenImport.SetDebitorKonto(pk.Nr, pk.MandNr, pk.U_ST_ID,
                  pk.STEUERNR, pk.KOST_WERT, pk.BANKKONTO,
                  pk.BLZ, pk.BANKKONTO2, pk.BLZ2,
                  pk.IBAN, pk.IBAN2, pk.BIC1, pk.BIC2, pk.KundenNr, pk.FirmenBez,
                  pk.MND_NAME, pk.MND_STRASSE, pk.MND_PLZ, pk.MND_ORT, pk.MND_POSTFACH,
                  pk.MND_13B, // "0" oder "1"
                  pk.Bezeichung);
            }
            catch (System.Exception)
            {
              throw;
            }
            break;
          }
        case CAbgleich.KontoTyp.Kreditor:	// Kreditoren
          {
            try
            {
              string kost1 = "";
              string kost2 = "";
              long sachkontoNr = 0;
              int steuersatz = 0;
              int bu = 0;

              // Creditors also carry their standard posting (cost centres, ledger account, tax
              // rate and BU key); without one, empty strings and zeros are sent.
              if (pk.StandardKontierung != null)
              {
                kost1 = pk.StandardKontierung.Kost_1;
                kost2 = pk.StandardKontierung.Kost_2;
                sachkontoNr = pk.StandardKontierung.Nr;
                steuersatz = pk.StandardKontierung.STEUERSATZ;
                bu = pk.StandardKontierung.BU;
              }

              if (this._iCustomFib.StammdatenImport is IStammDatenImportExV2)
              {
                (this._iCustomFib.StammdatenImport as IStammDatenImportExV2).SetKreditorKonto(pk.Nr, (int)pk.SA, pk.MandNr,
                  pk.U_ST_ID, pk.STEUERNR, pk.KOST_WERT, pk.BANKKONTO, pk.BLZ, pk.BANKKONTO2, pk.BLZ2,
                  pk.IBAN, pk.IBAN2, pk.BIC1, pk.BIC2, pk.LKZ, pk.Kontakt.Strasse, pk.Kontakt.PLZ_AN,
                  pk.Kontakt.Ort, pk.Kontakt.Postfach, pk.Kontakt.Land, pk.Kontakt.Tel1, pk.Kontakt.Tel2,
                  pk.Kontakt.Fax, pk.Kontakt.EMail, pk.KundenNr, pk.FirmenBez, pk.MND_NAME, pk.MND_LKZ, pk.MND_STRASSE,
                  pk.MND_PLZ_AN, pk.MND_ORT, pk.MND_POSTFACH, pk.MND_13B, pk.Bezeichung, kost1, kost2, sachkontoNr, steuersatz, bu);
              }
              else
              {
                this._iCustomFib.StammdatenImport.SetKreditorKonto(pk.Nr, (int)pk.SA, pk.MandNr,
                  pk.U_ST_ID, pk.STEUERNR, pk.KOST_WERT, pk.BANKKONTO, pk.BLZ,
                  pk.BANKKONTO2, pk.BLZ2, pk.IBAN, pk.IBAN2,
                  pk.BIC1, pk.BIC2,
                  pk.KundenNr,
                  pk.FirmenBez,
                  pk.MND_NAME,
                  pk.MND_STRASSE,
                  pk.MND_PLZ,
                  pk.MND_ORT,
                  pk.MND_POSTFACH,
                  pk.MND_13B,
                  pk.Bezeichung, kost1, kost2, sachkontoNr, steuersatz, bu);
              }
            }
            catch (System.Exception)
            {
              throw;
            }        
            break;
          }
      }

      return true;
    }

    /// <summary>
    /// Holds no resources of its own, so it just reports success.
    /// </summary>
    public bool Close()
    {
      return true;
    }

    /// <summary>
    /// Built in the constructor as a CDatevSettingsViewBuilder and replaceable afterwards.
    /// </summary>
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

    #endregion

    #region "private methods"

    private void ExportDoc(CCapUDDocument doc, ref DSCustom_BW dsCustBW)
    {
      
    }
    #endregion

    /// <summary>
    /// All three ExportBW overloads stop at the CanExportBW check, which is always false.
    /// </summary>
    public void ExportBW(CCapUDDocument doc, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
    {
      if (!this.CanExportBW())
        return;
    }

    public void ExportBW(CFolder folder, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
    {
      if (!this.CanExportBW())
        return;
    }

    public void ExportBW(CStack stack, string sBUPeriode, int iMandNr, string sKuerzel, string sDir)
    {
      if (!this.CanExportBW())
        return;
    }

    #region IExternFibu Member


    public void OnMandantChanged()
    {
      
    }

    #endregion

    /// <summary>
    /// Cost centres are not supported: both flags are false, and the import and both cost-centre
    /// ExportSingle overloads return false.
    /// </summary>
    public bool CanExportKostenstellen
    {
      get { return false; }
    }

    public bool CanImportKostenstellen
    {
      get { return false; }
    }

    public bool ImportKostenstellen()
    {
      return false;
    }

    public bool ExportSingle(UAManagement.Fibu.KostenStelleInfo kostenstelle)
    {
      return false;
    }

    public bool ExportSingle(UDKostenStelleInfo kostenstelle)
    {
      return false;
    }

    /// <summary>
    /// Neither V3 interface is offered.
    /// </summary>
    public bool SupportStammImportV3 => false;

    public bool SupportStammExportV3 => false;
  }
}
