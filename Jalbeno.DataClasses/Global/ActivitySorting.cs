namespace Jalbeno.DataClasses.Global
{
    /// <summary>Orders of an activity list (ActivityFilter.Sort; the first decides, the next break ties).</summary>
    public enum ActivitySorting
    {
        /// <summary>By start, then by key.</summary>
        NormalSorting = 0,
        /// <summary>By start.</summary>
        Time = 1,
        /// <summary>By activity number (key), ascending.</summary>
        ActsByActnoAsc = 2,
        /// <summary>By the short name of the activity type, ascending.</summary>
        ActsByCategoryShortnameAsc = 3
    }
}
