namespace Jalbeno.DataClasses
{
    /// <summary>Narrows what a loader reads; each filter adds its conditions to the query.</summary>
    public abstract class ts_DataFilter
    {
        protected internal abstract void Apply(ts_Query query);
    }
}
