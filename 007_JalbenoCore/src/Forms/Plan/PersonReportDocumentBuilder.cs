/*
 * Builds a person report of bonus and fee entries for the configured persons, either as a mail
 * merge over a template or as tables drawn directly into a TsDocument. FillDocument takes a
 * PersonReportConfiguration from its settings argument. GetData loads the entries through
 * RoleBonusList, filters them by bonus and sorts them. With a template, BuildGroups turns the
 * entries into RoleBonusGroup objects with sums, and the document gets merge converters. Without
 * one, CreateDocument writes a heading, one table per group with a sum row, and a grand total.
 * CreateTable, CreateDocument and AddTableWithSum share the fields m_row, m_cols and m_sumCol, so
 * a table must be created before rows are written into it.
 */
using System.Globalization;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.MailMerge;
using Jalbeno.Core.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan;

/// <summary>
/// PersonReportDocumentBuilder documet builder for person bonuses
/// </summary>
public class PersonReportDocumentBuilder : IDocumentBuilder<ts_DataPersonReport>, IMailMergeInfoProvider, IConfigurable<string>
{
    /// <summary>
    /// Passed to SetTemplate on the template route; nothing else in the class uses it.
    /// </summary>
    private readonly IDocumentOutputService m_dos;

    /// <summary>
    /// Inserted into the header text as the first format argument in CreateDocument; nothing in
    /// this class assigns it another value.
    /// </summary>
    private readonly string m_descriptionOfSelection = string.Empty;

    /// <summary>
    /// Set by FillDocument from the settings argument and read by CreateDocument afterwards, so
    /// FillDocument must run first.
    /// </summary>
    private PersonReportConfiguration? m_configuration;

    /// <summary>
    /// Target of the direct-drawing route; FillDocument assigns it just before CreateDocument runs.
    /// </summary>
    private TsDocument m_document = null!;

    /// <summary>
    /// Created in CreateDocument; the first row of each group uses it, sum rows use clones of it,
    /// and the borderless row format is derived from it.
    /// </summary>
    private TsFormat m_normalFormat = null!;

    /// <summary>
    /// Shown in the heading of the directly drawn document as the second format argument.
    /// </summary>
    private Zeitraum m_period;

    /// <summary>
    /// Index of the table row being written. CreateTable sets it to 1 below header row 0,
    /// CreateDocument advances it after each data row, and AddTableWithSum writes the sum row at
    /// this index. The increment before the loop is overwritten when the first table is created.
    /// </summary>
    private int m_row;

    /// <summary>
    /// Copied from the configuration; it decides when a new group starts, what the group heading
    /// says and which columns the table has.
    /// </summary>
    private ts_DataPersonReport.SortingBy m_sorting;

    /// <summary>
    /// Column definitions of the current table, rebuilt by every CreateTable call. Each Cell holds
    /// a value function, a format function, a width, a header and an optional format string.
    /// </summary>
    private List<Cell> m_cols = null!;

    /// <summary>
    /// Index of the last column (the bonus value), which is summed, and the sum row's first cell
    /// spans all columns before it. With Person sorting there are 7 columns, so this is 6; with
    /// production or activity sorting there are 8, so it is 7.
    /// </summary>
    private int m_sumCol;

    /// <param name="dos">The document output service from IoC.</param>
    public PersonReportDocumentBuilder(IDocumentOutputService dos)
    {
        m_dos = dos;
    }

    /// <summary>
    /// Cancels the creation of the report
    /// </summary>
    public void Cancel()
    {
    }

