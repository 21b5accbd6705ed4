/*
 * Sets the de-DE culture as the default for the main thread and for every thread created later,
 * then hands one EscalationService instance to the Windows service control manager.
 */
using System.ServiceProcess;
using System.Globalization;
using System.Threading;

namespace EscalationService
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        static void Main()
        {
            CultureInfo cul = CultureInfo.CreateSpecificCulture("de-DE");
            CultureInfo.DefaultThreadCurrentCulture = cul;
            CultureInfo.DefaultThreadCurrentUICulture = cul;
            Thread.CurrentThread.CurrentCulture = cul;
            Thread.CurrentThread.CurrentUICulture = cul;


            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new EscalationService() 
			};
            
            // Blocks until the control manager has stopped the service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
