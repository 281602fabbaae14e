using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Tells the formulas which days are public holidays.</summary>
    public interface IHolidayRepository
    {
        bool IsHoliday(DateTime date);
    }
}
