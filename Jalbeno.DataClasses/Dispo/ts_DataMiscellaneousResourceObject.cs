namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A single piece of a miscellaneous resource (a resource object whose resource type is of category Miscellaneous).</summary>
    public class ts_DataMiscellaneousResourceObject : ts_DataResourceObject
    {
    }
}
