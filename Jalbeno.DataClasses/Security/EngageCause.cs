namespace Jalbeno.DataClasses.Security
{
    /// <summary>Which engagements a fee calculation covers: Show all of them (casts and report bonuses), or Solist casts only.</summary>
    public enum EngageCause
    {
        Show = 0,
        Solist = 1,
    }
}
