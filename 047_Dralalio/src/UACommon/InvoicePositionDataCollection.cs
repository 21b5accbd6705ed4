/*
 * Keeps the invoice positions of one document in memory, together with one separate main position
 * that carries the document-level annotations. The main position is the row whose
 * InvoiceLineIdentifier equals SysXRechAnno.HeftAnnoPos0Key; Load and TransferFromArchive take it
 * out of the row list and keep it in _MainPosition. Load, Save, SaveAs, Delete, DB_CopyTo and the
 * archive transfers move positions and their annotations between memory and the database through
 * SysXRechPositions and SysXRechAnno. The annotation methods check the creator's Kürzel, write to
 * the database first and only then change the in-memory annotation arrays, so they expect the rows
 * and main position to be loaded already. Errors are gathered in _LastExceptions, which many
 * public methods clear on entry, and the persistence methods return true only when that list stays
 * empty. CreateSplitsFromERPositions turns chosen positions into proposed booking split rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;

namespace Dralalio.UACommon
{
    /// <summary>
    /// cInvoicePositionDataCollection encapsulates the main annotation and additional position data.
    /// </summary>
    /// <summary>
    /// Zur Behandlung aller nebenläufigen Fibu- und Rechnungs-Aufgaben und der Dokumentindex-
    /// vererbungshierarchie.
    /// </summary>
    public class InvoicePositionDataCollection:
                ExtendedDocIndex.IExtendedDocIndex,
                ExtendedDocIndex.ITableDocIndex<InvoicePositionDataViewModelInfo>,
                ExtendedDocIndex.IArchiveTransfer,
                ExtendedDocIndex.IInfoData<InvoicePositionDataViewModelInfo[]>
    {

        /// <summary>
        /// Property mit den Dateninformationen des Hauptvorganges.
        /// </summary>
        InvoicePositionDataViewModelInfo _MainPosition = null;
        /// <summary>
        /// Read-only; it is filled by Load, which creates the main position in the database if none
        /// exists, or by TransferFromArchive.
        /// </summary>
        public InvoicePositionDataViewModelInfo MainPosition
        {
            get => _MainPosition;
        }

        /// <summary>
        /// Returns null when no main position is held. DeleteMainAnnotation and
        /// UpdateMainAnnotation enumerate it directly, so they rely on Load having set
        /// _MainPosition first.
        /// </summary>
        public SysXRechAnnoInfo[] MainAnnotations
        {
            get
            {
                if (_MainPosition == null)
                    return null;
                else
                    return _MainPosition.Annotations;
            }
        }

        /// <summary>
        /// Zum Ablegen der jeweiligen Daten.
        /// </summary>
        protected List<InvoicePositionDataViewModelInfo> _RowCollection;

        /// <summary>
        /// Zum Ablegen der letzten Exceptions.
        /// </summary>
        protected List<CManageError> _LastExceptions;
        /// <summary>
        /// Returns a copy of the current error list, so callers can read it after a false result
        /// without changing the internal list.
        /// </summary>
        public CManageError[] LastExceptions
        { get => _LastExceptions.ToArray(); }
        protected bool _IsArchived = false;
        /// <summary>
        /// Set to true by TransferFromArchive and back to false by Load.
        /// </summary>
        public bool IsArchived { get => _IsArchived; }
        /// <summary>
        /// Konstruktor. 
        /// </summary>
        /// <param name="baseSystemContext">Systemcontext auf dem alle anderen Funktionen basieren.</param>
        /// <param name="docUID">GUID, eindeutige Bezeichnung des Dokumentes.</param>
        public InvoicePositionDataCollection(CBaseSystemContext baseSystemContext, string docUID) :
        base(baseSystemContext, docUID)
        {
            // Both lists are created here so the other methods can add to them without null
            // checks.
            _RowCollection = new System.Collections.Generic.List<InvoicePositionDataViewModelInfo>();
            _BaseSystemContext = baseSystemContext;
            _LastExceptions = new List<UAManagement.CManageError>();
            // DocUID is the document key for every database lookup in this class; SaveAs and
            // DB_CopyTo write under a UID passed in instead.
            DocUID = docUID;

        }

        /// <summary>
        /// Appends without checking for a duplicate ID and clears earlier errors.
        /// </summary>
        public void AddRow(InvoicePositionDataViewModelInfo row)
        {
            _LastExceptions.Clear();
            _RowCollection.Add(row);
        }

        /// <summary>
        /// Clears only the rows and the errors; _MainPosition and its annotations stay as they are.
        /// </summary>
        public void ClearRows()
        {
            if (_RowCollection.Count > 0)
            {
                _RowCollection.Clear();
            }
            _LastExceptions.Clear();
        }

        /// <summary>
        /// Methode um eine Anmerkung zum Hauptprozess hinzuzufügen.
        /// </summary>
        /// <param name="sKUERZEL">Kürzel des Nutzers, der die Anmerkung hinzufügt.</param>
        /// <param name="sANNOTEXT">Text der Anmerkung.</param>
        /// <param name="dbtype">Datenbankmanagementtyp.</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        /// <returns>Anmerkungsinformationsobjekt.</returns>
        public SysXRechAnnoInfo InsertMainAnnotation(string sKUERZEL, string sANNOTEXT, DBType dbtype, OdbcConnection con)
        {
            // The main position is read from the database, not from memory. If it is missing, it
            // is created with empty texts and zero amounts so the new annotation has a parent
            // position.
            InvoicePositionDataViewModelInfo curMain = SysXRechPositions.GetByID(DocUID, SysXRechAnno.HeftAnnoPos0Key, con);
            if (curMain == null)
            {
                BoolResult br = SysXRechPositions.Create(DocUID, SysXRechAnno.HeftAnnoPos0Key, "", "", "", "", 0,0,"", "", "", "", "", "",
                              out curMain, con);

                if (!br.Result)
                {
                    // The failure is returned inside an annotation info object, so callers must
                    // check its Error field rather than a bool.
                    return new SysXRechAnnoInfo() { Error = new CManageError("Fehler beim Ermitteln der Hauptbuchungsdaten-Position.") };
                }
            }

            // The annotation is created under curMain.ID and wrapped in the view type so it can
            // carry the user's full name.
            SysERechAnnoInfoView ret = new SysERechAnnoInfoView(SysXRechAnno.Create(curMain.ID, sKUERZEL, sANNOTEXT, dbtype, con));
            if (ret.Error == null)
            {
                // FULLNAME becomes an empty string when the user lookup reports an error.
                ret.FULLNAME = GetFullNameFromKuerzel(ret.KUERZEL, con);
                // The array is copied into a list, extended and assigned back, so the in-memory
                // main annotations match the database without a reload.
                List<SysXRechAnnoInfo> lAnno = new System.Collections.Generic.List<SysXRechAnnoInfo>(MainAnnotations);
                lAnno.Add(ret);
                _MainPosition.Annotations = lAnno.ToArray();
            }
            return ret;
        }

        /// <summary>
        /// Methode zum Löschen der Annotation der Hauptbuchung.
        /// </summary>
        /// <param name="infos">Array der Anmerkungsinformationen die Gelöscht werden sollen.</param>
        /// <param name="sKuerzelEdit">Kürzel des Nutzers der die Aktion veranlasst.</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        public BoolResult DeleteMainAnnotation(SysXRechAnnoInfo[] infos, string sKuerzelEdit, OdbcConnection con)
        {
            // Each requested ID ends up in one of two lists: deleted when its creator matches
            // sKuerzelEdit, not deleted when it belongs to someone else. IDs not found in
            // MainAnnotations are put in neither list.
            List<string> annotationsNotDeleted = new List<string>();
            List<string> annotationsDeleted = new List<string>();

            foreach (var info in infos)
            {
                var matchingAnnotation = MainAnnotations.Where(c => c.ID == info.ID).FirstOrDefault();
                if (matchingAnnotation != null)
                {
                    if (matchingAnnotation.KUERZEL == sKuerzelEdit)
                    {
                        annotationsDeleted.Add(matchingAnnotation.ID);
                    }
                    else
                    {
                        // A null ID is listed as an empty string in the message.
                        annotationsNotDeleted.Add(info.ID ?? "");
                    }
                }
            }

            // The database is touched only if at least one annotation matches. When none matches,
            // for example two IDs that both belong to other users, the result is false with the
            // text "Position wurde nicht gefunden".
            if (annotationsDeleted.Count > 0)
            {
                // All matched IDs are deleted in one call. On error the method returns before the
                // in-memory array is changed.
                var br = SysXRechAnno.Delete(annotationsDeleted.ToArray(), con);
                if (br.Error != null)
                    return new BoolResult(false, br.Error.ErrorMsg);
                if (br.Error == null)
                {
                    // Removes the deleted IDs from a copy and assigns it back, so the main
                    // position no longer shows them.
                    var lAnno = new List<SysXRechAnnoInfo>(MainAnnotations);
                    foreach (var sAnnoId in annotationsDeleted)
                    {
                        var annotation2remove = lAnno.Where(c => c.ID == sAnnoId).FirstOrDefault();
                        if (annotation2remove != null)
                            lAnno.Remove(annotation2remove);
                    }
                    _MainPosition.Annotations = lAnno.ToArray();
                }
            }
            else
            {
                return new BoolResult(false, "Position wurde nicht gefunden");
            }
            // A partial success still returns true, with the skipped IDs in the message separated
            // by "\n\r". Example: deleting own annotation A and foreign annotation B removes A and
            // returns true with B listed.
            BoolResult ret = null;
            if (annotationsNotDeleted.Count > 0)
            {
                var err = "Folgende Anmerkungen konnten nicht gelöscht werden da sich der Ersteller unterscheidet: " + String.Join("\n\r", annotationsNotDeleted);
                ret = new BoolResult(true, err);
            }
            else
                ret = new BoolResult(true, null);

            return ret;
        }

        /// <summary>
        /// Methode zum Löschen der Anmerkungen der verschiedenen Positionen.
        /// </summary>
        /// <param name="infos">Array aus Anmerkungsinformationen die Gelöscht werden sollen.</param>
        /// <param name="sKuerzelToEdit">Kürzel des Nutzers.</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        /// <returns>Ergebnisobjekt zur Verwaltung des Ergebnisses (Erfolg oder Fehlerobjekt).</returns>
        public BoolResult DeleteAnnotation(SysXRechAnnoInfo[] infos, string sKuerzelToEdit, OdbcConnection con)
        {
            // The target position is chosen by the X_RECH_POSITION_ID of the first info only.
            // Every info is then checked against that one position's annotations.
            var annotationsNotDeleted = new List<string>();

            // For a null or empty array nothing is looked up and the method returns true with no
            // message.
            if ((infos != null) && (infos.Length > 0))
            {
                var position = _RowCollection.Where(c => c.ID == infos[0].X_RECH_POSITION_ID).FirstOrDefault();
                if (position != null)
                {
                    var annotationsDeleted = new List<string>();
                    foreach (var info in infos)
                    {
                        var storedAnnotation = (position.Annotations != null)
                            ? position.Annotations.Where(c => c.ID == info.ID).FirstOrDefault()
                            : null;
                        // Unlike DeleteMainAnnotation, IDs not found at this position are reported
                        // as not deleted, just like those of other creators.
                        if ((storedAnnotation == null) || (storedAnnotation.KUERZEL != sKuerzelToEdit))
                        {
                            annotationsNotDeleted.Add(info.ID);
                        }
                        else
                        {
                            annotationsDeleted.Add(info.ID);
                        }
                    }

                    // The in-memory array is changed only after the delete call reports no error.
                    var br = SysXRechAnno.Delete(annotationsDeleted.ToArray(), con);
                    if (br.Error != null)
                        return new BoolResult(false, br.Error.ErrorMsg);
                    if (br.Error == null)
                    {
                        List<SysXRechAnnoInfo> lAnno = null;
                        // A null annotation array is treated as an empty list, so the result is
                        // always a non-null array.
                        if ((position.Annotations != null) && (position.Annotations.Length > 0))
                            lAnno = new List<SysXRechAnnoInfo>(position.Annotations);
                        else
                            lAnno = new List<SysXRechAnnoInfo>();

                        foreach (var annoID2Del in annotationsDeleted)
                        {
                            var annotation2remove = lAnno.Where(c => c.ID == annoID2Del).FirstOrDefault();
                            if (annotation2remove != null)
                                lAnno.Remove(annotation2remove);
                        }
                        position.Annotations = lAnno.ToArray();
                    }
                }
                else
                {
                    return new BoolResult(false, "Position wurde nicht gefunden");
                }
            }

            BoolResult ret = null;
            if (annotationsNotDeleted.Count > 0)
            {
                var err = "Folgende Anmerkungen konnten nicht gelöscht werden da sich der Ersteller unterscheidet: " + String.Join("\n\r", annotationsNotDeleted);
                ret = new BoolResult(true, err);
            }
            else
                ret = new BoolResult(true, null);

            return ret;
        }

        /// <summary>
        /// Methode zum Aktualisieren einer Anmerkung zur Hauptbuchung.
        /// </summary>
        /// <param name="info">Anmerkungsinformation die aktualisiert werden sollen.</param>
        /// <param name="dbtype">Datenbankmanagementtyp</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        public BoolResult UpdateMainAnnotation(SysXRechAnnoInfo info, string sKuerzelEdit, DBType dbtype, OdbcConnection con)
        {
            // The creator check runs before any database access, so a foreign annotation is
            // refused without touching the database.
            var annotation = MainAnnotations.Where(c => c.ID == info.ID).FirstOrDefault();
            if (annotation != null)
            {
                if(annotation.KUERZEL != sKuerzelEdit)
                    return new BoolResult(false, "Anmerkung kann nur vom Ersteller bearbeitet werden.");

                // The database update comes first; memory is changed only when it succeeds.
                var br = SysXRechAnno.Update(info, dbtype, con);
                if (br.Error != null)
                    return new BoolResult(false, br.Error.ErrorMsg);
                if (br.Error == null)
                {
                    // The new list holds the same annotation objects as MainAnnotations, so
                    // changing anno2Edit also changes the object the main position holds, and no
                    // array has to be assigned back.
                    var lAnno = new List<SysXRechAnnoInfo>(MainAnnotations);
                    var anno2Edit = lAnno.Where(c => c.ID == info.ID).FirstOrDefault();

                    // Only the text and the edit time are copied into the in-memory annotation;
                    // its other fields keep their loaded values.
                    anno2Edit.ANNOTEXT = info.ANNOTEXT;
                    anno2Edit.LAST_EDITED = info.LAST_EDITED;
                }
            }
            else
            {
                return new BoolResult(false, "Position wurde nicht gefunden");
            }

            return new BoolResult(true, null);
        }

        /// <summary>
        /// Methode zum Einfügen einer Anmerkung zu einer Position.
        /// </summary>
        /// <param name="sX_RECH_POSITION_ID">Wert ID der Zeile.</param>
        /// <param name="sKUERZEL">Kürzel des Nutzers.</param>
        /// <param name="sANNOTEXT">Text der Anmerkung.</param>
        /// <param name="dbtype">Datenbankmanagementtyp.</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        /// <returns>Anmerkungsinformationsobjekt.</returns>
        public SysXRechAnnoInfo InsertAnnotation(string sX_RECH_POSITION_ID, string sKUERZEL, string sANNOTEXT,
                                                    DBType dbtype, OdbcConnection con)
        {
            // The position must already be in the loaded row list. A missing position returns
            // null, while a failed database insert returns an object with Error set.
            var position = _RowCollection.Where(c => c.ID == sX_RECH_POSITION_ID).FirstOrDefault();
            SysERechAnnoInfoView ret = null;
            if (position != null)
            {
                // The annotation is stored under the given position ID; FULLNAME is filled in only
                // after a successful insert.
                ret = new SysERechAnnoInfoView(SysXRechAnno.Create(sX_RECH_POSITION_ID, sKUERZEL, sANNOTEXT, dbtype, con));
                if (ret.Error == null)
                {
                    ret.FULLNAME = GetFullNameFromKuerzel(ret.KUERZEL, con);
                    List<SysXRechAnnoInfo> lAnno = null;
                    if ((position.Annotations != null) && (position.Annotations.Length > 0))
                        lAnno = new List<SysXRechAnnoInfo>(position.Annotations);
                    else
                        lAnno = new List<SysXRechAnnoInfo>();

                    lAnno.Add(ret);
                    position.Annotations = lAnno.ToArray();
                }
            }
            else
            {
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Looks up the user by Kürzel and returns its combined user string, or an empty string if
        /// the lookup reports an error.
        /// </summary>
        private string GetFullNameFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            UAManagement.FENSAREX.UserInfo user = UAManagement.FENSAREX.User.GetById(sKuerzel, con);
            if(user.Error == null)
                return user.CombinedUserString;
            return string.Empty;
        }

        /// <summary>
        /// Methode zum Aktualisieren einer Anmerkung einer Position.
        /// </summary>
        /// <param name="info">Informationsobjekt zur Anmerkung die aktualisiert werden sollen.</param>
        /// <param name="dbtype">Datenbankmanagementtyp.</param>
        /// <param name="con">Verbindung zur Datenbank.</param>
        public BoolResult UpdateAnnotation(SysXRechAnnoInfo info, string sKuerzelEdit, DBType dbtype, OdbcConnection con)
        {
            // The position is found through the annotation's X_RECH_POSITION_ID; missing position,
            // missing annotation and creator mismatch each return false with their own message.
            var position = _RowCollection.Where(c => c.ID == info.X_RECH_POSITION_ID).FirstOrDefault();
            if (position != null)
            {
                List<SysXRechAnnoInfo> lAnno = null;
                if ((position.Annotations != null) && (position.Annotations.Length > 0))
                    lAnno = new List<SysXRechAnnoInfo>(position.Annotations);
                else
                    lAnno = new List<SysXRechAnnoInfo>();

                var anno2Edit = lAnno.Where(c => c.ID == info.ID).FirstOrDefault();
                if (anno2Edit == null)
                {
                    return new BoolResult(false, "Anmerkung zum Aktualisieren wurde nicht gefunden.");
                }
                if(anno2Edit.KUERZEL != sKuerzelEdit)
                {
                    return new BoolResult(false, "Anmerkung konnte nicht Aktualisiert werden da der Ersteller sich unterscheidet.");
                }

                // Memory is changed only after the database update succeeds; as in
                // UpdateMainAnnotation, only ANNOTEXT and LAST_EDITED are copied.
                var br = SysXRechAnno.Update(info, dbtype, con);
                if (br.Error != null)
                    return new BoolResult(false, br.Error.ErrorMsg);
                if (br.Error == null)
                {
                    anno2Edit.ANNOTEXT = info.ANNOTEXT;
                    anno2Edit.LAST_EDITED = info.LAST_EDITED;
                    position.Annotations = lAnno.ToArray();
                }
            }
            else
            {
                return new BoolResult(false, "Position wurde nicht gefunden");
            }
            
            return new BoolResult(true, null);
        }

        /// <summary>
        /// Removes the document's data from the database: annotations of every row, annotations of
        /// the main position, then all positions of the document. A failing step is recorded and
        /// the next step still runs.
        /// </summary>
        public override bool Delete(OdbcConnection con)
        {
            if (!(con.State == System.Data.ConnectionState.Open))
            {
                con.Open();
            }
            BoolResult br = null;
            bool ret = true;
            if (!_IsLoaded)
            {
                // Loads first when not loaded yet, so the row and main position IDs used for the
                // annotation deletes are known.
                Load(con);
            }
            foreach (var row in _RowCollection)
            {
                // Annotations are deleted per position ID before the positions themselves are
                // removed by document ID.
                br = SysXRechAnno.Delete(row.ID, con);
                if (!br.Result)
                {
                    _LastExceptions.Add(br.Error);
                }
            }
            if(_MainPosition != null)
            {
                br = SysXRechAnno.Delete(_MainPosition.ID, con);
                if (!br.Result)
                {
                    _LastExceptions.Add(br.Error);
                }
            }
            br = SysXRechPositions.DeleteByDocID(DocUID, con);
            if (!br.Result)
            {
                _LastExceptions.Add(br.Error);
            }

            // The in-memory rows are cleared only when every step succeeded, so after a failure
            // they still show what was there.
            if (_LastExceptions.Count == 0)
                ClearRows();

            return _LastExceptions.Count == 0;

        }

        /// <summary>
        /// An invalid index does not throw; the exception text is stored in LastExceptions instead.
        /// </summary>
        public void DeleteRow(int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                _RowCollection.RemoveAt(rowIdx);
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
            }
        }

        /// <summary>
        /// Replaces the row at rowIdx. An index out of range fails in RemoveAt before Insert runs,
        /// so the collection stays unchanged.
        /// </summary>
        public void EditRow(InvoicePositionDataViewModelInfo row, int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                _RowCollection.RemoveAt(rowIdx);
                _RowCollection.Insert(rowIdx, row);
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
            }
        }

        /// <summary>
        /// Implements IInfoData by returning the same array as GetRows.
        /// </summary>
        public InvoicePositionDataViewModelInfo[] GetInfoData()
        {
            return GetRows();
        }

        /// <summary>
        /// An index out of range gives null and an entry in LastExceptions instead of an exception.
        /// </summary>
        public InvoicePositionDataViewModelInfo GetRow(int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                return _RowCollection.ElementAt(rowIdx);
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
                return null;
            }
        }

        /// <summary>
        /// The array is a new copy, but its elements are the same row objects, so changes to them
        /// change the collection.
        /// </summary>
        public InvoicePositionDataViewModelInfo[] GetRows()
        {
            _LastExceptions.Clear();
            try
            {
                return _RowCollection.ToArray();
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Valid indexes run from 0 to Count; Count appends at the end.
        /// </summary>
        public void InsertRow(InvoicePositionDataViewModelInfo row, int rowIdx)
        {
            _LastExceptions.Clear();
            try
            {
                _RowCollection.Insert(rowIdx, row);
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
            }
        }

        /// <summary>
        /// Rebuilds the in-memory state in this order: clear rows, get or create the main position,
        /// load its annotations, read all positions of the document, drop the main key row, load
        /// each row's annotations, then add the rows.
        /// </summary>
        public override bool Load(OdbcConnection con)
        {
            _LastExceptions.Clear();
            if (!(con.State == System.Data.ConnectionState.Open))
            {
                con.Open();
            }
            ClearRows();
            _MainPosition = SysXRechPositions.GetByID(DocUID, SysXRechAnno.HeftAnnoPos0Key, con);
            if (_MainPosition == null)
            {
                // The main position is created with empty texts and 0f amounts, as in
                // InsertMainAnnotation, so the document always has one after a successful Load.
                BoolResult br = SysXRechPositions.Create(DocUID, SysXRechAnno.HeftAnnoPos0Key, "", "", "", "", 0f,0f,"", "", "", "", "", "",
                              out _MainPosition, con);
                if (!br.Result)                 
                {
                    _LastExceptions.Add(br.Error);
                }
            }

            // The view variant of the annotation read is used for both the main position and the
            // rows.
            SysERechAnnoInfosView annoView = SysXRechAnno.GetByID4View(_MainPosition.ID, con);
            if (annoView.Error != null)
            {
                _LastExceptions.Add(annoView.Error);
            }
            else
            {
                _MainPosition.Annotations = annoView.Results;
            }
            InvoicePositionDataViewModelInfos infos = SysXRechPositions.GetByID(DocUID, con);
            // The row with the main key is dropped here, so the main position is held only in
            // _MainPosition and never in the row list.
            infos.Results = infos.Results.Where(c=>c.InvoiceLineIdentifier != SysXRechAnno.HeftAnnoPos0Key).ToArray();
            for(int i=0; i < infos.Results.Length; i ++)
            {
                SysERechAnnoInfosView view = SysXRechAnno.GetByID4View(infos.Results[i].ID, con);
                if (view.Error != null)
                {
                    _LastExceptions.Add(view.Error);
                }
                else
                {
                    infos.Results[i].Annotations = view.Results;
                }
            }

            // _IsLoaded depends only on the position read; failed annotation reads do not change
            // it but do make the method return false.
            _IsLoaded = infos.Error == null;
            _IsArchived = false;
            if (infos.Error != null)
            {
                _LastExceptions.Add(infos.Error);
            }
            else
            {
                _RowCollection.AddRange(infos.Results);
            }

            return _LastExceptions.Count == 0;
        }

        /// <summary>
        /// Saves by replacing: annotations of every in-memory row and of the stored main position
        /// are deleted, all positions of the document are deleted, and then rows, main position and
        /// annotations are written again. Each step runs even if an earlier one failed.
        /// </summary>
        public override bool Save(OdbcConnection con)
        {
            _LastExceptions.Clear();
            if (!(con.State == System.Data.ConnectionState.Open))
            {
                con.Open();
            }
            foreach(var position in _RowCollection)
            {
                BoolResult br = SysXRechAnno.Delete(position.ID, con);
                if(br.Error != null)
                {
                    _LastExceptions.Add(br.Error);
                }
            }

            //2023-09-13 Die Anmerkungen der Hauptdaten gesondert behandeln
            var task = SysXRechPositions.GetByIdAsync(DocUID, SysXRechAnno.HeftAnnoPos0Key, con, false);
            // Blocks until the lookup ends. A null Result means the document has no stored main
            // position, so there are no main annotations to delete.
            task.Wait();
            if(task.Result != null)
            {
                BoolResult bra = SysXRechAnno.Delete(task.Result.ID, con);
                if (bra.Error != null)
                {
                    _LastExceptions.Add(bra.Error);
                }
            }


            // This removes every position of the document, including the main one, which is why
            // both are written again below.
            BoolResult res = SysXRechPositions.DeleteByDocID(DocUID, con);
            if (res.Error != null)
            {
                _LastExceptions.Add(res.Error);
            }
            // The last argument is false here and in the other working-table writes;
            // TransferToArchive passes true.
            BoolResult result = SysXRechPositions.SaveToDB(_RowCollection.ToArray(), DocUID, con, false);
            if (result.Error != null)
            {
                _LastExceptions.Add(result.Error);
            }
            if (_MainPosition != null)
            {
                BoolResult resMain = SysXRechPositions.SaveToDB(new[] { _MainPosition }, DocUID, con, false);
                if (resMain.Error != null)
                {
                    _LastExceptions.Add(resMain.Error);
                }
            }

            // Annotations are written after their positions, under each row's ID; rows without
            // annotations are skipped.
            foreach (var row in _RowCollection)
            {
                if (row.Annotations != null)
                {
                    BoolResult res3 = SysXRechAnno.SaveToDB(row.Annotations, row.ID, _BaseSystemContext.ConContext.DbType, con, false);
                    if (res3.Error != null)
                    {
                        _LastExceptions.Add(res3.Error);
                    }
                }
            }

            // MainAnnotations is non-null only when _MainPosition is set, so _MainPosition.ID can
            // be read here.
            if (MainAnnotations != null)
            {
                BoolResult result2 = SysXRechAnno.SaveToDB(MainAnnotations, _MainPosition.ID, _BaseSystemContext.ConContext.DbType, con, false);
                if (result2.Error != null)
                {
                    _LastExceptions.Add(result2.Error);
                }
            }
            return _LastExceptions.Count == 0;
        }

        /// <summary>
        /// Writes the in-memory data under another document UID, sDocUID. Rows keep their IDs, and
        /// their annotations are saved under those IDs. The main position is not written as a row;
        /// a new one is created below for sDocUID.
        /// </summary>
        public override bool SaveAs(OdbcConnection con, string sDocUID)
        {
            _LastExceptions.Clear();
            if (!(con.State == System.Data.ConnectionState.Open))
            {
                con.Open();
            }

            //2023-09-13 Die Anmerkungen der Hauptdaten gesondert behandeln
            var task = SysXRechPositions.GetByIdAsync(sDocUID, SysXRechAnno.HeftAnnoPos0Key, con, false);
            // The main position is looked up under the target sDocUID. Its annotations are
            // deleted; a new main position is later created there for the main annotations.
            task.Wait();
            if (task.Result != null)
            {
                BoolResult bra = SysXRechAnno.Delete(task.Result.ID, con);
                if (bra.Error != null)
                {
                    _LastExceptions.Add(bra.Error);
                }
            }

            BoolResult br = null;
            foreach (var row in _RowCollection)
            {
                br = SysXRechAnno.Delete(row.ID, con);
                if (!br.Result)
                {
                    _LastExceptions.Add(br.Error);
                }
            }

            // Positions are deleted only for the target UID; the positions of DocUID are left
            // alone.
            br = SysXRechPositions.DeleteByDocID(sDocUID, con);
            if (!br.Result)
            {
                _LastExceptions.Add(br.Error);
            }
            BoolResult result = SysXRechPositions.SaveToDB(_RowCollection.ToArray(), sDocUID, con, false);
            if (!result.Result)
            {
                _LastExceptions.Add(result.Error);
            }
            // Each row's annotations are saved under the row's current ID, which the row keeps in
            // the target document.
            foreach (var row in _RowCollection)
            {
                BoolResult last_br = SysXRechAnno.SaveToDB(row.Annotations, row.ID, _BaseSystemContext.ConContext.DbType, con, false);
                if (last_br.Error != null)
                {
                    _LastExceptions.Add(last_br.Error);
                }
            }

            // A new main position is created for sDocUID, and the main annotations are saved under
            // its new ID. The in-memory _MainPosition keeps its old ID.
            if (MainAnnotations != null)
            {
                InvoicePositionDataViewModelInfo mainNew = null;
                BoolResult brMain = SysXRechPositions.Create(sDocUID, SysXRechAnno.HeftAnnoPos0Key, "", "", "", "", 0f, 0f, "", "", "", "", "", "",
                              out mainNew, con);
                if (!brMain.Result)
                {
                    _LastExceptions.Add(brMain.Error);
                }
                else
                {
                    BoolResult res = SysXRechAnno.SaveToDB(MainAnnotations, mainNew.ID, _BaseSystemContext.ConContext.DbType, con, false);
                    if (res.Error != null)
                    {
                        _LastExceptions.Add(res.Error);
                    }
                }
            }
            return _LastExceptions.Count == 0;
        }

        public void SetInfoData(InvoicePositionDataViewModelInfo[] infoData)
        {
            SetRows(infoData);
        }

        public void SetRows(InvoicePositionDataViewModelInfo[] rows)
        {
            ClearRows();
            _RowCollection.AddRange(rows);
        }

        /// <summary>
        /// Loads the document from the archive tables over a connection of its own built from
        /// ConnStrUD. The archived positions are split into ordinary rows and the main key row, and
        /// the annotations of each are then read from the archive.
        /// </summary>
        public bool TransferFromArchive(string archiveDocUID)
        {
            _LastExceptions.Clear();

            // HasError stays true unless an exception is caught, and the method returns it. Read
            // errors that are only recorded, for example a failed annotation read, still give
            // true.
            bool HasError = true;

            using (OdbcConnection con = new System.Data.Odbc.OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    // Only rows and errors are cleared; if the archive holds no main row, the
                    // previous _MainPosition stays in place.
                    ClearRows();
                    var infos = SysXRechPositions.ReadFromArc(archiveDocUID, con);



                    if (infos.Error == null)
                    {
                        //InvoiceLineIdentifier ungleich der Hauptprozesszeile
                        var position = infos.Results.Where(c => c.InvoiceLineIdentifier != SysXRechAnno.HeftAnnoPos0Key).ToArray();

                        //die Hauptsätze
                        var mainProc = infos.Results.Where(c => c.InvoiceLineIdentifier == SysXRechAnno.HeftAnnoPos0Key).FirstOrDefault();

                        if(position != null) _RowCollection.AddRange(position);
                        if(mainProc != null) _MainPosition = mainProc;
                    }
                    else
                    {
                        _LastExceptions.Add(new CManageError(infos.Error.ErrorMsg));
                    }

                    // Annotations are read per row ID; a failed read leaves that row's annotations
                    // as they were and records the message.
                    for (int i = 0; i < _RowCollection.Count; i++)
                    {
                        var annotationsRet = SysXRechAnno.GetByIDFromArc(_RowCollection[i].ID, con);
                        if (annotationsRet.Error == null)
                        {
                            _RowCollection[i].Annotations = annotationsRet.Results;
                        }
                        else _LastExceptions.Add(new CManageError(annotationsRet.Error.ErrorMsg));
                    }

                    if(_MainPosition != null)
                    {
                        var annoMain = SysXRechAnno.GetByIDFromArc(_MainPosition.ID, con);
                        if (annoMain.Error == null)
                        {
                            _MainPosition.Annotations = annoMain.Results;
                        }
                        else _LastExceptions.Add(new CManageError(annoMain.Error.ErrorMsg));
                    }
                }
                catch (System.Exception e)
                {
                    _LastExceptions.Add(new CManageError(e.ToString()));
                    HasError = false;
                }
                // Both flags are set after the try block, so the collection counts as archived
                // even when an exception was caught.
                _IsLoaded = HasError;
                _IsArchived = true;
            }
            return HasError;
        }
        /// <summary>
        /// Copies the in-memory data into the archive tables with the archive flag true. Every row
        /// and the main position get new IDs first, and their annotations are pointed at them;
        /// these new IDs stay in memory after the call.
        /// </summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            _LastExceptions.Clear();
            bool HasErrors = true;

            try
            {
                using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    foreach (var row in _RowCollection)
                    {
                        // Format "N" gives 32 hex digits without hyphens; the annotations follow
                        // the row's new ID so they still belong to it.
                        row.ID = Guid.NewGuid().ToString("N");
                        if (row.Annotations != null)
                        {
                            foreach (var annotation in row.Annotations)
                            {
                                annotation.X_RECH_POSITION_ID = row.ID;
                            }
                        }
                    }
                    BoolResult brRes = SysXRechPositions.SaveToDB(_RowCollection.ToArray(), archiveDocUID, con, true);
                    if (brRes.Error != null)
                    {
                        _LastExceptions.Add(new CManageError(brRes.Error.ErrorMsg));
                    }

                    if (_MainPosition != null)
                    {
                        // The main position gets its new ID the same way, and its annotations are
                        // pointed at it before it is saved.
                        _MainPosition.ID = Guid.NewGuid().ToString("N");
                        foreach (var annotation in _MainPosition.Annotations)
                        {
                            annotation.X_RECH_POSITION_ID = _MainPosition.ID;
                        }
                        brRes = SysXRechPositions.SaveToDB(new[] { _MainPosition }, archiveDocUID, con, true);
                        if (brRes.Error != null)
                        {
                            _LastExceptions.Add(new CManageError(brRes.Error.ErrorMsg));
                        }
                    }

                    // Annotations are written after all positions and are skipped for rows without
                    // any.
                    for (int i = 0; i < _RowCollection.Count; i++)
                    {
                        if (_RowCollection[i].Annotations == null)
                            continue;
                        BoolResult saveRet = SysXRechAnno.SaveToDB(_RowCollection[i].Annotations, _RowCollection[i].ID, _BaseSystemContext.ConContext.DbType, con, true);
                        if (saveRet.Error != null)
                        {
                            _LastExceptions.Add(new CManageError(saveRet.Error.ErrorMsg));
                        }
                    }

                    if (_MainPosition != null)
                    {
                        // The main annotations are saved under the new main position ID given
                        // above.
                        BoolResult saveRet = SysXRechAnno.SaveToDB(MainAnnotations, _MainPosition.ID, _BaseSystemContext.ConContext.DbType, con, true);
                        if (saveRet.Error != null)
                        {
                            _LastExceptions.Add(saveRet.Error);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _LastExceptions.Add(new CManageError(e.ToString()));
                HasErrors = false;
            }
            return HasErrors;
        }

        /// <summary>
        /// Copies the data into the database under sNewUID and leaves the in-memory state alone. A
        /// main position is created at the target only when main annotations exist. Every row is
        /// created again field by field with a new ID, and its annotations are saved under that ID.
        /// </summary>
        public override bool DB_CopyTo(OdbcConnection con, string sNewUID)
        {
            _LastExceptions.Clear();

            //2023-09-13 Die Hauptvorgänge kopieren
            if (_MainPosition != null)
            {
                if (MainAnnotations != null)
                {
                    string id = Guid.NewGuid().ToString("N");

                    InvoicePositionDataViewModelInfo infoNew = new InvoicePositionDataViewModelInfo();
                    // The main position is created with empty texts and zero amounts, matching
                    // Load and InsertMainAnnotation; the annotations then go under infoNew.ID.
                    var res2 = SysXRechPositions.Create(sNewUID, SysXRechAnno.HeftAnnoPos0Key, "", "", "", "", 0f, 0f, "", "", "", "", "", "",
                                  out infoNew, con);


                    BoolResult result = SysXRechAnno.SaveToDB(MainAnnotations,
                                                                infoNew.ID, _BaseSystemContext.ConContext.DbType,
                                                                con, false);
                    if (result.Error != null)
                    {
                        _LastExceptions.Add(result.Error);
                    }
                }

            }


            foreach (var row in _RowCollection)
            {
                InvoicePositionDataViewModelInfo info = new InvoicePositionDataViewModelInfo();
                // Without VAT info on the row, both the VAT code and the percentage are written as
                // "0".
                string sMwst = "0";
                string sMwstPercent = "0";
                if (row.InvoicedItemVATInfo != null)
                {
                    sMwst = row.InvoicedItemVATInfo.VATCode;
                    sMwstPercent = row.InvoicedItemVATInfo.VATPercent;
                }

                // The net price and the line amount are passed as float, so they are narrowed from
                // their row values; the created row comes back in info, whose ID takes the
                // annotations.
                var res2 = SysXRechPositions.Create(sNewUID,
                                    row.InvoiceLineIdentifier,
                                    row.ItemSellersIdentifier,
                                    row.ItemName,
                                    row.InvoicedQuantity,
                                    row.InvoicedQuantityUnitOfMeasureCode,
                                    (float)row.ItemNetPreis,
                                    (float)row.InvoiceLineNetAmount,
                                    sMwst,
                                    sMwstPercent,
                                    row.ItemDescription,
                                    row.InvoiceLineBuyerAccountingReference,
                                    row.ReferencedPurchaseOrderLineReference,
                                    row.ItemBuyersIdentifier,
                                    out info, con);
                if (row.Annotations != null)
                {
                    BoolResult result = SysXRechAnno.SaveToDB(row.Annotations,
                                                                info.ID, _BaseSystemContext.ConContext.DbType,
                                                                con, false);
                    if (result.Error != null)
                    {
                        _LastExceptions.Add(result.Error);
                    }
                }
            }
            
            return _LastExceptions.Count == 0;
        }

        /// <summary>
        /// Aktualisiert den Bezug von den Positionen zur zukünftigen SysBusPlit-Tabelle.
        /// </summary>
        /// <param name="dicPos2Splt"></param>
        internal void UpdateLinkToSPlit(Dictionary<string, string> dicPos2Splt)
        {
            // Sets SYSBUSPLIT_ID on rows whose ID is a key in the dictionary and leaves the others
            // unchanged. Keys are position IDs and values are split GUIDs, the same mapping
            // CreateSplitsFromERPositions builds internally.
            foreach (var pos in _RowCollection)
            {
                if (dicPos2Splt.ContainsKey(pos.ID))
                    pos.SYSBUSPLIT_ID = dicPos2Splt[pos.ID];
            }
        }

        /// <summary>
        /// Erstellt SplitInfos der die Positionen der E-Rechnung als vorgeschlagene Buchungssätze repräsentiert.
        /// </summary>
        /// <returns></returns>
        public BoolResult CreateSplitsFromERPositions(string sKuerzel, InvoicePositionDataViewModelInfo[] arrPosions2add, Dralalio.UACommonDlg.XRechnung.SplitBasisData basisVorschlag, out SplitInfo[] splitInfos)
        {
            // splitInfos is set to an empty array before any return, so the out value is never
            // null. A null or empty position array returns false.
            BoolResult ret = new BoolResult(true, string.Empty);
            splitInfos = new SplitInfo[] { };

            try
            {
                if ((arrPosions2add == null) || (arrPosions2add.Length == 0))
                    return ret = new BoolResult(false, "Es wurden keine Positionen der E-Rechnung übergeben.");

                List<SplitInfo> lSplitInfos = new List<SplitInfo>();

                // The sign is -1 by default and becomes +1 only when the SH of basisVorschlag is
                // "S" in any letter case. A null SH throws and ends in the catch block.
                int iVorzeichen = -1; //Rechnung standardmäßig als Haben buchen
                if(basisVorschlag != null)
                { 
                    if(basisVorschlag.SH.ToUpper() == "S") 
                        iVorzeichen = 1; 
                }

                double dBrutto;
                double dMWSt;

                var dicPos2Split = new Dictionary<string, string>();
                using (var con = new System.Data.Odbc.OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();                     
                    foreach (var pos in arrPosions2add)
                    {
                        SplitInfo row = new SplitInfo();
                        row.HEFT_ID = DocUID;

                        // Every split gets a new upper-case 32-digit GUID; the dictionary links
                        // the position ID to it.
                        row.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();

                        // Dictionary.Add throws on a repeated position ID, which ends in the catch
                        // block and returns false.
                        dicPos2Split.Add(pos.ID, row.BU_SLPIT_GUID);
                       
                        row.BUTEXT = pos.ItemName;
                        // Example: net amount 100 with the default sign gives NETTO -100; with
                        // VATPercent "19" this gives MWST 19 and BRUTTO -100 * 1.19 = -119.
                        row.NETTO = pos.InvoiceLineNetAmount * iVorzeichen;
                        // The percentage text is parsed with the current culture; a row without
                        // VAT info throws and ends in the catch block.
                        dMWSt = common_cs.CHelpers.GetAsDouble(pos.InvoicedItemVATInfo.VATPercent, _BaseSystemContext.CurrentCultureInfo);
                        if (dMWSt != 0)
                        {
                            // MWST is stored as an absolute value, while the gross amount uses the
                            // signed percentage.
                            row.MWST = Math.Abs(dMWSt);
                            dBrutto = (row.NETTO * (1 + dMWSt / 100));
                        }
                        else
                            dBrutto = row.NETTO;

                        row.BRUTTO = dBrutto;

                        if (basisVorschlag != null)
                        {
                            // The proposal's accounts, cost centres and workflow are copied to
                            // every split; its booking text replaces the item name only when it is
                            // not empty.
                            row.SL_BU = basisVorschlag.SLBU;
                            row.GKONTO = basisVorschlag.GKonto;
                            row.UKNR = (int)basisVorschlag.UKNr;
                            row.GKONTO_BEZ_ = basisVorschlag.GKonto_Bez;

                            if (!string.IsNullOrEmpty(basisVorschlag.BUText))
                                row.BUTEXT = basisVorschlag.BUText;

                            row.KOST1 = basisVorschlag.Kost1;
                            row.KOST_1_BEZ_ = basisVorschlag.Kost1_Bez;
                            row.KOST2 = basisVorschlag.Kost2;
                            row.KOST_2_BEZ_ = basisVorschlag.Kost2_Bez;
                            row.KOSTMENGE = basisVorschlag.KostMenge;
                            row.BELEGFELD2 = basisVorschlag.Belegfeld2;
                            row.WF_ID = basisVorschlag.WF_ID;
                        }
                        
                        row.KUERZEL = sKuerzel;

                        lSplitInfos.Add(row);
                    }
                }

                splitInfos = lSplitInfos.ToArray();
            }
            catch (Exception e)
            {
                // The full exception text is returned as the message; splitInfos then stays as it
                // was set before the failure.
                return new BoolResult(false, e.ToString());
            }

            return ret;

        }
    
    
    
    
    
    
    } // public class InvoicePositionDataCollection
} // namespace Dralalio.UACommon
