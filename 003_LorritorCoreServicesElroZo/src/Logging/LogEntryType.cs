/*
 * Severities are distinct powers of two from 1 to 16, each a single bit, and None is 0.
 */
namespace Lorritor.CoreServices.ElroZo.Logging
{
    public enum LogEntryType : int
    {
        None            = 0,
        Debug           = 1,
        Information     = 2,
        Warning         = 4,
        Error           = 8,
        Fatal           = 16
    }
}
