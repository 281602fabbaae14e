namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A row of table LocationGroups.</summary>
    [ts_Table("LocationGroupId", "LocationGroups", "LocationGroup")]
    public class ts_DataLocationGroup : ts_DataBase
    {
        public int LocationGroupId => Get<int>("LocationGroupId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>The text printed at the foot of the group's plans.</summary>
        public string FooterText { get => Get<string>("FooterText"); set => Set("FooterText", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}
