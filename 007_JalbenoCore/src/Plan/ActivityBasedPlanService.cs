/*
 * Provides helper operations for activity-based plan layouts, each working on its own with only
 * read access to the three injected services. GetCondition turns a content's serialized condition
 * into condition objects; the converter picks the condition type and m_ccss deserializes the
 * string. Other methods copy column contents, build a column header from its stages and give new
 * columns or contents sort values in steps of 5. The rest compute the free page width in
 * millimetres, load the schedule layouts of fixed layout types from the current connection, and
 * work out a default schedule period from a start date and a period count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Logging;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Plan
{
    /// <summary>
    /// Class ActivityBasedPlanService.
    /// </summary>
    /// <seealso cref="IActivityBasedPlanService" />
    [UsedImplicitly]
    public partial class ActivityBasedPlanService : IActivityBasedPlanService
    {
        /// <summary>
        /// The CCS
        /// </summary>
        [NotNull]
        private readonly IConverterConditionSerializerService m_ccss;

        /// <summary>
        /// The m_plan permissions settings service
        /// </summary>
        [NotNull]
        private readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;

        /// <summary>
        /// The logger
        /// </summary>
        [NotNull]
        private readonly ILog m_logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityBasedPlanService" /> class.
        /// </summary>
        /// <param name="ccss">The CCS.</param>
        /// <param name="planPermissionsSettingsService">The plan permissions settings service.</param>
        /// <param name="logger">The logger.</param>
        public ActivityBasedPlanService([NotNull] IConverterConditionSerializerService ccss, [NotNull] IPlanPermissionsSettingsService planPermissionsSettingsService, [NotNull] ILog logger)
        {
            // The constructor stores the dependencies without checking them; the NotNull
            // attributes only document the expectation.
            m_ccss = ccss;
            m_planPermissionsSettingsService = planPermissionsSettingsService;
            m_logger = logger;
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <param name="planLayout">The plan layout.</param>
        /// <param name="converter"> </param>
        /// <returns>List&lt;Framework.Conditions.ICondition&gt;.</returns>
        [NotNull]
        public List<Framework.Conditions.ICondition> GetCondition([NotNull] ts_DataPlanColumnContent planLayout, [NotNull] IConverter converter)
        {
            // Any missing input returns an empty list rather than null, so callers can always
            // iterate the result: a null layout, a null content path, or a null or zero-length
            // condition string.
            if (planLayout == null || planLayout.ContentPath == null || planLayout.Condition == null || planLayout.Condition.Length == 0)
            {
                return new List<Framework.Conditions.ICondition>();
            }
            // The converter maps the content path to the condition type used for deserializing; a
            // path with no known type also gives an empty list.
            var type = converter.GetConditionType(planLayout.ContentPath);
            if (type == null)
            {
                return  new List<Framework.Conditions.ICondition>();
            }
            // The serializer builds the condition list from the stored string, interpreting it as
            // the type resolved above.
            return m_ccss.GetSettingsObject(planLayout.Condition, type);
        }

        /// <summary>
        /// Copies the column contents.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="footer">if set to <c>true</c> [footer].</param>
        /// <returns>IEnumerable&lt;ts_DataPlanColumnContent&gt;.</returns>
        [NotNull]
        public IEnumerable<ts_DataPlanColumnContent> CopyColumnContents([NotNull] ts_DataPlanColumn source, bool footer)
        {
            // The footer flag picks which list is copied, Footer or Layout, never both; items keep
            // their source order, and an empty source list gives an empty result.
            var plancontents = new List<ts_DataPlanColumnContent>();
            if (!footer)
            {
                foreach (var c in source.Layout)
                {
                    plancontents.Add(CopyPlanColumnContent(c));
                }
            }
            else
            {
                foreach (var c in source.Footer)
                {
                    plancontents.Add(CopyPlanColumnContent(c));
                }
            }
            return plancontents;
        }

        /// <summary>
        /// Generates the header by stages.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>System.String.</returns>
        [NotNull]
        public string GenerateHeaderByStages([NotNull] ts_DataPlanColumn column)
        {
            var result = new StringBuilder();

            // When the location filter is negated, the prefix is appended first, so a null stage
            // list still yields the prefix alone.
            if (column.NegateLocationFilter)
            {
                result.Append(Resources.PlanService_GenerateHeaderByStages_AllStagesExceptHeaderPrefix);
            }

            // A null stage list gives either the prefix or an empty string.
            if (column.Stages == null)
            {
                return result.ToString();
            }

            // Only a non-negated filter with more than six stages suppresses the header entirely;
            // seven stages give an empty string, while a negated filter lists every stage after
            // the prefix.
            if (!column.NegateLocationFilter && column.Stages.Count > 6)
            {
                return string.Empty;
            }

            // Three or more stages are joined by their ShortName to keep the header compact; one
            // or two stages use the full Name.
            if (column.Stages.Count > 2)
            {
                result.Append(column.Stages.JoinToString(" / ", true, a => a.ShortName));
            }
            else
            {
                result.Append(column.Stages.JoinToString(" / ", true, a => a.Name));
            }

            return result.ToString();
        }

        /// <summary>
        /// Initializes the new plan column.
        /// </summary>
        /// <param name="newCol">The new col.</param>
        /// <param name="plan">The plan.</param>
        public void InitializeNewPlanColumn([NotNull] ts_DataPlanColumn newCol, [NotNull] ts_DataActivityBasedPlanBase plan)
        {
            // New columns go after the highest existing Sort, leaving gaps of 5 for later
            // insertion; with sorts 5, 10 and 20 the new column gets 25, and an empty plan starts
            // at 5.
            if (plan.PlanCols.Count > 0)
            {
                newCol.Sort = plan.PlanCols.Max(p => p.Sort) + 5;
            }
            else
            {
                newCol.Sort = 5;
            }
        }

        /// <summary>
        /// Initializes the new plan content.
        /// </summary>
        /// <param name="newContent">The new content.</param>
        /// <param name="column"> </param>
        public void InitializeNewPlanContent([NotNull] ts_DataPlanColumnContent newContent, [NotNull] ts_DataPlanColumn column)
        {
            // Layout and footer contents keep separate sort sequences, chosen by the content's own
            // IsFooter flag, not by any argument.
            if (!newContent.Settings.IsFooter && column.Layout.Count > 0)
            {
                newContent.Sort = column.Layout.Max(a => a.Sort) + 5;
            }
            else if (newContent.Settings.IsFooter && column.Footer.Count > 0)
            {
                newContent.Sort = column.Footer.Max(a => a.Sort) + 5;
            }
            else
            {
                newContent.Sort = 5;
            }
        }

        /// <summary>
        /// Berechnet, wieviel mm Platz bleiben, wenn man die spalten abzieht
        /// </summary>
        /// <param name="plan"> </param>
        /// <param name="getColumnsFunc"> </param>
        /// <returns>Freier Platz in mm</returns>
        public double CalculateFreePageSpace([NotNull] ts_DataActivityBasedPlanBase plan, [CanBeNull] System.Func<ts_DataPlanLayout, List<ts_DataPlanColumn>> getColumnsFunc = null)
        {
            var pSettings = plan.PlanSettings.PageSettings;

            var paperSizeSettings = pSettings.PaperKind;
            // The paper dimensions come in hundredths of an inch, hence the division by 100 before
            // converting to millimetres.
            var paperSize = ts_Convert.GetPaperSizeByPaperKind(paperSizeSettings);

            // A named paper kind that resolves to Custom is only logged; the calculation still
            // proceeds with the dimensions returned.
            if (paperSizeSettings != System.Drawing.Printing.PaperKind.Custom && paperSize.Kind == System.Drawing.Printing.PaperKind.Custom)
            {
                m_logger.Warn(m => m("paper kind {0} was resolved as custom paper with width {1} and height {2}", paperSizeSettings, paperSize.Width, paperSize.Height));
            }

            double sitePaperSize;
            double margins;
            // In landscape the usable width runs along the paper height, so top and bottom margins
            // are subtracted; in portrait it is the width minus left and right margins. For
            // example, a width of 827 is 8.27 inches, about 210 mm, and margins of 10 and 10 leave
            // 190.
            if (pSettings.LandScape)
            {
                sitePaperSize = ts_Convert.InchToMillimeters(paperSize.Height / 100D);
                margins = pSettings.Margins.Bottom + pSettings.Margins.Top;
            }
            else
            {
                sitePaperSize = ts_Convert.InchToMillimeters(paperSize.Width / 100D);
                margins = pSettings.Margins.Left + pSettings.Margins.Right;
            }

            // The margins are subtracted without any unit conversion.
            sitePaperSize -= margins;

            // A caller can supply its own column selection; without one, all plan columns count.
            var columns = getColumnsFunc == null ? plan.PlanCols.ToList() : getColumnsFunc(plan);

            var nonFreeSpace = columns.Sum(c => c.ColumnWidth);

            // The result is rounded to whole millimetres and turns negative when the columns are
            // wider than the page. With 190 mm usable and columns of 60 and 70, the result is 60.
            return System.Math.Round(sitePaperSize - nonFreeSpace, 0);
        }

        /// <summary>
        /// Alle Dienstpläne wie Kostüm, Requsiten, Tagesliste, Rollenliste, Kleine Produktdaten-Planung holen
        /// </summary>
        /// <returns>IEnumerable&lt;ts_DataActivityBasedPlanBase&gt;.</returns>
        [NotNull]
        public IEnumerable<ts_DataActivityBasedPlanBase> GetSchedules()
        {
            // Five layout types are loaded from the current connection.
            var planLayoutTypes = new List<ts_DataPlanLayout.PlanLayoutType>
                                      {
                                          ts_DataPlanLayout.PlanLayoutType.Cast,
                                          ts_DataPlanLayout.PlanLayoutType.DayProgram,
                                          ts_DataPlanLayout.PlanLayoutType.RolePlan,
                                          ts_DataPlanLayout.PlanLayoutType.Props,
                                          ts_DataPlanLayout.PlanLayoutType.ShortProgramList
                                      };
            // Cast converts each loaded layout to the activity-based base type lazily, so an
            // element of another type fails only when enumerated.
            return new ts_DataPlanLayout_C(ts_evt.aktConnection, planLayoutTypes).Cast<ts_DataActivityBasedPlanBase>();
        }

        /// <summary>
        /// Gets the schedules with dayily.
        /// </summary>
        /// <returns>IEnumerable&lt;ts_DataPlanLayout&gt;.</returns>
        public IEnumerable<ts_DataPlanLayout> GetSchedulesWithDayily()
        {
            // Same selection as GetSchedules plus DailyNotesBySeason, returned as plain plan
            // layouts.
            var planLayoutTypes = new List<ts_DataPlanLayout.PlanLayoutType>
                                      {
                                          ts_DataPlanLayout.PlanLayoutType.Cast,
                                          ts_DataPlanLayout.PlanLayoutType.DayProgram,
                                          ts_DataPlanLayout.PlanLayoutType.RolePlan,
                                          ts_DataPlanLayout.PlanLayoutType.Props,
                                          ts_DataPlanLayout.PlanLayoutType.ShortProgramList,
                                          ts_DataPlanLayout.PlanLayoutType.DailyNotesBySeason
                                      };
            return new ts_DataPlanLayout_C(ts_evt.aktConnection, planLayoutTypes).Cast<ts_DataPlanLayout>();
        }

        /// <summary>
        /// Gets the default from and to.
        /// </summary>
        /// <param name="periodType">Type of the period.</param>
        /// <param name="start">The start.</param>
        /// <param name="periodCount"> </param>
        /// <returns>Zeitraum.</returns>
        public Zeitraum GetDefaultSchedulePeriod(SchedulePeriodType periodType, DateTime start, int periodCount)
        {
            // periodCount includes the period that contains start, so periodToAdd is the number of
            // extra periods; zero or a negative count returns the base period.
            int periodToAdd = periodCount - 1;
            if (periodToAdd < 0)
            {
                return ts_DateTime.BaseDatePeriod;
            }
            switch (periodType)
            {
                // This type has no computed range and falls through to the base period.
                case SchedulePeriodType.Unterlimitiert:
                    break;
                case SchedulePeriodType.CalendarWeek:
                    // The range starts at the beginning of the week containing start and extends 7
                    // days per extra period; a count of 3 adds 14 days to the week's end.
                    var week = start.GetYearWeek().Period;
                    return new Zeitraum(week.Start, week.End.AddDays((7 * periodToAdd)));
                case SchedulePeriodType.Month:
                    // The range starts at the first month's beginning and ends at the end of the
                    // month reached after adding periodToAdd months to start.
                    var month = start.GetYearMonth().GetZeitraum();
                    return new Zeitraum(month.Start, start.AddMonths(periodToAdd).GetYearMonth().GetZeitraum().End);
                case SchedulePeriodType.Year:
                    // The range covers whole calendar years; a count of 2 ends on 31 December of
                    // the following year.
                    return new Zeitraum(new DateTime(start.Year, 1, 1), new DateTime(start.Year, 12, 31).AddYears(periodToAdd));
                case SchedulePeriodType.Season:
                    // Season uses the current user's season containing start and ignores the
                    // count; if none is found, the base period is returned.
                    var season = ts_DataSeason_C.GetSeasonOfCurrentUserFromDate(start);
                    if (season != null)
                    {
                        return season.Period;
                    }
                    break;
                case SchedulePeriodType.Day:
                    // A count of 1 gives a single-day range from start to start.
                    return new Zeitraum(start, start.AddDays(periodToAdd));
                default:
                    // Enum values not handled above are rejected.
                    throw new System.ArgumentOutOfRangeException("periodType");
            }
            return ts_DateTime.BaseDatePeriod;
        }
    }
}
