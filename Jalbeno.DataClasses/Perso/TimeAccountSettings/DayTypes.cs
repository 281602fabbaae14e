namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The days a time-account rule applies to: Week is Monday to Friday; Holiday any public holiday.</summary>
    public enum DayTypes
    {
        Week = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
        Holiday = 8,
    }
}
