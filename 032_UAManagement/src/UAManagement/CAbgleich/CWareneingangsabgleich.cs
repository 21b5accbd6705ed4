using System;
using System.Data;
using System.Linq;
using UAManagement.Wawi;
using Helper = UAManagement.Helpers;


namespace UAManagement.CAbgleich
{
    /// <summary>
    /// Goods-receipt access for the merchandise database. Every method opens the shared ODBC
    /// connection if needed and returns failures in a BoolResult instead of throwing.
    /// </summary>
    public class CWareneingangsAbgleich : CDatenAbgleich
    {
        #region Public Methoden nur aus dem eigenen Namespace erreichbar

        #region Incoming Invoice API

        /// <summary>
        /// Holt alle Wareneingänge
        /// </summary>
        /// <param name="wareneingänge">Die geholten Wareneingänge</param>
        /// <returns>Exceptions werden in das BoolResult-Objekt geschrieben. Gibt true, wenn erfolgreich, false, wenn nicht erfolgreich</returns>
        public BoolResult GetWareneingänge(out SysExtWeInfo[] wareneingänge)
        {
            BoolResult result = new BoolResult(true, String.Empty);

            try
            {
                //Sicherstellen, dass die Datenbankverbindung geöffnet ist
                if (_odbcConnection.State != ConnectionState.Open) { _odbcConnection.Open(); }

                // The sequence is materialised inside the try, so read errors surface here and are
                // reported in the result.
                wareneingänge = SysExtWe.GetAll(_odbcConnection).ToArray();
            }
            catch (Exception ex)
            {
                // On failure the out array is null, not empty; callers must check Result first.
                wareneingänge = null;
                result.Error = new CManageError(ex.Message.ToString());
                result.Result = false;
            }

            return result;
        }

        /// <summary>
        /// Fügt einen neuen Wareneingang ein
        /// </summary>
        /// <param name="wareneingang">Der einzufügende Wareneingang</param>
        /// <returns>Exceptions werden in das BoolResult-Objekt geschrieben. Gibt true, wenn erfolgreich, false, wenn nicht erfolgreich</returns>
        public BoolResult AddWareneingang(SysExtWeInfo wareneingang)
        {
            BoolResult result = new BoolResult(true, String.Empty);

            try
            {
                //Sicherstellen, dass die Datenbankverbindung geöffnet ist
                if (_odbcConnection.State != ConnectionState.Open) { _odbcConnection.Open(); }

                if (wareneingang != null)
                {
                    // A false return from WriteToDB is turned into a failed result with a generic
                    // message, because no exception detail is available.
                    if (!SysExtWe.WriteToDB(wareneingang,_odbcConnection))
                    {
                        result.Error = new CManageError("Der Datensatz konnte nicht gespeichert werden! Bitte prüfen Sie die übergebenen Daten!");
                        result.Result = false;
                    }
                }
                else
                {
                    result.Error = new CManageError("Das SysExtWeInfo-Objekt wurde mit 'null' übergeben!");
                    result.Result = false;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
                result.Result = false;
            }

            return result;
        }

        /// <summary>
        /// Löscht einen Wareneingang
        /// </summary>
        /// <param name="sEXT_WE_ID">Die ID des zu löschenden Wareneingangs</param>
        /// <returns>Exceptions werden in das BoolResult-Objekt geschrieben. Gibt true, wenn erfolgreich, false, wenn nicht erfolgreich</returns>
        public BoolResult DeleteWareneingang(string sEXT_WE_ID)
        {
            BoolResult result = new BoolResult(true, String.Empty);

            try
            {
                //Sicherstellen, dass die Datenbankverbindung geöffnet ist
                if (_odbcConnection.State != ConnectionState.Open) { _odbcConnection.Open(); }

                // IsNullOrWhiteSpace already covers null and empty, so an ID made only of blanks
                // is rejected too.
                if (!(String.IsNullOrEmpty(sEXT_WE_ID) || String.IsNullOrWhiteSpace(sEXT_WE_ID)))
                {
                    // The result stays true whatever Delete does, unless it throws, including when
                    // no record matches.
                    SysExtWe.Delete(sEXT_WE_ID, _odbcConnection);
                }
                else
                {
                    result.Error = new CManageError("Die ID des Datensatzes darf nicht leer oder 'null' sein!");
                    result.Result = false;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
                result.Result = false;
            }

            return result;
        }

        /// <summary>
        /// Modifiziert einen bestehenden Wareneingang
        /// </summary>
        /// <param name="neuerWareneingang">Die geänderten Daten des Wareneingangs</param>
        /// <returns>Exceptions werden in das BoolResult-Objekt geschrieben. Gibt true, wenn erfolgreich, false, wenn nicht erfolgreich</returns>
        public BoolResult ModifyWareneingang(SysExtWeInfo neuerWareneingang)
        {
            BoolResult result = new BoolResult(true, String.Empty);

            try
            {
                //Sicherstellen, dass die Datenbankverbindung geöffnet ist
                if (_odbcConnection.State != ConnectionState.Open) { _odbcConnection.Open(); }

                if (neuerWareneingang != null)
                {
                    // As with delete, success only means that Modify did not throw.
                    SysExtWe.Modify(neuerWareneingang, _odbcConnection);
                }
                else
                {
                    result.Error = new CManageError("Das SysExtWeInfo-Objekt wurde mit 'null' übergeben!");
                    result.Result = false;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
                result.Result = false;
            }

            return result;
        }

        #endregion

        #endregion
    }
}
