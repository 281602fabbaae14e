namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A kind of year close of time accounts (table YearCloseTypes).</summary>
    [ts_Table("YearCloseTypeId", "YearCloseTypes", "YearCloseType")]
    public class ts_DataYearCloseType : ts_DataBase
    {
        public int YearCloseTypeId => Get<int>("YearCloseTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>The default length in months of a new close period of this type.</summary>
        public int DefaultNumberOfMonth { get => Get<int>("DefaultNumberOfMonth"); set => Set("DefaultNumberOfMonth", value); }

        public override string ToString() => Name;
    }
}
