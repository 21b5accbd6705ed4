/*
 * Imports DATEV document exports into the archive, one archived document per subdirectory of a
 * source directory, and builds a text report of the run. ImportDatevDokumente reads each
 * subdirectory's index.txt of key==value lines and makes sure a base folder, the client (Mandant)
 * record, the client context and the client's archive folder exist. It then adds new register,
 * year and month values to the CMB_ lookup tables, collects the numbered page files and hands
 * files and metadata to AddUADocFile2Arc. AddUADocFile2Arc builds a UADocument, saves its index,
 * copies each file into a temporary working folder, optionally runs OCR per page and calls
 * ArchiveNewDocument. The lookup caches and the _MandantContext field carry state from one
 * subdirectory to the next within a call. IsZUGFeRD checks a file for ZUGFeRD data, using an
 * external extractor when one is configured.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Dralalio.Common;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Fibu;
using System.Linq;
using Dralalio.Context;
using System.Security.AccessControl;
using System.Security.Principal;
using common_cs;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinEditors;
using System.Runtime.CompilerServices;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using Dralalio.DB;
using Mandant = UAManagement.Fibu.Mandant;

namespace Dralalio.Common
{
    public partial class Archive :  CapContext, SDKArchiveClient
    {
        #region Datev Import
        /// <summary>
        /// Imports every immediate subdirectory of sSourceDir as one document; files lying directly
        /// in sSourceDir are not read. Report lists the user, the source directory, and a success
        /// or error line for each subdirectory. Status turns false only when a subdirectory fails
        /// inside the per-directory try; a missing source directory or an exception outside that
        /// loop only adds a line to Report.
        /// </summary>
        internal DatevImportResult ImportDatevDokumente(string sSourceDir, bool bAutoOCR)
        {
            DatevImportResult oResult = new DatevImportResult() { Status = true };

            var sbResult = new System.Text.StringBuilder();
            // The report always starts with the user and the source directory; a null UserContext
            // is written as "Unbekannt" and a null directory as an empty string.
            sbResult.AppendLine("User: " + (UserContext == null ? "Unbekannt" : UserContext.Data.UsrInfo.CombinedUserString ?? "") + " ImportDir: " + (sSourceDir ?? ""));

            // Caches of the ENTRY values already stored in the three CMB_ lookup tables. Each is
            // filled from the database the first time it is needed while still empty and is kept
            // for all later subdirectories of this call, so each table is normally read once per
            // import.
            List<string> arrExitingRegBez = new List<string>();
            List<string> arrExitingYear = new List<string>();
            List<string> arrExitingYMon = new List<string>();

            // These five names are the fields created on a new base folder, the keys of the first
            // five metadata entries, and the source of the lookup table names: the name is
            // upper-cased and every character outside A-Z and 0-9 becomes "_", so "DTV_Jahr" gives
            // "CMB_DTV_JAHR".
            string sDTV_Register_Type = "DTV_Register",
                   sDTV_Desc = "DTV_Beschreibung",
                   sDTV_Keywords = "DTV_Stichworte",
                   sDTV_Year = "DTV_Jahr",
                   sDTV_Month = "DTV_Monat";

            try
            {
                if (Directory.Exists(sSourceDir))
                {
                    var arrzDir = Directory.GetDirectories(sSourceDir);
                    foreach (string sDir in arrzDir)
                    {
                        // Prefix for this directory's error line in the report if anything below
                        // throws.
                        string sErrorDescription = "Beleg aus dem Verzeichnis " + sDir;
                        // Every failure for this directory ends in the catch below, which marks
                        // the result as failed and lets the loop go on with the next directory.
                        try
                        {
                            string sIndexFile = Path.Combine(sDir, "index.txt");

                            if (File.Exists(sIndexFile))
                            {
                                var oIndex = new Dictionary<string, string>();

                                using (var sr = new StreamReader(sIndexFile))
                                {
                                    String line;
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        // Every raw index line is echoed to the console, including
                                        // lines that are skipped below.
                                        Console.WriteLine(line);
                                        // The split limit of 2 cuts only at the first "==", so
                                        // "BETREFF==a==b" gives key "BETREFF" and value "a==b".
                                        // Lines without "==" produce one part and are dropped.
                                        // Only the value is trimmed; the key keeps any surrounding
                                        // spaces.
                                        var sLinePair = line.Split(new string[] { "==" }, 2, StringSplitOptions.None);
                                        // beim DATEV sind Einträge Case-sensitiv. man kann VJ und vj haben. Wegen Dictionary im einfachheit halber nehme ich nur den ersten Eintrag auf.
                                        if (sLinePair.Length == 2 && !oIndex.ContainsKey(sLinePair[0]))
                                            oIndex.Add(sLinePair[0], sLinePair[1].Trim());
                                    }
                                }

                                if (oIndex.ContainsKey("VJ") && !string.IsNullOrEmpty(oIndex["VJ"]))
                                {
                                    // Trailing semicolons are stripped from the year, e.g. "X;;"
                                    // becomes "X", so the value stored in the lookup table and the
                                    // index has no separator at the end.
                                    oIndex["VJ"] = oIndex["VJ"].TrimEnd(';');
                                }

                                // An empty index.txt, or one without any "==" line, fails the
                                // directory before any database work.
                                if (oIndex.Count == 0)
                                    throw new Exception("Es konnten keine Index-Daten ausgelesen werden. ");

                                // The hash computed below is used twice: as the last segment of
                                // the base folder ARO and as the last segment of the client folder
                                // ARO built later.
                                string sAROOrdnerHash = "";

                                // Sicherstellen, das der Basisordner existiert 
                                if (oIndex.ContainsKey("ARP_ORDNER_BEZ") && !string.IsNullOrEmpty(oIndex["ARP_ORDNER_BEZ"]))
                                {
									// This connection is used only to check or create the base
									// folder and is closed before the client handling, which opens
									// its own connection.
									using (OdbcConnection conn = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD))
									{
										conn.Open();
                                        var sOrdnerBez = oIndex["ARP_ORDNER_BEZ"];
                                        sAROOrdnerHash = CManageInfo.BuildID(sOrdnerBez);
										string sARO = $"MANDANTEN:BASISREGAL:{sAROOrdnerHash}";
                                        // The base folder is looked up under
                                        // "MANDANTEN:BASISREGAL:" plus the hash of ARP_ORDNER_BEZ;
                                        // when it is missing it is created with the five DTV
                                        // fields placed one below another on the form.
                                        var oR = Ordner.GetById(sARO, conn, false, false, false, false);
                                        if (oR == null)
                                        {
                                            string sErorMessage = $"Basisordner {sOrdnerBez} konnte nicht angelegt werden.";
                                            OrdnerInfo oNewFolder = new OrdnerInfo()
                                            {
                                                Name = sOrdnerBez,
                                                Id = "MANDANTEN:BASISREGAL:" + sAROOrdnerHash,
                                                ANAME = "MANDANTEN",
                                                RNAME = "BASISREGAL",
                                                ONAME = sAROOrdnerHash,
                                                Felder = new FeldInfo[] {
                                                new FeldInfo( ) { ARO = sARO, Name =sDTV_Register_Type, XA = 10, YA = 20, XE = 255, YE = 40, ART = 9 },
                                                new FeldInfo( ) { ARO = sARO, Name =sDTV_Desc, XA = 10, YA = 60, XE = 255, YE = 100, ART = 11 },
                                                new FeldInfo( ) { ARO = sARO, Name =sDTV_Keywords, XA = 10, YA = 120, XE = 255, YE = 160, ART = 11 },
                                                new FeldInfo( ) { ARO = sARO, Name =sDTV_Year, XA = 10, YA = 180, XE = 255, YE = 200, ART = 9 },
                                                new FeldInfo( ) { ARO = sARO, Name =sDTV_Month, XA = 10, YA = 220, XE = 255, YE = 240, ART = 9 }
                                            }
                                            };

                                            // If creation fails, the folder's own error text, when
                                            // there is one, is appended on a new line to the
                                            // generic message before the directory is failed.
                                            if (!Ordner.Create(oNewFolder, conn, this.SystemContext.Data.DBContext.DbType, this.SystemContext.Data.Fibu, true, true, true))
                                            {
                                                string sOErrorMsgForUser = oNewFolder != null && oNewFolder.Error != null ? Environment.NewLine + oNewFolder.Error.ErrorMsg : "";
                                                throw new Exception(sErorMessage + sOErrorMsgForUser);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A missing or empty ARP_ORDNER_BEZ fails the directory before
                                    // any client record is read or created.
                                    throw new Exception("Es könnte kein Mandantenorner bestimmt werden.");
                                }

                                // Kanzlei and Betrieb number are fixed at 0 for the whole import;
                                // only the client number comes from the index, and the Fibu value
                                // comes from the system context.
                                int nMandantNr, nFibu = (int)this.SystemContext.Data.Fibu, nKanzlei = 0, nBetriebNr = 0;
                                // MANDANT_NR must exist and parse as an int, and -1 is rejected
                                // next; any other int, including 0 or negative numbers other than
                                // -1, is accepted.
                                if (!oIndex.ContainsKey("MANDANT_NR") || !int.TryParse(oIndex["MANDANT_NR"], out nMandantNr))
                                {
                                    throw new Exception("Mandantennummer konnte nicht bestimmt werden.");
                                }

                                if (nMandantNr == -1)
                                {
                                    throw new Exception("Unzulässige Mandantennummer -1 für den Belegimport.");
                                }

                                using (OdbcConnection connDB = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD))
                                {
                                    connDB.Open();
                                    // When no client with this number exists, one is created, so
                                    // an index with a new number adds that client to the database.
                                    var oMInfo = Mandant.GetById(nMandantNr, nKanzlei, nFibu, connDB);

                                    if (oMInfo == null)
                                    {
                                        sbResult.AppendLine($"Es existiert kein Mandant mit dem Nummer {nMandantNr}.");
                                        string sMName = oIndex.ContainsKey("MANDANT_BEZ") ? oIndex["MANDANT_BEZ"] : $"Datevmanndant {nMandantNr}";
                                        // The new client gets a description only when MANDANT_BEZ
                                        // is present and non-empty; otherwise a note is written to
                                        // the report and the import of this directory goes on
                                        // without one.
                                        var oM2 = Mandant.Create(nMandantNr, nKanzlei, nFibu, this.SystemContext.Data.VALLERA, connDB, -1);

                                        if (oIndex.ContainsKey("MANDANT_BEZ") && !string.IsNullOrEmpty(oIndex["MANDANT_BEZ"]))
                                        {
                                            oM2.BESCHR = oIndex["MANDANT_BEZ"];
                                            if (!Mandant.Update(ref oM2, connDB))
                                            {
                                                throw new Exception("Fehler beim Hinzufügen der Mandanteninformationen.");
                                            }
                                        }
                                        else
                                        {
                                            sbResult.AppendLine($"Die Mandantbezeichnung für Mandant (Nr.:{nMandantNr}) wurde nicht übergeben oder leer.");
                                        }

                                        // With the automatic assignment option on, the new client
                                        // is read back and assigned to the user "SU"; the KI flag
                                        // is set only when that assignment returned true and the
                                        // second option is also on.
                                        if (this.SystemContext.Data.AutoAddNewMandantToSU_Enabled)
                                        {
                                            var oNewMandantRes = Mandant.GetById(nMandantNr, nKanzlei, (int)this.SystemContext.Data.Fibu, connDB);
                                            if (oNewMandantRes != null)
                                            {
                                                if (BoolResult.ToBool(User.AddMandant("SU", nMandantNr, nKanzlei, (int)this.SystemContext.Data.Fibu, connDB)))
                                                {
                                                    if (this.SystemContext.Data.AutoKIFlagForNewMandantBySU_Enabled)
                                                    {
                                                        Mandant.SetKIEnabledForMandantBySUUser(nMandantNr, nKanzlei, (int)this.SystemContext.Data.Fibu, true, connDB);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The shared context is rebuilt only when it is missing or
                                    // points to a different client, Kanzlei or Betrieb number, so
                                    // consecutive directories for the same client reuse the
                                    // context built for the first one.
                                    if (_MandantContext == null || _MandantContext.Data.MandantNr != nMandantNr || _MandantContext.Data.Kanzlei != nKanzlei || _MandantContext.Data.GlbBetriebNr != nBetriebNr)
                                    {
                                        if (_MandantContext == null) _MandantContext = new CMandantContext();

                                        var sError = $"Das Objekt MandantContext (MNr:{nMandantNr} KNr:{nKanzlei} BNr:{nBetriebNr}) konnte nicht initialisiert werden.";
                                        // Both a false return and an exception thrown while
                                        // building end in one exception with the same message; in
                                        // the second case the inner exception text is appended.
                                        try
                                        {
                                            if (!_MandantContext.BuildDataContext(this._SystemContext, this._UserContext, nMandantNr, nKanzlei, nBetriebNr))
                                            {
                                                throw new Exception(sError);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new Exception(sError + Environment.NewLine + ex.ToString());
                                        }
                                    }


                                    // The client folder ARO is "MANDANTEN:" plus the client number
                                    // padded to eight digits plus ":" plus the base folder hash,
                                    // e.g. client 4711 gives "MANDANTEN:00004711:" followed by the
                                    // hash.
                                    string sAroFolder2Add = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":" + sAROOrdnerHash;

                                    var oFolderChk = Ordner.GetById(sAroFolder2Add, connDB, false, false, false, false);

                                    if (oFolderChk == null)
                                    {
                                        // Since nKanzlei is always 0 here, the expression nKanzlei
                                        // > 0 ? -1 : nKanzlei passes 0. A non-null CManageError
                                        // means the folder could not be created, which fails the
                                        // directory.
                                        CManageError oer = MandFolderSync.CreateMandantenFolder(nMandantNr, nKanzlei > 0 ? -1 : nKanzlei, this.SystemContext.Data.Fibu, this.SystemContext.Data.DBContext.DbType, connDB);
                                        if (oer != null)
                                        {
                                            throw new Exception("Der Archiv-Ordner für Mandant '" + nMandantNr.ToString() + "' konnte nicht angelegt werden!" + "\n\n" +
                                                "Fehler: " + oer.ErrorMsg);
                                        }
                                    }

                                    // Metadata for the document: the five DTV fields first, then
                                    // every raw index pair.
                                    var arrMInfo = new List<StringKeyValuePaarInfo>();

                                    //// Registerofld
                                    arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = sDTV_Register_Type, DicValue = oIndex["ARP_REGISTER_BEZ"] });
                                    // The keys ARP_REGISTER_BEZ, BETREFF, BEMERKUNG, VJ and VM are
                                    // read with the indexer, so an index.txt without any one of
                                    // them throws and fails the directory. An empty register value
                                    // is still stored as metadata but is not added to the lookup
                                    // table.
                                    if (!string.IsNullOrEmpty(oIndex["ARP_REGISTER_BEZ"]))
                                    {
                                        if (arrExitingRegBez.Count == 0)
                                        {
                                            // The table is read only while the cache is still
                                            // empty; an empty table is therefore read again for
                                            // the next directory until a value has been inserted.
                                            using (var sqlCmd = new OdbcCommand("select * from CMB_" + Regex.Replace(sDTV_Register_Type.ToUpper(), "[^A-Z0-9]", "_"), connDB))
                                            {
                                                using (var sqlRdr = sqlCmd.ExecuteReader())
                                                {
                                                    while (sqlRdr.Read())
                                                    {
                                                        if (!arrExitingRegBez.Contains(sqlRdr["ENTRY"].ToString()))
                                                            arrExitingRegBez.Add(sqlRdr["ENTRY"].ToString());
                                                    }
                                                }
                                            }
                                        }

                                        if (!arrExitingRegBez.Contains(oIndex["ARP_REGISTER_BEZ"]))
                                        {
                                            // The value goes in through the positional "?"
                                            // placeholder of the ODBC command; the table name is
                                            // built only from the constant field name.
                                            using (var sqlCmdI = new OdbcCommand("insert into CMB_" + Regex.Replace(sDTV_Register_Type.ToUpper(), "[^A-Z0-9]", "_") + " (ENTRY) values (?)", connDB))
                                            {
                                                sqlCmdI.Parameters.AddWithValue("", oIndex["ARP_REGISTER_BEZ"]);
                                                sqlCmdI.ExecuteNonQuery();
                                            }
                                            // Adding the value to the cache keeps later
                                            // directories with the same register from inserting it
                                            // again.
                                            arrExitingRegBez.Add(oIndex["ARP_REGISTER_BEZ"]);
                                        }
                                    }

                                    //// Beschreibung
                                    arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = sDTV_Desc, DicValue = oIndex["BETREFF"] });
                                    arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = sDTV_Keywords, DicValue = oIndex["BEMERKUNG"] });

                                    // VJ
                                    arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = sDTV_Year, DicValue = oIndex["VJ"] });
                                    // Same pattern as for the register: a non-empty year missing
                                    // from the cache is inserted into the year lookup table and
                                    // added to the cache.
                                    if (!string.IsNullOrEmpty(oIndex["VJ"]))
                                    {
                                        if (arrExitingYear.Count == 0)
                                        {
                                            using (var sqlCmd = new OdbcCommand("select * from CMB_" + Regex.Replace(sDTV_Year.ToUpper(), "[^A-Z0-9]", "_"), connDB))
                                            {
                                                using (var sqlRdr = sqlCmd.ExecuteReader())
                                                {
                                                    while (sqlRdr.Read())
                                                    {
                                                        if (!arrExitingYear.Contains(sqlRdr["ENTRY"].ToString()))
                                                            arrExitingYear.Add(sqlRdr["ENTRY"].ToString());
                                                    }
                                                }
                                            }
                                        }

                                        if (!arrExitingYear.Contains(oIndex["VJ"]))
                                        {
                                            using (var sqlCmdI = new OdbcCommand("insert into CMB_" + Regex.Replace(sDTV_Year.ToUpper(), "[^A-Z0-9]", "_") + " (ENTRY) values (?)", connDB))
                                            {
                                                sqlCmdI.Parameters.AddWithValue("", oIndex["VJ"]);
                                                sqlCmdI.ExecuteNonQuery();
                                            }
                                            arrExitingYear.Add(oIndex["VJ"]);
                                        }
                                    }

                                    // VM
                                    arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = sDTV_Month, DicValue = oIndex["VM"] });
                                    // Same pattern again for the month lookup table and its cache.
                                    if (!string.IsNullOrEmpty(oIndex["VM"]))
                                    {
                                        if (arrExitingYMon.Count == 0)
                                        {
                                            using (var sqlCmd = new OdbcCommand("select * from CMB_" + Regex.Replace(sDTV_Month.ToUpper(), "[^A-Z0-9]", "_"), connDB))
                                            {
                                                using (var sqlRdr = sqlCmd.ExecuteReader())
                                                {
                                                    while (sqlRdr.Read())
                                                    {
                                                        if (!arrExitingYMon.Contains(sqlRdr["ENTRY"].ToString()))
                                                            arrExitingYMon.Add(sqlRdr["ENTRY"].ToString());
                                                    }
                                                }
                                            }
                                        }

                                        if (!arrExitingYMon.Contains(oIndex["VM"]))
                                        {
                                            using (var sqlCmdI = new OdbcCommand("insert into CMB_" + Regex.Replace(sDTV_Month.ToUpper(), "[^A-Z0-9]", "_") + " (ENTRY) values (?)", connDB))
                                            {
                                                sqlCmdI.Parameters.AddWithValue("", oIndex["VM"]);
                                                sqlCmdI.ExecuteNonQuery();
                                            }
                                            arrExitingYMon.Add(oIndex["VM"]);
                                        }
                                    }

                                    // All index pairs, including those already mapped above, are
                                    // appended as further index fields under their original keys.
                                    foreach (var kpi in oIndex)
                                    {
                                        arrMInfo.Add(new StringKeyValuePaarInfo() { DicKey = kpi.Key, DicValue = kpi.Value });
                                    }

                                    var arrFiles2Add = new List<string>();

                                    // Page files are found by a running six-digit prefix: c=1
                                    // looks for "000001_*", c=2 for "000002_*", and so on. The
                                    // loop stops at the first number with no match, so with
                                    // 000001_a, 000002_b and 000004_c only the first two are
                                    // taken. The collection order is the counter order.
                                    for (int c = 1; c < 1000000; c++)
                                    {
                                        string sFileName2Search = c.ToString("000000") + "_*";
                                        try
                                        {
                                            var arrFiles = Directory.GetFiles(sDir, sFileName2Search);
                                            if (arrFiles.Length == 0)
                                            {
                                                // Ende
                                                break;
                                            }
                                            else
                                            {
                                                // Exactly one file per number is allowed; two files
                                                // sharing a prefix throw, and the catch below turns
                                                // that into the directory error.
                                                if (arrFiles.Length == 1) arrFiles2Add.Add(arrFiles[0]);
                                                else throw new Exception("Es wurde unerwartete Nummerierung der Dokumenten festgestellt.");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any error in the search, including the numbering
                                            // error above, is rethrown with the directory name and
                                            // the inner exception text.
                                            throw new Exception("Im Verzeichniss " + sDir + " konnten keine Dokumente lokalisiert werden. " + Environment.NewLine + ex.ToString());
                                        }
                                    }

                                    if (arrFiles2Add.Count > 0)
                                    {
                                        string sErrorMessage = "";
                                        // Success needs both a returned document and an empty
                                        // error message; either failing fails this directory with
                                        // the returned message.
                                        var oNewDoc = AddUADocFile2Arc(arrFiles2Add.ToArray(), arrMInfo.ToArray(), sAroFolder2Add, bAutoOCR, out sErrorMessage);
                                        if (oNewDoc != null && string.IsNullOrEmpty(sErrorMessage))
                                        {
                                            // The report line records the DocUID of the new
                                            // document's index.
                                            sbResult.AppendLine("Der Beleg wurde Archiviert UID_THIS:" + oNewDoc.GetDocIndex().DocUID);
                                        }
                                        else
                                        {
                                            throw new Exception("Der Dokument konnte nicht archiviert werden. (Fehler: " + sErrorMessage + ")");
                                        }
                                    }
                                    else
                                    {
                                        // A directory with an index.txt but no file starting with
                                        // "000001_" fails here.
                                        throw new Exception("Das Verzeichnis enthält keine archivierbaren Dateien.");
                                    }
                                }
                            }
                            else
                                throw new Exception("Datei index.txt wurde nicht gefunden.");
                        }
                        catch (Exception xxDm)
                        {
                            // A failed directory only sets Status to false and adds its error to
                            // the report; the loop goes on with the next directory.
                            oResult.Status = false;
                            sbResult.AppendLine(sErrorDescription + "  konnte nicht importiert werden. " + Environment.NewLine + xxDm.ToString());
                        }
                    }
                }
                else
                    sbResult.AppendLine("Importverzeichnis " + sSourceDir + " existiert nicht oder nicht erreichbar.");
            }
            catch (Exception ex)
            {
                // This catches errors outside the per-directory handling, such as listing the
                // subdirectories; Status is not changed here.
                sbResult.AppendLine(ex.ToString());
            }

            oResult.Report = sbResult.ToString();

            return oResult;
        }
        #endregion

        #region SDK
        /// <summary>
        /// Beschreibt einen UA-Dokumenten in einen UA-Archiv. 
        /// </summary>
        /// <param name="sarrFileNames">Dateien die in ein UA-Dokument integriert 
        /// werden sollen. Jede Datei wird als Seite hinzugefügt.</param>
        /// <param name="arrNewDocIndex">Die Indexfeldinformationen, die den Dokumeint für die Ablage
        /// im UA klassifizieren und später wieder finden lassen.</param>
        /// <param name="sZielAro">Ausgewählte Rahmen</param>
        /// <param name="bAutoOcr">Wenn gesetzt, wird für jede Seite eine Texterkennung durchgeführt.</param>
        /// <param name="sErrorMessage">Beim Auftreten einer Ausnahmen oder funktionalen Fehlers wird dieser Parameter 
        /// init einer nützliche Beschreibung gefüllt.</param>
        /// <returns>Gibt null zurück wenn etwas nicht geklappt hat. <paramref name="sErrorMessage"/> enthält dann die Fehlerbeschreibung.
        /// Gibt sonst das archivierte UA-Dokument mit Seiteninformationen zurück. 
        /// </returns>
        public UADocument AddUADocFile2Arc(string[] sarrFileNames, StringKeyValuePaarInfo[] arrNewDocIndex, string sZielAro, bool bAutoOcr, out string sErrorMessage)
        {
            // The out parameter starts as null, and every failure path below returns null with a
            // message in it.
            sErrorMessage = null;
            UADocument oRes = new UADocument();
            UADocIndex oNewDocIndex = oRes
                            .GetDocIndex();

            try
            {
                if (arrNewDocIndex != null)
                {
                    foreach (var otmp in arrNewDocIndex)
                    {
                        // The caller's index pairs are set in the order given, before SYS_ARO is
                        // set.
                        oNewDocIndex.SetIndexField(otmp.DicKey, otmp.DicValue);
                    }

                }

                // A null, empty or whitespace-only target ARO is rejected before the index is
                // saved or any file is copied.
                if (!string.IsNullOrWhiteSpace(sZielAro))
                {
                    oNewDocIndex.SetIndexField("SYS_ARO", sZielAro);
                }
                else
                {
                    sErrorMessage = "Es wurde kein ARO übergeben.";
                    return null;
                }

                // The index is saved to the database before the page files are copied and before
                // the document is archived.
                oNewDocIndex.SaveToDB(this._SystemContext);

                // A new unique path under the user's DEF_TMP directory is the working folder for
                // this one document.
                var sFolder4WF = common_cs.CHelpers.CreateUniquePath(this._UserContext.Data.DEF_TMP);

                try
                {
                    // erzeuge TEMP Ordner für das neue Dokument
                    var oFolder4WFInfo = Directory.CreateDirectory(sFolder4WF);
                    // Three subfolders: "vt" is passed to OCR as the page info folder, "_ocrin"
                    // receives the copied source files, and "_ocrout" receives the OCR text files.
                    var sPageInfoPath = Path.Combine(oFolder4WFInfo.FullName, "vt");
                    var sOCRInPath = Path.Combine(oFolder4WFInfo.FullName, "_ocrin");
                    var sOCROutPath = Path.Combine(oFolder4WFInfo.FullName, "_ocrout");

                    var oPageInfoPathInfo = Directory.CreateDirectory(sPageInfoPath);
                    var oOCRInPathInfo = Directory.CreateDirectory(sOCRInPath);
                    var oOCROutPathInfo = Directory.CreateDirectory(sOCROutPath);

                    foreach (var sFileName in sarrFileNames)
                    {
                        string sDestFileName = String.Empty;
                        // Only the file name of the source is passed on; the copy's name in
                        // "_ocrin" comes from FindUniqueFileNameInDestination.
                        sDestFileName = Path.Combine(oOCRInPathInfo.FullName, FindUniqueFileNameInDestination(Path.GetFileName(sFileName)));

                        // The source file is copied with overwrite allowed and stays where it is;
                        // the page is built from the copy.
                        File.Copy(sFileName, sDestFileName, true);


                        var oSourceFileInfo = new FileInfo(sDestFileName);

                        // OCR runs only when requested and when both the page info folder and the
                        // copied file exist; otherwise the page is added without text.
                        if (bAutoOcr && oPageInfoPathInfo.Exists && oSourceFileInfo.Exists)
                        {
                            // The OCR output gets a new GUID in "N" format, 32 hex digits without
                            // dashes, as its file name, so each page's text file has its own name.
                            string sDestFile = Path.Combine(oOCROutPathInfo.FullName, Guid.NewGuid().ToString("N") + ".txt");

                            OCR.DoOCR(this._SystemContext.Data.OcrMode, oSourceFileInfo.FullName, sDestFile, oPageInfoPathInfo.FullName, (FileInfo)null, (string)null, (string)null);

                            var oDestFile = new FileInfo(sDestFile);
                            // OCR counts as successful only when its output file exists
                            // afterwards; a missing file stops the whole document.
                            if (oDestFile == null || !oDestFile.Exists)
                            {
                                sErrorMessage = "Fehler beim Erstellen des Page-Objekts.";
                                return null;
                            }

                            // The page is added together with its OCR text file; a false return
                            // stops the document.
                            if (!oRes.AddPage(oSourceFileInfo.FullName, oDestFile.FullName, null, null, null))
                            {
                                sErrorMessage = "Fehler beim Hinzufügen des Page-Objekts.";
                                return null;
                            }
                        }
                        else
                        {
                            // Without OCR the page is added from the copied file only.
                            if (!oRes.AddPage(oSourceFileInfo.FullName, null, null, null, null))
                            {
                                sErrorMessage = "Fehler beim Hinzufügen des Page-Objekts.";
                                return null;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any exception while creating the folders, copying files, running OCR or
                    // adding pages is returned as a message with the exception text instead of
                    // being thrown.
                    sErrorMessage = "Fehler beim Erstellen des Page-Objekts:\n\n" + ex.ToString();
                    return null;
                }

                // Only after all pages were added is the document handed to ArchiveNewDocument,
                // whose result decides success.
                var eRes = this.ArchiveNewDocument(oRes);

                if (eRes != ArchiveNewDocumentResult.OK)
                {
                    // NO_WRITE_ACCESS gets an explanatory message about the target structure or
                    // permissions; any other non-OK result is reported by its enum name.
                    if (eRes == ArchiveNewDocumentResult.NO_WRITE_ACCESS)
                    {
                        sErrorMessage = "Das Dokument konnte nicht archiviert werden. Entweder ist die übergebene Archivstruktur nicht vorhanden oder der Benutzer hat keine Berechtigungen, die übergebene Archivstruktur zu verwenden.";
                    }
                    else
                    {
                        sErrorMessage = "Fehler beim Archivieren des Dokuments: " + eRes.ToString();
                    }

                    return null;
                }

                // Reset again so a successful call always leaves the out parameter null.
                sErrorMessage = null;

                return oRes;
            }
            catch (Exception ex)
            {
                // Errors outside the file stage, for example while setting index fields or saving
                // the index, are also returned as a message instead of thrown.
                sErrorMessage = "Unerwarteter Fehler beim Archivieren des UA-Dokuments:\n\n" + ex.ToString();
                return null;
            }
        }

        /// <summary>
        /// Uses the configured external ZUGFeRD extractor with the configured timeout when its path
        /// is set and the file exists; otherwise it calls the overload without an extractor. The
        /// message from either check is not returned.
        /// </summary>
        private bool IsZUGFeRD(string sFile)
        {
            var res = false;
            var sExtractor = SystemContext.Data.DirectoryContext.Exe.ZUGFERDEXTRACTOR;
            var msg = "";

            if (!string.IsNullOrEmpty(sExtractor) && File.Exists(sExtractor))
            {
                res = UACommonUD.CZUGFerd.IsZUGFerd(sFile, sExtractor, SystemContext.Data.ZUGFeRD_Extractor_Timeout, out msg);
            }
            else
            {
                res = UACommonUD.CZUGFerd.IsZUGFerd(sFile, out msg);
            }

            return res;
        }
        #endregion
    }

}
