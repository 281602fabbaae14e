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
    }
}
