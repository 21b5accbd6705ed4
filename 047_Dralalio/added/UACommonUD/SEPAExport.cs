// Written for the build: SEPAExport (SEPA transfer of a stack's invoices, CStack.DmsWorkflowAndGmi.cs and the
// thumbnail tree) was missing from the source. Only what its callers use: the constructor and
// ExportSepaData, which writes a SEPA credit transfer file (pain.001.001.03) for the documents from
// their payment records (SYS_ZV, ZV.cs), as the entry mask stores them and the SEPA journal lists
// them: the payer's account pays the payment amount (after discount) to the payee's account on the
// payable date, with both reference texts. A record that cannot be paid is marked with ERR_STATE 1
// and the reason in ERR_MSG; a paid one gets its error cleared and the document the SEPA state
// EXPORTED.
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
        private const int ERR_STATE_NONE = 0;
        private const int ERR_STATE_ERROR = 1;
        private readonly CUserContext _UserContext;

        public SEPAExport(CUserContext userContext)
        {
            _UserContext = userContext;
        }

        private class Payment
        {
            public CCapUDDocument Doc;
            public ZVInfo Record;
            public string DebtorName;
            public string DebtorIBAN;
            public string DebtorBIC;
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
        /// The payer's account of each record is used; a given sDebtorIBAN/sDebtorBIC replaces it,
        /// a record without one takes the IBAN of its client. A BIC left empty is written as
        /// NOTPROVIDED (IBAN-only). Documents without a payment record, or whose record lacks the
        /// payee's name or IBAN, the payer's IBAN or an amount are left out (the record marked);
        /// a message lists the files written and the documents left out.
        /// </summary>
        /// <param name="sInitiator">name of the person who starts the transfer</param>
        /// <param name="bBatchBooking">the bank books the file as one sum</param>
        public void ExportSepaData(CCapUDDocument[] docs, string sInitiator, string sDebtorIBAN, string sDebtorBIC, bool bBatchBooking, DirectoryInfo targetDir)
        {
            CSystemContext sys = _UserContext.Data.SystemContext;
            List<string> skipped = new List<string>();
            List<string> files = new List<string>();

            // One file per client.
            foreach (var group in docs.Where(d => d != null && d.MandantContext != null)
                                      .GroupBy(d => new { d.MandantContext.Data.MandantNr, d.MandantContext.Data.Kanzlei }))
            {
                CMandantContextData mand = group.First().MandantContext.Data;
                List<Payment> payments = new List<Payment>();

                using (OdbcConnection con = new OdbcConnection(sys.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    MandantInfo mi = UAManagement.Fibu.Mandant.GetById(mand.MandantNr, mand.Kanzlei, (int)sys.Data.Fibu, con);
                    string mandName = mi != null && !string.IsNullOrEmpty(mi.BESCHR) ? mi.BESCHR : mand.BESCHR;

                    foreach (CCapUDDocument doc in group)
                    {
                        ZVInfo zv = ZV.GetByID(doc.Guid, con);
                        if (zv == null || zv.Error != null)
                        {
                            skipped.Add(doc.Name + ": " + (zv == null ? "kein Zahlungsvorschlag" : zv.Error.ErrorMsg));
                            continue;
                        }
                        Payment p = new Payment
                        {
                            Doc = doc,
                            Record = zv,
                            DebtorName = !string.IsNullOrWhiteSpace(zv.ZAHLER_KONTOINHABER) ? zv.ZAHLER_KONTOINHABER : mandName,
                            DebtorIBAN = FirstFilled(sDebtorIBAN, zv.ZAHLER_IBAN, mi?.IBAN),
                            DebtorBIC = !string.IsNullOrWhiteSpace(sDebtorIBAN) ? sDebtorBIC : FirstFilled(sDebtorBIC, zv.ZAHLER_BIC),
                            CreditorName = zv.EMPFAENGER_NAME,
                            CreditorIBAN = zv.EMPFAENGER_IBAN,
                            CreditorBIC = zv.EMPFAENGER_BIC,
                            Amount = Math.Round(Math.Abs(zv.ZAHLUNGSBETRAG), 2),
                            Reference = !string.IsNullOrWhiteSpace(zv.BELEGNR1) ? zv.BELEGNR1 : doc.Name,
                            Text = string.Join(" ", new[] { zv.TEXT, zv.TEXT2 }.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim())),
                            // a date in the past cannot be executed: the bank takes today
                            ExecutionDate = zv.ZAHLBAR_AM.HasValue && zv.ZAHLBAR_AM.Value.Date > DateTime.Today ? zv.ZAHLBAR_AM.Value.Date : DateTime.Today
                        };
                        if (p.Text.Length == 0)
                            p.Text = p.Reference;
                        string sReason = null;
                        if (string.IsNullOrWhiteSpace(p.CreditorIBAN))
                            sReason = "Empfänger ohne IBAN";
                        else if (string.IsNullOrWhiteSpace(p.CreditorName))
                            sReason = "Empfänger ohne Namen";
                        else if (string.IsNullOrWhiteSpace(p.DebtorIBAN))
                            sReason = "Zahler ohne IBAN";
                        else if (p.Amount == 0)
                            sReason = "Zahlungsbetrag 0";
                        if (sReason != null)
                        {
                            MarkRecord(zv, ERR_STATE_ERROR, sReason, con);
                            skipped.Add(doc.Name + ": " + sReason);
                            continue;
                        }
                        payments.Add(p);
                    }

                    if (payments.Count == 0)
                        continue;

                    string msgId = DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + mand.MandantNr;
                    string file = Path.Combine(targetDir.FullName, "SEPA_" + msgId + ".xml");
                    WritePain001(file, msgId, sInitiator, mandName, bBatchBooking, payments);
                    files.Add(file);
                    foreach (Payment p in payments)
                    {
                        // an error of an earlier transfer is cleared
                        MarkRecord(p.Record, ERR_STATE_NONE, null, con);
                        p.Doc.SepaStatus = SEPA_State.EXPORTED;
                    }
                }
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

        private static string FirstFilled(params string[] values)
        {
            return values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
        }

        /// <summary>Stores the error state and message of the payment record (ZV's error columns).</summary>
        private static void MarkRecord(ZVInfo zv, int nState, string sMsg, OdbcConnection con)
        {
            zv.ERR_STATE = nState;
            zv.ERR_MSG = sMsg;
            ZV.Modify(zv, con);
        }

        private static void WritePain001(string file, string msgId, string sInitiator, string mandName, bool bBatchBooking, List<Payment> payments)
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
                w.WriteElementString("Nm", Text(string.IsNullOrEmpty(sInitiator) ? mandName : sInitiator, 70));
                w.WriteEndElement();
                w.WriteEndElement();

                // One payment block per payer account and execution date.
                int n = 0;
                foreach (var byDate in payments.GroupBy(p => new { p.ExecutionDate, p.DebtorIBAN, p.DebtorBIC, p.DebtorName })
                                               .OrderBy(g => g.Key.ExecutionDate).ThenBy(g => g.Key.DebtorIBAN))
                {
                    Payment debtor = byDate.First();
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
                    w.WriteElementString("ReqdExctnDt", byDate.Key.ExecutionDate.ToString("yyyy-MM-dd", inv));
                    w.WriteStartElement("Dbtr");
                    w.WriteElementString("Nm", Text(debtor.DebtorName, 70));
                    w.WriteEndElement();
                    WriteAccount(w, "DbtrAcct", debtor.DebtorIBAN);
                    WriteAgent(w, "DbtrAgt", debtor.DebtorBIC);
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
