/*
 * Applies client master records (Mandanten) from a typed table or an XML file to the accounting
 * backend, and writes all stored clients back out as XML in two table layouts. The file-based
 * Merge reads the XML into a MANDANTENDataTable and hands it to the table-based Merge. That method
 * looks up each row by client number and office (KANZLEI), resolves the requested operation, and
 * then deletes, inserts or field-by-field updates the record. Both exports load every client
 * through Mandant.GetAll, copy each one into a new typed row and write the table with its schema.
 * Every public method reports problems as a single CManageError, or null when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UAManagement;
using UAManagement.Fibu;
using static UAManagement.Fibu.DsXMLMandant;
using UAManagement.Helpers;


namespace UAManagement.CAbgleich
{
    /// <summary>
    /// Uses _baseContext and _odbcConnection from the base class CDatenAbgleich; every backend call
    /// passes the same connection and the accounting type taken from _baseContext.ConContext.Fibu.
    /// </summary>
    public class CMandantenAbgleich : CDatenAbgleich
    {

        #region Methoden zur Datenüberführung (Mandanten)
        /// <summary>
        /// Processes every row on its own, so a bad row is recorded and skipped without stopping
        /// the rest. Returns null when all rows succeed, otherwise one CManageError whose message
        /// lists each failed row's message on its own line.
        /// </summary>
        public CManageError Merge(MANDANTENDataTable mandanten)
        {
            // Per-row failures are collected here and joined only after the loop has finished.
            List<CManageError> listErrors = new List<CManageError>();

            /* Einzelne Datensätze verarbeiten */
            foreach (var oMandant in mandanten)
            {
                // The existing record is looked up before the operation is parsed, because the
                // result both resolves INSERT_OR_UPDATE and guards DELETE, UPDATE and INSERT
                // below; null means no client with this number and KANZLEI exists for this
                // accounting type.
                try
                {
                    //Prüfen, ob der übergebene Mandant existiert.
                    MandantInfo oMandantinfo = UAManagement.Fibu.Mandant.GetById(oMandant.MANDANTENNR, oMandant.KANZLEI, (int)_baseContext.ConContext.Fibu, _odbcConnection);

                    // The OPERATION text is upper-cased before it is compared with the enum names,
                    // so "update" and "Insert_Or_Update" are accepted as well.
                    OPERATION eFunc;
                    //übergebene Funktion auf gültigen Wert Überprüfen
                    string sOp = oMandant.OPERATION.ToUpper();
                    if (sOp == OPERATION.UPDATE.ToString())
                    {
                        eFunc = OPERATION.UPDATE;
                    }
                    else if (sOp == OPERATION.INSERT.ToString())
                    {
                        eFunc = OPERATION.INSERT;
                    }
                    else if (sOp == OPERATION.DELETE.ToString())
                    {
                        eFunc = OPERATION.DELETE;
                    }
                    else if (sOp == OPERATION.INSERT_OR_UPDATE.ToString())
                    {
                        // INSERT_OR_UPDATE is turned into a concrete operation from the lookup.
                        // For example, client 1000 not found becomes INSERT, and an existing
                        // client 1000 becomes UPDATE, so its later existence guard always passes.
                        if ((oMandantinfo == null))
                        {
                            eFunc = OPERATION.INSERT;
                        }
                        else
                        {
                            eFunc = OPERATION.UPDATE;
                        }
                    }
                    else
                    {
                        // Any other value, including an empty one, fails only this row; the catch
                        // below adds the client number to the message.
                        throw new Exception(string.Format("Der Wert '{0}' für das Attribut 'OPERATION' ist ungültig.\n(Wertemenge: 'INSERT','UPDATE','DELETE','INSERT_OR_UPDATE')", sOp));
                    }

                    // DELETE needs no merged record and only passes the key fields to
                    // Mandant.Delete.
                    if (eFunc == OPERATION.DELETE)
                    {
                        // Deleting a missing client is treated as an error, not as a no-op.
                        if (oMandantinfo == null)
                        {
                            throw new Exception("Fehler beim Löschen der Mandantendaten.\nDer angegebene Mandant wurde nicht gefunden!");
                        }

                        // Delete reports failure by returning a non-null CManageError. It is
                        // rethrown as an exception so the shared catch wraps it with the client
                        // number, just like every other row error.
                        CManageError eRes = UAManagement.Fibu.Mandant.Delete(oMandant.MANDANTENNR, oMandant.KANZLEI, (int)_baseContext.ConContext.Fibu, _odbcConnection);
                        if (eRes != null)
                        {
                            throw new Exception(eRes.ErrorMsg);
                        }
                    }
                    else
                    {
                        // A fresh record is built for both INSERT and UPDATE. Only the key fields
                        // and FIBU are set here, and the branches below fill the rest before it
                        // goes to Mandant.Update.
                        MandantInfo oMergeMandantinfo = new MandantInfo();
                        oMergeMandantinfo.MANDANTENNR = oMandant.MANDANTENNR;
                        oMergeMandantinfo.KANZLEI = oMandant.KANZLEI;
                        oMergeMandantinfo.FIBU = (int)_baseContext.ConContext.Fibu; //Fibu Typ setzen...

                        // On UPDATE every stored field is carried over explicitly. The merged
                        // object starts empty, so any field left unset here would overwrite the
                        // stored value instead of keeping it.
                        if ((eFunc == OPERATION.UPDATE))
                        {
                            // UPDATE requires an existing record, because the stored values are
                            // read from oMandantinfo below.
                            if ((oMandantinfo == null))
                            {
                                throw new Exception("Fehler beim Aktualisieren der Mandantendaten.\nDer angegebene Mandant wurde nicht gefunden!");
                            }

                            #region Aktuliseren

                            #region SKTOLEN

                            // A missing SKTOLEN keeps the stored length. A given value must lie in
                            // 1..8, so 0 is rejected on update, although the insert branch maps 0
                            // to the default.
                            if (oMandant.IsSKTOLENNull())
                            {
                                oMergeMandantinfo.SKTOLEN = oMandantinfo.SKTOLEN;
                            }
                            else
                            {
                                // Both bounds are inclusive. With the non-short-circuit & both
                                // comparisons are evaluated, which gives the same result as &&
                                // here. For example, 8 passes and 9 throws.
                                if (oMandant.SKTOLEN >= 1 & oMandant.SKTOLEN <= 8)
                                {
                                    oMergeMandantinfo.SKTOLEN = oMandant.SKTOLEN;
                                }
                                else
                                {
                                    throw new Exception(string.Format("Das Attribut mit der Bezeichnung 'SKTOLEN' darf nur Werte zwischen 1 und 8 aufnehmen!"));
                                }
                            }

                            #endregion

                            #region BESCHR

                            // Pattern for every remaining field: a value present in the row wins,
                            // and a null attribute keeps the stored value. For example, a row with
                            // only FIRMENBEZ set changes just the company name.
                            if (!oMandant.IsBESCHRNull())
                            {
                                oMergeMandantinfo.BESCHR = oMandant.BESCHR;
                            }
                            else
                            {
                                oMergeMandantinfo.BESCHR = oMandantinfo.BESCHR;
                            }

                            #endregion

                            #region WIRT_JAHR

                            if (!oMandant.IsWIRT_JAHRNull())
                            {
                                oMergeMandantinfo.WIRT_JAHR = oMandant.WIRT_JAHR;
                            }
                            else
                            {
                                oMergeMandantinfo.WIRT_JAHR = oMandantinfo.WIRT_JAHR;
                            }

                            #endregion

                            #region BUCHUNGSMONAT

                            // BUCHUNGSMONAT and WIRT_JAHR are copied without any range check,
                            // unlike SKTOLEN.
                            if (!oMandant.IsBUCHUNGSMONATNull())
                            {
                                oMergeMandantinfo.BUCHUNGSMONAT = oMandant.BUCHUNGSMONAT;
                            }
                            else
                            {
                                oMergeMandantinfo.BUCHUNGSMONAT = oMandantinfo.BUCHUNGSMONAT;
                            }

                            #endregion

                            #region DEBIVON

                            // The debtor and creditor bounds (DEBIVON/DEBIBIS, KREDIVON/KREDIBIS)
                            // are each taken independently, so a row may change one bound and keep
                            // the stored other.
                            if (!oMandant.IsDEBIVONNull())
                            {
                                oMergeMandantinfo.DEBIVON = oMandant.DEBIVON;
                            }
                            else
                            {
                                oMergeMandantinfo.DEBIVON = oMandantinfo.DEBIVON;
                            }

                            #endregion

                            #region DEBIBIS

                            if (!oMandant.IsDEBIBISNull())
                            {
                                oMergeMandantinfo.DEBIBIS = oMandant.DEBIBIS;
                            }
                            else
                            {
                                oMergeMandantinfo.DEBIBIS = oMandantinfo.DEBIBIS;
                            }

                            #endregion

                            #region KREDIVON

                            if (!oMandant.IsKREDIVONNull())
                            {
                                oMergeMandantinfo.KREDIVON = oMandant.KREDIVON;
                            }
                            else
                            {
                                oMergeMandantinfo.KREDIVON = oMandantinfo.KREDIVON;
                            }

                            #endregion

                            #region KREDIBIS

                            if (!oMandant.IsKREDIBISNull())
                            {
                                oMergeMandantinfo.KREDIBIS = oMandant.KREDIBIS;
                            }
                            else
                            {
                                oMergeMandantinfo.KREDIBIS = oMandantinfo.KREDIBIS;
                            }

                            #endregion

                            #region USTID

                            // Bank details (USTID, BANKKONTO, BLZ, IBAN and their second variants)
                            // follow the same present-or-keep rule, and none of them is checked
                            // for format.
                            if (!oMandant.IsUSTIDNull())
                            {
                                oMergeMandantinfo.USTID = oMandant.USTID;
                            }
                            else
                            {
                                oMergeMandantinfo.USTID = oMandantinfo.USTID;
                            }

                            #endregion

                            #region BANKKONTO

                            if (!oMandant.IsBANKKONTONull())
                            {
                                oMergeMandantinfo.BANKKONTO = oMandant.BANKKONTO;
                            }
                            else
                            {
                                oMergeMandantinfo.BANKKONTO = oMandantinfo.BANKKONTO;
                            }

                            #endregion

                            #region BANKKONTO2

                            if (!oMandant.IsBANKKONTO2Null())
                            {
                                oMergeMandantinfo.BANKKONTO2 = oMandant.BANKKONTO2;
                            }
                            else
                            {
                                oMergeMandantinfo.BANKKONTO2 = oMandantinfo.BANKKONTO2;
                            }

                            #endregion

                            #region BLZ

                            if (!oMandant.IsBLZNull())
                            {
                                oMergeMandantinfo.BLZ = oMandant.BLZ;
                            }
                            else
                            {
                                oMergeMandantinfo.BLZ = oMandantinfo.BLZ;
                            }

                            #endregion

                            #region BLZ2

                            if (!oMandant.IsBLZ2Null())
                            {
                                oMergeMandantinfo.BLZ2 = oMandant.BLZ2;
                            }
                            else
                            {
                                oMergeMandantinfo.BLZ2 = oMandantinfo.BLZ2;
                            }

                            #endregion

                            #region IBAN

                            if (!oMandant.IsIBANNull())
                            {
                                oMergeMandantinfo.IBAN = oMandant.IBAN;
                            }
                            else
                            {
                                oMergeMandantinfo.IBAN = oMandantinfo.IBAN;
                            }

                            #endregion

                            #region IBAN2

                            if (!oMandant.IsIBAN2Null())
                            {
                                oMergeMandantinfo.IBAN2 = oMandant.IBAN2;
                            }
                            else
                            {
                                oMergeMandantinfo.IBAN2 = oMandantinfo.IBAN2;
                            }

                            #endregion

                            #region FIRMENBEZ

                            if (!oMandant.IsFIRMENBEZNull())
                            {
                                oMergeMandantinfo.FIRMENBEZ = oMandant.FIRMENBEZ;
                            }
                            else
                            {
                                oMergeMandantinfo.FIRMENBEZ = oMandantinfo.FIRMENBEZ;
                            }

                            #endregion

                            #region STRASSE

                            if (!oMandant.IsSTRASSENull())
                            {
                                oMergeMandantinfo.STRASSE = oMandant.STRASSE;
                            }
                            else
                            {
                                oMergeMandantinfo.STRASSE = oMandantinfo.STRASSE;
                            }

                            #endregion

                            #region PLZ

                            // PLZ is the only field whose incoming value is turned into a string
                            // with ToString before it is stored; the stored value in the else
                            // branch is already a string.
                            if (!oMandant.IsPLZNull())
                            {
                                oMergeMandantinfo.PLZ = oMandant.PLZ.ToString();
                            }
                            else
                            {
                                oMergeMandantinfo.PLZ = oMandantinfo.PLZ;
                            }

                            #endregion

                            #region ORT

                            if (!oMandant.IsORTNull())
                            {
                                oMergeMandantinfo.ORT = oMandant.ORT;
                            }
                            else
                            {
                                oMergeMandantinfo.ORT = oMandantinfo.ORT;
                            }

                            #endregion

                            #region LAND

                            if (!oMandant.IsLANDNull())
                            {
                                oMergeMandantinfo.LAND = oMandant.LAND;
                            }
                            else
                            {
                                oMergeMandantinfo.LAND = oMandantinfo.LAND;
                            }

                            #endregion

                            #region TEL1

                            if (!oMandant.IsTEL1Null())
                            {
                                oMergeMandantinfo.TEL1 = oMandant.TEL1;
                            }
                            else
                            {
                                oMergeMandantinfo.TEL1 = oMandantinfo.TEL1;
                            }

                            #endregion

                            #region TEL2

                            if (!oMandant.IsTEL2Null())
                            {
                                oMergeMandantinfo.TEL2 = oMandant.TEL2;
                            }
                            else
                            {
                                oMergeMandantinfo.TEL2 = oMandantinfo.TEL2;
                            }

                            #endregion

                            #region FAX

                            if (!oMandant.IsFAXNull())
                            {
                                oMergeMandantinfo.FAX = oMandant.FAX;
                            }
                            else
                            {
                                oMergeMandantinfo.FAX = oMandantinfo.FAX;
                            }

                            #endregion

                            #region EMAIL

                            if (!oMandant.IsEMAILNull())
                            {
                                oMergeMandantinfo.EMAIL = oMandant.EMAIL;
                            }
                            else
                            {
                                oMergeMandantinfo.EMAIL = oMandantinfo.EMAIL;
                            }

                            #endregion

                            #region WEB

                            if (!oMandant.IsWEBNull())
                            {
                                oMergeMandantinfo.WEB = oMandant.WEB;
                            }
                            else
                            {
                                oMergeMandantinfo.WEB = oMandantinfo.WEB;
                            }

                            #endregion

                            #region POSTFACH

                            if (!oMandant.IsPOSTFACHNull())
                            {
                                oMergeMandantinfo.POSTFACH = oMandant.POSTFACH;
                            }
                            else
                            {
                                oMergeMandantinfo.POSTFACH = oMandantinfo.POSTFACH;
                            }

                            #endregion

                            #endregion
                        }
                        else if ((eFunc == OPERATION.INSERT))
                        {
                            #region Einfügen

                            // INSERT refuses an existing client, so an explicit INSERT never
                            // overwrites a record. Use INSERT_OR_UPDATE when the row may or may
                            // not exist.
                            if ((oMandantinfo != null))
                            {
                                throw new Exception("Fehler beim Anlegen des Mandanten. Der angegebene Mandant ist bereits vorhanden!");
                            }
                            // On insert a missing SKTOLEN or a 0 falls back to 4, while 1..8 is
                            // taken as given and anything else fails. For example, 0 gives 4, 6
                            // gives 6 and 12 throws.
                            if (oMandant.IsSKTOLENNull() || oMandant.SKTOLEN == 0)
                            {
                                oMergeMandantinfo.SKTOLEN = 4;
                            }
                            else
                            {
                                if (oMandant.SKTOLEN >= 1 & oMandant.SKTOLEN <= 8)
                                {
                                    oMergeMandantinfo.SKTOLEN = oMandant.SKTOLEN;
                                }
                                else
                                {
                                    throw new Exception(string.Format("Das Attribut mit der Bezeichnung 'SKTOLEN' darf nur Werte zwischen 1 und 8 aufnehmen!"));
                                }
                            }
                            // On insert a missing attribute leaves the field at its default value.
                            if (!oMandant.IsBESCHRNull())
                                oMergeMandantinfo.BESCHR = oMandant.BESCHR;
                            if (!oMandant.IsWIRT_JAHRNull())
                                oMergeMandantinfo.WIRT_JAHR = oMandant.WIRT_JAHR;
                            if (!oMandant.IsBUCHUNGSMONATNull())
                                oMergeMandantinfo.BUCHUNGSMONAT = oMandant.BUCHUNGSMONAT;
                            if (!oMandant.IsDEBIVONNull())
                                oMergeMandantinfo.DEBIVON = oMandant.DEBIVON;
                            if (!oMandant.IsDEBIBISNull())
                                oMergeMandantinfo.DEBIBIS = oMandant.DEBIBIS;
                            if (!oMandant.IsKREDIVONNull())
                                oMergeMandantinfo.KREDIVON = oMandant.KREDIVON;
                            if (!oMandant.IsKREDIBISNull())
                                oMergeMandantinfo.KREDIBIS = oMandant.KREDIBIS;
                            if (!oMandant.IsUSTIDNull())
                                oMergeMandantinfo.USTID = oMandant.USTID;
                            if (!oMandant.IsBANKKONTONull())
                                oMergeMandantinfo.BANKKONTO = oMandant.BANKKONTO;
                            if (!oMandant.IsBANKKONTO2Null())
                                oMergeMandantinfo.BANKKONTO2 = oMandant.BANKKONTO2;
                            if (!oMandant.IsBLZNull())
                                oMergeMandantinfo.BLZ = oMandant.BLZ;
                            if (!oMandant.IsBLZ2Null())
                                oMergeMandantinfo.BLZ2 = oMandant.BLZ2;
                            if (!oMandant.IsIBANNull())
                                oMergeMandantinfo.IBAN = oMandant.IBAN;
                            if (!oMandant.IsIBAN2Null())
                                oMergeMandantinfo.IBAN2 = oMandant.IBAN2;
                            if (!oMandant.IsFIRMENBEZNull())
                                oMergeMandantinfo.FIRMENBEZ = oMandant.FIRMENBEZ;
                            if (!oMandant.IsSTRASSENull())
                                oMergeMandantinfo.STRASSE = oMandant.STRASSE;
                            // As in the update branch, the incoming PLZ is turned into a string
                            // with ToString before assignment.
                            if (!oMandant.IsPLZNull())
                                oMergeMandantinfo.PLZ = oMandant.PLZ.ToString();
                            if (!oMandant.IsORTNull())
                                oMergeMandantinfo.ORT = oMandant.ORT;
                            if (!oMandant.IsLANDNull())
                                oMergeMandantinfo.LAND = oMandant.LAND;
                            if (!oMandant.IsTEL1Null())
                                oMergeMandantinfo.TEL1 = oMandant.TEL1;
                            if (!oMandant.IsTEL2Null())
                                oMergeMandantinfo.TEL2 = oMandant.TEL2;
                            if (!oMandant.IsFAXNull())
                                oMergeMandantinfo.FAX = oMandant.FAX;
                            if (!oMandant.IsEMAILNull())
                                oMergeMandantinfo.EMAIL = oMandant.EMAIL;
                            if (!oMandant.IsWEBNull())
                                oMergeMandantinfo.WEB = oMandant.WEB;
                            if (!oMandant.IsPOSTFACHNull())
                                oMergeMandantinfo.POSTFACH = oMandant.POSTFACH;

                            #endregion
                        }

                        // The same call saves both inserted and updated records. The record is
                        // passed by ref, and any failure comes back in its Error property, not as
                        // an exception.
                        UAManagement.Fibu.Mandant.Update(ref oMergeMandantinfo, _odbcConnection);
                        // A backend error is rethrown so it ends up in the per-row error list with
                        // the client number.
                        if (oMergeMandantinfo.Error != null)
                        {
                            throw new Exception(oMergeMandantinfo.Error.ErrorMsg);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Only ex.Message is kept, not the stack trace, and each message begins with
                    // the failing row's client number.
                    CManageError eError = new CManageError();
                    eError.ErrorMsg = string.Format("Fehler beim Abgleich der Mandantendaten (Mandantennummer:'{0}').\nFehlerbeschreibung:\n{1}", oMandant.MANDANTENNR, ex.Message);
                    listErrors.Add(eError);
                }
            }

            /* Fehlermeldungen zusammenfassen und zurückgeben. */
            CManageError eErrorsMerged = null;
            // Messages are concatenated in row order, each followed by Environment.NewLine, so two
            // failures produce "msg1", newline, "msg2", newline, including a trailing line break.
            if (listErrors.Count > 0)
            {
                string sSummedErrormsg = "";
                foreach (var item in listErrors)
                {
                    sSummedErrormsg = sSummedErrormsg + item.ErrorMsg + Environment.NewLine;
                }
                eErrorsMerged = new CManageError(sSummedErrormsg);
            }

            // null means every row was applied; callers must check for a non-null result, not for
            // an empty message.
            return eErrorsMerged;
        }

        /// <summary>
        /// Reads an XML file into the client table and merges it. A read failure returns an error
        /// at once, and no row is processed.
        /// </summary>
        public CManageError Merge(string sXMLFilePath)
        {
            // A typed MANDANTENDataTable is created so ReadXml loads the file into its known
            // columns instead of inferring a schema.
            DataTable dt = new UAManagement.Fibu.DsXMLMandant.MANDANTENDataTable();
            try
            {
                // Any read failure, such as a missing file or XML that does not fit the table, is
                // caught here.
                dt.ReadXml(sXMLFilePath);
            }
            catch (Exception ex)
            {
                // Unlike the per-row errors, this message embeds ex.ToString(), so the full
                // exception text including the stack trace is returned.
                return new CManageError(string.Format("Fehler beim Lesen der Datei '{0}'!\n\nFehlerbeschreibung:\n\n{1}", sXMLFilePath, ex.ToString()));
            }
            // The as-cast cannot yield null, because dt was created as a MANDANTENDataTable a few
            // lines above.
            return this.Merge(dt as MANDANTENDataTable);
        }

        /// <summary>
        /// Exports every client of the current accounting type to an XML file in the
        /// MANDANTEN_VALLERA layout. Clients that fail are left out of the file, and their errors
        /// are returned.
        /// </summary>
        public CManageError Export(string sXMLFilePath)
        {
            // All clients are loaded in one call, and the result carries either a collection or an
            // error.
            MandantInfos mInfos = UAManagement.Fibu.Mandant.GetAll((int)_baseContext.ConContext.Fibu, _odbcConnection);
            // Nothing is written when loading fails or yields no collection, and whatever
            // mInfos.Error holds is returned as is.
            if (mInfos.Error != null || mInfos.Mandanten == null)
            {
                return mInfos.Error;
            }

            // Errors for single clients are gathered here so one bad entry does not stop the
            // export of the rest.
            List<CManageError> colErrors = new List<CManageError>();
            MANDANTEN_VALLERADataTable newDT = new MANDANTEN_VALLERADataTable();
            foreach (var item in mInfos.Mandanten)
            {
                try
                {
                    // A client loaded with its own error is turned into an exception, so it gets
                    // the same numbered message as a failure while copying fields.
                    if (item.Error != null)
                    {
                        throw new Exception(item.Error.ErrorMsg);
                    }

                    MANDANTEN_VALLERARow dr = newDT.NewMANDANTEN_VALLERARow();
                    dr.MANDANTENNR = item.MANDANTENNR;
                    dr.KANZLEI = item.KANZLEI;
                    item.FIBU = (int)_baseContext.ConContext.Fibu;
                    dr.BESCHR = item.BESCHR;
                    dr.SKTOLEN = item.SKTOLEN;
                    dr.WIRT_JAHR = item.WIRT_JAHR;
                    dr.BUCHUNGSMONAT = item.BUCHUNGSMONAT;
                    dr.DEBIVON = item.DEBIVON;
                    dr.DEBIBIS = item.DEBIBIS;
                    dr.KREDIVON = item.KREDIVON;
                    dr.KREDIBIS = item.KREDIBIS;
                    dr.USTID = item.USTID;
                    dr.BANKKONTO = item.BANKKONTO;
                    dr.BANKKONTO2 = item.BANKKONTO2;
                    dr.BLZ = item.BLZ;
                    dr.BLZ2 = item.BLZ2;
                    dr.IBAN = item.IBAN;
                    dr.IBAN2 = item.IBAN2;
                    dr.FIRMENBEZ = item.FIRMENBEZ;
                    dr.STRASSE = item.STRASSE;
                    // The stored PLZ string goes through CHelpFunctions.CovertStrPLZ before it is
                    // assigned to the row's PLZ column.
                    dr.PLZ = CHelpFunctions.CovertStrPLZ(item.PLZ);
                    dr.ORT = item.ORT;
                    dr.LAND = item.LAND;
                    dr.TEL1 = item.TEL1;
                    dr.TEL2 = item.TEL2;
                    dr.FAX = item.FAX;
                    dr.EMAIL = item.EMAIL;
                    dr.WEB = item.WEB;
                    dr.POSTFACH = item.POSTFACH;
                    // Every exported row is marked INSERT_OR_UPDATE. When such a row goes through
                    // Merge, it becomes an insert or an update depending on whether the client
                    // already exists there.
                    dr.OPERATION = OPERATION.INSERT_OR_UPDATE.ToString();
                    // The row is added only after all fields are set, so a failure midway leaves
                    // no partial row in the table.
                    newDT.Rows.Add(dr);
                }
                catch (Exception ex)
                {
                    CManageError eError = new CManageError();
                    eError.ErrorMsg = string.Format("Fehler beim Export der Mandantendaten (Mandantennummer:'{0}').\nFehlerbeschreibung:\n{1}", item.MANDANTENNR, ex.Message);
                    colErrors.Add(eError);
                }

            }

            // A file write failure is returned; otherwise the per-client errors in colErrors are
            // returned joined.
            CManageError eRes = null;
            try
            {
                // WriteSchema stores the table schema inside the file next to the data, so a
                // reader can rebuild the typed columns from the file alone.
                newDT.WriteXml(sXMLFilePath, XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                eRes = new CManageError(string.Format("Fehler beim Schreiben der Datei '{0}'!\n\nFehlerbeschreibung:\n\n{1}", sXMLFilePath, ex.ToString()));
            }
            // Per-client errors are reported only when the write succeeded. If the write fails,
            // only that error comes back and the collected client errors are dropped.
            if (eRes == null && colErrors.Count > 0)
            {
                string sSummedErrormsg = "";
                foreach (var err in colErrors)
                {
                    sSummedErrormsg = sSummedErrormsg + err.ErrorMsg + Environment.NewLine;
                }
                eRes = new CManageError(sSummedErrormsg);
            }
            return eRes;
        }

        /// <summary>
        /// Same flow as Export but with the MANDANTEN_V3 layout, which adds the untransformed
        /// postal code (PLZ_AN) and LKZ to each row.
        /// </summary>
        public CManageError ExportV2(string sXMLFilePath)
        {
            MandantInfos mInfos = UAManagement.Fibu.Mandant.GetAll((int)_baseContext.ConContext.Fibu, _odbcConnection);
            if (mInfos.Error != null || mInfos.Mandanten == null)
            {
                return mInfos.Error;
            }

            List<CManageError> colErrors = new List<CManageError>();
            // Only the table type differs from Export; rows are still created through the table's
            // own row factory so they carry its columns.
            MANDANTEN_V3DataTable newDT = new MANDANTEN_V3DataTable();
            foreach (var item in mInfos.Mandanten)
            {
                try
                {
                    if (item.Error != null)
                    {
                        throw new Exception(item.Error.ErrorMsg);
                    }

                    MANDANTEN_V3Row dr = newDT.NewMANDANTEN_V3Row();
                    dr.MANDANTENNR = item.MANDANTENNR;
                    dr.KANZLEI = item.KANZLEI;
                    item.FIBU = (int)_baseContext.ConContext.Fibu;
                    dr.BESCHR = item.BESCHR;
                    dr.SKTOLEN = item.SKTOLEN;
                    dr.WIRT_JAHR = item.WIRT_JAHR;
                    dr.BUCHUNGSMONAT = item.BUCHUNGSMONAT;
                    dr.DEBIVON = item.DEBIVON;
                    dr.DEBIBIS = item.DEBIBIS;
                    dr.KREDIVON = item.KREDIVON;
                    dr.KREDIBIS = item.KREDIBIS;
                    dr.USTID = item.USTID;
                    dr.BANKKONTO = item.BANKKONTO;
                    dr.BANKKONTO2 = item.BANKKONTO2;
                    dr.BLZ = item.BLZ;
                    dr.BLZ2 = item.BLZ2;
                    dr.IBAN = item.IBAN;
                    dr.IBAN2 = item.IBAN2;
                    dr.FIRMENBEZ = item.FIRMENBEZ;
                    dr.STRASSE = item.STRASSE;
                    // PLZ holds the value after CHelpFunctions.CovertStrPLZ, as in Export.
                    dr.PLZ = CHelpFunctions.CovertStrPLZ(item.PLZ);
                    // PLZ_AN keeps the stored PLZ string unchanged next to the converted PLZ
                    // column.
                    dr.PLZ_AN = item.PLZ;
                    // LKZ is copied only in this layout; Export has no such column.
                    dr.LKZ = item.LKZ;
                    dr.ORT = item.ORT;
                    dr.LAND = item.LAND;
                    dr.TEL1 = item.TEL1;
                    dr.TEL2 = item.TEL2;
                    dr.FAX = item.FAX;
                    dr.EMAIL = item.EMAIL;
                    dr.WEB = item.WEB;
                    dr.POSTFACH = item.POSTFACH;
                    dr.OPERATION = OPERATION.INSERT_OR_UPDATE.ToString();
                    newDT.Rows.Add(dr);
                }
                catch (Exception ex)
                {
                    CManageError eError = new CManageError();
                    eError.ErrorMsg = string.Format("Fehler beim Export der Mandantendaten (Mandantennummer:'{0}').\nFehlerbeschreibung:\n{1}", item.MANDANTENNR, ex.Message);
                    colErrors.Add(eError);
                }

            }

            // Error handling matches Export: a write failure replaces everything, otherwise
            // collected client errors are joined line by line.
            CManageError eRes = null;
            try
            {
                newDT.WriteXml(sXMLFilePath, XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                eRes = new CManageError(string.Format("Fehler beim Schreiben der Datei '{0}'!\n\nFehlerbeschreibung:\n\n{1}", sXMLFilePath, ex.ToString()));
            }
            // Each message is followed by Environment.NewLine, so the joined text ends with a line
            // break.
            if (eRes == null && colErrors.Count > 0)
            {
                string sSummedErrormsg = "";
                foreach (var err in colErrors)
                {
                    sSummedErrormsg = sSummedErrormsg + err.ErrorMsg + Environment.NewLine;
                }
                eRes = new CManageError(sSummedErrormsg);
            }
            // null means the file was written and every client was exported without error.
            return eRes;
        }
        #endregion
    }
}
