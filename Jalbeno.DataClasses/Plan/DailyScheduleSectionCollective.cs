namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The group of persons a daily schedule section lists: the first to fourth role group, or starters, judges, runners and helpers.</summary>
    public enum DailyScheduleSectionCollective
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
        Starter = 4,
        Judges = 5,
        Runners = 6,
        Helpers = 7,
    }
}
