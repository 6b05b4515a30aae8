// Stands in for the ATAPI library (JulMar's TAPI 2 classes for .NET, here under the namespace
// Lorritor.Applications.BrireNia.ATAPI), which wraps Windows TAPI (tapi32.dll); neither is here.
// Only the members 009's TapiTestDlg uses. It answers as a TAPI with no line devices installed:
// Initialize succeeds and Lines is empty, so no line or call is ever handed out; the line and
// call members that would need a device throw TapiException.
using System;

namespace Lorritor.Applications.BrireNia.ATAPI
{
    public class TapiException : Exception
    {
        public TapiException(string message) : base(message) { }

        internal static TapiException NoTapi()
        {
            return new TapiException("Windows TAPI is not available on this machine.");
        }
    }

    public enum CallState { Unknown, Idle }

    public enum CallOrigins { Unknown, Outbound, Inbound }

    public enum Privilege { None, Owner }

    public enum BearerModes { Voice, Passthrough }

    [Flags]
    public enum CallInfoChangeCodes { None = 0, NumberChanged = 1, CallerInfoChanged = 2 }

    public class MakeCallParams
    {
        public BearerModes BearerMode { get; set; }
        public int DialPause { get; set; }
        public int DialSpeed { get; set; }
    }

    public class CallFeatures
    {
        /// <summary>
        /// Every feature reads false for any call in this stub, while in the library these follow
        /// the call's current TAPI call features.
        /// </summary>
        public bool CanAnswer { get { return false; } }
        public bool CanDrop { get { return false; } }
        public bool CanDial { get { return false; } }
        public bool CanBlindTransfer { get { return false; } }
    }

    public class LineCapabilities
    {
        public string ToString(string format) { return ToString(); }
    }

    public class TapiAddress
    {
    }

    public class TapiCall : IDisposable
    {
        public int Id { get { return 0; } }
        public CallState CallState { get { return CallState.Unknown; } }
        public string CallerId { get { return ""; } }
        public string CallerName { get { return ""; } }
        public string CalledId { get { return ""; } }
        public string CalledName { get { return ""; } }
        public CallOrigins CallOrigin { get { return CallOrigins.Unknown; } }
        public CallFeatures Features { get { return new CallFeatures(); } }
        public Privilege Privilege { get { return Privilege.None; } set { throw TapiException.NoTapi(); } }

        public IAsyncResult BeginHold(AsyncCallback callback, object state) { throw TapiException.NoTapi(); }
        public void EndHold(IAsyncResult ar) { throw TapiException.NoTapi(); }
        public IAsyncResult BeginUnhold(AsyncCallback callback, object state) { throw TapiException.NoTapi(); }
        public void EndUnhold(IAsyncResult ar) { throw TapiException.NoTapi(); }
        public IAsyncResult BeginAnswer(AsyncCallback callback, object state) { throw TapiException.NoTapi(); }
        public void EndAnswer(IAsyncResult ar) { throw TapiException.NoTapi(); }
        public IAsyncResult BeginDrop(AsyncCallback callback, object state) { throw TapiException.NoTapi(); }
        public void EndDrop(IAsyncResult ar) { throw TapiException.NoTapi(); }
        public void BlindTransfer(string address, int countryCode) { throw TapiException.NoTapi(); }
        public void Dispose() { }
    }

    public class TapiLine
    {
        public int Id { get { return 0; } }
        public string Name { get { return ""; } }
        public int NegotiatedVersion { get { return 0; } }
        public TapiAddress[] Addresses { get { return new TapiAddress[0]; } }
        public LineCapabilities Capabilities { get { return new LineCapabilities(); } }

        /// <summary>
        /// Declared but never raised in this stub. The library raises these events as TAPI reports
        /// new calls, state changes and call info changes on a monitored line.
        /// </summary>
        public event EventHandler<NewCallEventArgs> NewCall;
        public event EventHandler<CallStateEventArgs> CallStateChanged;
        public event EventHandler<CallInfoChangeEventArgs> CallInfoChanged;

        public void Config(IntPtr owner, string deviceClass) { throw TapiException.NoTapi(); }
        public void Monitor() { throw TapiException.NoTapi(); }
        public void Close() { }
        public TapiCall[] GetCalls() { return new TapiCall[0]; }
        public TapiCall MakeCall(string address, string countryCode, MakeCallParams param) { throw TapiException.NoTapi(); }
        public override string ToString() { return Name; }
    }

    public class TapiManager
    {
        public TapiManager(string appName)
        {
        }

        public TapiLine[] Lines { get { return new TapiLine[0]; } }

        public bool Initialize() { return true; }

        public void Shutdown() { }
    }

    public class RingEventArgs : EventArgs
    {
    }

    public class NewCallEventArgs : EventArgs
    {
        private TapiCall call;

        internal NewCallEventArgs(TapiCall call, Privilege privilege)
        {
            this.call = call;
        }

        public TapiCall Call { get { return call; } }
    }

    public class CallStateEventArgs : EventArgs
    {
        public TapiCall Call { get { return null; } }
        public CallState CallState { get { return CallState.Unknown; } }
        public CallState OldCallState { get { return CallState.Unknown; } }
    }

    public class CallInfoChangeEventArgs : EventArgs
    {
        public TapiCall Call { get { return null; } }
        public CallInfoChangeCodes Change { get { return CallInfoChangeCodes.None; } }
    }
}
