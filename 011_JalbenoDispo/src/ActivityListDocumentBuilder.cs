/*
 * Builds an activity list document from an activity plan and its report settings. InternalFillDoc
 * casts the plan and settings, prepares the shared default cell format and calls CreateTSDocument.
 * CreateTSDocument reads the content paths of all plan columns to decide which extra data to load:
 * fees, personnel statuses and overlapping casts. It loads the activities and groups them, then
 * fills one table per group through FillRows, which builds a converter per activity and lets the
 * plan generator service format and fill every column cell. AddTablesToDocument then adds each
 * group table on its own or merges all rows into one combined table.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Jalbeno.Core;
using System.Drawing;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.License;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Dispo.Cast;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Dispo.Plan;
using Jalbeno.Dispo.Properties;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo;

[UsedImplicitly]
public class ActivityListDocumentBuilder : ActivityBasedPlanDocumentBuilderBase
{
    /// <summary>
    /// Shared default cell format, left null until SetDefFormat runs in InternalFillDoc;
    /// GetTableFormat and CreateTableHeader clone it, so building a table or header before that
    /// point would throw.
    /// </summary>
    private TsFormat m_defFormat = null!;

    private readonly IColorService m_colorService;

    private readonly IPlanPermissionsSettingsService m_planPermissionsSettings;

    /// <summary>
    /// Every registered grouping, resolved once in the constructor; GetGrouping takes the first
    /// whose Grouping equals the configured one, and the null-conditional there tolerates a null
    /// result.
    /// </summary>
    private readonly IEnumerable<IActivityListGrouping>? m_groupings;

    public ActivityListDocumentBuilder(
        IColorService colorService,
        IMessageService messageService,
        IActivityBasedPlanGeneratorService activityBasedPlanGeneratorService,
        IPlanPermissionsSettingsService planPermisssionsSettings,
        IConverterConditionSerializerService conditionSerializerService,
        IDocumentOutputService dos)
        : base(messageService, activityBasedPlanGeneratorService, conditionSerializerService, dos)
    {
        m_groupings = Dependency.ResolveAll<IActivityListGrouping>();
        m_colorService = colorService;
        m_planPermissionsSettings = planPermisssionsSettings;
    }

    protected override IConverter GetConverterWithPlanConditions(ts_DataPlanColumnContent field)
    {
        // Ignores the field and returns a converter over a list holding one null appointment, a
        // default second argument and an empty status list.
        return new AppointmentConverter(new List<IAppointment?> {null}, default, new List<ts_DataPersStatus>());
    }

    private void SetDefFormat(ActivityListReportSettings settings)
    {
        // Cell borders take the table style's cell border style and width; GetTableFormat later
        // replaces style and width with the table-level values on a clone.
        m_defFormat = new TsFormat {ForeColor = Color.Black};
        m_defFormat.Border.SetColorForAll(Color.Black);
        m_defFormat.Border.SetStyleForAll(settings.Plan.PlanSettings.TableStyle.CellBorderStyle);
        m_defFormat.Border.SetWidthForAll(settings.Plan.PlanSettings.TableStyle.CellBorderWidth);
    }

    private void SetTableSettings(TableElement te, ActivityListReportSettings settings)
    {
        te.Format = GetTableFormat(settings);
        te.SetDefaultRowHeight(0, HeightRule.Auto);
        te.CellMargings = settings.Plan.PlanSettings.TableStyle.CellMargins;
        // Widths are copied by column index, which needs the table to have at least PlanCols.Count
        // columns; GetAndPrepareTable creates it with exactly that count.
        for (int i = 0; i < settings.Plan.PlanCols.Count; i++)
        {
            te.Cols[i].ColWidth = settings.Plan.PlanCols[i].ColumnWidth;
        }
    }

    private TsFormat GetTableFormat(ActivityListReportSettings settings)
    {
        // Works on a clone so the shared default keeps its cell-level borders for header rows.
        TsFormat format = (TsFormat)m_defFormat.Clone();
        format.Border.SetStyleForAll(settings.Plan.PlanSettings.TableStyle.TableBorderStyle);
        format.Border.SetWidthForAll(settings.Plan.PlanSettings.TableStyle.TableBorderWidth);
        format.Border.SetColorForAll(Color.Black);
        return format;
    }

    private void CreateTSDocument(TsDocument doc, ActivityListReportSettings settings, Dictionary<string, object?> settingsDic, bool isProductionPlan)
    {
        // Collects the content paths of every layout element in every column into a
        // case-insensitive set, which decides what is preloaded and whether fees and statuses are
        // loaded at all.
        HashSet<string> fields = settings.Plan.PlanCols.SelectMany(c => c.Layout)
                                  .Select(c => c.ContentPath).ToHashSet(StringComparer.OrdinalIgnoreCase);

        // The preload settings must be on the filter before the activity collection is created
        // from it below.
        settings.ActivityFilter.Preload = ActivityConverter.SetPreLoadings(fields, isProductionPlan);
        StageConverter.PreLoad(fields);

        ts_DataActivity_C activitiesC = new ts_DataActivity_C(ts_evt.aktConnection, settings.ActivityFilter);
        // Productions of the loaded activities, passed to LoadFees so their costs, roles and cost
        // units can be loaded.
        ts_DataProduction_C prodsC = activitiesC.LoadStuecke();

        // Null when no column uses the fees path or the user lacks the fees licence; converters
        // then get no fee data.
        Dictionary<int, List<FeeCastItems>>? feeDict = LoadFees(settings, fields, activitiesC, prodsC);

        IList<ts_DataActivity> activities = activitiesC;

        // The overlap lookup is built only when the production-only filter is set and the cast
        // check is enabled; otherwise an empty dictionary is passed, so cast lookups per day
        // simply find nothing.
        Dictionary<DateTime, List<ICast>> castsDict = settings.ActivityList.OnlyProductionFilter && !settings.Plan.PlanSettings.DisableCastCheck
            ? GetProductionPlanOverlapping(settings, new ts_DataActivity_C(ts_evt.aktConnection,
                new ActivityFilter(settings.ActivityFilter.Period) {Preload = ActivityFilter.PreLoading.None}))
            : new Dictionary<DateTime, List<ICast>>();

        // The first performance is taken in collection order; e.g. with a rehearsal at 10:00, that
        // performance at 19:00 and another rehearsal the next day, only the later rehearsal is
        // dropped, while all performances stay.
        if (settings.ActivityList.NoRehearsalsAfterFirstPerformance)
        {
            ts_DataActivity? firstPerf = activities.FirstOrDefault(a => a.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance);
            if (firstPerf != null)
            {
                activities = activities.Where(a => (a.Start < firstPerf.Start) || a.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToList();
            }
        }

        // Holds one entry per day of the period, each listing the statuses that overlap that day;
        // it stays empty when no column refers to statuses.
        Dictionary<DateTime, IList<ts_DataPersStatus>> dicStatus = new();
        // Any content path containing "persstatus", including one that starts with it, triggers
        // the status preload.
        if (fields.Any(n => n.IndexOf("persstatus", StringComparison.OrdinalIgnoreCase) >= 0))
        {
            ts_DataPersStatus_C pscs = new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter {PreloadPersons = true, Period = settings.Period});

            foreach (DateTime day in settings.Period.Days)
            {
                // For a day at midnight a status counts when it starts before the next midnight
                // and ends after this one; e.g. a status from 22:00 the evening before until 08:00
                // appears under both days.
                IEnumerable<ts_DataPersStatus> filtered = pscs.Where(ps => ps.Period.Start < day.AddDays(1) && ps.Period.End > day);
                dicStatus.Add(day, filtered.ToList());
            }
        }

        // Without a matching grouping all activities fall under one entry keyed by an empty
        // string, for which CreateGroupHeaderRow writes no row.
        Dictionary<object, List<ts_DataActivity>> cc = GetGroupedActivities(settings, activities);

        settings.Plan.DisplayedActivities.AddRange(activities); //needed to load data correctly

        List<TableElement> tables = new();

        foreach (KeyValuePair<object, List<ts_DataActivity>> tt in cc)
        {
            // Each group gets its own table, filled in this order: group header row, optional
            // column headers, then activity rows.
            TableElement te = GetAndPrepareTable(doc, settings);
            tables.Add(te);
            CreateGroupHeaderRow(tt.Key, te, settings);

            CreateTableHeader(te, settings.ActivityList.ColHeaderOnEachTable, settings);
            // A per-group copy of the caller's dictionary, so GroupKey and the values
            // CreateTSTable adds later do not reach settingsDic or other groups.
            Dictionary<string, object?> dict = new Dictionary<string, object?>(settingsDic, StringComparer.OrdinalIgnoreCase) {["GroupKey"] = tt.Key};
            var data = new ActivityListDocumentData
            {
                Activities = tt.Value,
                CastFees = feeDict,
                Settings = settings,
                Cast = castsDict,
                Status = dicStatus,
                SettingsDict = dict
            };
            CreateTSTable(te, data);
        }

        // The combined table carries column headers only when they are not repeated per table, so
        // in merged output the header appears once at the top.
        TableElement teTotal = GetAndPrepareTable(doc, settings);

        CreateTableHeader(teTotal, !settings.ActivityList.ColHeaderOnEachTable, settings);

        AddTablesToDocument(doc, tables, teTotal, settings);
    }

    [CanBeNull]
    private static Dictionary<int, List<FeeCastItems>>? LoadFees(ActivityListReportSettings settings, HashSet<string> fields, ts_DataActivity_C activitiesC,
        ts_DataProduction_C prod)
    {
        // Matches the exact path "fees", ignoring case, unlike the substring test used for
        // statuses.
        if (!fields.Contains("fees"))
        {
            return null;
        }

        if (!Dependency.Resolve<ILicenseManager>().HasLicenseForProduct(ts_evt.Security.User, JalbenoProduct.DispoFees))
        {
            return null;
        }

        // Costs, seasons, roles and cost units are loaded onto the collections before the fee
        // manager computes fees for the filter period.
        activitiesC.LoadCosts();
        prod.LoadCosts();
        prod.LoadSeasons();
        prod.LoadRoles(null, null, false);
        prod.LoadCostUnits();
        IList<FeeCastItems> fees = new CastFeeManager(settings.ActivityFilter.Period, (IEnumerable<ts_DataOwnerGroup>)null) {MaturityCostTypeFilter = null}.GetCastFees();
        // Fees without an activity id are dropped; the rest are keyed by activity id so each row
        // can find its own fees.
        return fees.Where(n => n.ActivityId.HasValue)
            .GroupBy(n => n.ActivityId!.Value)
            .ToDictionary(n => n.Key, n => n.ToList());
    }

    private static Dictionary<DateTime, List<ICast>> GetProductionPlanOverlapping(ActivityListReportSettings settings, IList<ts_DataActivity> activities)
    {
        // Uses the first production in the filter, so at least one is required, since First throws
        // on an empty list. Results are grouped by the date part of their keys, and all casts of
        // one day are merged into a single list.
        return ActivityPlanTools.LoadProductionPlanOverlapping(activities, settings.Plan.PlanSettings.CastComparisionType, settings.Period,
            settings.ActivityFilter.Productions.First(),
            settings.CheckPersons, settings.WithLocked, settings.ComparisionCastSelection).GroupBy(n => n.Key.Date).ToDictionary(n => n.Key,
            n => n.SelectMany(n2 => n2.Value).ToList());
    }

    [NotNull]
    private Dictionary<object, List<ts_DataActivity>> GetGroupedActivities([NotNull] ActivityListReportSettings settings, [NotNull] IEnumerable<ts_DataActivity> activities)
    {
        IActivityListGrouping? groupingImp = GetGrouping(settings);
        // Returns the grouping's own dictionary, or one entry with every activity when no grouping
        // matches.
        return groupingImp == null
            ? new Dictionary<object, List<ts_DataActivity>> {{string.Empty, activities.ToList()}}
            : groupingImp.GetGroupedActivities(activities, settings);
    }

    [CanBeNull]
    private IActivityListGrouping? GetGrouping([NotNull] ActivityListReportSettings settings)
    {
        return m_groupings?.FirstOrDefault(g => g.Grouping == settings.ActivityList.Grouping);
    }

    private void CreateSubscriptionTable(TsDocument doc, List<ts_DataSubscriptionType> abos, List<TableElement> tables, ts_DataSubscriptionType item,
        ActivityListReportSettings settings)
    {
        TableElement te = GetAndPrepareTable(doc, settings);
        tables.Add(te);
        // Column headers go on every table when ColHeaderOnEachTable is set; otherwise only the
        // first subscription's table gets them, and only when tables stay grouped.
        bool withHeader = settings.ActivityList.ColHeaderOnEachTable || (abos.IndexOf(item) == 0 && settings.ActivityList.GroupTables);

        CreateTableHeader(te, withHeader, settings);

        CreateGroupHeaderRow(item.Name, te, settings);

        // Writes the subscription into the shared activity filter, so it stays set for later use
        // of settings.ActivityFilter.
        settings.ActivityFilter.Subscription = item;
        ts_DataActivity_C activitiesC = new(ts_evt.aktConnection, settings.ActivityFilter);
        List<ts_DataActivity> list = activitiesC.ToList();
    }

    private void CreateTSTable(TableElement te, ActivityListDocumentData data)
    {
        data.SettingsDict ??= new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);

        // An explicit ChangesSinceDate wins; otherwise the permission service supplies the
        // earliest history date allowed for the user and plan.
        data.SettingsDict["HistorySince"] = data.Settings.ChangesSinceDate ?? m_planPermissionsSettings.GetEarliestHistorySinceDate(ts_evt.Security.User, data.Settings.Plan);
        // Travel steps load only when the plan configures accumulated settings for that field
        // name; the production variant also filters by the settings' production.
        LoadTravelStepsIfNeeded(data,"TravelSteps", false);
        if (data.Settings.Production != null)
        {
            LoadTravelStepsIfNeeded(data, "ProductionTravelSteps", true);
        }

        if (data.Settings.ActivityList.DivideRehearsalActivityTypes)
        {
            // Public activity types share one key, int.MaxValue, so they sort last; others group
            // by PremSort. E.g. PremSort values 2 and 5 plus public types give the groups 2, 5 and
            // then the public group.
            IOrderedEnumerable<IGrouping<int, ts_DataActivity>> groups = data.Activities.GroupBy(n => n.ActivityType.IsPublic ? int.MaxValue : n.ActivityType.PremSort)
                .OrderBy(a => a.Key);
            bool prevGroupWasMultiple = false;
            bool isFirstGroup = true;

            foreach (IGrouping<int, ts_DataActivity> g in groups)
            {
                List<ts_DataActivity> activities = g.ToList();

                // A blank separator row goes before any group after the first when it or the
                // previous group has more than one activity; group sizes 1 then 1 get none, 1 then
                // 3 get one.
                if ((prevGroupWasMultiple || activities.Count > 1) && !isFirstGroup)
                {
                    te.AddNewRow();
                }

                // data.Activities is replaced by each group in turn, so after the loop it holds
                // the last group, which is what CreateSumRow receives below.
                data.Activities = activities;
                // True means the run was cancelled; the method returns without a sum row.
                if (FillRows(te, data))
                {
                    return;
                }

                prevGroupWasMultiple = activities.Count > 1;
                isFirstGroup = false;
            }
        }
        else
        {
            if (FillRows(te, data))
            {
                return;
            }
        }

        // The sum row spans all columns, so it is only built when there is at least one.
        if (data.Settings.Plan.PlanCols.Count > 0 && data.Settings.ActivityList.WithSums)
        {
            CreateSumRow(data.Activities.ToList(), te, data.Settings);
        }
    }

    private void LoadTravelStepsIfNeeded(ActivityListDocumentData documentData, string fieldName, bool filterByProduction)
    {
        // Null means the plan has no column configured for this field, so nothing is loaded.
        TravelStepListConverterFieldInnerSettings? accumulatedRepertoireSettings = ActivityPlanTools.GetAccumulatedRepertoireSettings(documentData.Settings.Plan, fieldName);
        if (accumulatedRepertoireSettings is null)
        {
            return;
        }

        var filter = new TravelStepFilter {BookingStatusIds = accumulatedRepertoireSettings.TravelBookingStatus,
            TravelStepTypeIds = accumulatedRepertoireSettings.StepTypeIds, Period = documentData.Settings.Period, PreloadContractsAndPersons = true};
        if (filterByProduction)
        {
            filter.ContractProduction = documentData.Settings.Production;
        }

        IEnumerable<ts_DataTravelStep> repertoireData = new ts_DataTravelStep_C(ts_evt.aktConnection, filter);
        // Stored in the per-group dictionary that FillRows hands to the converter through the
        // document data.
        documentData.SettingsDict[fieldName] = repertoireData;
    }

    private bool FillRows(TableElement te, ActivityListDocumentData documentData)
    {
        int counter = 0;
        DateTime prevDay = DateTime.MinValue;
        // Reads the HistorySince value CreateTSTable put in; a missing or null entry means no
        // changes-since date.
        DateTime? changesSinceDate = documentData.SettingsDict.TryGetValue("HistorySince", out object? obj) && obj != null
            ? (DateTime?)obj
            : null;
        int number = 1;
        foreach (ts_DataActivity activity in documentData.Activities)
        {
            // Both lookups use the activity's Date; a day without entries leaves the list null.
            documentData.Cast.TryGetValue(activity.Date, out List<ICast>? lstCast);
            documentData.Status.TryGetValue(activity.Date, out IList<ts_DataPersStatus>? lstStatus);
            // The date is hidden when the row is on the same calendar day as the previous one;
            // prevDay starts at MinValue, so the first row always shows its date.
            bool hideDate = documentData.Settings.ActivityList.HideDoubleDateEntry && prevDay == activity.Date.Date;
            IConverter<ts_DataActivity> converter = ActivityPlanTools.CreateActivityListConverter(
                activity,
                number,
                lstStatus,
                lstCast,
                documentData);
            // Positions the converter on the activity before any cell content is created from it.
            converter.MoveNext();
            RowElement row = te.AddNewRow();
            // One settings object per row, shared by all of its cells; the Production field is
            // always null here.
            PlanGenerationSettings planGeneratorSettings = new PlanGenerationSettings {ByProduction = false, Plan = documentData.Settings.Plan, ChangesSinceDate = changesSinceDate, Production = null};
            for (int i = 0; i < documentData.Settings.Plan.PlanCols.Count; i++)
            {
                PlanCellSettings setting = new PlanCellSettings
                {
                    Column = documentData.Settings.Plan.PlanCols[i],
                    FirstRowInMultiLine = true,
                    LastRowInMultiLine = true,
                    IsMultiLineCell = false,
                    PlanGeneratorSettings = planGeneratorSettings
                };

                // Each cell is formatted first, then filled from the column layout, then its child
                // elements are aligned to it.
                m_activityBasedPlanGeneratorService.FormatCell(row.Cells[i], setting);
                IList<IElement> elements = m_activityBasedPlanGeneratorService.CreateContent(setting.Column.Layout, planGeneratorSettings, converter, te.Doc, hideDate);
                row.Cells[i].ChildElements.AddRange(elements);
                m_activityBasedPlanGeneratorService.AlignChildelementsWithCell(row.Cells[i]);
            }

            prevDay = activity.Date.Date;
            counter++;
            // Integer percentage of the current list; e.g. row 3 of 12 reports 25. When rehearsal
            // types are divided, the list is one group, so progress restarts for each group.
            OnStatusChanged(counter * 100 / documentData.Activities.Count, string.Empty);
            number++;
            // Cancellation is checked after each row, so the row just built stays in the table.
            if (m_cancel)
            {
                return true;
            }
        }

        return false;
    }

    private TableElement GetAndPrepareTable(TsDocument doc, ActivityListReportSettings settings)
    {
        TableElement te = new(doc, settings.Plan.PlanCols.Count);
        SetTableSettings(te, settings);
        return te;
    }

    private void CreateSumRow(List<ts_DataActivity> list, TableElement te, ActivityListReportSettings settings)
    {
        // Only activities of the performance category are counted.
        int count = list.Count(a => a.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance);

        RowElement row = te.AddNewRow();
        row.Cells[0].Text = string.Format(Resources.ActivityList_TableSum, count);
        row.Cells[0].ColSpan = settings.Plan.PlanCols.Count;
    }

    private void CreateTableHeader(TableElement te, bool withHeader, ActivityListReportSettings settings)
    {
        if (!withHeader)
        {
            return;
        }

        RowElement? row = null;
        // The header count is raised before the row is added and lowered again below if every
        // column header turns out empty.
        te.HeaderRowCount++;
        row = te.AddNewRow();
        row.Format = (TsFormat)m_defFormat.Clone();
        row.Format.BackColor = m_colorService.GetSystemColor(SystemColorType.HeaderBackColor);

        bool isEmpty = true;
        for (int i = 0; i < settings.Plan.PlanCols.Count; i++)
        {
            string text = settings.Plan.PlanCols[i].ColumnHeader;
            row.Cells[i].ChildElements.Add(new TextElement(row.Doc, text));
            row.Cells[i].IsTextWrapped = true;
            if (!string.IsNullOrEmpty(text))
            {
                isEmpty = false;
            }
        }

        // Drops the header row when no column has a header text, so no blank header appears.
        if (isEmpty)
        {
            te.HeaderRowCount--;
            te.Rows.Remove(row);
        }
    }

    private void CreateGroupHeaderRow(object? headerKey, [NotNull] TableElement te, [NotNull] ActivityListReportSettings settings)
    {
        // A null or empty key means ungrouped output, which gets no group header.
        if (headerKey == null || headerKey.Equals(string.Empty))
        {
            return;
        }

        IActivityListGrouping? grouping = GetGrouping(settings);
        if (grouping == null)
        {
            return;
        }

        te.HeaderRowCount++;
        RowElement row = te.AddNewRow();
        row.Cells[0].ColSpan = settings.Plan.PlanCols.Count;

        string? headerFormat = settings.ActivityList.GroupingHeaderFormat;

        // Without a format the key's ToString is shown; otherwise the grouping's key converter
        // evaluates the format string for that key.
        if (string.IsNullOrEmpty(headerFormat))
        {
            row.Cells[0].Text = headerKey.ToString();
        }
        else
        {
            IConverter keyConverter = grouping.GetKeyConverter(headerKey);
            keyConverter.MoveNext();
            row.Cells[0].Text = keyConverter.EvaluateString(headerFormat);
        }

        // Uses the plan's group header font and the system header background color.
        row.Cells[0].Format.Font = settings.Plan.PlanSettings.Font.CreateInfo(settings.Plan.PlanSettings.GroupHeaderFont).GetFont();
        row.Cells[0].Format.BackColor = m_colorService.GetSystemColor(SystemColorType.HeaderBackColor);
    }

    private void AddTablesToDocument(TsDocument doc, List<TableElement> tables, TableElement totalTable, ActivityListReportSettings settings)
    {
        foreach (TableElement table in tables)
        {
            if (settings.ActivityList.GroupTables)
            {
                // A table counts as empty when its rows do not exceed its header rows plus the sum
                // row, if sums are on; e.g. two header rows and a sum row in three rows means no
                // activities, so it is skipped unless EmptyGroups is set.
                int c1 = table.HeaderRowCount;
                if (settings.ActivityList.WithSums)
                {
                    c1++;
                }

                if (settings.ActivityList.EmptyGroups || table.Rows.Count > c1)
                {
                    // An empty text element separates consecutive tables in the document.
                    doc.Elements.Add(new TextElement(doc));
                    doc.Elements.Add(table);
                }
            }
            else
            {
                int c = table.HeaderRowCount;
                if (settings.ActivityList.WithSums)
                {
                    c++;
                }

                if (settings.ActivityList.EmptyGroups || table.Rows.Count > c)
                {
                    foreach (IElement element in table.Rows)
                    {
                        // Rows, including each group's header rows, are re-parented before moving
                        // into the combined table.
                        element.ParentElement = totalTable;
                        totalTable.Rows.Add(element);
                    }
                }
            }
        }

        if (!settings.ActivityList.GroupTables)
        {
            // The combined table is added once, after all group rows have been moved in.
            doc.Elements.Add(totalTable);
        }
    }

    protected override void InternalFillDoc(TsDocument doc, ts_DataActivityBasedPlanBase plan, object? settings, Dictionary<string, object?> settingsDic)
    {
        if (plan == null)
        {
            // Assigning doc only changes the local parameter, so the caller's document is left as
            // it was and nothing is filled.
            doc = new TsDocument();
            return;
        }

        // Both casts throw InvalidCastException when the plan or settings are of another type.
        ts_DataActivityPlan concretePlan = (ts_DataActivityPlan)plan;
        ActivityListReportSettings activityListSettings = (ActivityListReportSettings)settings!;
        // The plan is set on the settings before SetDefFormat, which reads its table style.
        activityListSettings.Plan = concretePlan;
        SetDefFormat(activityListSettings);

        var withProduction = false;
        if (plan is ts_DataDayBasedActivityPlanBase planBase)
        {
            // Only day-based plans can switch on the production filter; it decides which activity
            // data is preloaded.
            withProduction = planBase.DayBasedActivityPlanSettings.WithProductionFilter;
        }

        CreateTSDocument(doc, activityListSettings, settingsDic, withProduction);
    }

    protected override IConverter GetDocumentConverter(ts_DataActivityBasedPlanBase plan, object? settings)
    {
        // Document-level fields are evaluated against the report settings themselves.
        return new ActivityListConverter((ActivityListReportSettings)settings!);
    }
}
