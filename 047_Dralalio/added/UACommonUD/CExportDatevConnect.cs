// Added for the build: the booking export through DATEVconnect (CExportDatevConnect), whose class
// is not in the snapshot; called by the thumbnail view (UAThmbCtrl) and the system jobs. The
// bookings of the documents (main booking, or its splits when there are any) are sent as one
// accounting sequence (Buchungsstapel) into the current DATEV fiscal year with the DATEVconnect
// client of the bookkeeping (CCustomConnect over CDatevConnectFibu). The model class of the client
// (AccountingSequence) has no members, so the records are carried by a derived class whose members
// are serialized with the DATEVconnect names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DatevConnectApiClient.Models;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;
using UAManagement;

namespace Dralalio.UACommonUD
{
    /// <summary>An accounting sequence with its records, as DATEVconnect takes it.</summary>
    [DataContract]
    public class CDatevConnectAccountingSequence : AccountingSequence
    {
        [DataMember(Name = "accounting_reason", EmitDefaultValue = false)]
        public string AccountingReason { get; set; } = "independent_from_accounting_reason";

        [DataMember(Name = "date_from", EmitDefaultValue = false)]
        public string DateFrom { get; set; }

        [DataMember(Name = "date_to", EmitDefaultValue = false)]
        public string DateTo { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "accounting_records", EmitDefaultValue = false)]
        public List<CDatevConnectAccountingRecord> AccountingRecords { get; set; } = new List<CDatevConnectAccountingRecord>();
    }

    [DataContract]
    public class CDatevConnectAccountingRecord
    {
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "amount")]
        public double Amount { get; set; }

        [DataMember(Name = "debit_credit_identifier", EmitDefaultValue = false)]
        public string DebitCreditIdentifier { get; set; }

        [DataMember(Name = "currency_code", EmitDefaultValue = false)]
        public string CurrencyCode { get; set; }

        [DataMember(Name = "account_number")]
        public long AccountNumber { get; set; }

        [DataMember(Name = "contra_account_number")]
        public long ContraAccountNumber { get; set; }

        [DataMember(Name = "posting_key", EmitDefaultValue = false)]
        public string PostingKey { get; set; }

        [DataMember(Name = "document_field1", EmitDefaultValue = false)]
        public string DocumentField1 { get; set; }

        [DataMember(Name = "document_field2", EmitDefaultValue = false)]
        public string DocumentField2 { get; set; }

        [DataMember(Name = "posting_description", EmitDefaultValue = false)]
        public string PostingDescription { get; set; }

        [DataMember(Name = "kost1_cost_center_id", EmitDefaultValue = false)]
        public string Kost1 { get; set; }

        [DataMember(Name = "kost2_cost_center_id", EmitDefaultValue = false)]
        public string Kost2 { get; set; }

        [DataMember(Name = "eu_vat_id", EmitDefaultValue = false)]
        public string EuVatId { get; set; }
    }

    public class CExportDatevConnect
    {
        private readonly IExternFibu _externFibu;
        private readonly CMandantContext _mandContext;
        private readonly IWin32Window _owner;
        private readonly List<string> _log = new List<string>();

        /// <param name="bShowStdExportMessage">Show the result in a message box after each export call.</param>
        /// <param name="owner">Owner of the message boxes (may be null).</param>
        public CExportDatevConnect(IExternFibu externFibu, CMandantContext mandContext, bool bShowStdExportMessage, IWin32Window owner)
        {
            _externFibu = externFibu;
            _mandContext = mandContext;
            ShowStdExportMessage = bShowStdExportMessage;
            _owner = owner;
        }

        public bool ShowStdExportMessage { get; set; }

        /// <summary>Documents sent successfully.</summary>
        public int ExportedDocCounter { get; private set; }

        /// <summary>Documents handed to the export.</summary>
        public int ToExportedDocCounter { get; private set; }

        /// <summary>The messages of the export, one per line (empty when there were none).</summary>
        public string GetLogMessages()
        {
            return _log.Count == 0 ? "" : "\n" + string.Join("\n", _log);
        }

        public bool ExpStapel(CStack stack)
        {
            if (stack == null)
                return false;
            return ExpFolders(stack.ItemCollection.OfType<CFolder>().ToArray());
        }

        public bool ExpFolders(CFolder[] folders)
        {
            List<CCapUDDocument> docs = new List<CCapUDDocument>();
            foreach (CFolder f in folders ?? new CFolder[0])
                if (f != null)
                    docs.AddRange(f.ItemCollection.OfType<CCapUDDocument>());
            return ExpDocuments(docs.ToArray());
        }

        public bool ExpDocuments(CCapUDDocument[] docs)
        {
            docs = (docs ?? new CCapUDDocument[0]).Where(d => d != null).ToArray();
            ToExportedDocCounter += docs.Length;
            bool ok = Export(docs);
            if (ShowStdExportMessage)
            {
                string msg = string.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!{2}", ExportedDocCounter, ToExportedDocCounter, GetLogMessages());
                MessageBox.Show(_owner, msg, "Export DATEVconnect", MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
            return ok;
        }

        private bool Export(CCapUDDocument[] docs)
        {
            CDatevConnectFibu fibu = (_externFibu as CCustomConnect)?.ICustomFib as CDatevConnectFibu;
            if (fibu == null || fibu.DatevApiController == null)
            {
                _log.Add("Die Fibu ist nicht mit DATEVconnect verbunden.");
                return false;
            }
            if (docs.Length == 0)
                return true;

            CDatevConnectAccountingSequence seq = new CDatevConnectAccountingSequence
            {
                Description = "Export " + (_mandContext != null ? _mandContext.Data.BESCHR : "")
            };
            List<CCapUDDocument> sent = new List<CCapUDDocument>();
            DateTime from = DateTime.MaxValue, to = DateTime.MinValue;
            foreach (CCapUDDocument doc in docs)
            {
                try
                {
                    UDDocIndex idx = new UDDocIndex(doc.SystemContext);
                    if (idx.LoadFromDB(doc.SystemContext, doc.Guid) < 0 || idx.Sys_bu_MainRow == null)
                    {
                        _log.Add(string.Format("Die Buchungsdaten der Heftung {0} konnten nicht gelesen werden.", doc.Guid));
                        continue;
                    }
                    List<CDatevConnectAccountingRecord> records = BuildRecords(idx);
                    if (records.Count == 0)
                    {
                        _log.Add(string.Format("Die Heftung {0} enthält keine Buchung.", doc.Guid));
                        continue;
                    }
                    DateTime d = idx.Sys_bu_MainRow.BELEGDATUM;
                    if (d < from) from = d;
                    if (d > to) to = d;
                    seq.AccountingRecords.AddRange(records);
                    sent.Add(doc);
                }
                catch (Exception ex)
                {
                    _log.Add(string.Format("Heftung {0}: {1}", doc.Guid, ex.Message));
                }
            }
            if (sent.Count == 0)
                return false;
            seq.DateFrom = from.ToString("yyyy-MM-dd");
            seq.DateTo = to.ToString("yyyy-MM-dd");

            BoolResult res = fibu.DatevApiController.StammDatenOperator.WriteDatevBuchungsstapel(seq, fibu.DatevApiController.WirtschaftsJahr);
            if (res == null || !res.Result)
            {
                _log.Add(res != null && res.Error != null ? res.Error.ErrorMsg : "Der Buchungsstapel konnte nicht übertragen werden.");
                return false;
            }
            if (res.Error != null)
            {
                // DATEV took the sequence but reported problems with it.
                _log.Add(res.Error.ErrorMsg);
            }
            ExportedDocCounter += sent.Count;
            return true;
        }

        /// <summary>The main booking of a document, or its splits when it has any.</summary>
        private static List<CDatevConnectAccountingRecord> BuildRecords(UDDocIndex idx)
        {
            List<CDatevConnectAccountingRecord> list = new List<CDatevConnectAccountingRecord>();
            dSBewegungsDaten.SYS_BU_MAINRow main = idx.Sys_bu_MainRow;
            string wkz = main.IsNull("WKZ") || string.IsNullOrEmpty(main.WKZ) ? "EUR" : main.WKZ;
            string ustId = main.IsNull("UST_ID") ? null : main.UST_ID;
            string date = main.BELEGDATUM.ToString("yyyy-MM-dd");
            string sh = main.IsNull("SH") ? "" : main.SH;
            long konto = main.IsNull("KONTO") ? 0 : main.KONTO;

            if (idx.Sys_bu_SplitDataTable != null && idx.Sys_bu_SplitDataTable.Rows.Count > 0)
            {
                foreach (dSBewegungsDaten.SYS_BU_SPLITRow s in idx.Sys_bu_SplitDataTable.Rows)
                {
                    double amount = s.IsNull("BRUTTO") ? 0 : s.BRUTTO;
                    if (amount == 0)
                        continue;
                    list.Add(new CDatevConnectAccountingRecord
                    {
                        Date = date,
                        Amount = Math.Abs(amount),
                        DebitCreditIdentifier = SollHaben(sh, amount),
                        CurrencyCode = wkz,
                        AccountNumber = konto,
                        ContraAccountNumber = s.IsNull("GKONTO") ? 0 : s.GKONTO,
                        PostingKey = s.IsNull("SL_BU") ? null : s.SL_BU,
                        DocumentField1 = main.IsNull("BELEGFELD1") ? null : main.BELEGFELD1,
                        DocumentField2 = s.IsNull("BELEGFELD2") ? null : s.BELEGFELD2,
                        PostingDescription = s.IsNull("BUTEXT") ? null : s.BUTEXT,
                        Kost1 = s.IsNull("KOST1") ? null : s.KOST1,
                        Kost2 = s.IsNull("KOST2") ? null : s.KOST2,
                        EuVatId = ustId,
                    });
                }
                return list;
            }

            double brutto = main.IsNull("BRUTTO") ? 0 : main.BRUTTO;
            if (brutto == 0)
                return list;
            list.Add(new CDatevConnectAccountingRecord
            {
                Date = date,
                Amount = Math.Abs(brutto),
                DebitCreditIdentifier = SollHaben(sh, brutto),
                CurrencyCode = wkz,
                AccountNumber = konto,
                ContraAccountNumber = main.IsNull("GKONTO") ? 0 : main.GKONTO,
                PostingKey = main.IsNull("SL_BU") ? null : main.SL_BU,
                DocumentField1 = main.IsNull("BELEGFELD1") ? null : main.BELEGFELD1,
                DocumentField2 = main.IsNull("BELEGFELD2") ? null : main.BELEGFELD2,
                PostingDescription = main.IsNull("BUTEXT") ? null : main.BUTEXT,
                Kost1 = main.IsNull("KOST1") ? null : main.KOST1,
                Kost2 = main.IsNull("KOST2") ? null : main.KOST2,
                EuVatId = ustId,
            });
            return list;
        }

        /// <summary>The booking's own S/H mark, else the sign of the amount (negative = credit).</summary>
        private static string SollHaben(string sh, double amount)
        {
            if (sh == "S" || sh == "H")
                return sh;
            return amount < 0 ? "H" : "S";
        }
    }
}
