using System;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Tests.Shared;
using UAManagement.Fibu;
using Xunit;

namespace OwnCode.Tests
{
    public class SepaExportTests
    {
        // The message the export ends with (shown to the user).
        class RecordingMessageBox : IUAMessageBox
        {
            public string Text = "";
            public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { Text += text; return DialogResult.OK; }
            public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton btn) => Show(text, caption, buttons, icon);
            public void ShowError(string text, string caption) { Text += text; }
            public void ShowWarning(string text, string caption) { Text += text; }
            public void ShowArcDocResult(int iDiffCount) { }
            public void ShowArcDocResult(int nCountAll, int nCountInt, int? nCountExt, string sDetails) { }
            public bool EnableArcResult { get; set; }
        }

        static readonly XNamespace Ns = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";

        static void Sql(OdbcConnection con, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        // error state and message of the payment record, SEPA state of its document
        static string State(OdbcConnection con, string heftId)
        {
            using (OdbcCommand cmd = new OdbcCommand("SELECT Z.ERR_STATE, Z.ERR_MSG, H.SEPA_STATE FROM SYS_ZV Z JOIN SYS_DMS_HEFT H ON H.ID = Z.HEFT_ID WHERE Z.HEFT_ID = ?", con))
            {
                cmd.Parameters.AddWithValue("", heftId);
                using (OdbcDataReader r = cmd.ExecuteReader())
                {
                    r.Read();
                    return r[0] + "|" + r[1] + "|" + r[2];
                }
            }
        }

        static ZVInfo Record(string heftId, string payer, string payerIban, string payee, string payeeIban, decimal amount)
        {
            return new ZVInfo
            {
                MANDNR = 1, KANZLEI = 0, BETRIEBNR = 0, FIBU = 0, HEFT_ID = heftId,
                ZAHLER_KONTOINHABER = payer, ZAHLER_IBAN = payerIban, ZAHLER_BIC = "GENODEF1XYZ",
                EMPFAENGER_NAME = payee, EMPFAENGER_IBAN = payeeIban, EMPFAENGER_BIC = "COBADEFFXXX",
                RECHNUNGSBETRAG = 100m, SKONTO_BETRAG = 3m, SKONTO_PRZ = 3m, ZAHLUNGSBETRAG = amount,
                ZAHLBAR_AM = DateTime.Today.AddDays(5), BELEGNR1 = "RE-" + heftId,
                TEXT = "Rg. " + heftId, TEXT2 = "Kd 815", ZAHLER_STRASSE = "", ZAHLER_ORT = "", BELEGNR2 = ""
            };
        }

        // The SEPA transfer of a stack pays each document's payment record: payment amount, payee
        // and payer accounts, payable date and both reference texts; a record without payee IBAN is
        // left out and marked with its reason.
        [Fact]
        public void SepaFileIsBuiltFromTheDocumentsPaymentRecords()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            RecordingMessageBox box = new RecordingMessageBox();
            sc.Resources.MessageBox = box;

            string stack = Guid.NewGuid().ToString("N").ToUpper(), folder = Guid.NewGuid().ToString("N").ToUpper();
            string[] docs = Enumerable.Range(0, 3).Select(i => Guid.NewGuid().ToString("N").ToUpper()).ToArray();
            string dir = Path.Combine(Path.GetTempPath(), stack);
            Directory.CreateDirectory(dir);
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    for (int i = 0; i < docs.Length; i++)
                        Sql(con, "INSERT INTO SYS_DMS_HEFT (ID, NAME, POS, MAPPEN_ID, STAPEL_ID, STAT_ARC, STAT_EXP_FIBU, STAT_EXP_DMS, STAT_GESP, SIGNAL_STATE, SEPA_STATE) VALUES (?, ?, ?, ?, ?, 0, 0, 0, 0, 0, ?)",
                            docs[i], "Beleg " + i, i, folder, stack, (int)SEPA_State.EXPORT_READY);
                    ZV.Create(Record(docs[0], "Muster GmbH", "DE02120300000000202051", "Lieferant A", "DE89370400440532013000", 97m), con);
                    ZV.Create(Record(docs[1], "Muster GmbH Zweitkonto", "DE02500105170137075030", "Lieferant B", "DE75512108001245126199", 50.5m), con);
                    ZV.Create(Record(docs[2], "Muster GmbH", "DE02120300000000202051", "Lieferant C", "", 20m), con);

                    // the stack's documents as the stack manager holds them
                    CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.UD);
                    CStack sepaStack = new CStack(stack, "SEPA", "", UniarchModul.UD, 0, manager);
                    CFolder mappe = new CFolder(folder, "Mappe", stack, 0, sepaStack);
                    CCapUDDocument[] stackDocs = docs.Select((d, i) => new CCapUDDocument(d, "Beleg " + i, mappe, UniarchModul.UD, i)).ToArray();

