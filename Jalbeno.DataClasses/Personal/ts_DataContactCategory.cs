namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A category contacts are sorted into (table PersonCategories).</summary>
    [ts_Table("PersonCategoryId", "PersonCategories", "PersonCategory")]
    public class ts_DataContactCategory : ts_DataBase
    {
        /// <summary>Which contacts a list or search takes: persons, companies or both.</summary>
        public enum CompanyPerson
        {
            All = 0,
            Person = 1,
            PersonOnly = Person,
            OnlyPersons = Person,
            PeopleOnly = Person,
            Company = 2,
        }

        public int ContactCategoryID => Get<int>("PersonCategoryId");
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;

        /// <summary>What kind of contacts a category holds (PersonCategories.PersonCategoryType).</summary>
        public enum ralviVianCategoryType
        {
            None = 0,
            Artistic = 1,
            Dancer = 2,
            Director = 3,
            Graphics = 4,
            Hotel = 5,
            Studio = 6,
            TeamLeader = 7,
            Theater = 8,
            Agency = 9,
        }

        public ralviVianCategoryType PersonCategoryType { get => Get<ralviVianCategoryType>("PersonCategoryType"); set => Set("PersonCategoryType", (byte)value); }
        /// <summary>The category holds collectives (ensembles, groups) rather than single persons.</summary>
        public bool IsCollectiv { get => Get<bool>("IsCollectiv"); set => Set("IsCollectiv", value); }
    }
}
