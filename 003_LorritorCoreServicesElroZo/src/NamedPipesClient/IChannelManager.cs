/*
 * Declares a channel manager's Initialize, Stop and WakeUp calls, a settable Listen flag,
 * string-in string-out log request handling and a settable ILogObserver.
 */
using System.Security.Cryptography;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.ClientServer;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public interface IChannelManager
    {
        void Initialize();
        void Stop();
        string HandleLogRequest(string request);
        bool Listen { get; set;}
        void WakeUp();
        void RemoveServerChannel(object param);
        ILogObserver LogObserver { get; set; }
    }
}
