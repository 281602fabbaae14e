namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>Whether locked activities are included (as saved with the plan, and as chosen).</summary>
    public interface IWithLockedFilter
    {
        bool SavedWithLocked { get; }
        bool WithLocked { get; set; }
    }
}
