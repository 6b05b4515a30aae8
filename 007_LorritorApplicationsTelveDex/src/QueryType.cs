namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// How a LogQueryCriteria picks its entries, in the order the filter type list shows them.
    /// </summary>
    public enum QueryType
    {
        AllDates,
        OnDate,
        AfterDate,
        AfterTimestamp,
        DateRange,
        TimestampRange,
        PreviousDays,
        Session,
        ActiveSession
    }
}
