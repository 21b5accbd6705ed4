/*
 * Keeps each client's folders under the MANDANTEN archive in step with the base folders on the
 * MANDANTEN:BASISREGAL shelf. It creates or reuses client folders, deletes them, adds missing or
 * new index fields, pushes field updates, and grants folder rights, looping over every client
 * returned by Mandant.GetAll. Most bulk methods catch errors per client, keep going, and return
 * only the last error, while the field methods and the shelf method stop at the first failure.
 * FolderTypeInfoCollection holds ordered regex rules on the three colon-separated name parts.
 * GetFolderTypeInfo returns every matching rule, asks IsInderectBasisordner before accepting a
 * MANDANT_BASIS_ORDNER rule, and falls back to a standard FolderTypeInfo when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using UAManagement.Helpers;
using UAManagement.FENSAREX;
using UAManagement.Fibu;

namespace UAManagement.Archiv
{
    /// <summary>
    /// Steuert den sync der Mandantenordner mit den definierten Basisordner
    /// </summary>
    public static class MandFolderSync
    {
        /// <summary>
        /// Erstellt die Mandantenordner eines Mandanten anhand der Ordner des Basisregals
        /// </summary>
        /// <param name="iMandNr"></param>
        /// <param name="iKanzleiNr"></param>
        /// <param name="iFibu"></param>
        /// <param name="dbType"></param>
        /// <param name="conn"></param>
        /// <returns>Der zuletzt aufgetretene Fehler oder null</returns>
        public static CManageError CreateMandantenFolder(int iMandNr, int iKanzleiNr, FIBU iFibu, DBType dbType, OdbcConnection conn)
        {
            //Kopie des Basisordners erstellen und anpassen
            CManageError err = null;
            // If the base shelf can't be loaded, has an error or has no folders, nothing is
            // created and null is returned, the same result as full success.
            RegalInfo basisRegal = Regal.GetById("MANDANTEN:BASISREGAL", conn, true, true, false);
            if (basisRegal != null && basisRegal.Error == null && basisRegal.Ordner != null)
            {
                // A failing folder does not stop the loop, and err is overwritten each time, so
                // only the error from the last failing folder is returned.
                foreach (OrdnerInfo ordner in basisRegal.Ordner)
                {
                    // Passes bFillFields as true, so the existing-folder lookup in the overload
                    // runs with its fill flags set, unlike CreateFolderForAllMandanten, which
                    // keeps the default false.
                    OrdnerInfo cpOrdner = CreateMandantenFolder(ordner, iMandNr, iKanzleiNr, iFibu, dbType, conn, true);
                    if (cpOrdner != null && cpOrdner.Error != null)
                        err = cpOrdner.Error;
                }
            }
            return err;
        }

        /// <summary>
        /// Per-folder worker: it copies the base folder, makes sure the client's shelf exists,
        /// builds the client ARO from the folder's ONAME, and returns the existing client folder if
        /// found, otherwise the newly created copy. Every exception is turned into a fresh
        /// OrdnerInfo that carries only Error, so callers must test Error instead of catching
        /// exceptions.
        /// </summary>
        public static OrdnerInfo CreateMandantenFolder(OrdnerInfo srcBasisOrdner, int iMandNr, int iKanzleiNr, FIBU iFibu, DBType dbType, OdbcConnection conn, bool bFillFields = false)
        {
            try
            {
                // SetID and Create below work on this clone, so srcBasisOrdner itself keeps the
                // base shelf's identity for the next client or folder.
                OrdnerInfo cpOrdner = srcBasisOrdner.CloneSerializableObject<OrdnerInfo>();
                //Sicherstellen das Regal für den Mandanten exisiert
                RegalInfo regal = Regal.LoadOrCreateMandantRegal(iMandNr, iKanzleiNr, iFibu, dbType, conn);
                // The shelf has to exist before a folder can be placed under it, so a shelf error
                // aborts before any folder lookup.
                if (regal.Error != null)
                    throw new Exception(regal.Error.ErrorMsg);

                // ro carries the separate A, R and O name parts and the combined sAROName used for
                // lookups and deletes.
                AROInfo ro = Ordner.BuildMandantAROInfo(iMandNr, iKanzleiNr, cpOrdner.ONAME, iFibu);
                // An existing folder that comes back with an Error is handled like a missing one,
                // so creation is attempted for it too.
                OrdnerInfo ordner = Ordner.GetById(ro.sAROName, conn, bFillFields, bFillFields, true, false);
                if (ordner == null || ordner.Error != null)
                {
                    // Moves the clone under the client's A:R:O identity before it is created.
                    Ordner.SetID(cpOrdner, ro.sAName, ro.sRName, ro.sOName);
                    // On success the clone itself becomes the returned folder.
                    if (Ordner.Create(cpOrdner, conn, dbType, iFibu, true, true, false))
                        ordner = cpOrdner;
                    else
                    {
                        // The clone's own error text is appended when Create recorded one, giving
                        // the caller both the generic and the specific message.
                        string errMessage = "Fehler beim Anlegen der Ordnerstruktur!";
                        if (cpOrdner.Error != null)
                            errMessage += "\nFehler:" + cpOrdner.Error.ErrorMsg;
                        throw new Exception(errMessage);
                    }
                }

                return ordner;
            }
            catch(Exception ex)
            {
                // Only the message survives; the stack trace and exception type are dropped.
                return new OrdnerInfo() { Error = new CManageError(ex.Message) };
            }
        }

        /// <summary>
        /// For every client, removes the counterpart of the given base folder, except for the
        /// invoice folders. A failure for one client is recorded and the loop moves on, so the
        /// returned value is null or the last client's error.
        /// </summary>
        public static CManageError DeleteFolderForAllMandanten(OrdnerInfo arcBasisOrdner, FIBU iFibu, DBType dbType, OdbcConnection con)
        {
            CManageError err = null;
            var allMandanten = Mandant.GetAll((int)iFibu, con);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                try
                {
                    AROInfo ro = Ordner.BuildMandantAROInfo(mandantRet.MANDANTENNR, mandantRet.KANZLEI, arcBasisOrdner.ONAME, iFibu);
                    // Switches on the client ARO's O part built from the base folder's ONAME, so
                    // the same three names are protected for every client.
                    switch (ro.sOName)
                    {
                        case "RECHNUNGEN":
                        case "AUSGANGSRECHNUNGEN":
                        case "EINGANGSRECHNUNGEN":
                            // continue inside the switch jumps to the next client in the foreach,
                            // so RECHNUNGEN, AUSGANGSRECHNUNGEN and EINGANGSRECHNUNGEN folders are
                            // never deleted here.
                            continue;
                        default:
                            {
                                // Ordner.Delete signals success with null and failure with an
                                // error object, which is rethrown so it can be wrapped with the
                                // client number.
                                var res = Ordner.Delete(ro.sAROName, dbType, iFibu, con, false);
                                if (res != null)
                                    throw new Exception(string.Format("Fehler beim Löschen der Mandantenordnerstruktur.\n{0}", res.ErrorMsg));
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Overwrites any earlier client's error; only the most recent failure reaches
                    // the caller.
                    err = new CManageError(string.Format("Fehler beim Löschen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mandantRet.MANDANTENNR, ex.Message));
                }
            }
            return err;
        }

        /// <summary>
        /// Copies base-folder fields that a client's folder lacks into that folder, matching by
        /// field name. Fields that already exist under the same name are left unchanged, even if
        /// their other settings differ from the base.
        /// </summary>
        public static CManageError AddMissingFieldsForAllMandanten(OrdnerInfo arcBasisOrdner, FIBU iFibu, DBType dbType, OdbcConnection con)
        {
            CManageError err = null;
            var allMandanten = Mandant.GetAll((int)iFibu, con);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                try
                {
                    AROInfo ro = Ordner.BuildMandantAROInfo(mandantRet.MANDANTENNR, mandantRet.KANZLEI, arcBasisOrdner.ONAME, iFibu);
                    OrdnerInfo ordnerMand = Ordner.GetById(ro.sAROName, con, true, true, true, false);
                    // Clients whose folder is missing or fails to load are skipped without any
                    // error being recorded.
                    if (ordnerMand != null && ordnerMand.Error == null)
                    {
                        foreach (var fi in arcBasisOrdner.Felder)
                        {
                            // Uses string equality, so the comparison is exact and case-sensitive;
                            // "Betrag" and "BETRAG" count as different fields.
                            if (!Array.Exists(ordnerMand.Felder, f => f.Name == fi.Name))
                            {
                                var cpFeld = fi.CloneSerializableObject<FeldInfo>();
                                // The clone is pointed at the client folder's Id, so the new field
                                // belongs to that client folder rather than to the base folder.
                                cpFeld.ARO = ordnerMand.Id;
                                var ret = Feld.AddNewIndexField(cpFeld, dbType, con, true, true);
                                if (!ret.Result)
                                {
                                    err = new CManageError(string.Format("Fehler beim Hinzufügen der Felder.\nFeldname: {0}\n\nMandantennummer: {1} \n\nFehler: {2}",
                                        cpFeld.Name,
                                        mandantRet.MANDANTENNR,
                                        ret.Error.ErrorMsg));
                                    // break only ends the field loop for this client; the outer
                                    // loop still goes on to the next client.
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Wraps any exception thrown while processing this client and replaces the
                    // previous error; the loop continues with the next client.
                    err = new CManageError(string.Format("Fehler beim Abgleichen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mandantRet.MANDANTENNR, ex.Message));
                }
            }
            return err;
        }

        /// <summary>
        /// Makes sure every client has a shelf. Unlike the other bulk methods, it stops at the
        /// first failure and returns false with a message; success is true with an empty message.
        /// </summary>
        public static BoolResult CreateMandantenregale(FIBU fibu, DBType dbType, OdbcConnection conn)
        {
            var allMandanten = Mandant.GetAll((int)fibu, conn);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                try
                {
                    //Sicherstellen dass alle Mandantenregale erstellt wurden
                    RegalInfo regal = Regal.LoadOrCreateMandantRegal(mandantRet.MANDANTENNR, mandantRet.KANZLEI, fibu, dbType, conn);
                    if (regal.Error != null)
                        throw new Exception(regal.Error.ErrorMsg);
                }
                catch (Exception ex)
                {
                    // Returning from inside the foreach leaves every later client unprocessed.
                    return new BoolResult(false, string.Format("Fehler beim Erstellen der Mandantenregale.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mandantRet.MANDANTENNR, ex.Message));
                }
            }
            return new BoolResult(true, "");
        }

        /// <summary>
        /// Creates the folder for every client and, if bSetUserRight is set, grants rights to that
        /// client's users. An error creating a client's folder is returned in either case.
        /// </summary>
        public static CManageError CreateFolderForAllMandanten(OrdnerInfo arcBasisOrdner, bool bSetUserRight, FIBU iFibu, DBType dbType, OdbcConnection con)
        {
            CManageError err = null;
            var allMandanten = Mandant.GetAll((int)iFibu, con);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                try
                {
                    // The overload's bFillFields default of false is used here.
                    OrdnerInfo mOrdner = CreateMandantenFolder(arcBasisOrdner, mandantRet.MANDANTENNR, mandantRet.KANZLEI, iFibu, dbType, con);
                    if (mOrdner.Error != null)
                        throw new Exception(string.Format("Fehler beim Erstellen der Mandantenordnerstruktur.\n{0}", mOrdner.Error.ErrorMsg));
                    // Rights are granted only after the folder was found or created without error,
                    // because mOrdner is the target passed to SetFolderRightToUser.
                    if (bSetUserRight)
                    {
                        //Mandanten Filter für die Rechtevergabe setzen (Rechte erben nur an Benutzer des gleichen Mandanten)
                        UserInfos userInfos = User.GetByMandant(mandantRet, con);
                        // A null result or a null user list means no rights are set and no error
                        // is raised for this client.
                        if (userInfos != null && userInfos.Result != null)
                        {
                            // Error is only checked once Result is non-null, so an error that
                            // comes with a null Result is ignored by the condition above.
                            if (userInfos.Error != null)
                                throw new Exception(string.Format("Fehler beim Abrufen der Benutzerinformation.\nFehler:{0}", userInfos.Error.ErrorMsg));

                            foreach (var fensarexUserInfo in userInfos.Result)
                            {
                                //Rechte vererbung (aktivieren)
                                if (fensarexUserInfo.MBF <= 0 && fensarexUserInfo.INAKTIV <= 0)
                                {
                                    // The first failed grant aborts the remaining users of this
                                    // client, but the folder created above remains.
                                    if (!Rechte.SetFolderRightToUser(fensarexUserInfo, mOrdner, true, con))
                                        throw new Exception(string.Format("Fehler bei der Rechtevergabe."));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Replaces any earlier client's error; the loop continues with the next
                    // client.
                    err = new CManageError(string.Format("Fehler beim Erstellen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mandantRet.MANDANTENNR, ex.Message));
                }
            }
            return err;
        }

        /// <summary>
        /// Adds one new index field to every client's counterpart of the base folder that owns it.
        /// It stops at the first client where adding fails, and clients processed before that keep
        /// the new field.
        /// </summary>
        public static BoolResult AddNewIndexFieldForAllMandanten(FeldInfo basisSrcFolderField, DBType type, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            // One clone is reused for all clients; only its ARO changes per iteration, and its
            // Error property carries the failure out of the loop.
            FeldInfo cpField = basisSrcFolderField.CloneSerializableObject<FeldInfo>();
            // Takes the third colon-separated part of the field's ARO as the folder name; for
            // example, "MANDANTEN:BASISREGAL:BELEGE" gives "BELEGE". An ARO with fewer than three
            // parts throws IndexOutOfRangeException, which is not caught here.
            string aName = cpField.ARO.Split(new char[] { ':' })[2];
            var allMandanten = Mandant.GetAll((int)fibu, con);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                AROInfo ro = Ordner.BuildMandantAROInfo(mandantRet.MANDANTENNR, mandantRet.KANZLEI, aName, fibu);
                // All fill flags are false because only the folder's existence matters; clients
                // without the folder are skipped.
                OrdnerInfo ordnerMand = Ordner.GetById(ro.sAROName, con, false, false, true, false);
                if (ordnerMand != null && ordnerMand.Error == null)
                {
                    // Here the field is attached by the combined ARO string, whereas
                    // AddMissingFieldsForAllMandanten uses the loaded folder's Id.
                    cpField.ARO = ro.sAROName;
                    var ret = Feld.AddNewIndexField(cpField, type, con, true, true);
                    if (!ret.Result)
                    {
                        cpField.Error = new CManageError(string.Format("Fehler beim Hinzufügen der Felder.\nFeldname: {0}\n\nMandantennummer: {1} \n\nFehler: {2}",
                            cpField.Name,
                            mandantRet.MANDANTENNR,
                            ret.Error.ErrorMsg));
                        // Stops at the first failing client, so later clients never receive the
                        // field.
                        break;
                    }
                }
            }

            // The result depends only on whether the loop stored an error on the shared clone.
            if (cpField.Error == null)
                return new BoolResult(true, "");
            else
                return new BoolResult(false, cpField.Error.ErrorMsg);
        }

        /// <summary>
        /// Pushes changes to an index field into every client's counterpart folder. There is no
        /// existence check, so UpdateIndexField is called for every client, and the first failure
        /// ends the loop.
        /// </summary>
        public static BoolResult UpdateIndexFieldForAllMandanten(FeldInfo basisSrcFolderField, Dralalio.Context.FIBU fibu, OdbcConnection con)
        {
            FeldInfo cpField = basisSrcFolderField.CloneSerializableObject<FeldInfo>();
            // Same third-part extraction as in AddNewIndexFieldForAllMandanten, with the same
            // exception for short AROs.
            string aName = cpField.ARO.Split(new char[] { ':' })[2];
            var allMandanten = Mandant.GetAll((int)fibu, con);
            foreach (var mandantRet in allMandanten.Mandanten)
            {
                AROInfo ro = Ordner.BuildMandantAROInfo(mandantRet.MANDANTENNR, mandantRet.KANZLEI, aName, fibu);
                cpField.ARO = ro.sAROName;
                var ret = Feld.UpdateIndexField(cpField, con, false, true);
                if (!ret.Result)
                {
                    cpField.Error = new CManageError(string.Format("Fehler beim Aktualisieren der Felder.\nFeldname: {0}\n\nMandantennummer: {1}\n\nFehler: {2}",
                        cpField.Name,
                        mandantRet.MANDANTENNR,
                        ret.Error.ErrorMsg));
                    break;
                }
            }

            if (cpField.Error == null)
                return new BoolResult(true, "");
            else
                return new BoolResult(false, cpField.Error.ErrorMsg);
        }

        /// <summary>
        /// Prüft ob der unter sARO angegebene ordner ein indirekter Basisordner ist.
        /// Der Basisordner muss unter einem Mandantenregal liegen und das Regal muss direkt auf das Basisregal verweisen.
        /// </summary>
        /// <param name="sARO"></param>
        /// <param name="sConn"></param>
        /// <returns></returns>
        public static bool IsInderectBasisordner(string sARO, string sConn)
        {
            // Opens its own connection from the string and closes it in finally. Any exception,
            // including a failed Open, yields false.
            OdbcConnection con = null;
            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                return IsInderectBasisordner(sARO, con);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (con != null && con.State == System.Data.ConnectionState.Open)
                    con.Close();
            }
        }

        /// <summary>
        /// True only if exactly one folder has the given ARO.
        /// </summary>
        public static bool IsMandantenOrdnerExist(string sARO, OdbcConnection con)
        {
            // The MANDANTEN: prefix check is case-sensitive, and any exception, including a null
            // sARO, yields false.
            try
            {
                if (!sARO.StartsWith("MANDANTEN:"))
                    return false;

                // Opens the caller's connection if needed and leaves it open for the caller.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                // The greedy pattern spans from the first colon to the last, so
                // "MANDANTEN:00012345:BELEGE" becomes "MANDANTEN:%:BELEGE"; mSARO is used only to
                // detect whether at least two colons exist.
                var regex = new System.Text.RegularExpressions.Regex(":.*:");
                string mSARO = regex.Replace(sARO, ":%:");

                // An unchanged string means sARO has fewer than two colons and can't name a
                // folder.
                if (mSARO == sARO)
                    return false;

                using (OdbcCommand cmd = new OdbcCommand("select count(*) from ORDNER where ARO = ?", con))
                {
                    // The count uses the unmodified sARO, so it is an exact match, not a LIKE
                    // search.
                    cmd.Parameters.AddWithValue("", sARO);
                    var ret = cmd.ExecuteScalar();
                    // The scalar must come back as a boxed int; any other type, such as long or
                    // decimal, produces false.
                    return ret is int && (int)ret == 1;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Prüft ob der unter sARO angegebene ordner ein indirekter Basisordner ist.
        /// Der Basisordner muss unter einem Mandantenregal liegen und das Regal muss direkt auf das Basisregal verweisen.
        /// </summary>
        /// <param name="sARO"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool IsInderectBasisordner(string sARO, OdbcConnection con)
        {
            // Maps the given client folder to its counterpart on the base shelf and reports
            // whether exactly one folder with that ARO exists. The given folder's own existence is
            // not checked.
            try
            {
                if (!sARO.StartsWith("MANDANTEN:"))
                    return false;

                // Opens the caller's connection if needed and does not close it afterwards.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                var regex = new System.Text.RegularExpressions.Regex(":.*:");
                // For example, "MANDANTEN:00012345:BELEGE" becomes "MANDANTEN:BASISREGAL:BELEGE".
                // Because the match is greedy, "MANDANTEN:A:B:C" becomes "MANDANTEN:BASISREGAL:C".
                string mSARO = regex.Replace(sARO, ":BASISREGAL:");

                // Also true for a folder already on the base shelf: "MANDANTEN:BASISREGAL:X" maps
                // to itself and returns false.
                if (mSARO == sARO)
                    return false;

                using (OdbcCommand cmd = new OdbcCommand("select count(*) from ORDNER where ARO = ?", con))
                {
                    cmd.Parameters.AddWithValue("", mSARO);
                    var ret = cmd.ExecuteScalar();
                    return ret is int && (int)ret == 1;
                }
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// An ordered rule table filled in the constructor. Each rule pairs regex patterns for the A, R
    /// and O name parts with a FOLDER_TYPE and the editing permissions for matching folders.
    /// </summary>
    public class FolderTypeInfoCollection : List<FolderTypeInfo>
    {
        // muss von oben nach unten sortiert sein, da der erste die eigenschaften bestimmt
        public FolderTypeInfoCollection()
        {
            #region STANDARD BRIRIVAN ORDNER Basisordner
            // The system originals invoice folder: field layout, fibu fields, extra-field view and
            // delete/rename are all disallowed.
            Add(new FolderTypeInfo() { ANamePattern = "^SYSTEM$", RNamePattern = "^ORGINALE$", ONamePattern = "^RECHNUNGEN$",
                FolderType = FOLDER_TYPE.ORIGINALE_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = false,
                AllowUseZusatzfelderView = false,
                AllowDeleteRenameFolder = false});

            #endregion

            #region STANDARD BRIRIVAN Tree ordner
            // This O pattern has no trailing $, so it matches any name that begins with an invoice
            // name followed by "<ERF_MASKE>STATICCUSTOMMASK". Such a name also matches the next
            // rule, the negative-lookahead rule and the catch-all BASIS_ORDNER rule, so
            // GetFolderTypeInfo returns several entries with this one first.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^BASISREGAL$", ONamePattern = "^((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))<ERF_MASKE>STATICCUSTOMMASK",
                FolderType = FOLDER_TYPE.ORDNER_SICHT_STATIC_MASK ,
                AllowStdFields = false,
                AllowSepaFields=false,
                AllowEditFieldLayoutFibuFields = true,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowInsertExistZusatzFields = true,
                AllowUseZusatzfelderView = false,
                AllowZusatzfelderEditFieldLayout=false,
                AllowZusatzfelderEditFieldLayoutFibuFields=false});

            // Matches any capture-mask view of an invoice folder, for example
            // "RECHNUNGEN<ERF_MASKE>X"; the angle brackets are literal characters in this pattern.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^BASISREGAL$", ONamePattern = "^((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))<ERF_MASKE>.*$",
                FolderType = FOLDER_TYPE.ORDNER_SICHT,
                AllowSepaFields = true,
                AllowEditFieldLayoutFibuFields = true,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView=false,
                AllowZusatzfelderEditFieldLayout = false,
                AllowZusatzfelderEditFieldLayoutFibuFields = false});

            // Matches only the three bare invoice names on the base shelf. They also match the
            // catch-all rule further down, but not the lookahead rule.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^BASISREGAL$", ONamePattern = "^((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))$",
                FolderType = FOLDER_TYPE.BASIS_RECHNUNGS_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = false,
                AllowUseZusatzfelderView = true,
                AllowZusatzfelderEditFieldLayout = true,
                AllowZusatzfelderEditFieldLayoutFibuFields = false});

            // The lookahead rejects only the exact names EINGANGSRECHNUNGEN, AUSGANGSRECHNUNGEN
            // and RECHNUNGEN; "RECHNUNGENX" or a mask view name still match. Only the four listed
            // fibu field numbers stay editable.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^BASISREGAL$", ONamePattern = "^(?!((EINGANGSRECHNUNGEN$)|(AUSGANGSRECHNUNGEN$)|(RECHNUNGEN$))).*$",
                FolderType = FOLDER_TYPE.BASIS_MAND_UC_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayoutFibuFieldsSubset = new int[] { (int)Feld.FELDNR.KREDITORENNR, (int)Feld.FELDNR.RECHNUNGSNR, (int)Feld.FELDNR.ZAHLLIST_FREIGEGEB, (int)Feld.FELDNR.ZAHLLIST_ARCHIVTYP },
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true});

            // The A pattern lacks $, so any A name starting with MANDANTEN matches. ".*" accepts
            // every folder on the base shelf, which makes this the fallback for all base folders.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN", RNamePattern = "^BASISREGAL$", ONamePattern = ".*",
                FolderType = FOLDER_TYPE.BASIS_ORDNER,
                AllowSepaFields = true,
                AllowEditFieldLayoutFibuFields = true,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView = false});

            // An R name of exactly eight digits, such as "00012345", identifies a client shelf;
            // this rule covers the three invoice folders on it.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^[0-9]{8,8}$", ONamePattern = "^((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))$",
                FolderType = FOLDER_TYPE.MANDANT_RECHNUNGS_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = false,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView = true,
                AllowZusatzfelderEditFieldLayout = false
            });

            // GetFolderTypeInfo keeps this rule only when IsInderectBasisordner finds the
            // same-named folder on the base shelf.
            Add(new FolderTypeInfo() { ANamePattern = "^MANDANTEN$", RNamePattern = "^[0-9]{8,8}$", ONamePattern = ".*",
                FolderType = FOLDER_TYPE.MANDANT_BASIS_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = false,
                AllowDeleteRenameFolder = false,
                AllowUseZusatzfelderView = false,
                AllowZusatzfelderEditFieldLayout = false});

            // Uses the same patterns as the previous rule, so a client folder with a base
            // counterpart gets both entries, MANDANT_BASIS_ORDNER first; a folder without one gets
            // only this entry.
            Add(new FolderTypeInfo()
            {
                ANamePattern = "^MANDANTEN$",
                RNamePattern = "^[0-9]{8,8}$",
                ONamePattern = ".*",
                FolderType = FOLDER_TYPE.MANDANT_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayoutFibuFieldsSubset = new int[] { (int)Feld.FELDNR.KREDITORENNR, (int)Feld.FELDNR.RECHNUNGSNR, (int)Feld.FELDNR.ZAHLLIST_FREIGEGEB, (int)Feld.FELDNR.ZAHLLIST_ARCHIVTYP },
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView = false,
                AllowZusatzfelderEditFieldLayout = false
            });

            Add(new FolderTypeInfo() { ANamePattern = "^SYSTEM$", RNamePattern = "^ERFASSUNG$", ONamePattern = "^(?!UNDELETABLE)$",
                FolderType = FOLDER_TYPE.UNIDES_ERFASSUNG_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = false,
                AllowDeleteRenameFolder = false,
                AllowUseZusatzfelderView = false});

            // The catch-all for the ERFASSUNG shelf, with layout, fibu and SEPA fields and
            // delete/rename allowed.
            Add(new FolderTypeInfo() { ANamePattern = "^SYSTEM$", RNamePattern = "^ERFASSUNG$", ONamePattern = ".*",
                FolderType = FOLDER_TYPE.UNIDES_ERFASSUNG_ORDNER,
                AllowEditFieldLayoutFibuFields = true,
                AllowSepaFields = true,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView = false});

            // Folders on the WORKFLOWS shelf get no layout editing and no delete/rename.
            Add(new FolderTypeInfo() { ANamePattern = "^SYSTEM$", RNamePattern = "^WORKFLOWS$", ONamePattern = ".*",
                FolderType = FOLDER_TYPE.WORKFLOW_ORDNER,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = false,
                AllowDeleteRenameFolder = false,
                AllowUseZusatzfelderView = false});
            #endregion
        }


        /// <summary>
        /// Tests each rule in list order with case-insensitive matching, and keeps the order in the
        /// result. A null or empty sRName or sOName skips that part's check, so a shelf-level query
        /// matches every rule of its archive. A null sAName makes Regex.IsMatch throw.
        /// </summary>
        public FolderTypeInfo[] GetFolderTypeInfo(string sAName, string sRName, string sOName, string sConn)
        {
            List<FolderTypeInfo> retList = new List<FolderTypeInfo>();
            foreach (var fti in this)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(sAName, fti.ANamePattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    if (string.IsNullOrEmpty(sRName) || System.Text.RegularExpressions.Regex.IsMatch(sRName, fti.RNamePattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        if (string.IsNullOrEmpty(sOName) || System.Text.RegularExpressions.Regex.IsMatch(sOName, fti.ONamePattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        {
                            //Sicherstellen das der aktuelle Ordner  nicht direkt unter dem Mandantenregal sondern in einem " Prototim"-Regal liegt
                            //Erfolgt nicht über den Regex => (MANDANTEN:[0-9]{8,8}:.+:.+)

                            if (fti.FolderType == FOLDER_TYPE.MANDANT_BASIS_ORDNER)
                            {
                                // Each call opens a separate database connection through the
                                // string overload, so every MANDANT_BASIS_ORDNER match costs a
                                // connection and a query.
                                if (MandFolderSync.IsInderectBasisordner($"{sAName}:{sRName}:{sOName}", sConn))
                                {
                                    retList.Add(fti);
                                }
                            }
                            else
                            {
                                retList.Add(fti);
                            }
                        }
                    }
                }
            }
            
            // The returned array is never empty, so callers can always read its first element.
            if (retList.Count == 0)
            {
                // The fallback allows layout editing and delete/rename but no fibu fields and no
                // extra-field view.
                retList.Add(FolderTypeInfo.CreateStdFolderTypeInfo());
            }
            
            return retList.ToArray();
        }
    }

    /// <summary>
    /// A plain property bag for one folder-type rule. Unset flags keep their field defaults:
    /// AllowStdFields is true and every other flag is false, while
    /// AllowEditFieldLayoutFibuFieldsSubset stays null unless a rule sets it.
    /// </summary>
    public class FolderTypeInfo
    {
        private string _ANamePattern;
        private string _RNamePattern;
        private string _ONamePattern;
        private FOLDER_TYPE _FolderType;
        private bool _AllowEditFieldLayout = false;
        private bool _AllowSepaFields = false;
        private bool _AllowStdFields = true;
        private bool _AllowInsertZusatzFields = false;
        private bool _AllowUseFibuFields = false;
        private int[] _AllowEditFieldLayoutFibuFieldsSubset;
        private bool _AllowDeleteFolder = false;
        private bool _AllowUseZusatzfelder = false;

        private bool _AllowZusatzfelderEditFieldLayout = false;
        private bool _AllowZusatzfelderUseFibuFields = false;

        public string ANamePattern
        {
            get { return _ANamePattern; }
            set { _ANamePattern = value; }
        }

        public string RNamePattern
        {
            get { return _RNamePattern; }
            set { _RNamePattern = value; }
        }

        public string ONamePattern
        {
            get { return _ONamePattern; }
            set { _ONamePattern = value; }
        }

        public FOLDER_TYPE FolderType
        {
            get { return _FolderType; }
            set { _FolderType = value; }
        }

        /// <summary>
        /// Darf der benutzer im Ordner den Feldlayout editieren
        /// </summary>
        public bool AllowEditFieldLayout
        {
            get { return _AllowEditFieldLayout; }
            set { _AllowEditFieldLayout = value; }
        }

        /// <summary>
        /// Legt fest ob sepa felder angelegt und verwendet werden dürfen
        /// </summary>
        public bool AllowSepaFields
        {
            get { return _AllowSepaFields; }
            set { _AllowSepaFields = value; }
        }

        /// <summary>
        /// Legt fest ob die Stardard Felder angelegt und verwendet werden dürfen
        /// </summary>
        public bool AllowStdFields
        {
            get { return _AllowStdFields; }
            set { _AllowStdFields = value; }
        }

        /// <summary>
        /// Legt fest ob vorhanden Zusatzfelder eingefügt werden dürfen
        /// </summary>
        public bool AllowInsertExistZusatzFields
        {
            // Backed by _AllowInsertZusatzFields; several properties here use backing fields with
            // different names, so check the getter before changing a field.
            get { return _AllowInsertZusatzFields; }
            set { _AllowInsertZusatzFields = value; }
        }

        /// <summary>
        /// Legt fest ob fibu felder verwendet werden dürfen
        /// </summary>
        public bool AllowEditFieldLayoutFibuFields
        {
            // Backed by _AllowUseFibuFields, despite the property's layout-related name.
            get { return _AllowUseFibuFields; }
            set { _AllowUseFibuFields = value; }
        }

        /// <summary>
        /// Legt die Fibu Felder fest die editiert werden dürfen
        /// </summary>
        public int[] AllowEditFieldLayoutFibuFieldsSubset
        {
            // Null when a rule does not set it, so readers must handle null as well as an empty
            // array.
            get { return _AllowEditFieldLayoutFibuFieldsSubset; }
            set { _AllowEditFieldLayoutFibuFieldsSubset = value; }
        }

        public bool AllowDeleteRenameFolder
        {
            get { return _AllowDeleteFolder; }
            set { _AllowDeleteFolder = value; }
        }

        public bool AllowUseZusatzfelderView
        {
            get { return _AllowUseZusatzfelder; }
            set { _AllowUseZusatzfelder = value; }
        }

        public bool AllowZusatzfelderEditFieldLayout
        {
            get { return _AllowZusatzfelderEditFieldLayout; }
            set { _AllowZusatzfelderEditFieldLayout = value; }
        }

        public bool AllowZusatzfelderEditFieldLayoutFibuFields
        {
            get { return _AllowZusatzfelderUseFibuFields; }
            set { _AllowZusatzfelderUseFibuFields = value; }
        }


        /// <summary>
        /// The name patterns stay null; this entry is only used as the fallback outside the pattern
        /// loop, so it is never matched against names.
        /// </summary>
        public static FolderTypeInfo CreateStdFolderTypeInfo()
        {
            return new FolderTypeInfo()
            {
                FolderType = FOLDER_TYPE.STANDARD,
                AllowEditFieldLayoutFibuFields = false,
                AllowEditFieldLayout = true,
                AllowDeleteRenameFolder = true,
                AllowUseZusatzfelderView = false,
            };
        }
    }
}
