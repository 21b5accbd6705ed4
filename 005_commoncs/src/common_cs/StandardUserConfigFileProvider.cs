/*
 * Stores one named user configuration as a file whose path is the destination directory combined
 * with the configuration name. Load returns an empty array when the file is absent. Delete reports
 * false for a missing file. Save overwrites any existing file.
 */
using System;
using System.Linq;
using System.IO;
using UAManagement.Interfaces;
using UAManagement;
using Dralalio.Context;

namespace common_cs
{
    public class StandardUserConfigFileProvider : IUserConfigProvider
    {
        string _sDestDir = String.Empty;
        string _sConfigName = String.Empty;

        public StandardUserConfigFileProvider(string sConfigName, string sDestDir)
        {
            _sConfigName = sConfigName;
            _sDestDir = sDestDir;
        }

        #region IUserConfigurationProvider

        public byte[] Load()
        {
            string sUserText = Path.Combine(_sDestDir, _sConfigName);
            // A missing file yields an empty array rather than null or an exception; read errors
            // on an existing file still throw.
            if (File.Exists(sUserText))
            {
                return File.ReadAllBytes(sUserText); 
            }
            else
                return new byte[0];
        }

        public bool Exists()
        {
            return File.Exists(Path.Combine(_sDestDir, _sConfigName));
        }

        public BoolResult Delete()
        {
            BoolResult br = new BoolResult(false);

            string sUserText = Path.Combine(_sDestDir, _sConfigName);
            try
            {
                // A missing file gives Result false with no Error, while an exception sets Error.
                // Callers can therefore tell nothing-to-delete apart from a failure.
                if (File.Exists(sUserText))
                {
                   File.Delete(sUserText);
                   br.Result = true;
                }
                else
                    br.Result = false;
            }
            catch(Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.ToString());
            }
            return br;
        }

        public bool Save(MemoryStream stream)
        {
            string sUserText = Path.Combine(_sDestDir, _sConfigName);
            try
            {
                // WriteAllBytes creates or replaces the file but not its directory, so a missing
                // directory makes Save return false. ToArray takes the whole stream regardless of
                // its position.
                File.WriteAllBytes(sUserText, stream.ToArray());
            }
            catch (Exception)
            {
                return false;   
            }
            return true;
        }

        public string ConfigName
        {
            get { return _sConfigName; }
        }

        #endregion
    }
}
