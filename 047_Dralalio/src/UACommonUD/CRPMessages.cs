/*
 * Builds an invoice check report from stored document index data. For each document id,
 * BuildPruefTable loads the index over one ODBC connection. It fills a report row with document
 * number, amount, date, account and account holder name. It also turns the index fields flagged
 * with "1" into German messages, taken from one of four tables chosen by the check type field.
 * Buchungszeitraum scans the same documents for the earliest and latest date. ShowPruefBericht
 * combines both with client and user data in a modal report dialog, or shows a notice when the
 * table could not be built.
 */
using Dralalio.UACommonUD.Reports;
using Dralalio.Context;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.DB.DSReports;
using Dralalio.DB.DSReports.PruefberichtTableAdapters;
using Dralalio.UACommonUD.Konten;
using UAManagement.Capture;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// The constructor fills the four message tables and the flag name list, so an instance can
    /// build a report right after construction.
    /// </summary>
    public class CRPMessages
    {
        /// <summary>
        /// Message tables keyed by flag field name, one per check type; all four use the same
        /// fourteen keys, with identical texts for 1A through 7B and 8C and differing texts only
        /// for 8A and 8B.
        /// </summary>
        Dictionary<String, String> dic13b = new Dictionary<String, String>();
        Dictionary<String, String> dicStandard = new Dictionary<String, String>();
        Dictionary<String, String> dicEU = new Dictionary<String, String>();
        Dictionary<String, String> dicKleinBetrag = new Dictionary<String, String>();

        /// <summary>
        /// Set to a new table on every BuildPruefTable call and also returned to the caller.
        /// </summary>
        PruefberichtDataTable dtPruefData = null;

        /// <summary>
        /// The system context supplies the connection string and accounting system, the client and
        /// user contexts supply report header data, and the external accounting interface resolves
        /// account holders.
        /// </summary>
        CSystemContext _SystemContext = null;
        CUserContext _UserContext = null;
        CMandantContext _MandantContext = null;
        IExternFibu _ExternFibu = null;


        /// <summary>
        /// Flag field names in the order their messages are appended to a row's result text.
        /// </summary>
        String[] sFeldNamen = null;

        public CRPMessages( CSystemContext SystemContext, CUserContext UserContext, CMandantContext MandantContext, IExternFibu ExternFibu)
        {
            _SystemContext = SystemContext;
            _MandantContext = MandantContext;
            _UserContext = UserContext;
            _ExternFibu = ExternFibu;

            dicStandard.Add("SYS_RP_1A", ("Name und Anschrift des leistenden Unternehmers falsch oder fehlend."));
            dicStandard.Add("SYS_RP_2A", ("Name und Anschrift des Leistungsempfängers falsch oder fehlend."));
            dicStandard.Add("SYS_RP_2B", ("Wurde als Privatrechnung gebucht."));
            dicStandard.Add("SYS_RP_3A", ("UStId oder Steuernummer falsch oder fehlend."));
            dicStandard.Add("SYS_RP_4A", ("Rechnungsdatum falsch oder fehlend."));
            dicStandard.Add("SYS_RP_4B", ("Rechnungsdatum außerhalb der Buchungsperiode."));
            dicStandard.Add("SYS_RP_5A", ("Rechnungsnummer falsch oder fehlend."));
            dicStandard.Add("SYS_RP_5B", ("Rechnungsnummer entspricht nicht dem bisherigen Muster."));
            dicStandard.Add("SYS_RP_6A", ("Rechnungsinhalt - Menge / Art / Umfang der bisherigen Leistung fehlt."));
            dicStandard.Add("SYS_RP_7A", ("Das Lieferdatum oder der Leistungszeitraum fehlt."));
            dicStandard.Add("SYS_RP_7B", ("Nur Lieferscheinnr. ohne Lieferschein."));
            dicStandard.Add("SYS_RP_8A", ("Die Aufschlüsselung der Umsatzsteuer fehlt ."));
            dicStandard.Add("SYS_RP_8B", ("Die Umsatzsteuer wurde falsch berechnet."));
            dicStandard.Add("SYS_RP_8C", ("Hinweis auf Entgeldminderung fehlt."));

            dicEU.Add("SYS_RP_1A", ("Name und Anschrift des leistenden Unternehmers falsch oder fehlend."));
            dicEU.Add("SYS_RP_2A", ("Name und Anschrift des Leistungsempfängers falsch oder fehlend."));
            dicEU.Add("SYS_RP_2B", ("Wurde als Privatrechnung gebucht."));
            dicEU.Add("SYS_RP_3A", ("UStId oder Steuernummer falsch oder fehlend."));
            dicEU.Add("SYS_RP_4A", ("Rechnungsdatum falsch oder fehlend."));
            dicEU.Add("SYS_RP_4B", ("Rechnungsdatum außerhalb der Buchungsperiode."));
            dicEU.Add("SYS_RP_5A", ("Rechnungsnummer falsch oder fehlend."));
            dicEU.Add("SYS_RP_5B", ("Rechnungsnummer entspricht nicht dem bisherigen Muster."));
            dicEU.Add("SYS_RP_6A", ("Rechnungsinhalt - Menge / Art / Umfang der bisherigen Leistung fehlt."));
            dicEU.Add("SYS_RP_7A", ("Das Lieferdatum oder der Leistungszeitraum fehlt."));
            dicEU.Add("SYS_RP_7B", ("Nur Lieferscheinnr. ohne Lieferschein."));
            // An empty text means this flag adds nothing for EU suppliers, because BuildPruefTable
            // skips empty messages.
            dicEU.Add("SYS_RP_8A", (""));
            dicEU.Add("SYS_RP_8B", ("Die Umsatsteuer wurde ausgewiesen obwohl es sich um einen EU-Lieferanten handelt."));
            dicEU.Add("SYS_RP_8C", ("Hinweis auf Entgeldminderung fehlt."));

            dic13b.Add("SYS_RP_1A", ("Name und Anschrift des leistenden Unternehmers falsch oder fehlend."));
            dic13b.Add("SYS_RP_2A", ("Name und Anschrift des Leistungsempfängers falsch oder fehlend."));
            dic13b.Add("SYS_RP_2B", ("Wurde als Privatrechnung gebucht."));
            dic13b.Add("SYS_RP_3A", ("UStId oder Steuernummer falsch oder fehlend."));
            dic13b.Add("SYS_RP_4A", ("Rechnungsdatum falsch oder fehlend."));
            dic13b.Add("SYS_RP_4B", ("Rechnungsdatum außerhalb der Buchungsperiode."));
            dic13b.Add("SYS_RP_5A", ("Rechnungsnummer falsch oder fehlend."));
            dic13b.Add("SYS_RP_5B", ("Rechnungsnummer entspricht nicht dem bisherigen Muster."));
            dic13b.Add("SYS_RP_6A", ("Rechnungsinhalt - Menge / Art / Umfang der bisherigen Leistung fehlt."));
            dic13b.Add("SYS_RP_7A", ("Das Lieferdatum oder der Leistungszeitraum fehlt."));
            dic13b.Add("SYS_RP_7B", ("Nur Lieferscheinnr. ohne Lieferschein."));
            dic13b.Add("SYS_RP_8A", ("Hinweis auf §13b fehlt."));
            dic13b.Add("SYS_RP_8B", (" Die Umsatzsteuer wurde ausgewiesen."));
            dic13b.Add("SYS_RP_8C", ("Hinweis auf Entgeldminderung fehlt."));

            dicKleinBetrag.Add("SYS_RP_1A", ("Name und Anschrift des leistenden Unternehmers falsch oder fehlend."));
            dicKleinBetrag.Add("SYS_RP_2A", ("Name und Anschrift des Leistungsempfängers falsch oder fehlend."));
            dicKleinBetrag.Add("SYS_RP_2B", ("Wurde als Privatrechnung gebucht."));
            dicKleinBetrag.Add("SYS_RP_3A", ("UStId oder Steuernummer falsch oder fehlend."));
            dicKleinBetrag.Add("SYS_RP_4A", ("Rechnungsdatum falsch oder fehlend."));
            dicKleinBetrag.Add("SYS_RP_4B", ("Rechnungsdatum außerhalb der Buchungsperiode."));
            dicKleinBetrag.Add("SYS_RP_5A", ("Rechnungsnummer falsch oder fehlend."));
            dicKleinBetrag.Add("SYS_RP_5B", ("Rechnungsnummer entspricht nicht dem bisherigen Muster."));
            dicKleinBetrag.Add("SYS_RP_6A", ("Rechnungsinhalt - Menge / Art / Umfang der bisherigen Leistung fehlt."));
            dicKleinBetrag.Add("SYS_RP_7A", ("Das Lieferdatum oder der Leistungszeitraum fehlt."));
            dicKleinBetrag.Add("SYS_RP_7B", ("Nur Lieferscheinnr. ohne Lieferschein."));
            dicKleinBetrag.Add("SYS_RP_8A", ("Die Aufschlüsselung der Umsatzsteuer fehlt."));
            dicKleinBetrag.Add("SYS_RP_8B", ("Die Umsatzsteuer wurde falsch berechnet."));
            dicKleinBetrag.Add("SYS_RP_8C", ("Hinweis auf Entgeldminderung fehlt."));

            // This order decides the order of lines in the result text; a name produces a message
            // only if it is also a key in the chosen table.
            List<String> lstFN = new List<String>();
            lstFN.Add("SYS_RP_1A");
            lstFN.Add("SYS_RP_2A");
            lstFN.Add("SYS_RP_2B");
            lstFN.Add("SYS_RP_3A");
            lstFN.Add("SYS_RP_4A");
            lstFN.Add("SYS_RP_4B");
            lstFN.Add("SYS_RP_5A");
            lstFN.Add("SYS_RP_5B");
            lstFN.Add("SYS_RP_6A");
            lstFN.Add("SYS_RP_7A");
            lstFN.Add("SYS_RP_7B");
            lstFN.Add("SYS_RP_8A");
            lstFN.Add("SYS_RP_8B");
            lstFN.Add("SYS_RP_8C");

            sFeldNamen = lstFN.ToArray();
        }

        /// <summary>
        /// Returns the date span of the given documents as "from - to" in short date format, or
        /// null when the database cannot be opened.
        /// </summary>
        static public string Buchungszeitraum(CSystemContext SystemContext, string[] sUids)
        {
            OdbcConnection _mainRDBConnection = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                _mainRDBConnection.Open();
            }
            catch (Exception)
            {
                return null; ;
            }

            UDDocIndex docIndex = new UDDocIndex(SystemContext);

            // Both bounds start at the current time, so parsed dates can only widen the span:
            // documents dated in March read on 10 April give 1 March to 10 April, and an empty id
            // list gives today to today.
            DateTime dVon = DateTime.Now;
            DateTime dBis = DateTime.Now;

            foreach (String sUid in sUids)
            {
                docIndex.LoadFromDB(SystemContext, sUid, _mainRDBConnection);
                DateTime dDat = DateTime.Now;
                // Documents whose Datum field is missing or not a valid date do not affect the
                // span.
                if (DateTime.TryParse( docIndex.GetIndexField("Datum"),  out dDat))
                {
                    if (dVon.CompareTo(dDat) > 0) dVon = dDat;
                    if (dBis.CompareTo(dDat) < 0) dBis = dDat;
                }
            }
            // Close errors are ignored since the span is already computed.
            try { _mainRDBConnection.Close(); } catch { }

            String sR = $"{dVon.ToShortDateString()} - {dBis.ToShortDateString()}";
            return sR;

        }

        /// <summary>
        /// Builds one row per document id in input order and returns the table; returns null
        /// without building anything when the connection cannot be opened.
        /// </summary>
        public PruefberichtDataTable BuildPruefTable(String[] sUids)
        {

            OdbcConnection _mainRDBConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                _mainRDBConnection.Open();
            }
            catch (Exception)
            {
                return null; ;
            }

            UDDocIndex docIndex = new UDDocIndex(_SystemContext);
            dtPruefData = new PruefberichtDataTable();

            foreach (String sUid in sUids)
            {

                // Stays 0 when the account field does not parse, which later skips the check
                // evaluation.
                Int64 iKonto = 0;


                docIndex.LoadFromDB(_SystemContext, sUid, _mainRDBConnection);

                PruefberichtRow row = dtPruefData.NewRow() as PruefberichtRow;

                // Dorrinex stores document number and amount under different index fields than the
                // other accounting systems.
                if ( _SystemContext.Data.Fibu == Context.FIBU.Dorrinex)
                {
                    row.Belegnr = docIndex.GetIndexField("Beleg/2");
                    row.Betrag = docIndex.GetIndexField("Brutto");
                }
                else
                {
                    row.Belegnr = docIndex.GetIndexField("Belegfeld 1");
                    row.Betrag = docIndex.GetIndexField("Umsatz");
                }



                DateTime dDatum = new DateTime();
                // Datum is left unset when the index field is not a valid date.
                if (DateTime.TryParse(docIndex.GetIndexField("Datum"), out dDatum)) row.Datum = dDatum;

                if (Int64.TryParse(docIndex.GetIndexField("Konto"), out iKonto))
                    {

                        row.Konto = iKonto;

                        CPersonenkonto person;
                        // SA equal to "1" looks the account up as a debtor and any other value as
                        // a creditor; Lieferant stays unset when no account is found.
                        if (docIndex.GetIndexField("SA").Equals("1")) person = _ExternFibu.Konten.GetPersonenkonto(iKonto, UAManagement.CAbgleich.KontoTyp.Debitor);
                        else person = _ExternFibu.Konten.GetPersonenkonto(iKonto, UAManagement.CAbgleich.KontoTyp.Kreditor);
                        if (person != null)
                            row.Lieferant = person.Bezeichung;
                    }
                else
                    {
                        // Without a numeric account the row shows the document id and an
                        // incomplete-data notice instead of check results.
                        row.Ergebnis = $"Dokumenten-ID: {sUid}";
                        row.Lieferant = "Buchungsdaten unvollständig.";
                    }

                // An account that parses as 0 is treated like a missing one: Konto is set to 0 but
                // no check result is written.
                if (iKonto != 0)
                {
                    //prüfungsart
                    IDictionary<String, String> dic = null;

                    // Cleared so the loop below can append messages with +=.
                    row.Ergebnis = "";

                    // The check type field must match one of these texts exactly; any other value,
                    // including an empty one, marks the row as unchecked and leaves dic null.
                    switch (docIndex.GetIndexField("SYS_RP_ART"))
                    {
                        case "Standardprüfung":
                            dic = dicStandard;
                            break;
                        case "Kleinbetragsrechnung":
                            dic = dicKleinBetrag;
                            break;
                        case "EU-Lieferant":
                            dic = dicEU;
                            break;
                        case "§13b UStG":
                            dic = dic13b;
                            break;
                        default:
                            row.Ergebnis = "Keine Prüfung durchgeführt.";
                            break;
                    }

                    if ( dic != null)
                    {
                        String sValue = String.Empty;
                        foreach (String sFeldName in sFeldNamen)
                        {
                            // A flag counts only when its field is exactly "1": with EU-Lieferant
                            // and fields 4A and 8A set to "1", only the 4A text is added because
                            // the EU text for 8A is empty.
                            if (docIndex.GetIndexField(sFeldName).Equals("1") && dic.TryGetValue(sFeldName, out sValue))
                                if (sValue.Length > 0)
                                    row.Ergebnis += sValue + "\n";
                        }
                        // No flagged field with a non-empty message means the document passed.
                        if (row.Ergebnis.Length == 0) row.Ergebnis = "Prüfung ok.";
                    }
                }
                // Every document gets a row, including those with incomplete booking data.
                dtPruefData.AddPruefberichtRow(row);
            }
            try { _mainRDBConnection.Close(); } catch { }
            return dtPruefData;
        }

        /// <summary>
        /// Builds the table, then opens the report modally with client description, client number,
        /// date span and user name.
        /// </summary>
        public void ShowPruefBericht(String[] arrUids)
        {
            PruefberichtDataTable dtPruefData = BuildPruefTable(arrUids);

            if (dtPruefData != null)
            {
                // Buchungszeitraum opens its own connection and loads every document a second
                // time.
                CReportPruef rep = new CReportPruef(_MandantContext.Data.BESCHR, _MandantContext.Data.MandantNr, Buchungszeitraum(_SystemContext, arrUids), this._UserContext.Data.StrUserName);
                rep.PruefberichtDataTableBindingSource.DataSource = dtPruefData;
                rep.ShowDialog();
            }
            else
            {
                // Shown whenever BuildPruefTable returns null, which happens only when its
                // connection cannot be opened.
                MessageBox.Show("Keine Daten selektiert", "Prüfbericht", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
