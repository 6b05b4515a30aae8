/*
 * Service type flags; Default aliases OwnProcess (0x10), and the interactive values add 0x100 to
 * OwnProcess (0x110) or ShareProcess (0x120).
 */
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo
{
    public enum ServiceType
    {
        KernelDriver = 0x00000001,
        FileSystemDriver = 0x00000002,
        OwnProcess = 0x00000010,
        ShareProcess = 0x00000020,
        Default = OwnProcess,
        InteractiveProcessOwn = 0x00000110,
        InteractiveProcessShare = 0x00000120,
        NoChange = -1
    }
}
