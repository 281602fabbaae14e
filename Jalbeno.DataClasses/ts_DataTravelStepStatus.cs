namespace Jalbeno.DataClasses
{
    /// <summary>A booking state of travel steps with a name of its own (table TravelStepStatuses).</summary>
    [ts_Table("TravelStepStatusId", "TravelStepStatuses", "TravelStepStatus")]
    public class ts_DataTravelStepStatus : ts_DataBase
    {
        public int TravelStepStatusId => Get<int>("TravelStepStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public TravelBookingStatus Status { get => Get<TravelBookingStatus>("Status"); set => Set("Status", (short)value); }

        public override string ToString() => Name;
    }
}