    /// <summary>
    /// Flattens the contracts of all configured persons and loads their entries. It then keeps only
    /// the entries selected by bonus, and returns them sorted by ApplySorting.
    /// </summary>
    private static IEnumerable<IRoleBonusFee> GetData(PersonReportConfiguration configuration)
    {
        // Persons whose Contracts is null or empty are skipped, so SelectMany never gets a null
        // list.
        var contracts = configuration.Persons.Where(n => n.Contracts != null && n.Contracts.Count > 0).SelectMany(p => p.Contracts).ToList();
        IList<IRoleBonusFee> data;
        // Three load paths: the Spväd module loads rapport bonuses, ByBasicCast loads calculation
        // bonuses, and otherwise all bonuses and fees are loaded with the engage cause. The
        // production is optional and is passed as a one-element array or as null.
        if (configuration.Module == ts_Module.Spväd)
        {
            data = RoleBonusList.GetRapportBonuses(new ReportPeriod(configuration.Period), contracts.Select(n => n.Contract).ToList(), configuration.Production == null ? null : new[] { configuration.Production });
        }
        else if (configuration.ByBasicCast)
        {
            // The calculation path restricts activities to the base category Erzeugung and to the
            // configured production, which may be null.
            var activityFilter = new ActivityFilter(configuration.Period);
            activityFilter.BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Erzeugung;
            activityFilter.Production = configuration.Production;
            data = RoleBonusList.GetCalculationBonusByBasicCast(activityFilter, contracts.Select(n => n.Contract).ToList(), false);
        }
        else
        {
            data = RoleBonusList.LoadDataAllBonusAndFee(new ReportPeriod(configuration.Period), contracts.Select(n => n.Contract).ToList(), configuration.EngageCause, configuration.Production == null ? null : new[] { configuration.Production }, null, false, null, true);
        }

        var result = new List<IRoleBonusFee>();
        // If neither Bonuses nor PositionsWithoutBonus is set, every entry passes. Otherwise the
        // result joins the entries whose Bonus is in the selection with, when
        // PositionsWithoutBonus is true, the entries without a Bonus. For example, Bonuses null
        // and PositionsWithoutBonus false gives an empty result.
        if (configuration.Bonuses != null || configuration.PositionsWithoutBonus.HasValue)
        {
            if (configuration.Bonuses != null)
            {
                // A set gives fast lookups for each entry.
                var bonusesSet = configuration.Bonuses.ToHashSet();
                result.AddRange(data.Where(d => bonusesSet.Contains(d.Bonus)));
            }

            if (configuration.PositionsWithoutBonus.HasValue && configuration.PositionsWithoutBonus.Value)
            {
                result.AddRange(data.Where(d => d.Bonus == null));
            }
        }
        else
        {
            result = data.ToList();
        }

        // Sorting runs after filtering, so the two appended parts end up in one order.
        return ApplySorting(configuration, result);
    }

    /// <inheritdoc />
    public void FillDocument(TsDocument doc, ts_DataPersonReport plan, object? settings)
    {
        PersonReportData report;
        m_configuration = (PersonReportConfiguration?)settings;

        if (m_configuration!.Persons == null || m_configuration.Persons.Count == 0)
        {
            return;
        }

        // A template selects the mail-merge route; otherwise the document is drawn directly.
        if (m_configuration.Report.Template != null)
        {
            var rbGroups = BuildGroups(m_configuration, GetData(m_configuration));
            // When no entries are found, nothing is set on the document.
            if (rbGroups.Count == 0)
            {
                return;
            }

            // The totals are the sums of the group sums, so they match the group figures exactly.
            report = new PersonReportData
            {
                Data = rbGroups,
                BonusSumTotal = rbGroups.Sum(g => g.BonusSumGroup),
                SalesTaxSumTotal = rbGroups.Sum(g => g.SalesTaxSumGroup),
                DayFeeSumTotal = rbGroups.Sum(g => g.DayFeeSumGroup),
                IsCalculation = m_configuration.ByBasicCast,
                Period = m_configuration.Period,
                Sorting = m_configuration.Sorting,
                Production = m_configuration.Production
            };

            FillDocument(doc, m_configuration.Report.Template, report, m_configuration.Report.ReportConfiguration.PageSettings, m_configuration.Report.ReportConfiguration.UsePageSettingsFromTemplate);
        }
        else
        {
            // These fields carry the configuration into CreateDocument, which takes no parameters.
            m_period = m_configuration.Period;
            m_document = doc;
            m_sorting = m_configuration.Sorting;
            CreateDocument();
        }
    }

