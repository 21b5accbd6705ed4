using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dralalio.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    /// <summary>
    /// Stellt ein Feld eines Ordners im Datenmodell des UAManagements
    /// </summary>
    [Serializable]
    public class FeldInfo : CManageInfo, IXMLFeldInfo_V1
    {
        /// <summary>
        /// Informationen über die Schluesselbezeichnung des zugehörigen Ordners, sofern zugewiesen
        /// </summary>
        public string ARO { get; set; }
        /// <summary>
        /// Informationen über die X-Achse, an der sich das Feld in der Ordneransicht der Oberfläche befindet.
        /// </summary>
        public int XA { get; set; }
        /// <summary>
        /// Informationen über die Y-Achse, an der sich das Feld in der Ordneransicht der Oberfläche befindet.
        /// </summary>
        public int YA { get; set; }
        /// <summary>
        /// Informationen über die X-Achse, an der sich das Feld in der Ordneransicht der Oberfläche befindet.
        /// </summary>
        public int XE { get; set; }
        /// <summary>
        /// Informationen über die Y-Achse, an der sich das Feld in der Ordneransicht der Oberfläche befindet.
        /// </summary>
        public int YE { get; set; }
        /// <summary>
        /// der Wert stellt die Art des Feldes (Auswahlliste, Textbox, Datumsbox) dar.
        /// </summary>
        public int ART { get; set; }
        /// <summary>
        /// unter 64 -> Tabellenindexfelder
        /// über 64 (ab 65) -> Ordnerindexfelder
        /// </summary>
        public int TAB { get; set; }
        /// <summary>
        /// tooltip informations
        /// </summary>
        public string INFO { get; set; }

        /// <summary> beschreibung des Indexfeldes </summary>
        public string INDEX_BEZ { get; set; }

        /// <summary>
        /// BESCHREIBUNG has no documentation of its own; INDEX_BEZ above holds the field's
        /// description.
        /// </summary>
        public string BESCHREIBUNG { get; set; }

        /// <summary>
        /// User name for the connection to access the tax record-table where the batch number is located in the dialog of an MsSQL-Database. if this property is empty, the connection made through a windows authetification
        /// </summary>
        public string DBUSER { get; set; }

        /// <summary>
        /// Password user for the connection to access the tax record-table where the batch number is located in the dialog of an MsSQL-Database. if this property is empty, the connection made through a windows authetification
        /// </summary>
        public string DBPWD { get; set; }

        /// <summary>
        /// contains all examples - xml tags: liste_eintraege - komma separated values
        /// </summary>
        public string[] LIST_ENTRIES { get; set; }

        /// <summary>
        /// contains all tree items - xml tag treelisteeintraege
        /// </summary>
        public TreeItem[] TREE_ENTRIES { get; set; }

        /// <summary>
        /// Pflichtangabe für die Gelbe Dokumentarten bestimmt ob ein Feld über bearbeitung oder über die Übernahme erstellt wurde. Default wert ist 0. Daher einfügung über die bearbeitung ausgewählt.
        /// </summary>
        public int APPENDED_FLAG { get; set; }

    }

    public static class MandFolderSync
    {

        /// <summary>
        /// Erstellt den Mandantenordber für den als Parameter angegebenen Mandanten anhand der Informationen aus dem Basisordner.
        /// </summary>
        /// <param name="iMandNr">Mandantennummer</param>
        /// <param name="iKanzleiNr">Kanzleinummer</param>
        /// <param name="iFibu">Modultyp BF oder BE</param>
        /// <param name="dbType">Datenbank Type</param>
        /// <param name="conn">Datenbank Verbindung</param>
        /// <returns>CManageError, falls ein Fehler passiert ist.</returns>
        public static CManageError CreateMandantenFolder(int iMandNr, int iKanzleiNr, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection conn)
        {
            CManageError error = null;

            var basisRegal = Regal.GetById("MANDANTEN:BASISREGAL", conn, true, true);

            // Every template folder is attempted, even after an earlier one fails. Only the last
            // error is returned, and earlier ones are lost.
            foreach (var srcBasisOrdner in basisRegal.Ordner)
            {
                var destMandantOrdner = CreateMandantenFolder(srcBasisOrdner, iMandNr, iKanzleiNr, iFibu, dbType, conn);
                if (destMandantOrdner != null && destMandantOrdner.Error != null)
                {
                    error = destMandantOrdner.Error;
                }
            }
            return error;
        }

        /// <summary>
        /// Erstellt den Mandantenordber für den als Parameter angegebenen Mandanten anhand der Informationen aus dem Basisordner.
        /// </summary>
        /// <param name="srcBasisOrdner">basis ordner mit den informationen</param>
        /// <param name="iMandNr">Mandantennummer</param>
        /// <param name="iKanzleiNr">Kanzleinummer</param>
        /// <param name="iFibu">Modultyp BF oder BE</param>
        /// <param name="dbType">Datenbank Type</param>
        /// <param name="conn">Datenbank Verbindung</param>
        /// <param name="bFillFields">wenn true werden felder mit geholt</param>
        /// <returns>OrdnerInfo mit dem Ordner des Madnaten Info.Error enthält einen Fehler falls einer Aufgetretten ist.</returns>
        public static OrdnerInfo CreateMandantenFolder(OrdnerInfo srcBasisOrdner, int iMandNr, int iKanzleiNr, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection conn, bool bFillFields = false)
        {
            try
            {
                //Klonen
                var cBasisOrdner = CHelpFunctions.CloneSerializableObject(srcBasisOrdner);

                //Mandantenbasisregal holen
                var regal = Regal.LoadOrCreateMandantRegal(iMandNr, iKanzleiNr, iFibu, dbType, conn);
                if(regal.Error != null)
                    throw new Exception(regal.Error.ErrorMsg);
                
                //Mandantenordneraro infos holen
                var mandOrderAroInfo = Ordner.BuildMandantAROInfo(iMandNr, iKanzleiNr, cBasisOrdner.ONAME, iFibu);

                //Versuchen den Ordner zu erzeugen, falls er nicht schon existiert
                var mandOrderInfo = Ordner.GetById(mandOrderAroInfo.sAROName, conn, bFillFields);
                // A lookup that returns an error is treated the same as a missing folder and leads
                // to a create attempt, so a lookup failure for another reason also ends up in
                // Create.
                if (mandOrderInfo == null || mandOrderInfo.Error != null)
                {
                    Ordner.SetID(cBasisOrdner, mandOrderAroInfo.sAName, mandOrderAroInfo.sRName, mandOrderAroInfo.sOName);
                    // This creates the folder with cascade set to true. On success the clone,
                    // which now carries the client IDs, is returned in place of a fresh lookup.
                    var erfolg = Ordner.Create(cBasisOrdner, conn, dbType, iFibu, true /*blCascade*/);
                    if (erfolg == false)
                    {
                        var msg = "Fehler beim Anlegen der Ordnerstruktur!";
                        if (cBasisOrdner.Error != null)
                            msg += "\nFehler:" + cBasisOrdner.Error.ErrorMsg;

                        throw new Exception(msg);
                    }

                    // The clone returned here holds the template's fields as cloned, not fields
                    // reloaded from the database, even when bFillFields is true.
                    mandOrderInfo = cBasisOrdner;
                }

                return mandOrderInfo;
            }
            catch (Exception ex)
            {
                // No exception leaves this method. Callers must check Error on the result instead
                // of relying on a null return.
                return new OrdnerInfo() { Error = new CManageError(ex.Message)};
            }
        }

        /// <summary>
        /// benennt den basis ordner in alle mandanten ordner um
        /// </summary>
        /// <param name="arcBasisOrdner">der zu benennende basis ordner</param>
        /// <param name="sNewName">Der neue Name</param>
        /// <param name="iFibu">Fibu Modul für welches die Ausführung umbenannt wird</param>
        /// <param name="con">datenbank verbindung</param>
        /// <returns>Fehlermeldung</returns>
        public static CManageError RenameFolderForAllMandanten(OrdnerInfo arcBasisOrdner, string sNewName, Dralalio.Context.FIBU iFibu, OdbcConnection con)
        {
            CManageError error = null;

            var mandanten = Mandant.GetAll((int)iFibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                try
                {
                    //Mandantenordneraro infos holen
                    var mandOrderAroInfo = Ordner.BuildMandantAROInfo(mand.MANDANTENNR, mand.KANZLEI, arcBasisOrdner.ONAME, iFibu);

                    //check ob nicht rechnungen, da diese nicht bearbeitet werden sollen
                    switch (mandOrderAroInfo.sOName)
                    {
                        case "RECHNUNGEN":
                        case "AUSGANGSRECHNUNGEN":
                        case "EINGANGSRECHNUNGEN":
                            // In a switch inside a foreach, continue moves on to the next client.
                            continue;
                    }

                    var E = Ordner.Rename(mandOrderAroInfo.sAROName, sNewName, iFibu, con);
                    if (E != null)
                    {
                        throw new Exception(string.Format("Fehler beim Umbenennen der Mandantenordnerstruktur.\n{0}", E.ErrorMsg));
                    }
                }
                catch (Exception ex)
                {
                    // Each client is handled on its own and the loop carries on. Only the error
                    // from the last failing client is kept and returned.
                    error = new CManageError(string.Format("Fehler beim Umbenennen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mand.MANDANTENNR, ex.Message));
                }

            }

            return error;
        }

        /// <summary>
        /// löscht den mandanten ordner von allen mandanten
        /// </summary>
        /// <param name="arcBasisOrdner">basisordner</param>
        /// <param name="iFibu">Fibumodul</param>
        /// <param name="dbType">datenbank typ</param>
        /// <param name="con">datenbank verbindung</param>
        /// <returns>fehlermeldung</returns>
        public static CManageError DeleteFolderForAllMandanten(OrdnerInfo arcBasisOrdner, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection con)
        {
            CManageError error = null;

            var mandanten = Mandant.GetAll((int)iFibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                try
                {
                    //Mandantenordneraro infos holen
                    var mandOrderAroInfo = Ordner.BuildMandantAROInfo(mand.MANDANTENNR, mand.KANZLEI, arcBasisOrdner.ONAME, iFibu);

                    //check ob nicht rechnungen, da diese nicht gelöscht werden sollen
                    switch (mandOrderAroInfo.sOName)
                    {
                        case "RECHNUNGEN":
                        case "AUSGANGSRECHNUNGEN":
                        case "EINGANGSRECHNUNGEN":
                            continue;
                    }


                    var E = Ordner.Delete(mandOrderAroInfo.sAROName, dbType, iFibu, con);
                    if (E != null)
                    {
                        throw new Exception(string.Format("Fehler beim Löschen der Mandantenordnerstruktur.\n{0}", E.ErrorMsg));
                    }

                }
                catch (Exception ex)
                {
                    // As with renaming, the remaining clients are still processed after a failure,
                    // and only the last error is returned.
                    error = new CManageError(string.Format("Fehler beim Löschen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mand.MANDANTENNR, ex.Message));
                }

            }

            return error;
        }

        /// <summary>
        /// Adds new fields to the picked example folder under all mandant folders. The new added Feld will be in a Indexfeld state!
        /// </summary>
        /// <param name="arcBasisOrdner">contains the example information</param>
        /// <param name="iFibu">Modultyp BF or BE</param>
        /// <param name="dbType">Datenbanktyp</param>
        /// <param name="con">datenbank verbindung</param>
        /// <returns>CManageError, falls dabei ein Fehler passiert ist.</returns>
        public static CManageError AddMissingFieldsForAllMandanten(OrdnerInfo arcBasisOrdner, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection con)
        {
            CManageError error = null;

            var mandanten = Mandant.GetAll((int)iFibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                try
                {
                    //Welche Felder mussen wir hinzufügen?
                    var mandOrder = CreateMandantenFolder(arcBasisOrdner, mand.MANDANTENNR, mand.KANZLEI, iFibu, dbType, con, true);

                    foreach (var fi in arcBasisOrdner.Felder)
                    {
                        // Fields are matched by name only. A field that exists under the same name
                        // but with different settings is not updated here.
                        if (!Array.Exists(mandOrder.Felder, f => f.Name == fi.Name))
                        {
                            var newField = CHelpFunctions.CloneSerializableObject(fi);
                            // The clone is pointed at the client folder's ID before it is added,
                            // so the template field itself stays tied to the template.
                            newField.ARO = mandOrder.Id;
                            var erg = Feld.AddNewIndexField(newField, dbType, con, true);
                            if (erg.Result == false)
                            {
                                error = new CManageError(string.Format("Fehler beim Hinzufügen der Felder.\nFeldname: {0}\n\nMandantennummer: {1} \n\nFehler: {2}", newField.Name, mand.MANDANTENNR, erg.Error.ErrorMsg));
                                // This leaves the field loop for the current client only; the
                                // remaining clients are still processed.
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = new CManageError(string.Format("Fehler beim Abgleichen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mand.MANDANTENNR, ex.Message));
                }


            }

            return error;
        }

        /// <summary>
        /// Erstellt den Mandantenordber für den als Parameter angegebenen Basisordner für alle Mandanten.
        /// </summary>
        /// <param name="arcBasisOrdner">Ordnerinfo, welches als Basis zum Anlegen der abgeleiteten Mandantenordner dient</param>
        /// <param name="bSetUserRight">Rechtevergabe?</param>
        /// <param name="iFibu">Modultyp BF oder BE</param>
        /// <param name="dbType">Datenbanktyp</param>
        /// <param name="con">datenbank verbindung</param>
        /// <returns>CManageError, falls ein Fehler passiert ist.</returns>
        public static CManageError CreateFolderForAllMandanten(OrdnerInfo arcBasisOrdner, bool bSetUserRight, Dralalio.Context.FIBU iFibu, Dralalio.Context.DBType dbType, OdbcConnection con)
        {
            CManageError error = null;

            var mandanten = Mandant.GetAll((int)iFibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                try
                {
                    var mandOrderInfo = CreateMandantenFolder(arcBasisOrdner, mand.MANDANTENNR,mand.KANZLEI, iFibu, dbType, con);
                    if (mandOrderInfo.Error != null)
                        throw new Exception(string.Format("Fehler beim Erstellen der Mandantenordnerstruktur.\n{0}", mandOrderInfo.Error.ErrorMsg));
                    if (bSetUserRight)
                    {
                        var usrRes = UAManagement.FENSAREX.User.GetByMandant(mand, con);
                        // A null result means there is nothing to assign, so the client is skipped
                        // without raising an error.
                        if (usrRes != null && usrRes.Result != null)
                        {
                            if (usrRes.Error != null)
                                throw new Exception(string.Format("Fehler beim Abrufen der Benutzerinformation.\nFehler:{0}", usrRes.Error.ErrorMsg));

                            foreach (var usr in usrRes.Result)
                            {
                                // Rights go only to users whose MBF and INAKTIV values are both
                                // zero or less. Short-circuit evaluation ensures
                                // SetFolderRightToUser is never called for the other users.
                                if (usr.MBF <= 0 && usr.INAKTIV <= 0 && UAManagement.FENSAREX.Rechte.SetFolderRightToUser(usr, mandOrderInfo, true, con) == false)
                                {
                                    // The first user whose rights assignment fails aborts this
                                    // client; the remaining users of that client get no rights.
                                    throw new Exception(string.Format("Fehler bei der Rechtevergabe."));
                                }
                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    error = new CManageError(string.Format("Fehler beim Erstellen der Mandantenordnerstruktur.\n\nMandantennummer: {0}\n\nDetails:\n{1}", mand.MANDANTENNR, ex.Message));
                }

            }

            return error;
        }

        /// <summary>
        /// Removes index fields that are existing under all folders which are derived from the source. example the user adds a new field in the basis folder.
        /// </summary>
        /// <param name="basisSrcFolderField">Index feld of the basis folder</param>
        /// <param name="type">Database Type</param>
        /// <param name="con">Database Verbindung</param>
        /// <returns>Bool result with a error if one exists</returns>
        /// <remarks></remarks>
        public static BoolResult DeleteIndexFieldForAllMandanten(FeldInfo basisSrcFolderField, DBType type, FIBU fibu, OdbcConnection con)
        {
            var cBasisFolderField = CHelpFunctions.CloneSerializableObject(basisSrcFolderField);
            // The ARO is expected as "MANDANTEN:BASISREGAL:<folder>". An ARO with fewer than two
            // colons makes aros[2] throw, and this method has no catch around it.
            var aros = cBasisFolderField.ARO.Split(':');   // 0 => MANDANTEN 1 => BASISREGAL 2 => SAMPLE NAME
            var iAroAName = aros[2];

            var mandanten = Mandant.GetAll((int)fibu, con);
            foreach (var mand in mandanten.Mandanten)
            {
                var mandOrderAroInfo = Ordner.BuildMandantAROInfo(mand.MANDANTENNR, mand.KANZLEI, iAroAName, fibu);
                // The single clone is reused for every client, and only its ARO is overwritten on
                // each pass. A failure stops the loop, so clients processed earlier keep the
                // deletion and later ones are never touched.
                cBasisFolderField.ARO = mandOrderAroInfo.sAROName;

                // Unlike the add variant, this does not check whether the client folder exists
                // first. A client without the folder ends the whole run with an error.
                var result = Feld.DeleteIndexField(cBasisFolderField, type, con);
                if (result.Result == false)
                {
                    cBasisFolderField.Error = new CManageError(string.Format("Fehler beim Löschen der Felder.\nFeldname: {0}\n\nMandantennummer: {1} \nBeschreibung: {2}", cBasisFolderField.Name, mand.MANDANTENNR, result.Error.ErrorMsg));
                    break;
                }

            }

            return (cBasisFolderField.Error == null) ? new BoolResult(true, "") : new BoolResult(false, cBasisFolderField.Error.ErrorMsg);
        }

        /// <summary>
        /// Adds a new index field for all folders that are derivred from the source example folder. example the user adds a new field in the basis folder.
        /// </summary>
        /// <param name="basisSrcFolderField">Index feld of the basis folder</param>
        /// <param name="type">Database type</param>
        /// <param name="fibu">Modultype BF or BE</param>
        /// <param name="con">Database Verbindung</param>
        /// <returns>Bool result with a error if one exists</returns>
        public static BoolResult AddNewIndexFieldForAllMandanten(FeldInfo basisSrcFolderField, DBType type, FIBU fibu, OdbcConnection con)
        {
            var cBasisFolderField = CHelpFunctions.CloneSerializableObject(basisSrcFolderField);
            var aros = cBasisFolderField.ARO.Split(':');   // 0 => MANDANTEN 1 => BASISREGAL 2 => SAMPLE NAME
            var iAroAName = aros[2];

            var mandanten = Mandant.GetAll((int)fibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                var mandOrderAroInfo = Ordner.BuildMandantAROInfo(mand.MANDANTENNR, mand.KANZLEI, iAroAName, fibu);

                // Clients without this folder are skipped silently rather than having the folder
                // created, so the field is added only where the folder already exists.
                var existsOrderInfo = Ordner.GetById(mandOrderAroInfo.sAROName, con, false);
                if (existsOrderInfo != null && existsOrderInfo.Error == null)
                {
                    //Wir fügen das Feld hinzu
                    cBasisFolderField.ARO = mandOrderAroInfo.sAROName;
                    var result = Feld.AddNewIndexField(cBasisFolderField, type, con, true);
                    if (result.Result == false)
                    {
                        cBasisFolderField.Error = new CManageError(string.Format("Fehler beim Hinzufügen der Felder.\nFeldname: {0}\n\nMandantennummer: {1} \n\nFehler: {2}", cBasisFolderField.Name, mand.MANDANTENNR, result.Error.ErrorMsg));
                        // The loop stops at the first failure, which leaves earlier clients with
                        // the new field and later clients without it.
                        break;
                    }
                }

            }

            return (cBasisFolderField.Error == null) ? new BoolResult(true, "") : new BoolResult(false, cBasisFolderField.Error.ErrorMsg);
        }

        /// <summary>
        /// Updates all indexfolders which are derivred from the source folder in regards to the index arcBasisFelder-Definition.
        /// </summary>
        /// <param name="basisSrcFolderField">Index feld of the basis folder</param>
        /// <param name="fibu">Modultype BF or BE</param>
        /// <param name="con">Database Verbindung</param>
        /// <returns>Bool result with a error if one exists</returns>
        /// <remarks></remarks>
        public static BoolResult UpdateIndexFieldForAllMandanten(FeldInfo basisSrcFolderField, FIBU fibu, OdbcConnection con)
        {
            var cBasisFolderField = CHelpFunctions.CloneSerializableObject(basisSrcFolderField);
            var aros = cBasisFolderField.ARO.Split(':');   // 0 => MANDANTEN 1 => BASISREGAL 2 => SAMPLE NAME
            var iAroAName = aros[2];

            var mandanten = Mandant.GetAll((int)fibu, con);

            foreach (var mand in mandanten.Mandanten)
            {
                var mandOrderAroInfo = Ordner.BuildMandantAROInfo(mand.MANDANTENNR, mand.KANZLEI, iAroAName, fibu);
                cBasisFolderField.ARO = mandOrderAroInfo.sAROName;

                // Like the delete variant, this has no existence check, so a client missing the
                // folder ends the loop with an error.
                var result = Feld.UpdateIndexField(cBasisFolderField, con);
                if (result.Result == false)
                {
                    cBasisFolderField.Error = new CManageError(string.Format("Fehler beim Aktualisieren der Felder.\nFeldname: {0}\n\nMandantennummer: {1}\n\nFehler: {2}", cBasisFolderField.Name, mand.MANDANTENNR, result.Error.ErrorMsg));
                    break;
                }

            }
            return (cBasisFolderField.Error == null) ? new BoolResult(true, "") : new BoolResult(false, cBasisFolderField.Error.ErrorMsg);
        }

        /// <summary>
        /// prüft ob das gegebene sARO von einem mandanten regal abgeleitet ist welches aber in dem mandanten nicht
        /// existiert.
        /// </summary>
        /// <param name="sARO">ziel ordner für den check</param>
        /// <param name="sConn"></param>
        /// <returns>true falls von dem madanten basisregal abgeleitet, false falls nicht</returns>
        public static bool IsInderectBasisordner(string sARO, string sConn)
        {
            OdbcConnection con = null;

            try
            {
                con = new OdbcConnection(sConn);
                con.Open();
                return IsInderectBasisordner(sARO, con);
            }
            catch
            {
                // Any failure to connect counts as "not derived", so callers cannot distinguish a
                // connection error from a negative result.
                return false;
            }
            finally
            {
                // The connection opened here is closed in every case, including when the check
                // throws.
                if (con != null && con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// prüft ob der gegebene mandanten ordner in der datenbank existiert
        /// </summary>
        /// <param name="sARO">mandanten ordner für den check</param>
        /// <param name="con">Datenbank Verbindung</param>
        /// <returns>true falls existiert, false falls nicht</returns>
        public static bool IsMandantenOrdnerExist(string sARO, OdbcConnection con)
        {
            try
            {
                if (!sARO.StartsWith("MANDANTEN:"))
                {
                    return false;
                }

                if (con.State != ConnectionState.Open)
                    con.Open();

                // The replacement leaves a value with fewer than two colons unchanged; such a value
                // names no folder on a shelf and is rejected on the next line.
                var gsqlRegEx = Regex.Replace(sARO, @":.*:", @":%:");
                if (gsqlRegEx == sARO)
                    return false;

                const string sqlText = "select count(*) from ordner where ARO = ?";
                var command = new OdbcCommand(sqlText, con);
                command.Parameters.AddWithValue("", sARO);
                var o = command.ExecuteScalar();
                // Exactly one row with the given folder's ARO counts as existing. A count returned
                // as any type other than Int32 gives false.
                return (o is Int32 && (int)o == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// prüft ob der gegebene ordner vom Mandanten basisregal abgeleitet ist
        /// </summary>
        /// <param name="sARO">ziel ordner für den check</param>
        /// <returns>true falls vom m,andanten basisregal abgeleitet, false falls nicht</returns>
        public static bool IsBasisordner(string sARO)
        {
            // This checks only the prefix and does not query the database; a null sARO throws.
            return sARO.StartsWith("MANDANTEN:BASISREGAL:");
        }

        /// <summary>
        /// prüft ob das gegebene sARO von einem mandanten regal abgeleitet ist welches aber in dem mandanten nicht
        /// existiert.
        /// </summary>
        /// <param name="sARO">ziel ordner für den check</param>
        /// <param name="con"></param>
        /// <returns>true falls von ein mandanten vorlage abgeleitet, false falls nicht</returns>
        public static bool IsInderectBasisordner(string sARO, OdbcConnection con)
        {
            try
            {
                if (!sARO.StartsWith("MANDANTEN:"))
                {
                    return false;
                }

                if (con.State != ConnectionState.Open)
                    con.Open();

                // The same greedy replacement maps "MANDANTEN:R1:ORD" to
                // "MANDANTEN:BASISREGAL:ORD", so the query asks whether the template folder of
                // that name exists. Everything between the first and last colon is replaced, so
                // deeper paths collapse into one segment.
                var gsqlRegEx = Regex.Replace(sARO, @":.*:", @":BASISREGAL:");
                if (gsqlRegEx == sARO)
                    return false;

                // This is an exact match, as in IsMandantenOrdnerExist.
                const string sqlText = "select count(*) from ordner where ARO = ?";
                var command = new OdbcCommand(sqlText, con);
                command.Parameters.AddWithValue("", gsqlRegEx);
                var o = command.ExecuteScalar();
                return (o is Int32 && (int)o == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// prüft ob der aro ziel ordner ein Unterordner der 3 hauptordner (EINGANGSRECHNUNGEN, AUSGANGSRECHNUNGEN, RECHNUNGEN) ist.
        /// </summary>
        /// <param name="sARO">Schlüsselbezeichnung des abzufragenden Ordners</param>
        /// <returns>true falls einer der 3 untergeordneten ist, false falls nicht</returns>
        public static bool IsSystemordner(string sARO)
        {
            // Wir prüfen erstmal nicht in der Datenbank, ob der Ordner vorhanden ist, sondern wir prüfen nur die Namen.
            // Damit können wir erkennen, ob es sich um einen der gesperrten Systemordner handelt
            if (string.IsNullOrEmpty(sARO))
            {
                return false;
            }

            // The pattern is not anchored at either end, so it also matches names that merely
            // contain these words, such as one ending in "RECHNUNGEN_ALT". "RECHNUNGEN" alone
            // already matches the other two alternatives.
            return Regex.IsMatch(sARO, @"MANDANTEN:.*:((EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN)|(RECHNUNGEN))");
        }

    }
}
