/*
 * Fills a new activity calendar plan with a fixed horizontal layout. SetUpPlan sets display,
 * border, row, footer and landscape options. Four columns are then added through one
 * ActivityListCreator: a week-number column, a day column and two data columns that split each day
 * at 14:00. The injected condition serializer is used only to turn the week-number column's hide
 * condition into a settings string.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.ActivityCalendarTemplates
{
    public class HorizontalCalendarTemplate : IActivityCalendarTemplate
    {
        private readonly IConverterConditionSerializerService m_converterConditionSerializerService;


        public HorizontalCalendarTemplate(IConverterConditionSerializerService converterConditionSerializerService)
        {
            m_converterConditionSerializerService = converterConditionSerializerService;
        }

        public string Name
        {
            get { return Resources.HorizontalCalendarTemplate_Name; }
        }

        public string Description
        {
            get { return Resources.HorizontalCalendarTemplate_Description; }
        }

        /// <summary>
        /// plan and its ActivityCalendarSettings must be non-null, since both are dereferenced
        /// without checks.
        /// </summary>
        public void CreateNewActivityList(ts_DataActivityCalendar plan)
        {
            var creator = new ActivityListCreator();
            SetUpPlan(plan);
            CreateWeekNumberColumn(creator, plan);
            CreateDayColumn(creator, plan);
            // The second call's end of 0:00 lies before its 14:00 start, so together the two data
            // columns split the day at 14:00.
            CreateDataColumn(creator, ts_DateTime.GetTime(0, 0), ts_DateTime.GetTime(14, 0), plan);
            CreateDataColumn(creator, ts_DateTime.GetTime(14, 0), ts_DateTime.GetTime(0, 0), plan);
        }

        private void SetUpPlan(ts_DataActivityCalendar plan)
        {
            plan.ActivityCalendarSettings.StartWithFirstDayOfWeek = true;
            plan.ActivityCalendarSettings.HighlightSundays = true;
            plan.ActivityCalendarSettings.PublicCategoryFont.Capitalized = DefaultBoolean.True;
            plan.ActivityCalendarSettings.TableStyle.TableBorderStyle = Framework.Document.TsBorder.TsBorderStyle.None;
            plan.ActivityCalendarSettings.TableStyle.CellBorderStyle = Framework.Document.TsBorder.TsBorderStyle.Line;
            plan.ActivityCalendarSettings.TableStyle.CellBorderWidth = 0.1;

            // Times.Add appends, so each call adds one more MasterPlanTimes entry to whatever the
            // plan already holds.
            plan.ActivityCalendarSettings.Times.Add(new MasterPlanTimes
            {
                MinRowHeight = 10,
                TimeTypeStart = MasterPlanTimeType.TypeStart,
                TimeTypeEnd = MasterPlanTimeType.TypeEnd,
                VerticalAlignment = VAlign.Top
            });
            plan.ActivityCalendarSettings.MinActivityHeight = 4;
            plan.ActivityCalendarSettings.DailyRowsByStartTime = true;
            plan.ActivityCalendarSettings.DisplayDaysHorizontal = true;
            plan.ActivityCalendarSettings.NoHeaderBoarder = true;
            // Field1 is set on the plan itself, not on ActivityCalendarSettings, and gets a
            // localized resource text.
            plan.Field1 = Resources.HorizontalCalendarTemplate_SetUpPlan_Field1Text;
            plan.ActivityCalendarSettings.UseDefaultFooter = true;
            plan.ActivityCalendarSettings.PageSettings.LandScape = true;
        }

        private static void CreateDataColumn(ActivityListCreator creator, DateTime start, DateTime end, ts_DataPlanLayout plan)
        {
            // Both data columns get an empty header and the same content keys (typeshort,
            // productioncode, productionno); they differ only in their time-of-day filters.
            var column = creator.CreateColumn(plan, string.Empty, 10);
            column.NegateLocationFilter = true;
            creator.CreateContent(column, "typeshort", false);
            creator.CreateContent(column, "productioncode", false);
            creator.CreateContent(column, "productionno", false);

            column.TimeOfDayStartFilter = start;
            column.TimeOfDayEndFilter = end;
        }
        private static void CreateDayColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var dayColumn = creator.CreateColumn(plan, string.Empty, 4);
            dayColumn.VerticalAlign = VAlign.Center;
            dayColumn.NoBorders = true;
            dayColumn.MergeRows = true;

            var daycontent = creator.CreateDateContent(dayColumn, "%d");
            daycontent.ContentPath = "dateinfo.Date";
        }

        private void CreateWeekNumberColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            // Unlike the other columns, this one passes a non-empty second argument: a bracketed
            // period.start pattern with MMMM.
            var weekNumberColumn = creator.CreateColumn(plan, "[period.start:MMMM]", 15);
            weekNumberColumn.VerticalAlign = VAlign.Center;
            weekNumberColumn.NoBorders = true;
            weekNumberColumn.MergeRows = true;

            var content = creator.CreateDateContent(weekNumberColumn, "CWNO");
            content.ContentPath = "dateinfo.date";
            var condition =
                  new MasterPlanDataDateTimeCondition { Hide = true };
            // The rule names six days, every day except Monday, and the condition carries Hide =
            // true.
            condition.TypedRule.DaysOfWeek.AddRange(new[] { DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday });

            var collection = new List<Jalbeno.Framework.Conditions.ICondition> { condition };

            // The condition is stored on the content as a serialized settings string, with
            // MasterPlanDataDateTimeCondition passed as the type for the collection.
            content.Condition = m_converterConditionSerializerService.GetSettingsString(collection, typeof(MasterPlanDataDateTimeCondition));
        }
    }
}
