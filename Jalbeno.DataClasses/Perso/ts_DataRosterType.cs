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

        /// <summary>The kind of roster (DutyRosterTypes.DutyRosterTypeCategory).</summary>
        public ts_DataRosterType_C.eNamedArt DutyRosterTypeCategory { get => (ts_DataRosterType_C.eNamedArt)Get<byte>("DutyRosterTypeCategory"); set => Set("DutyRosterTypeCategory", (byte)value); }
        /// <summary>Whether rosters of the type are edited: the work plan is; a debit plan locks the roster.</summary>
        public bool IsEditable => DutyRosterTypeId == ts_DataRosterType_C.ArbeitsplanId;

        public override string ToString() => Name;
    }
}
