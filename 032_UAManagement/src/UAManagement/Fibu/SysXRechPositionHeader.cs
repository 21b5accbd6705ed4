/*
 * Stores and reads one row of invoice header data per document ID, covering type code, parties,
 * references, dates, totals, VAT and seller identifiers, in the table SYS_XRECH_POSITIONHEADER and
 * its archive twin SYS_XRECH_POSITIONHEADER_ARC. Create fills a SysXRechPositionHeaderInfo and
 * passes it to SaveToDB, which replaces any existing row for that ID. GetByIdAsync reads either
 * table, and the blocking wrappers GetByHeftID and GetFromArc choose which one. DeleteByHeftID
 * removes a live-table row. The caller supplies and keeps the ODBC connection: methods open it
 * when closed and never close it, and most failures come back through a BoolResult or the Error
 * property rather than as exceptions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using System.Threading.Tasks;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class SysXRechPositionHeader
    {
        /// <summary>
        /// Four public status texts for the result of checking an e-invoice: it conforms, it has
        /// deviations, it has errors, or it carries no check report. Nothing in this class reads
        /// them.
        /// </summary>
        public const string STR_ERechOk = "E-Rechnung entspricht den Vorgaben";
        public const string STR_ERechWarn = "E-Rechnung enthält Abweichungen";
        public const string STR_ERechErr = "E-Rechnung enthält Fehler";
        public const string STR_ERechNoCheck = "E-Rechnung enthält keinen Prüfbericht";
        /// <summary>
        /// The parameters map one to one onto SysXRechPositionHeaderInfo properties, and sID serves
        /// both as the object's ID and as the database key. The returned object is the one that was
        /// saved, so its unset dates may already have been rewritten to 1900-01-01 by SaveToDB.
        /// </summary>
        public static SysXRechPositionHeaderInfo Create(string sID,
            string sInvoiceTypeCode,
            string sBuyerReference,
            string InvoiceNumber,
            string PrecedingInvoiceReference,
            DateTime InvoiceIssueDate,
            string InvoiceCurrencyCode,
            string PurchaseOrderReference,
            DateTime PaymentDueDate,
            string SellerName,
            string BuyerName,
            decimal SumNetAmountAllLines,
            decimal SumOfAllowancesOnDocumentLevel,
            decimal SumOfChargesOnDocumentLevel,
            decimal TotalAmountWithoutVat,
            decimal TotalVatAmount,
            decimal TotalVatAmountInAccountingCurrency,
            decimal TotalAmountWithVat,
            decimal PaidAmount,
            decimal RoundingAmount,
            decimal DueAmount,
            bool HasThirdPartyPayment,
            string SellerVATIdentifier,
            string SellerTaxRegistrationIdentifier,
            DateTime dtActualDeliveryDate,
            OdbcConnection con)
        {
            var retValue = new SysXRechPositionHeaderInfo
            {
                ID = sID,
                InvoiceTypeCode = sInvoiceTypeCode,
                BuyerReference = sBuyerReference,
                InvoiceNumber = InvoiceNumber,
                PrecedingInvoiceReference = PrecedingInvoiceReference,
                InvoiceIssueDate = InvoiceIssueDate,
                InvoiceCurrencyCode = InvoiceCurrencyCode,
                PurchaseOrderReference = PurchaseOrderReference,
                PaymentDueDate = PaymentDueDate,
                SellerName = SellerName,
                BuyerName = BuyerName,
                SumNetAmountAllLines = SumNetAmountAllLines,
                Sum_of_allowances_on_document_level = SumOfAllowancesOnDocumentLevel,
                Sum_of_charges_on_document_level = SumOfChargesOnDocumentLevel,
                TotalAmountWithoutVAT = TotalAmountWithoutVat,
                Invoice_total_VAT_amount = TotalVatAmount,
                Invoice_total_VAT_amount_in_accounting_currency = TotalVatAmountInAccountingCurrency,
                TotalAmountWithVAT = TotalAmountWithVat,
                Paid_amount = PaidAmount,
                Rounding_amount = RoundingAmount,
                AmountDueForPayment = DueAmount,
                HasThirdPartyPayment = HasThirdPartyPayment,
                SellerVATIdentifier = SellerVATIdentifier,
                SellerTaxRegistrationIdentifier = SellerTaxRegistrationIdentifier,
                ActualDeliveryDate = dtActualDeliveryDate
            };

            // SaveToDB opens the connection with con.Open() before its try block, so a failure to
            // open reaches Create's caller as an exception instead of a BoolResult.
            var saveResult = SaveToDB(retValue, sID, con);
            if (!saveResult.Result)
            {
                // On a failed save, the caller gets a fresh object whose only set member is Error,
                // and every invoice field is default. Callers should test Error before using the
                // data.
                retValue = new SysXRechPositionHeaderInfo
                {
                    Error = saveResult.Error
                };
            }
            return retValue;
        }
        /// <summary>
        /// Deletes outside any transaction, and the affected-row count is ignored, so an ID with no
        /// row still returns Result = true.
        /// </summary>
        public static BoolResult DeleteByHeftID(string docUID, OdbcConnection con)
        {
            var retValue = new BoolResult(true);
            // OpenDatabaseConnectionIfClosed is asked first. If it reports failure, no SQL is run
            // and the returned BoolResult carries the open error.
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                retValue.Result = false;
                retValue.Error = new CManageError("Datenbank konnte nicht geöffnet werden: DeleteByHeftID");
            }
            else
            {
                try
                {
                    OdbcCommand cmd = new OdbcCommand("", con)
                    {CommandText= "delete from SYS_XRECH_POSITIONHEADER where ID=? " };
                    // ODBC binds '?' markers by position, so the empty parameter name has no
                    // effect. The one value binds to the single marker in the WHERE clause.
                    cmd.Parameters.AddWithValue("",docUID);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // The exception itself is dropped. Only this fixed message reaches the caller,
                    // so the database error text is lost here, unlike in SaveToDB and SaveToArc.
                    retValue.Result = false;
                    retValue.Error = new CManageError("Fehler beim Löschen der Hauptbchungsdaten: DeleteByHeftID");
                }
            }

            return retValue;
        }

        /// <summary>
        /// This is a synchronous wrapper that blocks on GetByIdAsync against the live table. An ID
        /// with no row returns a default object with Error unset.
        /// </summary>
        public static SysXRechPositionHeaderInfo GetByHeftID(string docUID, OdbcConnection con)
        {
            var task = GetByIdAsync(docUID, con);
            task.Wait();
            return task.Result;
        }

        #region Get / Save Add - Funktionen ==============================================
        /// <summary>
        /// The key written is docUID, not mainRow.ID, so the two can differ. Create passes the same
        /// value for both. The caller's mainRow is changed when its dates are still unset.
        /// </summary>
        public static BoolResult SaveToDB(SysXRechPositionHeaderInfo mainRow, string docUID, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }

            BoolResult retValue = new BoolResult(true, string.Empty);
            OdbcTransaction trans = null;
            try
            {
                // Delete-then-insert makes saving idempotent per ID: a second save for the same
                // document replaces the row instead of adding a duplicate. The two commands run
                // in one transaction, so if the insert fails the delete is rolled back and the
                // method returns false with the old row kept.
                trans = con.BeginTransaction();
                // The parameter name "HEFT_ID" plays no part, because ODBC matches '?' markers by
                // position only.
                OdbcCommand delCmd = new OdbcCommand("DELETE FROM SYS_XRECH_POSITIONHEADER WHERE ID=?", con, trans);
                delCmd.Parameters.AddWithValue("HEFT_ID", docUID);
                delCmd.ExecuteNonQuery();
                OdbcCommand cmd = new OdbcCommand(@"INSERT INTO SYS_XRECH_POSITIONHEADER (
                    ID,
                    INVOICETYPECODE,
                    BUYERREFERENCE,
                    INVOICENUMBER,
                    PRECEDINGINVOICEREFERENCE,
                    INVOICEISSUEDATE,
                    INVOICECURRENCYCODE,
                    PURCHASEORDERREFERENCE,
                    PAYMENTDUEDATE,
                    SELLERNAME,
                    BUYERNAME,
                    SUMNETAMOUNTALLLINES,
                    SUMOFALLOWANCESONDOCUMENTLEVEL,
                    SUMOFCHARGESONDOCUMENTLEVEL,
                    TOTALAMOUNTWITHOUTVAT,
                    TOTALVATAMOUNT,
                    TOTALVATAMOUNTINACCOUNTINGCURRENCY,
                    TOTALAMOUNTWITHVAT,
                    PAIDAMOUNT,
                    ROUNDINGAMOUNT,
                    DUEAMOUNT,
                    HASTHIRDPARTYPAYMENT,
                    SELLERVATIDENTIFIER,
                    SELLERTAXREGISTRATIONIDENTIFIER,
                    ACTUALDELIVERYDATE
                    ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);

                // The order of these AddWithValue calls must follow the column list exactly, with
                // 25 columns, 25 markers and 25 values. Adding a column means adding its marker
                // and a value at the same position. Null strings are sent as "", so text columns
                // never receive NULL.
                cmd.Parameters.AddWithValue("",docUID);       
                cmd.Parameters.AddWithValue("",mainRow.InvoiceTypeCode ?? "");
                cmd.Parameters.AddWithValue("",mainRow.BuyerReference ?? "");
                cmd.Parameters.AddWithValue("",mainRow.InvoiceNumber ?? "");      
                cmd.Parameters.AddWithValue("",mainRow.PrecedingInvoiceReference ?? "");
                // An unset date of 0001-01-01 becomes 1900-01-01, as in SaveToArc.
                if (mainRow.InvoiceIssueDate == new DateTime(1, 1, 1))
                    mainRow.InvoiceIssueDate = new DateTime(1900, 1, 1);
                // An example: a default InvoiceIssueDate of 0001-01-01 is stored as 1900-01-01. A
                // later read returns 1900-01-01, not the year-1 value.
                cmd.Parameters.AddWithValue("",mainRow.InvoiceIssueDate);
                cmd.Parameters.AddWithValue("",mainRow.InvoiceCurrencyCode ?? "");
                cmd.Parameters.AddWithValue("",mainRow.PurchaseOrderReference ?? "");
                // PaymentDueDate gets the same year-1 to 1900 replacement, and it is also written
                // back into mainRow.
                if (mainRow.PaymentDueDate == new DateTime(1, 1, 1))
                    mainRow.PaymentDueDate = new DateTime(1900, 1, 1);
                cmd.Parameters.AddWithValue("",mainRow.PaymentDueDate);
                cmd.Parameters.AddWithValue("",mainRow.SellerName ?? "");
                cmd.Parameters.AddWithValue("",mainRow.BuyerName ?? "");
                cmd.Parameters.AddWithValue("",mainRow.SumNetAmountAllLines);
                cmd.Parameters.AddWithValue("",mainRow.Sum_of_allowances_on_document_level);
                cmd.Parameters.AddWithValue("",mainRow.Sum_of_charges_on_document_level);
                cmd.Parameters.AddWithValue("",mainRow.TotalAmountWithoutVAT);
                cmd.Parameters.AddWithValue("",mainRow.Invoice_total_VAT_amount);
                cmd.Parameters.AddWithValue("",mainRow.Invoice_total_VAT_amount_in_accounting_currency);
                cmd.Parameters.AddWithValue("",mainRow.TotalAmountWithVAT);
                cmd.Parameters.AddWithValue("",mainRow.Paid_amount);
                cmd.Parameters.AddWithValue("",mainRow.Rounding_amount);
                cmd.Parameters.AddWithValue("",mainRow.AmountDueForPayment);
                // The bool is bound as is, and its database form depends on the ODBC driver.
                // GetByIdAsync treats only the text "1" as true, so both ends must agree.
                cmd.Parameters.AddWithValue("",mainRow.HasThirdPartyPayment);
                cmd.Parameters.AddWithValue("",mainRow.SellerVATIdentifier ?? "");
                cmd.Parameters.AddWithValue("",mainRow.SellerTaxRegistrationIdentifier ?? "");
                // ActualDeliveryDate is the one nullable column here. With no value, DBNull is
                // bound so the column is stored as NULL instead of a fake date.
                if (mainRow.ActualDeliveryDate.HasValue)
                {
                    cmd.Parameters.AddWithValue("", mainRow.ActualDeliveryDate.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                // The insert command was built without the transaction, so it is attached here.
                // ADO.NET rejects a command on a connection that has a pending local transaction
                // unless the command is enlisted in it.
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Errors from the rollback are swallowed so the original exception is the one
                // reported. ex.ToString() carries the type, message and stack trace into the
                // error.
                if (trans != null)
                {
                    try { trans.Rollback(); } catch (Exception) { }
                }
                retValue.Error = new CManageError(ex.ToString());
                retValue.Result = false;
            }

            return retValue;
        }

        /// <summary>
        /// SaveToArc writes the same 25 columns as SaveToDB, in the same order, but to the archive
        /// table and keyed by archiveDocUID. Both methods have to be changed together when a column
        /// is added.
        /// </summary>
        public static BoolResult SaveToArc(SysXRechPositionHeaderInfo mainRow, string archiveDocUID, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
            {
                // As in SaveToDB, opening the connection sits outside the try block, so an
                // exception from Open is not turned into a BoolResult.
                con.Open();
            }

            BoolResult retValue = new BoolResult(true, string.Empty);
            OdbcTransaction trans = null;
            try
            {
                // Same replace-by-ID pattern as SaveToDB, against the archive table, in one
                // transaction; a failed insert keeps the old archive row for this ID.
                trans = con.BeginTransaction();
                OdbcCommand delCmd = new OdbcCommand("DELETE FROM SYS_XRECH_POSITIONHEADER_ARC WHERE ID=?", con, trans);
                delCmd.Parameters.AddWithValue("", archiveDocUID);
                delCmd.ExecuteNonQuery();
                OdbcCommand cmd = new OdbcCommand(@"INSERT INTO SYS_XRECH_POSITIONHEADER_ARC (
                    ID,
                    INVOICETYPECODE,
                    BUYERREFERENCE,
                    INVOICENUMBER,
                    PRECEDINGINVOICEREFERENCE,
                    INVOICEISSUEDATE,
                    INVOICECURRENCYCODE,
                    PURCHASEORDERREFERENCE,
                    PAYMENTDUEDATE,
                    SELLERNAME,
                    BUYERNAME,
                    SUMNETAMOUNTALLLINES,
                    SUMOFALLOWANCESONDOCUMENTLEVEL,
                    SUMOFCHARGESONDOCUMENTLEVEL,
                    TOTALAMOUNTWITHOUTVAT,
                    TOTALVATAMOUNT,
                    TOTALVATAMOUNTINACCOUNTINGCURRENCY,
                    TOTALAMOUNTWITHVAT,
                    PAIDAMOUNT,
                    ROUNDINGAMOUNT,
                    DUEAMOUNT,
                    HASTHIRDPARTYPAYMENT,
                    SELLERVATIDENTIFIER,
                    SELLERTAXREGISTRATIONIDENTIFIER,
                    ACTUALDELIVERYDATE
                    ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);

                // Positional binding applies here too, and each value must stay in step with its
                // column in the INSERT list above.
                cmd.Parameters.AddWithValue("", archiveDocUID);
                cmd.Parameters.AddWithValue("", mainRow.InvoiceTypeCode ?? "");
                cmd.Parameters.AddWithValue("", mainRow.BuyerReference ?? "");
                cmd.Parameters.AddWithValue("", mainRow.InvoiceNumber ?? "");
                cmd.Parameters.AddWithValue("", mainRow.PrecedingInvoiceReference ?? "");
                // DateTime.MinValue (year 1) marks an unset date; it is replaced by 1900-01-01
                // before binding, and the replacement is written back into mainRow, so the
                // caller's object is changed too, as in SaveToDB.
                if(mainRow.InvoiceIssueDate == new DateTime(1, 1, 1))
                    mainRow.InvoiceIssueDate = new DateTime(1900, 1, 1) ;
                cmd.Parameters.AddWithValue("", mainRow.InvoiceIssueDate);
                cmd.Parameters.AddWithValue("", mainRow.InvoiceCurrencyCode ?? "");
                cmd.Parameters.AddWithValue("", mainRow.PurchaseOrderReference ?? "");
                if (mainRow.PaymentDueDate == new DateTime(1, 1, 1))
                    mainRow.PaymentDueDate = new DateTime(1900, 1, 1);
                cmd.Parameters.AddWithValue("", mainRow.PaymentDueDate);
                cmd.Parameters.AddWithValue("", mainRow.SellerName ?? "");
                cmd.Parameters.AddWithValue("", mainRow.BuyerName ?? "");
                cmd.Parameters.AddWithValue("", mainRow.SumNetAmountAllLines);
                cmd.Parameters.AddWithValue("", mainRow.Sum_of_allowances_on_document_level);
                cmd.Parameters.AddWithValue("", mainRow.Sum_of_charges_on_document_level);
                cmd.Parameters.AddWithValue("", mainRow.TotalAmountWithoutVAT);
                cmd.Parameters.AddWithValue("", mainRow.Invoice_total_VAT_amount);
                cmd.Parameters.AddWithValue("", mainRow.Invoice_total_VAT_amount_in_accounting_currency);
                cmd.Parameters.AddWithValue("", mainRow.TotalAmountWithVAT);
                cmd.Parameters.AddWithValue("", mainRow.Paid_amount);
                cmd.Parameters.AddWithValue("", mainRow.Rounding_amount);
                cmd.Parameters.AddWithValue("", mainRow.AmountDueForPayment);
                cmd.Parameters.AddWithValue("", mainRow.HasThirdPartyPayment);
                cmd.Parameters.AddWithValue("", mainRow.SellerVATIdentifier ?? "");
                cmd.Parameters.AddWithValue("", mainRow.SellerTaxRegistrationIdentifier ?? "");
                // When no delivery date is set, NULL is bound, the same as in SaveToDB.
                if (mainRow.ActualDeliveryDate.HasValue)
                {
                    cmd.Parameters.AddWithValue("", mainRow.ActualDeliveryDate.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback runs inside its own try so that the insert or delete exception
                // stays the reported cause.
                if (trans != null)
                {
                    try { trans.Rollback(); } catch (Exception) { }
                }
                retValue.Error = new CManageError(ex.ToString());
                retValue.Result = false;
            }

            return retValue;
        }

        /// <summary>
        /// This blocking wrapper sets isArchive to true, so the row is read from the archive table
        /// and not the live one.
        /// </summary>
        public static SysXRechPositionHeaderInfo GetFromArc(string archiveDocUID, OdbcConnection con)
        {
            var task = GetByIdAsync(archiveDocUID, con, true);
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// Reads at most the first row whose ID matches. With no row, the result is a default
        /// object with Error unset, and a caller can tell that case apart by ID still being null.
        /// </summary>
        public static async Task<SysXRechPositionHeaderInfo> GetByIdAsync(string sUID, OdbcConnection con, bool isArchive = false)
        {
            var retValue = new SysXRechPositionHeaderInfo();
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                // The message names GetFromArc even when the live table was requested, so it does
                // not tell which table was meant.
                retValue.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetFromArc");
            }
            else
            {

                // The table name comes only from these two literals, so the concatenated SQL can
                // take no other form. The ID is still bound as a parameter.
                var tablename = isArchive ? "SYS_XRECH_POSITIONHEADER_ARC" : "SYS_XRECH_POSITIONHEADER";
                var sql = "select * from " + tablename + " where ID=?";
                OdbcCommand cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", sUID);
                try
                {
                    // Every parse and cast below runs inside this try block. The first failing
                    // column stops the mapping, and Error is set on an object that may be only
                    // partly filled.
                    using (DbDataReader dr = await cmd.ExecuteReaderAsync())
                    {
                        if (await dr.ReadAsync())
                        {
                            // Decimals are read by turning the column into text and parsing it
                            // with the current culture. A NULL column becomes "" and decimal.Parse
                            // throws. Because DUEAMOUNT is mapped first, a NULL there leaves every
                            // other field at its default.
                            retValue.AmountDueForPayment = decimal.Parse(dr["DUEAMOUNT"].ToString());
                            retValue.BuyerName = dr["BUYERNAME"].ToString();
                            retValue.BuyerReference = dr["BUYERREFERENCE"].ToString();
                            // Only the exact text "1" maps to true. Any other form, such as
                            // "True", "0" or an empty string from NULL, gives false.
                            retValue.HasThirdPartyPayment = dr["HASTHIRDPARTYPAYMENT"].ToString() == "1";
                            retValue.ID = dr["ID"].ToString();
                            retValue.InvoiceCurrencyCode = dr["INVOICECURRENCYCODE"].ToString();
                            // A direct cast means a NULL date throws InvalidCastException and
                            // lands in the catch. Dates saved as 0001-01-01 come back as
                            // 1900-01-01 because of the replacement made when saving.
                            retValue.InvoiceIssueDate = (DateTime)dr["INVOICEISSUEDATE"];
                            retValue.InvoiceNumber = dr["INVOICENUMBER"].ToString();
                            retValue.InvoiceTypeCode = dr["INVOICETYPECODE"].ToString();
                            retValue.Invoice_total_VAT_amount = decimal.Parse(dr["TOTALVATAMOUNT"].ToString());
                            retValue.Invoice_total_VAT_amount_in_accounting_currency = decimal.Parse(dr["TOTALVATAMOUNTINACCOUNTINGCURRENCY"].ToString());
                            retValue.Paid_amount = decimal.Parse(dr["PAIDAMOUNT"].ToString());
                            retValue.PaymentDueDate = (DateTime)dr["PAYMENTDUEDATE"];
                            retValue.PrecedingInvoiceReference = dr["PRECEDINGINVOICEREFERENCE"].ToString();
                            retValue.PurchaseOrderReference = dr["PURCHASEORDERREFERENCE"].ToString();
                            retValue.Rounding_amount = decimal.Parse(dr["ROUNDINGAMOUNT"].ToString());
                            retValue.SellerName = dr["SELLERNAME"].ToString();
                            retValue.SumNetAmountAllLines = decimal.Parse(dr["SUMNETAMOUNTALLLINES"].ToString());
                            retValue.Sum_of_allowances_on_document_level = decimal.Parse(dr["SUMOFALLOWANCESONDOCUMENTLEVEL"].ToString());
                            retValue.Sum_of_charges_on_document_level = decimal.Parse(dr["SUMOFCHARGESONDOCUMENTLEVEL"].ToString());
                            retValue.TotalAmountWithoutVAT = decimal.Parse(dr["TOTALAMOUNTWITHOUTVAT"].ToString());
                            retValue.TotalAmountWithVAT = decimal.Parse(dr["TOTALAMOUNTWITHVAT"].ToString());
                            retValue.SellerVATIdentifier = dr["SELLERVATIDENTIFIER"].ToString();
                            retValue.SellerTaxRegistrationIdentifier = dr["SELLERTAXREGISTRATIONIDENTIFIER"].ToString();
                            DateTime actualDelDate;
                            // Unlike the other dates, a NULL or unparsable ACTUALDELIVERYDATE does
                            // not fail the read. The property simply stays without a value.
                            if(dr["ACTUALDELIVERYDATE"]!= DBNull.Value && DateTime.TryParse(dr["ACTUALDELIVERYDATE"].ToString(), out actualDelDate))
                            {
                                retValue.ActualDeliveryDate = actualDelDate;
                            }
                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The caught exception is passed into CManageError together with a fixed
                    // message. That message speaks of deleting although this is a read.
                    retValue.Error = new CManageError("Fehler beim Löschen der Hauptbchungsdaten: GetByIdAsync", ex);
                }
            }
            return retValue;
        }
        #endregion
    }
    /// <summary>
    /// The data carrier moved between the methods above. It has every persisted header field from
    /// CoreBookingDataViewModel, plus the ID key and an Error slot that is set when a save or read
    /// fails.
    /// </summary>
    [Serializable]
    public class SysXRechPositionHeaderInfo : CoreBookingDataViewModel, IManageInfo
    {
        /// <summary>
        /// Used by GetByIdAsync as the starting result and by Create's failure path, where only
        /// Error is then set.
        /// </summary>
        public SysXRechPositionHeaderInfo() { }

        /// <summary>
        /// Copies all 24 persisted header fields from coreInvoiceData and uses sDocId as the ID. A
        /// field added to the table must also be copied here, or it will be saved with its default
        /// value.
        /// </summary>
        public SysXRechPositionHeaderInfo(string sDocId, CoreBookingDataViewModel coreInvoiceData)
        {
            ID = sDocId; 
            InvoiceTypeCode = coreInvoiceData.InvoiceTypeCode;
            BuyerReference = coreInvoiceData.BuyerReference;
            InvoiceNumber = coreInvoiceData.InvoiceNumber;
            PrecedingInvoiceReference = coreInvoiceData.PrecedingInvoiceReference;
            InvoiceIssueDate = coreInvoiceData.InvoiceIssueDate;
            InvoiceCurrencyCode = coreInvoiceData.InvoiceCurrencyCode;
            PurchaseOrderReference = coreInvoiceData.PurchaseOrderReference;
            PaymentDueDate = coreInvoiceData.PaymentDueDate;
            SellerName = coreInvoiceData.SellerName;
            BuyerName = coreInvoiceData.BuyerName;
            SumNetAmountAllLines = coreInvoiceData.SumNetAmountAllLines;
            Sum_of_allowances_on_document_level = coreInvoiceData.Sum_of_allowances_on_document_level;
            Sum_of_charges_on_document_level = coreInvoiceData.Sum_of_charges_on_document_level;
            TotalAmountWithoutVAT = coreInvoiceData.TotalAmountWithoutVAT;
            Invoice_total_VAT_amount = coreInvoiceData.Invoice_total_VAT_amount;
            Invoice_total_VAT_amount_in_accounting_currency = coreInvoiceData.Invoice_total_VAT_amount_in_accounting_currency;
            TotalAmountWithVAT = coreInvoiceData.TotalAmountWithVAT;
            Paid_amount = coreInvoiceData.Paid_amount;
            Rounding_amount = coreInvoiceData.Rounding_amount;
            AmountDueForPayment = coreInvoiceData.AmountDueForPayment;
            HasThirdPartyPayment = coreInvoiceData.HasThirdPartyPayment;
            SellerVATIdentifier = coreInvoiceData.SellerVATIdentifier;
            SellerTaxRegistrationIdentifier = coreInvoiceData.SellerTaxRegistrationIdentifier;
            ActualDeliveryDate = coreInvoiceData.ActualDeliveryDate;
        }
        public string ID { get; set; }
        /// <summary>
        /// Error is null after a successful read or a successful Create. When it is set, the other
        /// properties are not reliable.
        /// </summary>
        public CManageError Error { get; set; }
    }


}
