namespace Jalbeno.DataClasses.Security
{
    /// <summary>The right of the current user on a row; callers treat values below Write (3) as not editable.</summary>
    public enum SQLRight
    {
        None = 0,
        Read = 1,
        Write = 3,
    }
}
