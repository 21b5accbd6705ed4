/*
 * Wraps a CDatev reader as a file connector for the table in its TblPK property. The reader is
 * built from the context passed to the constructor. Load records the file name, reads the file
 * through LadeDatev when the path passes its checks, and returns TblPK. BuildTable returns TblPK
 * without reading, so it depends on an earlier Load having filled the table. MandantNr is stored
 * alongside but is not handed to the reader.
 */
using System;
using Dralalio.UACommonUD.FileConnectors;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.Context;
using common_cs.AppSettings;
using System.Data;
using System.IO;

namespace Dralalio.CalmeRix.FileConnectors.Datev
{
    public class CDatevConnectorPK : CPropertiesViewBuilder, IFileConnectorPK, IFileConnector
    {

        #region private

        /// <summary>
        /// Assigned once in the constructor; Typ, Load and BuildTable all read from it.
        /// </summary>
        CDatev _Dat;
        /// <summary>
        /// Defaults to 0 until MandantNr is set.
        /// </summary>
        int _iMandantNr = 0;
        string _sFileName = "";
        #endregion

        public CDatevConnectorPK(CMandantContextData mcd)
        {
            _Dat = new CDatev(mcd);
        }

        #region public

        [System.ComponentModel.ReadOnly(true)]
        public CDatev.SELF_TYP Typ
        {
            get
            {
                if (_Dat == null)
                    return CDatev.SELF_TYP.NONE;
                else
                    return _Dat.Typ;
            }
        }

        public int MandantNr
        {
            get
            {
                return _iMandantNr;
            }
            // Only updates the stored number; the reader keeps the context it was built with.
            set
            {
                _iMandantNr = value;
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
            // Overwrites FileName even if no file is read below.
            _sFileName = sFilename;

            // A null, empty or relative path, or a file that does not exist, skips LadeDatev. In
            // that case the previously loaded TblPK, or null if none was loaded, is returned.
            if (!String.IsNullOrEmpty(_sFileName) && Path.IsPathRooted(_sFileName))
            {
                FileInfo fInfo = new FileInfo(_sFileName);
                if (fInfo.Exists)
                    _Dat.LadeDatev(_sFileName);
            }
            if (_Dat.TblPK != null)
                return _Dat.TblPK;
            else
                return null;
        }

        /// <summary>
        /// Performs no file access and only returns what the last successful Load left in TblPK.
        /// </summary>
        public DataTable BuildTable()
        {
            if (_Dat.TblPK != null)
                return _Dat.TblPK;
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
