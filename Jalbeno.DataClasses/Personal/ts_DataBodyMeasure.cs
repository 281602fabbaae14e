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
            Mann = MALE,
            Frau = FEMALE,
            /// <summary>Any gender (a filter that matches everyone).</summary>
            Zufall = UNDEFINED,
            GenderErgaenzung = UNDEFINED,
        }

        public int BodyMeasureId => Get<int>("BodyMeasureId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>GenderFilter: true men only, false women only, empty both.</summary>
        public tsGender Gender => Get<bool?>("GenderFilter") switch { true => tsGender.MALE, false => tsGender.FEMALE, _ => tsGender.UNDEFINED };

        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>The gender the measure is taken for (GenderFilter: true men, false women, empty both).</summary>
        public tsGender GenderFilter => Gender;
        public int? SortMale { get => Get<int?>("SortMale"); set => Set("SortMale", value); }
        public int? SortFemale { get => Get<int?>("SortFemale"); set => Set("SortFemale", value); }

        public override string ToString() => Name;

        /// <summary>The standard body measure the measure stands for (JalbenoBodyMeasureId); the tree names none of them, so they print as numbers.</summary>
        public enum tsJalbenoBodyMeasure
        {
            None = 0
        }
        public tsJalbenoBodyMeasure? JalbenoBodyMeasure => Get<tsJalbenoBodyMeasure?>("JalbenoBodyMeasureId");
    }
}
