namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Construction shorthands for the converters' static lookups.
    /// </summary>
    public static class Con
    {
        /// <summary>The given items as an array, in the order given.</summary>
        public static T[] Array<T>(params T[] items) => items ?? System.Array.Empty<T>();
    }
}
