/*
 * Choices run from Manual (0) through fixed intervals to EveryDay (6). The number is an index, not
 * a count of minutes, so Every30Min is 4.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum TalleTraOptions : int
    {
        Manual              = 0,
        Every5Min           = 1,
        Every10Min          = 2,
        Every15Min          = 3,
        Every30Min          = 4,
        Every60Min          = 5,
        EveryDay            = 6
    }
}
