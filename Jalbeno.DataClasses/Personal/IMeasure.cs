namespace Jalbeno.DataClasses.Personal
{
    /// <summary>One measure of a measurement: a measured value or a placeholder for a measure not taken.</summary>
    public interface IMeasure
    {
        ts_DataBodyMeasure BodyMeasure { get; }
        int BodyMeasureId { get; }
        ts_DataBodyMeasurement BodyMeasurement { get; }
        string MeasuredValue { get; }
        string Note { get; }
    }
}
