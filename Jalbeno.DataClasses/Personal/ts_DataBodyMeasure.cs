namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A body measure (table BodyMeasures), possibly for one gender only.</summary>
    [ts_Table("BodyMeasureId", "BodyMeasures", "BodyMeasure")]
    public class ts_DataBodyMeasure : ts_DataBase
    {
        public enum tsGender
        {
            UNDEFINED = 0,
            FEMALE = 1,
            MALE = 2,
            Undefined = UNDEFINED,
            Female = FEMALE,
            Male = MALE,
        }

        public int BodyMeasureId => Get<int>("BodyMeasureId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>GenderFilter: true men only, false women only, empty both.</summary>
        public tsGender Gender => Get<bool?>("GenderFilter") switch { true => tsGender.MALE, false => tsGender.FEMALE, _ => tsGender.UNDEFINED };

        public override string ToString() => Name;
    }
}
