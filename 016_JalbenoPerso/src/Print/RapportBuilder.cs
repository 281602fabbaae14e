/*
 * Turns a period's time-report matrices into a printable TsDocument, with one section per matrix;
 * each section holds a data table, text that follows the table, and a signature block. The public
 * entry points store the parameter and settings in fields, and GetManager then builds a
 * RapportManager and a HolidayBalanceService from them. CreateDocument(IList) replaces m_document
 * and renders each matrix in a fixed order: GetDataTable builds the columns and two header rows,
 * FillRows appends one row per day plus weekly sum rows, AddFooterRows appends the summary rows,
 * and AddEndAndFooter adds text and signatures. Table columns run day, date, shift columns,
 * unpaid-break columns and paid-break columns, and the visible data columns start at fixCol. Every
 * helper addresses rows by a running index that must match the order in which rows are appended.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Core;
using System;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Rapport;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.Core.Mailing;
using Drawing = System.Drawing;
using Jalbeno.Perso.EinsatzPlan;

namespace Jalbeno.Perso.Print {
    public partial class RapportBuilder {
        /// <summary>
        /// The document currently being built. NewDocument replaces it at the start of every
        /// CreateDocument(IList) call, and all helpers add their elements to whichever instance is
        /// current.
        /// </summary>
        private TsDocument m_document;
        /// <summary>
        /// Created in GetManager only from contracts whose rapport settings have
        /// ShowHoildayBalanceInfo. FillRows reads it for the note column, so GetManager must run
        /// before any rendering.
        /// </summary>
        private HolidayBalanceService m_holidayBalanceService;
        /// <summary>
        /// The values 5 and 8 match the day and date column widths that GetDataTable sets and
        /// subtracts from the paper width, and the offsets 1 to 4 match the literal positions of
        /// the correction, payout, transfer and account rows in AddFooterRows.
        /// </summary>
        private const int ColWd = 0;
        private const int ColDate = 1;
        private const int ColWidthWd = 5;
        private const int ColWidthData = 8;
        private const int CorrectionOffset = 1;
        private const int PayoutOffset = 2;
        private const int TransferToOffset = 3;
        private const int AccountOffset = 4;
        /// <summary>
        /// Holds the period and contracts for the current call. Both public entry points set it
        /// before calling GetManager.
        /// </summary>
        private RalviViaDocumentParameter m_parameter;
        private RapportPrintSettings m_settings;
        /// <summary>
        /// Shared value formatter. Both SetValueAndFormatCell overloads at the end of the class
        /// delegate to it.
        /// </summary>
        private readonly CellFormatHelper m_cellFormat = new CellFormatHelper();
        private readonly IFormulaInformationRepository m_formulaInformationRepository;
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
        private readonly IShiftService m_shiftService;
        private readonly ICastService m_castService;

        /// <summary>
        /// Stores the three services so that each RapportManager built in GetManager receives them.
        /// No argument is checked here.
        /// </summary>
        public RapportBuilder(IFormulaInformationRepository formulaInformationRepository, IActivityDepartmentInformationService activityDepartmentInformationService, IShiftService shiftService) {
            this.m_formulaInformationRepository = formulaInformationRepository;
            this.m_activityDepartmentInformationService = activityDepartmentInformationService;
            this.m_shiftService = shiftService;
        }

        /// <summary>
        /// Resource text used both as the report name and by ToString.
        /// </summary>
        public static string Caption => Properties.Resources.RapportPrint_ReportName;

        /// <summary>
        /// When set, CreateAfterTableText appends a line with the contract type name and the
        /// rapport settings name below each table.
        /// </summary>
        public bool PrintDebugInfo { get; set; }

        /// <summary>
        /// When set, a matrix whose YearMonth lies after its department's MAYearMonth gets no
        /// section at all. This is the same "not closed" test that GetHeaderText prints.
        /// </summary>
        public bool PrintOnlyClosedMonths { get; set; }

        /// <summary>
        /// Per-call state lives in fields, so each call overwrites the parameter, settings and
        /// document of the previous call. All matrices of the manager end up as sections of one
        /// document.
        /// </summary>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter, RapportPrintSettings settings) {
            this.m_parameter = parameter;
            this.m_settings = settings;
            Rapport.RapportManager manager = GetManager();
            return this.CreateDocument(manager.Rapporte);
        }

        /// <summary>
        /// Reads m_parameter and m_settings, so callers must assign both first. The holiday service
        /// gets only the contracts that show holiday balance info, together with the start of the
        /// period; the manager gets all contracts.
        /// </summary>
        private Rapport.RapportManager GetManager() {
            this.m_holidayBalanceService = new HolidayBalanceService(this.m_parameter.Contracts.Where(n => n.ContractType.Rapport.ShowHoildayBalanceInfo), this.m_parameter.Period.Period.Start);
            Rapport.RapportManager manager = new Rapport.RapportManager(
                this.m_parameter.Period,
                this.m_parameter.Contracts,
                this.m_formulaInformationRepository,
                this.m_activityDepartmentInformationService,
                this.m_shiftService,
                this.m_settings);
            return manager;
        }

        /// <summary>
        /// Produces one mail document per matrix. Each is rendered from a one-element list, and
        /// since CreateDocument(IList) calls NewDocument, every mail carries its own TsDocument
        /// tied to the contract's person and the given account type.
        /// </summary>
        public List<MailTsDocument> CreateMailDocuments(RalviViaDocumentParameter parameter, RapportPrintSettings settings, EMailAccountType accountType) {
            this.m_parameter = parameter;
            this.m_settings = settings;
            return GetManager().Rapporte
                .Select(n => new MailTsDocument(n.Contract.Person, this.CreateDocument(new List<Rapport.RapportMatrix> { n }), accountType))
                .ToList();
        }

        /// <summary>
        /// Starts an empty document with margins top 9, bottom 9, left 12 and right 10, in whatever
        /// unit TsPageMargins uses.
        /// </summary>
        private void NewDocument() {
            this.m_document = new TsDocument {
                PageMargins = new TsPageMargins {
                    Top = 9,
                    Bottom = 9,
                    Left = 12,
                    Right = 10
                }
            };
        }

        public override string ToString() => Caption;

        /// <summary>
        /// An empty list yields a document with no sections and the default orientation. Otherwise
        /// the document's orientation comes from the first matrix's contract type, while each
        /// section takes its own Landscape from RapportPrintMatrixSettings.
        /// </summary>
        private TsDocument CreateDocument(IList<Rapport.RapportMatrix> ex) {
            this.NewDocument();
            Rapport.RapportMatrix firstMatrix = ex.FirstOrDefault();
            if (firstMatrix != null)
                this.m_document.Landscape = firstMatrix.Contract.ContractType.Rapport.IsLandscape;
            // Skips list entries that are null and matrices without a contract.
            foreach (Rapport.RapportMatrix matrix in ex.Where(n => (ts_DataClass)n?.Contract != null)) {
                if (this.PrintOnlyClosedMonths && matrix.YearMonth > matrix.ContractDepartment.WorkArea.Department.MAYearMonth)
                    continue;
                // Per-matrix layout values such as shift and break column counts, orientation,
                // paper width and header span all come from here.
                RapportPrintMatrixSettings rps = new RapportPrintMatrixSettings(matrix);
                SectionElement se = new SectionElement(this.m_document) {
                    Landscape = rps.Landscape,
                    SectionName = matrix.Contract.Person.KeyName
                };
                this.m_document.Elements.Add(se);
                // Stays null unless the contract type shows free days. FillRows then computes no
                // day-off label column.
                DayOffLabeler dayOffLabeler = null;
                if (matrix.Contract.ContractType.Rapport.ShowFreeDays)
                    dayOffLabeler = new DayOffLabeler(matrix);
                int shiftColumnCount = rps.ShiftColumnCount;
                int unpaidBreakColumnCount = rps.UnpaidBreakColumnCount;
                int paidBreakColumnCount = rps.PaidBreakColumnCount;
                // Counts the day and date columns (the 2) plus all shift and break columns.
                // Example: 3 shift columns, 1 unpaid and 0 paid break columns give fixCol 6, so
                // the first visible data column is table column 6.
                int fixCol = shiftColumnCount + unpaidBreakColumnCount + paidBreakColumnCount + 2;
                // Table column of the working-hours account, or -1 when none is visible. Only that
                // column gets the manual-time and break prefixes in FillRows.
                int colAz = this.GetWorkingTimeColIndex(matrix, fixCol);
                int allDataCols = matrix.Spalten.Length;
                int visibleDataCols = this.GetCountVisibleDataCols(allDataCols, matrix);
                // The order matters. GetDataTable creates rows 0 and 1 as headers, FillRows
                // returns the index of the last row it added, and AddFooterRows continues from
                // that index. Changing the sequence would misalign the row indices.
                TableElement table = this.GetDataTable(matrix, shiftColumnCount, unpaidBreakColumnCount, paidBreakColumnCount, fixCol, visibleDataCols, rps, allDataCols);
                int tabRowIndex = this.FillRows(matrix, table, dayOffLabeler, shiftColumnCount, unpaidBreakColumnCount, paidBreakColumnCount, rps, fixCol, allDataCols, visibleDataCols, colAz);
                this.AddFooterRows(tabRowIndex, table, rps, matrix, fixCol, allDataCols, visibleDataCols, shiftColumnCount, unpaidBreakColumnCount, paidBreakColumnCount);
                SetBorder(table);
                se.ChildElements.Add(table);
                // Runs after the table is added to the section, so the text and signature block
                // follow it.
                this.AddEndAndFooter(matrix, se);
            }
            return this.m_document;
        }

        /// <summary>
        /// Draws a 0.3-wide black single line on the four outer edges of the table only; the inner
        /// grid comes from SetDefaultBorder in GetDataTable.
        /// </summary>
        private static void SetBorder(TableElement table) {
            TsBorderLine borderLine = new TsBorderLine {
                BorderStyle = TsBorder.TsBorderStyle.SingleLine,
                Color = Drawing.Color.Black,
                Width = 0.3
            };
            table.Format.Border.Left = borderLine;
            table.Format.Border.Right = borderLine;
            table.Format.Border.Top = borderLine;
            table.Format.Border.Bottom = borderLine;
        }

        /// <summary>
        /// The converter evaluates both the after-table text and the footer text. It is advanced
        /// once before the first use, then reset and advanced again, so both evaluations start from
        /// the same first position. Between the two, a three-column signature table (widths 30, 10,
        /// 30) puts the person's last name and the supervisor caption under top-border lines, with
        /// the middle column left as a gap.
        /// </summary>
        private void AddEndAndFooter(Rapport.RapportMatrix rapportMatrix, SectionElement section) {
            // Wrapped in a Func so the query runs only if the converter asks for cost-unit sums.
            // It loads cost-unit working time for the visible period, this one contract and the
            // roster type from GetArbeitsplan, keeps entries with positive minutes and a cost
            // unit, then sums minutes per cost unit. Example: entries of 60 and 30 minutes on one
            // cost unit give that unit 90.
            Func<IDictionary<ts_DataCostUnit, int>> costUnitSumsFunc = () =>  new ts_DataCostUnitWorkingTime_C(ts_evt.aktConnection, rapportMatrix.VisiblePeriod, new[] { rapportMatrix.Contract }, ts_DataRosterType_C.GetArbeitsplan())
                .Where(n => n.Minutes > 0 && (ts_DataClass)n.CostUnit != null)
                .GroupBy(e => e.CostUnit)
                .ToDictionary(a => a.Key, a => a.Sum(w => w.Minutes));
            RapportInfomationConverter rapportInfomationConverter = new RapportInfomationConverter(new RapportConverterModel {
                Contract = rapportMatrix.Contract,
                CostUnitSumsFunc = costUnitSumsFunc
            });
            rapportInfomationConverter.MoveNext();
            this.CreateAfterTableText(rapportMatrix, rapportInfomationConverter, section);
            // Adds a text element holding only the vertical-tab character between the after-table
            // text and the signature table.
            section.ChildElements.Add(new TextElement(this.m_document, "\x000B"));
            TableElement container = new TableElement(this.m_document, 3, 1) {
                Format = { Font = DefaultReportFonts.DefaultTableFont }
            };
            container.Cols[0].ColWidth = 30.0;
            container.Cols[1].ColWidth = 10.0;
            container.Cols[2].ColWidth = 30.0;
            container.Rows[0].Cells[0].Text = rapportMatrix.Contract.Person.LastName;
            container.Rows[0].Cells[2].Text = Properties.Resources.RapportPrint_SupervisorCaption;
            container.Rows[0].Cells[0].Format.HorizontalAlignment = HAlign.Center;
            container.Rows[0].Cells[2].Format.HorizontalAlignment = HAlign.Center;
            container.Rows[0].Cells[0].Format.Border.Top = TsBorderLine.GetDefaultBorder();
            container.Rows[0].Cells[2].Format.Border.Top = TsBorderLine.GetDefaultBorder();
            section.ChildElements.Add(container);
            // Returns the converter to the same starting position that the after-table text used,
            // before the footer text is evaluated.
            rapportInfomationConverter.Reset();
            rapportInfomationConverter.MoveNext();
            this.CreateFooterText(rapportInfomationConverter, rapportMatrix.Contract.ContractType.Rapport);
        }

        /// <summary>
        /// rt enters as the index of the last day or week row. The footer rows are: sum row,
        /// optional wage-type row, carried-forward row, optional factor, output and credit rows,
        /// then the correction, payout, transfer and account rows. Only rt and the optional offsets
        /// are used for positioning; shiftColumnCount, breakColumnCount, paidBreakColumnCount and
        /// visibleDataCols do not take part.
        /// </summary>
        private void AddFooterRows(
          int rt,
          TableElement tab,
          RapportPrintMatrixSettings currentRapportPrintSettings,
          Rapport.RapportMatrix rapportMatrix,
          int fixCol,
          int allDataCols,
          int visibleDataCols,
          int shiftColumnCount,
          int breakColumnCount,
          int paidBreakColumnCount) {
            // The sum row sits directly after the last filled row.
            ++rt;
            this.AddSumRow(rt, tab, currentRapportPrintSettings, rapportMatrix, fixCol, allDataCols);
            
            // Returns rt unchanged when no column has a wage type, otherwise rt plus one.
            rt = this.AddWageTypeRow(rt, tab, currentRapportPrintSettings, rapportMatrix, fixCol, allDataCols);


            int offset = 0;
            int offsetCredit = 0;
            // offset (factor row), offsetOutput and offsetCredit are 1 when their optional row
            // exists, else 0; every later row index is rt plus their sum plus its fixed position.
            int offsetOutput = 0;
            // The carried-forward row is always added, and it anchors every later offset. Each
            // following helper appends its row with AddNewRow, so rows are created in the same
            // order as the indices they are written at.
            ++rt;
            tab.AddNewRow();
            SetForwardRowHeader(rt, tab, currentRapportPrintSettings, rapportMatrix);
            // Example: factor and credit rows present, output row absent, gives offset 1,
            // offsetOutput 0 and offsetCredit 1. The rows are then forward rt, factor rt+1, credit
            // rt+2, correction rt+3, payout rt+4, transfer rt+5 and account rt+6.
            offset = AddFactorRow(rt, tab, currentRapportPrintSettings, rapportMatrix, offset);
            offsetOutput = AddOutputRow(rt, tab, currentRapportPrintSettings, rapportMatrix, offsetOutput, offset);
            offsetCredit = AddCreditRow(rt, tab, currentRapportPrintSettings, rapportMatrix, offsetCredit, offset, offsetOutput);
            AddCorrectionRow(rt, tab, currentRapportPrintSettings, offset, offsetCredit, offsetOutput);
            AddPayoutRow(rt, tab, currentRapportPrintSettings, offset, offsetCredit, offsetOutput);
            AddTransferToRow(rt, tab, currentRapportPrintSettings, offset, offsetCredit, offsetOutput);
            AddAccountRow(rt, tab, currentRapportPrintSettings, offset, offsetCredit, offsetOutput);

            // Transfer shown for a column is transfer-from plus transfer-to, both fetched with the
            // flag set to true.
            double GetTransferValue(int col) {
                var transferTo = rapportMatrix.GetTransferTo(col, true);
                return rapportMatrix.GetTransferFrom(col, true) + transferTo;
            }

            // startCol advances only for visible columns, so visible data columns are packed from
            // fixCol without gaps. The same pattern is used in every value loop of this class.
            int startCol = fixCol;
            for (int index = 0; index < allDataCols; index++) {
                if (!rapportMatrix.IsVisible(index))
                    continue;
                double col;
                SetValueAndFormatCell(col = rapportMatrix.GetForward(index), tab.Rows[rt].Cells[startCol]);
                ts_DataRapportColumn spalten = rapportMatrix.Spalten[index];
                // Written only when the factor row exists, so the index rt + offset always points
                // at that row.
                if (rapportMatrix.HasFaktorCol)
                    SetValueAndFormatCell((double)spalten.Factor, tab.Rows[rt + offset].Cells[startCol]);
                if (rapportMatrix.HasOutputCol)
                    SetValueAndFormatCell(rapportMatrix.GetOutputBehaviorDisplayValue(index), true, tab.Rows[rt + offset + offsetOutput].Cells[startCol]);
                var transferValue = GetTransferValue(index);
                // Same condition as AddCreditRow, so a credit value is written only into a row
                // that exists.
                if (rapportMatrix.HasFaktorCol | rapportMatrix.HasDifferentAccountCol)
                {
                    var appliedFaktor = rapportMatrix.GetColumnOutputValue(index);
                    SetValueAndFormatCell(appliedFaktor, tab.Rows[rt+offset+offsetOutput+offsetCredit].Cells[startCol]);
                }

                var rapportMatrixCorrections = rapportMatrix.GetCorrections(index);
                SetValueAndFormatCell(rapportMatrixCorrections, tab.Rows[rt + offset + offsetOutput + offsetCredit + 1].Cells[startCol]);
                var payOutBeforeFactor = rapportMatrix.GetPayOutBeforeFactorValue(index);
                var payOutAfterFactor = rapportMatrix.GetPayOutAfterFactorValue(index);
                var payout = rapportMatrix.GetYearPayoutValue(index);
                // The payout row shows all three payouts together. Example: 2 before factor, 1
                // after factor and 0.5 yearly payout print 3.5.
                var sumPayouts = payOutBeforeFactor + payOutAfterFactor + payout;
                SetValueAndFormatCell(sumPayouts, tab.Rows[rt + offset + offsetOutput + offsetCredit + 2].Cells[startCol]);
                SetValueAndFormatCell(transferValue, tab.Rows[rt + offset + offsetOutput + offsetCredit + 3].Cells[startCol]);
                var columnOutputValue = rapportMatrix.GetColumnOutputValue(index);
                columnOutputValue += transferValue;
                // The account row shows a balance when the column books into its own account: no
                // other account, the same account, a forward column, a transfer payout rule, or
                // the contract marks the effective account's output as Consumed. Otherwise it
                // names the other account.
                var isAccountConsumed = spalten.InOtherTimeAccountId == 0 || spalten.InOtherTimeAccountId == spalten.TimeAccountId || spalten.ShowForward ||
                                    spalten.PayOutRule.IsTransfer || rapportMatrix.Contract.TimeAccountUsage.Where(n => n.TimeAccountId == spalten.EffectivTimeAccount.TimeAccountId).Any(n => n.OutputBehavior == TimeAccountOutputBehavior.Consumed);
                if (isAccountConsumed) {
                    // Only the after-factor payout enters the balance. Example: output 10 plus
                    // transfer -2, corrections 1, after-factor payout 3 and forward 5 give 17.
                    var accountingPost = columnOutputValue + rapportMatrixCorrections + payOutAfterFactor + rapportMatrix.GetForward(index);
                    SetValueAndFormatCell(accountingPost, tab.Rows[rt + offset + offsetOutput + offsetCredit + 4].Cells[startCol]);
                } else {
                    SetValueAndFormatCell(spalten.InAccount.Name, true, tab.Rows[rt + offset + offsetOutput + offsetCredit + 4].Cells[startCol]);
                }
                startCol++;
            }

        }

        /// <summary>
        /// The account row is always added and shaded gray. It sits four rows after the
        /// carried-forward row plus the optional offsets.
        /// </summary>
        private static void AddAccountRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, int factorPlus, int credit, int output) {
            tab.AddNewRow();
            tab.Rows[rt + factorPlus + credit + output + 4].Format.BackColor = Drawing.Color.LightGray;
            tab.Rows[rt + factorPlus + credit + output + 4].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            tab.Rows[rt + factorPlus + credit + output + 4].Cells[0].Text = Properties.Resources.RapportPrint_AccountCaption;
        }

        /// <summary>
        /// Always added, at position three after the carried-forward row plus the optional offsets.
        /// </summary>
        private static void AddTransferToRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, int factorPlus, int credit, int output) {
            tab.AddNewRow();
            tab.Rows[rt + factorPlus + credit + output + 3].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            tab.Rows[rt + factorPlus + credit + output + 3].Cells[0].Text = Properties.Resources.RapportPrint_TransferCaption;
        }

        /// <summary>
        /// Always added, at position two after the carried-forward row plus the optional offsets.
        /// </summary>
        private static void AddPayoutRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, int factorPlus, int credit, int output) {
            tab.AddNewRow();
            tab.Rows[rt + factorPlus + credit + output + 2].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            tab.Rows[rt + factorPlus + credit + output + 2].Cells[0].Text = Properties.Resources.RapportPrint_PayOutCaption;
        }

        /// <summary>
        /// Always added, directly after the carried-forward row and any optional rows.
        /// </summary>
        private static void AddCorrectionRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, int factorPlus, int credit, int output) {
            tab.AddNewRow();
            tab.Rows[rt + factorPlus + credit + output + 1].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            tab.Rows[rt + factorPlus + credit + output + 1].Cells[0].Text = Properties.Resources.RapportPrint_CorrectionCaption;
        }

        /// <summary>
        /// Added, shaded and labeled only when the matrix has a factor column or a
        /// different-account column. It returns 1 in that case and otherwise hands back the
        /// incoming value, which the caller passes as 0.
        /// </summary>
        private static int AddCreditRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix, int credit, int factorPlus, int output) {
            if (rapportMatrix.HasFaktorCol | rapportMatrix.HasDifferentAccountCol) {
                tab.AddNewRow();
                credit = 1;
                tab.Rows[rt + factorPlus + credit + output].Format.BackColor = Drawing.Color.LightGray;
                tab.Rows[rt + factorPlus + credit + output].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
                tab.Rows[rt + factorPlus + credit + output].Cells[0].Text = Properties.Resources.RapportPrint_CreditCaption;
            }

            return credit;
        }

        /// <summary>
        /// Added only when the matrix has an output column. It sits after the factor row, and
        /// returns 1 or the incoming value.
        /// </summary>
        private static int AddOutputRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix, int output, int factorPlus) {
            if (rapportMatrix.HasOutputCol) {
                tab.AddNewRow();
                output = 1;
                tab.Rows[rt + factorPlus + output].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
                tab.Rows[rt + factorPlus + output].Cells[0].Text = Properties.Resources.RapportPrint_AddFooterRows_OutputCaption;
            }

            return output;
        }

        /// <summary>
        /// Added only when the matrix has a factor column, directly after the carried-forward row.
        /// It returns 1 or the incoming value.
        /// </summary>
        private static int AddFactorRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix, int factorPlus) {
            if (rapportMatrix.HasFaktorCol) {
                tab.AddNewRow();
                factorPlus = 1;
                tab.Rows[rt + factorPlus].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
                tab.Rows[rt + factorPlus].Cells[0].Text = Properties.Resources.RapportPrint_FactorCaption;
            }

            return factorPlus;
        }

        /// <summary>
        /// The carried-forward caption gets a suffix when the previous month is after the
        /// department's MAYearMonth: the full resource text when the header spans more than 4
        /// columns, else a short " (≈)". A YearMonth with Year 0 gets no suffix; GetHeaderText
        /// treats such a matrix as a free period rather than a month.
        /// </summary>
        private static void SetForwardRowHeader(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix) {
            tab.Rows[rt].Cells[0].Text = Properties.Resources.RapportPrint_CarriedForwardCaption;
            // The else binds to the innermost if, so it only picks the short marker and does not
            // apply when the month test fails.
            if (rapportMatrix.YearMonth.Year > 0)
                if (rapportMatrix.YearMonth.AddMonths(-1) > rapportMatrix.ContractDepartment.WorkArea.Department.MAYearMonth)
                    if (currentRapportPrintSettings.SummaryRowHeaderColSpan > 4)
                        tab.Rows[rt].Cells[0].Text += Properties.Resources.RapportPrint_MonthBeforeIsNotClosed;
                    else
                        tab.Rows[rt].Cells[0].Text += " (≈)";

            tab.Rows[rt].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
        }

        /// <summary>
        /// Adds the row only if at least one column, visible or not, has a wage type. The returned
        /// rt then points at that row.
        /// </summary>
        private int AddWageTypeRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix, int fixCol, int allDataCols) {

            if (rapportMatrix.Spalten.Any(n => (ts_DataClass)n.WageType != null)) {
                rt++;
                tab.AddNewRow();
                this.SetWageTypeRowHeader(rt, tab, currentRapportPrintSettings);
                this.SetWageTypeValues(rt, tab, rapportMatrix, fixCol, allDataCols);
            }

            return rt;
        }

        /// <summary>
        /// Visible columns without a wage type stay blank but still advance startCol, keeping
        /// values under their own captions. Numbers are written as text with autoSizeText set to
        /// true.
        /// </summary>
        private void SetWageTypeValues(int rt, TableElement tab, Rapport.RapportMatrix rapportMatrix, int fixCol, int allDataCols)
        {
            int startCol = fixCol;
            for (int index = 0; index < allDataCols; ++index)
            {
                if (rapportMatrix.IsVisible(index))
                {
                    if((ts_DataClass)rapportMatrix.Spalten[index].WageType != null)
                        SetValueAndFormatCell(rapportMatrix.Spalten[index].WageType.Number, true, tab.Rows[rt].Cells[startCol]);
                    ++startCol;
                }
            }
        }

        /// <summary>
        /// Unlike most footer headers, this one is written through the formatter, left-aligned and
        /// without auto size.
        /// </summary>
        private void SetWageTypeRowHeader(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings)
        {
            SetValueAndFormatCell(Properties.Resources.RapportPrint_WageTypeCaption, false,tab.Rows[rt].Cells[0], null, HAlign.Left);
            tab.Rows[rt].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
        }

        /// <summary>
        /// Gray row at rt holding per-column month sums. Its header is filled by
        /// SetSumRowHeaderText and its values by SetSumColValues.
        /// </summary>
        private void AddSumRow(int rt, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, Rapport.RapportMatrix rapportMatrix, int fixCol, int allDataCols)
        {
            tab.AddNewRow();
            tab.Rows[rt].Format.BackColor = Drawing.Color.LightGray;
            tab.Rows[rt].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            SetSumRowHeaderText(rt, tab, currentRapportPrintSettings, rapportMatrix);
            this.SetSumColValues(rt, tab, rapportMatrix, fixCol, allDataCols);
            
        }

        /// <summary>
        /// Columns flagged NumberOfDays get "# " in front of their formatted sum text, so counts
        /// stand apart from hour sums.
        /// </summary>
        private void SetSumColValues(int rt, TableElement tab, Rapport.RapportMatrix rapportMatrix, int fixCol, int allDataCols)
        {
            int startCol = fixCol;
            for (int index = 0; index < allDataCols; ++index)
            {
                if(rapportMatrix.IsVisible(index))
                {
                    SetValueAndFormatCell(rapportMatrix.GetZulageSumInHour(index), tab.Rows[rt].Cells[startCol]);
                    if (rapportMatrix.Spalten[index].NumberOfDays)
                    {
                        tab.Rows[rt].Cells[startCol].Text = "# " + tab.Rows[rt].Cells[startCol].Text;
                    }

                    ++startCol;
                }
            }
        }

        /// <summary>
        /// The base text is set only for a real month. It adds the count caption when the matrix
        /// has a number column and the month name when the settings ask for it. Both appenders
        /// below run in all cases and extend whatever text the cell already has.
        /// </summary>
        private static void SetSumRowHeaderText(
          int rt,
          TableElement tab,
          RapportPrintMatrixSettings currentRapportPrintSettings,
          Rapport.RapportMatrix rapportMatrix) {
            if(rapportMatrix.YearMonth.Year > 0) {
                tab.Rows[rt].Cells[0].Text = Properties.Resources.RapportPrint_SumText + 
                    (rapportMatrix.HasNumberCol ? Properties.Resources.RapportPrint_CountText : "") +
                    (currentRapportPrintSettings.ShowMonthNameInSumCol ? " " + rapportMatrix.YearMonth.GetMonthName() : "");
            }
            
            SetPersoDebitInformation(rt,tab, currentRapportPrintSettings, rapportMatrix);
            SetNoPlaningDaysInformation(rt,tab, currentRapportPrintSettings, rapportMatrix);
        }

        /// <summary>
        /// Appends the not-planned-days count only for Perso contracts with at least one such day,
        /// in portrait, and with at least 3 shift columns; the latter two conditions leave the
        /// header wide enough.
        /// </summary>
        private static void SetNoPlaningDaysInformation(
          int rt,
          TableElement tab,
          RapportPrintMatrixSettings currentRapportPrintSettings,
          Rapport.RapportMatrix rapportMatrix) {
            if (!currentRapportPrintSettings.IsPersoContract || rapportMatrix.NoPlaningDays <= 0 || currentRapportPrintSettings.Landscape || currentRapportPrintSettings.ShiftColumnCount < 3)
                return;
            CellElement cell = tab.Rows[rt].Cells[0];
            cell.Text = cell.Text + Properties.Resources.RapportPrint_NotPlanedDaysText + rapportMatrix.NoPlaningDays.ToString();
        }

        /// <summary>
        /// For Perso contracts, appends the total regular working time, converted from minutes by
        /// MinutesToHour, through the resource format string.
        /// </summary>
        private static void SetPersoDebitInformation(
          int rt,
          TableElement tab,
          RapportPrintMatrixSettings currentRapportPrintSettings,
          Rapport.RapportMatrix rapportMatrix) {
            if (!currentRapportPrintSettings.IsPersoContract)
                return;
            tab.Rows[rt].Cells[0].Text = tab.Rows[rt].Cells[0].Text + string.Format(Properties.Resources.RapportPrint_DebitInformationText, rapportMatrix.TotalRegulareWorkingTimeMinutes.MinutesToHour());
        }

        /// <summary>
        /// Walks matrix indices from the visible period's start to its end. Each index yields an
        /// actual entry (flag false) and a regular entry (flag true). tabRowIndex starts at 1, the
        /// second header row, and is incremented before each new row, so the first day lands at row
        /// 2. The method returns the index of the last row it added.
        /// </summary>
        private int FillRows(
          Rapport.RapportMatrix rapportMatrix,
          TableElement tab,
          DayOffLabeler dayOffLabeler,
          int shiftColumnCount,
          int unpaidBreakColumnCount,
          int paidBreakColumnCount,
          RapportPrintMatrixSettings currentRapportPrintSettings,
          int fixCol,
          int allDataCols,
          int visibleDataCols,
          int colAz) {
            int firstIndex = rapportMatrix.GetIndexByDate(rapportMatrix.VisiblePeriod.Start, false);
            int lastIndex = rapportMatrix.GetIndexByDate(rapportMatrix.VisiblePeriod.End, false);
            int tabRowIndex = 1;
            for (int index = firstIndex; index <= lastIndex; ++index) {
                KeyValuePair<DateTime, IDataDienstplanEintrag> pair = rapportMatrix[index, false];
                KeyValuePair<DateTime, IDataDienstplanEintrag> regularPair = rapportMatrix[index, true];
                DateTime key = pair.Key;
                // In landscape with a real month, dates outside that month get no row. Example: a
                // matrix range that begins a few days before the 1st prints no rows for those
                // days.
                bool isSkippedDay = rapportMatrix.YearMonth.Year != 0 && currentRapportPrintSettings.Landscape && !rapportMatrix.YearMonth.GetZeitraum().ContainsDate(key, false);
                int col = 0;
                // Skipped days and days outside the visible period get no row, but the week-sum
                // check below still runs for them.
                if (!isSkippedDay && rapportMatrix.VisiblePeriod.ContainsDate(key, false)) {
                    tabRowIndex++;
                    tab.AddNewRow();
                    // Holidays shade only the day and date cells.
                    if (rapportMatrix.IsHoliday(key)) {
                        tab.Rows[tabRowIndex].Cells[0].Format.BackColor = Drawing.Color.LightGray;
                        tab.Rows[tabRowIndex].Cells[1].Format.BackColor = Drawing.Color.LightGray;
                    }
                    // The same date fills two cells: the weekday name ("ddd") and day and month
                    // ("dd.MM.").
                    this.SetValueAndFormatCell(key, false, tab.Rows[tabRowIndex].Cells[0], "ddd", HAlign.Left);
                    this.SetValueAndFormatCell(key, false, tab.Rows[tabRowIndex].Cells[1], "dd.MM.", HAlign.Left);
                    IDataDienstplanEintrag entry = pair.Value;
                    IDataDienstplanEintrag regularEntry = regularPair.Value;
                    // A day-off label is considered only when a labeler exists; otherwise no
                    // column can match.
                    ts_Schicht? dayOffShift = dayOffLabeler == null ? null : DienstplaneintragSchichten.GetDayOfLabelShift(entry);
                    // Zero-based. The shift number is capped at the column count, so a later shift
                    // lands in the last column.
                    int? dayOffLabelColumn = dayOffShift.HasValue ? Math.Min((int)dayOffShift.Value, shiftColumnCount) - 1 : (int?)null;
                    int regularTimeColumnsBefore = 0;
                    // regularTimeColumnsBefore grows by one per shift when regular-time columns
                    // are printed, so actual and regular columns alternate. Example: shift index 0
                    // uses columns 2 and 3, and index 1 uses columns 4 and 5.
                    for (int index1 = 0; index1 < currentRapportPrintSettings.ShiftCount; ++index1) {
                        int shiftCol = 2 + index1 + regularTimeColumnsBefore;
                        int regularTimeCol = 2 + index1 + 1 + regularTimeColumnsBefore;
                        string text = string.Empty;
                        if (entry != null) {
                            bool autoSizeText = false;
                            // Artistic contracts list all shifts in order, one per shift column. A
                            // non-regular font style is copied onto the cell.
                            if (entry.Contract.OwnerGroup.IsArtistic) {
                                List<IShift> shifts = entry.AllShifts(true, false).ToList();
                                if (index1 < shifts.Count) {
                                    text = shifts[index1].ToString();
                                    if (shifts[index1].FontStyle != Drawing.FontStyle.Regular)
                                        tab.Rows[tabRowIndex].Cells[2 + index1].Format.Font = new Drawing.Font(tab.Format.Font, shifts[index1].FontStyle);
                                }
                            } else if (entry is DutyDay dd && dd.DutyRoster != null) {
                                if (index1 <= 2) {
                                    ts_Schicht shift = (ts_Schicht)(index1 + 1);
                                    IWorkShift workShift = dd.GetWorkShift(shift);
                                    text = workShift.DisplayString;
                                    if (workShift.Period != null && currentRapportPrintSettings.FormatSettings.ShowCostUnits)
                                        text = text.Add(dd.CostUnitWorkingTime.Where(n => n.Shift == shift).JoinToString(", ", n => n.CostUnit?.Number), "/");
                                    // The label goes only into the computed day-off column, and
                                    // only for a free entry whose shift has a type.
                                    if ((ts_DataClass)workShift.ShiftType != null && dayOffLabelColumn.HasValue && (dayOffLabelColumn.Value == index1 && entry.IsFree) && dayOffLabeler != null)
                                        text = text.AddWithSpace(dayOffLabeler.GetLabel(entry));
                                }
                                // In the note column, holiday balance info and the note of shift 1
                                // are appended when the column is wider than 20 or still empty.
                                // Word wrap is then turned off and autoSizeText is passed as true.
                                // A trailing "*" marks days with more shifts than shift columns.
                                if (index1 == currentRapportPrintSettings.ShiftWithNote) {
                                    if (tab.Cols[shiftCol].ColWidth > 20.0 || string.IsNullOrEmpty(text)) {
                                        if (rapportMatrix.Contract.ContractType.Rapport.ShowHoildayBalanceInfo)                                            
                                            text = text.AddWithSpace(this.m_holidayBalanceService.GetHolidayOrBalanceInfo(entry));
                                        text = text.AddWithSpace(dd.GetWorkShift(ts_Schicht.Shift_1).Note);
                                        tab.Rows[tabRowIndex].Cells[2 + index1].Format.WordWrap = false;
                                        autoSizeText = true;
                                    }
                                    if (shiftColumnCount < entry.GetNumberOfShifts())
                                        text += "*";
                                }
                            }
                            this.SetValueAndFormatCell(text, autoSizeText, tab.Rows[tabRowIndex].Cells[shiftCol], null, HAlign.Left);
                        }
                        // Regular times exist only for the first three shifts. They are written
                        // straight into the cell text without the formatter.
                        if (currentRapportPrintSettings.PrintRegularWorkingTimeShiftColumns && regularEntry != null && index1 <= 2)
                            tab.Rows[tabRowIndex].Cells[regularTimeCol].Text = regularEntry.GetWorkShift((ts_Schicht)(index1 + 1)).DisplayString;
                        if (currentRapportPrintSettings.PrintRegularWorkingTimeShiftColumns)
                            ++regularTimeColumnsBefore;
                    }
                    // Break columns start at 2 + shiftColumnCount. Breaks from all work blocks are
                    // listed in order, unpaid ones first and then paid ones. Breaks beyond the
                    // column count are not shown, and col advances for empty columns too.
                    if (entry != null) {
                        col = fixCol - unpaidBreakColumnCount - paidBreakColumnCount;
                        List<ts_DataDutyRoster.WorkTimeBlock> workBlocks = entry.GetWorkBlocks();
                        List<ts_DataDutyRoster.BreakData> unpaidBreaks = workBlocks.SelectMany(wb => wb.Breaks).Where(b => !b.IsPaidBreak).ToList();
                        for (int index1 = 0; index1 < unpaidBreakColumnCount; ++index1) {
                            if (index1 < unpaidBreaks.Count)
                                this.SetValueAndFormatCell(unpaidBreaks[index1].Period.ToString(ts_TimeFormat.HHMM), false, tab.Rows[tabRowIndex].Cells[col], null, HAlign.Left);
                            ++col;
                        }
                        List<ts_DataDutyRoster.BreakData> paidBreaks = workBlocks.SelectMany(wb => wb.Breaks).Where(b => b.IsPaidBreak).ToList();
                        for (int index1 = 0; index1 < paidBreakColumnCount; ++index1) {
                            if (index1 < paidBreaks.Count)
                                this.SetValueAndFormatCell(paidBreaks[index1].Period.ToString(ts_TimeFormat.HHMM), false, tab.Rows[tabRowIndex].Cells[col], null, HAlign.Left);
                            ++col;
                        }
                    }
                    // Data values use the matrix index, not the table row. A cell gets a hatched
                    // pattern when the date lies outside that column's accounting period.
                    col = fixCol;
                    for (int index1 = 0; index1 < allDataCols; ++index1) {
                        if (rapportMatrix.IsVisible(index1)) {
                            if (!rapportMatrix.GetAccountingPeriod(index1).ContainsDate(key, false))
                                tab.Rows[tabRowIndex].Cells[col].Pattern = Patterns.LightHorizontal;
                            object o = rapportMatrix.GetBonusObject(index, index1, true);
                            // The format, at least one and at most two decimals with group
                            // separators, applies only to non-null values.
                            string formatString = o == null ? null : "#,0.0#";
                            // In the working-time column, the prefixes turn the value into a
                            // string, so the number format is cleared. Prefixes stack: with manual
                            // work time and manual regular time, the text reads regular-manual
                            // prefix, then manual-time prefix, then the value.
                            if (col == colAz && o != null && entry != null) {
                                if (!entry.CalculateTimes) {
                                    o = Properties.Resources.RapportPrint_ManuelWorkTimeText + o?.ToString();
                                    formatString = null;
                                }
                                // A day without breaks gets the "without break" text when there
                                // are no break settings or the settings list no breaks. It gets
                                // the "with manual break" text when settings exist with breaks.
                                if (entry.CalculateTimes && entry.HasNoBreak) {
                                    if (entry.HasWorkBreakSettings) {
                                        if (entry.WorkBreakSettings.WorkBreaks.Count == 0) {
                                            o = Properties.Resources.RapportPrint_WithoutBreakText + o?.ToString();
                                            formatString = null;
                                        } else {
                                            o = Properties.Resources.RapportPrint_WithManualBreakText + o?.ToString();
                                            formatString = null;
                                        }
                                    } else {
                                        o = Properties.Resources.RapportPrint_WithoutBreakText + o?.ToString();
                                        formatString = null;
                                    }
                                }
                                if (entry.RegularWorkingTimeIsManual) {
                                    o = Properties.Resources.RapportPrint_RegularWorkingTimeIsManual + o?.ToString();
                                    formatString = null;
                                }
                            }
                            this.SetValueAndFormatCell(o, true, tab.Rows[tabRowIndex].Cells[col], formatString);
                            ++col;
                        }
                    }
                }
                // A week sum row follows every Sunday and the last index. The row index it returns
                // carries on for the following days.
                if (key.DayOfWeek == DayOfWeek.Sunday || lastIndex == index)
                    tabRowIndex = this.SetWeekSum(rapportMatrix, tab, currentRapportPrintSettings, fixCol, allDataCols, tabRowIndex, key, index);
            }
            return tabRowIndex;
        }

        /// <summary>
        /// Appends a gray row for the week containing d. Artistic contracts show only the calendar
        /// week; the others also show regular working time summed over the matrix indices from that
        /// week's Monday to row. Column values come from GetZulageWocheInHour for d's week index.
        /// </summary>
        private int SetWeekSum(Rapport.RapportMatrix rapportMatrix, TableElement tab, RapportPrintMatrixSettings currentRapportPrintSettings, int fixCol, int allDataCols, int tabRowIndex, DateTime d, int row) {
            tabRowIndex++;
            tab.AddNewRow();
            int startCol;
            // Example: for a Wednesday, DayOfWeek 3 gives 2, so the regular time is taken from
            // row-2 to row.
            int daysSinceMonday = d.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)d.DayOfWeek - 1;
            tab.Rows[tabRowIndex].Format.BackColor = Drawing.Color.LightGray;
            tab.Rows[tabRowIndex].Cells[0].ColSpan = currentRapportPrintSettings.SummaryRowHeaderColSpan;
            if (currentRapportPrintSettings.IsArtisticContract)
                tab.Rows[tabRowIndex].Cells[0].Text = string.Format(Properties.Resources.RapportPrint_ArtisticCalendarWeekInformationText, d.GetKWfromDate());
            else
                tab.Rows[tabRowIndex].Cells[0].Text = string.Format(Properties.Resources.RapportPrint_CWDebitInformationText, d.GetKWfromDate(), rapportMatrix.RegulareWorkingTimeMinutes4(row - daysSinceMonday, row).MinutesToHour());
            int weekIndexByDate = rapportMatrix.GetWeekIndexByDate(d);
            startCol = fixCol;
            for (int index = 0; index < allDataCols; ++index) {
                if (rapportMatrix.IsVisible(index)) {
                    SetValueAndFormatCell(rapportMatrix.GetZulageWocheInHour(weekIndexByDate, index), tab.Rows[tabRowIndex].Cells[startCol]);
                    ++startCol;
                }
            }
            return tabRowIndex;
            
        }

        /// <summary>
        /// Counts columns that IsVisible accepts. This count sizes the table and divides the data
        /// width in GetDataTable.
        /// </summary>
        private int GetCountVisibleDataCols(int allDataCols, Rapport.RapportMatrix rapportMatrix) {
            int visibleCount = 0;
            for(int index = 0; index < allDataCols; ++index) {
                if(rapportMatrix.IsVisible(index))
                    ++visibleCount;
            }
            return visibleCount;
        }

        /// <summary>
        /// Builds two tab-separated lines, captions above values, aligned by the three tab stops of
        /// the header cell. The columns are: accounting caption over department, salutations over
        /// the full name, personnel-number caption over the number, and month or period over the
        /// closed state, which Perso contracts with a real month show.
        /// </summary>
        private string GetHeaderText(Rapport.RapportMatrix rapportMatrix, RapportPrintMatrixSettings currentRapportPrintSettings) {
            string accountingCaption = Properties.Resources.RapportPrint_AccountingColCaption;
            string departmentHeader;
            // With several main work areas overlapping the visible period, all their departments
            // are joined with "/" and the matrix's own department is uppercased. Otherwise the
            // department's DutyRosterHeaderName is used.
            List<ts_DataDepartment> mainDepartments = rapportMatrix.Contract.ContracralviVia.Where(n => n.IsMainWorkArea && n.Period.OverlapsWith(rapportMatrix.VisiblePeriod)).Select(n => n.WorkArea.Department).ToList();
            if(mainDepartments.Count > 1)
                departmentHeader = mainDepartments.JoinToString("/", n => (ts_DataClass)n == (ts_DataClass)rapportMatrix.ContractDepartment.WorkArea.Department ? n.Name.ToUpper() : n.Name);
            else
                departmentHeader = rapportMatrix.ContractDepartment.WorkArea.Department.DutyRosterHeaderName;
            string captionsToSalutation = accountingCaption + "\t" + rapportMatrix.Contract.Person.Salutations;
            string valuesToName = departmentHeader + "\t" + rapportMatrix.Contract.Person.FirstName + " " + rapportMatrix.Contract.Person.LastName;
            string captionsToPersonnelNo = captionsToSalutation + "\t" + Properties.Resources.RapportPrint_PersonalNoColCaption;
            string values = valuesToName + "\t" + rapportMatrix.Contract.Person.PersonnelNo;
            // A YearMonth with Year 0 prints the visible period itself instead of a month name and
            // year.
            string captions = captionsToPersonnelNo + "\t" + (rapportMatrix.YearMonth.Year == 0 ? rapportMatrix.VisiblePeriod.PrettyPrint(string.Empty) : rapportMatrix.YearMonth.GetMonthName() + " " + rapportMatrix.YearMonth.Year.ToString());
            if(currentRapportPrintSettings.IsPersoContract && rapportMatrix.YearMonth.Year != 0) {
                bool isClosed = rapportMatrix.YearMonth <= rapportMatrix.ContractDepartment.WorkArea.Department.MAYearMonth;
                values += "\t" + (isClosed ? Properties.Resources.RapportPrint_ClosedText : Properties.Resources.RapportPrint_NotClosedText);
            }
            return captions.AddLine(values);
        }

        /// <summary>
        /// Data columns share the paper width left after 5 for the day column, 8 for the date
        /// column and the shift and break columns. Example: paper 190, three shift columns of 15
        /// and one break column of 15 with 10 visible data columns give (190-13-45-15)/10 = 11.7.
        /// Math.Max avoids dividing by zero when no column is visible.
        /// </summary>
        private TableElement GetDataTable(Rapport.RapportMatrix rapportMatrix, int shiftColumnCount, int unpaidBreakColumnCount, int paidBreakColumnCount, int fixCol, int visibleDataCols, RapportPrintMatrixSettings currentRapportPrintSettings, int allDataCols) {
            int shiftColumnWidth = 15;
            if (rapportMatrix.Contract.ContractType.Rapport.FormatSettings.ShiftColumnWidth > 0)
                shiftColumnWidth = rapportMatrix.Contract.ContractType.Rapport.FormatSettings.ShiftColumnWidth;
            int breakColumnWidth = 15;
            if (rapportMatrix.Contract.ContractType.Rapport.FormatSettings.ShiftBreakColumnWidth > 0)
                breakColumnWidth = rapportMatrix.Contract.ContractType.Rapport.FormatSettings.ShiftBreakColumnWidth;
            bool addFillerColumn = false;
            double dataColumnWidth = (currentRapportPrintSettings.PaperWith - 5 - 8 - shiftColumnWidth*shiftColumnCount - breakColumnWidth * (unpaidBreakColumnCount + paidBreakColumnCount)) / (double)Math.Max(visibleDataCols, 1);
            // Data columns wider than 16 are capped at 15, and an extra filler column takes the
            // rest. A negative width falls back to 5.
            if (dataColumnWidth > 16.0) {
                dataColumnWidth = 15.0;
                addFillerColumn = true;
            }
            if (dataColumnWidth < 0.0)
                dataColumnWidth = 5.0;
            // Rows 0 and 1 are header rows. Their index 1 is where FillRows starts counting.
            TableElement container = new TableElement(this.m_document, fixCol + visibleDataCols + (addFillerColumn ? 1 : 0), 2) {
                Format = {Font = new Drawing.Font("Arial Narrow", rapportMatrix.Contract.ContractType.Rapport.IsLandscape ? 7.5f : 8f)},
                HeaderRowCount = (ushort) 2
            };
            // Minimum row height is 3.2 in landscape and 4 in portrait.
            container.SetDefaultRowHeight(currentRapportPrintSettings.Landscape ? 3.2 : 4d, HeightRule.Minimum);
            container.Format.WordWrap = false;
            TsDocumentTools.SetDefaultBorder(container);
            RowElement row1 = container.Rows[0];
            // Row 0 spans all columns and carries the two-line header text in bold 12 point. Its
            // tab stops sit at one and two thirds of the paper width less 20 (shifted by -2 and
            // +8), plus a right-aligned stop at the paper edge.
            row1.SetRowHeight(10d, HeightRule.Minimum);
            row1.Cells[0].ColSpan = container.Cols.Count;
            row1.Cells[0].Format.Font = new Drawing.Font("Arial Narrow", 12f, Drawing.FontStyle.Bold);
            row1.Cells[0].Tabstops.Add(new Tabstop((currentRapportPrintSettings.PaperWith - 20) / 3 - 2, TabstopAlignment.Left, FillCharacter.Whitespace));
            row1.Cells[0].Tabstops.Add(new Tabstop((currentRapportPrintSettings.PaperWith - 20) / 3 * 2 + 8, TabstopAlignment.Left, FillCharacter.Whitespace));
            row1.Cells[0].Tabstops.Add(new Tabstop(currentRapportPrintSettings.PaperWith - 1, TabstopAlignment.Right, FillCharacter.Whitespace));
            row1.Cells[0].Text = this.GetHeaderText(rapportMatrix, currentRapportPrintSettings);
            RowElement row2 = container.Rows[1];
            // Portrait uses a 20-high caption row with text turned 90 degrees; landscape uses a
            // 7-high row with horizontal captions.
            if(!currentRapportPrintSettings.Landscape) {
                row2.SetRowHeight(20.0, HeightRule.Minimum);
                row2.TextAngle = 90;
            } else
                row2.SetRowHeight(7.0, HeightRule.Minimum);
            container.Cols[0].ColWidth = 5.0;
            row2.Cells[0].Text = Properties.Resources.RapportPrint_DayColCaption;
            container.Cols[1].ColWidth = 8.0;
            row2.Cells[1].Text = Properties.Resources.RapportPrint_DateColCaption;
            bool isRegularTimeColumn = false;
            int regularTimeColumns = 0;
            // Artistic contracts number every shift column. A note column past index 2 gets the
            // note caption. The note column at index 2 or below is 0.9 wider and takes the
            // last-shift caption. All other columns alternate between actual and regular shift
            // captions.
            for (int index = 0; index < currentRapportPrintSettings.ShiftColumnCount; ++index) {
                if(currentRapportPrintSettings.IsArtisticContract) {
                    container.Cols[2 + index].ColWidth = shiftColumnWidth;
                    row2.Cells[2 + index].Text = string.Format(Properties.Resources.RapportPrint_ShiftHeaderText, index + 1);
                } else if (index == currentRapportPrintSettings.ShiftColumnWithNoteIndex && index > 2) {
                    container.Cols[2 + index].ColWidth = shiftColumnWidth;
                    row2.Cells[2 + index].Text = Properties.Resources.RapportPrint_NoteHaederText;
                } else if (index == currentRapportPrintSettings.ShiftColumnWithNoteIndex) {
                    container.Cols[2 + index].ColWidth = shiftColumnWidth + 0.9;
                    string format = currentRapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? Properties.Resources.RapportPrint_LastActualShiftHeaderText : Properties.Resources.RapportPrint_LastShiftHeaderText;
                    row2.Cells[2 + index].Text = string.Format(format, index + 1 - regularTimeColumns);
                } else {
                    container.Cols[2 + index].ColWidth = shiftColumnWidth;
                    // Numbering trace with regular columns: index 0 prints actual 1, index 1
                    // prints regular 1-0=1, index 2 prints actual 3-1=2, and index 3 prints
                    // regular 3-1=2.
                    if (isRegularTimeColumn) {
                        row2.Cells[2 + index].Text = string.Format(Properties.Resources.RapportPrint_RegularShiftHeaderText, index - regularTimeColumns);
                        ++regularTimeColumns;
                    } else {
                        string format = currentRapportPrintSettings.PrintRegularWorkingTimeShiftColumns ? Properties.Resources.RapportPrint_ActualShiftHeaderText : Properties.Resources.RapportPrint_ShiftHeaderText;
                        row2.Cells[2 + index].Text = string.Format(format, index + 1 - regularTimeColumns);
                    }
                }
                // With regular-time columns, every even index is an actual shift and the next
                // column holds its regular time; counting these keeps the shift numbers 1, 2, 3.
                isRegularTimeColumn = currentRapportPrintSettings.PrintRegularWorkingTimeShiftColumns && index % 2 == 0;
            }
            // Break captions get a running number only when there is more than one column of that
            // kind.
            int index1 = fixCol - unpaidBreakColumnCount - paidBreakColumnCount;
            for (int index2 = 0; index2 < unpaidBreakColumnCount; ++index2) {
                container.Cols[index1].ColWidth = breakColumnWidth;
                row2.Cells[index1].Text = Properties.Resources.RapportPrint_UnpaidBreakColumnCaption.AddWithSpace(unpaidBreakColumnCount == 1 ? string.Empty : $"{index2 + 1}");
                ++index1;
            }
            for (int index2 = 0; index2 < paidBreakColumnCount; ++index2) {
                container.Cols[index1].ColWidth = breakColumnWidth;
                row2.Cells[index1].Text = Properties.Resources.RapportPrint_PaidBreakColumnCaption.AddWithSpace(paidBreakColumnCount == 1 ? string.Empty : $"{index2 + 1}");
                ++index1;
            }
            int startCol = fixCol;
            // Captions auto-size only when they are not rotated.
            for (int index2 = 0; index2 < allDataCols; ++index2) {
                if (rapportMatrix.IsVisible(index2)) {
                    if (container.Cols[startCol].ColWidth < 0.0 || container.Cols[startCol].ColWidth > (double)byte.MaxValue)
                        container.Cols[startCol].ColWidth = 5.0;
                    container.Cols[startCol].ColWidth = dataColumnWidth;
                    SetValueAndFormatCell(rapportMatrix.GetCaption(index2, false), !(row2.TextAngle == 90), row2.Cells[startCol], null, HAlign.Left, VAlign.Top);
                    ++startCol;
                }
            }
            // Runs after all widths are set, because it sums every column but the last.
            this.AdjustLastRowToFillPaperWith(container, currentRapportPrintSettings);
            return container;
        }

        // The last column is widened to the remaining paper width (at least 5, at most 254),
        // so that the table border spans the whole width of the paper.
        private void AdjustLastRowToFillPaperWith(TableElement table, RapportPrintMatrixSettings rps) {
            // Example: paper 190 and other columns totalling 180 give 10; a total of 188 gives the
            // minimum 5.
            table.Cols[table.Cols.Count - 1].ColWidth = Math.Min(Math.Max(rps.PaperWith - table.Cols.Take(table.Cols.Count - 1).Sum(n => ((ColElement)n).ColWidth), 5.0), 254);
        }

        /// <summary>
        /// Counts only visible columns. Example: with fixCol 6, a working-hours account in the
        /// second visible column gives 7. It returns -1 when no visible column uses that formula.
        /// </summary>
        private int GetWorkingTimeColIndex(Rapport.RapportMatrix rapportMatrix, int fixCol) {
            int visibleIndex = 0;
            for (int index = 0; index < rapportMatrix.Spalten.Length; ++index) {
                if (rapportMatrix.IsVisible(index)) {
                    if (rapportMatrix.Spalten[index].TimeAccount.Formula == ts_DataTimeAccount.eFormula.WorkingHours)
                        return visibleIndex + fixCol;
                    ++visibleIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// The template text is evaluated through the converter, and the font is set on the element
        /// after it is added to the section. Nothing is added when the template is null or empty.
        /// </summary>
        private void CreateAfterTableText([NotNull] Rapport.RapportMatrix rapportMatrix, RapportInfomationConverter rapportInfoConverter, SectionElement section) {
            var afterTableText = rapportMatrix.Contract.ContractType.Rapport.FormatSettings.AfterTableText;
            if (!string.IsNullOrEmpty(afterTableText)) {
                TextElement textElement = new TextElement(this.m_document, rapportInfoConverter.EvaluateString(afterTableText));
                section.ChildElements.Add(textElement);
                textElement.Format.Font =  rapportMatrix.Contract.ContractType.Rapport.FormatSettings.AfterTableTextFont.GetFont();
            }
            if (!this.PrintDebugInfo)
                return;
            section.ChildElements.Add(new TextElement(this.m_document, "###" + rapportMatrix.Contract.ContractType.Name + " /// " + rapportMatrix.Contract.ContractType.Rapport.Name + "###") {
                Format = TsFormat.DefaultTableFormat()
            });
        }

        /// <summary>
        /// Private overload that delegates to the shared formatter. It defaults to right alignment,
        /// vertical centering and no format string.
        /// </summary>
        private void SetValueAndFormatCell(
          object value,
          bool autoSizeText,
          CellElement cell,
          string formatString = null,
          HAlign horizontalAlignment = HAlign.Right,
          VAlign verticalAligne = VAlign.Center) {
            this.m_cellFormat.SetValueAndFormatCell(value, autoSizeText, cell, formatString, horizontalAlignment, verticalAligne);
        }

        /// <summary>
        /// Public numeric overload. The formatter decides how the value is formatted.
        /// </summary>
        public void SetValueAndFormatCell(double value, CellElement cell) {
            this.m_cellFormat.SetValueAndFormatCell(value, cell);
        }
    }
}
