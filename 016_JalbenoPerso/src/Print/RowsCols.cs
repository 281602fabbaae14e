/*
 * Row and column choices of the report, shown with localized names.
 */
using System.ComponentModel;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// Available columns and rows for the report.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum RowsCols
    {
        Department,
        WorkArea,
        Week,
        Month,
        MainGenre,
        Genre,
        Production,
        CostUnitName,
        CostUnitNo,
        GuestEmployee,
        /// <summary>
        /// Explicit values form groups: Department through GuestEmployee are 0 to 9, Date through
        /// DateProduction follow Person as 101 to 104, and Bonus is 1000.
        /// </summary>
        Person = 100,
        Date,
        DateCostUnitName,
        DateCostUnitNo,
        DateProduction,
        Bonus = 1000
    }
}
