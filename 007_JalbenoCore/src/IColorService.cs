/*
 * Declares color lookup and storage: date-based colors with school-holiday and print variants,
 * activity-type and activity-title colors, editable system colors with defaults, and per-category
 * colors. Date lookups take a fallBack color, and their overloads accept DateTime, Date or
 * DayInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core {
	public interface IColorService {
		int AlphaMediumTransparency { get; }
		int AlphaHighTransparency { get; }
		Color GetSchoolHolidaysColor(DateTime date, Color fallBack, bool print);

		/// <summary>
		/// These two overloads take a SystemDayBasedColors value, where the overloads below take
		/// the optional noSchoolHolidaysColor flag instead.
		/// </summary>
		Color GetColorForDate(System.DateTime date, System.Drawing.Color fallBack, bool print, SystemDayBasedColors usedSystemDayBasedColors);
		Color GetColorForDate(DayInfo dayInfo, Color fallBack, bool print, SystemDayBasedColors usedSystemDayBasedColors, bool useAlternateWeekdayColor = false);

		Color GetColorForDate(DateTime date, Color fallBack, bool print, bool noSchoolHolidaysColor = false);
		Color GetColorForDate(Date date, Color fallBack, bool print, bool noSchoolHolidaysColor = false);
		Color GetColorForDate(DayInfo dayInfo, Color fallBack, bool print, bool noSchoolHolidaysColor = false, bool useAlternateWeekdayColor = false);

		BackAndForeColor GetActivityColors(ts_DataActivityType actTyp);
		Color GetActivityBackColor(ts_DataActivityType actTyp);
		Color GetActivityForeColor(ts_DataActivityType actTyp);
		Color GetActivityBorderColor(ts_DataActivityType actTyp);

		/// <summary>
		/// activity must not be null, but departmentInfo may be; the result holds both a back color
		/// and a fore color.
		/// </summary>
		BackAndForeColor GetActivityTitleColors([NotNull] ts_DataActivity activity, ActivityColorSource activityColorSource, bool forceActivityTypeTitleColorForPerformances, [CanBeNull] ActivityDepartmentInformation departmentInfo);

		Color GetSystemColor(SystemColorType type);
		Color GetSystemColorDefault(SystemColorType type);
		IEnumerable<CategoryColors> GetAllCategoryColors();
		/// <summary>
		/// Three overloads save one CategoryColors, an IEnumerable of them, or a
		/// CollectionWithFunctions of them.
		/// </summary>
		void SaveCategoryColors(CategoryColors cc);
		void SaveCategoryColors(IEnumerable<CategoryColors> ccs);
		void SaveCategoryColors(CollectionWithFunctions<CategoryColors> ccs);
		void SetSystemColor(SystemColorType type, Color color);
		void SetSystemColorDefault(SystemColorType type);
		IList<SystemColor> GetSystemColors();
		IEnumerable<KeyValuePair<SystemColorType, Color>> GetAllSystemColors();
	}
}
