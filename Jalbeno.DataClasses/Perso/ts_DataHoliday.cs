using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A public holiday (table Holidays).</summary>
    [ts_Table("HolidayId", "Holidays", "Holiday")]
    public class ts_DataHoliday : ts_DataBase
    {
        public int HolidayId => Get<int>("HolidayId");
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }

        public override string ToString() => Name;
    }
}