    /// <summary>
    /// Writes the configured paper, orientation and margins into the document and sets all three
    /// UseFromTemplate flags to the same value before applying the template. The region data source
    /// name "rolebonusgroups" feeds the group converter; it is the same key that GetConverters
    /// offers, while the top-level fields come from PersonReportDataConverter.
    /// </summary>
    private void FillDocument(TsDocument doc, ts_DataTemplate template, PersonReportData report, PageSettings pageSettings, bool usePageSettingsFromTemplate)
    {
        doc.PaperKind = pageSettings.PaperKind;
        doc.Landscape = pageSettings.LandScape;
        doc.PageMargins.Left = pageSettings.Margins.Left;
        doc.PageMargins.Right = pageSettings.Margins.Right;
        doc.PageMargins.Top = pageSettings.Margins.Top;
        doc.PageMargins.Bottom = pageSettings.Margins.Bottom;
        doc.UseLandscapeFromTemplate = usePageSettingsFromTemplate;
        doc.UseMarginsFromTemplate = usePageSettingsFromTemplate;
        doc.UsePaperKindFromTemplate = usePageSettingsFromTemplate;
        doc.SetTemplate(m_dos, template);
        doc.MailMergeOptions = new TsDocumentMailMergeOptions
        {
            RegionMailMergeDataSources = new object[]
            {
                new FieldConverterDataSource(new RoleBonusGroupConverter(report.Data), "rolebonusgroups")
            },
            FieldConverter = new PersonReportDataConverter(report)
        };
    }

    /// <summary>
    /// LINQ GroupBy keeps keys in the order they first appear and keeps item order inside each
    /// group, so the sort from GetData carries into the groups. Each group gets a title from its
    /// first item and sums of bonus value, sales tax and day fee.
    /// </summary>
    private static IList<RoleBonusGroup> BuildGroups(PersonReportConfiguration configuration, IEnumerable<IRoleBonusFee> data)
    {
        var grouping = GetGroupingFunction(configuration);

        // Keys may be null with production grouping when an entry has no activity; GroupBy accepts
        // null, so all such entries form one group.
        var roleBonusGroups = data.GroupBy(grouping);

        var result = new List<RoleBonusGroup>();

        foreach (var roleBonusGroup in roleBonusGroups)
        {
            var group = new RoleBonusGroup
            {
                GroupingKey = roleBonusGroup.Key,
                Items = roleBonusGroup.ToList()
            };
            // Groups produced by GroupBy always have at least one item, so the first item is
            // present here.
            group.Title = GetGroupTitle(configuration, group.Items.FirstOrDefault()!);
            group.BonusSumGroup = group.Items.Sum(bonus => bonus.GetBonusValue());
            group.SalesTaxSumGroup = group.Items.Sum(bonus => bonus.GetSalesTaxValue());
            group.DayFeeSumGroup = group.Items.Sum(bonus => bonus.GetDayFee());
            result.Add(group);
        }

        return result;
    }

    /// <summary>
    /// Chooses the title builder that matches the grouping from GetGroupingFunction. A sorting
    /// value outside the five handled cases throws ArgumentOutOfRangeException with its numeric
    /// value.
    /// </summary>
    private static string GetGroupTitle(PersonReportConfiguration configuration, IRoleBonusFee firstRoleBonusFeeItem)
    {
        switch (configuration.Sorting)
        {
            case ts_DataPersonReport.SortingBy.ProductionNumberRetpDateTime:
            case ts_DataPersonReport.SortingBy.ProductionNumberDateTime:
                return GetTitleByProduction(firstRoleBonusFeeItem);
            case ts_DataPersonReport.SortingBy.ActivityTimeRetp:
                return GetTitleByActivity(firstRoleBonusFeeItem);
            case ts_DataPersonReport.SortingBy.Person:
                return GetTitleByPerson(firstRoleBonusFeeItem);
            case ts_DataPersonReport.SortingBy.Contract:
                return GetTitleByContract(firstRoleBonusFeeItem);
            default:
                throw new ArgumentOutOfRangeException($"The value {(ts_DataPersonReport.SortingBy)configuration.Sorting:d} is not defined in enum {((ts_DataPersonReport.SortingBy)configuration.Sorting).GetType().Name}.");
        }
    }

    /// <summary>
    /// Personnel number and full name, followed by the day-fee text in currency format when the
    /// first item's day fee is above zero.
    /// </summary>
    private static string GetTitleByContract(IRoleBonusFee firstRoleBonusFeeItem)
    {
        var result = firstRoleBonusFeeItem.Contract.Person.PersonnelNo.AddWithSpace(firstRoleBonusFeeItem.Contract.Person.Fullname);
        var dayFee = firstRoleBonusFeeItem.GetDayFee();
        if (dayFee > 0)
        {
            result = result.AddWithSpace(string.Format(Resources.PersonReportDocumentBuilder_DayFeeText, dayFee.ToString("C")));
        }

        return result;
    }

