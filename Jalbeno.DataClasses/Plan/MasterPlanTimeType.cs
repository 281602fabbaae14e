namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// How a start or end time of a master plan row is meant: a fixed time (on the day, the previous or the next
    /// day), the start or end of the activity or its type, or taken from the child rows. Vortag and Folgetag are the
    /// German names of PreviousDay and NextDay.
    /// </summary>
    public enum MasterPlanTimeType
    {
        Fixed = 0,
        Time = 1,
        Clock = 2,
        ClockNextDay = 3,
        PreviousDay = 4,
        NextDay = 5,
        TypeStart = 6,
        TypeEnd = 7,
        AktivityStart = 8,
        AktivityEnd = 9,
        ByChilds = 10,
        Vortag = PreviousDay,
        Folgetag = NextDay,
    }
}
