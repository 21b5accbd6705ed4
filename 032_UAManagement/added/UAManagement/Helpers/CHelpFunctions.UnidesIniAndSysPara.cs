// Added for the build: members of UAManagement.Helpers.CHelpFunctions and CDbFunctions (033
// Helpers/CDBFunctions.cs) that their callers use but the snapshot lacks. Written from the callers
// and the neighbouring members: the Unides INI is the INI that this class reads as Bririvan.ini
// (both give DIR/ROOT for sn.ini), SYSPARA_ holds NAME, INT_WERT, CHAR_WERT, XML_SETTINGS (see
// CWF_STDWorkflow), SYS_INDEX holds HEFT_ID, NAME, WERT (see Document).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Dralalio.Context;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        #region Unides INI

        public static string GetUnidesIniPath()
        {
            return GetBririvanIniPath();
        }

        public static string GetValueFromUnidesIni(string sSection, string sKey, string sDefault)
        {
            return GetValueFromBririvanIni(sSection, sKey, sDefault);
        }

        public static string GetValueFromUnidesIni(string sSection, string sKey, string sDefault, string sUnidesINI)
        {
            return GetValueFromBririvanIni(sSection, sKey, sDefault, sUnidesINI);
        }

        public static bool SetValueUnidesIni(string sSection, string sKey, string sValue)
        {
            return SetValueBririvanIni(sSection, sKey, sValue);
        }

        #endregion

        #region SYSPARA_

        /// <summary>
        /// Which column of a SYSPARA_ row GetValueFromSysPara returns; the NUMERIC_ kinds read
        /// INT_WERT, VALUEFROMXML reads XML_SETTINGS.
        /// </summary>
        public enum SysParaValueType
        {
            INT_WERT,
            CHAR_WERT,
            NUMERIC_KANZLEI_LEVEL = 3,
            NUMERIC_GLOBAL_LEVEL = 4,
            VALUEFROMXML = 5
        }

        /// <summary>
        /// The value of one SYSPARA_ row as text; string.Empty when the row or the value is
        /// missing.
        /// </summary>
        public static string GetValueFromSysPara(string sName, SysParaValueType type, OdbcConnection con)
        {
            string sColumn = (type == SysParaValueType.INT_WERT || type == SysParaValueType.NUMERIC_KANZLEI_LEVEL || type == SysParaValueType.NUMERIC_GLOBAL_LEVEL)
                ? "INT_WERT" : type == SysParaValueType.VALUEFROMXML ? "XML_SETTINGS" : "CHAR_WERT";
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            using (OdbcCommand cmd = new OdbcCommand("SELECT " + sColumn + " FROM SYSPARA_ WHERE NAME = ?", con))
            {
                cmd.Parameters.AddWithValue("", sName);
                object o = cmd.ExecuteScalar();
                return (o == null || o == DBNull.Value) ? string.Empty : Convert.ToString(o, CultureInfo.InvariantCulture);
            }
        }

        public static string GetValueFromSysPara(string sName, SysParaValueType type, string sConn)
        {
            using (OdbcConnection con = new OdbcConnection(sConn))
            {
                return GetValueFromSysPara(sName, type, con);
            }
        }

        /// <summary>
        /// Reads INT_WERT, CHAR_WERT and XML_SETTINGS of one SYSPARA_ row. Returns false when there
        /// is no such row or the read fails; the ref values are then left as they were.
        /// </summary>
        public static bool GetAllValuesFromSysPara(string sName, ref int? nIntWert, ref string sCharWert, ref string sXmlSettings, OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = ?", con))
                {
                    cmd.Parameters.AddWithValue("", sName);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        if (!rd.Read())
                        {
                            return false;
                        }
                        nIntWert = rd.IsDBNull(0) ? (int?)null : Convert.ToInt32(rd.GetValue(0));
                        sCharWert = rd.IsDBNull(1) ? null : rd.GetValue(1).ToString();
                        sXmlSettings = rd.IsDBNull(2) ? null : rd.GetValue(2).ToString();
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes INT_WERT, CHAR_WERT and XML_SETTINGS of one SYSPARA_ row, inserting the row when
        /// it does not exist yet.
        /// </summary>
        public static BoolResult WriteValuesToSysPara(string sName, int nIntWert, string sCharWert, string sXmlSettings, OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand("UPDATE SYSPARA_ SET INT_WERT=?, CHAR_WERT=?, XML_SETTINGS=? WHERE NAME=?", con))
                {
                    cmd.Parameters.AddWithValue("", nIntWert);
                    cmd.Parameters.AddWithValue("", (object)sCharWert ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", (object)sXmlSettings ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", sName);
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        cmd.CommandText = "INSERT INTO SYSPARA_ (INT_WERT, CHAR_WERT, XML_SETTINGS, NAME) VALUES (?,?,?,?)";
                        cmd.ExecuteNonQuery();
                    }
                }
                return new BoolResult(true, (string)null);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Schreiben des Systemparameters '{0}': {1}", sName, ex.Message));
            }
        }

        #endregion

        /// <summary>
        /// Drops control characters (tabs, line breaks and the like) from a text that goes into a
        /// single-line database field; null stays null.
        /// </summary>
        public static string RemoveInvalidChars(string sText)
        {
            if (sText == null)
            {
                return null;
            }
            return new string(sText.Where(c => !char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// True for an unset date: default(DateTime) or the 1900-01-01 that the code stores for
        /// "no date".
        /// </summary>
        public static bool IsDefaultDateTime(DateTime dt)
        {
            return dt == DateTime.MinValue || dt == new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// The numeric form of a postal code kept as text (MANDANTEN.PLZ): its digits as a number,
        /// 0 when there are none.
        /// </summary>
        public static int CovertStrPLZ(string sPLZ)
        {
            if (string.IsNullOrEmpty(sPLZ))
            {
                return 0;
            }
            string sDigits = new string(sPLZ.Where(char.IsDigit).ToArray());
            int nPLZ;
            return int.TryParse(sDigits, out nPLZ) ? nPLZ : 0;
        }

        /// <summary>
        /// Gives the document server binding long timeouts, since files are moved in chunks over
        /// it.
        /// </summary>
        public static void SetBindingTimouts(System.ServiceModel.Channels.Binding binding)
        {
            binding.OpenTimeout = TimeSpan.FromMinutes(1);
            binding.CloseTimeout = TimeSpan.FromMinutes(1);
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
        }

        /// <summary>
        /// The tax keys (BU) of reverse-charge cases (section 13b UStG), one per line of STSL13B.INI
        /// in the sync directory, read like MWST.INI; empty when the file is missing.
        /// </summary>
        public static List<string> GetSTSL13b_List(string sSyncDir)
        {
            List<string> list = new List<string>();
            FileInfo iniFile = new FileInfo(Path.Combine(sSyncDir ?? "", "STSL13B.INI"));
            if (iniFile.Exists)
            {
                foreach (string sLine in File.ReadAllLines(iniFile.FullName, Encoding.Default))
                {
                    if (sLine.Trim().Length > 0)
                    {
                        list.Add(sLine.Trim());
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Default length of the general ledger account numbers of a client by accounting system:
        /// 4 digits for DATEV, 6 for VALLERA, 5 otherwise.
        /// </summary>
        public static int GetSKTOLENbyFibu(int nFibu, bool bVALLERA)
        {
            if (bVALLERA)
            {
                return 6;
            }
            return nFibu == (int)FIBU.DATEV ? 4 : 5;
        }
    }

    public partial class CDbFunctions
    {
        /// <summary>
        /// Opens the connection unless it is open; false when it cannot be opened.
        /// </summary>
        public static bool OpenDatabaseConnectionIfClosed(OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a value read from the database to T; null, DBNull and (unless
        /// bThrowOnConvertError) values that do not convert give defaultValue.
        /// </summary>
        public static T ConvertDBValueSafe<T>(object value, T defaultValue, bool bThrowOnConvertError = false)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (target.IsEnum)
                {
                    return (T)Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
                }
                if (value is T)
                {
                    return (T)value;
                }
                return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                if (bThrowOnConvertError)
                {
                    throw;
                }
                return defaultValue;
            }
        }

        /// <summary>
        /// Sets the index value NAME of a document in SYS_INDEX, adding the row when the document
        /// has none yet.
        /// </summary>
        public static void UpdateOrInsertIndexValue(string sHeftId, string sName, string sWert, OdbcConnection con)
        {
            OpenDatabaseConnectionIfClosed(con);
            using (OdbcCommand cmd = new OdbcCommand("UPDATE SYS_INDEX SET WERT=? WHERE HEFT_ID=? AND NAME=?", con))
            {
                cmd.Parameters.AddWithValue("", (object)sWert ?? DBNull.Value);
                cmd.Parameters.AddWithValue("", sHeftId);
                cmd.Parameters.AddWithValue("", sName);
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = "INSERT INTO SYS_INDEX (WERT, HEFT_ID, NAME) VALUES (?,?,?)";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// The same conversion as CDbFunctions.ConvertDBValueSafe, called on a scalar or on a column
    /// of a reader or row.
    /// </summary>
    public static class DBValueExtensions
    {
        public static T ConvertDBValueSafe<T>(this object value, T defaultValue)
        {
            return CDbFunctions.ConvertDBValueSafe(value, defaultValue);
        }

        public static T ConvertDBValueSafe<T>(this IDataRecord record, string sColumn, T defaultValue)
        {
            return CDbFunctions.ConvertDBValueSafe(record[sColumn], defaultValue);
        }

        public static T ConvertDBValueSafe<T>(this DataRow row, string sColumn, T defaultValue)
        {
            return CDbFunctions.ConvertDBValueSafe(row[sColumn], defaultValue);
        }
    }
}

namespace UAManagement.Helpers
{
    /// <summary>
    /// CHelpFunctions.CloneSerializableObject called on the object to copy (MandFolderSync).
    /// </summary>
    public static class CloneExtensions
    {
        public static T CloneSerializableObject<T>(this T obj)
        {
            return CHelpFunctions.CloneSerializableObject(obj);
        }
    }
}