    /// <summary>
    /// Person and Contract sortings group by person or contract and ActivityTimeRetp by activity.
    /// The two production sortings fall through to the activity's production, which is null when
    /// the entry has no activity. Keys compare by the objects' own equality.
    /// </summary>
    private static Func<IRoleBonusFee, object> GetGroupingFunction(PersonReportConfiguration configuration)
    {
        if (configuration.Sorting == ts_DataPersonReport.SortingBy.Person)
        {
            return bonus => bonus.Contract.Person;
        }

        if (configuration.Sorting == ts_DataPersonReport.SortingBy.Contract)
        {
            return bonus => bonus.Contract;
        }

        if (configuration.Sorting == ts_DataPersonReport.SortingBy.ActivityTimeRetp)
        {
            return bonus => bonus.Activity;
        }

        return bonus => bonus.Activity?.Production;
    }

    /// <summary>
    /// Every ordering puts entries with the same grouping key next to each other. CreateDocument
    /// relies on this, because it starts a new table whenever the key differs from the previous
    /// entry. PersonId after KeyName keeps people with equal names apart, and a sorting outside the
    /// cases leaves the order unchanged.
    /// </summary>
    private static IEnumerable<IRoleBonusFee> ApplySorting(PersonReportConfiguration configuration, IEnumerable<IRoleBonusFee> data)
    {
        switch (configuration.Sorting)
        {
            case ts_DataPersonReport.SortingBy.Person:
                data = data.OrderBy(l => l.Contract.Person.KeyName).ThenBy(l => l.Contract.Person.PersonId).ThenBy(l => l.Period);
                break;
            case ts_DataPersonReport.SortingBy.ProductionNumberRetpDateTime:
                data = data.OrderBy(l => l.Title).ThenBy(l => l.Period).ThenBy(l => l.ActivityId).ThenBy(l => l.Contract.Person.KeyName).ThenBy(l => l.Contract.Person.PersonId);
                break;
            case ts_DataPersonReport.SortingBy.ProductionNumberDateTime:
                data = data.OrderBy(l => l.Title).ThenBy(l => l.Contract.Person.KeyName).ThenBy(l => l.Contract.Person.PersonId).ThenBy(l => l.Period).ThenBy(l => l.ActivityId);
                break;
            case ts_DataPersonReport.SortingBy.ActivityTimeRetp:
                data = data.OrderBy(l => l.Period).ThenBy(l => l.ActivityId).ThenBy(l => l.Contract.Person.KeyName).ThenBy(l => l.Contract.Person.PersonId);
                break;
            case ts_DataPersonReport.SortingBy.Contract:
                // Items are kept together per person and contract, then ordered by period.
                data = data.OrderBy(l => l.Contract.Person.KeyName).ThenBy(l => l.Contract.Person.PersonId).ThenBy(l => l.Contract.ContractId).ThenBy(l => l.Period);
                break;
        }
        return data;
    }

