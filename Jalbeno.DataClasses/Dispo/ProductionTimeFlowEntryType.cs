namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What an entry of a production's time flow is: a section of the production itself, a pause, or a part played by another production.</summary>
    public enum ProductionTimeFlowEntryType
    {
        Section = 0,
        Pause = 1,
        ChildProduction = 2,
    }
}
