/*
 * Maps one SchoolHolidays row. Each property reads or writes its column through the base Get and
 * Set, and Name serves as the display text.
 */
using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>School holidays of a region (table SchoolHolidays).</summary>
    [ts_Table("SchoolHolidaysId", "SchoolHolidays", "SchoolHoliday")]
    public class ts_DataSchoolHolidays : ts_DataBase
    {
        public int SchoolHolidaysId => Get<int>("SchoolHolidaysId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>
        /// The setters drop the time of day, so 14 July at 15:30 is stored as 14 July and the range
        /// holds whole days only.
        /// </summary>
        public DateTime StartDate { get => Get<DateTime>("StartDate"); set => Set("StartDate", value.Date); }
        public DateTime EndDate { get => Get<DateTime>("EndDate"); set => Set("EndDate", value.Date); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string RegionCode { get => Get<string>("RegionCode"); set => Set("RegionCode", value); }
        public bool TheatreIsClosed { get => Get<bool>("TheatreIsClosed"); set => Set("TheatreIsClosed", value); }

        public override string ToString() => Name;
    }
}
