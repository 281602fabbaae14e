namespace Jalbeno.DataClasses
{
    /// <summary>A template of travel steps that a travel can be filled from (table TravelStepTemplates).</summary>
    [ts_Table("TravelStepTemplateId", "TravelStepTemplates", "TravelStepTemplate")]
    public class ts_DataTravelStepsTemplate : ts_DataBase
    {
        public int TravelStepTemplateId => Get<int>("TravelStepTemplateId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public override string ToString() => Name;
    }
}
