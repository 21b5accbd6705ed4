/*
 * Couples Kostenstelle maintenance to one ODBC database. The base class owns a single connection,
 * which Open creates lazily from the connection string of a default CBaseSystemContext, and a
 * login flag that Login sets. The derived class passes that shared connection straight into static
 * CKostenStelle calls to create, delete or list entries. It turns each outcome into a BoolResult,
 * with the error text on failure and an empty message on success.
 */
using System;
using System.Data.Odbc;
using UAManagement.Context;
using UAManagement.Fibu;
using System.Linq;

namespace UAManagement.CAbgleich
{
    /// <summary>
    /// Basisklasse für den Datenabgleich des UAS Basisdatenbestandes - alle weiteren Abgleichsklassen müssen hiervon erben
    /// </summary>
    public class CDatenAbgleich
    {
        protected OdbcConnection _odbcConnection;
        protected CBaseSystemContext _baseContext;

        /// <summary>
        /// Only Login sets this flag and it starts as false, so ThrowExceptionIfNotLoggedIn throws
        /// until Login has run once.
        /// </summary>
        private bool _bSuccessfullyLoggedIn;
        protected bool SuccessfullyLoggedIn
        {
            get { return _bSuccessfullyLoggedIn; }
        }
        protected void ThrowExceptionIfNotLoggedIn()
        {
            if (!SuccessfullyLoggedIn)
                throw new Exception("Anmeldung an das Dralaliosystem erforderlich, bitte rufen Sie die Funktion Login(string sHerstellerId) aus.");
        }

        public CDatenAbgleich()
        {
            // Both constructor arguments are null, so the connection string that Open reads later
            // comes from this default context.
            _baseContext = new CBaseSystemContext(null, null);  // Default Kontext erstellen
        }
        /// <summary>
        /// Datenabgleichsobjekt an den Datenbestand einer Management-Installation koppeln - muss vor allen anderen Funktionsaufrufen ausgerufen werden
        /// (ausgenommen der Funktionen, welche ausdrücklich vor dem Login funktionieren)
        /// </summary>
        /// <param name="herstellerID">die HerstellerID</param>
        /// <returns></returns>
        public bool Login(string herstellerID)
        {
            // The manufacturer ID is not checked, so any call, even with null, marks the object as
            // logged in and returns true.
            _bSuccessfullyLoggedIn = true;
            return true;
        }

        /// <summary>
        /// Öffnen der Datenbankverbindung
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            try
            {
                if (_odbcConnection == null)
                {
                    // The connection is built only on the first call and reused after that, so a
                    // change to the context's connection string after the first Open has no
                    // effect.
                    _odbcConnection = new OdbcConnection(_baseContext.ConContext.UnidesConnectionString);
                }

                // OdbcConnection throws when Open is called on a connection that is already open,
                // so this check lets Open be called repeatedly.
                if (_odbcConnection.State != System.Data.ConnectionState.Open)
                {
                    _odbcConnection.Open();
                }
            }
            catch (OdbcException)
            {
                // Only ODBC errors become false; any other exception raised while building or
                // opening the connection reaches the caller.
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Schliessen der Datenbankverbindung
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // This returns false both when Open was never called and when the connection is
            // already closed.
            if (_odbcConnection != null && _odbcConnection.State == System.Data.ConnectionState.Open)
            {
                _odbcConnection.Close();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Checkt, ob die DB-Verbindung geöffnet ist
        /// </summary>
        public void ThrowExceptionIfDatabaseClosed()
        {
            if (_odbcConnection == null || _odbcConnection.State != System.Data.ConnectionState.Open)
            {
                throw new Exception("Die Datenbankverbindung muss geöffnet sein. Bitte führen Sie die Open() Funktion aus.");
            }
        }
    }

    /// <summary>
    /// Datenabgleich für Kostenstelle-Definitionen
    /// </summary>
    public class CKostenstellenAbgleich : CDatenAbgleich
    {
        /// <summary>
        /// Erstellen einer Kostenstelle
        /// </summary>
        /// <param name="kostenstelle">zu erstellendes Kostenstellen-Objekt</param>
        /// <returns>BoolResult, Fehler im Feld Msg</returns>
        public BoolResult AddKostenstelle(KostenStelleInfo kostenstelle)
        {
            // Only the SCHLAGWORT text of each keyword object is passed on; with no keyword list,
            // null goes to Create.
            string[] schlagwoerter = null;
            if (kostenstelle.SCHLAGWOERTER != null)
            {
                schlagwoerter = kostenstelle.SCHLAGWOERTER.Select(s => s.SCHLAGWORT).ToArray();
            }

            KostenStelleInfo result = CKostenStelle.Create(kostenstelle.MANDNR, kostenstelle.KANZLEI, kostenstelle.FIBU,
                    kostenstelle.BETRIEBNR, kostenstelle.KOSTENSTELLE, kostenstelle.BEZEICHNUNG, kostenstelle.ART, _odbcConnection, kostenstelle.ID, schlagwoerter);

            // A null result counts as success here; only a returned object that carries an Error
            // produces false.
            if (result != null && result.Error != null)
            {
                return new BoolResult(false, result.Error.ErrorMsg);
            }

            return new BoolResult(true, "");
        }

        public BoolResult DeleteKostenstelle(int mandNr, int kanzleiNr, int fibu, int betriebsNr, string sKostenstelle, int iArt)
        {
            // Delete reports failure by returning a CManageError directly, so any non-null return
            // is treated as an error.
            CManageError result = CKostenStelle.Delete(mandNr, kanzleiNr, fibu, betriebsNr, sKostenstelle, iArt, _odbcConnection, false);
            if (result != null)
            {
                return new BoolResult(false, result.ErrorMsg);
            }

            return new BoolResult(true, "");
        }

        public BoolResult GetKostenstellen(int mandNr, int kanzleiNr, int fibu, int betriebsNr, out KostenStelleInfo[] kostenstellen)
        {
            kostenstellen = null;
            KostenStelleInfos result = CKostenStelle.GetByMandant(mandNr, kanzleiNr, fibu, betriebsNr, _odbcConnection);
            if (result != null && result.Error != null)
            {
                return new BoolResult(false, result.Error.ErrorMsg);
            }
            // On success the out array is whatever GetByMandant put in Result; on failure it stays
            // null.
            kostenstellen = result.Result;
            return new BoolResult(true, "");
        }
    }
}
