namespace Jalbeno.DataClasses.Perso
{
    /// <summary>After MonthCount months of employment in the year, ExtraDayCount special leave days are due.</summary>
    public class ExtraDayDistributionRule
    {
        public int MonthCount { get; set; }
        public double ExtraDayCount { get; set; }
    }
}
