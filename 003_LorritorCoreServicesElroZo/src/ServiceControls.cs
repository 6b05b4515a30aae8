/*
 * Flag values; Default, 0x3, combines StartAndStop (0x1) and PauseAndContinue (0x2).
 */
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo
{
    public enum ServiceControls
    {
        StartAndStop = 0x00000001,
        PauseAndContinue = 0x00000002,
        Shutdown = 0x00000004,
        Default = 0x00000003
    }
}
