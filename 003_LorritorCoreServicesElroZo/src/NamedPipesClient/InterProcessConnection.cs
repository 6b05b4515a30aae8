/*
 * Declares two disposable contracts. One is a client channel that answers string, stream or object
 * requests and can create another channel. The other is a connection that reads and writes text or
 * bytes and reports its state.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public interface IClientChannel : IDisposable
    {
        string HandleRequest(string request);
        string HandleRequest(System.IO.Stream request);        
        object HandleRequest(object request);
        IClientChannel Create();
    }      
	
    public interface IInterProcessConnection : IDisposable
    {
        int NativeHandle { get; }
        void Connect();
        void Close();
        string Read();
        byte[] ReadBytes();
        void Write(String text);
        void WriteBytes(byte[] bytes);
        InterProcessConnectionState GetState();

    }   
}
