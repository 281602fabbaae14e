namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A single instrument, with its value and insurances (a resource object whose resource type is of category Instrument).</summary>
    public class ts_DataInstrumentResourceObject : ts_DataResourceObject
    {
        /// <summary>Who estimated the value.</summary>
        public string ValueEstimatedBy { get => Get<string>("ValueEstimatedBy"); set => Set("ValueEstimatedBy", value); }
    }
}
