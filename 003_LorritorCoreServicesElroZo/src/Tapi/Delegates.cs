/*
 * Event handler types for telephony notifications, each taking exactly one argument object and
 * returning void. When one of these delegates holds several subscribers, invoking it calls them in
 * subscription order. An exception thrown by one subscriber stops the rest from being called.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// The argument type names follow no single rule: some end in EventArg and others in EventArgs,
    /// so check each one when subscribing.
    /// </summary>
    public delegate void AcdEventHandler(AcdEventArg arg);
    public delegate void ClientErrorEventHandler(ClientErrorEventArg arg);
    public delegate void CallForwardChangedUpdateEventHandler(CallForwardEventArgs callForwardChangedEventArg);
    public delegate void ConferenceStatusChangedEventHandler(ConferenceStatusEventArgs conferenceStatusChangedEventArg);
    public delegate void CurrentModeChangedUpdateEventHandler(CurrentModeEventArgs currentModeChangedEventArg);
    public delegate void DateTimeUpdateEventHandler(DateTimeEventArg arg);
    public delegate void ExtensionStatusUpdateEventHandler(ExtensionStatusEventArgs extensionStatusChangedEventArg);
    public delegate void HoldingCallsUpdateEventHandler(HoldingCallsEventArgs holdingCallsEventArg);
    public delegate void HoldingRecallEventHandler(HoldingRecallEventArgs holdingRecallEventArgs);
    public delegate void LCDChangedEventHandler(LCDChangedEventArgs lcdChangedEventArg);
    public delegate void RingingExtensionsEventHandler(RingingExtensionsEventArgs ringingExtensionsEventArg);
    public delegate void PageZonesAllowedEventHandler(PageZonesAllowedEventArgs pageZonesAllowedEventArg);
    public delegate void PortStatusUpdateEventHandler(PortStatusEventArg arg);
    public delegate void StationStatusUpdateEventHandler(StationStatusEventArg arg);
    public delegate void SystemConfigUpdateEventHandler(SystemConfigEventArg arg);
    /// <summary>
    /// Takes VspMessageEventArgs, not the VspMessage type that ICoreTapiServer.SendVspMessage
    /// sends.
    /// </summary>
    public delegate void VspMessageEventHandler(VspMessageEventArgs vspMessageEventArg);
    public delegate void WrapStatusUpdateEventHandler(WrapStatusEventArg arg);
    public delegate void LocalSiteEventHandler(LocalSiteEventArgs localSiteEventEventArg);
    public delegate void AreaCodesEventHandler(AreaCodesEventArgs areaCodesEventEventArg);

}
