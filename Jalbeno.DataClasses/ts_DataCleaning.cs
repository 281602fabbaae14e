namespace Jalbeno.DataClasses
{
    /// <summary>A cleaning of a kind at a location (table Cleanings).</summary>
    [ts_Table("CleaningId", "Cleanings", "Cleaning")]
    public class ts_DataCleaning : ts_DataBase
    {
        public int CleaningId => Get<int>("CleaningId");
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        public int CleaningTypeId { get => Get<int>("CleaningTypeId"); set => Set("CleaningTypeId", value); }
    }
}