    /// <summary>
    /// Draws the report without a template. It sets the default footer and fixed margins, adds the
    /// heading, then walks the sorted entries, opening a new table whenever the group key changes.
    /// </summary>
    private void CreateDocument()
    {
        Dependency.Resolve<IDocumentBuilder>().SetFooterDefault(m_document);

        m_document.PageMargins.Bottom = 5;
        m_document.PageMargins.Top = 5;
        m_document.PageMargins.Left = 15;
        m_document.PageMargins.Right = 7;

        // sumPerGroup collects the value column of the open table; sumTotal receives each group
        // sum when its table is closed.
        double sumPerGroup = 0;
        double sumTotal = 0;

        m_normalFormat = new TsFormat();
        m_normalFormat.Border.SetForAllDefault();
        m_normalFormat.Font = ts_evt.DefaultFont;

        // fBDelete is a clone made with TsBorderStyle.None and is used for every row after the
        // first in a group. fHeader is a bold clone for the header row.
        var fBDelete = m_normalFormat.Clone(TsBorder.TsBorderStyle.None);
        var fHeader = m_normalFormat.Clone(FontStyle.Bold);

        // The ByBasicCast flag picks between the calculation and non-calculation header text.
        var headerText = m_configuration!.ByBasicCast ? Resources.PersonReportDocumentBuilder_CreateDocument_HeaderTextIfIsCalculation : Resources.PersonReportDocumentBuilder_CreateDocument_HeaderTextIfNotIsCalculation;

        var te = new TextElement(m_document, string.Format(headerText, m_descriptionOfSelection, m_period))
        {
            Format =
            {
                Font = new Font(ts_evt.DefaultFontFamily, 14, FontStyle.Bold)
            }
        };
        m_document.Elements.Add(te);
        m_document.Elements.Add(new TextElement(m_document, Environment.NewLine));

        // Stays null until the first group opens, and the loop tests this.
        TableElement? ptTable = null;
        m_row++;
        // Holds the key of the open group: PersonId, ActivityId (0 when null), ContractId, or
        // ProductionId (0 without an activity).
        var currentId = 0;
        foreach (var roleBonusGroup in GetData(m_configuration))
        {
            TsFormat aktFormat;
            var newId = false;
            // For ActivityTimeRetp and the production sortings, a null ptTable forces a table for
            // the first entry even when its key is 0. For example, ActivityIds 5, 5 and null give
            // keys 5, 5 and 0, so tables open at the first and third entries.
            switch (m_sorting)
            {
                case ts_DataPersonReport.SortingBy.Person:
                    newId = currentId != roleBonusGroup.Contract.PersonId;
                    break;
                case ts_DataPersonReport.SortingBy.ActivityTimeRetp:
                    newId = ptTable == null || currentId != roleBonusGroup.ActivityId.GetValueOrDefault();
                    break;
                case ts_DataPersonReport.SortingBy.Contract:
                    newId = currentId != roleBonusGroup.Contract.ContractId;
                    break;

                default:
                    newId = ptTable == null || currentId != (roleBonusGroup.Activity?.ProductionId ?? 0);
                    break;
            }
            // The previous table gets its sum row and is added to the document before the next
            // heading is written.
            if (newId)
            {
                //FootElement
                if (ptTable != null)
                {
                    AddTableWithSum(ptTable, ref sumPerGroup, ref sumTotal);
                }
                //Neu erzeugen
                string text;
                // Heading text per sorting. For Person and Contract, the day fee comes from the
                // contract engagement on the entry's start date and is formatted into the text
                // without a currency format string.
                switch (m_sorting)
                {
                    case ts_DataPersonReport.SortingBy.ProductionNumberDateTime:
                    case ts_DataPersonReport.SortingBy.ProductionNumberRetpDateTime:
                        text = roleBonusGroup.Title;
                        var cost = roleBonusGroup.CostUnit;
                        if (cost != null)
                        {
                            text = text.AddWithBrackets(cost.Number);
                        }
                        break;
                    case ts_DataPersonReport.SortingBy.ActivityTimeRetp:
                        text = roleBonusGroup.Period.Start.ToString("d");
                        if (roleBonusGroup.Activity != null)
                        {
                            text = text.AddWithSpace(roleBonusGroup.Period.Start.ToShortTimeString()).AddWithSpace(roleBonusGroup.Activity.ActivityType.Name).AddWithSpace(roleBonusGroup.Activity.Title);
                        }
                        var cost2 = roleBonusGroup.CostUnit;
                        if (cost2 != null)
                        {
                            text = text.AddWithBrackets(cost2.Number);
                        }
                        break;
                    case ts_DataPersonReport.SortingBy.Person:
                        text = roleBonusGroup.Contract.Person.PersonnelNo + " " + roleBonusGroup.Contract.Person.Fullname;
                        var dayFee = GetDayFee(roleBonusGroup);
                        if (dayFee > 0)
                        {
                            text = text.AddWithSpace(string.Format(Resources.PersonReportDocumentBuilder_DayFeeText, dayFee));
                        }
                        break;
                    case ts_DataPersonReport.SortingBy.Contract:
                        text = roleBonusGroup.Contract.Period + " " + roleBonusGroup.Contract.Person.Fullname;
                        var dayFeeContract = GetDayFee(roleBonusGroup);
                        if (dayFeeContract > 0)
                        {
                            text = text.AddWithSpace(string.Format(Resources.PersonReportDocumentBuilder_DayFeeText, dayFeeContract));
                        }
                        break;
                    default:
                        text = string.Empty;
                        break;
                }

                // Adds a blank paragraph before every heading except when the previous key is 0,
                // which includes the first group.
                if (currentId != 0)
                {
                    m_document.Elements.Add(new TextElement(m_document, string.Empty));
                }
                m_document.Elements.Add(new TextElement(m_document, text) { Format = new TsFormat { Font = new Font(ts_evt.DefaultFontFamily, 12, FontStyle.Bold) } });
                // Rebuilds m_cols and m_sumCol for the sorting and resets m_row to 1.
                ptTable = CreateTable(fHeader);

                if (m_sorting == ts_DataPersonReport.SortingBy.Person)
                {
                    currentId = roleBonusGroup.Contract.PersonId;
                }
                else if (m_sorting == ts_DataPersonReport.SortingBy.ActivityTimeRetp)
                {
                    currentId = roleBonusGroup.ActivityId.GetValueOrDefault();
                }
                else if (m_sorting == ts_DataPersonReport.SortingBy.Contract)
                {
                    currentId = roleBonusGroup.Contract.ContractId;
                }
                else
                {
                    currentId = roleBonusGroup.Activity?.ProductionId ?? 0;
                }

                // Only the first row of a group keeps borders; later rows use the borderless
                // clone.
                aktFormat = m_normalFormat;
            }
            else
            {
                aktFormat = fBDelete;
            }
            // The new row is appended at index m_row, which the loop below fills.
            ptTable!.AddNewRow();

            // Canceled activities get a strikeout font on a clone, so the shared format objects
            // stay unchanged. The base font comes from cell 4 of the current row.
            if (roleBonusGroup.Activity != null && roleBonusGroup.Activity.IsCanceled)
            {
                aktFormat = (TsFormat)aktFormat.Clone();
                aktFormat.Font = new Font(ptTable.Rows[m_row].Cells[4].Format.Font, FontStyle.Strikeout);
            }

            // Each column's value function fills its cell, and the format function runs only for
            // cells whose value is not null.
            for (var colNr = 0; colNr < m_cols.Count; colNr++)
            {
                var c = m_cols[colNr];

                if (colNr == m_sumCol)
                {
                    // The unboxing cast needs the sum column's function to return a boxed double;
                    // any other type throws InvalidCastException.
                    var val = (double)c.TextFunction.Invoke(roleBonusGroup);
                    ptTable.Rows[m_row].Cells[colNr].Value = val;
                    sumPerGroup += val;
                }
                else
                {
                    ptTable.Rows[m_row].Cells[colNr].Value = c.TextFunction.Invoke(roleBonusGroup);
                }

                if (ptTable.Rows[m_row].Cells[colNr].Value != null)
                {
                    ptTable.Rows[m_row].Cells[colNr].Format = c.FormatFunction.Invoke(roleBonusGroup, aktFormat);
                }
            }

            m_row++;
        }
        //Footelement
        if (ptTable != null)
        {
            AddTableWithSum(ptTable, ref sumPerGroup, ref sumTotal);
        }
        // The grand total is the sum of all group sums added by AddTableWithSum.
        m_document.Elements.Add(new TextElement(m_document, "\n" + string.Format(Resources.PersonReportDocumentBuilder_CreateDocument_TotalSumText, sumTotal))
        {
            Format = new TsFormat
            {
                Font = new Font(ts_evt.DefaultFontFamily, 12, FontStyle.Bold)
            }
        });
    }

