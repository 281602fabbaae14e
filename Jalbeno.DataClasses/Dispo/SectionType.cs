namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>What a section of the daily schedule lists (DailyScheduleSections.SectionType): performances, the day's solo trainings, or a production's rehearsals.</summary>
    public enum SectionType
    {
        Rehearsal = 0,
        Performance = 1,
        Collective = 2,
    }
}
