/*
 * Keeps a per-user list of recently opened mandants both in memory and in the table
 * SYS_LASTUSERMANDS, and builds the SQL that keeps the two in step. CUserLastMandants loads the
 * user's rows for the current Fibu, oldest first, into a queue. AddLastMandant then either moves a
 * known entry to the back with a new date, or appends a new one and drops the front entry and its
 * row once the length limit is reached. GetLastMandants hands out copies, newest first.
 * CUserLastMandantData holds one entry and creates its parameterized commands. LoadQueue has to
 * run before AddLastMandant; otherwise Exist finds nothing and a row is inserted even if one is
 * already stored.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using UAManagement.Helpers;

namespace Dralalio.Context
{
    public class CUserLastMandants
    {
        #region Private members
        private CSystemContext _SystemContext;
        private CUserContextData _UserContextData;
        private Queue<CUserLastMandantData> _LastUserMandsQueue;
        /// <summary>
        /// The default of 10 is always replaced in the constructor by the user's configured length.
        /// </summary>
        private int _MaxLenghs = 10;
        #endregion

        public int LastMandantsCount
        {
            get { return _LastUserMandsQueue.Count; }
        }

        /// <summary>
        /// Löscht einen Eintrag aus den zuletzt verwendeten Mandanten
        /// </summary>
        /// <param name="nMandNr">Mandantennummer</param>
        /// <param name="nKanzlei">Kanzlei</param>
        /// <param name="fibu">Fibu</param>
        /// <param name="con">OdbcConnection</param>
        /// <returns>BoolResult</returns>
        public static BoolResult DeleteById(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {
            // Opens the caller's connection if it is closed and leaves it open afterwards, so
            // closing it stays with the caller.
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                // KUERZEL is not in the condition, so this removes the entry for every user who
                // has that mandant in their list.
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_LASTUSERMANDS where MANDNR=? and KANZLEI=? and FIBU=?", con);
                // ODBC binds "?" placeholders by position, so these three values must stay in the
                // order MANDNR, KANZLEI, FIBU.
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Database errors are returned in the BoolResult with the exception text rather
                // than thrown.
                return new BoolResult(false, "Fehler beim Löschen des Eintrags in den zuletzt genutzen Mandanten.\nDetails: " + ex.ToString());
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Standard-Konstruktor, benötigt einen SystemContext.
        /// </summary>
        /// <param name="systemContext"></param>
        public CUserLastMandants(CSystemContext systemContext, CUserContextData userContextData)
        {
            if (systemContext == null)
            {
                throw new Exception("CLastUserMandants: SystemContext nicht initialisiert.");
            }
            if (systemContext.Data.DBContext == null)
            {
                throw new Exception("CLastUserMandants: SystemContext.Data.DBContext nicht initialisiert.");
            }
            if (userContextData == null)
            {
                throw new Exception("CLastUserMandants: UserContext nicht initialisiert.");
            }
            _SystemContext = systemContext;
            _UserContextData = userContextData;
            // The length limit comes from the user data. The Queue constructor treats it only as
            // initial capacity, and a negative value makes it throw ArgumentOutOfRangeException,
            // so the real limit is enforced in AddLastMandant.
            _MaxLenghs = userContextData.UD_LastUserMandsDefLen;
            _LastUserMandsQueue = new Queue<CUserLastMandantData>(_MaxLenghs);
        }

        /// <summary>
        /// Ladet die Daten aus der Datenbank in die interne Queue. 
        /// Es wird grundsätzlich erst was in die Queue gelesen, wenn der
        /// erste Mandant geöffnet wird.
        /// </summary>
        public void LoadQueue()
        {
            // The queue is cleared first so repeated calls do not duplicate entries, and for other
            // OEM types it is simply left empty.
            _LastUserMandsQueue.Clear();
            // Nur im Enduserbetrieb wird die Queue geladen
            if (_SystemContext.Data.OEM != OEM_TYPE.UA_PROJEKT)
                return;
            OdbcConnection LastMandantConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            string sQryCmd = "SELECT L.MANDNR, L.KANZLEI, L.BETRIEBNR, L.FIBU, M.BESCHR,L.LASTUSE_DATUM FROM SYS_LASTUSERMANDS L";
            string InnerJoin = "JOIN MANDANTEN M ON (L.MANDNR= M.MANDANTENNR AND L.KANZLEI= M.KANZLEI AND L.FIBU= M.FIBU)";
            string LeftJoin = "LEFT JOIN MANDANTENRECHTE R ON (L.KUERZEL=R.KUERZEL AND L.MANDNR= R.MANDANT AND L.KANZLEI= R.KANZLEI AND R.FIBU= M.FIBU)";
            // Fibu is written into the SQL text as an integer, while the user's short name is
            // bound as a parameter. R.MANDANT IS NOT NULL keeps only mandants for which the user
            // has a rights entry, which turns the left join into a filter.
            string Where = $" WHERE L.KUERZEL = ? AND L.FIBU = {(int)this._SystemContext.Data.Fibu} AND R.MANDANT IS NOT NULL";
            // Ascending date order puts the oldest entry at the front of the queue, which is the
            // one AddLastMandant removes first.
            string OrderBy = "ORDER BY L.LASTUSE_DATUM";
            string sSqlCmd = $"{sQryCmd} {InnerJoin} {LeftJoin} {Where} {OrderBy}";

            OdbcCommand myCommand = null;
            OdbcDataReader odbcReader = null;
            try
            {
                myCommand = new OdbcCommand(sSqlCmd, LastMandantConn);
                // A null short name is sent as DBNull; in SQL, KUERZEL = NULL matches no row, so
                // the queue stays empty.
                myCommand.Parameters.AddWithValue("", (object)this._UserContextData.StrKuerzel ?? DBNull.Value);
                LastMandantConn.Open();
                odbcReader = myCommand.ExecuteReader();
                while (odbcReader.Read())
                {
                    int nMandNr = -1;
                    // The reader columns are addressed by index, so they must match the SELECT
                    // order MANDNR, KANZLEI, BETRIEBNR, FIBU, BESCHR, LASTUSE_DATUM. On a failed
                    // parse TryParse sets 0, not the -1 initial value; a NULL column gives "" and
                    // therefore 0.
                    int.TryParse(odbcReader[0].ToString(), out nMandNr);
                    int nKanzlei = 0;
                    int.TryParse(odbcReader[1].ToString(), out nKanzlei);
                    int nBetriebNr = 0;
                    int.TryParse(odbcReader[2].ToString(), out nBetriebNr);
                    int nFibu = 0;
                    int.TryParse(odbcReader[3].ToString(), out nFibu);
                    DateTime dt;
                    if (!DateTime.TryParse(odbcReader[5].ToString(), out dt))
                        dt = new DateTime(1900, 1, 1);
                    CUserLastMandantData mandData = new CUserLastMandantData(_UserContextData.StrKuerzel, nMandNr, odbcReader[4].ToString(), nKanzlei, nBetriebNr, nFibu, dt);
                    // Rows are enqueued without a length check, so after loading, the count
                    // follows the database rather than the configured limit.
                    if (!IsDefaultMandant(mandData))
                    {
                        _LastUserMandsQueue.Enqueue(mandData);
                    }
                }
            }
            catch (Exception)
            {
                // Callers receive only this message, because the original exception is not passed
                // on.
                throw new Exception("DataReader-Fehler beim Zugriff auf DB aus CUserLastMandants.LoadQueue");
            }
            finally
            {
                if (odbcReader != null)
                {
                    odbcReader.Close();
                    odbcReader.Dispose();
                }
                if (myCommand != null) { myCommand.Cancel(); myCommand.Dispose(); }
                if (LastMandantConn != null) { LastMandantConn.Close(); LastMandantConn.Dispose(); }
            }
        }

        /// <summary>
        /// Check is mandant is default (id=-1, k=0, b=0)
        /// </summary>
        /// <param name="mandData"></param>
        /// <returns></returns>
        private Boolean IsDefaultMandant(CUserLastMandantData mandData)
        {
            // The default mandant is recognized by mandant -1 with Kanzlei 0 and Betrieb 0. Fibu
            // and the short name are not checked.
            if (mandData.Mandant == -1 && mandData.Kanzlei == 0 && mandData.BetriebNr == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Add new last mandant or update last mandant in the queue. Queue was prefilled before call
        /// this method.
        /// </summary>
        /// <param name="mandantContextData"></param>
        public void AddLastMandant(CMandantContextData mandantContextData)
        {
            // Nur im Enduserbetrieb wird die Queue geladen
            if (mandantContextData.SystemContext.Data.OEM != OEM_TYPE.UA_PROJEKT)
                return;
            // Fibu is taken from the system context, matching the Fibu filter used in LoadQueue.
            CUserLastMandantData mandData = new CUserLastMandantData(_UserContextData.StrKuerzel, mandantContextData.MandantNr, mandantContextData.BESCHR, mandantContextData.Kanzlei, mandantContextData.GlbBetriebNr, (int)_SystemContext.Data.Fibu, null);
            // Nicht den Standardmandant in die Liste aufnehmen
            if (IsDefaultMandant(mandData))
                return;
            // Datum aktualiseren
            mandData.LastUseDate = DateTime.Now;

            var conStr = _SystemContext.Data.DBContext.ConnStrUD;
            OdbcConnection lastMandantsConn = new OdbcConnection(conStr);
            OdbcCommand cmd = null;
            try
            {
                using (lastMandantsConn)
                {
                    cmd = new OdbcCommand();
                    cmd.Connection = lastMandantsConn;
                    lastMandantsConn.Open();
                    // Wenn der Mandant bereits in der Queue ist,
                    if (Exist(mandData))
                    {
                        // The update sets LASTUSE_DATUM to the new date just assigned and matches
                        // the row on all five key columns.
                        cmd = mandData.GetUpdateLastUseDateScalarCommand(lastMandantsConn);
                        cmd.ExecuteNonQuery();
                        // Eintrag mit neuem Datum ans Ende der Queue verschieben
                        _LastUserMandsQueue = new Queue<CUserLastMandantData>(_LastUserMandsQueue.Where(m => !(m.Mandant == mandData.Mandant && m.Kanzlei == mandData.Kanzlei)));
                        // The line above rebuilt the queue without any entry with the same mandant
                        // and Kanzlei. Enqueuing here places the refreshed entry at the back as
                        // the newest. Example: A, B, C with B reused becomes A, C, B.
                        _LastUserMandsQueue.Enqueue(mandData);
                    }
                    else
                    {
                        // anzahl, queue members < max length in queue
                        if (_LastUserMandsQueue.Count < _MaxLenghs)
                        {
                            // Daten in Queue aufnehmen
                            _LastUserMandsQueue.Enqueue(mandData);
                            // The entry joins the queue before the insert runs. If the insert
                            // throws, the in-memory queue already holds the entry.
                            cmd = mandData.GetInsertCommand(lastMandantsConn);
                            cmd.ExecuteNonQuery();
                        }
                        // mehr davon soll in die Schlange
                        else
                        {
                            // Alle SQL Objekte des Aeltesten lesen
                            var oldMandData = _LastUserMandsQueue.Dequeue();
                            // The entry taken from the front is the oldest one, and its row is
                            // deleted by its full key. Example: with a limit of 10 and 10 entries,
                            // one row is deleted and one inserted, so the count stays 10.
                            var delCmd = oldMandData.GetDeleteCommand(lastMandantsConn);
                            // Mandandenrecord loeschen
                            delCmd.ExecuteNonQuery();

                            // Neuen Mandanten in Queue einfuegen
                            _LastUserMandsQueue.Enqueue(mandData);
                            cmd = mandData.GetInsertCommand(lastMandantsConn);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure of the open, update, delete or insert surfaces only as this generic
                // exception.
                throw new Exception("DataReader-Fehler beim Zugriff auf DB aus CUserLastMandants.AddLastMandant");
            }
            finally
            {
                if (cmd != null) { cmd.Cancel(); cmd.Dispose(); }
                if (lastMandantsConn != null) { lastMandantsConn.Close(); lastMandantsConn.Dispose(); }
            }
        }

        /// <summary>
        /// Prüft dor der Queue, ob der Mandant vorhanden ist.
        /// </summary>
        /// <param name="mandData"></param>
        /// <returns></returns>
        private bool Exist(CUserLastMandantData mandData)
        {
            Boolean bRetVal = false;
            for(int i=0; i<_LastUserMandsQueue.Count; i++)
            {
                CUserLastMandantData lastMandantData = _LastUserMandsQueue.ElementAt(i);
                // Only mandant and Kanzlei are compared, so an entry with another Betrieb or Fibu
                // still counts as already present.
                if (lastMandantData.Mandant == mandData.Mandant
                    && lastMandantData.Kanzlei == mandData.Kanzlei)
                {
                    return true;
                }
            }
            return bRetVal;
        }


        /// <summary>
        /// Returns a list with s the last user mandants. Please use only for read
        /// purpose, not for modification.
        /// Reihenfolge umdrehen, oben 'neuester' Mandant
        /// Aber Achtung, nicht den Original-Container kopieren, sonst kommt es zumm Fehler ListHasChanged
        /// </summary>
        /// <returns></returns>
        public List<CUserLastMandantData> GetLastMandants()
        {
            List<CUserLastMandantData> lst = new List<CUserLastMandantData>();
            // The loop walks from the back of the queue to the front, so the newest entry comes
            // first. Example: a queue A (oldest), B, C yields C, B, A.
            for(int i=_LastUserMandsQueue.Count-1; i >= 0; i--)
            {
                // Each element is cloned, so changes made by callers do not reach the queue.
                lst.Add((_LastUserMandsQueue.ElementAt(i).Clone()) as CUserLastMandantData);
            }
            return lst;
        }

    }//END-Class-CLastUserMandants



    public class CUserLastMandantData : ICloneable
    {
        #region Private member values
        /// <summary>
        /// These defaults are always overwritten, because the only constructor sets every field.
        /// </summary>
        private string _sKuerzel = "SU";
        private int _nMandant = -1;
        private string _sMandBeschr = "Admin";
        private int _nKanzlei;
        private int _nBetriebNr;
        private int _nFibu;
        private DateTime _Datum = new DateTime(1900, 1, 1);

        /// <summary>
        /// This WHERE clause is shared by the delete, count and update commands. Its five
        /// placeholders are filled by SetOdbcCommandParams in the order KUERZEL, MANDNR, KANZLEI,
        /// BETRIEBNR, FIBU.
        /// </summary>
        private string _sQryWhere = "WHERE KUERZEL = ? AND MANDNR = ? AND KANZLEI = ? AND BETRIEBNR = ? AND FIBU = ?";
        #endregion

        #region Public members
        public string Kuerzel
        {
            get { return _sKuerzel; }
            set { _sKuerzel = value; }
        }

        public int Mandant
        {
            get { return _nMandant; }
            set { _nMandant = value; }
        }
        public string MandBeschr
        {
            get { return _sMandBeschr; }
            set { _sMandBeschr = value; }
        }
        public int Kanzlei
        {
            get { return _nKanzlei; }
            set { _nKanzlei = value; }
        }
        public int BetriebNr
        {
            get { return _nBetriebNr; }
            set { _nBetriebNr = value; }
        }
        public int Fibu
        {
            get { return _nFibu; }
            set { _nFibu = value; }
        }
        public DateTime LastUseDate
        {
            get { return _Datum; }
            set { _Datum = value; }
        }
        #endregion Public members

        /// <summary>
        /// Constructor for initialization
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="nMandant"></param>
        /// <param name="sMandBeschr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetribsNr"></param>
        /// <param name="nFibu"></param>
        /// <param name="Datum"></param>
        public CUserLastMandantData(string sKuerzel, int nMandant, string sMandBeschr, int nKanzlei, int nBetriebsNr, int nFibu, DateTime? Datum)
        {
            _sKuerzel = sKuerzel;
            _nMandant = nMandant;
            _sMandBeschr = sMandBeschr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebsNr;
            _nFibu = nFibu;
            // A null date means the entry is stamped with the current time.
            if (Datum != null)
                _Datum = Datum.Value;
            else
                _Datum = DateTime.Now;
        }

        /// <summary>
        /// Create command for delete for option "Löschen".
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public OdbcCommand GetDeleteCommand(OdbcConnection conn)
        {
            // The row is matched on all five key columns, so only this user's entry for this
            // mandant, Kanzlei, Betrieb and Fibu is removed.
            string sCmdTxt = string.Format("DELETE FROM SYS_LASTUSERMANDS {0}", _sQryWhere);
            OdbcCommand retValue = new OdbcCommand(sCmdTxt);
            retValue.Connection = conn;
            SetOdbcCommandParams(retValue, false);
            return retValue;
        }
        /// <summary>
        /// Create command to insert Mandant into queue
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public OdbcCommand GetInsertCommand(OdbcConnection conn)
        {
            // The sixth placeholder is the date, which is why SetOdbcCommandParams is called with
            // bSetDatum set to true so that the date is appended last.
            string sCmd = "INSERT INTO SYS_LASTUSERMANDS (KUERZEL,MANDNR,KANZLEI,BETRIEBNR,FIBU,LASTUSE_DATUM) VALUES (?,?,?,?,?,?)";
            OdbcCommand retValue = new OdbcCommand(sCmd);
            retValue.Connection = conn;
            SetOdbcCommandParams(retValue, true);
            return retValue;
        }
        /// <summary>
        /// Sets the common command parameters
        /// </summary>
        /// <param name="retValue"></param>
        private void SetOdbcCommandParams(OdbcCommand retValue, bool bSetDatum)
        {
            // The order of these additions must match the placeholder order in both _sQryWhere and
            // the INSERT column list, because ODBC binds by position.
            retValue.Parameters.AddWithValue("", _sKuerzel);
            retValue.Parameters.AddWithValue("", _nMandant);
            retValue.Parameters.AddWithValue("", _nKanzlei);
            retValue.Parameters.AddWithValue("", _nBetriebNr);
            retValue.Parameters.AddWithValue("", _nFibu);
            if (bSetDatum)
                retValue.Parameters.AddWithValue("", _Datum);
        }
        /// <summary>
        /// Create Command to prove by select count (> 0), if Mandant is in queue.
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public OdbcCommand GetExistsScalarCommand(OdbcConnection conn)
        {
            // ExecuteScalar on this command returns the number of matching rows, and a value above
            // zero means the entry is stored.
            string sCmd = string.Format("SELECT count(MANDNR) FROM SYS_LASTUSERMANDS {0}", _sQryWhere);
            OdbcCommand retValue = new OdbcCommand(sCmd);
            retValue.Connection = conn;
            SetOdbcCommandParams(retValue, false);
            return retValue;
        }

        /// <summary>
        /// Create update command for last use date
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public OdbcCommand GetUpdateLastUseDateScalarCommand(OdbcConnection conn)
        {
            string sCmd = string.Format("UPDATE SYS_LASTUSERMANDS SET LASTUSE_DATUM = ? {0}", _sQryWhere);
            OdbcCommand retValue = new OdbcCommand(sCmd);
            retValue.Connection = conn;
            // The date is added before the key values because its placeholder in SET comes before
            // the five in the WHERE clause.
            retValue.Parameters.AddWithValue("", _Datum);
            SetOdbcCommandParams(retValue, false);
            return retValue;
        }
        #region Interface ICloneable
        public object Clone()
        {
            // The current date is passed as a value, so the copy keeps it instead of taking the
            // current time.
            return new CUserLastMandantData(_sKuerzel, _nMandant, _sMandBeschr, _nKanzlei, _nBetriebNr, _nFibu, _Datum);
        }
        #endregion Interface ICloneable
    }//END-Class-CUserLastMandantData

    /// <summary>
    /// Carries one list entry, read-only, for code that passes a chosen entry through an event.
    /// </summary>
    public class LastMandanDataEventArgs : EventArgs
    {
        #region Private member values
        private CUserLastMandantData _LastMandantData;
        #endregion

        public CUserLastMandantData LastMandantData
        {
            get { return _LastMandantData; }
        }

        public LastMandanDataEventArgs(CUserLastMandantData LastMandantData)
        {
            _LastMandantData = LastMandantData;
        }
    }

}
