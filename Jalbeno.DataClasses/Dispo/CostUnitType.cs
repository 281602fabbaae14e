namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The kind of a cost unit; kinds above 100 belong to productions (a production's cost unit of that kind is booked on).</summary>
    public enum CostUnitType
    {
        None = 0,
        General = 1,
        Personnel = 2,
        Production = 101,
        Rehearsal = 102,
        Performance = 103,
        Tour = 104,
    }
}
