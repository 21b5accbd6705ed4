/*
 * Imports accounts from an external export program (the path is configured as krexport.exe): it
 * builds a command line, runs the program into a fresh temporary folder, and reads the
 * semicolon-separated file the program writes. ImportSK runs the whole general-ledger account
 * import itself and gets its arguments from GetParameterSK. GetParametrPK and
 * SetImportPersonenkontenSettings are overrides that supply the arguments and CSV column mappings
 * for debtor and creditor imports run by the base class. When _bKrExport92ParamMode or
 * _BackendMode is set, named "-Key:Value" arguments are used, optionally taken from stored
 * per-mandant settings; otherwise short single-letter switches are used. In backend mode errors
 * are thrown as exceptions; otherwise a message box is shown and false is returned.
 */
using System;
using System.IO;
using System.Windows.Forms;

using common_cs;

namespace Dralalio.UACommonUD.ExternalFibu
{
    /// <summary>
    /// Within this class, _strBuPeriode is assigned only by ImportSK. GetParametrPK reads it on its
    /// named-argument path, so it depends on a period having been stored before it runs.
    /// </summary>
    public class CDatevProConnect : CDatevConnect
    {
        /// <summary>
        /// The settings provider handed to the base is a CDatevProSettingsViewBuilder, which
        /// ImportSK later casts _SettingsProvider back to. backendMode defaults to false, which
        /// selects interactive message boxes instead of exceptions.
        /// </summary>
        public CDatevProConnect(Context.CSystemContext systemContext, Context.CUserContext userContext, Context.CMandantContext mandantenContext,
            bool backendMode = false)
            : base(systemContext, userContext, mandantenContext, new Dralalio.UACommonUD.FibuSettingsCtrl.CDatevProSettingsViewBuilder(systemContext.Data, 
                userContext.Data, mandantenContext), backendMode)
        {
        }

        #region Import Konten

