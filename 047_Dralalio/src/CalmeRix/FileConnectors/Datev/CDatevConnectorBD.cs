/*
 * Wraps a CDatev reader as a file connector that hands out the table held in its TblBW property.
 * FileName and Load both write the same file-name field. Load reads the file through LadeDatev and
 * then returns TblBW. BuildTable returns TblBW without reading anything, so it yields a table only
 * once a load has filled it.
 */
using System;
using Dralalio.UACommonUD.FileConnectors;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.Context;
using common_cs.AppSettings;
using System.IO;
using System.Data;

namespace Dralalio.CalmeRix.FileConnectors.Datev
{
    public class CDatevConnectorBD : CPropertiesViewBuilder, IFileConnectorBD, IFileConnector
    {
        #region private

        /// <summary>
        /// Created in the constructor and not reassigned here; every table returned comes from this
        /// instance.
        /// </summary>
        CDatev _Dat;
        string _sFileName = "";
        #endregion

        public CDatevConnectorBD(CMandantContextData mcd)
        {
            _Dat = new CDatev(mcd);
        }

        #region public

        [System.ComponentModel.ReadOnly(true)]
        public CDatev.SELF_TYP Typ
        {
            get
            {
                // Falls back to NONE when no CDatev instance is held.
                if (_Dat == null)
                    return CDatev.SELF_TYP.NONE;
                else
                    return _Dat.Typ;
            }
        }

        [System.ComponentModel.DisplayName("Importdatei")]
        [System.ComponentModel.Description("Importdatei eingeben ")]
        [TypeCastContainer(typeof(OpenFilePathEditor))]
        public string FileName
        {
            get
            {
                return _sFileName;
            }
            set
            {
                _sFileName = value;

            }
        }

        public DataTable Load(string sFilename)
        {
            // Stored even when the checks below skip loading, so FileName then shows the last
            // requested path.
            _sFileName = sFilename;

            // Only a non-empty, rooted path to an existing file is read. A relative name such as
            // "export.txt" fails IsPathRooted, so the table from an earlier load, or null, is
            // returned.
            if (!String.IsNullOrEmpty(_sFileName) && Path.IsPathRooted(_sFileName))
            {
                FileInfo fInfo = new FileInfo(_sFileName);
                if (fInfo.Exists)
                    _Dat.LadeDatev(_sFileName);
            }

            // Both branches yield TblBW as it currently stands.
            if (_Dat.TblBW != null)
                return _Dat.TblBW;
            else
                return null;
        }

        public DataTable BuildTable()
        {
            if (_Dat.TblBW != null)
                return _Dat.TblBW;
            else
                return null;
        }

        #endregion

        protected override void SettingsCtrl_BeforePropertyChanged(object sender, PropertyProcessingEventArgs e)
        {
            base.SettingsCtrl_BeforePropertyChanged(sender, e);
        }
        protected override void SettingsCtrl_BeforePropertyLoaded(object sender, PropertyProcessingEventArgs e)
        {
            base.SettingsCtrl_BeforePropertyLoaded(sender, e);
        }
        protected override void SettingsCtrl_BeforePropertySaved(object sender, PropertyProcessingEventArgs e)
        {
            base.SettingsCtrl_BeforePropertySaved(sender, e);
        }
    }
}
