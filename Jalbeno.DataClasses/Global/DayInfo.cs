using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>What the calendar says about one day: its note, a public holiday and the school holidays it lies in.</summary>
    public class DayInfo
    {
        public DayInfo(DateTime date, ts_DataCalendar calendar, ts_DataHoliday holiday, IEnumerable<ts_DataSchoolHolidays> schoolHolidays)
        {
            Date = date.Date;
            Calendar = calendar;
            Holiday = holiday;
            AllSchoolHolidays = (schoolHolidays ?? Enumerable.Empty<ts_DataSchoolHolidays>())
                .Where(n => n.StartDate.Date <= Date && Date <= n.EndDate.Date).ToList();
        }

        public DateTime Date { get; }
        public ts_DataCalendar Calendar { get; }
        public ts_DataHoliday Holiday { get; }
        public bool IsHoliday => Holiday != null;
        public IList<ts_DataSchoolHolidays> AllSchoolHolidays { get; }
        /// <summary>The first school holidays the day lies in.</summary>
        public ts_DataSchoolHolidays SchoolHolidays => AllSchoolHolidays.FirstOrDefault();
        public bool IsSchoolHolidays => AllSchoolHolidays.Count > 0;
        /// <summary>Whether the day lies in school holidays during which the theatre is closed.</summary>
        public bool IsSchoolHolidayWithClosedTheater => AllSchoolHolidays.Any(n => n.TheatreIsClosed);

        /// <summary>The tax of the type (a contract's SalesTaxType) valid on the day; null when there is none.</summary>
        public ts_DataTaxes GetSalesTax(int salesTaxType)
            => ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>()
                .FirstOrDefault(n => (int)n.SalesTaxType == salesTaxType && n.ValidPeriod.ContainsDate(Date, false));
    }
}
