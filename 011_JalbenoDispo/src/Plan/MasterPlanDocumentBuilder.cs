/*
 * Turns appointments, person statuses, calendar entries, travel steps and production casts into
 * document tables for a day-based plan: one table per group of days, with one row per configured
 * time slot for each day and one column per plan column. CreateTables drives the flow.
 * CreatePeriodsDictionary builds a period for each day and assigns appointments to it,
 * CreateGroups splits those days by month, week, day or not at all, and CreateDay and FillRow then
 * fill the cells through converters and the plan generator service. FillRow reuses one mutable
 * MasterPlanDataModel per day, so each cell overwrites its fields before FillCell reads them. An
 * activity counter kept in a field runs across days and is reset per group and on Mondays. Every
 * step checks m_cancel and returns an empty result once it is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Builds master plan output on top of the day-based activity plan builder, supplying the
    /// period, grouping, table and cell logic.
    /// </summary>
    [UsedImplicitly]
    public class MasterPlanDocumentBuilder : DayBasedActivityPlanDocumentBuilder
    {
        #region Fields

        /// <summary>
        /// Running count of activities found in the first row of each day, summed over all columns;
        /// it is reset at each group start and on Mondays and handed to special fields as
        /// ActivitiesSinceStartOfWeek.
        /// </summary>
        private int m_activityCount;

        #endregion

        #region Constructors

        /// <summary>
        /// Only forwards the services to the base builder; m_doc, m_cancel and the services used
        /// below are held there.
        /// </summary>
        public MasterPlanDocumentBuilder(IMessageService messageService,
            IColorService colorService,
            IActivityBasedPlanGeneratorService activityBasedPlanGeneratorService,
            IPlanPermissionsSettingsService planPermissionsSettingsService,
            IConverterConditionSerializerService conditionSerializerService,
            IDocumentOutputService dos)
            : base(messageService,
                colorService,
                activityBasedPlanGeneratorService,
                planPermissionsSettingsService,
                conditionSerializerService,
                dos)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The result is cached in m_headerRowsCount, where -1 means not yet computed; once set,
        /// later calls return it without looking at the plan again. One row holds the column
        /// headers, and a second row above it is added when the group header sits inside the table.
        /// </summary>
        private int GetHeaderRowsCount(ts_DataDayBasedActivityPlanBase plan)
        {
            if (m_headerRowsCount != -1)
            {
                return m_headerRowsCount;
            }

            var rows = 1;
            if (plan.DayBasedActivityPlanSettings.GroupHeaderInTable)
            {
                rows++;
            }

            m_headerRowsCount = rows;
            return m_headerRowsCount;
        }
        /// <summary>
        /// Both casts are direct, so a settings object of another type or a plan that is not
        /// day-based throws InvalidCastException instead of yielding null.
        /// </summary>
        protected override IConverter GetDocumentConverter(ts_DataActivityBasedPlanBase plan, object settings)
        {
            // ReSharper disable once PossibleNullReferenceException
            return new MasterPlanFieldConverter(new MasterPlanConverterSettings((MasterPlanReportSettings)settings, (ts_DataDayBasedActivityPlanBase)plan));
        }

        /// <summary>
        /// Fields whose content path starts with the special-fields prefix get no converter. Any
        /// other field gets an AppointmentConverter built over a list holding one null appointment,
        /// the default Zeitraum and an empty status list.
        /// </summary>
        protected override IConverter GetConverterWithPlanConditions(ts_DataPlanColumnContent field)
        {
            var specialFieldConverter = new MasterPlanSpecialFieldsConverter(null);
            return field.ContentPath.StartsWith(specialFieldConverter.FieldNamePrefix) ? null
                    // ReSharper disable once UseObjectOrCollectionInitializer
                    : new AppointmentConverter(new List<IAppointment> { null }, default(Zeitraum), new List<ts_DataPersStatus>());
        }

        /// <summary>
        /// The data and doc parameters are not read here; the content comes entirely from the
        /// model, and the tables are built on m_doc.
        /// </summary>
        protected override IElement[] CreateDocumentContent(
            DayBasedActivityPlanDocumentBuilderDataModel model,
            Dictionary<Zeitraum, IEnumerable<IAppointment>> data,
            TsDocument doc,
            Dictionary<string, object> settingsDic)
        {
            return CreateTables(model.Appointments,
                model.CalendarByDate,
                model.ProductionPlanOverlappings,
                model.UnfilteredPersStatus.ToList(),
                model.Settings,
                model.TravelSteps,
                model.ProductionTravelSteps,
                settingsDic);
        }

        /// <summary>
        /// Returns the ordered elements for all groups: an optional group header, the table and an
        /// empty text element after it, with page breaks between groups when requested. It returns
        /// an empty array as soon as a cancel is seen.
        /// </summary>
        private IElement[] CreateTables(
            IEnumerable<IAppointment> appointments,
            IDictionary<DateTime, ts_DataCalendar> calender,
            [CanBeNull] IDictionary<DateTime, List<ICast>> productionPlanCasts,
            IList<ts_DataPersStatus> allPersStatus,
            MasterPlanConverterSettings settings,
            IEnumerable<ts_DataTravelStep> travelSteps,
            IEnumerable<ts_DataTravelStep> productionTravelSteps, 
            Dictionary<string, object> settingsDic)
        {
            // The earliest slot is found by ordering on the start day type first and then on the
            // start time of day, and the latest slot the same way by end; First and Last throw
            // when no times are configured.
            var firstTime = settings.Plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeStart).ThenBy(t => t.TimeStart.Time()).First();
            var lastTime = settings.Plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeEnd).ThenBy(t => t.TimeEnd.Time()).Last();
            if (m_cancel)
            {
                return Array.Empty<IElement>();
            }

            // The history cutoff passed to every cell is the report's own ChangesSince when given,
            // and otherwise the earliest date the permissions service allows for the current user
            // and plan.
            DateTime? date = settings.Settings.ChangesSince != null
                ? settings.Settings.ChangesSince
                : m_planPermissionsSettingsService.GetEarliestHistorySinceDate(ts_evt.Security.User, settings.Plan);
            var dayPeriods = CreatePeriodsDictionary(appointments, settings, firstTime, lastTime);
            var content = new List<IElement>();

            // A null dictionary only comes from a cancel. Like a later cancel, it returns an
            // empty array.
            if (dayPeriods == null)
            {
                return Array.Empty<IElement>();
            }

            var groups = CreateGroups(dayPeriods, settings);

            // Total number of day periods across all groups, used as the progress denominator;
            // when it is zero the loops never run, so there is no division by zero.
            var sum = groups.Select(gg => gg.Count()).Sum();
            int i = 1;
            int k = 0;
            // A GroupsPerPage value of zero or less counts as 1. With a value of 2 and
            // NewPagePerGroup set, k is 2, 4, … before the 3rd, 5th, … group, so a page break goes
            // before each of those.
            var grouping = settings.Plan.DayBasedActivityPlanSettings.GroupsPerPage <= 0 ? 1 : settings.Plan.DayBasedActivityPlanSettings.GroupsPerPage;
            foreach (var group in groups)
            {
                if (k > 0 && settings.Plan.DayBasedActivityPlanSettings.NewPagePerGroup)
                {
                    if (k % grouping == 0)
                    {
                        content.Add(new PageBreakElement(m_doc));
                    }
                }

                k++;

                // When the group header is not part of the table it is emitted as a separate text
                // element before the table.
                if (!(settings.Plan.DayBasedActivityPlanSettings.GroupHeaderInTable))
                {
                    var element = GetGroupHeaderElement(m_doc, group.Key, settings.Plan.PlanSettings.Font, settings.Plan);
                    content.Add(element);
                }

                // The table is sized for every day in the group times every time slot, plus the
                // header rows; the header is then written into its first rows.
                var tableElement = this.CreateTableElement(group.Count(), settings.Plan);
                this.CreateTableHeader(tableElement, @group.Key, settings.Plan);
                content.Add(tableElement);
                // An empty text element follows each table, keeping consecutive tables apart.
                content.Add(new TextElement(m_doc));
                // Data rows start right after the header rows; CreateDay returns the next free row
                // index, so rowIndex advances by the number of time slots per day.
                var rowIndex = GetHeaderRowsCount(settings.Plan);
                // The per-week activity counter starts again for every group.
                m_activityCount = 0;
                foreach (var dayPeriod in group)
                {
                    if (m_cancel)
                    {
                        return Array.Empty<IElement>();
                    }

                    ts_DataCalendar cal = null;
                    // TryGetValue resets cal to null on a miss, so after the loop cal holds the
                    // calendar of the first day in the period that has one, or null if none match.
                    foreach (var d in dayPeriod.Key.Days)
                    {
                        if (calender.TryGetValue(d, out cal))
                        {
                            break;
                        }
                    }

                    // Integer percentage of processed days; for example, with sum 30 and i 15 it
                    // reports 50.
                    var value = i * 100 / sum;
                    OnStatusChanged(value, Properties.Resources.MasterPlanDocumentBuilder_ProcessData);
                    i++;
                    var plemodel = this.CreateMasterPlanDataModel(productionPlanCasts, allPersStatus, dayPeriod, cal, travelSteps, productionTravelSteps);
                    rowIndex = this.CreateDay(plemodel, tableElement, rowIndex, dayPeriod.Value, settings, date, settingsDic);
                }
            }

            return content.ToArray();
        }

        /// <summary>
        /// Builds the per-day model shared by all rows and cells of the day, with travel steps and
        /// production casts narrowed to that day.
        /// </summary>
        private MasterPlanDataModel CreateMasterPlanDataModel([CanBeNull] IDictionary<DateTime, List<ICast>> productionPlanCasts,
            IList<ts_DataPersStatus> allPersStatus,
            KeyValuePair<Zeitraum, IList<IAppointment>> d,
            ts_DataCalendar cal,
            IEnumerable<ts_DataTravelStep> travelSteps,
            IEnumerable<ts_DataTravelStep> productionTravelSteps)
        {
            var plemodel = new MasterPlanDataModel
            {
                BaseDate = d.Key.Start,
                DayCalender = cal,
                AllPersStatus = allPersStatus,
            };

            // Only travel steps overlapping the day period, ignoring mere border contact, are
            // kept. A null input stays null, and CreateAppointmentContent then removes the
            // matching dictionary key.
            plemodel.ProductionTravelSteps = productionTravelSteps?.Where(ts => ts.Period.OverlapsWith(d.Key, PeriodComparisonType.ExcludingAllBorders));
            plemodel.TravelSteps = travelSteps?.Where(ts => ts.Period.OverlapsWith(d.Key, PeriodComparisonType.ExcludingAllBorders));
            // Casts are looked up by the exact start of the day period, including its time part. A
            // missing dictionary or key yields an empty list, so later filtering never sees null.
            if (productionPlanCasts == null || !productionPlanCasts.TryGetValue(d.Key.Start, out var pc))
            {
                pc = new List<ICast>();
            }

            // Resetting here, before the day's rows are filled, makes the counter start again with
            // each Monday's first row.
            if (d.Key.Start.DayOfWeek == DayOfWeek.Monday)
            {
                m_activityCount = 0;
            }

            plemodel.ProductionPlanCast = pc;
            plemodel.PeriodToShow = d.Key;
            return plemodel;
        }

        /// <summary>
        /// Builds one entry per shown day, keyed by a period from the first slot's start to the
        /// last slot's end, and fills each entry with the appointments that touch it. It returns
        /// null when cancelled.
        /// </summary>
        private Dictionary<Zeitraum, IList<IAppointment>> CreatePeriodsDictionary(IEnumerable<IAppointment> appointments,
            MasterPlanConverterSettings settings,
            MasterPlanTimes firstTime,
            MasterPlanTimes lastTime)
        {
            var dayPeriods = new Dictionary<Zeitraum, IList<IAppointment>>();
            var allAppointments = appointments.ToList();
            var realPeriod = GetRealPeriod(settings, allAppointments);

            // Each day gets its own period, which can reach into the previous or next day when the
            // outer slots use those day types.
            foreach (var d in realPeriod.Days)
            {
                if (m_cancel)
                {
                    return null;
                }

                var period = GetPeriod(d, firstTime, lastTime);
                dayPeriods.Add(period, new List<IAppointment>());
            }

            // The filtered production's ids are only needed when days without it are dropped.
            // Without a production none match.
            var productionIds = settings.Settings.OnlyProductionFilter && settings.Plan.DayBasedActivityPlanSettings.OnlyProductionRows && settings.Settings.Production != null
                ? new HashSet<int>(settings.Settings.Production.ProductionIds)
                : null;
            // The keys are copied to a list because entries are removed or replaced inside the
            // loop.
            foreach (var period in dayPeriods.Keys.ToList())
            {
                if (m_cancel)
                {
                    return null;
                }

                // An appointment belongs to a day when it overlaps the period beyond the borders
                // or starts exactly at the period start, so one that only touches the start still
                // counts. When day periods overlap, one appointment can appear under two days.
                var acts = allAppointments.Where(a => a.Period.OverlapsWith(period, PeriodComparisonType.ExcludingAllBorders) || a.Start == period.Start).ToList();

                // With both production filter settings on, days without an activity of the
                // filtered production are dropped. When no production is set, productionIds is
                // null, so every day is dropped.
                if (settings.Settings.OnlyProductionFilter && settings.Plan.DayBasedActivityPlanSettings.OnlyProductionRows)
                {
                    if (!acts.Any(a => (a is MasterPlanActivityModel x) && productionIds != null && productionIds.Contains(x.Activity.Production.ProductionId)))
                    {
                        dayPeriods.Remove(period);
                        continue;
                    }
                }

                dayPeriods[period] = acts;
            }

            return dayPeriods;
        }

        /// <summary>
        /// Narrows the report period to the span of the filtered production's activities when
        /// OnlyProductionPeriod is set and a production is given; otherwise the report period is
        /// kept.
        /// </summary>
        private Zeitraum GetRealPeriod(MasterPlanConverterSettings settings, List<IAppointment> appointments)
        {
            var periodToShow = settings.Settings.Period;
            if (!settings.Plan.DayBasedActivityPlanSettings.OnlyProductionPeriod)
            {
                return periodToShow;
            }

            if (settings.Settings.Production == null)
            {
                return periodToShow;
            }

            // The first and last matching appointments follow the sequence order of the list, not
            // the earliest start or latest end. The result runs from the date of the first one's
            // start to the date of the last one's end, both at midnight.
            var first = appointments.FirstOrDefault(a => a is MasterPlanActivityModel model && settings.Settings.Production.ProductionIds.Contains(model.Activity.Production.ProductionId));
            var last = appointments.LastOrDefault(a => a is MasterPlanActivityModel model && settings.Settings.Production.ProductionIds.Contains(model.Activity.Production.ProductionId));

            if (first == null || last == null)
            {
                return periodToShow;
            }

            return new Zeitraum(first.Period.Start.Date, last.Period.End.Date);
        }

        /// <summary>
        /// GroupBy keeps the order of first appearance, so groups follow the order of the day
        /// periods. Each key is the group's period, later used for its header.
        /// </summary>
        private IList<IGrouping<Zeitraum, KeyValuePair<Zeitraum, IList<IAppointment>>>> CreateGroups(IEnumerable<KeyValuePair<Zeitraum, IList<IAppointment>>> dayPeriods,
            MasterPlanConverterSettings settings)
        {
            IEnumerable<IGrouping<Zeitraum, KeyValuePair<Zeitraum, IList<IAppointment>>>> groups;

            switch (settings.Plan.DayBasedActivityPlanSettings.Grouping)
            {
                case MasterplanGrouping.Month:
                    // Days group by the first and last day of their month; for example, any day in
                    // a month maps to that month's first-to-last-day period.
                    groups = dayPeriods.GroupBy(a => new Zeitraum(a.Key.Start.GetFirstDayInMonth(), a.Key.Start.GetLastDayInMonth()));
                    break;
                case MasterplanGrouping.Week:
                    groups = dayPeriods.GroupBy(a => new Zeitraum(a.Key.Start.GetFirstDayInWeek(), a.Key.Start.GetLastDayInWeek()));
                    break;
                case MasterplanGrouping.Day:
                    // A day group is keyed by a zero-length period on that date.
                    groups = dayPeriods.GroupBy(a => new Zeitraum(a.Key.Start.Date, a.Key.Start.Date));
                    break;
                default:
                    // Any other grouping value puts all days into one group keyed by the report
                    // period.
                    groups = dayPeriods.GroupBy(a => settings.Settings.Period);
                    break;
            }

            return groups.ToList();
        }

        /// <summary>
        /// Writes one row per configured time slot, starting at rowIndexStart, and returns the
        /// index of the row after the day's last row. Only the first row is flagged as first, and
        /// the row whose slot is the last in order is flagged as last.
        /// </summary>
        private int CreateDay(MasterPlanDataModel model,
            TableElement table,
            int rowIndexStart,
            IList<IAppointment> dayAppointments,
            MasterPlanConverterSettings settings,
            DateTime? historySinceDate,
            Dictionary<string, object> settingsDic)
        {
            var firstRow = true;
            // Slots are sorted the same way as the first slot in CreateTables, so the first row of
            // a day is its earliest slot.
            var orderedTimes = settings.Plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeStart).ThenBy(t => t.TimeStart.Time());
            foreach (var time in orderedTimes)
            {
                var rowPeriod = GetPeriod(model.BaseDate, time);
                this.FillRow(table, rowIndexStart, model, dayAppointments, firstRow, time == orderedTimes.Last(), rowPeriod, time, settings, historySinceDate, settingsDic);
                firstRow = false;
                rowIndexStart++;
            }

            return rowIndexStart;
        }

        /// <summary>
        /// Fills one table row for one time slot of a day. On the first row it first updates the
        /// activity counter, then it fills every column cell that is not merged away and has a
        /// shown period.
        /// </summary>
        private void FillRow(TableElement table,
            int rowIndex,
            MasterPlanDataModel model,
            IList<IAppointment> appointments,
            bool first,
            bool last,
            Zeitraum rowPeriod,
            MasterPlanTimes times,
            MasterPlanConverterSettings settings,
            DateTime? historySinceDate,
            Dictionary<string, object> settingsDic)
        {
            this.FormatRow(rowPeriod, table.Rows[rowIndex], times, settings.Plan);
            // This pass runs only on the first row of a day and counts activities over each
            // column's whole-day cell period. An activity that shows in several columns is counted
            // once per column, and the total is stored on the model before any cell is filled.
            foreach (var col in settings.Plan.PlanCols)
            {
                if (first)
                {
                    var columnSettings = this.GetMasterPlanColumnSetting(col);
                    var cellPeriod = GetCellPeriod(model, settings.Plan, columnSettings);
                    // A cell period equal to BaseDatePeriod marks a column with nothing to show
                    // for this day, and such columns are skipped.
                    if (!cellPeriod.Equals(ts_DateTime.BaseDatePeriod))
                    {
                        var cellAppointments = this.GetCellAppointments(appointments, cellPeriod, settings.Plan, col.IgnoreTimesOnForeignStages);
                        var cellAppointmentActivities = GetActivities(cellAppointments
                            .Where(a => a.GetType() == typeof(MasterPlanActivityModel))
                            .Cast<MasterPlanActivityModel>(), columnSettings, col, settings);

                        m_activityCount += cellAppointmentActivities.Count();

                        model.ActivitiesSinceStartOfWeek = m_activityCount;
                    }
                }
            }

            for (var i = 0; i < settings.Plan.PlanCols.Count; i++)
            {
                var planCol = settings.Plan.PlanCols[i];
                // Columns with MergeRows are filled only on the first row and then spanned down
                // over all slot rows.
                if (!first && planCol.MergeRows)
                {
                    continue;
                }

                var columnSettings = this.GetMasterPlanColumnSetting(planCol);
                var cellPeriod = this.GetCellPeriod(model.BaseDate, planCol, columnSettings, rowPeriod, settings.Plan);
                if (cellPeriod.Equals(ts_DateTime.BaseDatePeriod))
                {
                    continue;
                }

                var cellAppointments = this.GetCellAppointments(appointments, cellPeriod, settings.Plan, planCol.IgnoreTimesOnForeignStages);
                var cellAppointmentActivities = GetActivities(cellAppointments
                    .Where(a => a.GetType() == typeof(MasterPlanActivityModel))
                    .Cast<MasterPlanActivityModel>(), columnSettings, planCol, settings).ToList();

                // All person statuses in the cell feed the special fields. Only those of the
                // column's configured persons are joined to the appointments, and when no persons
                // are configured none are joined.
                var cellPersStatus = cellAppointments
                    .Where(a => a.GetType() == typeof(ts_DataPersStatus))
                    .Select(a => a as ts_DataPersStatus);

                IEnumerable<IAppointment> cellAppointmentPersStatus;
                if (columnSettings.Persons.Count > 0)
                {
                    cellAppointmentPersStatus = cellPersStatus.Where(ps => columnSettings.Persons.Select(p => p.PersonId).Contains(ps.PersonId));
                }
                else
                {
                    cellAppointmentPersStatus = new List<ts_DataPersStatus>();
                }

                // The model is shared by all cells of the day, so these assignments must come
                // before FillCell. They replace whatever the previous cell set.
                var allCellAppointments = cellAppointmentActivities.Concat(cellAppointmentPersStatus).ToList();
                model.PeriodToShow = cellPeriod;
                // Production casts are narrowed to those whose activity starts inside this cell's
                // period.
                var cellProductionCast = model.ProductionPlanCast.Where(cast => model.PeriodToShow.ContainsDateTime(cast.Activity.Start)).ToList();
                model.Appointments = allCellAppointments;
                model.PersStatusList = cellPersStatus;
                model.ProductionplanPersons = settings.Settings.ComparisionPersons;

                var cellElement = table.Rows[rowIndex].Cells[i];
                var sett = new PlanCellSettings
                {
                    Column = planCol,
                    IsMultiLineCell = settings.Plan.DayBasedActivityPlanSettings.Times.Count > 1,
                    FirstRowInMultiLine = first,
                    LastRowInMultiLine = last,
                    PlanGeneratorSettings = new PlanGenerationSettings
                    {
                        Plan = settings.Plan,
                        ByProduction = settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter,
                        Production = settings.Settings.Production,
                        ChangesSinceDate = historySinceDate
                    },
                    ProductionPlanCast = cellProductionCast,
                    SpecialVerticalAlign = times.VerticalAlignment
                };
                m_activityBasedPlanGeneratorService.FormatCell(cellElement, sett);
                // Highlighting needs both the plan flag and a non-zero system day-color setting on
                // the column. The color is then chosen from the day's date and replaces the back
                // color set by FormatCell.
                if (settings.Plan.DayBasedActivityPlanSettings.HighlightSundays && sett.Column.UsedSystemDayBasedColors > 0)
                {
                    cellElement.Format.BackColor = m_colorService.GetColorForDate(model.BaseDate, Color.Empty, true, sett.Column.UsedSystemDayBasedColors);
                }

                this.FillCell(cellElement, model, planCol, settings, sett, settingsDic);
                if (planCol.MergeRows)
                {
                    // Spanning as many rows as there are slots makes the merged cell cover every
                    // row of the day, which matches skipping it on later rows.
                    table.Rows[rowIndex].Cells[i].RowSpan = settings.Plan.DayBasedActivityPlanSettings.Times.Count;
                }

                // Every filled cell adds its activities, so an activity shown in several cells is
                // added once per cell.
                settings.Plan.DisplayedActivities.AddRange(cellAppointmentActivities.Select(m => ((MasterPlanActivityModel)m).Activity));
            }
        }

        /// <summary>
        /// Widens the column's own from/to times on the day so that they cover at least the first
        /// slot's start to the last slot's end. For example, a column set to 10:00–12:00 with slots
        /// from 08:00 to 20:00 becomes 08:00–20:00, while 06:00–22:00 stays as it is.
        /// </summary>
        private static Zeitraum GetCellPeriod(MasterPlanDataModel model, ts_DataDayBasedActivityPlanBase plan, MasterPlanColumnSetting columnSettings)
        {
            var end = model.BaseDate.AddTime(columnSettings.ToTime);
            var start = model.BaseDate.AddTime(columnSettings.FromTime);
            var firstTime = plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeStart).ThenBy(t => t.TimeStart).First();
            var lastTime = plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeEnd).ThenBy(t => t.TimeEnd.Time()).Last();
            var lastTimeEnd = GetDateTime(lastTime.TimeTypeEnd, lastTime.TimeEnd, model.BaseDate);
            var firstTimeStart = GetDateTime(firstTime.TimeTypeStart, firstTime.TimeStart, model.BaseDate);

            if (end < lastTimeEnd)
            {
                end = lastTimeEnd;
            }

            if (start > firstTimeStart)
            {
                start = firstTimeStart;
            }

            return new Zeitraum(start, end);
        }

        /// <summary>
        /// Only the slot's minimum row height is applied; the row can still grow with its content.
        /// </summary>
        private void FormatRow(Zeitraum rowPeriod, RowElement rowElement, MasterPlanTimes rowTime, ts_DataDayBasedActivityPlanBase plan)
        {
            rowElement.SetRowHeight(rowTime.MinRowHeight, HeightRule.AtLeast);
        }

        /// <summary>
        /// Special-field content is added before appointment content, which sets their order inside
        /// the cell.
        /// </summary>
        private void FillCell(CellElement cellElement,
            MasterPlanDataModel model,
            ts_DataPlanColumn planCol,
            MasterPlanConverterSettings settings,
            PlanCellSettings cellSettings,
            Dictionary<string, object> settingsDic)
        {
            this.CreateSpecialFieldsContent(cellElement, model, cellSettings, settingsDic);
            this.CreateAppointmentContent(cellElement, model, planCol, cellSettings, settingsDic);
        }

        /// <summary>
        /// Builds a special-fields converter over the day data for this cell, positions it on its
        /// record with one MoveNext, and renders the column layout from it into the cell.
        /// </summary>
        private void CreateSpecialFieldsContent(CellElement cellElement, MasterPlanDataModel model, PlanCellSettings sett,
            Dictionary<string, object> settingsDic)
        {
            var masterPlanFieldConverter = new MasterPlanSpecialFieldsConverter(new MasterPlanData(model.BaseDate,
                model.PeriodToShow,
                model.PersStatusList.ToList(),
                model.ProductionplanPersons,
                sett.ProductionPlanCast)
            {
                AllPersStatus = model.AllPersStatus,
                ActivityCount = model.ActivitiesSinceStartOfWeek,
                TravelSteps = model.TravelSteps,
                ProductionTravelSteps = model.ProductionTravelSteps
            }) {SettingsDictionary = settingsDic};
            masterPlanFieldConverter.MoveNext();
            var content = this.m_activityBasedPlanGeneratorService.CreateContent(sett.Column.Layout, sett.PlanGeneratorSettings, masterPlanFieldConverter, cellElement.Doc, false);
            cellElement.ChildElements.AddRange(content);
            this.m_activityBasedPlanGeneratorService.AlignChildelementsWithCell(cellElement);
        }

        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private void CreateAppointmentContent(CellElement cellElement, MasterPlanDataModel model, ts_DataPlanColumn planCol, PlanCellSettings sett,
            Dictionary<string, object> settingsDic)
        {
            // When the converter has no dictionary of its own, the caller's dictionary is used
            // directly. The keys written below then remain for later cells, which is why missing
            // travel steps remove their key instead of leaving an earlier cell's value.
            var conv = new AppointmentConverter(model.Appointments.ToList(), model.PeriodToShow, model.AllPersStatus);
            if (conv.SettingsDictionary == null)
            {
                conv.SettingsDictionary = settingsDic;
            }
            conv.SettingsDictionary["HistorySince"] = sett.PlanGeneratorSettings.ChangesSinceDate;
            conv.SetNoOutputStages(planCol.NoPrintStages);

            if (model.ProductionTravelSteps != null)
            {
                conv.SettingsDictionary["ProductionTravelSteps"] = model.ProductionTravelSteps;
            }
            else
            {
                conv.SettingsDictionary.Remove("ProductionTravelSteps");
            }

            if (model.TravelSteps != null)
            {
                conv.SettingsDictionary["TravelSteps"] = model.TravelSteps;
            }
            else
            {
                conv.SettingsDictionary.Remove("TravelSteps");
            }

            // A separator goes in front of an appointment's content only when the previous
            // appointment produced content. It copies the format of the last child element, which
            // exists whenever that content was added; a null separator becomes empty text.
            var conCount = false;
            while (conv.MoveNext())
            {
                if (conCount)
                {
                    cellElement.ChildElements.Add(new TextElement(cellElement.Doc, sett.Column.AppointmentSeperator ?? string.Empty)
                    {
                        Format = cellElement.ChildElements.Last().Format
                    });
                }
                var content = this.m_activityBasedPlanGeneratorService.CreateContent(sett.Column.Layout, sett.PlanGeneratorSettings, conv, cellElement.Doc, false);
                conCount = content.Count > 0;
                cellElement.ChildElements.AddRange(content);
                this.m_activityBasedPlanGeneratorService.AlignChildelementsWithCell(cellElement);
            }
        }

        /// <summary>
        /// Row count is days × slots + header rows. For example, 7 days, 2 slots and a group header
        /// in the table give 7 × 2 + 2 = 16 rows. The format is cloned before the borders are set
        /// so the change stays on this table.
        /// </summary>
        private TableElement CreateTableElement(int dayCount, ts_DataDayBasedActivityPlanBase plan)
        {
            var tab = new TableElement(m_doc, plan.PlanCols.Count, dayCount * plan.DayBasedActivityPlanSettings.Times.Count + GetHeaderRowsCount(plan));
            tab.Format = (TsFormat)tab.Format.Clone();
            tab.Format.Border.SetForAll(plan.PlanSettings.TableStyle.TableBorderStyle, Color.Black, plan.PlanSettings.TableStyle.TableBorderWidth);
            tab.CellMargings = plan.PlanSettings.TableStyle.CellMargins;
            return tab;
        }

        /// <summary>
        /// Writes the optional group header row and the column header row, and sets the column
        /// widths.
        /// </summary>
        private void CreateTableHeader(TableElement table, Zeitraum period, ts_DataDayBasedActivityPlanBase plan)
        {
            var baseInfo = plan.PlanSettings.Font;
            table.HeaderRowCount = GetHeaderRowsCount(plan);
            // Without columns only HeaderRowCount is set, since there are no cells to fill.
            if (table.Cols.Count == 0)
            {
                return;
            }

            if (plan.DayBasedActivityPlanSettings.GroupHeaderInTable)
            {
                var element = GetGroupHeaderElement(m_doc, period, baseInfo, plan);
                var row = table.Rows[0];
                // The group header's first cell spans all columns and takes the system header back
                // color.
                row.Cells[0].ColSpan = row.Cells.Count;
                row.Cells[0].ChildElements.Add(element);
                row.Cells[0].Format = row.Cells[0].Format.Clone(m_colorService.GetSystemColor(SystemColorType.HeaderBackColor));
            }

            // Column headers go on the last header row: row 0 without the group row, and row 1
            // with it.
            var headerRow = table.Rows[GetHeaderRowsCount(plan) - 1];

            for (var i = 0; i < plan.PlanCols.Count; i++)
            {
                // Each header's font is the plan's base font overlaid with the column's own font
                // info; the header cells wrap text and use the system header back color.
                var info = baseInfo.CreateInfo(plan.PlanCols[i].FontInfo);
                var format = (TsFormat)headerRow.Cells[i].Format.Clone();
                format.Font = info.GetFont();
                format.Capitalized = info.GetCapitalized();
                headerRow.Cells[i].IsTextWrapped = true;
                headerRow.Cells[i].Format = format.Clone(m_colorService.GetSystemColor(SystemColorType.HeaderBackColor));
                var text = new TextElement(m_doc, plan.PlanCols[i].ColumnHeader) {Format = format};
                headerRow.Cells[i].ChildElements.Add(text);
                table.Cols[i].ColWidth = plan.PlanCols[i].ColumnWidth;
            }
        }

        /// <summary>
        /// Renders the group header text in the plan's group header font, layered on the base font,
        /// on a cloned format.
        /// </summary>
        private IElement GetGroupHeaderElement(TsDocument doc, Zeitraum period, FontInfo baseInfo, ts_DataDayBasedActivityPlanBase plan)
        {
            var value = GetGroupHeader(period, plan);
            var element = new TextElement(doc, value);
            element.Format = (TsFormat)element.Format.Clone();
            element.Format.Font = baseInfo.CreateInfo(plan.PlanSettings.GroupHeaderFont).GetFont();
            return element;
        }

        /// <summary>
        /// A configured GroupHeaderFormat is evaluated against the group period. Without one, a
        /// default depends on the grouping: calendar week and year, year-month, or short date. The
        /// All grouping and any other value give an empty string.
        /// </summary>
        private string GetGroupHeader(Zeitraum period, ts_DataDayBasedActivityPlanBase plan)
        {
            var pattern = plan.DayBasedActivityPlanSettings.GroupHeaderFormat;

            if (string.IsNullOrEmpty(pattern))
            {
                switch (plan.DayBasedActivityPlanSettings.Grouping)
                {
                    case MasterplanGrouping.Week:
                        return
                            string.Format(Properties.Resources.MasterPlanDocumentBuilder_WeekGroupDefaultHeader, period.Start.GetKWfromDate(), period.Start.GetYearFromDateByKW());
                    case MasterplanGrouping.Month:
                        return period.Start.GetYearMonth().ToString();
                    case MasterplanGrouping.Day:
                        return period.Start.ToShortDateString();
                    case MasterplanGrouping.All:
                    default:
                        break;
                }
            }
            else
            {
                var conv = new PeriodConverter(period);
                // MoveNext positions the period converter on its single record before the pattern
                // is evaluated.
                conv.MoveNext();
                return conv.EvaluateString(plan.DayBasedActivityPlanSettings.GroupHeaderFormat);
            }

            return string.Empty;
        }

        /// <summary>
        /// Day period from the first slot's start to the last slot's end, each resolved relative to
        /// day d.
        /// </summary>
        private static Zeitraum GetPeriod(DateTime d, MasterPlanTimes timefirst, MasterPlanTimes timeLast)
        {
            var start = GetDateTime(timefirst.TimeTypeStart, timefirst.TimeStart, d);
            var end = GetDateTime(timeLast.TimeTypeEnd, timeLast.TimeEnd, d);

            return new Zeitraum(start, end);
        }

        /// <summary>
        /// Adds the time of day to baseDate and shifts it by the day type. For example, 22:00 with
        /// PreviousDay on day D gives 22:00 on D−1, and 06:00 with NextDay gives 06:00 on D+1; any
        /// other type stays on D.
        /// </summary>
        private static DateTime GetDateTime(MasterPlanTimeType timetype, DateTime time, DateTime baseDate)
        {
            var add = baseDate.AddTime(time);
            switch (timetype)
            {
                case MasterPlanTimeType.PreviousDay:
                    add = add.AddDays(-1);
                    break;
                case MasterPlanTimeType.NextDay:
                    add = add.AddDays(1);
                    break;
            }

            return add;
        }

        #endregion
    }
}
