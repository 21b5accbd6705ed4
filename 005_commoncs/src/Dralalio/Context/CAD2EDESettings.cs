using UAManagement.SystemClasses;

namespace Dralalio.Context
{
    /// <summary>
	/// Klasse für AD2EDE-Einstellungen
	/// </summary>
	public class CAD2EDESettings
    {
        /// <summary>
        /// Ausgabeformat für AD2EDE (Default = Xml-Objekt)
        /// </summary>
        private ExtDmsOutFileType _extDmsOutFileFormat;
        /// <summary>
        /// Informationen für das "Nach"-Ausführen, i. e. welche Datei wird in welchem Programm gestartet
        /// </summary>
        private PostExecutingInfo _postExecInf;
        /// <summary>
        /// Sollen die Anotationen / das Logo exportiert werden
        /// </summary>
        private bool _bExportWithAnnoBranding;
        /// <summary>
        /// Sollen die Ursprünge der Dokumente exportiert werden
        /// </summary>
        private bool _bExportWithOrigins;
        /// <summary>
        /// Sollen ausschließlich die AdataXml-Daten exportiert werden (ohne PDF/BMP)
        /// </summary>
        private bool _bExportXmlOnly;

        /// <summary>
        /// Erstellt ein neues AD2EDESettings-Objekt
        /// </summary>
        /// <param name="sExportFolder">Exportordner</param>
        /// <param name="extDmsOutFileFormat">extDMS-Ausgabeformat</param>
        /// <param name="postExecInf">Nacharbeitende Programmeinträge</param>
        /// <param name="bExportWithAnnoBranding">Sollen Annotationen exportiert werden</param>
        /// <param name="bExportWithOrigins">Sollen die PDF-Ursprünge exportiert werden</param>
        /// <param name="bExportXmlOnly">ExportXml only</param>
        public CAD2EDESettings(string sExportFolder, ExtDmsOutFileType extDmsOutFileFormat = ExtDmsOutFileType.DEFAULT, PostExecutingInfo postExecInf = null, bool bExportWithAnnoBranding = false, bool bExportWithOrigins = false, bool bExportXmlOnly = false)
        {
            // ExportFolder is the only value that can change after construction, and only from
            // within this assembly. All other settings are fixed by the constructor.
            this.ExportFolder = sExportFolder;
            this._extDmsOutFileFormat = extDmsOutFileFormat;
            // PostExecutingInfo is cloned, so later changes to the caller's object do not affect
            // these settings. Null stays null.
            this._postExecInf = postExecInf != null ? postExecInf.Clone() : null;
            _bExportWithAnnoBranding = bExportWithAnnoBranding;
            _bExportWithOrigins = bExportWithOrigins;
            this._bExportXmlOnly = bExportXmlOnly;
        }

        /// <summary>
        /// Exportordner
        /// </summary>
        public string ExportFolder { get; internal set; }
        
        /// <summary>
        /// Sollen Annotationen exportiert werden
        /// </summary>
        public bool ExportWithAnnoBranding
        {
            // Read-only views of the values passed at construction. To change one, create a new
            // CAD2EDESettings instance.
            get
            {
                return _bExportWithAnnoBranding;
            }
        }

        /// <summary>
        /// Sollen die PDF-Ursprünge exportiert werden
        /// </summary>
        public bool ExportWithOrigins
        {
            get
            {
                return _bExportWithOrigins;
            }
        }

        /// <summary>
        /// ExportXml only
        /// </summary>
        public bool ExportXmlOnly
        {
            get
            {
                return _bExportXmlOnly;
            }
        }

        /// <summary>
        /// extDMS-Ausgabeformat
        /// </summary>
        public ExtDmsOutFileType ExtOutFormat
        {
            get
            {
                return this._extDmsOutFileFormat;
            }
        }

        /// <summary>
        /// Informationen für das "Nach"-Ausführen, i. e. welche Datei wird in welchem Programm gestartet
        /// </summary>
        public PostExecutingInfo PostExecInf
        {
            // Returns the internally held clone itself, so changes made through this reference do
            // change these settings.
            get
            {
                return this._postExecInf;
            }
        }
    }
}
