namespace Jalbeno.DataClasses.Dispo.Timetable
{
    /// <summary>A journey group that travels by default to a production's activities away from the house (table JourneyTimetableProductionDefaults).</summary>
    [ts_Table("JourneyTimetableProductionDefaultId", "JourneyTimetableProductionDefaults", "JourneyTimetableProductionDefault")]
    public class ts_DataJourneyTimetableProductionDefault : ts_DataBase
    {
        public int JourneyTimetableProductionDefaultId => Get<int>("JourneyTimetableProductionDefaultId");
        public int JourneyGroupId { get => Get<int>("JourneyGroupId"); set => Set("JourneyGroupId", value); }
    }
}
