using System;

namespace Lorritor.CoreServices.ElroZo
{
    /// <summary>
    /// Thrown by ServicesAPI when a service cannot be checked or started.
    /// </summary>
    public class ServiceStartupException : Exception
    {
        public ServiceStartupException(string message)
            : base(message)
        {
        }
    }
}
