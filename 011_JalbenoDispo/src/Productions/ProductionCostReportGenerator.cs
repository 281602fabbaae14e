/*
 * Builds a landscape cost report for one or more productions of a season as a series of tables
 * that all share the same 29-column layout and widths. CreateDocument first resolves the color
 * service. It then adds a bold title line, a two-row column header table and one table per
 * production, plus a summary table when more than one production is passed. Each production table
 * starts with a totals row, followed by fee groups and then cost groups; each group is a captioned
 * group row followed by its detail rows. Every numeric cell goes through SetNumCell, and the
 * instance methods that color rows read the service field that CreateDocument sets first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Dispo.Productions
{
    public class ProductionCostReportGenerator
    {
        /// <summary>
        /// Read by every instance method that sets a row background, so it must be assigned before
        /// any of them runs; before the first CreateDocument call it is still null.
        /// </summary>
        private IColorService m_colorService;

        /// <summary>
        /// Column positions shared by every table, which CreateTable creates with exactly 29
        /// columns for indices 0 to 28. The ColSpan values in the header, totals and group rows
        /// depend on this order, so moving or inserting a column also means adjusting those spans
        /// and the widths in CreateTable.
        /// </summary>
        private const int TitleColumnIndex = 0;
        private const int TypeIndex = 1;
        private const int RoleNameIndex = 2;
        private const int GuestFeeIndex = 3;
        private const int GuestFeeNoteIndex = 4;
        private const int EnsembleCountIndex = 5;
        private const int GuestNameIndex = 6;
        private const int PerformanceCountIndex = 7;
        private const int PerformanceFeeIndex = 8;
        private const int PerformanceCountTypeIndex = 9;
        private const int PerformanceFeeTotalIndex = 10;
        private const int RehearsalCountIndex = 11;
        private const int RehearsalFeeIndex = 12;
        private const int RehearsalCountTypeIndex = 13;
        private const int RehearsalFeeTotalIndex = 14;
        private const int CoverCountIndex = 15;
        private const int CoverFeeIndex = 16;
        private const int CoverFeeTotalIndex = 17;
        private const int AgencyPercentIndex = 18;
        private const int AgencyFeeIndex = 19;
        private const int HotelCostIndex = 20;
        private const int OvernightCostFlatIndex = 21;
        private const int TravelCostPerfIndex = 22;
        private const int TravelCostFlatIndex = 23;
        private const int DuesPercentIndex = 24;
        private const int DuesIndex = 25;
        /// <summary>
        /// TotalPlan comes before TotalIndex, so the planned total prints to the left of the actual
        /// total, with the difference last.
        /// </summary>
        private const int TotalPlan = 26;
        private const int TotalIndex = 27;
        private const int TotalDiff = 28;

        public TsDocument CreateDocument(IList<Production> productions, ts_DataSeason season)
        {
            // Assigned here because the header table, production rows, group rows and summary row
            // all read it for background colors.
            m_colorService = Dependency.Resolve<IColorService>();

            TsDocument doc = new TsDocument
            {
                Landscape = true,
                PageMargins = new TsPageMargins { Bottom = 8, Top = 9, Left = 8, Right = 8 }
            };

            // Elements appear in the document in call order: title, column header table,
            // production tables, then the summary.
            CreateDocumentHeader(productions, season, doc);
            CreateHeaderTable(doc);

            // Each production gets its own table with the same column widths as the header table,
            // so the columns line up from table to table.
            foreach (var production in productions) 
            {
                CreateProductionTable(doc, production);
            }

            // With one production its own totals row already holds these figures, so the summary
            // appears only from two productions on; an empty list yields just the title and the
            // header table.
            if (productions.Count > 1)
            {
                CreateSumTable(doc, productions);
            }

            return doc;
        }

        private static void CreateDocumentHeader(IEnumerable<Production> productions, ts_DataSeason season, TsDocument document)
        {
            // The resource format receives two arguments: all production titles joined with ", "
            // and the season name, e.g. titles A and B give "A, B".
            var txt = new TextElement(document, string.Format(Properties.Resources.ProductionCostReportGenerator_DocumentHeaderFormat, productions.JoinToString(", ", p => p.Title), season.Name));
            // Keeps the current font family and sets size 12, bold.
            txt.Format.Font = new System.Drawing.Font(txt.Format.Font.FontFamily, 12, System.Drawing.FontStyle.Bold);
            document.Elements.Add(txt);
        }

        private void CreateHeaderTable(TsDocument document)
        {
            // Row 0 carries the group captions spanning their subcolumns, and row 1 carries the
            // subcolumn captions.
            var table = CreateTable(document, 2);
            table.Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, System.Drawing.Color.Black, 0.2);

            table.Rows[0].Cells[TitleColumnIndex].Text = Properties.Resources.ProductionCostReportGenerator_TitleColumn_Header;
            // The title caption covers columns 0 to 2 in both header rows; the row 1 cell under it
            // gets the same ColSpan of 3.
            table.Rows[0].Cells[TitleColumnIndex].RowSpan = 2;
            table.Rows[0].Cells[TitleColumnIndex].ColSpan = 3;
            table.Rows[1].Cells[TitleColumnIndex].ColSpan = 3;

            // The guest fee caption spans columns 3 and 4; below it, column 3 shows the current
            // culture's currency symbol and column 4 the note caption.
            table.Rows[0].Cells[GuestFeeIndex].ColSpan = 2;

            table.Rows[0].Cells[GuestFeeIndex].Text = Properties.Resources.ProductionCostReportGenerator_GuestFee_Header2;
            table.Rows[1].Cells[GuestFeeIndex].Text = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            table.Rows[1].Cells[GuestFeeNoteIndex].Text = Properties.Resources.ProductionCostReportGenerator_GuestFeeNote_Header;

            // Ensemble count has a caption in both rows and no span, while the guest name column 6
            // has only a row 1 caption.
            table.Rows[0].Cells[EnsembleCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_EnsembleCount_Header1;
            table.Rows[1].Cells[EnsembleCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_EnsembleCount_Header2;
            table.Rows[1].Cells[GuestNameIndex].Text = Properties.Resources.ProductionCostReportGenerator_GuestName_Header;

            table.Rows[0].Cells[PerformanceCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_Performance_Header;
            // The performance group spans columns 7 to 10 (count, fee, pay type, total); the
            // rehearsal and cover groups below follow the same pattern over columns 11 to 14 and
            // 15 to 17.
            table.Rows[0].Cells[PerformanceCountIndex].ColSpan = 4;
            table.Rows[1].Cells[PerformanceCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_PerformanceCount_Header;
            table.Rows[1].Cells[PerformanceFeeIndex].Text = Properties.Resources.ProductionCostReportGenerator_PerformanceFee_Header;
            table.Rows[1].Cells[PerformanceCountTypeIndex].Text = Properties.Resources.ProductionCostReportGenerator_PerformanceCountType_Header;
            table.Rows[1].Cells[PerformanceFeeTotalIndex].Text = Properties.Resources.ProductionCostReportGenerator_PerformanceFeeTotal_Header;

            table.Rows[0].Cells[RehearsalCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_Rehearsals_Header;
            table.Rows[0].Cells[RehearsalCountIndex].ColSpan = 4;
            table.Rows[1].Cells[RehearsalCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_RehearsalCount_Header;
            table.Rows[1].Cells[RehearsalFeeIndex].Text = Properties.Resources.ProductionCostReportGenerator_RehearsalFee_Header;
            table.Rows[1].Cells[RehearsalCountTypeIndex].Text = Properties.Resources.ProductionCostReportGenerator_RehearsalCountType_Header;
            table.Rows[1].Cells[RehearsalFeeTotalIndex].Text = Properties.Resources.ProductionCostReportGenerator_RehearsalFeeTotal_Header;

            table.Rows[0].Cells[CoverCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_Cover_Header;
            table.Rows[0].Cells[CoverCountIndex].ColSpan = 3;
            table.Rows[1].Cells[CoverCountIndex].Text = Properties.Resources.ProductionCostReportGenerator_CoverCount_Header;
            table.Rows[1].Cells[CoverFeeIndex].Text = Properties.Resources.ProductionCostReportGenerator_CoverFee_Header;
            table.Rows[1].Cells[CoverFeeTotalIndex].Text = Properties.Resources.ProductionCostReportGenerator_CoverFeeTotal_Header;

            // Agency, hotel, travel and dues each form a two-column group with a row 0 caption
            // over two row 1 subcaptions.
            table.Rows[0].Cells[AgencyPercentIndex].Text = Properties.Resources.ProductionCostReportGenerator_Agency_Header;
            table.Rows[0].Cells[AgencyPercentIndex].ColSpan = 2;
            table.Rows[1].Cells[AgencyPercentIndex].Text = Properties.Resources.ProductionCostReportGenerator_AgencyPercent_Header;
            table.Rows[1].Cells[AgencyFeeIndex].Text = Properties.Resources.ProductionCostReportGenerator_AgencyValue_Header;

            table.Rows[0].Cells[HotelCostIndex].ColSpan = 2;
            table.Rows[0].Cells[HotelCostIndex].Text = Properties.Resources.ProductionCostReportGenerator_HotelCost_Header;
            table.Rows[1].Cells[HotelCostIndex].Text = Properties.Resources.ProductionCostReportGenerator_HotelCost_Header2;
            table.Rows[1].Cells[OvernightCostFlatIndex].Text = Properties.Resources.ProductionCostReportGenerator_OvernightCostFlat_Header;

            table.Rows[0].Cells[TravelCostPerfIndex].Text = Properties.Resources.ProductionCostReportGenerator_TravelCost_Header;
            table.Rows[0].Cells[TravelCostPerfIndex].ColSpan = 2;
            table.Rows[1].Cells[TravelCostPerfIndex].Text = Properties.Resources.ProductionCostReportGenerator_TravelCost_PerPerformance_Header;
            table.Rows[1].Cells[TravelCostFlatIndex].Text = Properties.Resources.ProductionCostReportGenerator_TravelCostFlat_Header;

            table.Rows[0].Cells[DuesPercentIndex].Text = Properties.Resources.ProductionCostReportGenerator_Dues_Header;
            table.Rows[0].Cells[DuesPercentIndex].ColSpan = 2;
            table.Rows[1].Cells[DuesPercentIndex].Text = Properties.Resources.ProductionCostReportGenerator_DuesPercent_Header;
            table.Rows[1].Cells[DuesIndex].Text = Properties.Resources.ProductionCostReportGenerator_DuesValue_Header;

            // Plan, actual total and difference form one three-column group under a shared
            // caption. The caption is set on the TotalPlan cell, where the span starts
            // because that column comes first.
            table.Rows[0].Cells[TotalPlan].ColSpan = 3;
            table.Rows[0].Cells[TotalPlan].Text = Properties.Resources.ProductionCostReportGenerator_Total_Header;
            table.Rows[1].Cells[TotalIndex].Text = Properties.Resources.ProductionCostReportGenerator_Total_Header2;
            table.Rows[1].Cells[TotalPlan].Text = Properties.Resources.ProductionCostReportGenerator_TotalPlan_Header;
            table.Rows[1].Cells[TotalDiff].Text = Properties.Resources.ProductionCostReportGenerator_TotalDiff_Header;

            // Row 1's font is built from row 0's font after row 0 was made bold, so both header
            // rows end up bold on the same background.
            table.Rows[0].Format.Font = new System.Drawing.Font(table.Rows[0].Format.Font, System.Drawing.FontStyle.Bold);
            table.Rows[0].Format.BackColor = m_colorService.GetSystemColor(SystemColorType.TableDetail3);

            table.Rows[1].Format.Font = new System.Drawing.Font(table.Rows[0].Format.Font, System.Drawing.FontStyle.Bold);
            table.Rows[1].Format.BackColor = m_colorService.GetSystemColor(SystemColorType.TableDetail3);

            document.Elements.Add(table);
        }

        private void CreateProductionTable(TsDocument document, Production production)
        {
            // Created with zero rows and filled with AddNewRow, so the rows appear in call order
            // and the production totals row comes first.
            var table = CreateTable(document, 0);

            CreateProductionRow(table, production);
            // All fee groups are written before any cost group, each as a group row followed by
            // its detail rows.
            foreach (var productionFees in production.Fees) { CreateProductionFeesRows(table, productionFees); }
            foreach (var productionCosts in production.Costs) { CreateProductionCostRows(table, productionCosts); }

            document.Elements.Add(table);
        }

        private void CreateProductionRow(TableElement table, Production production)
        {
            RowElement row = table.AddNewRow();
            row.Format.BackColor = m_colorService.GetSystemColor(SystemColorType.TableMain);
            // The table was created empty and this is its first added row, so table.Rows[0] is
            // this row itself; its bold font is derived from its own current font.
            row.Format.Font = new System.Drawing.Font(table.Rows[0].Format.Font, System.Drawing.FontStyle.Bold);

            row.Cells[TitleColumnIndex].Text = production.Title;
            // The title spans columns 0 to 9, so the first figure on this row is the performance
            // fee total in column 10; only six total columns are filled.
            row.Cells[TitleColumnIndex].ColSpan = 10;

            SetNumCell(row, PerformanceFeeTotalIndex, production.PerformanceTotalFee);
            SetNumCell(row, AgencyFeeIndex, production.Agency);
            SetNumCell(row, DuesIndex, production.Dues);
            SetNumCell(row, TotalIndex, production.Total);
            SetNumCell(row, TotalPlan, production.TotalPlan);
            SetNumCell(row, TotalDiff, production.TotalDiff);
        }

        private void CreateProductionFeesRows(TableElement table, ProductionFees productionFees)
        {
            CreateProductionFeesSumRow(table, productionFees);
            // Each role contract collection becomes one visually joined block of rows beneath the
            // group row.
            foreach (var productionRoleContracts in productionFees.RoleCs) { CreateProductionRoleContractsRows(table, productionRoleContracts); }
        }

        private void CreateProductionFeesSumRow(TableElement table, ProductionFees productionFees)
        {
            var row = table.AddNewRow();

            FormatGroupHeaderRow(productionFees.FeesName, row);

            SetNumCell(row, PerformanceFeeTotalIndex, productionFees.PerformanceTotalFee);
            SetNumCell(row, AgencyFeeIndex, productionFees.Agency);
            SetNumCell(row, DuesIndex, productionFees.Dues);
            SetNumCell(row, TotalIndex, productionFees.Total);
            SetNumCell(row, TotalPlan, productionFees.Plan);
            SetNumCell(row, TotalDiff, productionFees.Diff);
        }

        private static void CreateProductionRoleContractsRows(TableElement table, ProductionRoleContracts productionRoleContracts)
        {
            // Remembers the block's first row so its shared cells can be made to span the whole
            // block once all rows exist.
            bool first = true;
            RowElement firstRow = null;
            foreach (var item in productionRoleContracts.RoleCs)
            {
                CreateProductionRoleContractRow(table, item, first);

                if (first)
                {
                    first = false;
                    // AddNewRow appends, so the last row is the one just created for this item.
                    firstRow = table.Rows[table.Rows.Count - 1];
                }
            }

            // An empty collection adds no rows and leaves nothing to span.
            if (firstRow == null) { return; }
            // Role name, guest fee, note and ensemble count in the first row span the whole block;
            // with three contracts each of these cells gets RowSpan 3. The later rows still
            // receive their own values in these columns.
            firstRow.Cells[RoleNameIndex].RowSpan = productionRoleContracts.RoleCs.Count;
            firstRow.Cells[GuestFeeIndex].RowSpan = productionRoleContracts.RoleCs.Count;
            firstRow.Cells[GuestFeeNoteIndex].RowSpan = productionRoleContracts.RoleCs.Count;
            firstRow.Cells[EnsembleCountIndex].RowSpan = productionRoleContracts.RoleCs.Count;
        }

        private static void CreateProductionRoleContractRow(TableElement table, ProductionRoleContract productionRoleContract, bool first)
        {
            RowElement row = table.AddNewRow();

            // Only the first row of a block keeps its top border, and every row drops its bottom
            // border, so the block reads as one unit; the next block's first row supplies the
            // separating line.
            if (!first)
            {
                row.Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.None;
                row.Format.Border.Top.Width = 0;
            }

            row.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.None;
            row.Format.Border.Bottom.Width = 0;

            // Columns 0 and 1 lose their borders except for the right edge of column 1, which
            // indents the detail rows under the group row.
            RemoveTitleAndTypeBorders(row);

            row.Cells[RoleNameIndex].Text = productionRoleContract.Role.ShortName;
            SetNumCell(row, GuestFeeIndex, productionRoleContract.RoleFee);
            row.Cells[GuestFeeNoteIndex].Value = productionRoleContract.FeeNote;
            // The note is stored as a raw value; cloning gives the cell its own format object, but
            // unlike SetNumCell it keeps the default alignment and sets no number format.
            row.Cells[GuestFeeNoteIndex].Format = (TsFormat) row.Cells[GuestFeeNoteIndex].Format.Clone();
            SetNumCell(row, EnsembleCountIndex, productionRoleContract.EnsembleCount);
            row.Cells[GuestNameIndex].Text = productionRoleContract.PersonDisplayName;
            SetNumCell(row, PerformanceCountIndex, productionRoleContract.PerformanceCount);
            SetNumCell(row, PerformanceFeeIndex, productionRoleContract.PerformanceFee);
            // The pay types can be null, in which case the null-conditional call leaves the cell
            // text null.
            row.Cells[PerformanceCountTypeIndex].Text = productionRoleContract.PerformancePayType?.ConvertToString();
            SetNumCell(row, PerformanceFeeTotalIndex, productionRoleContract.PerformanceTotalFee);
            SetNumCell(row, RehearsalCountIndex, productionRoleContract.RehearsalCount);
            SetNumCell(row, RehearsalFeeIndex, productionRoleContract.RehearsalFee);
            row.Cells[RehearsalCountTypeIndex].Text = productionRoleContract.RehearsalPayType?.ConvertToString();
            SetNumCell(row, RehearsalFeeTotalIndex, productionRoleContract.RehearsalTotalFee);
            SetNumCell(row, CoverCountIndex, productionRoleContract.CoverPerformanceCount);
            SetNumCell(row, CoverFeeIndex, productionRoleContract.CoverPerformanceFee);
            SetNumCell(row, CoverFeeTotalIndex, productionRoleContract.CoverPerformanceTotalFee);
            SetNumCell(row, AgencyPercentIndex, productionRoleContract.AgencyPercent);
            SetNumCell(row, AgencyFeeIndex, productionRoleContract.AgencyFee);
            SetNumCell(row, HotelCostIndex, productionRoleContract.OvernightCostsPerformance);
            SetNumCell(row, OvernightCostFlatIndex, productionRoleContract.OvernightCostsFlat);
            SetNumCell(row, TravelCostPerfIndex, productionRoleContract.TravelCostsPerformance);
            SetNumCell(row, TravelCostFlatIndex, productionRoleContract.TravelCostsFlat);
            SetNumCell(row, DuesPercentIndex, productionRoleContract.DuesPercent);
            SetNumCell(row, DuesIndex, productionRoleContract.DuesValue);
            SetNumCell(row, TotalIndex, productionRoleContract.TotalFee);
            SetNumCell(row, TotalPlan, productionRoleContract.TotalPlan);
            SetNumCell(row, TotalDiff, productionRoleContract.TotalDiff);
        }

        private void CreateProductionCostRows(TableElement table, ProductionCosts productionCosts)
        {
            CreateProductionCostsSumRow(table, productionCosts);
            // Cost groups follow the same pattern as fee groups: one captioned group row followed
            // by one row per cost.
            foreach (var productionCost in productionCosts.CostsProduction) { CreateProductionCostRow(table, productionCost); }
        }

        private void CreateProductionCostsSumRow(TableElement table, ProductionCosts productionCosts)
        {
            var row = table.AddNewRow();

            FormatGroupHeaderRow(productionCosts.Title, row);

            SetNumCell(row, PerformanceFeeTotalIndex, productionCosts.PerformanceTotalFee);
            SetNumCell(row, AgencyFeeIndex, productionCosts.Agency);
            SetNumCell(row, DuesIndex, productionCosts.Dues);
            SetNumCell(row, TotalIndex, productionCosts.Total);
            SetNumCell(row, TotalPlan, productionCosts.TotalPlan);
            SetNumCell(row, TotalDiff, productionCosts.TotalDiff);
        }

        private static void CreateProductionCostRow(TableElement table, ProductionCost productionCost)
        {
            RowElement row = table.AddNewRow();

            RemoveTitleAndTypeBorders(row);

            // Cost rows reuse the contract columns: the cost text goes under the role name, the
            // calculation value under the guest fee, and the cost value under the performance fee.
            row.Cells[RoleNameIndex].Text = productionCost.CostText;
            SetNumCell(row, PerformanceFeeIndex, productionCost.CostValue);
            row.Cells[GuestFeeNoteIndex].Value = productionCost.Note;
            row.Cells[GuestFeeNoteIndex].Format = (TsFormat)row.Cells[GuestFeeNoteIndex].Format.Clone();
            SetNumCell(row, GuestFeeIndex, productionCost.CalculationValue);
            // The same performance total fills both the performance total column and the actual
            // total column, while the plan column receives the calculated total.
            SetNumCell(row, PerformanceFeeTotalIndex, productionCost.PerformanceTotalFee);
            SetNumCell(row, TotalIndex, productionCost.PerformanceTotalFee);
            SetNumCell(row, TotalPlan, productionCost.PerformanceTotalCalculationValue);
            SetNumCell(row, TotalDiff, productionCost.Diff);
        }

        private void CreateSumTable(TsDocument document, IList<Production> productions)
        {
            // Returns without adding anything for a null list.
            if (productions == null) { return; }

            // A separate one-row table placed after the last production table.
            var table = CreateTable(document, 0);

            var row = table.AddNewRow();
            row.Format.BackColor = m_colorService.GetSystemColor(SystemColorType.TableMain);
            row.Format.Font = new System.Drawing.Font(row.Format.Font, System.Drawing.FontStyle.Bold);

            row.Cells[TitleColumnIndex].Text = Properties.Resources.ProductionCostReportGenerator_Sum_Caption;
            // The caption spans columns 0 to 8. Each figure is the sum of the matching production
            // totals row values, e.g. totals of 1,000 and 2,500 give 3,500.
            row.Cells[TitleColumnIndex].ColSpan = 9;

            SetNumCell(row, PerformanceFeeTotalIndex, productions.Sum(p => p.PerformanceTotalFee));
            SetNumCell(row, AgencyFeeIndex, productions.Sum(p => p.Agency));
            SetNumCell(row, DuesIndex, productions.Sum(p => p.Dues));
            SetNumCell(row, TotalIndex, productions.Sum(p => p.Total));
            SetNumCell(row, TotalPlan, productions.Sum(p => p.TotalPlan));
            SetNumCell(row, TotalDiff, productions.Sum(p => p.TotalDiff));

            document.Elements.Add(table);
        }

        private void FormatGroupHeaderRow(string caption, RowElement row)
        {
            // Group rows share the production row background, but their caption goes into column
            // 1, so column 0 acts as an indent.
            row.Format.BackColor = m_colorService.GetSystemColor(SystemColorType.TableMain);
            row.Format.Font = new System.Drawing.Font(row.Format.Font, System.Drawing.FontStyle.Bold);

            // Column 0 loses all borders except a right edge of width 0.2, matching the table
            // border width.
            row.Cells[TitleColumnIndex].Format.Border.SetForAll(TsBorder.TsBorderStyle.None, System.Drawing.Color.Black, 0);
            row.Cells[TitleColumnIndex].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Single;
            row.Cells[TitleColumnIndex].Format.Border.Right.Width = 0.2;

            row.Cells[TypeIndex].Text = caption;
            row.Cells[TitleColumnIndex].Format.BackColor = System.Drawing.Color.Empty;
            // The caption spans columns 1 to 9 and ends just before the performance total in
            // column 10.
            row.Cells[TypeIndex].ColSpan = 9;
        }

        /// <summary>
        /// Used for every numeric cell; each value arrives boxed as object, so counts, fees and
        /// percentages all share one path.
        /// </summary>
        private static void SetNumCell(RowElement row, int col, object value)
        {
            row.Cells[col].Value = value;
            // The format is replaced by a clone before the alignment changes, so right alignment
            // is set on this cell's own copy.
            row.Cells[col].Format = (TsFormat)row.Cells[col].Format.Clone();
            row.Cells[col].Format.HorizontalAlignment = HAlign.Right;
            // "N0" is the standard .NET numeric format with group separators and no decimals, so
            // 1234.56 displays as 1,235 under an English culture.
            row.Cells[col].FormatString = "N0";
        }

        private static TableElement CreateTable(TsDocument doc, int rows)
        {
            // The 29 columns match indices 0 to 28; the header table passes 2 rows, and the data
            // and summary tables pass 0 and add rows as needed.
            var tab = new TableElement(doc, 29, rows);
            tab.Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, System.Drawing.Color.Black, 0.2);
            // Uses the family of the global default table font, one size step smaller.
            tab.Format.Font = new System.Drawing.Font(DataClasses.Global.ts_evt.DefaultFontTable.FontFamily, DataClasses.Global.ts_evt.DefaultFontTable.Size - 1);

            // Columns 0 and 1 are only 2 wide because they carry no data and serve as indent
            // columns for the group and detail rows.
            tab.Cols[TitleColumnIndex].ColWidth = 2;
            tab.Cols[TypeIndex].ColWidth = 2;
            tab.Cols[RoleNameIndex].ColWidth = 15;
            tab.Cols[GuestFeeIndex].ColWidth = 11;
            tab.Cols[GuestFeeNoteIndex].ColWidth = 11;
            tab.Cols[EnsembleCountIndex].ColWidth = 7;
            tab.Cols[GuestNameIndex].ColWidth = 22;
            tab.Cols[PerformanceCountIndex].ColWidth = 7;
            tab.Cols[PerformanceFeeIndex].ColWidth = 10;
            tab.Cols[PerformanceCountTypeIndex].ColWidth = 12;
            tab.Cols[PerformanceFeeTotalIndex].ColWidth = 11;
            tab.Cols[RehearsalCountIndex].ColWidth = 7;
            tab.Cols[RehearsalFeeIndex].ColWidth = 10;
            tab.Cols[RehearsalCountTypeIndex].ColWidth = 11;
            tab.Cols[RehearsalFeeTotalIndex].ColWidth = 10;
            tab.Cols[CoverCountIndex].ColWidth = 6;
            tab.Cols[CoverFeeIndex].ColWidth = 10;
            tab.Cols[CoverFeeTotalIndex].ColWidth = 10;
            tab.Cols[AgencyPercentIndex].ColWidth = 7;
            tab.Cols[AgencyFeeIndex].ColWidth = 10;
            tab.Cols[HotelCostIndex].ColWidth = 10;
            tab.Cols[OvernightCostFlatIndex].ColWidth = 10;
            tab.Cols[TravelCostPerfIndex].ColWidth = 10;
            tab.Cols[TravelCostFlatIndex].ColWidth = 10;
            tab.Cols[DuesPercentIndex].ColWidth = 10;
            tab.Cols[DuesIndex].ColWidth = 11;
            tab.Cols[TotalPlan].ColWidth = 11;
            tab.Cols[TotalIndex].ColWidth = 11;
            tab.Cols[TotalDiff].ColWidth = 11;

            return tab;
        }

        private static void RemoveTitleAndTypeBorders(RowElement row)
        {
            // Column 0's borders are cleared with Color.Empty and column 1's with black; only
            // column 1 then regains a single right edge of width 0.2.
            row.Cells[TitleColumnIndex].Format.Border.SetForAll(TsBorder.TsBorderStyle.None, System.Drawing.Color.Empty, 0);
            row.Cells[TypeIndex].Format.Border.SetForAll(TsBorder.TsBorderStyle.None, System.Drawing.Color.Black, 0);
            row.Cells[TypeIndex].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Single;
            row.Cells[TypeIndex].Format.Border.Right.Width = 0.2;
        }
    }
}