    /// <summary>
    /// Event raised for progress notifications.
    /// </summary>
#pragma warning disable CS0067
    public event StatusChangedEventHandler ProgressChanged;
#pragma warning restore CS0067

    /// <summary>
    /// Appends a sum row whose first cell spans the columns before the sum column and shows the
    /// group sum right-aligned in currency format. It adds the sum to the total, resets the group
    /// sum and only then adds the table to the document, so each table follows its heading. For
    /// example, values 10.5 and 4.5 give a sum row of 15 and raise sumTotal by 15.
    /// </summary>
    private void AddTableWithSum(TableElement te, ref double sumPerGroup, ref double sumTotal)
    {
        te.AddNewRow();
        te.Rows[m_row].Cells[0].ColSpan = m_sumCol;
        te.Rows[m_row].Cells[0].Format = (TsFormat)m_normalFormat.Clone();
        te.Rows[m_row].Cells[m_sumCol].Value = sumPerGroup;
        te.Rows[m_row].Cells[m_sumCol].FormatString = "C";
        te.Rows[m_row].Cells[m_sumCol].Format = (TsFormat)m_normalFormat.Clone();
        te.Rows[m_row].Cells[m_sumCol].Format.HorizontalAlignment = HAlign.Right;
        sumTotal += sumPerGroup;

        sumPerGroup = 0;
        m_document.Elements.Add(te);
        te = null!;
    }

