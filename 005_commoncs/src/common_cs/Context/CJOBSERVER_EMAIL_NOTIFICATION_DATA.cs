using System;
using System.Data.Odbc;

namespace common_cs.Context
{
    /// <summary>
    /// Interval of a job-server mail notification: days between two mails and the date of the
    /// last mail (dd.MM.yyyy). System-wide it is the row of SYSPARA_ (INT_WERT, CHAR_WERT), as
    /// the notifier actions read it; per user it is the entry of SYS_USER_PREF (WERT = days,
    /// XML_SETTINGS = last date).
    /// </summary>
    public class CJOBSERVER_EMAIL_NOTIFICATION_DATA
    {
        public int? DayInterval { get; set; }
        public string LastExecute { get; set; }

        public static CJOBSERVER_EMAIL_NOTIFICATION_DATA GetJOBSERVER_EMAIL_NOTIFICATION_FromKey(string sKey, OdbcConnection con)
        {
            CJOBSERVER_EMAIL_NOTIFICATION_DATA ret = new CJOBSERVER_EMAIL_NOTIFICATION_DATA();
            OdbcCommand cmd = new OdbcCommand("select INT_WERT, CHAR_WERT from SYSPARA_ where NAME=?", con);
            cmd.Parameters.AddWithValue("", sKey);
            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                if (rd.Read())
                {
                    ret.DayInterval = rd.IsDBNull(0) ? (int?)null : Convert.ToInt32(rd[0]);
                    ret.LastExecute = rd.IsDBNull(1) ? null : rd[1].ToString();
                }
            }
            return ret;
        }

        public static void SetJOBSERVER_EMAIL_NOTIFICATION_FromKey(string sKey, CJOBSERVER_EMAIL_NOTIFICATION_DATA value, OdbcConnection con)
        {
            OdbcCommand del = new OdbcCommand("delete from SYSPARA_ where NAME=?", con);
            del.Parameters.AddWithValue("", sKey);
            del.ExecuteNonQuery();
            if (value == null)
                return;
            OdbcCommand ins = new OdbcCommand("insert into SYSPARA_ (NAME, INT_WERT, CHAR_WERT) values (?,?,?)", con);
            ins.Parameters.AddWithValue("", sKey);
            ins.Parameters.AddWithValue("", (object)value.DayInterval ?? DBNull.Value);
            ins.Parameters.AddWithValue("", (object)value.LastExecute ?? DBNull.Value);
            ins.ExecuteNonQuery();
        }

        public static CJOBSERVER_EMAIL_NOTIFICATION_DATA GetJOBSERVER_EMAIL_NOTIFICATION_ForUser_FromKey(string sKey, string sKuerzel, OdbcConnection con)
        {
            CJOBSERVER_EMAIL_NOTIFICATION_DATA ret = new CJOBSERVER_EMAIL_NOTIFICATION_DATA();
            OdbcCommand cmd = new OdbcCommand("select WERT, XML_SETTINGS from SYS_USER_PREF where KUERZEL=? and SCHLUESSEL=?", con);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", sKey);
            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                if (rd.Read())
                {
                    int n;
                    if (!rd.IsDBNull(0) && int.TryParse(rd[0].ToString(), out n))
                        ret.DayInterval = n;
                    ret.LastExecute = rd.IsDBNull(1) ? null : rd[1].ToString();
                }
            }
            return ret;
        }

        public static void SetJOBSERVER_EMAIL_NOTIFICATION_ForUser_FromKey(string sKey, string sKuerzel, CJOBSERVER_EMAIL_NOTIFICATION_DATA value, OdbcConnection con)
        {
            OdbcCommand del = new OdbcCommand("delete from SYS_USER_PREF where KUERZEL=? and SCHLUESSEL=?", con);
            del.Parameters.AddWithValue("", sKuerzel);
            del.Parameters.AddWithValue("", sKey);
            del.ExecuteNonQuery();
            if (value == null)
                return;
            OdbcCommand ins = new OdbcCommand("insert into SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT, XML_SETTINGS) values (?,?,?,?)", con);
            ins.Parameters.AddWithValue("", sKuerzel);
            ins.Parameters.AddWithValue("", sKey);
            ins.Parameters.AddWithValue("", value.DayInterval.HasValue ? value.DayInterval.Value.ToString() : "");
            ins.Parameters.AddWithValue("", (object)value.LastExecute ?? DBNull.Value);
            ins.ExecuteNonQuery();
        }
    }
}
