namespace Jalbeno.DataClasses.Plan
{
    /// <summary>What a cast comparison looks at: the basic cast, the cast of the activity, both combined, or the actual cast.</summary>
    public enum CastComparisionType
    {
        BasicCast = 0,
        Cast = 1,
        Combined = 2,
        Actual = 3,
    }
}
