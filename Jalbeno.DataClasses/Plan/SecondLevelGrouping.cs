namespace Jalbeno.DataClasses.Plan
{
    /// <summary>How the activities of a day are grouped below the first grouping of a daily schedule.</summary>
    public enum SecondLevelGrouping
    {
        Stage = 0,
        Title = 1,
        StageAndTitle = 2,
        TitleAndStage = 3,
        StageGroup_Division = 4,
    }
}
