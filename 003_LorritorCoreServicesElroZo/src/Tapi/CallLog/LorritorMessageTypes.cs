namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// Call-end record types of the call-log messages (MSG_TYP, compared as decimal strings).
    /// </summary>
    public enum LorritorMessageTypes
    {
        EndCalled = 1,
        EndConnected = 2
    }
}