        /// <summary>
        /// Returns true only when the export program produced the expected file and the CSV
        /// importer reports success. It returns false or throws when the program path is invalid,
        /// the temp folder cannot be created, or no output file appears.
        /// </summary>
        public override bool ImportSK(string strBUPeriode)
        {
            // Stored first because GetParameterSK and GetParametrPK both derive the fiscal-year
            // start from this period.
            _strBuPeriode = strBUPeriode;
            // The constructor passes this exact type to the base, so the cast is expected to
            // succeed for instances built through it.
            UACommonUD.FibuSettingsCtrl.CDatevProSettingsViewBuilder datevSettings = _SettingsProvider as UACommonUD.FibuSettingsCtrl.CDatevProSettingsViewBuilder;

            string sKrExportExePath;

            // Backend runs use the web path from the mandant data, while interactive runs use the
            // path from the settings view builder.
            if (_BackendMode)
                sKrExportExePath = _MandantenContext.Data.KRExportPathWeb;
            else
                sKrExportExePath = datevSettings.KRExportPath;

            // A null, empty or non-existent path falls through to the else branch, which throws in
            // backend mode or shows an error in UI mode.
            if (!string.IsNullOrEmpty(sKrExportExePath) && File.Exists(sKrExportExePath))
            {
                //create temp dir for file exchange
                string sTempDir = Path.Combine(_MandantenContext.Data.UserContext.Data.DEF_TMP, _MandantenContext.Data.UserContext.Data.StrKuerzel +
                     Guid.NewGuid().ToString("N").ToUpper());

                // The folder name is the user's Kuerzel followed by a new GUID in "N" format,
                // which is 32 hex digits without hyphens, uppercased. Each call therefore gets its
                // own folder, and it normally has to be created here.
                if (!Directory.Exists(sTempDir))
                {
                    try
                    {
                        Directory.CreateDirectory(sTempDir);
                    }
                    catch (Exception)
                    {
                        // The original exception is discarded. Backend callers get a new exception
                        // naming the folder, and UI callers see a message and get false.
                        if (_BackendMode)
                            throw new Exception(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sTempDir));
                        else
                            _SystemContext.Resources.MessageBox.Show(string.Format("Das temporäre Verzeichnis '{0}' konnte nicht angelegt werden.", sTempDir),
                            "Import Sachkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }

                }

                string sParameter, sPathKontenTxt;
                // Also yields sPathKontenTxt, which is the temp folder joined with "konten.txt",
                // the file name passed to the program.
                sParameter = GetParameterSK(datevSettings, sTempDir, out sPathKontenTxt);
                // Success is judged only afterwards, by whether the expected output file exists.
                // No exit code is inspected here.
                CHelpers.StartProcess(sKrExportExePath, sParameter, _nLimitWaitForExit_SK, _BackendMode);
                // Cleared only when a protocol file is found, which leaves the temp folder and its
                // protocol on disk.
                bool blSucessfullysDone = true;
                bool blResult = false;

                if (File.Exists(sPathKontenTxt))
                {
                    UACommonUD.CSVConnector.CSVImportSettings settings = new UACommonUD.CSVConnector.CSVImportSettings();
                    // Both argument styles produce semicolon-separated output with a header row,
                    // and only the quoting differs between them.
                    settings.SeparateChar = ";";
                    //Wenn wir KREXpoort92 mit den individuellen Parametern ausführen 
                    //oder insichtbaren Modus, sehen die CSV-Daten anders aus:
                    if (_bKrExport92ParamMode || _BackendMode)
                    {
                        settings.EscapeChar = "\"";
                        settings.GroupChar = "\"";
                    }
                    settings.ExportTabHeader = true;
                    settings.CompleteByDefaultValues();
                    // KRexport92On is set from the same condition GetParameterSK used to pick the
                    // argument style, so the importer expects the column layout that was actually
                    // requested.
                    CSVConnector.ImportSKKRExportDatevPro import = new CSVConnector.ImportSKKRExportDatevPro(settings, Konten.BuildSachkontenDataTable(),
                        _MandantenContext,
                        _BackendMode);

                    import.KRexport92On = _bKrExport92ParamMode || _BackendMode;

                    // The import result becomes the method's return value. The temp folder is
                    // deleted afterwards because blSucessfullysDone stays true on this path.
                    blResult = import.Import(sPathKontenTxt);
                }
                else
                {
                    string sPathProtokollTxt = "";
                    // When no output file exists, the folder is searched for a protocol file. If
                    // several match, the loop keeps the last one GetFiles lists.
                    var sFiles = Directory.GetFiles(sTempDir, "KRExportProtokoll_*");
                    foreach (var file in sFiles)
                    {
                        sPathProtokollTxt = file;
                    }
                    var sError = string.Format("Die Datei: '{0}' wurde nicht erstellt.", sPathKontenTxt);
                    if (!string.IsNullOrEmpty(sPathProtokollTxt))
                    {
                        // With a protocol present, backend mode throws with the protocol's full
                        // text appended. In UI mode the method returns false without a message and
                        // keeps the folder.
                        blSucessfullysDone = false;
                        if (_BackendMode)
                        {

                            throw new Exception("Es gab ein Problem beim Aufruf von KRExport.\n" + File.ReadAllText(sPathProtokollTxt));
                        }
                    }
                    else
                    {
                        // Without a protocol, backend mode deletes the temp folder before
                        // throwing, because the throw skips the cleanup at the end.
                        if (_BackendMode)
                        {
                            DeleteTempDir(sTempDir);
                            throw new Exception(string.Format("{0} Keine Protokolldatei gefunden. ", sError));
                        }
                        else
                            _SystemContext.Resources.MessageBox.Show(string.Format("{0} Keine Protokolldatei gefunden. ", sError),
                            "Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    blResult = false;
                }

                // Reached for a completed import and for the UI case with no protocol. Both delete
                // the temp folder.
                if (blSucessfullysDone)
                    //temp files löschen
                    DeleteTempDir(sTempDir);

                return blResult;
            }
            else
            {
                if (_BackendMode)
                    throw new Exception("Die Fibu-Einstellung für 'Pfad zur krexport.exe' ist ungültig oder nicht erreichbar.");
                else
                    _SystemContext.Resources.MessageBox.Show("Die Fibu-Einstellung für 'Pfad zur krexport.exe' ist ungültig oder nicht erreichbar.",
                "Import Sachkonten", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Returned in UI mode after the error message; backend mode has already thrown.
                return false;
            }
        }
        /// <summary>
        /// Getting the parameters of KRexport.exe according to the import version
        /// </summary>
        /// <param name="datevSettings"></param>
        /// <param name="sTempDir"></param>
        /// <param name="sPathKontenTxt"></param>
        /// <returns></returns>
        private string GetParameterSK(UACommonUD.FibuSettingsCtrl.CDatevProSettingsViewBuilder datevSettings, string sTempDir, out string sPathKontenTxt)
        {
            // Stays empty only if an exception escapes, because every normal path assigns it at
            // the end.
            sPathKontenTxt = "";
            string sParameter = "";
            string sZieldatei = "konten.txt";
            // General-ledger accounts are exported up to just below the debtor range. For example,
            // DEBIVON 10000 gives KontoBis 9999, and DEBIVON 0 gives -1.
            int nKontoBis = (int)_MandantenContext.Data.DEBIVON - 1;
            //Wenn KrExport 92 mit den individuellen Parametern ausgeführt werden soll
            if (_bKrExport92ParamMode || _BackendMode)
            {
                // Prefers the internal mandant number when it is set (see GetKRExportMandNr).
                int nMandId = GetKRExportMandNr();

                // The booking period is parsed with the current culture, and only its year is
                // used. The fiscal-year start is always January 1 of that year, written as
                // yyyyMMdd with "0101" as month and day.
                DateTime dtBuPeriode = CHelpers.GetFormatedWJ(_strBuPeriode, _SystemContext.Data.CurrentCultureInfo);
                DateTime wjBeginn = new DateTime(dtBuPeriode.Year, 1, 1);
                string sWjBeginn = wjBeginn.ToString("yyyyMMdd");

                //Ermitteln des Parameters aus den Settings für das Datev-Standardkonformen Import
                string paramVersion = "", paramSkExportStandard;
                // Loads the stored setting "DTV_KrExpoort92_ParamsSK" into two values. If loading
                // fails or the second value is empty, built-in default arguments are used instead.
                if (!CKontenAbgleich.LoadMandSetting(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                    "DTV_KrExpoort92_ParamsSK", out paramVersion, out paramSkExportStandard,
                    _SystemContext.Data.DBContext.ConnStrUD) || string.IsNullOrEmpty(paramSkExportStandard)
                    )
                {
                    // The whole "-Key:Value" pair is wrapped in quotes, so a temp path containing
                    // spaces still reaches the program as one argument.
                    var sZieldatenpfad = "\"-Zieldatenpfad:" + sTempDir + "\"";
                    var ster_zieldatei = "\"-Zieldatei:" + sZieldatei + "\"";
                    var sExportBeschriftungen = @"-DatenkategorieId:20 ""-Format:Kontenbeschriftungen"" -Formatversion:3 -ExportZusammenfassen:Ja -Sortierungsmodus:0";
                    // Empty in UI mode, which only leaves a trailing space in the argument string.
                    var par_Victory_Hide = _BackendMode ? "-StatusmeldungenUNterdruecken:ja" : "";
                    // The default export covers accounts from 1 to nKontoBis, written to the temp
                    // folder under the file name konten.txt.
                    sParameter = $"-Berater:{datevSettings.DTV_Berater} -Mandant:{nMandId} -WjBeginn:{sWjBeginn}  -KontoVon:1 -KontoBis:{nKontoBis} {sZieldatenpfad} {ster_zieldatei} {sExportBeschriftungen} {par_Victory_Hide}";
                }
                //Oder für den beliebigen Import, die gespeicherten Parameter abrufen und einlesen
                else
                {
                    //Backend Mode wird nicht angez, Konsolenausgabe mit EXITCODE & ausgabe wird nicht im Visier angezeigt
                    string paramBasicSetting="";
                    // On the stored-settings path, backend mode also needs a non-empty first value
                    // of "DTV_KrExpoort92_ParamBackendMode" and throws otherwise. In UI mode
                    // paramBasicSetting stays empty and paramValue is never read.
                    if (_BackendMode && (
                        !CKontenAbgleich.LoadMandSetting(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                                "DTV_KrExpoort92_ParamBackendMode", out paramBasicSetting, out string paramValue,
                                _SystemContext.Data.DBContext.ConnStrUD) || string.IsNullOrEmpty(paramBasicSetting)
                                ))
                    {
                        throw new Exception("Das BackendMode-Parameter für den Aufruf von den abgespeicherten Parametern 'DTV_KrExpoort92_ParamsSK' wurde nicht" +
                            " in Mandanten-Parameter 'DTV_KrExpoort92_ParamBackendMode' defeniert.");
                    }

                    // An empty stored first value falls back to the quoted target path and file.
                    // Otherwise it is a template in which #Zieldatenpfad# and #Zieldatei# are
                    // replaced, and without those placeholders the output may not land where
                    // ImportSK looks for it.
                    string inParamUserDefined = string.IsNullOrEmpty(paramVersion) ?
                        "\"-Zieldatenpfad:" + sTempDir + "\"" + " " + "\"-Zieldatei:" + sZieldatei + "\"" :
                        paramVersion.Replace("#Zieldatenpfad#", sTempDir).Replace("#Zieldatei#", sZieldatei);

                    // Argument order is the stored standard arguments, then the target arguments,
                    // then the backend-mode arguments, separated by single spaces.
                    sParameter = paramSkExportStandard + " " + inParamUserDefined + " " + paramBasicSetting;
                }
            }
            //None KrExport92-Pfad
            else
            {
                // The short-switch path passes only the four-digit year. nWjBeginn stays 0 if the
                // formatted year does not parse.
                int nWjBeginn = 0;
                int.TryParse(CHelpers.GetFormatedWJ(_strBuPeriode, _SystemContext.Data.CurrentCultureInfo).ToString("yyyy"), out nWjBeginn);

                int nMandId = GetKRExportMandNr();
                // Fills -b with the adviser number, -m with the mandant number, -j with the year,
                // -kb with nKontoBis, -o with the quoted folder, and -f with the file name. The
                // remaining switches are fixed.
                sParameter = string.Format(@"-xktskil -b{0} -m{1} -j{2} -kv1 -kb{3} -o""{4}"" -f{5} -a",
                            datevSettings.DTV_Berater, nMandId, nWjBeginn.ToString(), nKontoBis.ToString(),
                            sTempDir, sZieldatei);
                //wenn Kontenlänge größer als 4
                //ankündigung: wird NICH Fehlermelungsbox verwendet
                if (_MandantenContext.Data.SKTOLEN > 4)
                    sParameter = string.Format("{0} -qk", sParameter);
            }

            // Built with a literal backslash. It matches the location passed to the program unless
            // a stored template redirects the output.
            sPathKontenTxt = string.Format(@"{0}\{1}", sTempDir, sZieldatei);

            return sParameter;
        }

        #endregion

        #region Import Pers.-Konten

        /// <summary>
        /// The caller supplies the exchange folder, file name, year and adviser number. nJahr is
        /// used only by the short-switch path, while the named path derives the year from
        /// _strBuPeriode instead.
        /// </summary>
        protected override string GetParametrPK(UAManagement.CAbgleich.KontoTyp kontotyp, string sAustaucshDir, int nJahr, string sAustauschDateiName, int nDTVBerater)
        {
            string sParameter = "";
            // Resolved once for both argument styles.
            int nMandId = GetKRExportMandNr();
            //Wenn KrExport 92 mit den individuellen Parametern ausgeführt werden soll
            if (_bKrExport92ParamMode || _BackendMode)
            {
                // Same fiscal-year start rule as GetParameterSK: January 1 of the booking period's
                // year.
                DateTime dtBuPeriode = CHelpers.GetFormatedWJ(_strBuPeriode, _SystemContext.Data.CurrentCultureInfo);
                DateTime wjBeginn = new DateTime(dtBuPeriode.Year, 1, 1);
                string sWjBeginn = wjBeginn.ToString("yyyyMMdd");

                // Debitor reads the stored key ending in "PKSA1", and any other account type reads
                // the key ending in "PKSA2".
                var sKeyOfKonten = kontotyp == UAManagement.CAbgleich.KontoTyp.Debitor ? 
                    "DTV_KrExpoort92_ParamsPKSA1" : "DTV_KrExpoort92_ParamsPKSA2";
                //Ermitteln des Parameters aus den Settings für das Datev-Standardkonformen Import
                string paramVersion = "", paramContenPesonExportStandard;
                if (!CKontenAbgleich.LoadMandSetting(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                    sKeyOfKonten, out paramVersion, out paramContenPesonExportStandard,
                    _SystemContext.Data.DBContext.ConnStrUD) || string.IsNullOrEmpty(paramContenPesonExportStandard)
                    )
                {
                    // Quoted as whole "-Key:Value" pairs so the program receives paths containing
                    // spaces as single arguments.
                    var sZieldatenpfad = "\"-Zieldatenpfad:" + sAustaucshDir + "\"";
                    var sZieldatei = "\"-Zieldatei:" + sAustauschDateiName + "\"";
                    var sPersonenkontenExport = @"-DatenkategorieId:16 ""-Format:Debitoren/Kreditoren"" -Formatversion:5 -ExportZusammenfassen:Ja -Sortierungsmodus:0";
                    var par_Victory_Hide = _BackendMode ? "-StatusmeldungenUNterdruecken:ja" : "";
                    // The ranges are taken directly from the mandant data. Unlike
                    // SetImportPersonenkontenSettings, zero bounds are not replaced by defaults
                    // here.
                    string sKonten = kontotyp == UAManagement.CAbgleich.KontoTyp.Debitor ?
                        $"-KontoVon:{_MandantenContext.Data.DEBIVON} -KontoBis:{_MandantenContext.Data.DEBIBIS}" :
                        $"-KontoVon:{_MandantenContext.Data.KREDIVON} -KontoBis:{_MandantenContext.Data.KREDIBIS}";
                    sParameter = $"-Berater:{nDTVBerater} -Mandant:{nMandId} -WjBeginn:{sWjBeginn} {sKonten} {sZieldatenpfad} {sZieldatei} {sPersonenkontenExport} {par_Victory_Hide}";
                }
                //Oder für den beliebigen Import, die gespeicherten Parameter abrufen und einlesen
                else
                {
                    //Backend Mode wird nicht angez, Konsolenausgabe mit EXITCODE & ausgabe wird nicht im Visier angezeigt
                    string paramBasicSetting = "";
                    // As in GetParameterSK, backend mode requires the stored backend-mode argument
                    // and throws without it. UI mode appends an empty string.
                    if (_BackendMode && (
                        !CKontenAbgleich.LoadMandSetting(_MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei,
                                "DTV_KrExpoort92_ParamBackendMode", out paramBasicSetting, out string paramValue,
                                _SystemContext.Data.DBContext.ConnStrUD) || string.IsNullOrEmpty(paramBasicSetting)
                                ))
                    {
                        throw new Exception("Das BackendMode-Parameter für den Aufruf von den abgespeicherten Parametern 'DTV_KrExpoort92_ParamsSK' wurde nicht" +
                            " in Mandanten-Parameter 'DTV_KrExpoort92_ParamBackendMode' defeniert.");
                    }

                    // Placeholder substitution uses the caller's exchange folder and file name
                    // rather than a folder created here.
                    string inParamUserDefined = string.IsNullOrEmpty(paramVersion) ?
                        "\"-Zieldatenpfad:" + sAustaucshDir + "\"" + " " + "\"-Zieldatei:" + sAustauschDateiName + "\"" :
                        paramVersion.Replace("#Zieldatenpfad#", sAustaucshDir).Replace("#Zieldatei#", sAustauschDateiName);

                    sParameter = paramContenPesonExportStandard + " " + inParamUserDefined + " " + paramBasicSetting;
                }
            }
            else
            {
                // Placeholders {3} and {4} receive the account range for the chosen type. For a
                // kontotyp other than Debitor or Kreditor neither branch assigns, and sParameter
                // stays empty apart from a possible -qk.
                string sParameterTemplate = "-xDEBKRED2 -b{0} -m{1} -j{2} -kv{3} -kb{4} -o\"{5}\" -f{6} -a";

                if (kontotyp == UAManagement.CAbgleich.KontoTyp.Debitor)
                {
                    sParameter = string.Format(sParameterTemplate, nDTVBerater, nMandId, nJahr.ToString(),
                              _MandantenContext.Data.DEBIVON.ToString(), _MandantenContext.Data.DEBIBIS.ToString(),
                              sAustaucshDir, sAustauschDateiName);
                }
                else if (kontotyp == UAManagement.CAbgleich.KontoTyp.Kreditor)
                {
                    sParameter = string.Format(sParameterTemplate, nDTVBerater, nMandId, nJahr.ToString(),
                              _MandantenContext.Data.KREDIVON.ToString(), _MandantenContext.Data.KREDIBIS.ToString(),
                              sAustaucshDir, sAustauschDateiName);
                }
                //wenn Kontenlänge größer als 4
                //ankündigung: wird NICH Fehlermelungsbox verwendet
                if (_MandantenContext.Data.SKTOLEN > 4)
                    sParameter = string.Format("{0} -qk", sParameter);
            }
            // Returned to the base class, which runs the program and imports the file using the
            // settings from SetImportPersonenkontenSettings.
            return sParameter;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// A non-zero DATEV_INTERN_MANDNR takes precedence, and 0 means unset. For example, an
        /// internal number of 0 with MandantNr 123 yields 123.
        /// </summary>
        private int GetKRExportMandNr()
        {
            int nMandId;

            if (_MandantenContext.Data.DATEV_INTERN_MANDNR != 0)
                nMandId = _MandantenContext.Data.DATEV_INTERN_MANDNR;
            else
                nMandId = _MandantenContext.Data.MandantNr;

            return nMandId;
        }

        #endregion
        #region Validierung der Felder

        /// <summary>
        /// Returns 1 for values 0 through 9999 and -1 otherwise. For example, 10000 and -1 are both
        /// rejected.
        /// </summary>
        public override int ValidateBUField(int bu)
        {
            //maximal 4-Stellig 
            if (bu >= 0 && bu <= 9999)
                return 1;
            else
                return -1;
        }

        #endregion
        #region creating import settings

        /// <summary>
        /// Fills the CSV settings for person-account imports. It first sets the separator, header
        /// flag and double-quote group character, then adds one range column and a list of
        /// header-to-column mappings. Two mapping sets exist because the two argument styles
        /// produce different header texts.
        /// </summary>
        protected override void SetImportPersonenkontenSettings(UACommonUD.CSVConnector.CSVImportSettings settings)
        {
            settings.SeparateChar = ";";
            settings.ExportTabHeader = true;
            settings.GroupChar = "\"";
            settings.CompleteByDefaultValues();

            // The SA column settings carry the debtor and creditor number ranges used to classify
            // imported account numbers.
            UACommonUD.CSVConnector.SAColumnSetting contenCl = new UACommonUD.CSVConnector.SAColumnSetting();
            // Fixed defaults apply only when both bounds are 0. If just one bound is zero, the
            // configured values are used as they are.
            if (_MandantenContext.Data.DEBIVON == 0 && _MandantenContext.Data.DEBIBIS == 0)
            {
                contenCl.Debitor.Von = 10000;
                contenCl.Debitor.Bis = 69999;
            }
            else
            {
                contenCl.Debitor.Von = _MandantenContext.Data.DEBIVON;
                contenCl.Debitor.Bis = _MandantenContext.Data.DEBIBIS;
            }
            if (_MandantenContext.Data.KREDIVON == 0 && _MandantenContext.Data.KREDIBIS == 0)
            {
                contenCl.Kreditor.Von = 70000;
                contenCl.Kreditor.Bis = 99999;
            }
            else
            {
                contenCl.Kreditor.Von = _MandantenContext.Data.KREDIVON;
                contenCl.Kreditor.Bis = _MandantenContext.Data.KREDIBIS;
            } 
            contenCl.SystemColumnName = "SA";
            settings.ColumnSettings.Add(contenCl);

            // Mirrors the argument-style condition in GetParametrPK, so the mapped header names
            // match the file that was requested.
            if (_bKrExport92ParamMode || _BackendMode)
            {
                // The account number is the only numeric column, with length 9. The other mapped
                // columns are text columns.
                UACommonUD.CSVConnector.ColumnSetting contenNr = new UACommonUD.CSVConnector.ColumnSetting();
                contenNr.CSVColumnName = "Konto";
                // The system column names are the same in both branches, so code reading the
                // imported table sees identical columns whichever format was read.
                contenNr.SystemColumnName = "NR";
                contenNr.SystemColumnCaption = "NR";
                contenNr.IsNumeric = true;
                contenNr.ColumnLength = 9;
                settings.ColumnSettings.Add(contenNr);

                UACommonUD.CSVConnector.ColumnSetting kto = new UACommonUD.CSVConnector.ColumnSetting();
                kto.CSVColumnName = "Kurzbezeichnung";
                kto.SystemColumnName = "BEZEICHNUNG";
                kto.SystemColumnCaption = "Bezeichnung";
                kto.IsNumeric = false;
                kto.ColumnLength = 255;
                settings.ColumnSettings.Add(kto);

                UACommonUD.CSVConnector.ColumnSetting firma = new UACommonUD.CSVConnector.ColumnSetting();
                // The named-argument export uses the long header text "Name (Adressattyp
                // Unternehmen)", whereas the short-switch export uses "Name".
                firma.CSVColumnName = "Name (Adressattyp Unternehmen)";
                firma.SystemColumnName = "FIRMENBEZ";
                firma.SystemColumnCaption = "Firma";
                firma.IsNumeric = false;
                firma.ColumnLength = 255;
                settings.ColumnSettings.Add(firma);

                UACommonUD.CSVConnector.ColumnSetting Strasse = new UACommonUD.CSVConnector.ColumnSetting();
                Strasse.CSVColumnName = "Straße";
                Strasse.SystemColumnName = "STRASSE";
                Strasse.SystemColumnCaption = "Strasse";
                Strasse.IsNumeric = false;
                Strasse.ColumnLength = 255;
                settings.ColumnSettings.Add(Strasse);

                UACommonUD.CSVConnector.ColumnSetting plz = new UACommonUD.CSVConnector.ColumnSetting();
                plz.CSVColumnName = "Postleitzahl";
                plz.SystemColumnName = "PLZ";
                plz.SystemColumnCaption = "PLZ";
                plz.IsNumeric = false;
                plz.ColumnLength = 64;
                settings.ColumnSettings.Add(plz);

                UACommonUD.CSVConnector.ColumnSetting ort = new UACommonUD.CSVConnector.ColumnSetting();
                ort.CSVColumnName = "Ort";
                ort.SystemColumnName = "ORT";
                ort.SystemColumnCaption = "Ort";
                ort.IsNumeric = false;
                ort.ColumnLength = 64;
                settings.ColumnSettings.Add(ort);

                // Customer or supplier numbers are kept as text with length 64, not as numbers.
                UACommonUD.CSVConnector.ColumnSetting kundenNr = new UACommonUD.CSVConnector.ColumnSetting();
                kundenNr.CSVColumnName = "Kunden-/Lief.-Nr.";
                kundenNr.SystemColumnName = "KUNDENNR";
                kundenNr.SystemColumnCaption = "KundenNr";
                kundenNr.IsNumeric = false;
                kundenNr.ColumnLength = 64;
                settings.ColumnSettings.Add(kundenNr);

                UACommonUD.CSVConnector.ColumnSetting bankKonto1 = new UACommonUD.CSVConnector.ColumnSetting();
                bankKonto1.CSVColumnName = "Bank-Kontonummer 1";
                bankKonto1.SystemColumnName = "BANKKONTO";
                bankKonto1.SystemColumnCaption = "Bankkonto1";
                bankKonto1.IsNumeric = false;
                bankKonto1.ColumnLength = 64;
                settings.ColumnSettings.Add(bankKonto1);

                UACommonUD.CSVConnector.ColumnSetting blz1 = new UACommonUD.CSVConnector.ColumnSetting();
                blz1.CSVColumnName = "Bankleitzahl 1";
                blz1.SystemColumnName = "BLZ";
                blz1.SystemColumnCaption = "BLZ1";
                blz1.IsNumeric = false;
                blz1.ColumnLength = 64;
                settings.ColumnSettings.Add(blz1);

                // The EU-Land column has length 4.
                UACommonUD.CSVConnector.ColumnSetting sblland = new UACommonUD.CSVConnector.ColumnSetting();
                sblland.CSVColumnName = "EU-Land";
                sblland.SystemColumnName = "EGLand";
                sblland.SystemColumnCaption = "EGLand";
                sblland.IsNumeric = false;
                sblland.ColumnLength = 4;
                settings.ColumnSettings.Add(sblland);

                UACommonUD.CSVConnector.ColumnSetting ustNr = new UACommonUD.CSVConnector.ColumnSetting();
                ustNr.CSVColumnName = "EU-UStID";
                ustNr.SystemColumnName = "U_ST_ID";
                ustNr.SystemColumnCaption = "USt-ID";
                ustNr.IsNumeric = false;
                ustNr.ColumnLength = 64;
                settings.ColumnSettings.Add(ustNr);

                UACommonUD.CSVConnector.ColumnSetting postfach = new UACommonUD.CSVConnector.ColumnSetting();
                postfach.CSVColumnName = "Postfach";
                postfach.SystemColumnName = "POSTFACH";
                postfach.SystemColumnCaption = "Postfach";
                postfach.IsNumeric = false;
                postfach.ColumnLength = 64;
                settings.ColumnSettings.Add(postfach);

                UACommonUD.CSVConnector.ColumnSetting telNr = new UACommonUD.CSVConnector.ColumnSetting();
                telNr.CSVColumnName = "Telefon";
                telNr.SystemColumnName = "TEL1";
                telNr.SystemColumnCaption = "Tel1";
                telNr.IsNumeric = false;
                telNr.ColumnLength = 255;
                settings.ColumnSettings.Add(telNr);

                UACommonUD.CSVConnector.ColumnSetting faxNr = new UACommonUD.CSVConnector.ColumnSetting();
                faxNr.CSVColumnName = "Fax";
                faxNr.SystemColumnName = "Fax";
                faxNr.SystemColumnCaption = "Fax";
                faxNr.IsNumeric = false;
                faxNr.ColumnLength = 255;
                settings.ColumnSettings.Add(faxNr);

                UACommonUD.CSVConnector.ColumnSetting e_mail = new UACommonUD.CSVConnector.ColumnSetting();
                e_mail.CSVColumnName = "E-Mail";
                e_mail.SystemColumnName = "EMAIL";
                e_mail.SystemColumnCaption = "e-Mail";
                e_mail.IsNumeric = false;
                e_mail.ColumnLength = 255;
                settings.ColumnSettings.Add(e_mail);

                UACommonUD.CSVConnector.ColumnSetting telNr2 = new UACommonUD.CSVConnector.ColumnSetting();
                // In this format the "Telefon GL" column fills TEL2. The other branch fills TEL2
                // from "Mobiltelefon".
                telNr2.CSVColumnName = "Telefon GL";
                telNr2.SystemColumnName = "TEL2";
                telNr2.SystemColumnCaption = "Tel2";
                telNr2.IsNumeric = false;
                telNr2.ColumnLength = 255;
                settings.ColumnSettings.Add(telNr2);

                // The first bank details (account, BLZ and IBAN) map to BANKKONTO, BLZ and IBAN,
                // and the second set maps to the columns ending in 2.
                UACommonUD.CSVConnector.ColumnSetting IBAN1 = new UACommonUD.CSVConnector.ColumnSetting();
                IBAN1.CSVColumnName = "IBAN-Nr. 1";
                IBAN1.SystemColumnName = "IBAN";
                IBAN1.SystemColumnCaption = "IBAN1";
                IBAN1.IsNumeric = false;
                IBAN1.ColumnLength = 64;
                settings.ColumnSettings.Add(IBAN1);


                UACommonUD.CSVConnector.ColumnSetting bk2 = new UACommonUD.CSVConnector.ColumnSetting();
                bk2.CSVColumnName = "Bank-Kontonummer 2";
                bk2.SystemColumnName = "BANKKONTO2";
                bk2.SystemColumnCaption = "BankKonto2";
                bk2.IsNumeric = false;
                bk2.ColumnLength = 255;
                settings.ColumnSettings.Add(bk2);

                UACommonUD.CSVConnector.ColumnSetting blz2 = new UACommonUD.CSVConnector.ColumnSetting();
                blz2.CSVColumnName = "Bankleitzahl 2";
                blz2.SystemColumnName = "BLZ2";
                blz2.SystemColumnCaption = "BLZ2";
                blz2.IsNumeric = false;
                blz2.ColumnLength = 64;
                settings.ColumnSettings.Add(blz2);

                UACommonUD.CSVConnector.ColumnSetting iban2 = new UACommonUD.CSVConnector.ColumnSetting();
                iban2.CSVColumnName = "IBAN-Nr. 2";
                iban2.SystemColumnName = "IBAN2";
                iban2.SystemColumnCaption = "IBAN2";
                iban2.IsNumeric = false;
                iban2.ColumnLength = 64;
                settings.ColumnSettings.Add(iban2);
            }
            else
            {
                // The short-switch export uses compact header names such as "KtoNr", "Kurzbez" and
                // "KdNr" for the same system columns.
                UACommonUD.CSVConnector.ColumnSetting kundenNr = new UACommonUD.CSVConnector.ColumnSetting();
                kundenNr.CSVColumnName = "KtoNr";
                kundenNr.SystemColumnName = "NR";
                kundenNr.SystemColumnCaption = "NR";
                kundenNr.IsNumeric = true;
                kundenNr.ColumnLength = 9;
                settings.ColumnSettings.Add(kundenNr);

                UACommonUD.CSVConnector.ColumnSetting kto = new UACommonUD.CSVConnector.ColumnSetting();
                kto.CSVColumnName = "Kurzbez";
                kto.SystemColumnName = "BEZEICHNUNG";
                kto.SystemColumnCaption = "Bezeichnung";
                kto.IsNumeric = false;
                kto.ColumnLength = 255;
                settings.ColumnSettings.Add(kto);

                UACommonUD.CSVConnector.ColumnSetting firma = new UACommonUD.CSVConnector.ColumnSetting();
                firma.CSVColumnName = "Name";
                firma.SystemColumnName = "FIRMENBEZ";
                firma.SystemColumnCaption = "Firma";
                firma.IsNumeric = false;
                firma.ColumnLength = 255;
                settings.ColumnSettings.Add(firma);

                UACommonUD.CSVConnector.ColumnSetting Strasse = new UACommonUD.CSVConnector.ColumnSetting();
                Strasse.CSVColumnName = "Strasse";
                Strasse.SystemColumnName = "STRASSE";
                Strasse.SystemColumnCaption = "Strasse";
                Strasse.IsNumeric = false;
                Strasse.ColumnLength = 255;
                settings.ColumnSettings.Add(Strasse);

                UACommonUD.CSVConnector.ColumnSetting plz = new UACommonUD.CSVConnector.ColumnSetting();
                plz.CSVColumnName = "PLZ";
                plz.SystemColumnName = "PLZ";
                plz.SystemColumnCaption = "PLZ";
                plz.IsNumeric = false;
                plz.ColumnLength = 64;
                settings.ColumnSettings.Add(plz);

                UACommonUD.CSVConnector.ColumnSetting ort = new UACommonUD.CSVConnector.ColumnSetting();
                ort.CSVColumnName = "Ort";
                ort.SystemColumnName = "ORT";
                ort.SystemColumnCaption = "Ort";
                ort.IsNumeric = false;
                ort.ColumnLength = 64;
                settings.ColumnSettings.Add(ort);

                UACommonUD.CSVConnector.ColumnSetting kdNr = new UACommonUD.CSVConnector.ColumnSetting();
                kdNr.CSVColumnName = "KdNr";
                kdNr.SystemColumnName = "KUNDENNR";
                kdNr.SystemColumnCaption = "KundenNr";
                kdNr.IsNumeric = false;
                kdNr.ColumnLength = 64;
                settings.ColumnSettings.Add(kdNr);

                UACommonUD.CSVConnector.ColumnSetting bankkonto = new UACommonUD.CSVConnector.ColumnSetting();
                bankkonto.CSVColumnName = "BankKonto1";
                bankkonto.SystemColumnName = "BANKKONTO";
                bankkonto.SystemColumnCaption = "Bankkonto1";
                bankkonto.IsNumeric = false;
                bankkonto.ColumnLength = 64;
                settings.ColumnSettings.Add(bankkonto);

                UACommonUD.CSVConnector.ColumnSetting blz = new UACommonUD.CSVConnector.ColumnSetting();
                blz.CSVColumnName = "BLZ1";
                blz.SystemColumnName = "BLZ";
                blz.SystemColumnCaption = "BLZ1";
                blz.IsNumeric = false;
                blz.ColumnLength = 64;
                settings.ColumnSettings.Add(blz);

                UACommonUD.CSVConnector.ColumnSetting sblland = new UACommonUD.CSVConnector.ColumnSetting();
                // Here the header and the system column share the name EGLand, also with length 4.
                sblland.CSVColumnName = "EGLand";
                sblland.SystemColumnName = "EGLand";
                sblland.SystemColumnCaption = "EGLand";
                sblland.IsNumeric = false;
                sblland.ColumnLength = 4;
                settings.ColumnSettings.Add(sblland);

                UACommonUD.CSVConnector.ColumnSetting ustNr = new UACommonUD.CSVConnector.ColumnSetting();
                ustNr.CSVColumnName = "EGUstID";
                ustNr.SystemColumnName = "U_ST_ID";
                ustNr.SystemColumnCaption = "USt-ID";
                ustNr.IsNumeric = false;
                ustNr.ColumnLength = 64;
                settings.ColumnSettings.Add(ustNr);

                UACommonUD.CSVConnector.ColumnSetting postfach = new UACommonUD.CSVConnector.ColumnSetting();
                postfach.CSVColumnName = "Postfach";
                postfach.SystemColumnName = "POSTFACH";
                postfach.SystemColumnCaption = "Postfach";
                postfach.IsNumeric = false;
                postfach.ColumnLength = 64;
                settings.ColumnSettings.Add(postfach);

                UACommonUD.CSVConnector.ColumnSetting telNr = new UACommonUD.CSVConnector.ColumnSetting();
                telNr.CSVColumnName = "TelNr";
                telNr.SystemColumnName = "TEL1";
                telNr.SystemColumnCaption = "Tel1";
                telNr.IsNumeric = false;
                telNr.ColumnLength = 255;
                settings.ColumnSettings.Add(telNr);

                UACommonUD.CSVConnector.ColumnSetting faxNr = new UACommonUD.CSVConnector.ColumnSetting();
                faxNr.CSVColumnName = "Fax";
                faxNr.SystemColumnName = "Fax";
                faxNr.SystemColumnCaption = "Fax";
                faxNr.IsNumeric = false;
                faxNr.ColumnLength = 255;
                settings.ColumnSettings.Add(faxNr);

                UACommonUD.CSVConnector.ColumnSetting e_mail = new UACommonUD.CSVConnector.ColumnSetting();
                e_mail.CSVColumnName = "Email";
                e_mail.SystemColumnName = "EMAIL";
                e_mail.SystemColumnCaption = "e-Mail";
                e_mail.IsNumeric = false;
                e_mail.ColumnLength = 255;
                settings.ColumnSettings.Add(e_mail);

                UACommonUD.CSVConnector.ColumnSetting telNr2 = new UACommonUD.CSVConnector.ColumnSetting();
                // "Mobiltelefon" fills TEL2 in this format, in the place "Telefon GL" has in the
                // named-argument format.
                telNr2.CSVColumnName = "Mobiltelefon";
                telNr2.SystemColumnName = "TEL2";
                telNr2.SystemColumnCaption = "Tel2";
                telNr2.IsNumeric = false;
                telNr2.ColumnLength = 255;
                settings.ColumnSettings.Add(telNr2);

                UACommonUD.CSVConnector.ColumnSetting IBAN1 = new UACommonUD.CSVConnector.ColumnSetting();
                IBAN1.CSVColumnName = "IBAN1";
                IBAN1.SystemColumnName = "IBAN";
                IBAN1.SystemColumnCaption = "IBAN1";
                IBAN1.IsNumeric = false;
                IBAN1.ColumnLength = 64;
                settings.ColumnSettings.Add(IBAN1);

                UACommonUD.CSVConnector.ColumnSetting bk2 = new UACommonUD.CSVConnector.ColumnSetting();
                bk2.CSVColumnName = "BankKonto2";
                bk2.SystemColumnName = "BANKKONTO2";
                bk2.SystemColumnCaption = "BankKonto2";
                bk2.IsNumeric = false;
                bk2.ColumnLength = 255;
                settings.ColumnSettings.Add(bk2);

                UACommonUD.CSVConnector.ColumnSetting blz2 = new UACommonUD.CSVConnector.ColumnSetting();
                blz2.CSVColumnName = "BLZ2";
                blz2.SystemColumnName = "BLZ2";
                blz2.SystemColumnCaption = "BLZ2";
                blz2.IsNumeric = false;
                blz2.ColumnLength = 64;
                settings.ColumnSettings.Add(blz2);

                // Last mapping added; after this, settings.ColumnSettings holds the SA range
                // column plus all the header mappings.
                UACommonUD.CSVConnector.ColumnSetting iban2 = new UACommonUD.CSVConnector.ColumnSetting();
                iban2.CSVColumnName = "IBAN2";
                iban2.SystemColumnName = "IBAN2";
                iban2.SystemColumnCaption = "IBAN2";
                iban2.IsNumeric = false;
                iban2.ColumnLength = 64;
                settings.ColumnSettings.Add(iban2);
            }


        }
        #endregion
    }
}
