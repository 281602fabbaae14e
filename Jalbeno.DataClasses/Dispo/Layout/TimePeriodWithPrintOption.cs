using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>A time period and whether its start and its end are printed.</summary>
    public class TimePeriodWithPrintOption
    {
        public TimePeriodWithPrintOption(Zeitraum period, bool printStart, bool printEnd)
        {
            Period = period;
            PrintStart = printStart;
            PrintEnd = printEnd;
        }

        public Zeitraum Period { get; }
        public bool PrintStart { get; }
        public bool PrintEnd { get; }
    }
}
