/*
 * Named colour slots whose default colours come from Color attributes, with names localized
 * through LocalizedEnumConverter. Browsable marks which slots appear in property editors. The file
 * also holds the tsLayoutType layout mode enum.
 */
using System.ComponentModel;

namespace Jalbeno.Core
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum SystemColorType
    {
        /// <summary>
        /// Holiday is the only member whose default is given as numeric components and not as a
        /// KnownColor.
        /// </summary>
        [Color(255, 230, 160, 200)]
        Holiday,
        [Color(System.Drawing.KnownColor.DarkSalmon)]
        Sunday,
        [Color(System.Drawing.KnownColor.Gainsboro)]
        SundayPrint,
        [Color(System.Drawing.KnownColor.Gainsboro)]
        HolidayPrint,
        [Color(System.Drawing.KnownColor.Gainsboro)]
        GroupHeaderPrint,

        /// <summary>
        /// The explicit value 6 skips 5 after GroupHeaderPrint (4), so the members that follow
        /// continue at 7, 8 and upward. Changing this value shifts every later value.
        /// </summary>
        [Browsable(false)]
        [Color(System.Drawing.KnownColor.AliceBlue)]
        AlternateBackColor = 6,
        [Color(System.Drawing.KnownColor.LightBlue)]
        HeaderBackColor,
        [Color(System.Drawing.KnownColor.Gainsboro)]
        AlternateBackColorPrint,

        [Browsable(false)]
        [Color(System.Drawing.KnownColor.Control)]
        ExcludedBackColor,
        [Browsable(false)]
        [Color(System.Drawing.KnownColor.ControlDark)]
        ExcludedForeColor,

        /// <summary>
        /// Browsable(true) is the default and is only stated explicitly here.
        /// </summary>
        [Browsable(true)]
        [Color(System.Drawing.KnownColor.Khaki)]
        SchoolHolidaysBackColor,
        [Browsable(true)]
        [Color(System.Drawing.KnownColor.Silver)]
        SchoolHolidaysBackColorPrint,
        [Color(System.Drawing.KnownColor.MistyRose)]
        Saturday,
        [Color(System.Drawing.KnownColor.LightGreen)]
        TodayBackColor,
        [Color(System.Drawing.KnownColor.MistyRose)]
        Weekend,
        [Color(System.Drawing.KnownColor.LightSteelBlue)]
        TableMain,
        [Color(System.Drawing.KnownColor.WhiteSmoke)]
        TableDetail3
    }

    /// <summary>
    /// Values run from 0 to 2 in the order of declaration.
    /// </summary>
    public enum tsLayoutType
    {
        Automatic,
        Split,
        Grouped
    }
}
