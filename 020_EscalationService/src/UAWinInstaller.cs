using System;
using System.ComponentModel;
using System.Configuration.Install;

using System.ServiceProcess;

namespace EscalationService
{
    /// <summary>
    /// Installers in this assembly run because of RunInstaller(true). They register the service
    /// under LocalSystem with automatic start.
    /// </summary>
    [RunInstaller(true)]
    public class UAWinInstaller : Installer
    {
        // Private Declarations
        private  ServiceInstaller m_ThisService;
        private ServiceProcessInstaller m_ThisServiceProcess;

        public UAWinInstaller()
        {
            // Declarations
            m_ThisService = new ServiceInstaller();
            m_ThisServiceProcess = new ServiceProcessInstaller();

            // Set the account type
            m_ThisServiceProcess.Account = ServiceAccount.LocalSystem;

            // Set the Service Name - case sensitive
            m_ThisService.ServiceName = "TORDALIOEskalationsServer";
            m_ThisService.DisplayName = "TORDALIO EskalationsServer";
            m_ThisService.Description = "Dienst für die Ausführung von Workflow-Eskalationsregeln.";

            // Startup Type
            m_ThisService.StartType = ServiceStartMode.Automatic;

            // Add the Installer objects to the installer collection...
            this.Installers.Add(m_ThisService);
            this.Installers.Add(m_ThisServiceProcess);
        }

        
        
    }//Klasse
    
}
