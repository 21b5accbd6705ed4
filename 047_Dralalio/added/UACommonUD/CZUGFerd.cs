// CZUGFerd: ZUGFeRD/Factur-X detection in PDF files and the database access for the account-assignment
// suggestions of e-invoices. The source uses it but does not declare it; written from its callers
// (CStack.AddFiles.cs, Archive.DatevImport.cs, DlgOpenZugferd, CCapUDDocument.AnalyseUD.cs, XRechnungIdxExtractorBase, ZUGFeRDManager,
// DlgAddZUGFeRDSetting).
// The built-in check reads the PDF itself: an e-invoice PDF (PDF/A-3) carries the invoice XML as an
// embedded file stream (/Type /EmbeddedFile); the streams are read (Flate-decoded where needed) and the
// first one whose root is a UN/CEFACT cross-industry invoice is the invoice XML.
// The suggestions are stored per mandant key (MANDNR, KANZLEI, BETRIEBNR, FIBU): which suggestion
// fields are used in SYS_ZUGFERD_FIELD_SETTINGS, the suggestions per tax type, tax category and VAT
// rate in SYS_ZUGFERD_SETTINGS (table names from the schema update steps of L1; see db/schema.sql).
// Accounts are looked up in LIEFERANTEN (SA 2 = creditor, SA 1 = debitor), the mandant in MANDANTEN.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using Dralalio.Context;
using Dralalio.UACommon;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;

namespace Dralalio.UACommonUD
{
    public static class CZUGFerd
    {
        private const string FIELD_TABLE = "SYS_ZUGFERD_FIELD_SETTINGS";
        private const string SETTINGS_TABLE = "SYS_ZUGFERD_SETTINGS";

        #region Detection

