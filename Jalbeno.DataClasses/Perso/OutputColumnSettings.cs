namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Which values a report column puts out (RapportColumns.ColumnSettings, XML): limits in hours and the part put out.</summary>
    public class OutputColumnSettings
    {
        public double? OutputValuesFrom { get; set; }
        public double? OutputValuesUntil { get; set; }
        public tsColumnOutputSource OutputSource { get; set; }

        public override string ToString()
            => OutputValuesFrom.HasValue || OutputValuesUntil.HasValue ? $"{OutputValuesFrom}-{OutputValuesUntil} {OutputSource}" : string.Empty;
    }
}
