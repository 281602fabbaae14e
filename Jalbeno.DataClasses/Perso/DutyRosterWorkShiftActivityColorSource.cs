namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Where a department's duty roster takes the colour of a shift from (<see cref="DutyRosterLayoutSettings.WorkShiftActivityColorSource"/>).</summary>
    public enum DutyRosterWorkShiftActivityColorSource
    {
        /// <summary>The shift's own type colours it; the casts are not needed.</summary>
        WorkShiftType = 0,
        /// <summary>The activity the person is cast in that day colours the shift.</summary>
        Activity = 1,
    }
}
