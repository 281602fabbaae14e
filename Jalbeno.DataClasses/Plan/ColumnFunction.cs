namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// What a plan column is for: the activities it lists in a production or daily schedule plan, the cast or status
    /// columns of a cast plan, or the header and footer rows of a table. The daily schedule names two functions
    /// differently (CollectiveRehearsal, SoliRehearsal).
    /// </summary>
    public enum ColumnFunction
    {
        NoFunction = 0,
        Performance = 1,
        Rehearsal = 2,
        Collective = 3,
        SoloRehearsal = 4,
        Absencies = 5,
        Cast = 6,
        PersStatus = 7,
        TableHeaderFunction = 8,
        TableFooterFunction = 9,
        NoGrouping = 10,
        CollectiveRehearsal = Collective,
        SoliRehearsal = SoloRehearsal,
    }
}
