namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A stage or other location (table Locations).</summary>
    [ts_Table("LocationId", "Locations", "Location")]
    public class ts_DataLocation : ts_DataBase
    {
        public int LocationId => Get<int>("LocationId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string NameEn { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public int? LocationGroupId { get => Get<int?>("LocationGroupId"); set => Set("LocationGroupId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        /// <summary>The seats of the location.</summary>
        public short? Plaeze { get => Get<short?>("Places"); set => Set("Places", value); }

        /// <summary>The contact whose addresses and communication data are the location's.</summary>
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public Personal.ts_DataPerson Person => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(PersonId);
        /// <summary>A stage away from the house (Locations.Locality not 0), played on tour.</summary>
        public bool IsTourPerformanceStage => Get<byte>("Locality") != 0;

        public override string ToString() => Name;
    }
}
