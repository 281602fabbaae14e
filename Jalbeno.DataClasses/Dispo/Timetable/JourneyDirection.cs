namespace Jalbeno.DataClasses.Dispo.Timetable
{
    /// <summary>The direction of a journey (JourneyTimetables.JourneyDirectionIsOutward); the long names are the older ones.</summary>
    public enum JourneyDirection
    {
        Going = 0,
        Returning = 1,
        FromStartLocationToDestination = Going,
        FromDestinationToStartLocation = Returning
    }
}
