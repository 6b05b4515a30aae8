/*
 * Start types are numbered from 0 (BootStart) to 4 (Disabled); NoChange is -1, outside that range.
 */
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo
{
    public enum ServiceStartType
    {
        BootStart = 0x00000000,
        SystemStart = 0x00000001,
        AutoStart = 0x00000002,
        DemandStart = 0x00000003,
        Disabled = 0x00000004,
        NoChange = -1
    }
}
