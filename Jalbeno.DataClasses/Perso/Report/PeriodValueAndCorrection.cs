using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>A value and its correction for a period.</summary>
    public class PeriodValueAndCorrection
    {
        public Zeitraum Period { get; set; }
        public ValueAndCorrection ValueAndCorrection { get; set; } = new ValueAndCorrection();
    }
}
