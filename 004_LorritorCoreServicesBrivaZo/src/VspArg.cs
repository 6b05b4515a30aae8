namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Names of the VSP message fields the service reads and sets.
    /// </summary>
    public static class VspArg
    {
        public const string EXT = "EXT";
        public const string PW = "PW";
        public const string MSG_TYP = "MSG_TYP";
        public const string DIAL_ST = "DIAL_ST";

        // ACD event fields (the same names AcdEventArg reads)
        public const string EVENTTYP = "EVENTTYP";
        public const string EVTDT = "EVTDT";
        public const string CALLSEQ = "CALLSEQ";
        public const string DURATION = "DURATION";
        public const string ISACDCALL = "ISACDCALL";
        public const string AGTNAME = "AGTNAME";
        public const string DEPT = "DEPT";
        public const string DPTNAME = "DPTNAME";
        public const string COPORT = "COPORT";
        public const string CONAME = "CONAME";
        public const string CIDNUM = "CIDNUM";
        public const string CIDNAME = "CIDNAME";
    }
}
