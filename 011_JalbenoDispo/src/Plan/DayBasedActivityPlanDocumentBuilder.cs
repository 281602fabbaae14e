/*
 * Fills a day-based activity plan document. InternalFillDoc builds a data model of activities,
 * person statuses, calendar days, travel steps and production-overlap data. It then splits the
 * reporting period into one visible period per day and hands both to a subclass's
 * CreateDocumentContent. LoadModel runs its loads in a fixed order, reports progress from 0 to 100
 * and returns null at its checkpoints once m_cancel is set. Subclasses use the protected helpers
 * for each cell: GetCellPeriod and FilterApplicationforCell pick the appointments for a column and
 * time slot, and FillCell renders them through the plan generator service. Column settings are
 * cached in m_settings, which LoadData rebuilds on every build and GetMasterPlanColumnSetting
 * extends on demand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.PlanGenerator;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Der PlanDokumentBuilder ist für das füllen eines MasterPlan Dokumentes zuständig
    /// </summary>
    public abstract class DayBasedActivityPlanDocumentBuilder :
        ActivityBasedPlanDocumentBuilderBase
    {
        /// <summary>
        /// Einstellungen Zellen im Kalender - Vorsicht die Kalender sind Transient!
        /// </summary>
        protected readonly Dictionary<ts_DataPlanColumn, MasterPlanColumnSetting> m_settings;

        /// <summary>
        /// color service
        /// </summary>
        protected readonly IColorService m_colorService;

        /// <summary>
        /// plan permission service
        /// </summary>
        protected readonly IPlanPermissionsSettingsService m_planPermissionsSettingsService;

        /// <summary>
        /// anzahl der kopfzeilen
        /// </summary>
        protected int m_headerRowsCount;

        /// <summary>
        /// das zu bearbeitendeke dokument
        /// </summary>
        protected TsDocument m_doc;

        /// <summary>
        /// Legt die Einstellung für das Builden von ActivityBasierten Plänen fest
        /// </summary>
        /// <param name="messageService">Message Service</param>
        /// <param name="colorService">Color Service</param>
        /// <param name="activityBasedPlanGeneratorService">Activity Based Plan Generierungs-Dienst</param>
        /// <param name="planPermissionsSettingsService">Berechtigungseinstellung für Pläne</param>
        /// <param name="conditionSerializerService">Bedingungsserialisierung</param>
        /// <param name="dos">document ouput service</param>
        protected DayBasedActivityPlanDocumentBuilder(IMessageService messageService, IColorService colorService, IActivityBasedPlanGeneratorService activityBasedPlanGeneratorService, IPlanPermissionsSettingsService planPermissionsSettingsService, IConverterConditionSerializerService conditionSerializerService, Core.Documents.IDocumentOutputService dos)
            : base(messageService, activityBasedPlanGeneratorService, conditionSerializerService, dos)
        {
            // The color service is used only by FormatCell, to override a cell's background when
            // Sundays are highlighted.
            this.m_colorService = colorService;
            // The permissions service supplies the earliest history date in LoadModel when the
            // report settings give no ChangesSince value.
            this.m_planPermissionsSettingsService = planPermissionsSettingsService;
            // Each builder instance owns its own column-setting cache; LoadData clears and refills
            // it at the start of every build.
            this.m_settings = new Dictionary<ts_DataPlanColumn, MasterPlanColumnSetting>();
        }

        /// <summary>
        /// ermittelt den converter für die planbedingungen
        /// </summary>
        /// <param name="field">der spalteninhalt</param>
        /// <returns>der converter</returns>
        protected override IConverter GetConverterWithPlanConditions(ts_DataPlanColumnContent field)
        {
            return new AppointmentConverter(new List<IAppointment> { null }, default(Zeitraum), new List<ts_DataPersStatus>());
        }

        /// <summary>
        /// lädt die aktivitäten des plans
        /// </summary>
        /// <param name="settings">einstellungen</param>
        /// <returns>die aktivitäten</returns>
        private IEnumerable<MasterPlanActivityModel> LoadData(MasterPlanConverterSettings settings)
        {
            // Collects every layout content path of every plan column into a case-insensitive set,
            // so "Stage.Name" and "stage.name" count once; the set decides which related data the
            // activity and stage loaders preload.
            var contentPaths = settings.Plan.PlanCols.SelectMany(c => c.Layout).Select(c => c.ContentPath).ToHashSet(StringComparer.OrdinalIgnoreCase);
            // Owner groups are resolved from their configured names; the null-conditional below
            // leaves the filter's OwnerGroups null when no groups are returned.
            var ownerGroups = TreeViewHelper.GetGroupsByNames(settings.Plan.PlanSettings.OwnerGroups, true);

            // The activity filter combines the report period with the plan's activity-type tree,
            // press filter and owner groups and the report's status, variant, subscription, sale,
            // lock, production-set and genre choices.
            var filter = new ActivityFilter(settings.Settings.Period)
            {
                Categories = TreeViewHelper.GetAuffTypesByNames(settings.Plan.DayBasedActivityPlanSettings.ActivityTypeNodes, true, true),
                StageRehearsalTypes = TreeViewHelper.GetStageRehearsalActivityTypes(settings.Plan.DayBasedActivityPlanSettings.ActivityTypeNodes),
                NotLinkedTypes = TreeViewHelper.GetAuffTypesByNames(settings.Plan.DayBasedActivityPlanSettings.NotLinkedActivityTypeNodes, false, false),
                Preload = ActivityConverter.SetPreLoadings(contentPaths, settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter),
                Status = settings.Settings.Status,
                Variants = settings.Settings.Variants,
                WithNoPresseText = !settings.Plan.DayBasedActivityPlanSettings.UsePressfilter,
                OwnerGroups = ownerGroups?.ToList(),
                Subscriptions = settings.Settings.Subscriptions,
                WithFreeSale = settings.Settings.WithFreeSale,
                WithLocked = settings.Settings.WithLocked,
                ProductionSet = settings.Settings.ProductionSet,
                Genre = settings.Settings.Genres
            };

            // Change highlighting needs the activities' history, so the History preload flag is
            // requested only when the plan asks for it.
            if (settings.Plan.PlanSettings.HighlightChanges)
            {
                filter.Preload.SetFlagg(ActivityFilter.PreLoading.History);
            }

            // Stage data is preloaded for the same content paths, so stage fields used in the
            // layout are available when cells are rendered.
            StageConverter.PreLoad(contentPaths);

            // The production is pushed into the database filter only when the cast check is
            // disabled. With the cast check active, activities of other productions must still be
            // loaded, because GetActivities and LoadProductionPlanData look at them for cast
            // overlaps.
            if (settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter && settings.Plan.DayBasedActivityPlanSettings.DisableCastCheck)
            {
                filter.Production = settings.Settings.Production;
            }

            // The cache is cleared before refilling because Dictionary.Add throws on a key that is
            // already present, and entries left from an earlier build would otherwise collide with
            // the same columns.
            this.m_settings.Clear();
            // One setting per plan column; a column that appears twice in PlanCols would make Add
            // throw.
            foreach (ts_DataPlanColumn planCol in settings.Plan.PlanCols)
            {
                var columnSetting = new MasterPlanColumnSetting(planCol);
                this.m_settings.Add(planCol, columnSetting);
            }

            // The actual query runs in MasterPlanActivityModel.LoadActivities; LoadModel
            // materialises the result with ToList.
            return MasterPlanActivityModel.LoadActivities(filter, settings.Plan.DayBasedActivityPlanSettings);
        }

        /// <summary>
        /// Baut das Document auf
        /// </summary>
        /// <param name="doc">Das Document das aufgebaut werden soll</param>
        /// <param name="plan">Der Plan</param>
        /// <param name="settings">Die Einstellung für den zu bauenden Plan</param>
        /// <param name="settingsDic">einstellungen als dictionary</param>
        protected override void InternalFillDoc(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic)
        {
            // Both casts are direct, so settings or a plan of any other type throws
            // InvalidCastException before anything is built.
            var masterPlanConverterSettings = new MasterPlanConverterSettings((MasterPlanReportSettings)settings, (ts_DataDayBasedActivityPlanBase)plan);

            // The target document is kept in a field so subclass code can reach it while the
            // content is created.
            this.m_doc = doc;
            // The header row count is reset to -1 before every build.
            this.m_headerRowsCount = -1;
            // A production-filtered plan without a selected production produces no content: the
            // method returns before anything is loaded, and the document keeps no new elements.
            // This early return also guarantees that Settings.Production is set wherever later
            // code uses it on this path.
            if (masterPlanConverterSettings.Plan.DayBasedActivityPlanSettings.WithProductionFilter &&
                    masterPlanConverterSettings.Settings.Production == null)
            {
                return;
            }

            // LoadModel returns null when the build was cancelled at one of its checkpoints.
            var model = this.LoadModel(masterPlanConverterSettings);

            if (model == null)
            {
                return;
            }

            // Maps each day's visible period to the appointments that start in it.
            var data = this.GetData(model);

            // The subclass lays the cells out; its elements are appended to the document in one
            // step at the end.
            var elements = this.CreateDocumentContent(model, data, doc, settingsDic);
            doc.Elements.AddRange(elements);
        }

        /// <summary>
        /// erstellt ein dokument
        /// </summary>
        /// <param name="model">modell</param>
        /// <param name="data">datensatz der zu druckenden daten anhand des zeitraums</param>
        /// <param name="doc">ziel dokument</param>
        /// <param name="settingsDic">einstellungen als dictionary</param>
        /// <returns>elemente des dokuments</returns>
        protected abstract IElement[] CreateDocumentContent(DayBasedActivityPlanDocumentBuilderDataModel model, Dictionary<Zeitraum, IEnumerable<IAppointment>> data, TsDocument doc, Dictionary<string, object> settingsDic);

        /// <summary>
        /// The filter appointments.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="cellPeriod">
        /// The cell period.
        /// </param>
        /// <param name="columnSetting">
        /// The column setting.
        /// </param>
        /// <param name="planCol">
        /// The plan col.
        /// </param>
        /// <returns>
        /// filtered appointments
        /// </returns>
        protected IEnumerable<IAppointment> FilterApplicationforCell(DayBasedActivityPlanDocumentBuilderDataModel model, Zeitraum cellPeriod, MasterPlanColumnSetting columnSetting, ts_DataPlanColumn planCol)
        {
            // Narrows all model appointments to the ones that fall into this cell's period.
            // Activities on foreign stages may bypass the time test when the column ignores their
            // times.
            var appointments = GetCellAppointments(model.Appointments.ToList(), cellPeriod, model.Settings.Plan, columnSetting.IgnoreTimesOnForeignStages);
            // Uses an exact type test rather than "is", so only objects whose runtime type is
            // exactly MasterPlanActivityModel go through the activity filters.
            var activities = GetActivities(appointments.Where(a => a.GetType() == typeof(MasterPlanActivityModel)).Cast<MasterPlanActivityModel>(), columnSetting, planCol, model.Settings);
            // Person statuses are taken from the same time-filtered list, again by exact runtime
            // type.
            var persStatus = appointments.Where(a => a.GetType() == typeof(ts_DataPersStatus)).Select(a => a as ts_DataPersStatus);
            IEnumerable<IAppointment> relevantPersStatus;
            // Person statuses appear only in columns that select persons, and then only for those
            // persons. A column without persons shows activities only.
            if (columnSetting.Persons.Count > 0)
            {
                // Example: with persons 7 and 9 selected, a status of person 9 is kept and a
                // status of person 3 is dropped.
                relevantPersStatus = persStatus.Where(ps => columnSetting.Persons.Select(p => p.PersonId).Contains(ps.PersonId));
            }
            else
            {
                relevantPersStatus = new List<ts_DataPersStatus>();
            }

            // Activities come first, in the order GetActivities sorted them, followed by the
            // statuses; ToList fixes the lazy query chain at this point.
            return activities.Concat(relevantPersStatus).ToList();
        }

        /// <summary>
        /// aktivitäten
        /// </summary>
        /// <param name="activities">alle aktivitäten</param>
        /// <param name="setting">einstellung für die zelle</param>
        /// <param name="col">die aktuelle spaltendefinition</param>
        /// <param name="settings">data model settings</param>
        /// <returns>wirklich bei dieser zelle verwendete aktivitäten</returns>
        protected static IEnumerable<IAppointment> GetActivities(IEnumerable<MasterPlanActivityModel> activities, MasterPlanColumnSetting setting, ts_DataPlanColumn col, MasterPlanConverterSettings settings)
        {
            // The person ids of the column are collected once for the person filters below.
            var persons = setting.Persons.Select(p => p.PersonId).ToList();

            // stages & categories
            var filteredActivities = activities.Where(a => CheckStages(setting, a.Activity) && CheckCategory(setting, a.Activity) && CheckGenre(setting, a.Activity) && CheckTime(setting, a.Activity));

            // Produktion Filter
            if (settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter && !settings.Plan.DayBasedActivityPlanSettings.DisableCastCheck)
            {
                // The production set contains both child and parent production ids of every
                // production part, without duplicates. Settings.Production is set here because
                // InternalFillDoc returns early without it when the production filter is on.
                var productions = settings.Settings.Production.ProductionParts.SelectMany(pp => new[] { pp.ChildProductionId, pp.ParentProductionId }).Distinct().ToList();
                // Activity types listed in the plan's ActivityTypeNames are shown even when they
                // belong to other productions.
                var prodPlanActivityTypes = TreeViewHelper.GetAuffTypesByNames(settings.Plan.DayBasedActivityPlanSettings.ActivityTypeNames, false, false);

                // An activity passes if it belongs to the production, has one of those types, or
                // has overlapping persons (filled by LoadProductionPlanData) whose overlap counts
                // under the plan's cast comparison type.
                filteredActivities = filteredActivities.Where(a => a.Activity.ProductionId.EqualsAny(productions) || a.Activity.ActivityType.EqualsAny(prodPlanActivityTypes) ||
                    (a.OverlappingPersons != null && a.OverlappingPersons.Any() && IsCastRelevandActivity(a, settings.Plan.PlanSettings.CastComparisionType)));
            }

            // persons
            if (persons.Count > 0)
            {
                // With this style, activities whose non-cancelled cast contains a selected person
                // are added back from the unfiltered input. That includes activities the stage,
                // category, genre, time and production filters above rejected.
                if (col.FilterStyle == PlanColumnPersonsFilterStyle.ShowActivityIfAnyPersonContained)
                {
                    // An activity matches when at least one non-cancelled cast person id is among
                    // the column's person ids.
                    var activitiesShowByHierarchy = activities.Where(a => a.Activity.GetCastWithoutCanceled().Select(c => c.PersonId).Intersect(persons).Any());
                    // Union removes duplicates, so an activity that passed the filters and also
                    // has a matching person appears once.
                    filteredActivities = filteredActivities.Union(activitiesShowByHierarchy);
                }

                // This style keeps only already-filtered activities with at least one selected
                // person in the non-cancelled cast.
                if (col.FilterStyle == PlanColumnPersonsFilterStyle.ShowAllActivitiesIfAnyPersonContained)
                {
                    filteredActivities = filteredActivities.Where(a => a.Activity.GetCastWithoutCanceled().Select(c => c.PersonId).Intersect(persons).Any());
                }

                // This style is the inverse: it drops every activity in which any selected person
                // is cast.
                if (col.FilterStyle == PlanColumnPersonsFilterStyle.ShowNoneOnePersonContained)
                {
                    filteredActivities = filteredActivities.Where(a => !a.Activity.GetCastWithoutCanceled().Select(c => c.PersonId).Intersect(persons).Any());
                }
            }

            // Column production filter: with ActiveProduction, only activities whose production id
            // is a child id of a production part are kept. Any other non-None value keeps only the
            // activities outside those ids.
            if (col.ProductionPlanFilter != ProductionPlanFilter.None && settings.Settings.Production != null)
            {
                // The boolean comparison chooses the direction. For example, an activity inside
                // the production gives true == true under ActiveProduction and is kept, and true
                // == false under any other value and is dropped.
                filteredActivities = filteredActivities.Where(a => settings.Settings.Production.ProductionParts.Select(n => n.ChildProductionId).Contains(a.Activity.ProductionId) == (col.ProductionPlanFilter == ProductionPlanFilter.ActiveProduction));
            }

            // The stage filter applies only when the selected production has a performance stage.
            // Otherwise the column leaves the list unchanged.
            if (col.ProductionStageFilter)
            {
                if (settings.Settings.Production != null && settings.Settings.Production.PerformanceStage != null)
                {
                    filteredActivities = filteredActivities.Where(a => a.Activity.Stage == settings.Settings.Production.PerformanceStage);
                }
            }

            // Sort order of the cell: either grouped by stage (stage sort key, stage name, then
            // start) or chronological (start, stage sort key, then end).
            if (col.OrderByStage)
            {
                filteredActivities = filteredActivities.OrderBy(a => a.Activity.Stage.Sort).ThenBy(a => a.Activity.Stage.Name).ThenBy(a => a.Start);
            }
            else
            {
                filteredActivities = filteredActivities.OrderBy(a => a.Start).ThenBy(a => a.Activity.Stage.Sort).ThenBy(a => a.End);
            }

            // The result is still a lazy query; callers enumerate it, as FilterApplicationforCell
            // does with ToList.
            return filteredActivities;
        }

        /// <summary>
        /// The check time.
        /// </summary>
        /// <param name="setting">
        /// The setting.
        /// </param>
        /// <param name="argActivity">The argActivity.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool CheckTime(MasterPlanColumnSetting setting, ts_DataActivity argActivity)
        {
            // Without time splitting, a column accepts activities at any time of day.
            if (!setting.UseTimeSplitting)
            {
                return true;
            }

            // Foreign-stage activities skip the window when the column ignores their times; only
            // activities on Local stages are tested.
            if (setting.IgnoreTimesOnForeignStages && argActivity.Stage.Locality != ts_DataLocation.ts_Locality.Local)
            {
                return true;
            }

            // Equal from and to times mean an exact-start match. For example, 18:00–18:00 accepts
            // only activities starting at 18:00. This test comes first, so 00:00–00:00 means
            // "starts at midnight" and not "open-ended".
            if (setting.FromTime.TimeOfDay == setting.ToTime.TimeOfDay)
            {
                return setting.FromTime.TimeOfDay == argActivity.Start.TimeOfDay;
            }

            // Otherwise the window is half-open [from, to), and a to time of 00:00 means "until
            // the end of the day". Example: 08:00–14:00 accepts 10:00 and rejects 14:00;
            // 18:00–00:00 accepts 23:00.
            if (setting.FromTime.TimeOfDay <= argActivity.Start.TimeOfDay && (setting.ToTime.TimeOfDay > argActivity.Start.TimeOfDay || setting.ToTime.TimeOfDay == TimeSpan.Zero))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The is cast relevand activity.
        /// </summary>
        /// <param name="masterPlanActivityModel">
        /// The master plan activity model.
        /// </param>
        /// <param name="castComparisonType">
        /// The cast comparison type.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool IsCastRelevandActivity(
            MasterPlanActivityModel masterPlanActivityModel, CastComparisionType castComparisonType)
        {
            // With Actual comparison, every activity with overlapping persons counts as relevant.
            if (castComparisonType == CastComparisionType.Actual)
            {
                return true;
            }

            // With other comparison types, only internal actor rehearsals or performance-like
            // activity types count.
            var isInternalActerRehearsal = masterPlanActivityModel.Activity.ActivityType.IsInternalActerRehearsal;
            var isLikePerformance = masterPlanActivityModel.Activity.ActivityType.IsLikePerformance;

            return isInternalActerRehearsal || isLikePerformance;
        }

        /// <summary>
        /// The check stages.
        /// </summary>
        /// <param name="setting">
        /// The setting.
        /// </param>
        /// <param name="a">
        /// The a.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool CheckStages(
            MasterPlanColumnSetting setting,
            ts_DataActivity a)
        {
            // A column marked as having no activities rejects every activity here. Only the
            // ShowActivityIfAnyPersonContained union in GetActivities can still add activities to
            // it.
            if (setting.IsColumnWithoutActivities)
            {
                return false;
            }

            // A null stage list means no stage restriction.
            if (setting.Stages == null)
            {
                return true;
            } 

            // With AllStages set, the list acts as an exclusion list; otherwise it is an inclusion
            // list. Example: Stages = {A}, so an activity on A passes only when AllStages is
            // false.
            return setting.AllStages ? !setting.Stages.Contains(a.Stage) : setting.Stages.Contains(a.Stage);
        }

        /// <summary>
        /// The our check CheckCategory.
        /// </summary>
        /// <param name="setting">
        /// The setting.
        /// </param>
        /// <param name="a">
        /// The a.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool CheckCategory(MasterPlanColumnSetting setting, ts_DataActivity a)
        {
            // A null category list accepts everything. Otherwise an activity passes if its type is
            // listed, or if it is a stage-rehearsal type held on a stage that is not a rehearsal
            // stage. StageRehearsalTypes must be non-null whenever Categories is set.
            return setting.Categories == null || setting.Categories.Contains(a.ActivityType) || (setting.StageRehearsalTypes.Contains(a.ActivityType) && !a.Stage.IsRehearsalStage);
        }

        /// <summary>
        /// Our check for Genre
        /// </summary>
        /// <param name="setting">
        ///  The setting.
        /// </param>
        /// <param name="a">
        /// activity
        /// </param>
        /// <returns>
        /// bool value
        /// </returns>
        private static bool CheckGenre(MasterPlanColumnSetting setting, ts_DataActivity a)
        {
            // A null genre list accepts everything. Otherwise the activity's production genre must
            // be in the list, so Production must be present for every activity tested.
            return setting.Genres == null || setting.Genres.Contains(a.Production.Genre);
        }

        /// <summary>
        /// ermittelt die aktivitäten die für diese zelle im plan zutreffend sind
        /// </summary>
        /// <param name="appointments">alle aktivitäten im plan</param>
        /// <param name="cellPeriod">dienstzeit periode</param>
        /// <param name="plan">der plan</param>
        /// <param name="ignoreTimesOnForeignStages">ignore times on foreign stages</param>
        /// <returns>die aktivitäten</returns>
        protected IList<IAppointment> GetCellAppointments(IList<IAppointment> appointments, Zeitraum cellPeriod, ts_DataDayBasedActivityPlanBase plan, bool ignoreTimesOnForeignStages)
        {
            // Activities are separated from the other appointments with an "is" test, so
            // subclasses count as activities here.
            var masterPlanActivityModels = appointments.Where(a => a is MasterPlanActivityModel).Cast<MasterPlanActivityModel>().ToList();
            // Non-activity appointments, such as person statuses, are kept when their period
            // overlaps the cell under start-based comparison.
            var others = appointments.Except(masterPlanActivityModels).Where(a => a.Period.OverlapsWith(cellPeriod, PeriodComparisonType.Start));

            // With daily rows by start time, an activity belongs only to the cell in which it
            // starts. The range is half-open, so an activity starting exactly at the cell end goes
            // to the next cell.
            if (plan.DayBasedActivityPlanSettings.DailyRowsByStartTime)
            {
                masterPlanActivityModels = masterPlanActivityModels.Where(a => (cellPeriod.Start <= a.Start && cellPeriod.End > a.Start) || (ignoreTimesOnForeignStages && a.Activity.Stage.Locality != ts_DataLocation.ts_Locality.Local)).ToList();
            }
            else
            {
                // Otherwise an activity also appears in cells it spans or ends in. Example: cell
                // 12:00–18:00 and activity 10:00–13:00 are excluded in start-time mode but
                // included here, because 12:00 < 13:00 and 18:00 >= 13:00.
                masterPlanActivityModels = masterPlanActivityModels.Where(a => (cellPeriod.Start <= a.Start && cellPeriod.End > a.Start) || a.Period.ContainsPeriod(cellPeriod, PeriodComparisonType.Start) || (cellPeriod.Start < a.End && cellPeriod.End >= a.End) || (ignoreTimesOnForeignStages && a.Activity.Stage.Locality != ts_DataLocation.ts_Locality.Local)).ToList();
            }

            // The filtered activities come first, followed by the other appointments.
            return masterPlanActivityModels.Concat(others).ToList();
        }

        /// <summary>
        /// The get data.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// die termine je zeitraum
        /// </returns>
        private Dictionary<Zeitraum, IEnumerable<IAppointment>> GetData(DayBasedActivityPlanDocumentBuilderDataModel model)
        {
            // rbm is the time row that starts earliest: ordered by start day type, then start time
            // of day. First throws when the plan defines no time rows.
            var rbm = model.Settings.Plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeStart).ThenBy(t => t.TimeStart.Time()).First();
            // rem is the time row that ends latest, so each day's period runs from the earliest
            // start to the latest end over all rows. Example: rows 08:00–12:00 and 12:00–02:00 of
            // the next day give a day period of 08:00 to 02:00 on the following day.
            var rem = model.Settings.Plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeEnd).ThenBy(t => t.TimeEnd.Time()).Last();
            var result = new Dictionary<Zeitraum, IEnumerable<IAppointment>>();
            // The days may be narrowed to the span of the production's activities; see
            // GetRealPeriod.
            var realPeriod = this.GetRealPeriod(model.Settings, model.Appointments.ToList());

            // The first pass creates one empty entry per day, so days without appointments still
            // get a cell period.
            foreach (var tag in realPeriod.Days)
            {
                if (this.m_cancel)
                {
                    // A cancelled build yields null instead of a partial map.
                    return null;
                }

                var cellPeriod = GetPeriod(tag, rbm, rem);
                result.Add(cellPeriod, new List<IAppointment>());
            }

            // The keys are copied first so the loop does not enumerate the dictionary's own key
            // collection while values are reassigned.
            foreach (var cellPeriod in result.Keys.ToList())
            {
                if (this.m_cancel)
                {
                    return null;
                }

                // An appointment belongs to a day when it overlaps the day period under
                // start-based comparison, or starts exactly at the period start.
                var appointmentsForPeriod = model.Appointments.Where(a => a.Period.OverlapsWith(cellPeriod, PeriodComparisonType.Start) || a.Start == cellPeriod.Start).ToList();
                result[cellPeriod] = appointmentsForPeriod;
            }

            return result;
        }

        /// <summary>
        /// lädt das Datenmodell
        /// </summary>
        /// <param name="settings">einstellungen</param>
        /// <returns>das datenmodell</returns>
        public DayBasedActivityPlanDocumentBuilderDataModel LoadModel(MasterPlanConverterSettings settings)
        {
            // The model is filled only after every load has finished; cancellation discards it.
            DayBasedActivityPlanDocumentBuilderDataModel model = new DayBasedActivityPlanDocumentBuilderDataModel();

            // The shared data cache is cleared first, so every build reads current data rather
            // than objects cached by an earlier run.
            ts_evt.DataCache.Clear();

            // Progress is reported in fixed steps: 0 before loading, 30 after activities, and so
            // on up to 100.
            this.OnStatusChanged(0, "");

            // LoadData also rebuilds m_settings, so column settings are ready before any cell is
            // processed.
            var activities = this.LoadData(settings).ToList();
            this.OnStatusChanged(30, "");
            if (this.m_cancel)
            {
                return null;
            }

            // First load: public person statuses only.
            var persstauts = LoadPersStatus(settings, true);
            this.OnStatusChanged(40, "");
            if (this.m_cancel)
            {
                return null;
            }

            // Second load: all person statuses, including non-public ones. This list feeds the
            // appointments and the per-day lists.
            var previewPersstauts = LoadPersStatus(settings, false);
            if (this.m_cancel)
            {
                return null;
            }

            // If the unrestricted load returns nothing, the public list is used in its place.
            if (previewPersstauts.Count == 0)
            {
                previewPersstauts = persstauts;
            }

            this.OnStatusChanged(50, "");
            if (this.m_cancel)
            {
                return null;
            }

            // Calendar entries for the report period are looked up per date in FillCell.
            var calendars = LoadCalender(settings);
            this.OnStatusChanged(60, "");
            if (this.m_cancel)
            {
                return null;
            }

            // The unfiltered statuses cover whole seasons, not only the report period; see
            // LoadAllPersStatus.
            var unfilteredPersStatus = LoadAllPersStatus(settings.Settings.Period);
            // Groups the chosen status list by every day it touches within the period.
            var personStatusByDate = GetPersonStatusByDateDictionary(settings, previewPersstauts);

            this.OnStatusChanged(70, "");
            if (this.m_cancel)
            {
                return null;
            }

            // Travel steps are loaded only when the plan layout has settings for the named field;
            // otherwise the result is null.
            var travelSteps = LoadTravelSteps(settings, "travelSteps", false);
            this.OnStatusChanged(73, "");
            if (this.m_cancel)
            {
                return null;
            }

            // Same load under another field name, additionally restricted to contracts of the
            // selected production.
            var productionTravelSteps = LoadTravelSteps(settings, "productionTravelSteps", true);
            this.OnStatusChanged(76, "");
            if (this.m_cancel)
            {
                return null;
            }

            // Sets the overlap and availability data on the activities. This must run before any
            // cell is filtered, because GetActivities reads OverlappingPersons.
            LoadProductionPlanData(settings, activities, personStatusByDate, model);

            this.OnStatusChanged(80, "");

            // Settings are assigned after LoadProductionPlanData, which takes the settings
            // directly rather than through the model.
            model.Settings = settings;
            // An explicit "changes since" date wins; otherwise the permission service supplies the
            // earliest date the current user may see for this plan.
            var historySince = model.Settings.Settings.ChangesSince ?? this.m_planPermissionsSettingsService.GetEarliestHistorySinceDate(ts_evt.Security.User, model.Settings.Plan);
            this.OnStatusChanged(95, "");
            // Appointments is a lazy concatenation of activities and statuses; it is enumerated
            // again each time a caller uses it.
            model.Appointments = activities.Cast<IAppointment>().Concat(previewPersstauts.Cast<IAppointment>());
            model.UnfilteredPersStatus = unfilteredPersStatus;
            model.PersonStatusByDate = personStatusByDate;
            // ToDictionary throws if two calendar entries share a date.
            model.CalendarByDate = calendars.ToDictionary(a => a.Date);
            model.HistorySince = historySince;
            model.TravelSteps = travelSteps;
            model.ProductionTravelSteps = productionTravelSteps;

            this.OnStatusChanged(100, "");

            return model;
        }

        /// <summary>
        /// The get person status by date dictionary.
        /// </summary>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="unfilteredPersStatus">
        /// The unfiltered pers status.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary"/>.
        /// </returns>
        private static Dictionary<DateTime, List<ts_DataPersStatus>> GetPersonStatusByDateDictionary(MasterPlanConverterSettings settings, IList<ts_DataPersStatus> unfilteredPersStatus)
        {
            // Starts with an empty list for every day of the report period, so days without
            // statuses still have a key.
            var personStatusByDate = settings.Settings.Period.Days.ToDictionary(n => n, n => new List<ts_DataPersStatus>());
            foreach (ts_DataPersStatus persStatus in unfilteredPersStatus)
            {
                // Only the part of the status that lies inside the report period is used.
                var overlappingPeriod = persStatus.Period.GetOverlappingPeriod(settings.Settings.Period, PeriodComparisonType.RealOverlapping);

                // A status that does not overlap the period at all is skipped.
                if (overlappingPeriod != null)
                {
                    // The status is added to every day of the overlap. Example: a status over
                    // three days, two of them inside the period, lands in those two day lists
                    // only.
                    foreach (var day in overlappingPeriod.Value.Days)
                    {
                        // The indexer assumes every overlap day is a key; overlap days lie inside
                        // the period, whose days were used as keys above.
                        personStatusByDate[day].Add(persStatus);
                    }
                }
            }

            return personStatusByDate;
        }

        /// <summary>
        /// The load travel steps.
        /// </summary>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <param name="filterByProduction">
        /// The filter by production.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        private IList<ts_DataTravelStep> LoadTravelSteps(MasterPlanConverterSettings settings, string fieldName, bool filterByProduction)
        {
            // Reads the travel step settings stored in the plan under the given field name.
            TravelStepListConverterFieldInnerSettings trvlStepSettings = ActivityPlanTools.GetAccumulatedRepertoireSettings(settings.Plan, fieldName);

            if (trvlStepSettings == null)
            {
                // Null signals that the layout does not use this field; FillCell uses
                // null-conditional access for both travel step lists.
                return null;
            }

            var filter = new TravelStepFilter();

            // Booking status and step type restrictions come from the field settings, and the
            // period comes from the report.
            filter.BookingStatusIds = trvlStepSettings.TravelBookingStatus;
            filter.TravelStepTypeIds = trvlStepSettings.StepTypeIds;
            filter.Period = settings.Settings.Period;
            // Contracts and persons are preloaded with the steps so later rendering can use them.
            filter.PreloadContractsAndPersons = true;

            if (filterByProduction)
            {
                filter.ContractProduction = settings.Settings.Production;
            }

            // The collection object itself is returned as the list.
            return new ts_DataTravelStep_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// The load production plan data.
        /// </summary>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="activities">
        /// The activities.
        /// </param>
        /// <param name="personStatusByDate">
        /// The person status by date.
        /// </param>
        /// <param name="model">
        /// The model.
        /// </param>
        private static void LoadProductionPlanData(MasterPlanConverterSettings settings, List<MasterPlanActivityModel> activities, Dictionary<DateTime, List<ts_DataPersStatus>> personStatusByDate, DayBasedActivityPlanDocumentBuilderDataModel model)
        {
            // Overlap data is computed only for production-filtered plans that keep the cast
            // check.
            if (!settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter || settings.Plan.DayBasedActivityPlanSettings.DisableCastCheck)
            {
                return;
            }

            // Without selected persons there is nothing to compare, and no overlap data is set.
            if (settings.Settings.Persons == null)
            {
                return;
            }

            // Activities of other productions are compared by production id against the selected
            // production and its parts.
            var productionIds = new HashSet<int>(settings.Settings.Production.ProductionIds);
            // Other activities are those whose production id is not one of the selected
            // production's ids.
            var otherActivities = activities.Where(n => !productionIds.Contains(n.Activity.Production.ProductionId)).ToList();
            // Maps each other activity to the cast entries that overlap with the production's
            // persons.
            var overlappingCastDic = LoadProductionPlanOverlapping(settings, otherActivities.Select(am => am.Activity).ToList());

            // A set keeps the person lookup in the loop cheap.
            var personFilter = new HashSet<int>(settings.Settings.Persons.Select(n => n.PersonId));
            foreach (MasterPlanActivityModel otherActivity in otherActivities)
            {
                // Only activities found in the overlap map receive possible cast and the distinct
                // overlapping persons; the others keep their previous values.
                if (overlappingCastDic.TryGetValue(otherActivity.Activity, out var overlappingCasts))
                {
                    otherActivity.OverlappingPossibleCast = overlappingCasts;
                    otherActivity.OverlappingPersons = overlappingCasts.Select(n => n.Person).Distinct().ToList();
                }

                // normale aktuell besetzung, wg überlappungszeit ist hier keine relevant
                otherActivity.OverlappingCast = otherActivity.Activity.GetCastWithoutCanceled().Where(c => personFilter.Contains(c.PersonId)).ToList();
            }

            // Groups the overlapping activities by date and flattens their cast lists into one
            // list per date. Example: two activities on the same day with 2 and 3 overlapping
            // casts give one entry with 5 casts.
            var overlappingCastGroupedByDate = overlappingCastDic.GroupBy(n => n.Key.Date, n => n.Key).ToDictionary(n => n.Key, n => n.SelectMany(n2 => overlappingCastDic[n2]).ToList());

            // Production activities are the complement of otherActivities, using the same id set.
            var productionActivities = activities.Where(n => productionIds.Contains(n.Activity.Production.ProductionId)).ToList();

            // Computes for each production activity which selected persons remain available.
            SetAvailablePersons(settings, personStatusByDate, otherActivities, productionActivities);

            // The per-date overlaps are stored on the model for rendering.
            model.ProductionPlanOverlappings = overlappingCastGroupedByDate;
        }

        /// <summary>
        /// Sets the available Persons for cap
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="personStatusByDate">The person status by date.</param>
        /// <param name="otherActivities">The other activities.</param>
        /// <param name="productionActivities">The production activities.</param>
        private static void SetAvailablePersons(
            MasterPlanConverterSettings settings,
            Dictionary<DateTime, List<ts_DataPersStatus>> personStatusByDate,
            List<MasterPlanActivityModel> otherActivities,
            List<MasterPlanActivityModel> productionActivities)
        {
            // Only other activities with possible overlapping cast matter, and they are indexed by
            // Date2 for quick lookup per day.
            var otherActivitiesByDate = otherActivities
                .Where(n => n.OverlappingPossibleCast != null && n.OverlappingPossibleCast.Count > 0)
                .ToLookup(n => n.Activity.Date2);

            // Each production activity gets a fresh availability list.
            foreach (var productionActivity in productionActivities)
            {
                // Absence statuses of the activity's day: cancelled ones are dropped, and only
                // those whose time account is an absence account remain, grouped by person. A day
                // without statuses yields an empty list.
                var persStatusByPerson = personStatusByDate.GetOrDefault(productionActivity.Activity.Date, new List<ts_DataPersStatus>(0))
                    .Where(n => !n.IsCanceled && n.StatusTyp.TimeAccount.IsAbsenceAccount)
                    .ToLookup(n => n.Person);

                // Indexing a lookup with a missing key yields an empty sequence, so days without
                // other activities need no special case.
                var otherCastByPerson = otherActivitiesByDate[productionActivity.Activity.Date2]
                    .SelectMany(n => n.OverlappingPossibleCast)
                    .ToLookup(n => n.Person);

                // The list capacity is the number of selected persons, the most it can hold.
                productionActivity.AvailablePersons = new List<MasterPlanActivityModel.AvailablePerson>(settings.Settings.Persons.Count);
                foreach (var person in settings.Settings.Persons)
                {
                    // A null result means the person is fully blocked and is left out of the list.
                    var availablePerson = CheckCastAnsAbsent(productionActivity.Activity, person, persStatusByPerson[person], otherCastByPerson[person]);
                    if (availablePerson != null)
                    {
                        productionActivity.AvailablePersons.Add(availablePerson);
                    }
                }
            }
        }

        /// <summary>
        /// The check cast ans absent.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <param name="person">The person.</param>
        /// <param name="persStatus">The pers status.</param>
        /// <param name="overlappingCast">The overlapping cast.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [CanBeNull]
        private static MasterPlanActivityModel.AvailablePerson CheckCastAnsAbsent(ts_DataActivity activity, ts_DataPerson person, IEnumerable<ts_DataPersStatus> persStatus, IEnumerable<ICast> overlappingCast)
        {
            // The activity's full duration is the reference for deciding whether an overlap blocks
            // the whole activity.
            var activityPeriod = activity.Period.GetTimeSpan();

            var availablePerson = new MasterPlanActivityModel.AvailablePerson(person, activity);

            // Each absence status that overlaps the activity is considered.
            foreach (var cast in persStatus)
            {
                var overlapTimeSpan = cast.Period.GetOverlapsTimeSpan(activity.Period);

                // A zero overlap means the status does not touch the activity.
                if (overlapTimeSpan.Ticks != 0)
                {
                    // An overlap as long as the activity covers it completely, so the person is
                    // not available. Example: activity 10:00–13:00, absence 09:00–14:00 gives a 3
                    // h overlap and a null result.
                    if (activityPeriod.Ticks == overlapTimeSpan.Ticks)
                    {
                        return null;
                    }

                    // A partial overlap is recorded. Example: absence 12:00–15:00 overlaps the
                    // 10:00–13:00 activity for 1 h, so the person stays listed with the status
                    // attached.
                    availablePerson.PersStatus.Add(cast);
                }
            }

            // The same rule applies to casts in other activities, measured with their offsets. The
            // method returns null at the first full overlap, even when partial overlaps were
            // already recorded.
            foreach (var cast in overlappingCast)
            {
                var overlapTimeSpan = cast.PeriodWithOffsets.GetOverlapsTimeSpan(activity.Period);

                if (overlapTimeSpan.Ticks != 0)
                {
                    if (activityPeriod.Ticks == overlapTimeSpan.Ticks)
                    {
                        return null;
                    }

                    availablePerson.OverlappingCasts.Add(cast);
                }
            }

            // The person is returned with any partial absences or cast conflicts attached.
            return availablePerson;
        }

        /// <summary>
        /// loads all Present Statuses
        /// </summary>
        /// <param name="period">datum der dinge</param>
        /// <returns>auflistung pers status</returns>
        public static IList<ts_DataPersStatus> LoadAllPersStatus(Zeitraum period)
        {
            // Statuses are loaded for whole seasons, not only the requested period.
            List<ts_DataSeason> seasons = ts_DataSeason_C.GetOverlappingSeasons(period).ToList();

            if (seasons.Count == 0)
            {
                // Outside every season, an empty list is returned without a query.
                return new List<ts_DataPersStatus>(0);
            }

            // The load range runs from the earliest season start to the latest season end.
            // Example: a one-week period inside a single season loads that season's statuses.
            var minSeason = seasons.Min(s => s.Start);
            var maxSeason = seasons.Max(s => s.Ende);

            return new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter { Period = new Zeitraum(minSeason, maxSeason) }, null);
        }

        /// <summary>
        /// ermittelt die überlappenden cast
        /// </summary>
        /// <param name="settings">einstellungen</param>
        /// <param name="activities">ausgangsaktivitäten</param>
        /// <returns>die überlappenden casts</returns>
        private static IDictionary<ts_DataActivity, IList<ICast>> LoadProductionPlanOverlapping(MasterPlanConverterSettings settings, IList<ts_DataActivity> activities)
        {
            // Overlaps are computed only for production-filtered plans; the only caller has
            // already checked this.
            if (settings.Plan.DayBasedActivityPlanSettings.WithProductionFilter)
            {
                // The comparison uses the plan's cast comparison type, the report period,
                // production, persons, lock setting and comparison cast selection.
                return ActivityPlanTools.LoadProductionPlanOverlapping(activities, settings.Plan.DayBasedActivityPlanSettings.CastComparisionType, settings.Settings.Period, settings.Settings.Production, settings.Settings.Persons, settings.Settings.WithLocked, settings.Settings.ComparisionCastSelection);
            }

            // Otherwise an empty map is returned, so callers need no null check.
            return new Dictionary<ts_DataActivity, IList<ICast>>();
        }

        /// <summary>
        /// lädt die kalender
        /// </summary>
        /// <param name="settings">einstellungen</param>
        /// <returns>auflistung kalendereinträge</returns>
        private static IEnumerable<ts_DataCalendar> LoadCalender(MasterPlanConverterSettings settings)
        {
            // One calendar entry per day of the report period, loaded from the current connection.
            return new ts_DataCalendar_C(ts_evt.aktConnection, settings.Settings.Period);
        }

        /// <summary>
        /// lädt den anwesenheitszeiten
        /// </summary>
        /// <param name="settings">einstellungen</param>
        /// <param name="onlyPublic">nur public</param>
        /// <returns>auflistung pers status</returns>
        public static IList<ts_DataPersStatus> LoadPersStatus(MasterPlanConverterSettings settings, bool onlyPublic)
        {
            // Includes cancelled statuses and preloads persons. Cancelled entries are filtered out
            // later where needed, for example in SetAvailablePersons.
            var filter = new PersStatusFilter
            {
                Period = settings.Settings.Period,
                OnlyPublic = onlyPublic,
                PreloadPersons = true,
                WithCanceled = true
            };
            return new ts_DataPersStatus_C(ts_evt.aktConnection, filter, null);
        }

        /// <summary>
        /// get the real period on plan. with onlyProductionPeriod
        /// </summary>
        /// <param name="settings">the settings.</param>
        /// <param name="appointments">The appointments.</param>
        /// <returns>
        /// period
        /// </returns>
        private Zeitraum GetRealPeriod(MasterPlanConverterSettings settings, List<IAppointment> appointments)
        {
            var period = settings.Settings.Period;

            // Without the "only production period" option, the full report period is used.
            if (!settings.Plan.DayBasedActivityPlanSettings.OnlyProductionPeriod)
            {
                return period;
            }

            if (settings.Settings.Production == null)
            {
                return period;
            }

            // The first and last production activities are taken in list order, not by minimum or
            // maximum time. The list holds activities in the order LoadActivities returned them,
            // followed by statuses.
            var firstProductionActivity = appointments.FirstOrDefault(a => a is MasterPlanActivityModel && settings.Settings.Production.ProductionIds.Contains(((MasterPlanActivityModel)a).Activity.Production.ProductionId));
            var lastProductionActivity = appointments.LastOrDefault(a => a is MasterPlanActivityModel && settings.Settings.Production.ProductionIds.Contains(((MasterPlanActivityModel)a).Activity.Production.ProductionId));

            // If no activity of the production is present, the full period is kept.
            if (firstProductionActivity == null || lastProductionActivity == null)
            {
                return period;
            }

            // The narrowed period runs from the start date of the first production activity to the
            // end date of the last, both without their time of day.
            return new Zeitraum(firstProductionActivity.Period.Start.Date, lastProductionActivity.Period.End.Date);
        }

        /// <summary>
        /// ermittelt den converter zum drucken
        /// </summary>
        /// <param name="plan">plan</param>
        /// <param name="settings">einstellungen</param>
        /// <returns>den converter</returns>
        protected override IConverter GetDocumentConverter(ts_DataActivityBasedPlanBase plan, object settings)
        {
            // These are "as" casts, so a mismatched type passes null into the converter settings
            // instead of throwing here.
            var rptSettings = settings as MasterPlanReportSettings;
            var tmpDayModel = plan as ts_DataDayBasedActivityPlanBase;

            return new MasterPlanFieldConverter(new MasterPlanConverterSettings(rptSettings, tmpDayModel));
        }

        /// <summary>
        /// ermittelt zu einem tag die sichtbare zeitperiode
        /// </summary>
        /// <param name="d">tag</param>
        /// <param name="time">sichtbare periode</param>
        /// <returns>sichtbar von bis</returns>
        protected static Zeitraum GetPeriod(DateTime d, MasterPlanTimes time)
        {
            // A single time row supplies both the start and the end of the period.
            return GetPeriod(d, time, time);
        }

        /// <summary>
        /// ermittelt zu einem tag die sichtbare zeitperiode
        /// </summary>
        /// <param name="d">tag</param>
        /// <param name="time">sichtbare periode am Anfang</param>
        /// <param name="timeLast">sichbare periode am Ende</param>
        /// <returns>sichtbar von bis</returns>
        private static Zeitraum GetPeriod(DateTime d, MasterPlanTimes time, MasterPlanTimes timeLast)
        {
            // The start comes from the first row's start time and day type, and the end from the
            // last row's end time and day type.
            var von = GetDateTime(time.TimeTypeStart, time.TimeStart, d);
            var bis = GetDateTime(timeLast.TimeTypeEnd, timeLast.TimeEnd, d);
            return new Zeitraum(von, bis);
        }

        /// <summary>
        /// Ermittelt den korrekten Start oder Ende der Planzeit.
        /// </summary>
        /// <param name="timetype">Start oder Ende-Zeit</param>
        /// <param name="time">Tageszeit</param>
        /// <param name="baseDate">Datum</param>
        /// <returns>Start oder Ende-Zeit in konkreter Form.</returns>
        private static DateTime GetDateTime(MasterPlanTimeType timetype, DateTime time, DateTime baseDate)
        {
            // Combines the date of baseDate with the given time; any time part of baseDate is
            // dropped first.
            var dateTime = baseDate.Date.AddTime(time);

            switch (timetype)
            {
                // The previous-day type moves the moment back one day. Example: day D at 22:00
                // becomes D-1 at 22:00.
                case MasterPlanTimeType.Vortag:
                    {
                        dateTime = dateTime.AddDays(-1);
                        break;
                    }

                // The following-day type moves it forward, so a period ending at 02:00 on the next
                // day reaches past midnight.
                case MasterPlanTimeType.Folgetag:
                    {
                        dateTime = dateTime.AddDays(1);
                        break;
                    }
            }

            // Any other type keeps the moment on the base day.
            return dateTime;
        }

        /// <summary>
        /// ermittelt eine sichtbare celle
        /// </summary>
        /// <param name="basedate">tag</param>
        /// <param name="planCol">kalendereintrag</param>
        /// <param name="setting">sichtbare celleneinstellung</param>
        /// <param name="rowPeriod">period of a row</param>
        /// <param name="plan">plan</param>
        /// <returns>periode von - bis</returns>
        protected Zeitraum GetCellPeriod(DateTime basedate, ts_DataPlanColumn planCol, MasterPlanColumnSetting setting, Zeitraum rowPeriod, ts_DataDayBasedActivityPlanBase plan)
        {
            // BaseDatePeriod is returned when no valid period can be formed.
            Zeitraum cellPeriod = Jalbeno.Framework.Tools.ts_DateTime.BaseDatePeriod;

            // The column times are stored as offsets from BaseDatePeriod.Start; subtracting that
            // start and adding the base date moves them onto the given day. Example: FromTime at
            // base start + 08:00 becomes basedate 08:00.
            var bis = basedate.Add(setting.ToTime - Jalbeno.Framework.Tools.ts_DateTime.BaseDatePeriod.Start);
            var von = basedate.Add(setting.FromTime - Jalbeno.Framework.Tools.ts_DateTime.BaseDatePeriod.Start);

            // Merged rows span the whole day: the column window is widened to the earliest row
            // start and the latest row end.
            if (planCol.MergeRows)
            {
                // Die zeilen zu einer Merging :-/
                var time = plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeStart).ThenBy(t => t.TimeStart).FirstOrDefault();
                // The latest-ending row, ordered by end day type and then end time of day.
                var timeLast = plan.DayBasedActivityPlanSettings.Times.OrderBy(t => t.TimeTypeEnd).ThenBy(t => t.TimeEnd.Time()).LastOrDefault();

                // aufgrund analysen anzeige veränderungen im start & ende effektiv ermitteln auch bei mergings
                var tEnd = GetDateTime(timeLast.TimeTypeEnd, timeLast.TimeEnd, basedate);
                var tFrom = GetDateTime(time.TimeTypeStart, time.TimeStart, basedate);

                // The column end is only extended, never shortened.
                if (bis < tEnd)
                {
                    bis = tEnd;
                }

                // Likewise, the column start is only moved earlier.
                if (von > tFrom)
                {
                    von = tFrom;
                }

                cellPeriod = new Zeitraum(von, bis);
            }
            else
            {
                // Starten die gezeigte einstellung vor oder länger als die aktivität laufen, hier auf osn setzen
                var realStart = rowPeriod.Start;
                var realEnd = rowPeriod.End;

                if (setting.UseTimeSplitting)
                {
                    // Example: row 12:00–18:00 with column 14:00–20:00 is clipped to 14:00–18:00.
                    if (realStart < von)
                    {
                        realStart = von;
                    }

                    if (realEnd > bis)
                    {
                        realEnd = bis;
                    }
                }

                // An empty or inverted result, such as row 12:00–18:00 with column 19:00–21:00,
                // leaves BaseDatePeriod.
                if (realStart < realEnd)
                {
                    cellPeriod = new Zeitraum(realStart, realEnd);
                }
            }

            return cellPeriod;
        }

        /// <summary>
        /// Ermittelt den Kalendertag gemäß den config daten
        /// </summary>
        /// <param name="planCol">die konfiguration</param>
        /// <returns>einstellung für den kalendertag</returns>
        protected MasterPlanColumnSetting GetMasterPlanColumnSetting(ts_DataPlanColumn planCol)
        {
            // Columns not cached by LoadData are created and stored on first request, so repeated
            // calls return the same instance.
            if (!this.m_settings.TryGetValue(planCol, out MasterPlanColumnSetting setting))
            {
                setting = new MasterPlanColumnSetting(planCol);
                this.m_settings.Add(planCol, setting);
            }

            return setting;
        }

        /// <summary>
        /// formartiert die zelle nach den einstellungen der spalte
        /// </summary>
        /// <param name="cell">das zu formatierende element</param>
        /// <param name="cellSettings">einstellungen der zelle</param>
        /// <param name="plan">der plan für die einstellungen</param>
        /// <param name="date">das datum</param>
        protected void FormatCell(CellElement cell, PlanCellSettings cellSettings, ts_DataDayBasedActivityPlanBase plan, DateTime date)
        {
            // The generator's standard formatting runs first, so the Sunday color below can
            // override its background.
            this.m_activityBasedPlanGeneratorService.FormatCell(cell, cellSettings);

            // The date-based background is applied only when the plan highlights Sundays and the
            // column uses system day colors (a value above zero).
            if (plan.DayBasedActivityPlanSettings.HighlightSundays && cellSettings.Column.UsedSystemDayBasedColors > 0)
            {
                // The color service picks the color for the date, with Color.Empty as the
                // fallback.
                cell.Format.BackColor = this.m_colorService.GetColorForDate(date, Color.Empty, true, cellSettings.Column.UsedSystemDayBasedColors);
            }
        }

        /// <summary>
        /// baut die elemente in die zelle
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="appointments">persstaus</param>
        /// <param name="plan">der kalendereintrag</param>
        /// <param name="cell">die zelle</param>
        /// <param name="cellSettings">celleneinstellungen</param>
        /// <param name="caldict">kalendereinträge als dict</param>
        /// <param name="cellPeriod">die geltende periode</param>
        /// <param name="dateInfoElements">elemente in der textbox für den zugehörigen tag</param>
        /// <param name="settingsDic">einstellungen als dictionary</param>
        /// <returns>ob was geklappt hat</returns>
        protected bool FillCell(DayBasedActivityPlanDocumentBuilderDataModel model, IEnumerable<IAppointment> appointments, ts_DataDayBasedActivityPlanBase plan, CellElement cell, PlanCellSettings cellSettings, IDictionary<DateTime, ts_DataCalendar> caldict, Zeitraum cellPeriod, out IEnumerable<IElement> dateInfoElements, Dictionary<string, object> settingsDic)
        {
            // All new elements are created in the document that owns the cell.
            TsDocument doc = cell.Doc;

            // Without a calendar entry for the cell's start date, nothing is rendered and false is
            // returned.
            if (!caldict.TryGetValue(cellPeriod.Start.Date, out ts_DataCalendar calendareintrag))
            {
                dateInfoElements = Array.Empty<IElement>();
                return false;
            }

            // The special-fields model holds the day data: calendar entry, all statuses, that
            // day's statuses, and travel steps overlapping the cell. The travel steps remain lazy
            // queries over the model lists.
            MasterPlanDataModel converterModel = new MasterPlanDataModel
            {
                BaseDate = cellPeriod.Start,
                DayCalender = calendareintrag,
                AllPersStatus = model.UnfilteredPersStatus,
                PersStatusList = model.PersonStatusByDate.GetOrDefault(cellPeriod.Start.Date, new List<ts_DataPersStatus>(0)),
                PeriodToShow = cellPeriod,
                ProductionTravelSteps = model.ProductionTravelSteps?.Where(ts => ts.Period.OverlapsWith(cellPeriod, PeriodComparisonType.Start)),
                TravelSteps = model.TravelSteps?.Where(ts => ts.Period.OverlapsWith(cellPeriod, PeriodComparisonType.Start))
            };

            // The day's special fields are built first and placed at position 0 with default
            // colors.
            IList<IElement> docContentSpecialFields = this.CreateSpecialFieldsContent(doc, converterModel, cellSettings, settingsDic);
            // In text-field mode this returns the text box holding them, which is passed back to
            // the caller as date info.
            SetDataToCell(doc, cellSettings.Column, docContentSpecialFields, cell, plan, 0, default(BackAndForeColor), out TextElement textBoxSpecialFields);

            if (textBoxSpecialFields != null)
            {
                dateInfoElements = new TextElement[] { textBoxSpecialFields };
            }
            else
            {
                dateInfoElements = Array.Empty<IElement>();
            }

            // When a special-fields box was created, appointments start below it, one
            // MinActivityHeight lower.
            int pos = textBoxSpecialFields != null ? plan.DayBasedActivityPlanSettings.MinActivityHeight : 0;
            bool lastHadElements = false;

            // Appointments are rendered in the order they arrive, which for cells is the sort
            // order of GetActivities, with statuses after it.
            foreach (var appointment in appointments)
            {
                // Without text fields, consecutive appointments are separated by the column's
                // separator text.
                if (!cellSettings.Column.UseTextFields)
                {
                    // A separator is added only if the previous appointment produced content. That
                    // also guarantees the cell has a last child whose format it copies.
                    if (lastHadElements)
                    {
                        cell.ChildElements.Add(new TextElement(doc, cellSettings.Column.AppointmentSeperator ?? string.Empty)
                                                   {
                                                       Format = cell.ChildElements.Last().Format,
                                                   });
                    }
                }

                // Each appointment gets its own converter, scoped to the cell period and given all
                // unfiltered statuses.
                AppointmentConverter appointmentConverter = new AppointmentConverter(new List<IAppointment> { appointment }, cellPeriod, model.UnfilteredPersStatus)
                {
                    SettingsDictionary = settingsDic
                };
                // Stages marked as no-print in the column are suppressed in this converter's
                // output.
                appointmentConverter.SetNoOutputStages(cellSettings.Column.NoPrintStages);
                // MoveNext positions the converter on its single appointment before content is
                // created.
                appointmentConverter.MoveNext();
                var docContent = this.m_activityBasedPlanGeneratorService.CreateContent(cellSettings.Column.Layout, cellSettings.PlanGeneratorSettings, appointmentConverter, doc, true);
                // Appointment colors are passed to the cell only in text-field mode, where they
                // color the text box.
                var appointmentColors = this.GetAppointmentColors(appointment, plan);

                // In text-field mode each appointment with content takes one MinActivityHeight
                // slot. Example: height 20, with a special-fields box, places appointments at 20,
                // 40, 60.
                pos = SetDataToCell(doc, cellSettings.Column, docContent, cell, plan, pos, appointmentColors, out TextElement textElement);
                // The separator decision for the next appointment depends on whether this one
                // produced content.
                lastHadElements = docContent.Count > 0;
            }

            // Once the calendar entry is found, the result is true whatever the appointments
            // produced.
            return true;
        }

        /// <summary>
        /// Gets the appointment colors
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="plan">The plan.</param>
        /// <returns>The Colors as <see cref="BackAndForeColor"/> struct</returns>
        private BackAndForeColor GetAppointmentColors(IAppointment appointment, ts_DataDayBasedActivityPlanBase plan)
        {
            if (appointment is MasterPlanActivityModel model)
            {
                var colors = new BackAndForeColor();
                var activity = model.Activity;
                // The plan's color mode decides the base colors; modes not handled here leave both
                // colors at their defaults.
                switch (plan.PlanSettings.Colors)
                {
                    case MasterPlanColorSetting.Production:
                        {
                            // In production mode, only public activity types take the genre
                            // colors.
                            if (activity.ActivityType.IsPublic)
                            {
                                colors.BackColor = activity.Production.Genre.BackColor;
                                colors.ForeColor = activity.Production.Genre.ForeColor;
                            }

                            break;
                        }

                    case MasterPlanColorSetting.Auff:
                        {
                            // In Auff mode, the activity's title colors are used.
                            colors.BackColor = activity.ColorsTitle.BackColor;
                            colors.ForeColor = activity.ColorsTitle.ForeColor;
                            break;
                        }
                }

                // With activity type colors enabled, each non-empty type color overrides the mode
                // color separately. Example: genre colors red on white and type background blue
                // with an empty foreground give blue on white.
                if (plan.PlanSettings.UseActivityColorTyp)
                {
                    colors.BackColor = activity.ActivityType.BackColor.IsEmptyColor() ? colors.BackColor : activity.ActivityType.BackColor;
                    colors.ForeColor = activity.ActivityType.ForeColor.IsEmptyColor() ? colors.ForeColor : activity.ActivityType.ForeColor;
                }

                return colors;
            }

            // Every other appointment is treated as a person status; another type would throw
            // InvalidCastException here.
            var status = (ts_DataPersStatus)appointment;

            return status.Colors;
        }

        /// <summary>
        /// gibt einstellungen der zelle im kalender
        /// </summary>
        /// <param name="planCol">kalendereintrag</param>
        /// <param name="first">zeile ist die erste</param>
        /// <param name="last">zeile ist die letzte</param>
        /// <param name="settings">einstellungen</param>
        /// <param name="planGeneratorSetting">plan generator einstellungen</param>
        /// <returns>die einstellungen</returns>
        protected PlanCellSettings GetPlanCellSettings(ts_DataPlanColumn planCol, bool first, bool last, MasterPlanConverterSettings settings, PlanGenerationSettings planGeneratorSetting)
        {
            // A cell counts as multi-line when the plan has more than one time row; first and last
            // mark its position in that stack.
            return new PlanCellSettings
            {
                Column = planCol,
                IsMultiLineCell = settings.Plan.DayBasedActivityPlanSettings.Times.Count > 1,
                FirstRowInMultiLine = first,
                LastRowInMultiLine = last,
                PlanGeneratorSettings = planGeneratorSetting
            };
        }

        /// <summary>
        /// setzt alle daten in die zelle
        /// </summary>
        /// <param name="doc">document</param>
        /// <param name="planCol">plan column</param>
        /// <param name="elemets">vorhandenen elemente des zelleninhalts</param>
        /// <param name="cell">die zelle</param>
        /// <param name="calendar">der kalender für die calendar-planung</param>
        /// <param name="pos">aktuelle position in der cell</param>
        /// <param name="colors">die farben</param>
        /// <param name="textBoxElement">textbox für sonderfelder</param>
        /// <returns>positino nach dem einbau</returns>
        private static int SetDataToCell(TsDocument doc, ts_DataPlanColumn planCol, IList<IElement> elemets, CellElement cell, ts_DataDayBasedActivityPlanBase calendar, int pos, BackAndForeColor colors, out TextElement textBoxElement)
        {
            // The text box is null unless text-field mode produced one.
            textBoxElement = null;

            if (planCol.UseTextFields)
            {
                // Empty content adds nothing and leaves pos unchanged.
                if (elemets.Count > 0)
                {
                    // The box is as wide as the cell, one MinActivityHeight tall, and placed at
                    // the current vertical position.
                    textBoxElement = new TextElement(doc)
                    {
                        Size = new Size((int)cell.Width, calendar.DayBasedActivityPlanSettings.MinActivityHeight),
                        Position = new Point(0, pos),
                    };

                    // The format is cloned with the appointment's background so that the box's
                    // format is changed independently of the default.
                    textBoxElement.Format = textBoxElement.Format.Clone(colors.BackColor);
                    textBoxElement.Format.ForeColor = colors.ForeColor;
                    // The next box goes directly below this one.
                    pos += calendar.DayBasedActivityPlanSettings.MinActivityHeight;
                    textBoxElement.ChildElements.AddRange(elemets);
                    // The box takes its alignment from the last content element.
                    textBoxElement.Format.HorizontalAlignment = elemets.Last().Format.HorizontalAlignment;
                    cell.ChildElements.Add(textBoxElement);
                }
            }
            else
            {
                // Without text fields, the elements are appended directly to the cell, and the
                // position does not move.
                cell.ChildElements.AddRange(elemets);
            }

            return pos;
        }

        /// <summary>
        /// ermittelt die höhe einer zelle
        /// </summary>
        /// <param name="calendar">kalendereintrag</param>
        /// <param name="planCol">kalenderspalte</param>
        /// <param name="time">zeitkalender eintrag</param>
        /// <returns>die höhe</returns>
        protected double GetHeight(ts_DataActivityCalendar calendar, ts_DataPlanColumn planCol, MasterPlanTimes time)
        {
            // With horizontal days, rows and columns swap, so the height is the column width.
            if (calendar.ActivityCalendarSettings.DisplayDaysHorizontal)
            {
                return planCol.ColumnWidth;
            }

            // Otherwise the height is the time row's minimum height, or -1 when there is no time
            // row.
            return time?.MinRowHeight ?? -1;
        }

        /// <summary>
        /// ermittelt die breite einer zelle
        /// </summary>
        /// <param name="calendar">kalendereintrag</param>
        /// <param name="planCol">kalenderspalte</param>
        /// <param name="time">zeitkalender eintrag</param>
        /// <returns>die breite</returns>
        protected double GetWidth(ts_DataActivityCalendar calendar, ts_DataPlanColumn planCol, MasterPlanTimes time)
        {
            // The width mirrors GetHeight: with horizontal days it is the time row's minimum
            // height, or -1 without a time row.
            if (calendar.ActivityCalendarSettings.DisplayDaysHorizontal)
            {
                return time == null ? -1 : time.MinRowHeight;
            }

            // With vertical days, the width is the column width.
            return planCol.ColumnWidth;
        }

        /// <summary>
        /// Erstellt die Sonderfelder für die entsprechende Zeile
        /// </summary>
        /// <param name="doc">Das aktuelle Dokument</param>
        /// <param name="model">Datenmodell</param>
        /// <param name="sett">Die Einstellung da sie die editierbarkeit steuert</param>
        /// <param name="settingsDic">einstellungen als dictionary</param>
        /// <returns>Eintrag im Dokument</returns>
        private IList<IElement> CreateSpecialFieldsContent(TsDocument doc, MasterPlanDataModel model, PlanCellSettings sett, Dictionary<string, object> settingsDic)
        {
            // The special-fields converter works over one day's data: date, visible period, that
            // day's statuses, all statuses and the travel steps.
            MasterPlanSpecialFieldsConverter converter = new MasterPlanSpecialFieldsConverter(new MasterPlanData(model.BaseDate, model.PeriodToShow, model.PersStatusList.ToList(), model.ProductionplanPersons, model.ProductionPlanCast) { AllPersStatus = model.AllPersStatus, ActivityCount = model.ActivitiesSinceStartOfWeek, TravelSteps = model.TravelSteps, ProductionTravelSteps = model.ProductionTravelSteps })
                                            {
                                                SettingsDictionary = settingsDic
                                            };
            // MoveNext positions the converter on that day before content is created.
            converter.MoveNext();

            // The content is laid out with the column's layout and generator settings, in the
            // document given by the caller.
            return this.m_activityBasedPlanGeneratorService.CreateContent(sett.Column.Layout, sett.PlanGeneratorSettings, converter, doc, false);
        }
    }
}
