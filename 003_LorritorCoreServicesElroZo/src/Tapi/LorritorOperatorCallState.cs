/*
 * Operator call states are numbered 1 to 10 without gaps. Unknown is 0, so an unset state reads as
 * Unknown rather than Ringing.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorOperatorCallState : int
    {
        Unknown             = 0,

        Ringing             = 1,
        OnHold              = 2,
        OnExclusiveHold     = 3,
        InOperatorQueue     = 4,
        Handled             = 5,
        Answered            = 6,
        RemovedFromHold     = 7,
        HoldRecall          = 8,
        RemovedFromQueue    = 9,
        RingingReturn       = 10
    }
}
