namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A section of the daily schedule (table DailyScheduleSections).</summary>
    [ts_Table("DailyScheduleSectionId", "DailyScheduleSections", "DailyScheduleSection")]
    public class ts_DataDailyScheduleSections : ts_DataBase
    {
        public int DailyScheduleSectionId => Get<int>("DailyScheduleSectionId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Sort { get => Get<short?>("Sort") ?? 0; set => Set("Sort", (short)value); }
        public SectionType Type { get => Get<SectionType>("SectionType"); set => Set("SectionType", value); }
        /// <summary>Which collective activities the section also prints (DailyScheduleSections.CollectiveSection).</summary>
        public Jalbeno.DataClasses.Plan.DailyScheduleSectionCollective PrintCollective
        {
            get => Get<Jalbeno.DataClasses.Plan.DailyScheduleSectionCollective>("CollectiveSection");
            set => Set("CollectiveSection", (short)value);
        }
        public bool PageBreak { get => Get<bool>("PageBreak"); set => Set("PageBreak", value); }
        /// <summary>The text of the section when it has no entries.</summary>
        public string EmptySectionText { get => Get<string>("EmptySectionText"); set => Set("EmptySectionText", value); }

        public override string ToString() => Name;
    }
}
