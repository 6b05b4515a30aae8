/*
 * Connection states are numbered 0 to 17 without gaps, so an unassigned field reads as NotSet (0).
 * Read, write, flush, disconnect and close each have an in-progress value and a done value, for
 * example Writing (10) then WroteData (11).
 */
namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public enum InterProcessConnectionState : int
    {
        NotSet              = 0,
        Error               = 1,
        Creating            = 2,
        Created             = 3,
        WaitingForClient    = 4,
        ConnectedToClient   = 5,
        ConnectingToServer  = 6,
        ConnectedToServer   = 7,
        Reading             = 8,
        ReadData            = 9,
        Writing             = 10,
        WroteData           = 11,
        Flushing            = 12,
        FlushedData         = 13,
        Disconnecting       = 14,
        Disconnected        = 15,
        Closing             = 16,
        Closed              = 17
    }
}
