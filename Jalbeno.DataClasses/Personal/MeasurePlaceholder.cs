namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A measure a measurement did not take: no value, no note.</summary>
    public class MeasurePlaceholder : IMeasure
    {
        public ts_DataBodyMeasure BodyMeasure { get; set; }
        public int BodyMeasureId => BodyMeasure?.BodyMeasureId ?? 0;
        public ts_DataBodyMeasurement BodyMeasurement { get; set; }
        public string MeasuredValue => string.Empty;
        public string Note => string.Empty;
    }
}
