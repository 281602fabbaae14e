/*
 * Reference period for sums, monthly or weekly, with localized names.
 */
using System.ComponentModel;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// Summation reverenz period.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SumPeriodType
    {
        Monthly,
        Weekly
    }
}
