namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A section of the daily schedule (table DailyScheduleSections).</summary>
    [ts_Table("DailyScheduleSectionId", "DailyScheduleSections", "DailyScheduleSection")]
    public class ts_DataDailyScheduleSections : ts_DataBase
    {
        public int DailyScheduleSectionId => Get<int>("DailyScheduleSectionId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }
        public SectionType Type { get => Get<SectionType>("SectionType"); set => Set("SectionType", value); }
        /// <summary>Which collective activities the section also prints (DailyScheduleSections.CollectiveSection).</summary>
        public Jalbeno.DataClasses.Plan.DailyScheduleSectionCollective PrintCollective
        {
            get => Get<Jalbeno.DataClasses.Plan.DailyScheduleSectionCollective>("CollectiveSection");
            set => Set("CollectiveSection", (short)value);
        }
        public bool PageBreak { get => Get<bool>("PageBreak"); set => Set("PageBreak", value); }

        public override string ToString() => Name;
    }
}