        /// <summary>
        /// True when the PDF carries a ZUGFeRD/Factur-X/XRechnung invoice XML. sOutput is then the XML,
        /// else the reason why the file is no such invoice.
        /// </summary>
        public static bool IsZUGFerd(string sFile, out string sOutput)
        {
            sOutput = "";
            try
            {
                if (!File.Exists(sFile))
                {
                    sOutput = string.Format("Die Datei '{0}' existiert nicht.", sFile);
                    return false;
                }
                string sXml = GetEmbeddedInvoiceXml(File.ReadAllBytes(sFile));
                if (sXml == null)
                {
                    sOutput = string.Format("Die Datei '{0}' enthält keine ZUGFeRD-Rechnung.", Path.GetFileName(sFile));
                    return false;
                }
                sOutput = sXml;
                return true;
            }
            catch (Exception ex)
            {
                sOutput = string.Format("Die Datei '{0}' konnte nicht geprüft werden: {1}", Path.GetFileName(sFile), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The same check by the configured external extractor: it is started with the file as its
        /// argument and writes the invoice XML to its standard output; nTimeout is in seconds.
        /// </summary>
        public static bool IsZUGFerd(string sFile, string sExtractor, int nTimeout, out string sOutput)
        {
            sOutput = "";
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(sExtractor, "\"" + sFile + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = Encoding.UTF8
                };
                using (Process p = Process.Start(psi))
                {
                    var outTask = p.StandardOutput.ReadToEndAsync();
                    var errTask = p.StandardError.ReadToEndAsync();
                    if (!p.WaitForExit(Math.Max(1, nTimeout) * 1000))
                    {
                        try { p.Kill(); } catch (Exception) { }
                        sOutput = string.Format("Der ZUGFeRD-Extraktor hat die Datei '{0}' nicht innerhalb von {1} Sekunden geprüft.", Path.GetFileName(sFile), nTimeout);
                        return false;
                    }
                    string sOut = outTask.Result;
                    if (p.ExitCode == 0 && GetVersionFromXml(sOut) > 0)
                    {
                        sOutput = sOut;
                        return true;
                    }
                    sOutput = string.IsNullOrWhiteSpace(errTask.Result)
                        ? string.Format("Die Datei '{0}' enthält keine ZUGFeRD-Rechnung.", Path.GetFileName(sFile))
                        : errTask.Result.Trim();
                    return false;
                }
            }
            catch (Exception ex)
            {
                sOutput = string.Format("Der ZUGFeRD-Extraktor konnte nicht ausgeführt werden: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The kind of e-invoice the root element is: 1 ZUGFeRD 1.0 (CrossIndustryDocument), 2 ZUGFeRD 2.0,
        /// 3 Factur-X/ZUGFeRD 2.x below EN 16931 (MINIMUM, BASIC WL), 4 EN 16931 profiles (BASIC, EN 16931,
        /// EXTENDED), 5 XRechnung (CII); -1 for anything else.
        /// </summary>
        public static int GetVersionFromRootNode(XmlNode root)
        {
            if (root == null)
                return -1;
            if (root.LocalName == "CrossIndustryDocument")
                return 1;
            if (root.LocalName != "CrossIndustryInvoice")
                return -1;

            string sGuideline = "";
            foreach (XmlNode node in root.SelectNodes("//*[local-name()='GuidelineSpecifiedDocumentContextParameter']/*[local-name()='ID']"))
                sGuideline += node.InnerText + " ";
            sGuideline = sGuideline.ToLowerInvariant();

            if (sGuideline.Contains("xrechnung"))
                return 5;
            if (sGuideline.Contains("urn:zugferd.de:2p0"))
                return 2;
            if (sGuideline.Contains("minimum") || sGuideline.Contains("basicwl"))
                return 3;
            return 4;
        }

        private static int GetVersionFromXml(string sXml)
        {
            if (string.IsNullOrWhiteSpace(sXml))
                return -1;
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(sXml.Trim().TrimStart('\uFEFF'));
                return GetVersionFromRootNode(doc.DocumentElement);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>The first embedded file of the PDF that is an e-invoice XML, or null.</summary>
        private static string GetEmbeddedInvoiceXml(byte[] pdf)
        {
            string text = Encoding.GetEncoding(28591).GetString(pdf);
            if (!text.StartsWith("%PDF"))
                return null;

            int nPos = 0;
            while ((nPos = text.IndexOf("stream", nPos, StringComparison.Ordinal)) >= 0)
            {
                int nKeyword = nPos;
                nPos += 6;
                // only the keyword that opens a stream ("...>> stream"), not "endstream"
                if (nKeyword >= 3 && text.Substring(nKeyword - 3, 3) == "end")
                    continue;
                int nDictEnd = text.LastIndexOf(">>", nKeyword, StringComparison.Ordinal);
                int nObj = text.LastIndexOf(" obj", nKeyword, StringComparison.Ordinal);
                if (nDictEnd < 0 || nObj < 0 || nDictEnd < nObj || text.Substring(nDictEnd + 2, nKeyword - nDictEnd - 2).Trim().Length > 0)
                    continue;
                string dict = text.Substring(nObj, nDictEnd + 2 - nObj);
                if (!dict.Contains("/EmbeddedFile"))
                    continue;

                int nStart = nPos;
                if (nStart < text.Length && text[nStart] == '\r') nStart++;
                if (nStart < text.Length && text[nStart] == '\n') nStart++;
                int nEnd = text.IndexOf("endstream", nStart, StringComparison.Ordinal);
                if (nEnd < 0)
                    break;
                int nLen = nEnd - nStart;
                while (nLen > 0 && (pdf[nStart + nLen - 1] == '\n' || pdf[nStart + nLen - 1] == '\r'))
                    nLen--;

                byte[] data = new byte[nLen];
                Buffer.BlockCopy(pdf, nStart, data, 0, nLen);
                try
                {
                    if (dict.Contains("/FlateDecode"))
                        data = Inflate(data);
                    string sXml = Encoding.UTF8.GetString(data);
                    if (GetVersionFromXml(sXml) > 0)
                        return sXml.TrimStart('\uFEFF');
                }
                catch (Exception)
                {
                    // not readable: look at the next stream
                }
                nPos = nEnd + 9;
            }
            return null;
        }

        private static byte[] Inflate(byte[] zlib)
        {
            // zlib data: 2 header bytes before the deflate data
            using (MemoryStream input = new MemoryStream(zlib, 2, zlib.Length - 2))
            using (DeflateStream deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                deflate.CopyTo(output);
                return output.ToArray();
            }
        }

        #endregion

        #region Code lists of the suggestion dialog

        /// <summary>The tax types (UNTDID 5153): display text and code.</summary>
        public static StringKeyValuePaarInfo[] GetSteuerartEntrys()
        {
            return new[]
            {
                Entry("Umsatzsteuer (VAT)", "VAT")
            };
        }

        /// <summary>The VAT categories (UNTDID 5305): display text and code.</summary>
        public static StringKeyValuePaarInfo[] GetSteuerKategorieEntrys()
        {
            return new[]
            {
                Entry("S - Normalsatz", "S"),
                Entry("Z - Nullsatz", "Z"),
                Entry("E - Steuerbefreit", "E"),
                Entry("AE - Umkehrung der Steuerschuldnerschaft", "AE"),
                Entry("K - Innergemeinschaftliche Lieferung", "K"),
                Entry("G - Ausfuhr außerhalb der EU", "G"),
                Entry("O - Nicht steuerbar", "O"),
                Entry("L - Kanarische Inseln (IGIC)", "L"),
                Entry("M - Ceuta und Melilla (IPSI)", "M")
            };
        }

        private static StringKeyValuePaarInfo Entry(string sKey, string sValue)
        {
            return new StringKeyValuePaarInfo { DicKey = sKey, DicValue = sValue };
        }

        #endregion

        #region Suggestion fields (SYS_ZUGFERD_FIELD_SETTINGS)

        public static ZUGFeRDVorschlagFelderInfo GetVorschlagFelderInfoById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, CSystemContext sysContext)
        {
            using (OdbcConnection con = Open(sysContext))
            {
                return GetVorschlagFelderInfoById(nMandNr, nKanzlei, nBetriebNr, nFibu, con);
            }
        }

        /// <summary>The field settings of the mandant key with all its suggestions, or null when none are set.</summary>
        public static ZUGFeRDVorschlagFelderInfo GetVorschlagFelderInfoById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            ZUGFeRDVorschlagFelderInfo info = null;
            using (OdbcCommand cmd = new OdbcCommand("select USE_GKONTO, USE_KOST1, USE_KOST2, USE_SL_BU from " + FIELD_TABLE +
                " where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?", con))
            {
                AddKey(cmd, nMandNr, nKanzlei, nBetriebNr, nFibu);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        info = new ZUGFeRDVorschlagFelderInfo(nMandNr, nKanzlei, nBetriebNr, nFibu, null);
                        info.USE_GKONTO = AsBool(reader["USE_GKONTO"]);
                        info.USE_KOST1 = AsBool(reader["USE_KOST1"]);
                        info.USE_KOST2 = AsBool(reader["USE_KOST2"]);
                        info.USE_SL_BU = AsBool(reader["USE_SL_BU"]);
                    }
                }
            }
            if (info != null)
                info.KontierungsVoschlaege = ReadKontierungsInfos(nMandNr, nKanzlei, nBetriebNr, nFibu, null, null, null, con).ToArray();
            return info;
        }

        public static ZUGFeRDVorschlagFelderInfo AddVorschlagFelderInfo(ZUGFeRDVorschlagFelderInfo info, CSystemContext sysContext)
        {
            return WriteVorschlagFelderInfo(info, sysContext,
                "insert into " + FIELD_TABLE + " (USE_GKONTO, USE_KOST1, USE_KOST2, USE_SL_BU, MANDNR, KANZLEI, BETRIEBNR, FIBU) values (?,?,?,?,?,?,?,?)");
        }

        public static ZUGFeRDVorschlagFelderInfo UpdateVorschlagFelderInfo(ZUGFeRDVorschlagFelderInfo info, CSystemContext sysContext)
        {
            return WriteVorschlagFelderInfo(info, sysContext,
                "update " + FIELD_TABLE + " set USE_GKONTO=?, USE_KOST1=?, USE_KOST2=?, USE_SL_BU=? where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?");
        }

        private static ZUGFeRDVorschlagFelderInfo WriteVorschlagFelderInfo(ZUGFeRDVorschlagFelderInfo info, CSystemContext sysContext, string sql)
        {
            try
            {
                using (OdbcConnection con = Open(sysContext))
                using (OdbcCommand cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", info.USE_GKONTO ? 1 : 0);
                    cmd.Parameters.AddWithValue("", info.USE_KOST1 ? 1 : 0);
                    cmd.Parameters.AddWithValue("", info.USE_KOST2 ? 1 : 0);
                    cmd.Parameters.AddWithValue("", info.USE_SL_BU ? 1 : 0);
                    AddKey(cmd, info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU);
                    if (cmd.ExecuteNonQuery() != 1)
                        info.Error = new CManageError("Die Vorschlagsfelder wurden nicht gespeichert.");
                }
            }
            catch (Exception ex)
            {
                info.Error = new CManageError("Fehler beim Speichern der Vorschlagsfelder: " + ex.Message);
            }
            return info;
        }

        public static BoolResult DeleteVorschlagFelderInfo(ZUGFeRDVorschlagFelderInfo info, CSystemContext sysContext)
        {
            try
            {
                using (OdbcConnection con = Open(sysContext))
                using (OdbcCommand cmd = new OdbcCommand("delete from " + FIELD_TABLE + " where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?", con))
                {
                    AddKey(cmd, info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU);
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der Vorschlagsfelder: " + ex.Message);
            }
        }

        #endregion

        #region Suggestions (SYS_ZUGFERD_SETTINGS)

        public static ZUGFeRDKontierungsInfos GetKontierungsInfos(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, CSystemContext sysContext)
        {
            ZUGFeRDKontierungsInfos ret = new ZUGFeRDKontierungsInfos();
            try
            {
                using (OdbcConnection con = Open(sysContext))
                {
                    ret.Result = ReadKontierungsInfos(nMandNr, nKanzlei, nBetriebNr, nFibu, null, null, null, con).ToArray();
                }
            }
            catch (Exception ex)
            {
                ret.Result = new ZUGFeRDKontierungsInfo[0];
                ret.Error = new CManageError("Fehler beim Lesen der Kontierungsvorschläge: " + ex.Message);
            }
            return ret;
        }

        /// <summary>The suggestion for the tax type, category and rate, or null when there is none.</summary>
        public static ZUGFeRDKontierungsInfo GetKontierungsInfoById(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu,
            string sSteuerArt, string sSteuerKategorie, string sMwst, CSystemContext sysContext)
        {
            using (OdbcConnection con = Open(sysContext))
            {
                return ReadKontierungsInfos(nMandNr, nKanzlei, nBetriebNr, nFibu, sSteuerArt ?? "", sSteuerKategorie ?? "", sMwst ?? "", con).FirstOrDefault();
            }
        }

        public static ZUGFeRDKontierungsInfo AddKontierungsInfo(ZUGFeRDKontierungsInfo info, CSystemContext sysContext)
        {
            return WriteKontierungsInfo(info, sysContext,
                "insert into " + SETTINGS_TABLE + " (GKONTO, KOST1, KOST2, SL_BU, MANDNR, KANZLEI, BETRIEBNR, FIBU, STEUERART, STEUERKATEGORIE, MWST) values (?,?,?,?,?,?,?,?,?,?,?)");
        }

        public static ZUGFeRDKontierungsInfo UpdateKontierungsInfo(ZUGFeRDKontierungsInfo info, CSystemContext sysContext)
        {
            return WriteKontierungsInfo(info, sysContext,
                "update " + SETTINGS_TABLE + " set GKONTO=?, KOST1=?, KOST2=?, SL_BU=? where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and STEUERART=? and STEUERKATEGORIE=? and MWST=?");
        }

        private static ZUGFeRDKontierungsInfo WriteKontierungsInfo(ZUGFeRDKontierungsInfo info, CSystemContext sysContext, string sql)
        {
            try
            {
                using (OdbcConnection con = Open(sysContext))
                using (OdbcCommand cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", info.GKONTO);
                    cmd.Parameters.AddWithValue("", info.KOST1 ?? "");
                    cmd.Parameters.AddWithValue("", info.KOST2 ?? "");
                    cmd.Parameters.AddWithValue("", info.SL_BU ?? "");
                    AddKey(cmd, info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU);
                    cmd.Parameters.AddWithValue("", info.STEUERART ?? "");
                    cmd.Parameters.AddWithValue("", info.STEUERKATEGORIE ?? "");
                    cmd.Parameters.AddWithValue("", info.MWST ?? "");
                    if (cmd.ExecuteNonQuery() != 1)
                        info.Error = new CManageError("Der Kontierungsvorschlag wurde nicht gespeichert.");
                }
            }
            catch (Exception ex)
            {
                info.Error = new CManageError("Fehler beim Speichern des Kontierungsvorschlags: " + ex.Message);
            }
            return info;
        }

        public static BoolResult DeleteKontierungsInfo(ZUGFeRDKontierungsInfo info, CSystemContext sysContext)
        {
            try
            {
                using (OdbcConnection con = Open(sysContext))
                using (OdbcCommand cmd = new OdbcCommand("delete from " + SETTINGS_TABLE +
                    " where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and STEUERART=? and STEUERKATEGORIE=? and MWST=?", con))
                {
                    AddKey(cmd, info.MANDNR, info.KANZLEI, info.BETRIEBNR, info.FIBU);
                    cmd.Parameters.AddWithValue("", info.STEUERART ?? "");
                    cmd.Parameters.AddWithValue("", info.STEUERKATEGORIE ?? "");
                    cmd.Parameters.AddWithValue("", info.MWST ?? "");
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen des Kontierungsvorschlags: " + ex.Message);
            }
        }

        /// <summary>The suggestions of the key; the tax values filter only when not null.</summary>
        private static List<ZUGFeRDKontierungsInfo> ReadKontierungsInfos(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu,
            string sSteuerArt, string sSteuerKategorie, string sMwst, OdbcConnection con)
        {
            List<ZUGFeRDKontierungsInfo> list = new List<ZUGFeRDKontierungsInfo>();
            string sql = "select STEUERART, STEUERKATEGORIE, MWST, GKONTO, KOST1, KOST2, SL_BU from " + SETTINGS_TABLE +
                         " where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?";
            if (sSteuerArt != null) sql += " and STEUERART=?";
            if (sSteuerKategorie != null) sql += " and STEUERKATEGORIE=?";
            if (sMwst != null) sql += " and MWST=?";
            using (OdbcCommand cmd = new OdbcCommand(sql + " order by STEUERART, STEUERKATEGORIE, MWST", con))
            {
                AddKey(cmd, nMandNr, nKanzlei, nBetriebNr, nFibu);
                if (sSteuerArt != null) cmd.Parameters.AddWithValue("", sSteuerArt);
                if (sSteuerKategorie != null) cmd.Parameters.AddWithValue("", sSteuerKategorie);
                if (sMwst != null) cmd.Parameters.AddWithValue("", sMwst);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ZUGFeRDKontierungsInfo info = new ZUGFeRDKontierungsInfo(nMandNr, nKanzlei, nBetriebNr, nFibu,
                            AsString(reader["STEUERART"]), AsString(reader["STEUERKATEGORIE"]), AsString(reader["MWST"]));
                        info.GKONTO = reader["GKONTO"] == DBNull.Value ? 0 : Convert.ToInt32(reader["GKONTO"]);
                        info.KOST1 = AsString(reader["KOST1"]);
                        info.KOST2 = AsString(reader["KOST2"]);
                        info.SL_BU = AsString(reader["SL_BU"]);
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        #endregion

        #region Account lookup for e-invoices

        /// <summary>
        /// True when the seller of the invoice is the mandant itself (its VAT ID or tax number), i.e. the
        /// invoice is an outgoing one and is booked on a debitor.
        /// </summary>
        public static BoolResult CheckRechnungsDatenByMandant(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sVatID, string sTaxID, OdbcConnection con)
        {
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();
                string vat = Norm(sVatID), tax = Norm(sTaxID);
                if (vat == "" && tax == "")
                    return new BoolResult(false, "");
                using (OdbcCommand cmd = new OdbcCommand("select USTID, STEUERNR from MANDANTEN where MANDANTENNR=? and KANZLEI=? and FIBU=?", con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if ((vat != "" && vat == Norm(AsString(reader["USTID"]))) || (tax != "" && tax == Norm(AsString(reader["STEUERNR"]))))
                                return new BoolResult(true, "");
                        }
                    }
                }
                return new BoolResult(false, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Prüfen der Rechnungsdaten: " + ex.Message);
            }
        }

        /// <summary>
        /// The creditor of the seller: by the VAT ID in the index field "U.St.Id", else by one of the
        /// IBANs, else by the tax number; -1 when none matches.
        /// </summary>
        public static long TryGetKreditor(int nMandNr, int nKanzlei, int nBetriebNr, SysDocIndex sysDocIndex, List<string> ibans, string sTaxID, OdbcConnection con)
        {
            string vat = sysDocIndex != null ? Norm(sysDocIndex.GetIndexField(@"U.St.Id")) : "";
            long nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, null, 2, "U_ST_ID", vat, con);
            if (nr == -1 && ibans != null)
            {
                foreach (string iban in ibans.Select(Norm).Where(s => s != ""))
                {
                    nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, null, 2, "IBAN", iban, con);
                    if (nr == -1)
                        nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, null, 2, "IBAN2", iban, con);
                    if (nr != -1)
                        break;
                }
            }
            if (nr == -1)
                nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, null, 2, "STEUERNR", Norm(sTaxID), con);
            return nr;
        }

        /// <summary>The debitor of the buyer: by its VAT ID, else by the buyer identifier as customer number; -1 when none matches.</summary>
        public static long TryGetDebitorNr(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sBuyerVatID, string sBuyerReference, OdbcConnection con)
        {
            long nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, nFibu, 1, "U_ST_ID", Norm(sBuyerVatID), con);
            if (nr == -1)
                nr = FindKonto(nMandNr, nKanzlei, nBetriebNr, nFibu, 1, "KUNDENNR", Norm(sBuyerReference), con);
            return nr;
        }

