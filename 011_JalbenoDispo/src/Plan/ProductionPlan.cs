/*
 * Builds a production plan document from a filtered set of productions: a header table, one data
 * table (or one per main genre), and an optional table counting performances per main genre.
 * InternalFillDoc is the entry point. It checks the settings type, then CreateDocument sets the
 * shared static default format and CreateTsDocument loads data and appends the tables to the
 * document in order. GetDocumentConverter supplies the converter for document-level placeholders
 * such as plan fields, seasons, stages and genres. m_defFormat must be set before any table is
 * built, because GetTableFormat and CreateTableHeader clone it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Tools.Reporting;

namespace Jalbeno.Dispo.Plan
{
    [UsedImplicitly]
    public class ProductionPlan : ActivityBasedPlanDocumentBuilderBase
    {
        #region Variables Declaration

        /// <summary>
        /// Shared by all instances and overwritten on every CreateDocument call; it holds the
        /// cell-level border style and width that table and header formats are cloned from.
        /// </summary>
        private static TsFormat m_defFormat;
        #endregion

        #region Constructors

        public ProductionPlan([NotNull] IMessageService messageService, [NotNull]
            IActivityBasedPlanGeneratorService generatorService, IConverterConditionSerializerService conditionSerializerService,
            IDocumentOutputService dos)
            : base( messageService, generatorService, conditionSerializerService, dos)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Black text and black cell borders, with style and width taken from the plan's table
        /// style; this must run before any table is built, since the table builders clone this
        /// format.
        /// </summary>
        private static void SetDefFormat(ts_DataProductionPlan plan)
        {
            m_defFormat = new TsFormat() { ForeColor = System.Drawing.Color.Black };
            m_defFormat.Border.SetColorForAll(System.Drawing.Color.Black);
            m_defFormat.Border.SetStyleForAll(plan.PlanSettings.TableStyle.CellBorderStyle);
            m_defFormat.Border.SetWidthForAll(plan.PlanSettings.TableStyle.CellBorderWidth);
        }

        /// <summary>
        /// Creates a table with one column per plan column and copies each column width by index;
        /// rows are added later by the callers.
        /// </summary>
        private static TableElement StartTsDocument(ts_DataPlanLayout plan, TsDocument parent)
        {
            TableElement dataForm = new TableElement(parent, plan.PlanCols.Count);
            for (int i = 0; i < plan.PlanCols.Count; i++)
            {
                 dataForm.Cols[i].ColWidth = plan.PlanCols[i].ColumnWidth; 
            }
            return dataForm;
        }

        /// <summary>
        /// An explicit period wins; otherwise the span runs from the earliest season start to the
        /// latest season end, so two seasons with a gap between them give one period covering both
        /// and the gap. With no seasons it falls back to BaseDatePeriod.
        /// </summary>
        private static Zeitraum ActivityPeriod(ProductionFilter productionFilter)
        {
            if (!productionFilter.Period.IsEmpty) return productionFilter.Period;
            return (productionFilter.Seasons == null || !productionFilter.Seasons.Any()) ? ts_DateTime.BaseDatePeriod : new Zeitraum(productionFilter.Seasons.Min(n => n.Start), productionFilter.Seasons.Max(n => n.Ende));
        }

        private void CreateTsDocument(ts_DataProductionPlan plan, TsDocument parent, ProductionFilter productionFilter)
        {
            // Without columns nothing is rendered at all: no header table, no data tables, no
            // sums, and DisplayedActivities is left unchanged.
            if (plan.PlanCols.Count == 0) return;

            var activityPeriod = ActivityPeriod(productionFilter);
            
            // The header table is added first so it sits above every data table in the document.
            var dataForm = CreateHeaderTable(plan, parent);
            parent.Elements.Add(dataForm);

            ts_DataProduction_C productions = new ts_DataProduction_C(ts_evt.aktConnection, productionFilter, null);
            productions.LoadStueckeDetails();
            productions.LoadSeasons();
            productions.LoadTimeFlows();
            productions.LoadRoles( null,  null, false);

            if (plan.Sorting == ProductionPlanSorting.PremiereDate)
            {
                productions.LoadPremieres();
            }

            // This filter limits which activities are loaded and is also handed to each data
            // table, where its period drives the sort keys and the converter settings.
            ActivityFilter activitiFilter = new ActivityFilter(activityPeriod)
            {
                Stages = productionFilter.Stages,
                Status = productionFilter.ActivityStatus,
                Variants = productionFilter.ActivityVariants
            };

            productions.LoadPremieres();
            productions.LoadActivities(activitiFilter);

            if (plan.Grouping == ProductionPlanGrouping.ByGenre)
            {
                // One table per main genre, ordered by the genre's Sort value and then by Name;
                // each table gets a header row carrying the genre name.
                foreach (var newa in productions.GroupBy(aa => aa.Genre.MainGenre).OrderBy(g=>g.Key.Sort).ThenBy(g=>g.Key.Name))
                {
                    List<ts_DataProduction> productionsList = newa.AsEnumerable().ToList();
                    var dataForm1 = CreateTsTable(productionsList, newa.Key.Name, plan, parent, activitiFilter);

                    // A null table comes from cancellation; returning here skips the remaining
                    // groups and the sum table, while the tables already added stay in the
                    // document.
                    if (dataForm1 == null) return;
                    parent.Elements.Add(dataForm1);
                }
            }
            else
            {
                // An empty branch string means CreateTsTable adds no group header row.
                var empty = CreateTsTable(productions, string.Empty, plan, parent, activitiFilter);
                if (empty == null) return;
                parent.Elements.Add(empty);
            }
            
            // A second, separate activity collection restricted to the loaded productions; it
            // fills DisplayedActivities and feeds the sum table.
            var acts = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(ActivityPeriod(productionFilter)) { Productions = productions, Stages = productionFilter.Stages,Status = productionFilter.ActivityStatus, Variants = productionFilter.ActivityVariants});
            plan.DisplayedActivities.AddRange(acts);

            // The sum table counts only performances and is placed after a text element containing
            // a line break, so it is set apart from the data tables.
            if (!plan.HideSums)
            {
                TextElement txE = new TextElement(parent, "\\n");
                var sumTable = CreateSumTable(parent, plan, acts.Where(n => n.ActivityType.IsPerformance).ToList());
                parent.Elements.Add(txE);
                parent.Elements.Add(sumTable);
            }
        }

        /// <summary>
        /// Builds two columns with one row per main genre plus a closing total row. For example, 3
        /// opera and 2 ballet performances give the rows "Opera 3" and "Ballet 2", then an
        /// unlabeled row with 5. Genre rows follow the order of first appearance. With no
        /// activities the table has only the total row showing 0, and the loop never divides by the
        /// zero group count.
        /// </summary>
        private TableElement CreateSumTable(TsDocument parent, ts_DataProductionPlan plan, IList<ts_DataActivity> activities)
        {
            var rgroups = activities.GroupBy(n => n.Production.Genre.MainGenre).ToList();

            var te = new TableElement(parent, 2, rgroups.Count + 1);
            SetTableSettings(plan, te);

            int cRow = 0;

            foreach (var rgroup in activities.GroupBy(n => n.Production.Genre.MainGenre))
            {
                var row = te.Rows[cRow];

                row.Cells[0].Text = rgroup.Key.Name;
                row.Cells[1].Text = rgroup.Count().ToString(CultureInfo.InvariantCulture);
                // Progress is integer percent, so three groups report 0, 33 and 66 before the
                // final 100.
                OnStatusChanged((cRow * 100 / rgroups.Count), string.Empty);
                cRow++;
            }
            // The last row, at index rgroups.Count, holds the grand total over all activities
            // passed in.
            var crow = te.Rows[rgroups.Count];
            crow.Cells[0].Text = string.Empty;
            crow.Cells[1].Text = activities.Count.ToString(CultureInfo.InvariantCulture);
            OnStatusChanged(100, string.Empty);
            return te;
        }

        /// <summary>
        /// Header table: column widths, table format, and an optional column-caption row, but no
        /// data rows.
        /// </summary>
        private static TableElement CreateHeaderTable(ts_DataProductionPlan plan, TsDocument parent)
        {
            var te = StartTsDocument(plan, parent);
            SetTableSettings(plan, te);
            CreateTableHeader(te, plan);
            return te;
        }

        /// <summary>
        /// The yyyyMMdd text sorts in the same order as the dates, so string ordering is
        /// chronological. The premiere date is used when present, otherwise the first performance
        /// date inside the period.
        /// </summary>
        private static string GetPremiereDateToSort(ts_DataProduction production, Zeitraum period)
        {
            if (production.Premiere != null) return production.Premiere.Date.ToString("yyyyMMdd");
            return production.GetActivitiesByPeriod(period).FirstPerformanceDate.ToString("yyyyMMdd");
        }

        private static string GetFirstPerformanceDateToSort(ts_DataProduction production, Zeitraum period)
        {
            return production.GetActivitiesByPeriod(period).FirstPerformanceDate.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Produces one row per production in sorted order, with cell content generated from each
        /// column's layout. For columns marked PrintSum, a numeric cell value is stored and the
        /// column is flagged for a sum.
        /// </summary>
        private TableElement CreateTsTable(IEnumerable<ts_DataProduction> productionsIn, string currentBranch, ts_DataProductionPlan plan, TsDocument parent, ActivityFilter activityFilter)
        {
            var te = StartTsDocument(plan, parent);
            SetTableSettings(plan, te);

            if (!string.IsNullOrEmpty(currentBranch))
            {
                GetHeaderRow(currentBranch, te, plan);
            }

            // The converter walks the ordered list; each MoveNext makes the next production
            // current, and the converter itself is passed to CreateContent as the data source for
            // that row.
            var productions = new ProductionConverter(OrderProductions(productionsIn, plan.Sorting, activityFilter.Period), activityFilter.Period);
            {
                // The activity filter is registered under the key "ActivityFilter" (the type name)
                // so content generation can read it.
                productions.SettingsDictionary = new Dictionary<string, object>(1)
                {
                    { typeof (ActivityFilter).Name, activityFilter}
                };
            }

            while (productions.MoveNext())
            {
                // Cancellation is checked once per production; the partly filled table is dropped
                // by returning null.
                if (m_cancel) return null;
                RowElement newRow = te.AddNewRow();
                for (var j = 0; j < plan.PlanCols.Count; j++)
                {
                    // Every cell is treated as a single-line cell; the generator settings carry no
                    // production, and ChangesSinceDate is set to the end of BaseDatePeriod.
                    var cellSetting = new PlanCellSettings
                    {
                        Column = plan.PlanCols[j],
                        FirstRowInMultiLine = true,
                        LastRowInMultiLine = true,
                        IsMultiLineCell = false,
                        PlanGeneratorSettings = new PlanGenerationSettings
                        {
                            ByProduction = false,
                            Plan = plan,
                            ChangesSinceDate = ts_DateTime.BaseDatePeriod.End,
                            Production = null 
                        }
                    };

                    m_activityBasedPlanGeneratorService.FormatCell(newRow.Cells[j], cellSetting);
                    var elements = m_activityBasedPlanGeneratorService
                        .CreateContent(
                            cellSetting.Column.Layout,
                            cellSetting.PlanGeneratorSettings,
                            productions, te.Doc, false);
                    newRow.Cells[j].ChildElements.AddRange(elements);

                    m_activityBasedPlanGeneratorService.AlignChildelementsWithCell(newRow.Cells[j]);

                    // The numeric value is read from the first child element's text, or from the
                    // cell text when there are no children. For example, "12" becomes 12.0, while
                    // text that fails double.TryParse (current culture) leaves Value unset.
                    if (plan.PlanCols[j].PrintSum)
                    {
                        var el = newRow.Cells[j].ChildElements.FirstOrDefault();
                        double parsedValue;
                        if (double.TryParse(el == null ? newRow.Cells[j].Text : el.Text, out parsedValue))
                        {
                            newRow.Cells[j].Value = parsedValue;
                        }
                    }
                }
            }

            // cRow steps through the table columns in step with PlanCols, so WithSum is set on the
            // column whose plan column has PrintSum.
            var cRow = 0;
            foreach (var pplanc in plan.PlanCols)
            {
                if (pplanc.PrintSum)
                {
                    te.Cols[cRow].WithSum = true;
                }

                cRow++;
            }

            return te;
        }

        /// <summary>
        /// PremiereDate and the default case share one key. FolderCode sorts by OriginalTitle, and
        /// the date modes use the period-dependent date strings. ToList materializes the ordering
        /// before the converter iterates it.
        /// </summary>
        private static List<ts_DataProduction> OrderProductions(IEnumerable<ts_DataProduction> productionsIn, ProductionPlanSorting sorting, Zeitraum period)
        {
            IOrderedEnumerable<ts_DataProduction> producitons;
            switch (sorting)
            {
                case ProductionPlanSorting.PremiereDate:
                    producitons = productionsIn.OrderBy(prod => GetPremiereDateToSort(prod, period));
                    break;

                case ProductionPlanSorting.Title:
                    producitons = productionsIn.OrderBy(prod => prod.Title);
                    break;

                case ProductionPlanSorting.FolderCode:
                    producitons = productionsIn.OrderBy(prod => prod.OriginalTitle);
                    break;

                case ProductionPlanSorting.FirstperformanceDate:
                    producitons = productionsIn.OrderBy(prod => GetFirstPerformanceDateToSort(prod, period));
                    break;

                default:
                    producitons = productionsIn.OrderBy(prod => GetPremiereDateToSort(prod, period));
                    break;
            }
            return producitons.ToList();
        }

        /// <summary>
        /// Adds a full-width row by spanning the first cell across all columns, labeled with the
        /// group name in the plan's group header font.
        /// </summary>
        private static void GetHeaderRow(string currentBranch, TableElement te, ts_DataActivityBasedPlanBase plan)
        {
            var newRow = te.AddNewRow();
            var newCell = newRow.Cells[0];
            newCell.ColSpan = te.Cols.Count;
            newCell.Text = currentBranch;
            newCell.Format.Font = plan.Font.CreateInfo(plan.PlanSettings.GroupHeaderFont).GetFont();
        }

        /// <summary>
        /// Starts from a clone of the default format so m_defFormat stays unchanged. It then
        /// replaces the border with the table-level style and width, and falls back to a fresh
        /// TsFormat if the clone is not a TsFormat.
        /// </summary>
        private static TsFormat GetTableFormat(ts_DataActivityBasedPlanBase plan)
        {
            var resultTsFormat = m_defFormat.Clone() as TsFormat ??  new TsFormat();

            resultTsFormat.Border.SetStyleForAll(plan.PlanSettings.TableStyle.TableBorderStyle);
            resultTsFormat.Border.SetWidthForAll(plan.PlanSettings.TableStyle.TableBorderWidth);
            resultTsFormat.Border.SetColorForAll(Color.Black);

            return resultTsFormat;
        }

        private static void SetTableSettings(ts_DataProductionPlan plan, TableElement te)
        {
            te.Format = GetTableFormat(plan);
            // A row height of 0 with HeightRule.Auto lets rows grow to fit their content.
            te.SetDefaultRowHeight(0, HeightRule.Auto);
            te.CellMargings = plan.PlanSettings.TableStyle.CellMargins;
        }

        private static void CreateTableHeader(TableElement te, ts_DataProductionPlan plan)
        {
            // A caption row is added only when at least one column has a header text;
            // HeaderRowCount marks it as a header row.
            if (plan.PlanCols.All(n => string.IsNullOrEmpty(n.ColumnHeader))) return;
            te.HeaderRowCount += 1;
            var centerTable = te.AddNewRow();
            // The row gets its own copy so the color change below does not alter m_defFormat.
            centerTable.Format = (TsFormat)m_defFormat.Clone();
            // The gray background is applied only when both cell and table borders are drawn.
            if (plan.PlanSettings.TableStyle.CellBorderStyle != TsBorder.TsBorderStyle.Nothing && plan.PlanSettings.TableStyle.TableBorderStyle != TsBorder.TsBorderStyle.Nothing)
            {
                centerTable.Format.BackColor = Color.FromKnownColor(KnownColor.Gainsboro);
            }

            for (int i = 0; i < plan.PlanCols.Count; i++)
            {
                var headerCell = centerTable.Cells[i];
                headerCell.Text = plan.PlanCols[i].ColumnHeader;
                // Each cell format is cloned before its font is set, so cells do not end up
                // sharing one font.
                headerCell.Format = (TsFormat)headerCell.Format.Clone();
                headerCell.Format.Font = plan.PlanSettings.Font.CreateInfo(plan.PlanCols[i].FontInfo).GetFont();
            }
        }

        /// <summary>
        /// A null plan, for example from a failed cast in InternalFillDoc, leaves the document
        /// empty; otherwise the default format is set before any table is built.
        /// </summary>
        private void CreateDocument(TsDocument doc, ts_DataProductionPlan plan, ProductionFilter filter)
        {
            if (plan == null)
            {
                return;
            }
            SetDefFormat(plan);
            CreateTsDocument(plan, doc, filter);
        }

        #endregion

        #region Overrides for ActivityBasedPlanDocumentBuilderBase

        protected override IConverter GetConverterWithPlanConditions(ts_DataPlanColumnContent field)
        {
            // The returned converter holds no production.
            return new ProductionConverter((ts_DataProduction)null);
        }

        private static IConverter GetPlanFieldConverter(ProductionPlanExecutionSettings settings)
        {
            // Placeholders prefixed "period." and "document." are routed to these sub-converters;
            // a null settings object still yields a period converter built on the default period.
            Dictionary<string, Func<ProductionPlanExecutionSettings, IConverter>> converterNameDic = new Dictionary<string, Func<ProductionPlanExecutionSettings, IConverter>>
            {
                { "period.", a => a != null ? new PeriodConverter(a.Period) : new PeriodConverter(default)},
                { "document.", a => new CommonDocumentDataConverter(new CommonDocumentData())}
            };

            // Resolves named plan placeholders. field1 to field5 pair the period with the matching
            // plan text, "seasons" prefixes the season names with a resource caption, and
            // "default" yields the combined header text. The final list adds a converter over the
            // plan and period.
            IConverter fieldConverter = new DynamicConverter<ProductionPlanExecutionSettings>(settings,
                string.Empty,
                converterNameDic,
                new IConverterField[]
                {
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("field1", (con, b) => new Tuple<Zeitraum, string>(con.Period, con.Plan.Field1)),
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("field2", (con, b) => new Tuple<Zeitraum, string>(con.Period, con.Plan.Field2)),
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("field3", (con, b) => new Tuple<Zeitraum, string>(con.Period, con.Plan.Field3)),
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("field4", (con, b) => new Tuple<Zeitraum, string>(con.Period, con.Plan.Field4)),
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("field5", (con, b) => new Tuple<Zeitraum, string>(con.Period, con.Plan.Field5)),
                    new DynamicPeriodConverterField<ProductionPlanExecutionSettings>("period", (a, b) => new Tuple<Zeitraum, string>(a.Period, "[period]")),
                    new DynamicConverterField<ProductionPlanExecutionSettings>("seasons", (a, b) => Properties.Resources.ProductionPlan_GetPlanFieldConverter_SeasonHeader + a.ProductionFilter.Seasons.JoinToString("; ", sea => sea.Name)),
                    new DynamicConverterField<ProductionPlanExecutionSettings>("stages", (a, b) => a.StageCaption),
                    new DynamicConverterField<ProductionPlanExecutionSettings>("genres", (a, b) => a.GenreCaption),
                    new DynamicConverterField<ProductionPlanExecutionSettings>("productionSet", (a, b) => a.ProductionFilter.ProductionSet?.Name),
                    new DynamicConverterField<ProductionPlanExecutionSettings>("default", (a, b) => GetHeaderText(a))
                },
                new List<Func<ProductionPlanExecutionSettings, IConverter>>
                {
                    item => item != null ? new ActivityBasedPlanBaseConverter(Tuple.Create(item.Plan, item.Period)) : new ActivityBasedPlanBaseConverter((Tuple<ts_DataActivityBasedPlanBase, Zeitraum>)null)
                },
                null);

            return fieldConverter;
        }

        private static string GetHeaderText(ProductionPlanExecutionSettings settings)
        {

            // Season names are joined with "; "; the genre and then the stage caption are passed
            // to Add with Environment.NewLine only when they are non-empty.
            var result = settings.ProductionFilter.Seasons.JoinToString("; ", sea => sea.Name);

            if (!string.IsNullOrEmpty(settings.GenreCaption))
            {
                result = result.Add(settings.GenreCaption, Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(settings.StageCaption))
            {
                result = result.Add(settings.StageCaption, Environment.NewLine);
            }

            return result;
        }

        protected override void InternalFillDoc(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic)
        {
            // Settings of any other type leave the document unfilled; a plan that is not a
            // production plan becomes null and is stopped in CreateDocument.
            var productionPlanExecutionSettings = settings as ProductionPlanExecutionSettings;

            if (productionPlanExecutionSettings == null) return;
            var productionFilter = productionPlanExecutionSettings.ProductionFilter;
            var ppp = plan as ts_DataProductionPlan;
            CreateDocument(doc, ppp, productionFilter);
        }

        protected override IConverter GetDocumentConverter(ts_DataActivityBasedPlanBase plan, object settings)
        {
            var productionPlanExecutionSettings = settings as ProductionPlanExecutionSettings;
            // An EmptyConverter is returned instead of null when the settings are of another type.
            if (productionPlanExecutionSettings == null)
            {
                return new EmptyConverter();
            }

            return GetPlanFieldConverter(productionPlanExecutionSettings);
        }

        #endregion
    }
}
