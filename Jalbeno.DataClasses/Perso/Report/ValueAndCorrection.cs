namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>A computed value and its manual correction.</summary>
    public class ValueAndCorrection
    {
        public double Values { get; set; }
        public double Correction { get; set; }
        public double Total => Values + Correction;
    }
}