        /// <summary>The debitor with the address (postcode, town, street; country when given); -1 when none matches.</summary>
        public static long TryGetDebitorNrByAdress(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu,
            string sLand, string sOrt, string sPlz, string sStrasse, string sStrasse1, OdbcConnection con)
        {
            if (string.IsNullOrWhiteSpace(sPlz) || string.IsNullOrWhiteSpace(sOrt) || string.IsNullOrWhiteSpace(sStrasse))
                return -1;
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            using (OdbcCommand cmd = new OdbcCommand("select NR, LKZ, LAND, STRASSE from LIEFERANTEN where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SA=1" +
                " and TRIM(PLZ)=? and UPPER(TRIM(ORT))=? order by NR", con))
            {
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", sPlz.Trim());
                cmd.Parameters.AddWithValue("", sOrt.Trim().ToUpperInvariant());
                string street = Norm(sStrasse + sStrasse1);
                string land = Norm(sLand);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (Norm(AsString(reader["STRASSE"])) != street)
                            continue;
                        if (land != "" && Norm(AsString(reader["LKZ"])) != land && Norm(AsString(reader["LAND"])) != land
                            && (AsString(reader["LKZ"]) + AsString(reader["LAND"])).Trim() != "")
                            continue;
                        return Convert.ToInt64(reader["NR"]);
                    }
                }
            }
            return -1;
        }

        /// <summary>The first account (NR) of the kind whose column equals the value (spaces ignored, case-insensitive); -1 if none.</summary>
        private static long FindKonto(int nMandNr, int nKanzlei, int nBetriebNr, int? nFibu, int nSA, string sColumn, string sValue, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(sValue))
                return -1;
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            string sql = "select NR from LIEFERANTEN where MANDNR=? and KANZLEI=? and BETRIEBNR=? and SA=?" +
                         (nFibu.HasValue ? " and FIBU=?" : "") +
                         " and UPPER(REPLACE(" + sColumn + ", ' ', ''))=? order by NR";
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nSA);
                if (nFibu.HasValue)
                    cmd.Parameters.AddWithValue("", nFibu.Value);
                cmd.Parameters.AddWithValue("", sValue);
                object o = cmd.ExecuteScalar();
                return o == null || o == DBNull.Value ? -1 : Convert.ToInt64(o);
            }
        }

        #endregion

        #region helpers

        private static OdbcConnection Open(CSystemContext sysContext)
        {
            OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        private static void AddKey(OdbcCommand cmd, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu)
        {
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFibu);
        }

        private static string Norm(string s)
        {
            return string.IsNullOrWhiteSpace(s) ? "" : s.Replace(" ", "").Trim().ToUpperInvariant();
        }

        private static string AsString(object o)
        {
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        private static bool AsBool(object o)
        {
            return o != null && o != DBNull.Value && Convert.ToInt32(o) != 0;
        }

        #endregion
    }
}
