/*
 * What is ringing: an extension (0), a department or a CO line.
 */
using System.Security.Cryptography;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorRingingExtensionEventType : int
    {
        Extension = 0,
        Department = 1,
        COLine = 2
    }
}
