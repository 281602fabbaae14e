/*
 * String keys for the duty roster cell styles. The first four values equal their constant names.
 * The others map to different names; for example, CELL_STYLE_DODAY is "TodayStyle".
 */
namespace Jalbeno.Perso.EinsatzPlan
{
    public static class DutyRosterCellStyles
    {
        public const string CELL_STYLE_STD = "CELL_STYLE_STD";
        public const string CELL_STYLE_GREEN = "CELL_STYLE_GREEN";
        public const string CELL_STYLE_YELLOW = "CELL_STYLE_YELLOW";
        public const string CELL_STYLE_RED = "CELL_STYLE_RED";
        public const string CELL_STYLE_MONDAY = "MondayStyle";
        public const string CELL_STYLE_SUNDAY = "SundayStyle";
        public const string CELL_STYLE_HOLIDAY = "HolidayStyle";
        public const string CELL_STYLE_DODAY = "TodayStyle";
        public const string CELL_STYLE_HOLIDAY_MON = "HolidayMondayStyle";
        public const string CELL_STYLE_ACTIVE = "ActiveWeekStyle";
        public const string CELL_STYLE_PERIOD = "StylePeriod";
    }
}
