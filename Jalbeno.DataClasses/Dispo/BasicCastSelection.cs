namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Which basic cast a scene is scheduled with.</summary>
    public enum BasicCastSelection
    {
        None = 0,
        BasicCast = 1,
        First = 2,
        Second = 3,
        Third = 4,
        Fourth = 5,
        ByRolePriReplCover = 6,
    }
}
