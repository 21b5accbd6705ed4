/*
 * Keeps a page volume and the license keys applied so far in one SYSPARA_ row named JSDATA, as an
 * encrypted CryptIni text in XML_SETTINGS. Construction opens the connection if needed and loads
 * both values. SetLicense checks a key with CJSLcD, adds its volume and stores it as the next KeyN
 * entry. UpdateVol subtracts pages from the volume. Every change rereads the row, edits it,
 * re-encrypts it and writes it back, and only then updates the cached Volume.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using System.IO;

namespace common_cs
{
    public sealed class JSVolManager
    {
        #region --- members ---

        /// <summary>
        /// The connection is supplied by the caller and is never closed here.
        /// </summary>
        private OdbcConnection _con;
        private int _nVolume;
        public int Volume
        {
            get { return _nVolume; }
        }
        /// <summary>
        /// Mirrors the stored Key0, Key1, ... entries. Its count gives the index for the next key.
        /// </summary>
        List<string> _lstKeys = new List<string>();
        private string _sLicKey = string.Empty;

        #endregion

        #region --- construktion ---

        public JSVolManager(OdbcConnection con)
        {
            _con = con;
            if (_con.State != System.Data.ConnectionState.Open)
            {
                _con.Open();
            }
            GetData();
        }

        #endregion

        #region --- public methods ---

        public int SetLicense(string sLicKey)
        {
            return SetKeyData(sLicKey);
        }

        public int UpdateVol(int nPageCount)
        {   
            return UpdateVolData(nPageCount);
        }

        #endregion

        #region --- private methods ---

        private void GetData()
        {
            string sJSData = string.Empty;
            sJSData = GetJSDataFromDB();
            if (!string.IsNullOrEmpty(sJSData))
            {
                CryptIni ini = new CryptIni(new MemoryStream(Encoding.Default.GetBytes(sJSData)));

                int nVol = ini.GetDataInt32("Volume", 0);
                Console.WriteLine("Volumen : {0}", nVol);
                _nVolume = nVol;
                string sKey = "Key";
                int n = 0;
                string sLicKey = string.Empty;
                // Reads Key0, Key1 and so on, stopping at the first empty or missing entry. Keys
                // after a gap are not loaded.
                do
                {
                    string sTmp = sKey + n.ToString();
                    sLicKey = ini.GetDataStr(sTmp);
                    if (!string.IsNullOrEmpty(sLicKey))
                    {
                        _lstKeys.Add(sLicKey);
                    }
                    n++;
                }
                while (!string.IsNullOrEmpty(sLicKey));
            }
        }

        private int UpdateVolData(int nPageCount)
        {
            string sJSData = string.Empty;
            sJSData = GetJSDataFromDB();
            if (!string.IsNullOrEmpty(sJSData))
            {
                CryptIni ini = new CryptIni(new MemoryStream(Encoding.Default.GetBytes(sJSData)));

                int nVol = ini.GetDataInt32("Volume", 0);
                // The stored data is left untouched when the volume is too small. For example,
                // with 100 pages left, 150 returns -1 while 100 leaves 0.
                if (nVol - nPageCount < 0)
                {
                    return -1;
                }
                ini.SetData("Volume", nVol - nPageCount);
                sJSData = ini.GetCryptedIniString();
                SetJSDataToDB(sJSData);
                _nVolume = nVol - nPageCount;
            }
            // Also returns 0 when no JSDATA row exists, and in that case nothing changes.
            return 0;
        }

        private int SetKeyData(string sKey)
        {
            // The comparison is exact, so the same key written with different dashes or case
            // counts as new.
            if (_lstKeys.Contains(sKey))
            {
                return -1; // key schon vorhanden
            }
            CJSLcD lic = new CJSLcD();
            // A key that fails the check skips all writes, and the method returns the current
            // volume rather than -1.
            int nVol = lic.Encrypt(sKey);
            if (nVol != -1)
            {
                string sJSData = string.Empty;
                sJSData = GetJSDataFromDB();
                if (!string.IsNullOrEmpty(sJSData))
                {
                    CryptIni ini = new CryptIni(new MemoryStream(Encoding.Default.GetBytes(sJSData)));

                    int nLVol = ini.GetDataInt32("Volume", 0);
                    Console.WriteLine("Volumen : {0}", nLVol);

                    ini.SetData("Volume", nLVol + nVol);
                    // With two keys loaded, this key is written as Key2.
                    ini.SetData("Key" + _lstKeys.Count.ToString(), sKey);
                    _lstKeys.Add(sKey);
                    sJSData = ini.GetCryptedIniString();
                    SetJSDataToDB(sJSData);
                    _nVolume = nLVol + nVol;
                }
                else
                {
                    // No row exists yet, so a fresh CryptIni starts the data with this key as
                    // Key0.
                    CryptIni ini = new CryptIni((Stream)null);
                    ini.SetData("Volume", nVol);
                    ini.SetData("Key0", sKey);

                    sJSData = ini.GetCryptedIniString();
                    SetJSDataToDB(sJSData);
                    _nVolume = nVol;
                }
            }
            return _nVolume;
        }

        /// <summary>
        /// Any query error is swallowed and yields an empty string, which callers treat the same as
        /// a missing row.
        /// </summary>
        private string GetJSDataFromDB()
        {
            String sJSData = string.Empty;

            OdbcCommand cmd = new OdbcCommand("", _con);
            cmd.CommandText = "SELECT * FROM SYSPARA_ WHERE NAME = ?";
            // The parameters are unnamed because ODBC binds them to the ? markers by position.
            cmd.Parameters.AddWithValue("", "JSDATA");
            OdbcDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    sJSData = dr["XML_SETTINGS"].ToString();
                }
            }
            catch { }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            return sJSData;
        }

        private string SetJSDataToDB(string sJSData)
        {
            
            OdbcCommand cmd = new OdbcCommand("", _con);
            cmd.CommandText = "SELECT NAME FROM SYSPARA_ WHERE NAME = ?"; 
            cmd.Parameters.AddWithValue("", "JSDATA");
            OdbcDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                // The row's existence decides between UPDATE and INSERT. The reader is closed
                // before the same command is reused for the write.
                if (dr.Read()) // update
                {
                    if (!dr.IsClosed)
                        dr.Close();
                
                    cmd.Parameters.Clear();
                    cmd.CommandText = "UPDATE SYSPARA_ SET XML_SETTINGS = ? WHERE NAME = ?";
                    cmd.Parameters.AddWithValue("", sJSData);
                    cmd.Parameters.AddWithValue("", "JSDATA");
                    cmd.ExecuteNonQuery();
                }
                else // insert
                {
                    if (!dr.IsClosed)
                        dr.Close();

                    cmd.Parameters.Clear();
                    // The other columns are filled with 0 and an empty string.
                    cmd.CommandText = "INSERT INTO SYSPARA_ (NAME,INT_WERT,CHAR_WERT, XML_SETTINGS) VALUES (?,?,?,?);";
                    cmd.Parameters.AddWithValue("", "JSDATA");
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", "");
                    cmd.Parameters.AddWithValue("", sJSData);
                    // A failed insert is ignored, so the cached volume is still changed by the
                    // caller.
                    try
                    {
                        int nRows = cmd.ExecuteNonQuery();
                        Console.WriteLine("Rows : {0}", nRows);
                    }
                    catch (Exception)
                    {
                        // wird versucht einen vorhandenen Key einzutragen..
                    }
                }
            }
            catch { }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
            
            // Returns the input string whether or not the write succeeded.
            return sJSData;
        }
        #endregion

    }
}
