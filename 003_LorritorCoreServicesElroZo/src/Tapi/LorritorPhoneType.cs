/*
 * Phone models are numbered 0 to 9. Phone36Keys is 9, after RD1, so numeric order does not follow
 * key count.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorPhoneType : int
    {
        Phone12Keys = 0,
        Phone24Keys = 1,
        Phone48Keys = 2,
        PhoneIP = 3,
        SipBluetooth = 4,
        RfidReader = 5,
        Redbud = 6,
        Redwood = 7,
        RD1 = 8,
        Phone36Keys = 9,
        Unknown = 999
    }
}
