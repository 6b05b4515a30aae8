using System.ServiceProcess;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.LoggingService
{
    /// <summary>
    /// The Windows service "LORRITOR Logging Service" that the core telephony service depends on and
    /// the log viewer starts and stops: the service control manager's start and stop run the
    /// program's own Start and Stop.
    /// </summary>
    public class LoggingWindowsService : ServiceBase
    {
        public const string serviceName = "LORRITOR Logging Service";

        public LoggingWindowsService()
        {
            ServiceName = serviceName;
        }

        protected override void OnStart(string[] args)
        {
            Program.Start(Log.GetLogSettingsDirectory());
        }

        protected override void OnStop()
        {
            Program.Stop();
        }
    }
}
