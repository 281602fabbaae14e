namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A kind of duty-roster entries (table DutyRosterTypes): the work plan (key 0) and its variants.</summary>
    [ts_Table("DutyRosterTypeId", "DutyRosterTypes", "DutyRosterType")]
    public class ts_DataRosterType : ts_DataBase
    {
        public int DutyRosterTypeId => Get<int>("DutyRosterTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        /// <summary>The rank among the debit plans (WorkingTimeForSickRank); null for a roster type that is no debit plan.</summary>
        public int? DutyRosterEntryTypeRank { get => Get<int?>("WorkingTimeForSickRank"); set => Set("WorkingTimeForSickRank", value); }

        public override string ToString() => Name;
    }
}
