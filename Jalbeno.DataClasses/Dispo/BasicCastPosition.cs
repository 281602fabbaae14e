namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>One basic cast a casted scene is scheduled with; the values are those of <see cref="BasicCastSelection"/>.</summary>
    public enum BasicCastPosition
    {
        BasicCast = 1,
        First = 2,
        Second = 3,
        Third = 4,
        Fourth = 5,
    }
}
