using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The public holidays of the holiday table (through the basic cache).</summary>
    public class HolidayRepository : IHolidayRepository
    {
        public bool IsHoliday(DateTime date) => ts_evt.BasicCache.IsHoliday(date);
    }
}