                    new SEPAExport(uc).ExportSepaData(stackDocs, "Sachbearbeiter", "", "", false, new DirectoryInfo(dir));

                    XDocument file = XDocument.Load(Directory.GetFiles(dir, "SEPA_*.xml").Single());
                    XElement hdr = file.Descendants(Ns + "GrpHdr").Single();
                    Assert.Equal("2", hdr.Element(Ns + "NbOfTxs").Value);
                    Assert.Equal("147.50", hdr.Element(Ns + "CtrlSum").Value);
                    Assert.Equal("Sachbearbeiter", hdr.Element(Ns + "InitgPty").Element(Ns + "Nm").Value);

                    // one payment block per payer account
                    XElement[] blocks = file.Descendants(Ns + "PmtInf").ToArray();
                    Assert.Equal(2, blocks.Length);
                    XElement a = blocks.Single(b => b.Element(Ns + "DbtrAcct").Element(Ns + "Id").Element(Ns + "IBAN").Value == "DE02120300000000202051");
                    Assert.Equal(DateTime.Today.AddDays(5).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), a.Element(Ns + "ReqdExctnDt").Value);
                    Assert.Equal("Muster GmbH", a.Element(Ns + "Dbtr").Element(Ns + "Nm").Value);
                    Assert.Equal("GENODEF1XYZ", a.Element(Ns + "DbtrAgt").Element(Ns + "FinInstnId").Element(Ns + "BIC").Value);
                    XElement tx = a.Element(Ns + "CdtTrfTxInf");
                    Assert.Equal(("RE-" + docs[0]).Substring(0, 35), tx.Element(Ns + "PmtId").Element(Ns + "EndToEndId").Value);
                    Assert.Equal("97.00", tx.Element(Ns + "Amt").Element(Ns + "InstdAmt").Value);
                    Assert.Equal("EUR", tx.Element(Ns + "Amt").Element(Ns + "InstdAmt").Attribute("Ccy").Value);
                    Assert.Equal("COBADEFFXXX", tx.Element(Ns + "CdtrAgt").Element(Ns + "FinInstnId").Element(Ns + "BIC").Value);
                    Assert.Equal("Lieferant A", tx.Element(Ns + "Cdtr").Element(Ns + "Nm").Value);
                    Assert.Equal("DE89370400440532013000", tx.Element(Ns + "CdtrAcct").Element(Ns + "Id").Element(Ns + "IBAN").Value);
                    Assert.Equal("Rg. " + docs[0] + " Kd 815", tx.Element(Ns + "RmtInf").Element(Ns + "Ustrd").Value);
                    XElement b2 = blocks.Single(b => b != a);
                    Assert.Equal("Muster GmbH Zweitkonto", b2.Element(Ns + "Dbtr").Element(Ns + "Nm").Value);
                    Assert.Equal("50.50", b2.Descendants(Ns + "InstdAmt").Single().Value);

                    Assert.Contains("Beleg 2: Empfänger ohne IBAN", box.Text);
                    // the record without payee IBAN is marked, the paid documents are exported
                    Assert.Equal("1|Empfänger ohne IBAN|" + (int)SEPA_State.EXPORT_READY, State(con, docs[2]));
                    Assert.Equal("0||" + (int)SEPA_State.EXPORTED, State(con, docs[0]));
                    Assert.Equal("0||" + (int)SEPA_State.EXPORTED, State(con, docs[1]));
                }
                finally
                {
                    Sql(con, "DELETE FROM SYS_ZV WHERE HEFT_ID IN (?, ?, ?)", docs[0], docs[1], docs[2]);
                    Sql(con, "DELETE FROM SYS_DMS_HEFT WHERE STAPEL_ID = ?", stack);
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
