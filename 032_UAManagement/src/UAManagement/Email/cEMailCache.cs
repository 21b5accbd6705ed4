/*
 * Stores and reads the records that link incoming POP3 mail to clients and creditors, using an
 * ODBC connection that the caller opens and owns. Pop3MailMapping keeps rows of
 * SYS_POP3_MAIL_MAPPING through the CDBRecordset insert, modify, delete and select overrides, each
 * of which turns an exception into an error Result. Its other methods read and write the EMAIL
 * column of MANDANTEN and LIEFERANTEN rows, filtered by kanzlei and fibu. Pop3MessageLog keeps
 * SYS_POP3_MESSAGE_LOG, keyed by message id, so callers can check, read, add or remove the log
 * entry for a message. All statements use positional ? markers, so each AddWithValue sequence must
 * follow the order of the markers in its SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.Odbc;

using Dralalio.Context;



namespace UAManagement.Email
{
    /// <summary>
    /// Mapping rows are kept in SYS_POP3_MAIL_MAPPING; the lookup helpers below also read and
    /// update client and creditor emails.
    /// </summary>
    public class Pop3MailMapping : CDBRecordset<Pop3MailMappingKey, Pop3MailMappingInfo>
    {
        protected override Result InsertRecord(Pop3MailMappingInfo info, OdbcConnection con)
        {
            // The key is made on the client as a GUID in "N" format (32 hex digits, no hyphens),
            // upper-cased. It is copied into info.PKey only after the insert succeeds, so a failed
            // insert leaves the key as it was.
            string pKeyVal = Guid.NewGuid().ToString("N").ToUpper();

            try
            {
                // The nine parameters are bound by position, so their names may stay empty, but
                // they must follow the column list exactly.
                OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_POP3_MAIL_MAPPING (ID, ID_POP3_POLLING, EMAIL, " +
                    "JOB_MAND_NR, JOB_MAND_NAME, TIME_STAMP, JOB_KANZLEI, JOB_FIBU, JOB_BETRIEBNR) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    con);
                cmd.Parameters.AddWithValue("", pKeyVal);
                cmd.Parameters.AddWithValue("", info.ID_POP3_POLLING);
                cmd.Parameters.AddWithValue("", info.EMail);
                // Because Mandant is dereferenced, a null Mandant throws here and the catch turns
                // it into an error Result.
                cmd.Parameters.AddWithValue("", info.Mandant.MandantNr);
                cmd.Parameters.AddWithValue("", info.Mandant.MandantName);
                cmd.Parameters.AddWithValue("", info.Timestamp);
                cmd.Parameters.AddWithValue("", info.JOB_KANZLEI);
                cmd.Parameters.AddWithValue("", info.JOB_FIBU);
                cmd.Parameters.AddWithValue("", info.JOB_BETRIEBNR);
                cmd.ExecuteNonQuery();

                info.PKey = new Pop3MailMappingKey() { ID = pKeyVal };
            }
            catch (Exception ex) { return new Result(true, ex.Message, info); }

            return new Result(false, "", info);
        }

        protected override Result ModifyRecord(Pop3MailMappingInfo info, OdbcConnection con)
        {
            try
            {
                // ID_POP3_POLLING is not in the SET list, so an update never moves a row to
                // another polling definition.
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_POP3_MAIL_MAPPING SET EMAIL = ?, JOB_MAND_NR = ?, JOB_MAND_NAME = ?, " +
                    "TIME_STAMP = ?, JOB_KANZLEI = ?, JOB_FIBU = ?, JOB_BETRIEBNR = ? WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", info.EMail);
                cmd.Parameters.AddWithValue("", info.Mandant.MandantNr);
                cmd.Parameters.AddWithValue("", info.Mandant.MandantName);
                cmd.Parameters.AddWithValue("", info.Timestamp);
                cmd.Parameters.AddWithValue("", info.JOB_KANZLEI);
                cmd.Parameters.AddWithValue("", info.JOB_FIBU);
                cmd.Parameters.AddWithValue("", info.JOB_BETRIEBNR);
                // The key goes last because it fills the single ? in the WHERE clause.
                cmd.Parameters.AddWithValue("", info.PKey.ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { return new Result(true, ex.Message, info); }

            return new Result(false, "", info);
        }

        protected override Result DeleteRecord(Pop3MailMappingKey key, OdbcConnection con)
        {
            // The returned info carries only the key that was passed in. The affected row count is
            // ignored, so deleting an ID that does not exist still reports success.
            Pop3MailMappingInfo result = new Pop3MailMappingInfo();
            result.PKey.ID = key.ID;

            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_POP3_MAIL_MAPPING WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", key.ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { return new Result(true, ex.Message, result); }

            return new Result(false, "", result);
        }

        protected override Result SelectByKey(Pop3MailMappingKey key, OdbcConnection con)
        {
            // Single quotes are doubled so the ID can sit inside a SQL string literal, e.g. O'X
            // becomes 'O''X'. A null ID is replaced before Replace runs, so it does not throw.
            return SelectByWhere(string.Format("ID = '{0}'", (key.ID ?? string.Empty).Replace("'", "''")), con);
        }

        protected override Result SelectByWhere(string sFilter, OdbcConnection con)
        {
            List<Pop3MailMappingInfo> listItems = new List<Pop3MailMappingInfo>();

            try
            {
                // sFilter is placed after WHERE exactly as given, so callers must pass a complete
                // SQL condition.
                OdbcCommand cmd = new OdbcCommand(string.Format("SELECT * from SYS_POP3_MAIL_MAPPING WHERE {0}", sFilter), con);

                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read()) {

                        Pop3MailMappingInfo result = new Pop3MailMappingInfo();
                        result.PKey.ID = reader["ID"].ToString();
                        result.ID_POP3_POLLING = reader["ID_POP3_POLLING"].ToString();
                        result.EMail = reader["EMAIL"].ToString();
                        // The direct casts need non-null columns of the exact CLR types. A DBNull
                        // or another numeric type throws, which stops the loop and returns an
                        // error Result that holds the rows read so far.
                        result.Mandant = new Mandant() { MandantNr = (int)reader["JOB_MAND_NR"], MandantName = reader["JOB_MAND_NAME"].ToString() };
                        
                        result.Timestamp = (DateTime)reader["TIME_STAMP"];
                        result.JOB_KANZLEI = (int)reader["JOB_KANZLEI"];
                        result.JOB_FIBU = (int)reader["JOB_FIBU"];
                        result.JOB_BETRIEBNR = (int)reader["JOB_BETRIEBNR"];

                        listItems.Add(result);
                    }
                }
            }
            catch (Exception ex) { return new Result(true, ex.Message, listItems.ToArray()); }

            return new Result(false, "", listItems.ToArray());
        }


        /// <summary>
        /// Returns the first MANDANTEN row whose EMAIL matches exactly, or null if there is none.
        /// Only Mandant and EMail are filled. Exceptions are not caught here and reach the caller.
        /// </summary>
        public Pop3MailMappingInfo GetMandantMapping(int kanzlei, FIBU fibu, string eMail, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT MANDANTENNR, BESCHR, EMAIL from MANDANTEN WHERE KANZLEI = ? and FIBU = ? and EMAIL = ?", con);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);
            cmd.Parameters.AddWithValue("", eMail);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    return new Pop3MailMappingInfo()
                    {
                        Mandant = new Mandant()
                        {
                            MandantNr = (int)reader["MANDANTENNR"],
                            MandantName = reader["BESCHR"].ToString()
                        },
                        EMail = reader["EMAIL"].ToString()
                    };
                }
            }

            return null;
        }

        public List<Pop3MailMappingInfo> GetAllMandantEmails(int kanzlei, FIBU  fibu, OdbcConnection con)
        {
            List<Pop3MailMappingInfo> result = new List<Pop3MailMappingInfo>();

            OdbcCommand cmd = new OdbcCommand("SELECT MANDANTENNR, BESCHR, EMAIL from MANDANTEN WHERE KANZLEI = ? and FIBU = ?", con);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // NULL, empty and whitespace-only emails are skipped; the trimmed value is
                    // stored.
                    string email = reader["EMAIL"] != DBNull.Value ? reader["EMAIL"].ToString().Trim() : null;
                    if (string.IsNullOrEmpty(email))
                        continue;

                    Pop3MailMappingInfo mailMap = new Pop3MailMappingInfo();

                    mailMap.Mandant = new Mandant() { MandantNr = (int)reader["MANDANTENNR"], MandantName = reader["BESCHR"].ToString() };
                    mailMap.EMail = email;

                    result.Add(mailMap);
                }
            }

            return result;
        }

        /// <summary>
        /// Every MANDANTEN row that matches the number, kanzlei and fibu gets the new address.
        /// </summary>
        public void UpdateEmailInMandant(int mandantNr, int kanzlei, FIBU fibu, string email, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("UPDATE MANDANTEN SET EMAIL = ? WHERE MANDANTENNR = ? and KANZLEI = ? and FIBU = ?", con);
            cmd.Parameters.AddWithValue("", email);
            cmd.Parameters.AddWithValue("", mandantNr);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only LIEFERANTEN rows with SA = 2 are searched. The name returned is plain BEZEICHNUNG,
        /// unlike the prefixed form in GetAllKreditorEmails.
        /// </summary>
        public KreditorMail GetKreditorMapping(int mandantNr, int betriebNr, int kanzlei, FIBU  fibu, string eMail, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT NR, BEZEICHNUNG, EMAIL from LIEFERANTEN WHERE SA = 2 and MANDNR = ? and BETRIEBNR = ? and " +
                "KANZLEI = ? and FIBU = ? and EMAIL = ?", con);
            cmd.Parameters.AddWithValue("", mandantNr);
            cmd.Parameters.AddWithValue("", betriebNr);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);
            cmd.Parameters.AddWithValue("", eMail);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    // NR must come back as a 64-bit integer, or the cast to long throws.
                    return new KreditorMail()
                    {
                        KreditorNr = (long)reader["NR"],
                        KreditorName =  reader["BEZEICHNUNG"].ToString(),
                        Mail = reader["EMAIL"].ToString()
                    };
                }
            }

            return null;
        }


        public List<KreditorMail> GetAllKreditorEmails(int mandantNr, int betriebNr, int kanzlei, FIBU fibu, OdbcConnection con)
        {
            List<KreditorMail> result = new List<KreditorMail>();

            OdbcCommand cmd = new OdbcCommand("SELECT NR, BEZEICHNUNG, EMAIL from LIEFERANTEN WHERE SA = 2 and MANDNR = ? and BETRIEBNR = ? and " +
                                "KANZLEI = ? and FIBU = ?", con);
            cmd.Parameters.AddWithValue("", mandantNr);
            cmd.Parameters.AddWithValue("", betriebNr);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read()) {

                    string email = reader["EMAIL"] != DBNull.Value ? reader["EMAIL"].ToString().Trim() : null;
                    if (string.IsNullOrEmpty(email))
                        continue;

                    KreditorMail item = new KreditorMail();
                    item.KreditorNr = (long)reader["NR"];
                    // The display name puts the number first: NR 4711 with BEZEICHNUNG "Muster"
                    // gives "4711 - Muster".
                    item.KreditorName = string.Format("{0} - {1}", item.KreditorNr, reader["BEZEICHNUNG"].ToString());
                    item.Mail = reader["EMAIL"].ToString();

                    result.Add(item);
                }
            }
            
            return result;
        }

        /// <summary>
        /// kreditorNr is bound last to fill the NR = ? marker; the same SA = 2 restriction as the
        /// reads applies.
        /// </summary>
        public void UpdateEmailInKreditor(int mandantNr, int betriebNr, int kanzlei, FIBU fibu, long kreditorNr, string email, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("UPDATE LIEFERANTEN SET EMAIL = ? WHERE SA = 2 and MANDNR = ? and BETRIEBNR = ? and " +
                "KANZLEI = ? and FIBU = ? and NR = ?", con);
            cmd.Parameters.AddWithValue("", email);
            cmd.Parameters.AddWithValue("", mandantNr);
            cmd.Parameters.AddWithValue("", betriebNr);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", (int)fibu);
            cmd.Parameters.AddWithValue("", kreditorNr);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The nullable members match log columns that may hold NULL. KANZLEI and FIBU are read with
    /// direct casts, so those columns must be set.
    /// </summary>
    public class Pop3MessageEntry
    {
        public DateTime? Timestamp { get; set; }
        public int? MandantNr { get; set; }
        public string MandantName { get; set; }
        public long? KreditorNr { get; set; }
        public string KreditorName { get; set; }
        public Pop3MessageLogProcessType? ProcessType { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public int? BETRIEBNR { get; set; }
    }

    public class Pop3MessageLog
    {
        /// <summary>
        /// A null or empty id throws before any query. The count is parsed through its string form,
        /// so it works whatever integer type the driver returns.
        /// </summary>
        public bool CheckIfMessageIdExist(string messageId, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(messageId))
                throw new Exception("Es wurde versucht eine leere MessageId in der Tabelle SYS_POP3_MESSAGE_LOG zu lokalisieren.");

            OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) from SYS_POP3_MESSAGE_LOG WHERE MESSAGE_ID = ?", con);
            cmd.Parameters.AddWithValue("", messageId);
            return int.Parse(cmd.ExecuteScalar().ToString()) > 0;
        }

        /// <summary>
        /// Returns null when no row matches; only the first row is read.
        /// </summary>
        public Pop3MessageEntry GetEntryByMessageId(string messageId, OdbcConnection con)
        {
            Pop3MessageEntry result = null;

            if (string.IsNullOrEmpty(messageId))
                throw new Exception("Es wurde versucht eine leere MessageId in der Tabelle SYS_POP3_MESSAGE_LOG zu lokalisieren.");

            OdbcCommand cmd = new OdbcCommand("SELECT * from SYS_POP3_MESSAGE_LOG WHERE MESSAGE_ID = ?", con);
            cmd.Parameters.AddWithValue("", messageId);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    result = new Pop3MessageEntry();

                    result.Timestamp = reader["TIME_STAMP"] == DBNull.Value ? null : (DateTime?)reader["TIME_STAMP"];
                    result.MandantNr = reader["MAND_NR"] == DBNull.Value ? null : (int?)reader["MAND_NR"];
                    result.MandantName = reader["MAND_NAME"] != DBNull.Value ? reader["MAND_NAME"].ToString() : null;
                    result.KreditorNr = reader["KREDITOR_NR"] == DBNull.Value ? null : (long?)reader["KREDITOR_NR"];
                    result.KreditorName = reader["KREDITOR_NAME"] != DBNull.Value ? reader["KREDITOR_NAME"].ToString() : null;

                    // The stored integer is cast straight to the enum, so an integer with no named
                    // enum member still gives a value.
                    result.ProcessType = reader["PROCESS_TYPE"] == DBNull.Value ? null : 
                        new Pop3MessageLogProcessType?((Pop3MessageLogProcessType)(int)reader["PROCESS_TYPE"]);
                        
                    result.KANZLEI = (int)reader["KANZLEI"];
                    result.FIBU = (int)reader["FIBU"];

                    result.BETRIEBNR = reader["BETRIEBNR"] == DBNull.Value ? null : (int?)reader["BETRIEBNR"];
                }
            }

            return result;
        }

        /// <summary>
        /// A null mandant or kreditorMail writes DBNull into both of its columns. TIME_STAMP is
        /// taken from the local clock at insert time.
        /// </summary>
        public void LogMessage(string messageId, 
            string fromEmail, 
            Mandant mandant,
            int kanzlei,
            int betriebNr,
            KreditorMail kreditorMail, 
            int fibu,
            Pop3MessageLogProcessType pop3MessageLogProcessType,
            OdbcConnection con)
        {
            if (string.IsNullOrEmpty(messageId))
                throw new Exception("Es wurde versucht eine leere MessageId in der Tabelle SYS_POP3_MESSAGE_LOG zu persistieren.");

            string pKeyVal = Guid.NewGuid().ToString("N").ToUpper();

            OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_POP3_MESSAGE_LOG(ID, MESSAGE_ID, FROM_EMAIL, MAND_NR, MAND_NAME, KREDITOR_NR, KREDITOR_NAME, PROCESS_TYPE, TIME_STAMP, KANZLEI, FIBU, BETRIEBNR) " +
                "VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", con);
            cmd.Parameters.AddWithValue("", pKeyVal);
            cmd.Parameters.AddWithValue("", messageId);
            cmd.Parameters.AddWithValue("", fromEmail);
            cmd.Parameters.AddWithValue("", mandant != null ? (object)mandant.MandantNr : DBNull.Value);
            cmd.Parameters.AddWithValue("", mandant != null ? (object)mandant.MandantName : DBNull.Value);
            cmd.Parameters.AddWithValue("", kreditorMail != null ? (object)kreditorMail.KreditorNr : DBNull.Value);
            cmd.Parameters.AddWithValue("", kreditorMail != null ? (object)kreditorMail.KreditorName : DBNull.Value);
            cmd.Parameters.AddWithValue("", pop3MessageLogProcessType);
            cmd.Parameters.AddWithValue("", DateTime.Now);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", fibu);
            cmd.Parameters.AddWithValue("", betriebNr);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes every log row with this message id.
        /// </summary>
        public void RemoveMessageId(string messageId, OdbcConnection con)
        {
            if (string.IsNullOrEmpty(messageId))
                throw new Exception("Es wurde versucht eine leere MessageId in der Tabelle SYS_POP3_MESSAGE_LOG zu entfernen.");

            OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_POP3_MESSAGE_LOG WHERE MESSAGE_ID = ?", con);
            cmd.Parameters.AddWithValue("", messageId);
            cmd.ExecuteNonQuery();
        }
    }
}
