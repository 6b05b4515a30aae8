using System;

namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// The row of LogEntries where the entries of one day begin.
    /// </summary>
    public class DateRowIndex
    {
        private DateTime indexDate;
        private int indexRow = -1;

        public DateRowIndex(DateTime indexDate, int indexRow)
        {
            this.indexDate = indexDate;
            this.indexRow = indexRow;
        }

        public DateTime IndexDate
        {
            get { return indexDate; }
        }

        public int IndexRow
        {
            get { return indexRow; }
        }
    }
}
