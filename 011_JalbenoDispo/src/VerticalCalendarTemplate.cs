/*
 * Builds the layout of a vertical activity calendar by changing a plan in place.
 * CreateNewActivityList first writes the fixed page, table, time and header settings, then adds a
 * day column and a data column through one ActivityListCreator. The static bold font is the base
 * for every font set here. The injected serializer is used only to turn the week-number display
 * rules into the data column's condition string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo
{
    public class VerticalCalendarTemplate : IActivityCalendarTemplate
    {
        #region fields

        /// <summary>
        /// Turns the week-number condition objects into the settings string stored on the data
        /// column.
        /// </summary>
        private readonly IConverterConditionSerializerService m_converterConditionSerializerService;

        /// <summary>
        /// Shared base font: CreateInfo gets overrides from it for the header and day fonts, and
        /// the week number uses it directly.
        /// </summary>
        private static readonly FontInfo FontBold32 = new FontInfo
        {
            Bold = DefaultBoolean.True,
            Size = @"32",
        };

        #endregion fields

        public VerticalCalendarTemplate(IConverterConditionSerializerService converterConditionSerializerService)
        {
            m_converterConditionSerializerService = converterConditionSerializerService;
        }

        #region IActivityCalendarTemplate Members

        public string Name
        {
            get { return Resources.VerticalCalendarTemplate_Name; }
        }

        public string Description
        {
            get { return Resources.VerticalCalendarTemplate_Description; }
        }

        /// <summary>
        /// Both filter bounds are 00:00, the same value used for the single time slot added in
        /// SetUpPlan.
        /// </summary>
        public void CreateNewActivityList(ts_DataActivityCalendar plan)
        {

            ActivityListCreator creator = new ActivityListCreator();

            SetUpPlan(plan);

            CreateDayColumn(creator, plan);
            CreateDataColumn(creator, ts_DateTime.GetTime(0, 0), ts_DateTime.GetTime(0, 0), plan);
        }

        #endregion IActivityCalendarTemplate Members

        /// <summary>
        /// Plain settings are overwritten, but Times is appended to, so a second call on the same
        /// plan adds a second slot with the same values.
        /// </summary>
        private void SetUpPlan(ts_DataActivityCalendar plan)
        {
            plan.ActivityCalendarSettings.HighlightSundays = true;
            plan.ActivityCalendarSettings.PublicCategoryFont.Capitalized = DefaultBoolean.True;
            plan.ActivityCalendarSettings.TableStyle.TableBorderStyle = TsBorder.TsBorderStyle.Single;
            plan.ActivityCalendarSettings.TableStyle.TableBorderWidth = 0.2;
            plan.ActivityCalendarSettings.TableStyle.CellBorderStyle = TsBorder.TsBorderStyle.Single;
            plan.ActivityCalendarSettings.TableStyle.CellBorderWidth = 0.1;
            plan.ActivityCalendarSettings.Times.Add(new MasterPlanTimes
            {
                MinRowHeight = 16,
                TimeTypeStart = MasterPlanTimeType.AktivityStart,
                TimeTypeEnd = MasterPlanTimeType.AktivityEnd,
                TimeStart = ts_DateTime.GetTime(0, 0),
                TimeEnd = ts_DateTime.GetTime(0, 0),
                VerticalAlignment = VAlign.Top,
            });
            plan.ActivityCalendarSettings.MinActivityHeight = 5;
            plan.ActivityCalendarSettings.DailyRowsByStartTime = true;

            plan.Field1 = Resources.HorizontalCalendarTemplate_SetUpPlan_Field1Text;
            plan.ActivityCalendarSettings.UseDefaultFooter = true;
            plan.ActivityCalendarSettings.PageSettings.LandScape = true;
            plan.ActivityCalendarSettings.UseActivityColorTyp = true;
            plan.ActivityCalendarSettings.Colors = MasterPlanColorSetting.ColorTable;

            // Replaces any existing group headers with one header that uses the bold base font
            // plus capitalization.
            plan.ActivityCalendarSettings.GroupHEader =
            [
                new GroupHeader
                {
                    Font = FontBold32.CreateInfo(new FontInfo {Capitalized = DefaultBoolean.True}),
                    Text = @"[period.start:MMMM]",
                },
            ];


        }

        /// <summary>
        /// Content is added in this order: times without seconds, title, status name, scheduled
        /// days, then the week number; the column width is 30.
        /// </summary>
        private void CreateDataColumn(ActivityListCreator creator, System.DateTime start, System.DateTime end, ts_DataPlanLayout plan)
        {

            var col = creator.CreateColumn(plan, string.Empty, 30);
            col.NegateLocationFilter = true;
            col.UseTextFields = true;
            creator.CreateTimesContent(col, ts_TimeFormat.ShortWithoutSeconds);
            creator.CreateContent(col, @"Title");
            creator.CreateContent(col, @"persstatus.statusname");
            creator.CreateContent(col, @"persstatus.scheduledDays");
            CreateWeekNumberContent(creator, col);

            // The time-of-day filters are set only after all content has been added to the column.
            col.TimeOfDayStartFilter = start; // start filter for time of day.
            col.TimeOfDayEndFilter = end; // end filter for time of day
        }

        /// <summary>
        /// Day column of width 16 with merged rows, showing the day number at size 22 above the
        /// short weekday name at size 16, both read from dateinfo.Date.
        /// </summary>
        private static void CreateDayColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var dayColumn = creator.CreateColumn(plan, string.Empty, 16);
            dayColumn.MergeRows = true;
                                    
            var dayem = creator.CreateDateContent(dayColumn, "dd");
            dayem.ContentPath = "dateinfo.Date";
                        dayem.FontInfo = FontBold32.CreateInfo(new FontInfo {Size = @"22"});
            var dayem2 = creator.CreateDateContent(dayColumn, "ddd");
            dayem2.ContentPath = "dateinfo.Date";
                        dayem2.FontInfo = FontBold32.CreateInfo(new FontInfo { Size = @"16" });

        }

        /// <summary>
        /// Right-aligned bold week number, with two date rules serialized onto the column.
        /// </summary>
        private void CreateWeekNumberContent(ActivityListCreator creator, ts_DataPlanColumn col)
        {
            var content = creator.CreateDateContent(col, @"CWNO");
            content.ContentPath = "dateinfo.date";
            content.HorizontalAlignment = HAlign.Right;
            content.FontInfo = FontBold32;

            // Hides the content on Tuesday through Sunday, so Monday is the only day it does not
            // cover.
            var condition = new MasterPlanDataDateTimeCondition {Hide = true};
            condition.TypedRule.DaysOfWeek.AddRange(new[] { System.DayOfWeek.Tuesday, System.DayOfWeek.Wednesday, System.DayOfWeek.Thursday, System.DayOfWeek.Friday, System.DayOfWeek.Saturday, System.DayOfWeek.Sunday });

            // Covers every weekday value from EnumToList and sets a light gray text color; a
            // Monday row matches only this rule.
            var condition1 = new MasterPlanDataDateTimeCondition { ForeColor = Color.LightGray, UseForeColor = true };
            condition1.TypedRule.DaysOfWeek.AddRange(ts_Tools.EnumToList<System.DayOfWeek>().Select(e => e.Key));

            var conditions = new List<ICondition>
            {
                condition,
                condition1
            };

            // The column keeps the serialized string, with the condition type passed in, rather
            // than the condition objects themselves.
            col.Condition = m_converterConditionSerializerService.GetSettingsString(conditions, typeof(MasterPlanDataDateTimeCondition));
        }
    }
}
