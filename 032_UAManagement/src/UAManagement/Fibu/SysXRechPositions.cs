/*
 * Reads and writes the line items of an electronic invoice, stored one row per position in
 * SYS_XRECH_POSITIONS, with a parallel SYS_XRECH_POSITIONS_ARC table for archived documents. Every
 * row is tied to its invoice document by the UID column, and all SQL uses positional ODBC "?"
 * parameters. The synchronous wrappers call the async readers and block on them, turning failures
 * into a CManageError on the result object. Both multi-row readers build models through one shared
 * row mapper, which also reports whether annotations exist for each position. The caller supplies
 * the OdbcConnection; most methods open it first when it is closed, but the single-line lookup by
 * line identifier expects it to be usable already.
 */
using UAManagement.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using System.Threading.Tasks;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Static data access for invoice positions; it holds no state, so each call depends only on
    /// its arguments and the passed connection.
    /// </summary>
    public class SysXRechPositions
    {
        /// <summary>
        /// Removes every position row whose UID equals the given document id. The result stays true
        /// even when no row matched, and exceptions from ExecuteNonQuery are not caught.
        /// </summary>
        public static BoolResult DeleteByDocID(string sDocId, OdbcConnection con)
        {
            BoolResult pRes = new BoolResult(true, (string)null);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                pRes.Result = false;
                pRes.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return pRes;
            }

            // ODBC ignores parameter names and binds values to the "?" placeholders in the order
            // they are added, which is why every AddWithValue in this class passes an empty name.
            OdbcCommand cmd = new OdbcCommand("delete from SYS_XRECH_POSITIONS where UID=? ", con);
            cmd.Parameters.AddWithValue("", sDocId);
            cmd.ExecuteNonQuery();

            return pRes;
        }

        /// <summary>
        /// Loads all positions of one document from the live table and wraps each model with the
        /// document id. On success with no matching rows, Results is an empty array.
        /// </summary>
        public static InvoicePositionDataViewModelInfos GetByID(string sUID, OdbcConnection con)
        {
            InvoicePositionDataViewModelInfos pRes = new InvoicePositionDataViewModelInfos();

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                pRes.Error = new CManageError("Datenbank konnte nicht geöffnet werden: GetByID");
                return pRes;
            }

            // GetByIdAsync throws if the connection cannot be opened, and ends up faulted on query
            // errors. The AggregateException that Wait() rethrows is caught, so those failures
            // reach the IsFaulted branch below.
            var task = SysXRechPositions.GetByIdAsync(sUID, con);
            try
            {
                task.Wait();
            }
            catch (AggregateException)
            {
            }
            // A faulted task still gets an empty Results array, so callers can iterate without
            // checking for null.
            if(task.IsFaulted)
            {
                pRes.Results = new InvoicePositionDataViewModelInfo[0];
                pRes.Error = new CManageError("Fehler beim Abrufen der Positionen: GetByID", task.Exception);
                return pRes;
            }
            pRes.Results = task.Result.Select(model => new InvoicePositionDataViewModelInfo(sUID, model)).ToArray();

            return pRes;
        }
        /// <summary>
        /// Returns a single position matched by document id and line identifier, or null. Null
        /// means either no row or a swallowed database error, because the async method catches
        /// every exception. Exceptions from Wait() are not caught here.
        /// </summary>
        public static InvoicePositionDataViewModelInfo GetByID(string sUID, string sINVOICELINEIDENTIFIER, OdbcConnection con)
        {
            // Unlike the other readers, this path never calls OpenDatabaseConnectionIfClosed, so
            // the connection must already be open.
            var task = SysXRechPositions.GetByIdAsync(sUID, sINVOICELINEIDENTIFIER, con);
            task.Wait();

            return task.Result;
        }
        /// <summary>
        /// Inserts each given position under sDocID, into the archive table when bIsArchive is set.
        /// The UID stored in each position object is ignored in favour of sDocID. An empty array
        /// inserts nothing and reports success.
        /// </summary>
        public static BoolResult SaveToDB(InvoicePositionDataViewModelInfo[] sysXRechPositions, string sDocID, OdbcConnection con, bool bIsArchive = false)
        {
            BoolResult pRes = new BoolResult(true, (string)null);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                pRes.Result = false;
                pRes.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return pRes;
            }

            // The loop stops at the first insert that affects no row. Rows inserted before that
            // point stay in the table, since no transaction wraps the loop.
            foreach (InvoicePositionDataViewModelInfo infoPosition in sysXRechPositions)
            {
                // Only the table name depends on bIsArchive; the column list and parameter order
                // are the same for both tables.
                string sTable = bIsArchive ? "SYS_XRECH_POSITIONS_ARC" : "SYS_XRECH_POSITIONS";
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "insert into " + sTable + @" 
(
ID,								
UID,																																
INVOICELINEIDENTIFIER ,					
ITEMSELLERSIDENTIFIER,					
ITEMNAME,								
INVOICEDQUANTITY,						
INVOICEDQUANTITYUNITOFMEASURECODE,		
ITEMNETPREIS,							
INVOICELINENETAMOUNT,					
VATCODE,								
VATPERCENT,								
ITEMDESCRIPTION,						
INVOICELINEBUYERACCOUNTINGREFERENCE,	
REFERENCEDPURCHASEORDERLINEREFERENCE,
ITEMBUYERSIDENTIFIER
)
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                // These parameters must follow the column list exactly: ID, UID, line identifier,
                // seller id, name, quantity, unit, net price, line net amount, VAT code, VAT
                // percent, description, accounting reference, order line reference, buyer id.
                // Swapping two calls would silently store values in the wrong columns.
                cmd.Parameters.AddWithValue("", infoPosition.ID);
                cmd.Parameters.AddWithValue("", sDocID);
                // Null strings are replaced by "" so the text columns receive an empty value
                // rather than a null parameter.
                cmd.Parameters.AddWithValue("", infoPosition.InvoiceLineIdentifier ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.ItemSellersIdentifier ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.ItemName ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.InvoicedQuantity ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.InvoicedQuantityUnitOfMeasureCode ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.ItemNetPreis);
                cmd.Parameters.AddWithValue("", infoPosition.InvoiceLineNetAmount);
                // Both VAT parameters are added in both branches, so the placeholder count stays
                // at fifteen whether or not VAT info is present.
                if (infoPosition.InvoicedItemVATInfo != null)
                {
                    cmd.Parameters.AddWithValue("", infoPosition.InvoicedItemVATInfo.VATCode ?? "");
                    cmd.Parameters.AddWithValue("", infoPosition.InvoicedItemVATInfo.VATPercent ?? "");
                }
                else
                {
                    // Without VAT info the integer 0 is bound for both VAT columns instead of a
                    // string.
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                }
                cmd.Parameters.AddWithValue("", infoPosition.ItemDescription ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.InvoiceLineBuyerAccountingReference ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.ReferencedPurchaseOrderLineReference ?? "");
                cmd.Parameters.AddWithValue("", infoPosition.ItemBuyersIdentifier ?? "");

                if (cmd.ExecuteNonQuery() == 0)
                {
                    pRes.Result = false;
                    pRes.Error = new CManageError("Fehler beim Speichern des Datensatzes: SaveToDB");
                    return pRes;
                }
            }
            return pRes;
        }

        /// <summary>
        /// Inserts one new position into the live table under a freshly generated ID and, on
        /// success, returns it through created. created is null whenever the method returns false.
        /// </summary>
        public static BoolResult Create(string sDocID, string sInvoiceLineIdentifier, string sItemSellersIdentifier, string sItemName, string sInvoicedQuantity, string sInvoicedQuantityUnitOfMeasureCode, float fItemNetPreis, float fInvoiceLineNetAmount, string sVATCode, string sVATPercent, string sItemDescription, string sInvoiceLineBuyerAccountingReference, string sReferencedPurchaseOrderLineReference, string sItemBuyersIdentifier,out InvoicePositionDataViewModelInfo created, OdbcConnection con)
        {
            created = null;
            BoolResult pRes = new BoolResult(true, (string)null);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                pRes.Result = false;
                pRes.Error = new CManageError("Datenbank konnte nicht geöffnet werden: Delete");
                return pRes;
            }
            // Format "N" yields the GUID as 32 hex digits without hyphens, and this string becomes
            // the row's primary ID.
            string sId = Guid.NewGuid().ToString("N");
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = @"INSERT INTO SYS_XRECH_POSITIONS
           (
		   ID
           ,UID
           ,INVOICELINEIDENTIFIER
           ,ITEMSELLERSIDENTIFIER
           ,ITEMNAME
           ,INVOICEDQUANTITY
           ,INVOICEDQUANTITYUNITOFMEASURECODE
           ,ITEMNETPREIS
           ,INVOICELINENETAMOUNT
           ,VATCODE
           ,VATPERCENT
           ,ITEMDESCRIPTION
           ,INVOICELINEBUYERACCOUNTINGREFERENCE
           ,REFERENCEDPURCHASEORDERLINEREFERENCE
           ,ITEMBUYERSIDENTIFIER		   
)
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


            cmd.Parameters.AddWithValue("", sId);
            cmd.Parameters.AddWithValue("", sDocID);
            cmd.Parameters.AddWithValue("", sInvoiceLineIdentifier);
            cmd.Parameters.AddWithValue("", sItemSellersIdentifier);
            cmd.Parameters.AddWithValue("", sItemName);
            cmd.Parameters.AddWithValue("", sInvoicedQuantity);
            cmd.Parameters.AddWithValue("", sInvoicedQuantityUnitOfMeasureCode);
            cmd.Parameters.AddWithValue("", fItemNetPreis);
            cmd.Parameters.AddWithValue("", fInvoiceLineNetAmount);
            // A null, empty or whitespace-only VAT code or percent is stored as 0. For example,
            // sVATPercent = " " binds 0, while "19" binds the string "19".
            if (!string.IsNullOrWhiteSpace(sVATCode))
            {
                cmd.Parameters.AddWithValue("", sVATCode);
            }
            else
            {
                cmd.Parameters.AddWithValue("", 0);
            }
            if (!string.IsNullOrWhiteSpace(sVATPercent))
            {
                cmd.Parameters.AddWithValue("", sVATPercent);
            }
            else
            {
                cmd.Parameters.AddWithValue("", 0);
            }
            cmd.Parameters.AddWithValue("", sItemDescription);
            cmd.Parameters.AddWithValue("", sInvoiceLineBuyerAccountingReference);
            cmd.Parameters.AddWithValue("", sReferencedPurchaseOrderLineReference);
            cmd.Parameters.AddWithValue("", sItemBuyersIdentifier);

            // Zero affected rows is reported as failure. Exceptions from the driver propagate to
            // the caller.
            if (cmd.ExecuteNonQuery() == 0)
            {
                pRes.Result = false;
                pRes.Error = new CManageError("Fehler beim Speichern des Datensatzes: SaveToDB");
                return pRes;
            }
            // The returned object is built from the input arguments, not read back from the
            // database. Its VAT fields therefore keep the original, possibly blank, values even
            // where 0 was stored, AnnoExist is left at its default, and Annotations starts as an
            // empty array.
            created = new InvoicePositionDataViewModelInfo();
            created.Annotations = new SysXRechAnnoInfo[0];
            created.ID = sId;
            created.InvoicedItemVATInfo = new LineVATInfo();
            created.InvoicedItemVATInfo.VATCode = sVATCode;
            created.InvoicedItemVATInfo.VATPercent = sVATPercent;
            created.InvoicedQuantity = sInvoicedQuantity;
            created.InvoicedQuantityUnitOfMeasureCode = sInvoicedQuantityUnitOfMeasureCode;
            created.InvoiceLineBuyerAccountingReference = sInvoiceLineBuyerAccountingReference;
            created.InvoiceLineIdentifier = sInvoiceLineIdentifier;
            created.InvoiceLineNetAmount = fInvoiceLineNetAmount;
            created.ItemBuyersIdentifier = sItemBuyersIdentifier;
            created.ItemDescription = sItemDescription;
            created.ItemName = sItemName;
            created.ItemNetPreis = fItemNetPreis;
            created.ItemSellersIdentifier = sItemSellersIdentifier;
            created.ReferencedPurchaseOrderLineReference = sReferencedPurchaseOrderLineReference;
            created.UID = sDocID;

           return pRes;
        }

        /// <summary>
        /// Archive counterpart of the list form of GetByID. It relies on GetByIdAsync with isArch
        /// set to open the connection, and reports a failure through the IsFaulted branch.
        /// </summary>
        public static InvoicePositionDataViewModelInfos ReadFromArc(string sUID, OdbcConnection con)
        {
            InvoicePositionDataViewModelInfos pRes = new InvoicePositionDataViewModelInfos();

            var task = GetByIdAsync(sUID, con, true);
            try
            {
                task.Wait();
            }
            catch (AggregateException)
            {
            }
            if (task.IsFaulted)
            {
                pRes.Results = new InvoicePositionDataViewModelInfo[0];
                pRes.Error = new CManageError("Fehler beim Abrufen der Positionen: ReadFromArc", task.Exception);
                return pRes;
            }
            pRes.Results = task.Result.Select(model => new InvoicePositionDataViewModelInfo(sUID, model)).ToArray();

            return pRes;
        }

        /// <summary>
        /// Selects every column (select *) from the chosen table and returns the first row matched
        /// by document id and line identifier, or null. Any exception, including a missing column,
        /// is caught and also yields null.
        /// </summary>
        public static async Task<InvoicePositionDataViewModelInfo> GetByIdAsync(string sUID, string sINVOICELINEIDENTIFIER, OdbcConnection con, bool isArch = false)
        {
            string sTable = isArch ? "SYS_XRECH_POSITIONS_ARC" : "SYS_XRECH_POSITIONS";
            OdbcCommand cmd = new OdbcCommand("select * from " + sTable + " where UID=? and INVOICELINEIDENTIFIER=?", con);
            cmd.Parameters.AddWithValue("", sUID);
            cmd.Parameters.AddWithValue("", sINVOICELINEIDENTIFIER);
            try
            {
                // Only the first row is read; any further rows with the same UID and line
                // identifier are ignored.
                using (DbDataReader dr = await cmd.ExecuteReaderAsync())
                {
                    if (await dr.ReadAsync())
                    {
                        InvoicePositionDataViewModelInfo info = new InvoicePositionDataViewModelInfo()
                        {
                            ID = dr["ID"].ToString(),
                            UID = dr["UID"].ToString(),
                            InvoiceLineIdentifier = dr["INVOICELINEIDENTIFIER"].ToString(),
                            ItemSellersIdentifier = dr["ITEMSELLERSIDENTIFIER"].ToString(),
                            ItemName = dr["ITEMNAME"].ToString(),
                            InvoicedQuantity = dr["INVOICEDQUANTITY"].ToString()
                        ,
                            InvoicedQuantityUnitOfMeasureCode = dr["INVOICEDQUANTITYUNITOFMEASURECODE"].ToString()
                        };
                        double dblVal;
                        // The numeric columns are read as text and parsed. Text that does not
                        // parse as a double gives 0; for example a database null becomes ""
                        // through ToString and then 0.
                        if (double.TryParse(dr["ITEMNETPREIS"].ToString(), out dblVal))
                        {
                            info.ItemNetPreis = dblVal;
                        }
                        else
                        {
                            info.ItemNetPreis = 0;
                        }
                        if(double.TryParse(dr["INVOICELINENETAMOUNT"].ToString(), out dblVal))
                        {
                            info.InvoiceLineNetAmount = dblVal;
                        }
                        else
                        {
                            info.InvoiceLineNetAmount = 0;
                        }
                        // A LineVATInfo is always created here, even when both VAT columns are
                        // empty.
                        info.InvoicedItemVATInfo = new LineVATInfo()
                        {
                            VATCode = dr["VATCODE"].ToString(),
                            VATPercent = dr["VATPERCENT"].ToString()
                        };
                        info.ItemDescription = dr["ITEMDESCRIPTION"].ToString();
                        info.InvoiceLineBuyerAccountingReference = dr["INVOICELINEBUYERACCOUNTINGREFERENCE"].ToString();
                        info.ReferencedPurchaseOrderLineReference = dr["REFERENCEDPURCHASEORDERLINEREFERENCE"].ToString();
                        info.ItemBuyersIdentifier = dr["ITEMBUYERSIDENTIFIER"].ToString();
                        // This path fills SYSBUSPLIT_ID, which GetPositionFromDataReader does not
                        // read. It does not compute an annotation count, so AnnoExist stays at its
                        // default.
                        info.SYSBUSPLIT_ID = dr["SYSBUSPLIT_ID"].ToString();

                        return info;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Returns all positions of one document, ordered by INVOICELINEIDENTIFIER, as an empty
        /// array when none match. Unlike the single-line reader it catches nothing, so failures
        /// surface as a faulted task for the synchronous wrappers to report.
        /// </summary>
        public static async Task<InvoicePositionDataViewModel[]> GetByIdAsync(string sUID, OdbcConnection con, bool isArch = false)
        {
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                throw new Exception("Datenbank konnte nicht geöffnet werden: GetByIdAsync");
            }
            // The same suffix picks both the positions table and the annotation table. Archived
            // positions are therefore counted against archived annotations.
            string sSuffix = isArch ? "_ARC" : "";
            OdbcCommand cmd = new OdbcCommand(" SELECT ID, UID, INVOICELINEIDENTIFIER, ITEMSELLERSIDENTIFIER, ITEMNAME, INVOICEDQUANTITY, " +
                " INVOICEDQUANTITYUNITOFMEASURECODE, ITEMNETPREIS, INVOICELINENETAMOUNT, VATCODE, VATPERCENT, " +
                " ITEMDESCRIPTION, INVOICELINEBUYERACCOUNTINGREFERENCE, REFERENCEDPURCHASEORDERLINEREFERENCE, ITEMBUYERSIDENTIFIER, " +
                " (SELECT COUNT(ID) FROM SYS_XRECH_ANNO"+ sSuffix + " AS ANNOS WHERE ANNOS.X_RECH_POSITION_ID=POSITIONS.ID) as ANNO_COUNT " +
                " from SYS_XRECH_POSITIONS" + sSuffix + " AS POSITIONS where UID=? order by INVOICELINEIDENTIFIER", con);
            cmd.Parameters.AddWithValue("", sUID);


            List<InvoicePositionDataViewModel> result = new List<InvoicePositionDataViewModel>();
            using (DbDataReader dr = await cmd.ExecuteReaderAsync())
            {
                while (await dr.ReadAsync())
                {
                    result.Add(GetPositionFromDataReader(dr));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Looks up one position by its own primary ID rather than by document id, with the same
        /// column list and annotation count as the list query. It returns null when no row matches
        /// and throws when the connection cannot be opened.
        /// </summary>
        public async static Task<InvoicePositionDataViewModel> GetByPosIdAsync(string posID, OdbcConnection con, bool isArch = false)
        {
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                throw new Exception("Datenbank konnte nicht geöffnet werden: GetByPosIdAsync");
            }
            string sSuffix = isArch ? "_ARC" : "";
            OdbcCommand cmd = new OdbcCommand(" SELECT ID, UID, INVOICELINEIDENTIFIER, ITEMSELLERSIDENTIFIER, ITEMNAME, INVOICEDQUANTITY, " +
                " INVOICEDQUANTITYUNITOFMEASURECODE, ITEMNETPREIS, INVOICELINENETAMOUNT, VATCODE, VATPERCENT, " +
                " ITEMDESCRIPTION, INVOICELINEBUYERACCOUNTINGREFERENCE, REFERENCEDPURCHASEORDERLINEREFERENCE, ITEMBUYERSIDENTIFIER, " +
                " (SELECT COUNT(ID) FROM SYS_XRECH_ANNO" + sSuffix + " AS ANNOS WHERE ANNOS.X_RECH_POSITION_ID=POSITIONS.ID) as ANNO_COUNT " +
                " from SYS_XRECH_POSITIONS" + sSuffix + " AS POSITIONS where ID=? order by INVOICELINEIDENTIFIER", con);
            cmd.Parameters.AddWithValue("", posID);

            using (DbDataReader dr = await cmd.ExecuteReaderAsync())
            {
                if(await dr.ReadAsync())
                {
                    return GetPositionFromDataReader(dr);
                }
            }
            return null;
        }

        /// <summary>
        /// Shared row mapper for the queries that select ANNO_COUNT. It expects every named column
        /// to be present in the reader, including ANNO_COUNT.
        /// </summary>
        private static InvoicePositionDataViewModel GetPositionFromDataReader(DbDataReader dr)
        {
            // One variable is reused for both TryParse calls. Each conditional reads it straight
            // after its own parse, so the two values do not interfere.
            double dblVal;
            return new InvoicePositionDataViewModel()
            {
                ID = dr["ID"].ToString(),
                UID = dr["UID"].ToString(),
                InvoiceLineIdentifier = dr["INVOICELINEIDENTIFIER"].ToString(),
                ItemSellersIdentifier = dr["ITEMSELLERSIDENTIFIER"].ToString(),
                ItemName = dr["ITEMNAME"].ToString(),
                InvoicedQuantity = dr["INVOICEDQUANTITY"].ToString(),
                InvoicedQuantityUnitOfMeasureCode = dr["INVOICEDQUANTITYUNITOFMEASURECODE"].ToString(),
                ItemNetPreis = double.TryParse(dr["ITEMNETPREIS"].ToString(), out dblVal) ? dblVal : 0d,
                InvoiceLineNetAmount = double.TryParse(dr["INVOICELINENETAMOUNT"].ToString(), out dblVal) ? dblVal : 0d,
                InvoicedItemVATInfo = new LineVATInfo()
                {
                    VATCode = dr["VATCODE"].ToString(),
                    VATPercent = dr["VATPERCENT"].ToString()
                },
                ItemDescription = dr["ITEMDESCRIPTION"].ToString(),
                InvoiceLineBuyerAccountingReference = dr["INVOICELINEBUYERACCOUNTINGREFERENCE"].ToString(),
                ReferencedPurchaseOrderLineReference = dr["REFERENCEDPURCHASEORDERLINEREFERENCE"].ToString(),
                ItemBuyersIdentifier = dr["ITEMBUYERSIDENTIFIER"].ToString(),
                AnnoExist = int.Parse(dr["ANNO_COUNT"].ToString()) > 0
            };
        }
    }
}
