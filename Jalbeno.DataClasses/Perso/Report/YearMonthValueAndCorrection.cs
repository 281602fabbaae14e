using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>A value and its correction for a month.</summary>
    public class YearMonthValueAndCorrection
    {
        public YearMonth YearMonth { get; set; }
        public ValueAndCorrection ValueAndCorrection { get; set; } = new ValueAndCorrection();
    }
}
