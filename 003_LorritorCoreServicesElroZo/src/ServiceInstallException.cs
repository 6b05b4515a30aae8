using System;

namespace Lorritor.CoreServices.ElroZo
{
    /// <summary>
    /// Thrown by ServicesAPI when a service cannot be installed or removed.
    /// </summary>
    public class ServiceInstallException : Exception
    {
        public ServiceInstallException(string message)
            : base(message)
        {
        }
    }
}
