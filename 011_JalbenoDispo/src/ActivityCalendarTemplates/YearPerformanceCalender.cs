/*
 * Activity calendar template that configures a landscape plan restricted to the pubPerformance
 * activity type, with small Arial Narrow type and a group header showing the month name of the
 * period start. CreateNewActivityList first applies these plan settings, then adds a narrow day
 * column and a data column with times and production codes through one ActivityListCreator. Both
 * the header and day-column fonts derive from the shared Font6 base.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.ActivityCalendarTemplates
{
    public class YearPerformanceCalender : IActivityCalendarTemplate
    {
        #region FontInfos

        /// <summary>
        /// Base font shared by all instances. The header and day-column fonts are derived from it
        /// through CreateInfo, each with its own size override.
        /// </summary>
        private static readonly FontInfo Font6;

        #endregion

        #region Constructor

        static YearPerformanceCalender()
        {
            Font6 = new FontInfo
            {
                Size = "6"
            };
        }

        #endregion

        #region IActivityCalendarTemplate

        public string Name
        {
            get
            {
                return Properties.Resources.YearPerformanceCalender_Name;
            }
        }

        public string Description
        {
            get { return Properties.Resources.YearPerformanceCalender_Description; }
        }

        public void CreateNewActivityList(ts_DataActivityCalendar plan)
        {
            var creator = new ActivityListCreator();
            SetUpPlan(plan);
            CreateDayColumn(creator, plan);
            // Start and end, both 00:00, become the data column's time-of-day filters. This
            // matches the single midnight-to-next-midnight time band set up in SetUpPlan.
            CreateDataColumn(creator, ts_DateTime.GetTime(0, 0), ts_DateTime.GetTime(0, 0), plan);
        }

        #endregion

        #region Methods

        private void SetUpPlan(ts_DataActivityCalendar plan)
        {
            #region Font

            plan.ActivityCalendarSettings.Font = new FontInfo
            {
                FontFamily = "Arial Narrow",
                Size = "6",
            };
            plan.ActivityCalendarSettings.GroupHeaderFont = new FontInfo
            {
                FontFamily = "Arial Narrow",
                Size = "+2"
            };

            #endregion

            plan.ActivityCalendarSettings.HighlightSundays = true;
            plan.ActivityCalendarSettings.PublicCategoryFont.Capitalized = DefaultBoolean.True;   // auf Grund der Fonts

            #region TableStyles

            plan.ActivityCalendarSettings.TableStyle.TableBorderStyle = TsBorder.TsBorderStyle.Single;
            plan.ActivityCalendarSettings.TableStyle.TableBorderWidth = 0.2;

            plan.ActivityCalendarSettings.TableStyle.CellBorderStyle = TsBorder.TsBorderStyle.Single;
            plan.ActivityCalendarSettings.TableStyle.CellBorderWidth = 0.1;
            #endregion

            // A single band from midnight to the next midnight covers the whole day, so every
            // activity falls into it whatever its start time.
            plan.ActivityCalendarSettings.Times.Add(new MasterPlanTimes
            {
                MinRowHeight = 3,
                TimeTypeStart = MasterPlanTimeType.Clock,
                TimeTypeEnd = MasterPlanTimeType.ClockNextDay,
                TimeStart = ts_DateTime.GetTime(0, 0),
                TimeEnd = ts_DateTime.GetTime(0, 0),
                VerticalAlignment = VAlign.Top
            });
            plan.ActivityCalendarSettings.MinActivityHeight = 2;
            plan.ActivityCalendarSettings.DailyRowsByStartTime = true;
            plan.Field1 = string.Empty;
            plan.ActivityCalendarSettings.UseDefaultFooter = true;
            plan.ActivityCalendarSettings.PageSettings.LandScape = true;
            // Activity colours are driven by activity type, set both through this flag and through
            // the colour mode on the next line.
            plan.ActivityCalendarSettings.UseActivityColorTyp = true;
            plan.ActivityCalendarSettings.Colors = MasterPlanColorSetting.ActivityType;

            #region GroupHeader

            // The header text is a placeholder for the full month name (MMMM) of the period start,
            // in a capitalized font derived from Font6.
            plan.ActivityCalendarSettings.GroupHEader = new System.Collections.Generic.List<GroupHeader>
            {
                new GroupHeader
                {
                    Font = Font6.CreateInfo(new FontInfo
                    {
                        Capitalized = DefaultBoolean.True,
                        Size = "+2"
                    }),
                    Text = "[period.start:MMMM]"
                }
            };

            #endregion

            // Restricts the plan to the pubPerformance activity type node.
            plan.ActivityCalendarSettings.ActivityTypeNodes = new System.Collections.Generic.List<string>
            {
                "pubPerformance"
            };
        }

        /// <summary>
        /// Builds the column that holds each activity's time and production code, with width -15 +
        /// 34, which is 19. The start and end parameters are stored as the column's time-of-day
        /// filters after its content is created.
        /// </summary>
        private void CreateDataColumn(ActivityListCreator creator, System.DateTime start, System.DateTime end, ts_DataPlanLayout plan)
        {
            var parent = creator.CreateColumn(plan, string.Empty, -15 + 34);
            parent.NegateLocationFilter = true;
            parent.UseTextFields = false;
            creator.CreateTimesContent(parent, ts_TimeFormat.TimeOnly);
            // Content is added in order, with the time first and productioncode after it.
            creator.CreateContent(parent, "productioncode", false);
            parent.TimeOfDayStartFilter = start;
            parent.TimeOfDayEndFilter = end;
        }

        /// <summary>
        /// Builds a width-4 day column whose two date contents both read dateinfo.Date. Format dd
        /// gives the two-digit day (e.g. 07) and ddd gives the abbreviated weekday, at sizes 6 and
        /// 5 over the Font6 base.
        /// </summary>
        private static void CreateDayColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var dateColumn = creator.CreateColumn(plan, string.Empty, 4);
            dateColumn.MergeRows = true;
            var date = creator.CreateDateContent(dateColumn, "dd");
            date.ContentPath = "dateinfo.Date";
            date.FontInfo = Font6.CreateInfo(new FontInfo
            {
                Size = "6"
            });
            var day = creator.CreateDateContent(dateColumn, "ddd");
            day.ContentPath = "dateinfo.Date";
            day.FontInfo = Font6.CreateInfo(new FontInfo
            {
                Size = "5"
            });
        }

        #endregion
    }
}
