/*
 * Wraps a CDatev reader as a file connector for the table in its TblSK property. Unlike the other
 * connectors it has a parameterless constructor and builds the reader from _MandantenContext,
 * which is not declared in this class. Load and BuildTable share the same pattern: Load reads a
 * file through LadeDatev and then returns TblSK, while BuildTable only returns it. It also takes a
 * source grid and a destination grid through write-only properties.
 */
using System;
using common_cs.AppSettings;
using Infragistics.Win.UltraWinGrid;
using Dralalio.UACommonUD.FileConnectors;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.Context;
using System.Data;
using System.IO;

namespace Dralalio.CalmeRix.FileConnectors.Datev
{
    public class CDatevConnectorSK : CPropertiesViewBuilder, IFileConnectorSK, IFileConnector
    {

        #region private
        CDatev _Dat;
        string _sFileName = "";
        /// <summary>
        /// Both grid fields stay null until the matching property is set.
        /// </summary>
        UltraGrid _ugSource = null;
        UltraGrid _ugDestiantion = null;

        #endregion

        public CDatevConnectorSK()
        {
            // Uses whatever _MandantenContext holds when this constructor body runs, since no
            // context is passed in.
            _Dat = new CDatev(_MandantenContext);
        }

        #region public

        [System.ComponentModel.ReadOnly(true)]
        public CDatev.SELF_TYP Typ
        {
            get
            {
                // Yields NONE if no reader instance is present.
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
            // Recorded before the checks, so FileName changes even when nothing is read.
            _sFileName = sFilename;

            // Reading happens only for a non-empty, rooted path to an existing file. For a
            // relative name like "sk.csv" LadeDatev is not called, and TblSK keeps its earlier
            // contents or null.
            if (!String.IsNullOrEmpty(_sFileName) && Path.IsPathRooted(_sFileName))
            {
                FileInfo fInfo = new FileInfo(_sFileName);
                if (fInfo.Exists)
                    _Dat.LadeDatev(_sFileName);
            }

            if (_Dat.TblSK != null)
                return _Dat.TblSK;
            else
                return null;
        }

        public DataTable BuildTable()
        {
            // Does not load; callers get a table only after a successful Load.
            if (_Dat.TblSK != null)
                return _Dat.TblSK;
            else
                return null;
        }


        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public UltraGrid SourceUG
        {
            // Set-only: stores the grid reference and offers no getter.
            set
            {
                _ugSource = value;
            }
        }


        public UltraGrid DestiantionUG
        {
            set
            {
                _ugDestiantion = value;
            }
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
