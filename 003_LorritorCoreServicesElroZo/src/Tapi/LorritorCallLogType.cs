/*
 * Call-log entry kinds are numbered 0 to 3, and Unknown is 999, outside that run.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorCallLogType : int
    {
        OutBoundConnect        = 0,
        InboundMissed          = 1,
        InboundConnect         = 2,
        InboundTranser         = 3,
        Unknown                = 999
    }
}
