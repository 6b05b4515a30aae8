/*
 * Error-control levels run from 0 to 3, with MSIVital at 0x8000 and NoChange as -1.
 */
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo
{
    public enum ServiceErrorControl
    {
        Ignore = 0x00000000,
        Normal = 0x00000001,
        Severe = 0x00000002,
        Critical = 0x00000003,
        MSIVital = 0x8000,
        NoChange = -1
    }
}
