using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Lorritor.CoreServices.LoggingService
{
    /// <summary>
    /// Installs LorritorLoggingService.exe as the "LORRITOR Logging Service" (installutil), started
    /// automatically and run as LocalSystem like the core telephony service.
    /// </summary>
    [RunInstaller(true)]
    public class LoggingServiceInstaller : Installer
    {
        public LoggingServiceInstaller()
        {
            ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            ServiceInstaller serviceInstaller = new ServiceInstaller();
            serviceInstaller.ServiceName = LoggingWindowsService.serviceName;
            serviceInstaller.DisplayName = LoggingWindowsService.serviceName;
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });
        }
    }
}
