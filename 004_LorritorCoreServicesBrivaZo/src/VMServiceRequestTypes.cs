namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Requests to the voicemail service of the switch (MSG_TYP values).
    /// </summary>
    public enum VMServiceRequestTypes : int
    {
        /// <summary>
        /// Starts a wave file download: the switch answers with the wave header (GetWavHdr).
        /// </summary>
        VM_WAVE_XFER_FROM_NSP = 1521
    }
}
