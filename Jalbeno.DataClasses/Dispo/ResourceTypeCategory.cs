namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The kind of resource a resource type belongs to (ResourceTypeCategories.CategoryId); it decides which kind of resource object its pieces are.</summary>
    public enum ResourceTypeCategory : byte
    {
        Miscellaneous = 0,
        Instrument = 1,
        Note = 2,
        Case = 3,
    }
}
