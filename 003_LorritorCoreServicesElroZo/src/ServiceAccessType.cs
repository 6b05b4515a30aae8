/*
 * Bit-flag access rights, one bit each; AllAccess, 0xF01FF, holds all nine named bits (0x1FF) plus
 * the bits of 0xF0000.
 */
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo
{
    public enum ServiceAccessType
    {
        QueryConfig = 0x00000001,
        ChangeConfig = 0x00000002,
        QueryStatus = 0x00000004,
        EnumerateDependents = 0x00000008,
        Start = 0x00000010,
        Stop = 0x00000020,
        PauseContinue = 0x00000040,
        Interrogate = 0x00000080,
        UserDefinedControl = 0x00000100,
        AllAccess = 0xF01FF
    }
}
