namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// How strongly a converter is suggested; suggestion lists keep entries at or above a level.
    /// </summary>
    public enum Importance
    {
        DoNotSuggest = -1,
        None = 0,
        Low = 1,
        High = 2,
        Needed = 3,
    }
}