    /// <summary>
    /// Day fee of the engagement on the entry's contract, taken for the date part of the period
    /// start.
    /// </summary>
    private static double GetDayFee(IRoleBonusFee bonusFee)
    {
        var dayFee = ts_DataContractEngagement.GetDayFeeByDate(bonusFee.Contract, bonusFee.Period.Start.Date);
        return dayFee;
    }

    /// <summary>
    /// The first two columns show the weekday ("ddd") and the date and time ("g") of the period
    /// start. Person and Contract sortings then add production and cost unit columns, while the
    /// other three add last name, personnel number and day fee. Role, bonus name and bonus value
    /// close every table.
    /// </summary>
    private TableElement CreateTable(TsFormat fHeader)
    {
        m_cols = new List<Cell>(7)
        {
            new(
                bonus => bonus.Period.Start,
                (bonus, f) => f,
                8,
                Resources.PersonReportDocumentBuilder_CreateTable_WeekdayColumnCaption,
                "ddd"),
            new(
                bonus => bonus.Period.Start,
                (bonus, f) => f,
                32,
                Resources.PersonReportDocumentBuilder_CreateTable_DateColumnCaption,
                "g")
        };
        switch (m_sorting)
        {
            case ts_DataPersonReport.SortingBy.Person:
            case ts_DataPersonReport.SortingBy.Contract:
                // The production column joins the entry title and the activity type's short print
                // name with a space, or uses the title alone when there is no activity.
                m_cols.Add(new Cell(
                    bonus => bonus.Title.Add(bonus.Activity == null ? string.Empty : bonus.Activity.ActivityType.ShortPrintName, " "),
                    (bonus, f) => f,
                    37,
                    Resources.PersonReportDocumentBuilder_CreateTable_ProductionColumnCaption)
                );
                m_cols.Add(new Cell(
                        bonus => bonus.CostUnit?.Number ?? string.Empty,
                        (bonus, f) => f,
                        25,
                        Resources.PersonReportDocumentBuilder_CreateTable_CostUnitColumnCaption)
                );
                break;
            case ts_DataPersonReport.SortingBy.ProductionNumberRetpDateTime:
            case ts_DataPersonReport.SortingBy.ProductionNumberDateTime:
            case ts_DataPersonReport.SortingBy.ActivityTimeRetp:
                m_cols.Add(new Cell(
                    bonus => bonus.Contract.Person.LastName,
                    (bonus, f) => f,
                    34,
                    Resources.PersonReportDocumentBuilder_CreateTable_PersonColumnCaption)
                );
                m_cols.Add(new Cell(
                    bonus => bonus.Contract.Person.PersonnelNo,
                    (bonus, f) => f,
                    15,
                    Resources.PersonReportDocumentBuilder_CreateTable_PersonnelNoColumnCaption)
                );
                m_cols.Add(new Cell(
                    bonus => GetDayFee(bonus),
                        (bonus, f) => f,
                        20,
                        Resources.PersonReportDocumentBuilder_CreateTable_DayFeeColumnCaption)
                { StringFormat = "C" }
                );
                break;
        }
        m_cols.Add(new Cell(
            bonus => bonus.RoleBonusDescription,
            (bonus, f) => f,
            39,
            Resources.PersonReportDocumentBuilder_CreateTable_RoleColumnCaption)
        );

        m_cols.Add(new Cell(
            bonus => bonus.Bonus == null ? string.Empty : bonus.Bonus.Name,
            (bonus, f) => f,
            24,
            Resources.PersonReportDocumentBuilder_CreateTable_BonusColumnCaption)
        );

        // The value column is right-aligned through a cloned format, so the passed format stays
        // unchanged, and its header is the current culture's currency symbol.
        m_cols.Add(new Cell(
            bonus => bonus.GetBonusValue(),
            (bonus, f) =>
            {
                var wk = (TsFormat)f.Clone();
                wk.HorizontalAlignment = HAlign.Right;
                return wk;
            },
            20,
            CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)
        { StringFormat = "C" }
        );
        // The last column added is the summed column, and AddTableWithSum uses this index.
        m_sumCol = m_cols.Count - 1;

        var retval = new TableElement(m_document, m_cols.Count);
        retval.Format.Border.SetForAllBold();

        retval.SetDefaultRowHeight(0, HeightRule.Auto);

        // Row 0 is the header row, so data rows start at index 1.
        retval.HeaderRowCount = 1;
        retval.AddNewRow();
        m_row = 1;
        // Copies each column's format, format string, width and sum flag, and writes bold header
        // captions.
        for (var colNr = 0; colNr < m_cols.Count; colNr++)
        {
            retval.Cols[colNr].Format = m_cols[colNr].Format;
            retval.Cols[colNr].FormatString = m_cols[colNr].StringFormat;
            retval.Cols[colNr].ColWidth = m_cols[colNr].ColWidth;
            retval.Cols[colNr].WithSum = m_cols[colNr].WithSum;
            retval.Rows[0].Cells[colNr].Format = fHeader;
            retval.Rows[0].Cells[colNr].Text = m_cols[colNr].Header;
        }

        return retval;
    }

