using System.ComponentModel.Design;
using System.Data.Odbc;
using UAManagement;

namespace UAManagement.FENSAREX
{
    /// <summary>
    ///  Konsolidierte Globale Personenrechte
    /// </summary>
    public class GlobaleRechteInfo : IManageInfo
    {
        /// <summary>
        ///  UNIDES starten
        /// </summary>
        public bool CanStartUnides { get; set; }

        /// <summary>
        ///  Unicapture starten
        /// </summary>
        public bool CanStartUnicapture { get; set; }

        /// <summary>
        ///  UniView starten
        /// </summary>
        public bool CanStartUniView { get; set; }

        /// <summary>
        ///  Archivmanager starten
        /// </summary>
        public bool CanStartArchivManager { get; set; }

        /// <summary>
        ///  Benutzermanager starten
        /// </summary>
        public bool CanStartBenutzerManager { get; set; }

        /// <summary>
        /// Kann Export ausführen ?
        /// </summary>
        public bool CanExport { get; set; }

        /// <summary>
        /// Kann Print ausführen ?
        /// </summary>
        public bool CanPrint { get; set; }

        /// <summary>
        /// Kann Editieren ?
        /// </summary>
        public bool CanEdit { get; set; }

        /// <summary>
        /// Kann Dms- Export ausführen ?
        /// </summary>
        public bool CanDmsExport { get; set; }

        /// <summary>
        /// Kann als eMail versenden ?
        /// </summary>
        public bool CanSendAsEMail { get; set; }

        /// <summary>
        /// Web UNIDES starten
        /// </summary>
        public bool CanStartWebUnides { get; set; }

        /// <summary>
        /// Web Unicapture starten
        /// </summary>
        public bool CanStartWebUnicapture { get; set; }

        /// <summary>
        /// Web UniView  starten
        /// </summary>
        public bool CanStartWebUniView { get; set; }

        /// <summary>
        /// Web Archivmanager starten
        /// </summary>
        public bool CanStartWebVerwaltung { get; set; }

        /// <summary>
        ///  Web Workflowcenter starten
        /// </summary>
        public bool CanStartWebWorkflow { get; set; }

        /// <summary>
        ///  Web Workflowcenter redirect von der Node.js- URL zur ursprünglichen Domain
        /// </summary>
        public bool CanRedirectWebWorkflow { get; set; }

        /// <summary>
        /// Jobmanager starten
        /// </summary>
        public bool CanStartJobManager { get; set; }

        /// <summary>
        /// WorkflowManager, localeversion starten
        /// </summary>
        public bool CanStartWorkflowManager { get; set; }

        /// <summary>
        /// Stellvertreter- Konto und Kostenstellenzuweisungen
        /// </summary>
        public bool CanEditKontenKostenstellenWorkflow { get; set; }

        /// <summary>
        /// Änderung der DMS- Settings im JobManager möglich
        /// </summary>
        public bool CanChangeDmsSettings { get; set; }

        /// <summary>
        /// Error
        /// </summary>
        public CManageError Error { get; set; }
    } // GlobaleRechteInfo
}  // namespace
