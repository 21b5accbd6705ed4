// Written for the build: SEPAExport (SEPA transfer of a stack's invoices, CStack.13 and the
// thumbnail tree) was missing from the source. Only what its callers use: the constructor and
// ExportSepaData, which writes a SEPA credit transfer file (pain.001.001.03) for the documents:
// the client's account pays each creditor the gross amount of the booking, with the document
// number as reference.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement;
using UAManagement.Fibu;

namespace Dralalio.UACommonUD
{
    public class SEPAExport
    {
        private const string NS = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
        private readonly CUserContext _UserContext;

        public SEPAExport(CUserContext userContext)
        {
            _UserContext = userContext;
        }

        private class Payment
        {
            public CCapUDDocument Doc;
            public string CreditorName;
            public string CreditorIBAN;
            public string CreditorBIC;
            public decimal Amount;
            public string Reference;
            public string Text;
            public DateTime ExecutionDate;
        }

        /// <summary>
        /// Writes one transfer file per client into targetDir and marks the documents as exported.
        /// An empty sDebtorIBAN takes the IBAN of the documents' client; an empty sDebtorBIC is
        /// written as NOTPROVIDED (IBAN-only). Documents without creditor IBAN or amount are left
        /// out; a message lists the files written and the documents left out.
        /// </summary>
        /// <param name="sInitiator">name of the person who starts the transfer</param>
        /// <param name="bBatchBooking">the bank books the file as one sum</param>
        public void ExportSepaData(CCapUDDocument[] docs, string sInitiator, string sDebtorIBAN, string sDebtorBIC, bool bBatchBooking, DirectoryInfo targetDir)
        {
            CSystemContext sys = _UserContext.Data.SystemContext;
            List<string> skipped = new List<string>();
            List<string> files = new List<string>();

            // One file per client: the debtor account belongs to the client.
            foreach (var group in docs.Where(d => d != null && d.MandantContext != null)
                                      .GroupBy(d => new { d.MandantContext.Data.MandantNr, d.MandantContext.Data.Kanzlei }))
            {
                CMandantContextData mand = group.First().MandantContext.Data;
                List<Payment> payments = new List<Payment>();
                string debtorName, debtorIBAN;

                using (OdbcConnection con = new OdbcConnection(sys.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    MandantInfo mi = UAManagement.Fibu.Mandant.GetById(mand.MandantNr, mand.Kanzlei, (int)sys.Data.Fibu, con);
                    debtorName = mi != null && !string.IsNullOrEmpty(mi.BESCHR) ? mi.BESCHR : mand.BESCHR;
                    debtorIBAN = !string.IsNullOrEmpty(sDebtorIBAN) ? sDebtorIBAN : mi?.IBAN;

                    foreach (CCapUDDocument doc in group)
                    {
                        UDDocIndex index = new UDDocIndex(sys);
                        index.LoadFromDB(sys, doc.Guid, con);
                        var row = index.Sys_bu_MainRow;
                        if (row == null)
                        {
                            skipped.Add(doc.Name + ": keine Buchungsdaten");
                            continue;
                        }
                        PersonenKontoInfo pk = !row.IsKONTONull() && row.KONTO > 1
                            ? PersonenKonto.GetById(mand.MandantNr, mand.Kanzlei, (int)sys.Data.Fibu, mand.GlbBetriebNr, row.KONTO, (int)FibuKontoTables.Kreditoren, con, false)
                            : null;
                        if (pk == null || string.IsNullOrWhiteSpace(pk.IBAN))
                        {
                            skipped.Add(doc.Name + ": Kreditor ohne IBAN");
                            continue;
                        }
                        // SEPA transfers are in euro only.
                        if (!row.IsWKZNull() && !string.IsNullOrWhiteSpace(row.WKZ) && !row.WKZ.Trim().Equals("EUR", StringComparison.OrdinalIgnoreCase))
                        {
                            skipped.Add(doc.Name + ": Währung " + row.WKZ);
                            continue;
                        }
                        decimal amount = row.IsBRUTTONull() ? 0 : Math.Round(Math.Abs((decimal)row.BRUTTO), 2);
                        if (amount == 0)
                        {
                            skipped.Add(doc.Name + ": Betrag 0");
                            continue;
                        }
                        string reference = row.IsBELEGFELD1Null() ? doc.Name : row.BELEGFELD1;
                        payments.Add(new Payment
                        {
                            Doc = doc,
                            CreditorName = pk.BEZEICHNUNG,
                            CreditorIBAN = pk.IBAN,
                            CreditorBIC = pk.BIC1,
                            Amount = amount,
                            Reference = reference,
                            Text = row.IsBUTEXTNull() || string.IsNullOrWhiteSpace(row.BUTEXT) ? reference : reference + " " + row.BUTEXT,
                            ExecutionDate = row.IsFAELLIGKEITNull() || row.FAELLIGKEIT.Date < DateTime.Today ? DateTime.Today : row.FAELLIGKEIT.Date
                        });
                    }
                }

                if (payments.Count == 0)
                    continue;
                if (string.IsNullOrWhiteSpace(debtorIBAN))
                {
                    skipped.AddRange(payments.Select(p => p.Doc.Name + ": Mandant ohne IBAN"));
                    continue;
                }

                string msgId = DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + mand.MandantNr;
                string file = Path.Combine(targetDir.FullName, "SEPA_" + msgId + ".xml");
                WritePain001(file, msgId, sInitiator, debtorName, debtorIBAN, sDebtorBIC, bBatchBooking, payments);
                files.Add(file);
                foreach (Payment p in payments)
                    p.Doc.SepaStatus = SEPA_State.EXPORTED;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(files.Count == 0 ? "Es wurde keine SEPA-Datei erstellt." : "SEPA-Datei(en) erstellt:");
            foreach (string f in files)
                sb.AppendLine(f);
            if (skipped.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine("Nicht übertragen:");
                foreach (string s in skipped)
                    sb.AppendLine(s);
            }
            sys.Resources.MessageBox.Show(sb.ToString(), "SEPA-Transfer", System.Windows.Forms.MessageBoxButtons.OK,
                skipped.Count > 0 ? System.Windows.Forms.MessageBoxIcon.Warning : System.Windows.Forms.MessageBoxIcon.Information);
        }

        private static void WritePain001(string file, string msgId, string sInitiator, string debtorName, string debtorIBAN,
            string debtorBIC, bool bBatchBooking, List<Payment> payments)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(file, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("Document", NS);
                w.WriteStartElement("CstmrCdtTrfInitn");

                w.WriteStartElement("GrpHdr");
                w.WriteElementString("MsgId", Text(msgId, 35));
                w.WriteElementString("CreDtTm", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", inv));
                w.WriteElementString("NbOfTxs", payments.Count.ToString(inv));
                w.WriteElementString("CtrlSum", payments.Sum(p => p.Amount).ToString("0.00", inv));
                w.WriteStartElement("InitgPty");
                w.WriteElementString("Nm", Text(string.IsNullOrEmpty(sInitiator) ? debtorName : sInitiator, 70));
                w.WriteEndElement();
                w.WriteEndElement();

                // One payment block per execution date.
                int n = 0;
                foreach (var byDate in payments.GroupBy(p => p.ExecutionDate).OrderBy(g => g.Key))
                {
                    n++;
                    w.WriteStartElement("PmtInf");
                    w.WriteElementString("PmtInfId", Text(msgId + "-" + n, 35));
                    w.WriteElementString("PmtMtd", "TRF");
                    w.WriteElementString("BtchBookg", bBatchBooking ? "true" : "false");
                    w.WriteElementString("NbOfTxs", byDate.Count().ToString(inv));
                    w.WriteElementString("CtrlSum", byDate.Sum(p => p.Amount).ToString("0.00", inv));
                    w.WriteStartElement("PmtTpInf");
                    w.WriteStartElement("SvcLvl");
                    w.WriteElementString("Cd", "SEPA");
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteElementString("ReqdExctnDt", byDate.Key.ToString("yyyy-MM-dd", inv));
                    w.WriteStartElement("Dbtr");
                    w.WriteElementString("Nm", Text(debtorName, 70));
                    w.WriteEndElement();
                    WriteAccount(w, "DbtrAcct", debtorIBAN);
                    WriteAgent(w, "DbtrAgt", debtorBIC);
                    w.WriteElementString("ChrgBr", "SLEV");

                    foreach (Payment p in byDate)
                    {
                        w.WriteStartElement("CdtTrfTxInf");
                        w.WriteStartElement("PmtId");
                        w.WriteElementString("EndToEndId", Text(string.IsNullOrEmpty(p.Reference) ? "NOTPROVIDED" : p.Reference, 35));
                        w.WriteEndElement();
                        w.WriteStartElement("Amt");
                        w.WriteStartElement("InstdAmt");
                        w.WriteAttributeString("Ccy", "EUR");
                        w.WriteString(p.Amount.ToString("0.00", inv));
                        w.WriteEndElement();
                        w.WriteEndElement();
                        WriteAgent(w, "CdtrAgt", p.CreditorBIC);
                        w.WriteStartElement("Cdtr");
                        w.WriteElementString("Nm", Text(p.CreditorName, 70));
                        w.WriteEndElement();
                        WriteAccount(w, "CdtrAcct", p.CreditorIBAN);
                        w.WriteStartElement("RmtInf");
                        w.WriteElementString("Ustrd", Text(p.Text, 140));
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }

                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        private static void WriteAccount(XmlWriter w, string name, string iban)
        {
            w.WriteStartElement(name);
            w.WriteStartElement("Id");
            w.WriteElementString("IBAN", iban.Replace(" ", "").ToUpperInvariant());
            w.WriteEndElement();
            w.WriteEndElement();
        }

        private static void WriteAgent(XmlWriter w, string name, string bic)
        {
            w.WriteStartElement(name);
            w.WriteStartElement("FinInstnId");
            if (string.IsNullOrWhiteSpace(bic))
            {
                w.WriteStartElement("Othr");
                w.WriteElementString("Id", "NOTPROVIDED");
                w.WriteEndElement();
            }
            else
            {
                w.WriteElementString("BIC", bic.Replace(" ", "").ToUpperInvariant());
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        /// <summary>
        /// SEPA text: the Latin character set of the SEPA rules (umlauts transcribed), cut to the
        /// allowed length.
        /// </summary>
        private static string Text(string s, int max)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            s = s.Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("ß", "ss");
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
                sb.Append((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "/-?:().,'+ ".IndexOf(c) >= 0 ? c : ' ');
            string r = sb.ToString().Trim();
            return r.Length > max ? r.Substring(0, max) : r;
        }
    }
}
