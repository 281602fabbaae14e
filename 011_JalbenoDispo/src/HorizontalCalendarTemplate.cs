/*
 * Builds a landscape calendar layout with the days running horizontally. CreateNewActivityList
 * first sets the plan's display options, then adds, in this order, a week-number column, a
 * day-of-month column and two data columns that split each day at 14:00. One ActivityListCreator
 * serves all of these column steps. The injected condition serializer is used only by the
 * week-number column, where it stores a condition that hides the week number on every day except
 * Monday.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo
{
    public class HorizontalCalendarTemplate : IActivityCalendarTemplate
    {
        private readonly IConverterConditionSerializerService m_converterConditionSerializerService;

        public HorizontalCalendarTemplate(IConverterConditionSerializerService converterConditionSerializerService)
        {
            m_converterConditionSerializerService = converterConditionSerializerService;
        }

        public string Name => Resources.HorizontalCalendarTemplate_Name;
        public string Description => Resources.HorizontalCalendarTemplate_Description;

        public void CreateNewActivityList(ts_DataActivityCalendar plan)
        {
            var ts_DataPlanColumnCreator = new ActivityListCreator();
            SetUpPlan(plan);
            CreateWeekNumberColumn(ts_DataPlanColumnCreator, plan);
            CreateDayColumn(ts_DataPlanColumnCreator, plan);
            // The two data columns have identical contents and differ only in their time-of-day
            // window. The first runs from 0:00 to 14:00 and the second from 14:00 to 0:00.
            CreateDataColumn(ts_DataPlanColumnCreator, ts_DateTime.GetTime(0, 0), ts_DateTime.GetTime(14, 0), plan);
            CreateDataColumn(ts_DataPlanColumnCreator, ts_DateTime.GetTime(14, 0), ts_DateTime.GetTime(0, 0), plan);
        }

        /// <summary>
        /// Sets layout options on the plan's ActivityCalendarSettings: weeks start on their first
        /// day, Sundays are highlighted, the table has no outer border but solid 0.1 cell borders,
        /// days are laid out horizontally with daily rows by start time, the default footer is used
        /// and pages are landscape. Times.Add appends an entry, so calling this twice on one plan
        /// leaves two MasterPlanTimes entries.
        /// </summary>
        private void SetUpPlan(ts_DataActivityCalendar plan)
        {
            plan.ActivityCalendarSettings.StartWithFirstDayOfWeek = true;
            plan.ActivityCalendarSettings.HighlightSundays = true;
            plan.ActivityCalendarSettings.PublicCategoryFont.Capitalized = DefaultBoolean.True;
            plan.ActivityCalendarSettings.TableStyle.TableBorderStyle = TsBorder.TsBorderStyle.None;
            plan.ActivityCalendarSettings.TableStyle.CellBorderStyle = TsBorder.TsBorderStyle.Solid;
            plan.ActivityCalendarSettings.TableStyle.CellBorderWidth = 0.1;
            plan.ActivityCalendarSettings.Times.Add(new MasterPlanTimes
                                                    {
                                                        MinRowHeight = 10.0,
                                                        TimeTypeStart = MasterPlanTimeType.Fixed,
                                                        TimeTypeEnd = MasterPlanTimeType.ByChilds,
                                                        VerticalAlignment = VAlign.Top

                                                    });
            plan.ActivityCalendarSettings.MinActivityHeight = 4;
            plan.ActivityCalendarSettings.DailyRowsByStartTime = true;
            plan.ActivityCalendarSettings.DisplayDaysHorizontal = true;
            plan.ActivityCalendarSettings.NoHeaderBoarder = true;
            plan.Field1 = Resources.HorizontalCalendarTemplate_SetUpPlan_Field1Text;
            plan.ActivityCalendarSettings.UseDefaultFooter = true;
            plan.ActivityCalendarSettings.PageSettings.LandScape = true;
        }

        private static void CreateDataColumn(ActivityListCreator creator, DateTime start, DateTime end,
                                             ts_DataPlanLayout plan)
        {
            // Each data column has its location filter negated and gets three contents, added in
            // the order typeshort, productioncode, productionno.
            var ts_DataPlanColumn = creator.CreateColumn(plan, string.Empty, 10);
            ts_DataPlanColumn.NegateLocationFilter = true;
            creator.CreateContent(ts_DataPlanColumn, "typeshort");
            creator.CreateContent(ts_DataPlanColumn, "productioncode");
            creator.CreateContent(ts_DataPlanColumn, "productionno");

            // The time-of-day window is set after the contents are added. Its start and end values
            // come from CreateNewActivityList.
            ts_DataPlanColumn.TimeOfDayStartFilter = start;
            ts_DataPlanColumn.TimeOfDayEndFilter = end;
        }

        private static void CreateDayColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var ts_DataPlanColumn = creator.CreateColumn(plan, string.Empty, 4);
            ts_DataPlanColumn.VerticalAlign = VAlign.Center;
            ts_DataPlanColumn.NoBorders = true;
            ts_DataPlanColumn.MergeRows = true;

            // "%d" is the .NET custom format for the day of the month on its own (1 to 31), and
            // the date is read from dateinfo.Date.
            var c = creator.CreateDateContent(ts_DataPlanColumn, "%d");
            c.ContentPath = "dateinfo.Date";
        }

        private void CreateWeekNumberColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            // The header is a placeholder that formats period.start with MMMM, the .NET pattern
            // for the full month name.
            var ts_DataPlanColumn = creator.CreateColumn(plan, "[period.start:MMMM]", 15);
            ts_DataPlanColumn.VerticalAlign = VAlign.Center;
            ts_DataPlanColumn.NoBorders = true;
            ts_DataPlanColumn.MergeRows = true;

            // CWNO is passed as the date format, and the value is read from dateinfo.date.
            var c = creator.CreateDateContent(ts_DataPlanColumn, "CWNO");
            c.ContentPath = "dateinfo.date";

            // Hide is set on a condition that matches Tuesday through Sunday, so the week number
            // stays visible only on Monday rows.
            var mpdTimeCondition = new MasterPlanDataDateTimeCondition {Hide = true};
            mpdTimeCondition.TypedRule.DaysOfWeek.AddRange(new[]
                                                     {
                                                         DayOfWeek.Tuesday,
                                                         DayOfWeek.Wednesday,
                                                         DayOfWeek.Thursday,
                                                         DayOfWeek.Friday,
                                                         DayOfWeek.Saturday,
                                                         DayOfWeek.Sunday,
                                                     });

            var conditions = new List<ICondition>
                             {
                                 mpdTimeCondition
                             };

            // The condition list is stored on the content as a settings string, produced by the
            // injected serializer and keyed by the MasterPlanDataDateTimeCondition type.
            c.Condition = m_converterConditionSerializerService.GetSettingsString(conditions, typeof(MasterPlanDataDateTimeCondition));
        }
    }
}
