using System.Collections.Generic;

namespace Jalbeno.Perso.Print
{
    /// <summary>The rows of the time account report's mail merge: one a contract.</summary>
    public class TimeAccountReportData
    {
        public TimeAccountReportData(IEnumerable<TimeAccountRow> rows)
        {
            Rows = rows;
        }

        public IEnumerable<TimeAccountRow> Rows { get; }
    }
}
