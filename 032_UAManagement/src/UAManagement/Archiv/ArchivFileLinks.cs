using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;

using UAManagement.Helpers;

namespace UAManagement.Archiv
{
    public class ArchivFileLinks
    {
        CConnectionContext _context;

        /// <summary>
        /// Default ctor - dieser bildet den ConnectionString selbstständig.
        /// </summary>
        public ArchivFileLinks()
        {
            this._context = new CConnectionContext();
            this._context.Init(null, null);
        }

        /// <summary>
        /// Erstellt einen neuen Eintrag in der ARCHIV_FILE_LINKS Tabelle.
        /// </summary>
        /// <param name="info">Der Eintrag der hinzugefügt werden soll.</param>
        /// <returns>Ein BoolResult der den Erfolg / Misserfolg des Befehls repräsentiert.</returns>
        public BoolResult Create(ArchivFileLinkInfo info)
        {
            BoolResult bRes = new BoolResult(false);
            if(info == null || string.IsNullOrWhiteSpace(info.ID) || string.IsNullOrWhiteSpace(info.ARCHIV_ID) || string.IsNullOrWhiteSpace(info.FILENAME))
                throw new ArgumentException("Argument: ArchivFileLinkInfo darf nicht null oder leer sein.");

            using (OdbcConnection con = new OdbcConnection(this._context.UnidesConnectionString))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand("", con);
                 cmd.CommandText = "insert into ARCHIV_FILE_LINKS(ID, MANDNR, ARCHIV_ID, DATEINAME) values (?,?,?,?)";
                cmd.Parameters.AddWithValue("", info.ID);
                cmd.Parameters.AddWithValue("", info.MandNr);
                cmd.Parameters.AddWithValue("", info.ARCHIV_ID);
                cmd.Parameters.AddWithValue("", info.FILENAME);

                if (cmd.ExecuteNonQuery() == 0)
                {
                    bRes.Result = false;
                    bRes.Error = new CManageError("Fehler beim Hinzufügen des Datensatzes in die ARCHIV_FILE_LINKS Tabelle.");
                    return bRes;
                }

                bRes.Result = true;
            }

            return bRes;
        }

