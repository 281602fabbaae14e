namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A stage or other location (table Locations).</summary>
    [ts_Table("LocationId", "Locations", "Location")]
    public class ts_DataLocation : ts_DataBase
    {
        public int LocationId => Get<int>("LocationId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        /// <summary>The colours of the location's rows on printed rosters; the table holds none, so these are empty.</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor();
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string NameEn { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public int? LocationGroupId { get => Get<int?>("LocationGroupId"); set => Set("LocationGroupId", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        /// <summary>The seats of the location.</summary>
        public short? Plaeze { get => Get<short?>("Places"); set => Set("Places", value); }
        /// <summary>The share of the places (in percent) subscriptions may take.</summary>
        public byte? MaxSubscribersPercent { get => Get<byte?>("MaxSubscribersPercent"); set => Set("MaxSubscribersPercent", value); }

        /// <summary>The contact whose addresses and communication data are the location's.</summary>
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public Personal.ts_DataPerson Person => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(PersonId);
        /// <summary>The latest change of the stage or of its person (with addresses and contact entries).</summary>
        public System.DateTime LastModifiedOnWholeLocation => Person?.LastModifiedOnWholePerson is System.DateTime p && p > LastModified ? p : LastModified;
        /// <summary>A stage away from the house (Locations.Locality not 0), played on tour.</summary>
        public bool IsTourPerformanceStage => Get<byte>("Locality") != 0;
        /// <summary>Whether the location is a rehearsal stage (the tables hold no such mark, so none is).</summary>
        public bool IsRehearsalStage => false;

        public override string ToString() => Name;
        /// <summary>The name; with format "s" the short name (the name when it has none).</summary>
        public string ToString(string format) => format == "s" && !string.IsNullOrEmpty(ShortName) ? ShortName : Name;

        /// <summary>Where the location lies (Locations.Locality): in the house (0, under its older names too) or away.</summary>
        public enum ts_Locality : byte
        {
            Local = 0,
            Haus = Local,
            Internal = Local,
            None = Local,
            Extern = 1
        }
        public ts_Locality Locality { get => Get<ts_Locality>("Locality"); set => Set("Locality", (byte)value); }
        /// <summary>Minutes to travel to the location (Locations.TravelMinutes).</summary>
        public int TimeOfTravel { get => Get<short>("TravelMinutes"); set => Set("TravelMinutes", (short)value); }
        public string NameEN => NameEn;
        public string ShortNameEN { get => Get<string>("ShortNameEn"); set => Set("ShortNameEn", value); }
        public ts_DataLocationGroup LocationGroup => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocationGroup_C, ts_DataLocationGroup>(LocationGroupId);
        /// <summary>The stage's technical details, null when none are recorded.</summary>
        public ts_DataStageDetails StageDetails => IsNew ? null : new ts_DataStageDetails_C(Connection ?? Global.ts_evt.aktConnection, LocationId).Find(_ => true);

        /// <summary>Activities on the stage are not checked for collisions.</summary>
        public bool NoOverlapCheck { get => Get<bool?>("NoOverlapCheck") ?? false; set => Set("NoOverlapCheck", value); }
    }
}
