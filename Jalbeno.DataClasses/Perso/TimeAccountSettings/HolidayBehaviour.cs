namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>How the holidays listed in the settings limit the shifts that count.</summary>
    public enum HolidayBehaviour
    {
        Ignore = 0,
        OnlyIncludedHolidaysAreAllowed = 1,
        OnlyIncludedHolidaysAreNotAllowed = 2,
    }
}
