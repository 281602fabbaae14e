namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>How the sleep time between two days is measured.</summary>
    public enum SleepTimeCalculationRule
    {
        DifferenceBetweenStartAndEnd = 0,
        TwentyFourHoursBasedOnLatestShiftStart = 1,
    }
}
