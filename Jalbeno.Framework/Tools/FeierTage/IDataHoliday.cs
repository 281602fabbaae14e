using System;

namespace Jalbeno.Framework.Tools.FeierTage
{
    /// <summary>
    /// A public holiday of the holiday calendar.
    /// </summary>
    public interface IDataHoliday
    {
        DateTime Date { get; }
        string Code { get; }
        ts_FeiertagArt HolidayCategory { get; }
    }
}
