/*
 * Declares three callbacks a client implements to receive a VspMessage, an event argument and raw
 * port-status bytes.
 */
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.ClientServer
{
    public interface ICoreTapiClient
    {
        void ProcessVspMessage(VspMessage vspMessage);

        void ProcessVspEvent(LorritorEventArgs estEventArg);

        void ProcessPortStatus(byte[] message);
    }
}