    /// <summary>
    /// Same text as the contract title: personnel number, full name and, when above zero, the first
    /// item's day fee in currency format.
    /// </summary>
    [System.ComponentModel.LocalizableAttribute(true)]
    private static string GetTitleByPerson(IRoleBonusFee firstRoleBonusFeeItem)
    {
        var result = firstRoleBonusFeeItem.Contract.Person.PersonnelNo.AddWithSpace(firstRoleBonusFeeItem.Contract.Person.Fullname);
        var dayFee = firstRoleBonusFeeItem.GetDayFee();
        if (dayFee > 0)
        {
            result = result.AddWithSpace(string.Format(Resources.PersonReportDocumentBuilder_DayFeeText, dayFee.ToString("C")));
        }

        return result;
    }

    /// <summary>
    /// Start in "g" format, then the activity title, the cost unit number and the activity type
    /// name in brackets. Parts that are missing are left out.
    /// </summary>
    private static string GetTitleByActivity(IRoleBonusFee firstRoleBonusFeeItem)
    {
        var title = firstRoleBonusFeeItem.Period.Start.ToString("g");
        var activity = firstRoleBonusFeeItem.Activity;
        if (activity != null)
        {
            title = title.Add(activity.Title, " ");
        }

        var costUnit = firstRoleBonusFeeItem.CostUnit;
        if (costUnit != null)
        {
            title = title.AddWithSpace(costUnit.Number);
        }

        if (firstRoleBonusFeeItem.Activity != null)
        {
            title = title.AddWithBrackets(firstRoleBonusFeeItem.Activity.ActivityType.Name);
        }

        return title;
    }

    /// <summary>
    /// The entry title, followed by the cost unit number when a cost unit exists.
    /// </summary>
    private static string GetTitleByProduction(IRoleBonusFee firstRoleBonusFeeItem)
    {
        var title = firstRoleBonusFeeItem.Title;
        var costUnit = firstRoleBonusFeeItem.CostUnit;
        if (costUnit != null)
        {
            title = title.AddWithSpace(costUnit.Number);
        }

        return title;
    }

    /// <inheritdoc />
    public void Configure(string configuration)
    {
    }

    /// <inheritdoc />
    public List<MailMergeInfoData> GetConverters()
    {
        var reportConverter = new PersonReportDataConverter((PersonReportData)null);
        var regionDataSources = new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "rolebonusgroups", () => new RoleBonusGroupConverter((RoleBonusGroup)null) }
        };
        var dynamicConverter = new DynamicConverter<PersonReportDataConverter>((PersonReportDataConverter)null, "dynamic.", childConverter: regionDataSources);

        return new List<MailMergeInfoData>
        {
            new ("report", reportConverter),
            new ("dynamic.", dynamicConverter)
        };
    }
}
