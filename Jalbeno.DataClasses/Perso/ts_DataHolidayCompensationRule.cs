namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A rule of a holiday compensation rule set (table HolidayCompensationRules): for a holiday category, a kind of
    /// weekday and a kind of shift, the compensation (days, hours) and the regular working time of the holiday.
    /// </summary>
    [ts_Table("HolidayCompensationRuleId", "HolidayCompensationRules", "HolidayCompensationRule")]
    public class ts_DataHolidayCompensationRule : ts_DataBase
    {
        /// <summary>The kind of shift a rule is for (HolidayCompensationRules.ShiftType); the values are chosen here.</summary>
        public enum ts_ShiftType
        {
            Arbeitszeit = 0,
            Frei = 1,
            Abwesenheit = 2,
        }

        /// <summary>The kind of weekday a rule is for (HolidayCompensationRules.DayOfWeekCategory); the values are chosen here.</summary>
        public enum ts_DayOfWeekCategory
        {
            Werktag = 0,
            Samstag = 1,
            Sonntag = 2,
        }

        public int HolidayCompensationRuleId => Get<int>("HolidayCompensationRuleId");
        public int HolidayCompensationRuleSetId { get => Get<int>("HolidayCompensationRuleSetId"); set => Set("HolidayCompensationRuleSetId", value); }
        public Jalbeno.Framework.Tools.FeierTage.ts_FeiertagArt HolidayCategory { get => (Jalbeno.Framework.Tools.FeierTage.ts_FeiertagArt)Get<int>("HolidayCategory"); set => Set("HolidayCategory", (int)value); }
        public ts_DayOfWeekCategory DayOfWeekCategory { get => (ts_DayOfWeekCategory)Get<int>("DayOfWeekCategory"); set => Set("DayOfWeekCategory", (int)value); }
        public ts_ShiftType ShiftType { get => (ts_ShiftType)Get<int>("ShiftType"); set => Set("ShiftType", (int)value); }
        public double CompensationDays { get => Get<float>("CompensationDays"); set => Set("CompensationDays", (float)value); }
        public double CompensationHours { get => Get<float>("CompensationHours"); set => Set("CompensationHours", (float)value); }
        /// <summary>The regular working minutes of the holiday as text: a number of minutes; empty when the rule does not set them.</summary>
        public string RegulareWorkingTimeRule { get => Get<string>("RegulareWorkingTimeRule"); set => Set("RegulareWorkingTimeRule", value); }
    }
}
