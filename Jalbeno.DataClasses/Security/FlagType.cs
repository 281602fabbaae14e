namespace Jalbeno.DataClasses.Security
{
    /// <summary>How IsFlaggedWith combines several flags: all of them, or any one.</summary>
    public enum FlagType
    {
        All,
        Any,
    }
}
