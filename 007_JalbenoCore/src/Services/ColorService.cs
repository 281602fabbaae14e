/*
 * Resolves the colors used on screen and in printouts: named system colors, per-category colors,
 * day-based backgrounds for calendar dates and title colors for activities. System colors and
 * category colors are read from global settings on first request and kept in two concurrent caches
 * for the life of the instance. SetSystemColor writes the setting and the cache together, so later
 * reads return the new value without reading settings again. Every date overload ends in the
 * DayInfo overload that takes a SystemDayBasedColors mask; it applies a fixed priority and
 * otherwise returns the caller's fallback. Defaults and visibility of system colors come from
 * attributes on the SystemColorType enum fields, read by reflection.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Core.Settings;

namespace Jalbeno.Core.Services
{
    [UsedImplicitly]
    public partial class ColorService : IColorService
    {
        /// <summary>
        /// Settings section with one entry per ts_Category, keyed by the enum member name; read by
        /// GetCategoryColors.
        /// </summary>
        private const string SettingsSectionCategoryColors = "CategoryColors";

        /// <summary>
        /// Settings section with one entry per SystemColorType, keyed by the member's ToString
        /// text; GetSystemColor reads it and SetSystemColor writes it.
        /// </summary>
        private const string SettingsSectionJalbenoSystemColors = "JalbenoSystemColors";

        [NotNull]
        private readonly ISettingsService m_settingsService;

        /// <summary>
        /// Cache of resolved system colors. An entry is added on the first GetSystemColor call and
        /// replaced only by SetSystemColor; nothing removes it, so a setting changed outside this
        /// instance is not picked up once cached.
        /// </summary>
        [NotNull]
        private readonly ConcurrentDictionary<SystemColorType, Color> m_systemColorsDictionary;

        /// <summary>
        /// Cache of category colors, filled once per category by GetCategoryColors.
        /// </summary>
        [NotNull]
        private readonly ConcurrentDictionary<ts_Category, CategoryColors>
            m_categoryColorsDictionary;

        public ColorService([NotNull] ISettingsService settingsService)
        {
            m_settingsService = settingsService;
            m_systemColorsDictionary = new ConcurrentDictionary<SystemColorType, Color>();
            m_categoryColorsDictionary = new ConcurrentDictionary<ts_Category, CategoryColors>();
        }

        #region Public

        /// <summary>
        /// Alpha values on the 0 to 255 scale; 100 lets more of the background show through than
        /// 170.
        /// </summary>
        public int AlphaMediumTransparency => 170;

        public int AlphaHighTransparency => 100;

        /// <summary>
        /// Checks only the school holiday flag, without the priority of GetColorForDate, so a
        /// Sunday in the school holidays still gets the school holiday color here.
        /// </summary>
        public Color GetSchoolHolidaysColor(DateTime date, Color fallBack, bool print)
        {
            if (ts_evt.BasicCache.GetCalenderDay(date).IsSchoolHolidays)
            {
                return GetSystemColor(print
                                          ? SystemColorType.SchoolHolidaysBackColorPrint
                                          : SystemColorType.SchoolHolidaysBackColor);
            }

            return fallBack;
        }

        /// <summary>
        /// Looks the date up in the shared basic cache and applies the caller's mask, with no
        /// alternate weekday shading.
        /// </summary>
        public Color GetColorForDate(
            DateTime date, Color fallBack, bool print,
            SystemDayBasedColors usedSystemDayBasedColors)
        {
            DayInfo dayInfo = ts_evt.BasicCache.GetCalenderDay(date);
            return GetColorForDate(dayInfo, fallBack, print, usedSystemDayBasedColors);
        }

        /// <summary>
        /// The checks run in a fixed order and the first that matches both the day and the mask
        /// wins: today, public holiday, Sunday, Saturday, school holidays, then Tuesday/Thursday
        /// shading. For example, a Sunday that is also a public holiday gets the holiday color when
        /// both flags are set, and the Sunday color when Holiday is left out of the mask.
        /// </summary>
        public Color GetColorForDate(DayInfo dayInfo, Color fallBack, bool print,
                                     SystemDayBasedColors usedSystemDayBasedColors,
                                     bool useAlternateWeekdayColor = false)
        {
            if (dayInfo.Date == DateTime.Today && usedSystemDayBasedColors.HasFlag(SystemDayBasedColors.Today))
            {
                // When printing, today yields Color.Empty instead of a print color, and so does
                // Saturday below; holidays, Sundays and school holidays have their own print
                // variants.
                return print
                           ? Color.Empty
                           : GetSystemColor(SystemColorType.TodayBackColor);
            }


            if (dayInfo.IsHoliday && usedSystemDayBasedColors.HasFlag(SystemDayBasedColors.Holiday))
            {
                return GetSystemColor(print
                                          ? SystemColorType.HolidayPrint
                                          : SystemColorType.Holiday);
            }

            if (dayInfo.Date.DayOfWeek == DayOfWeek.Sunday && usedSystemDayBasedColors.HasFlag(SystemDayBasedColors.Sunday))
            {
                return GetSystemColor(print
                                          ? SystemColorType.SundayPrint
                                          : SystemColorType.Sunday);
            }


            if (dayInfo.Date.DayOfWeek == DayOfWeek.Saturday &&
                usedSystemDayBasedColors.HasFlag(SystemDayBasedColors.Saturday))
            {
                return print
                           ? Color.Empty
                           : GetSystemColor(SystemColorType.Saturday);
            }


            if (dayInfo.IsSchoolHolidays &&
                usedSystemDayBasedColors.HasFlag(SystemDayBasedColors.SchoolHolidays))
            {
                return GetSystemColor(print
                                          ? SystemColorType.SchoolHolidaysBackColorPrint
                                          : SystemColorType.SchoolHolidaysBackColor);
            }

            if (useAlternateWeekdayColor)
            {
                // Alternate shading ignores print and applies only to Tuesdays and Thursdays that
                // no earlier check has matched.
                if (dayInfo.Date.DayOfWeek.EqualsAny(DayOfWeek.Tuesday, DayOfWeek.Thursday))
                {
                    return GetSystemColor(SystemColorType.AlternateBackColor);
                }
            }


            return fallBack;
        }

        /// <summary>
        /// Passes the bool on with alternate shading off; the next overload differs only in the
        /// date type used for the cache lookup.
        /// </summary>
        public Color GetColorForDate(DateTime date, Color fallBack, bool print, bool noSchoolHolidaysColor= false)
        {
            DayInfo dayInfo = ts_evt.BasicCache.GetCalenderDay(date);
            return GetColorForDate(dayInfo, fallBack, print, noSchoolHolidaysColor, useAlternateWeekdayColor: false);
        }

        public Color GetColorForDate(Date date, Color fallBack, bool print, bool noSchoolHolidaysColor= false)
        {
            DayInfo dayInfo = ts_evt.BasicCache.GetCalenderDay(date);
            return GetColorForDate(dayInfo, fallBack, print, noSchoolHolidaysColor, useAlternateWeekdayColor: false);
        }

        public Color GetColorForDate(DayInfo dayInfo, Color fallBack, bool print, 
                                     bool noSchoolHolidaysColor=false,
                                     bool useAlternateWeekdayColor = false)
        {
            // Turns the bool into a mask: today, holiday, Sunday and Saturday are always set, and
            // school holidays only when noSchoolHolidaysColor is false.
            SystemDayBasedColors usedSystemDayBasedColors = SystemDayBasedColors.Today
                                                            | SystemDayBasedColors.Holiday
                                                            | SystemDayBasedColors.Sunday
                                                            | SystemDayBasedColors.Saturday;
            if (!noSchoolHolidaysColor)
            {
                usedSystemDayBasedColors |= SystemDayBasedColors.SchoolHolidays;
            }
            return GetColorForDate(dayInfo, fallBack, print, usedSystemDayBasedColors, useAlternateWeekdayColor);
        }

        /// <summary>
        /// Returns the first non-empty color pair in this order: the status fore color alone with
        /// an empty back color, the department's colors, the activity type's colors for
        /// performances when forced, the activity's own title colors, the production genre's colors
        /// for performances, the activity type's colors for performances, and otherwise an empty
        /// pair.
        /// </summary>
        public BackAndForeColor GetActivityTitleColors(
            ts_DataActivity activity,
            ActivityColorSource activityColorSource,
            bool forceActivityTypeTitleColorForPerformances,
            ActivityDepartmentInformation departmentInfo)
        {
            // forece use staus forecolor if present
            Color? forceStatusFore =  activity.ActivityStatus.ForeColorColor;
            // A status fore color that is null or ARGB-equal to Color.Empty does not count as
            // present.
            if (forceStatusFore.HasValue && !forceStatusFore.Value.ARGBEquals(Color.Empty))
            {
                return new BackAndForeColor(Color.Empty, forceStatusFore.Value);
            }

            if (departmentInfo != null)
            {
                if (!departmentInfo.Colors.IsEmpty)
                    return departmentInfo.Colors;
            }

            if (forceActivityTypeTitleColorForPerformances && activity.ActivityType.IsPerformance)
            {
                if (!activity.ActivityType.Colors.IsEmpty)
                    return activity.ActivityType.Colors;
            }

            // ActivityAndGenre passes both this check and the genre check below, so the activity's
            // own colors take precedence over the genre's.
            if (activityColorSource.EqualsAny(ActivityColorSource.OnlyActivity,
                                              ActivityColorSource.ActivityAndGenre))
            {
                if (!activity.ColorsTitle.IsEmpty)
                    return activity.ColorsTitle;
            }

            if (activity.ActivityType.IsPerformance && activityColorSource.EqualsAny(ActivityColorSource.OnlyGenre,
                                                                                     ActivityColorSource.ActivityAndGenre))
            {
                if (!activity.Production.Genre.Colors.IsEmpty)
                {
                    return activity.Production.Genre.Colors;
                }
            }

            // Reached for performances when the source excludes the activity and the genre, or
            // when their colors were empty.
            if (activity.ActivityType.IsPerformance)
            {
                if (!activity.ActivityType.Colors.IsEmpty)
                    return activity.ActivityType.Colors;
            }

            return new BackAndForeColor();
        }

        [NotNull]
        public IEnumerable<CategoryColors> GetAllCategoryColors()
        {
            // Enumerates each ts_Category member lazily and sets Category on each result before
            // yielding it.
            foreach (ts_Category categoryValue in Enum.GetValues(typeof(ts_Category)))
            {
                CategoryColors categoryColors = GetCategoryColors(categoryValue);
                categoryColors.Category = categoryValue;
                yield return categoryColors;
            }
        }

        public void SetSystemColor(SystemColorType type, Color color)
        {
            // Persists first, then updates the cache, so the next GetSystemColor returns the new
            // color without reading settings.
            var settingValue = new SerializableColor(color);
            ts_DataSetting_C.SetGlobalSetting(SettingsSectionJalbenoSystemColors, type.ToString(), settingValue);
            m_systemColorsDictionary.AddOrUpdate(type, color, (colorType, currentColor) => color);
        }

        public void SetSystemColorDefault(SystemColorType type)
        {
            // The attribute default is written through SetSystemColor, so it is stored in settings
            // as an explicit value.
            var colorDefault = GetSystemColorDefault(type);
            SetSystemColor(type, colorDefault);
        }

        [NotNull]
        public IList<SystemColor> GetSystemColors()
        {
            // Lists only browsable colors, ordered by the Value of each pair that EnumToList
            // returns, each wrapped in a SystemColor tied to this service.
            return ts_Tools.EnumToList<SystemColorType>()
                           .Where(sc => IsColorBrowsable(sc.Key))
                           .OrderBy(sc => sc.Value)
                           .Select(sc => new SystemColor(sc.Key, this))
                           .ToList();
        }

        [NotNull]
        public IEnumerable<KeyValuePair<SystemColorType, Color>> GetAllSystemColors()
        {
            // Unlike GetSystemColors, this includes non-browsable members. Evaluation is deferred,
            // so each color is resolved and cached only when the sequence is enumerated.
            return Enum.GetValues(typeof(SystemColorType))
                       .Cast<SystemColorType>()
                       .Select(sct=>new {sct, color = GetSystemColor(sct)})
                       .Select(a => new KeyValuePair<SystemColorType, Color>(a.sct, a.color));
        }

        public Color GetSystemColor(SystemColorType type)
        {
            // The factory runs only on a cache miss: a stored color that is not ARGB-equal to
            // Color.Empty wins, otherwise the ColorAttribute default is used and cached without
            // being written to settings. On concurrent first access ConcurrentDictionary may run
            // the factory more than once, but it keeps only one result.
            return m_systemColorsDictionary.GetOrAdd(
                                                     type, colorType =>
                                                           {
                                                               SerializableColor def =
                                                                   ts_DataSetting_C
                                                                       .GetGlobalSetting<SerializableColor>(
                                                                        SettingsSectionJalbenoSystemColors,
                                                                        colorType.ToString());

                                                               if (!def.ARGBEquals(Color.Empty))
                                                               {
                                                                   return def.ToColor();
                                                               }

                                                               return GetSystemColorDefault(colorType);
                                                           });
        }

        public Color GetSystemColorDefault(SystemColorType type)
        {
            // The enum value's name locates its field. A value with no named member, such as an
            // undefined number, has no field and gives Color.Empty, as does a member without
            // ColorAttribute.
            FieldInfo? field = type.GetType().GetField(type.ToString());
            if (field == null)
            {
                return Color.Empty;
            }

            ColorAttribute? attribute = field.GetCustomAttribute<ColorAttribute>(false);

            if (attribute != null)
            {
                return attribute.DefCol;
            }

            return Color.Empty;
        }

        #endregion

        /// <summary>
        /// returns the colors for the specified category
        /// </summary>
        /// <param name="category">the Category</param>
        /// <returns>the colors for the Category</returns>
        [NotNull]
        private CategoryColors GetCategoryColors(ts_Category category)
        {
            // On first request, reads the stored setting under the category's name, or a new
            // CategoryColors when none is stored.
            return m_categoryColorsDictionary.GetOrAdd(
                                                       category, categoryValue =>
                                                                 {
                                                                     var colors =
                                                                         ts_DataSetting_C.GetGlobalSetting(
                                                                         SettingsSectionCategoryColors, Enum.GetName(typeof(ts_Category), categoryValue),
                                                                             new CategoryColors());

                                                                     // For the listed categories, the border and back
                                                                     // colors read from settings are replaced by fixed
                                                                     // pairs; other categories keep what was read. The
                                                                     // fore color is set to black for every category.
                                                                     switch (category)
                                                                     {
                                                                         case ts_Category.Default:
                                                                         case ts_Category.ServiceManagement:
                                                                         case ts_Category.Scheduling:
                                                                             colors.BorderColor = Color.PaleVioletRed;
                                                                             colors.BackColor = Color.BlanchedAlmond;
                                                                             break;
                                                                         case ts_Category.Warehouse:
                                                                             colors.BorderColor = Color.Tomato;
                                                                             colors.BackColor = Color.MistyRose;
                                                                             break;
                                                                         case ts_Category.Costuming:
                                                                         case ts_Category.Reports:
                                                                             colors.BorderColor = Color.Blue;
                                                                             colors.BackColor = Color.PaleTurquoise;
                                                                             break;
                                                                         case ts_Category.ActivitieCalendar:
                                                                             colors.BorderColor = Color.Green;
                                                                             colors.BackColor = Color.LightCyan;
                                                                             break;
                                                                         case ts_Category.Archive:
                                                                             colors.BorderColor = Color.PaleVioletRed;
                                                                             colors.BackColor = Color.Thistle;
                                                                             break;
                                                                     }

                                                                     colors.ForeColor = Color.Black;
                                                                     return colors;
                                                                 });
        }


        /// <summary>
        /// Only an explicit [Browsable(false)] hides a color; a missing field or a missing
        /// attribute counts as browsable.
        /// </summary>
        private bool IsColorBrowsable(SystemColorType type)
        {
            FieldInfo? field = type.GetType().GetField(type.ToString());

            if (field == null)
            {
                return true;
            }

            BrowsableAttribute? attribute = field.GetCustomAttribute<BrowsableAttribute>(false);

            return attribute == null || attribute.Browsable;
        }
    }
}
