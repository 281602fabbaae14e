/*
 * Maps a row of the Holidays table to typed properties and offers it through the framework's
 * IDataHoliday interface.
 */
using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A public holiday (table Holidays).</summary>
    [ts_Table("HolidayId", "Holidays", "Holiday")]
    public class ts_DataHoliday : ts_DataBase, Jalbeno.Framework.Tools.FeierTage.IDataHoliday
    {
        public int HolidayId => Get<int>("HolidayId");
        /// <summary>
        /// The setter drops the time of day, so a value at 18:30 is stored as midnight of that day.
        /// </summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }

        /// <summary>Statutory or church holiday (statutory when not stored).</summary>
        public Jalbeno.Framework.Tools.FeierTage.ts_FeiertagArt HolidayCategory
        {
            // A null column reads as 0, the category the summary calls statutory.
            get => (Jalbeno.Framework.Tools.FeierTage.ts_FeiertagArt)(Get<byte?>("HolidayCategory") ?? 0);
            set => Set("HolidayCategory", (byte)value);
        }

        public override string ToString() => Name;
    }
}
