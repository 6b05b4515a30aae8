using System;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Byte-order options for DynamicCastHelper: the switch sends its 16- and 32-bit values
    /// big-endian, so they are reversed as they are read.
    /// </summary>
    [Flags]
    public enum CastOptions
    {
        None = 0,
        ReverseWord = 1,
        ReverseDWord = 2
    }
}