        public static BoolResult DeleteByMandant(int nMandNr, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                OdbcCommand odbcCommDel = new OdbcCommand("DELETE FROM ARCHIV_FILE_LINKS where MANDNR=?", con);
                odbcCommDel.Parameters.AddWithValue("", nMandNr);
                odbcCommDel.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                return new BoolResult(false, "Fehler beim Löschen der ArchiveFileLink Einträge des Mandanten.\nDetails: " + exc.ToString());
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Löscht einen Eintrag anhand der ID des übergebenen Objektes.
        /// </summary>
        /// <param name="info">Das zu löschende Objekt. - Ausreichend ist, wenn die ID gesetzt ist</param>
        /// <returns>Ein BoolResult, welches den Erfolg / Misserfolg des Löschens repräsentiert.</returns>
        public BoolResult Delete(ArchivFileLinkInfo info)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.UnidesConnectionString))
            {
                con.Open();
                return this.Delete(info.ID,con);
            }
        }

        /// <summary>
        /// Löscht einen Eintrag anhand der ArchivFileLink ID.
        /// </summary>
        /// <param name="sArchivFileLinkId">Die ID des zu Löschenden Eintrages.</param>
        /// <returns>Ein BoolResult, welches den Erfolg / Misserfolg des Löschens repräsentiert.</returns>
        public BoolResult Delete(string sArchivFileLinkId)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.UnidesConnectionString))
            {
                con.Open();
                return this.Delete(sArchivFileLinkId, con);
            }
        }


        /// <summary>
        /// Methode zum Löschen der ArchivFileLinks. Hier muss der Odbc Connection-String mitgegeben werden.
        /// </summary>
        /// <param name="sArchivFileLinkId">Die ID des zu Löschenden Eintrages.</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>Ein BoolResult, welches den Erfolg / Misserfolg des Löschens repräsentiert.</returns>
        public BoolResult Delete(string sArchivFileLinkId, OdbcConnection con)
        {
            BoolResult bRes = new BoolResult(false);

            if (con.State != ConnectionState.Open)
                con.Open();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from ARCHIV_FILE_LINKS where ID=?";
            cmd.Parameters.AddWithValue("", sArchivFileLinkId);

            try
            {
                if (cmd.ExecuteNonQuery() == 0)
                {
                    bRes.Result = false;
                    bRes.Error = new CManageError("Fehler beim Löschen des Datensatzes in die ARCHIV_FILE_LINKS Tabelle.");
                }
                else
                {
                    bRes.Result = true;
                }
            }
            catch (Exception exc)
            {
                bRes.Result = false;
                bRes.Error = new CManageError("Fehler beim Löschen des Datensatzes in die ARCHIV_FILE_LINKS Tabelle. Details: "+exc.ToString());
            }

            return bRes;
        }

        /// <summary>
        /// Gibt einen Eintrag anhand der ID aus der ARCHIV_FILE_LINKS Tabelle zurück.
        /// </summary>
        /// <param name="sArchivFileLinkId">Die ID des gewünschten Eintrages.</param>
        /// <returns>Ein ArchivFileLinkInfo Objekt, welches den ENtrag repräsentiert.</returns>
        public ArchivFileLinkInfo GetById(string sArchivFileLinkId)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.UnidesConnectionString))
            {
                con.Open();
                return this.GetById(sArchivFileLinkId, con);
            }
        }


        /// <summary>
        /// Gibt einen Eintrag anhand der ID aus der ARCHIV_FILE_LINKS Tabelle zurück (mit Odbc ConnectionString).
        /// </summary>
        /// <param name="sArchivFileLinkId">Die ID des gewünschten Eintrages.</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>Ein ArchivFileLinkInfo Objekt, welches den ENtrag repräsentiert.</returns>
        public ArchivFileLinkInfo GetById(string sArchivFileLinkId, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            ArchivFileLinkInfo res = null;

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from ARCHIV_FILE_LINKS where ID=?";
            cmd.Parameters.AddWithValue("", sArchivFileLinkId);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                if (rdr.Read())
                {
                    int nMandNr = -1;
                    if (rdr["MANDNR"] != DBNull.Value)
                        int.TryParse(rdr["MANDNR"].ToString(), out nMandNr);

                    res = new ArchivFileLinkInfo(rdr["ID"].ToString(), nMandNr, rdr["ARCHIV_ID"].ToString(), rdr["DATEINAME"].ToString());
                }
            }

            return res;
        }


        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten Einträge enthält.
        /// </summary>
        /// <param name="nMandNr">Mandanten Nummer</param>
        /// <param name="sFileName">Der Dateiname.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByFileName(int nMandNr,string sFileName)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.ConnStrUD))
            {
                con.Open();
                return this.GetByFileName(nMandNr, sFileName, con);
            }
        }

        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten Einträge enthält.
        /// </summary>
        /// <param name="nMandNr">Mandanten Nummer.</param>
        /// <param name="sFileName">Der Dateiname.</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByFileName(int nMandNr, string sFileName, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            List<ArchivFileLinkInfo> lArchivFilelinks = new List<ArchivFileLinkInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from ARCHIV_FILE_LINKS where MANDNR=? and DATEINAME=?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", sFileName);
            
            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    lArchivFilelinks.Add(new ArchivFileLinkInfo(rdr["ID"].ToString(),nMandNr,rdr["ARCHIV_ID"].ToString(),rdr["DATEINAME"].ToString()));
                }
            }

            return lArchivFilelinks.ToArray();
        }
        public ArchivFileLinkInfo[] GetByMandNr(int nMandNr)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.ConnStrUD))
            {
                con.Open();
                return this.GetByMandNr(nMandNr, con);
            }
        }

        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten Einträge enthält.
        /// </summary>
        /// <param name="nMandNr">Mandanten Nummer.</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByMandNr(int nMandNr, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            List<ArchivFileLinkInfo> lArchivFilelinks = new List<ArchivFileLinkInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from ARCHIV_FILE_LINKS where MANDNR=? ";
            cmd.Parameters.AddWithValue("", nMandNr);

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    lArchivFilelinks.Add(new ArchivFileLinkInfo(rdr["ID"].ToString(), nMandNr, rdr["ARCHIV_ID"].ToString(), rdr["DATEINAME"].ToString()));
                }
            }

            return lArchivFilelinks.ToArray();
        }


        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten Einträge enthält.
        /// </summary>
        /// <param name="sFileName">Ein teil/ganzer Filename.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByFileNameLike(int nMandNr,string sFileName)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.ConnStrUD))
            {
                con.Open();
                return this.GetByFileNameLike(nMandNr, sFileName, con);
            }
        }

        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten Einträge enthält.
        /// </summary>
        /// <param name="sFileName">Ein teil/ganzer Filename.</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByFileNameLike(int nMandNr,string sFileName, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();

            List<ArchivFileLinkInfo> lArchivFilelinks = new List<ArchivFileLinkInfo>();

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from ARCHIV_FILE_LINKS where MANDNR=? and DATEINAME like ?";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", sFileName + "%");

            using (OdbcDataReader rdr = cmd.ExecuteReader())
            {
                while(rdr.Read())
                {
                    lArchivFilelinks.Add(new ArchivFileLinkInfo(rdr["ID"].ToString(), nMandNr, rdr["ARCHIV_ID"].ToString(), rdr["DATEINAME"].ToString()));
                }
            }

            return lArchivFilelinks.ToArray();
        }


        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten einträge enthält.
        /// </summary>
        /// <param name="sWhereCondition">Die Where Bedingung als string ohne "where".</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByWhere(string sWhereCondition)
        {
            using (OdbcConnection con = new OdbcConnection(this._context.UnidesConnectionString))
            {
                con.Open();
                return this.GetByWhere(sWhereCondition, con);
            }
        }

        /// <summary>
        /// Gibt ein Array zurück, welches die gewünschten einträge enthält.
        /// </summary>
        /// <param name="sWhereCondition">Die Where Bedingung als string ohne "where".</param>
        /// <param name="con">Eine umvollständig initialisierte odbc Connection.</param>
        /// <returns>ein Array an ArchivFileLinkInfo Objekten -> array<ArchivFileLinkInfo>.</returns>
        public ArchivFileLinkInfo[] GetByWhere(string sWhereCondition, OdbcConnection con)
        {

            if (con.State != ConnectionState.Open)
                con.Open();

            List<ArchivFileLinkInfo> lArchivFilelinks = new List<ArchivFileLinkInfo>();

            string sWhere = string.Empty;

            OdbcCommand cmd = new OdbcCommand("", con);

            if (string.IsNullOrWhiteSpace(sWhereCondition))
                sWhere = string.Empty;
            else
                sWhere = " where " + sWhereCondition;

            cmd.CommandText = "select * from ARCHIV_FILE_LINKS " + sWhere;

            try
            {
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        int nMandNr = -1;
                        if (rdr["MANDNR"] != DBNull.Value)
                            int.TryParse(rdr["MANDNR"].ToString(), out nMandNr);

                        lArchivFilelinks.Add(new ArchivFileLinkInfo(rdr["ID"].ToString(), nMandNr, rdr["ARCHIV_ID"].ToString(), rdr["DATEINAME"].ToString()));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return lArchivFilelinks.ToArray();
        }
    }
}
