namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A type of travel step: train, flight, taxi or hotel with a name of its own (table TravelStepTypes).</summary>
    [ts_Table("TravelStepTypeId", "TravelStepTypes", "TravelStepType")]
    public class ts_DataTravelStepType : ts_DataBase
    {
        public int TravelStepTypeId => Get<int>("TravelStepTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public TravelStepTypes TravelStep { get => Get<TravelStepTypes>("TravelStep"); set => Set("TravelStep", value); }
        /// <summary>A stay (hotel); its days count as nights.</summary>
        public bool IsOvernightStay => TravelStep == TravelStepTypes.Hotel;
        /// <summary>A journey from one place to another (train, flight, taxi).</summary>
        public bool IsJourney => !IsOvernightStay;

        public override string ToString() => Name;
    }
}
