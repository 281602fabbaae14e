namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The groupings of activity lists in plan layouts; a setting stores the member's name, which is the id of the
    /// appointment grouping (IAppointmentGrouping.AppointmentGroupingId) that does the grouping.
    /// </summary>
    public enum ts_Layout_ActivityGrouping
    {
        AppointmentGroupingWeek,
        AppintmentGroupingMonth,
    }
}
