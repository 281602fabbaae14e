/*
 * Builds a month-by-month summary printout of report matrices as a TsDocument, and can instead
 * merge the same matrices into an Excel or Word template. CreateDocument computes the matrices
 * through a RapportManager. CreateTsDocument then makes one section per visible period, separated
 * by page breaks, and inside each section one table per report definition: a value row per
 * contract, optional payout and transfer rows, and closing sum rows. The SetColumn* helpers fill
 * one cell per visible column and add into sum arrays indexed by report column. CreateTsDocument
 * reads m_settings, which only CreateDocument assigns, so it depends on CreateDocument running
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Aspose.Excel;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.Print
{
    public class MonthSumPrintBuilder
    {
        /// <summary>
        /// Shared formatter for numeric value cells and for the highlighted name cells; every table
        /// in the document uses this one instance.
        /// </summary>
        readonly CellFormatHelper m_cellFormat = new CellFormatHelper();

        /// <summary>
        /// The first three table columns hold personnel number, name and row kind, so value columns
        /// start at index 3 throughout the table code.
        /// </summary>
        const int ColumnIdOfPersonId = 0;
        const int ColumnIdOfPersonName = 1;
        const int ColumnIdOfKind = 2;
        const int NumFixedCols = 3;

        /// <summary>
        /// Used as the prefix of every section header built in CreateReportHeader.
        /// </summary>
        public static string Caption => Resources.RapportMonthSumPrint_ReportName;

        /// <summary>
        /// Replaced by each MergeWorkbook or MergeWordDoc call with a converter over that call's
        /// matrices.
        /// </summary>
        RapportConverter m_rapportConverter;

        /// <summary>
        /// Assigned by CreateDocument and read by CreateTsDocument for the signature-column width,
        /// so a fresh instance must go through CreateDocument before building tables.
        /// </summary>
        RapportMonthSumPrintSettings m_settings;

        /// <summary>
        /// Entry point for the printout: stores the settings, builds the matrices for the
        /// parameter's period and contracts, and passes them on with the selection description used
        /// in each header.
        /// </summary>
        public TsDocument CreateDocument(
            RalviViaDocumentParameter parameter,
            RapportMonthSumPrintSettings settings)
        {
            m_settings = settings;
            // The repository and services come from the Dependency container; the manager's
            // Rapporte list is the only data the document is built from.
            var rapportManager = new RapportManager(
                parameter.Period,
                parameter.Contracts,
                Dependency.Resolve<IFormulaInformationRepository>(),
                Dependency.Resolve<IActivityDepartmentInformationService>(),
                Dependency.Resolve<IShiftService>());
            return CreateTsDocument(rapportManager.Rapporte, m_settings, parameter.DescriptionOfSelection);
        }

        TsDocument CreateTsDocument(IList<RapportMatrix> data, RapportMonthSumPrintSettings settings,
            string description)
        {
            var document = new TsDocument();
            // Each visible period becomes its own section; ToList gives index access so the page
            // break can be skipped for the first group.
            var byMonth = data.GroupBy(m => m.VisiblePeriod).ToList();
            for (int m = 0; m < byMonth.Count; m++)
            {
                //Im-Report nicht beim eersten Report Seitenumbruch ausgeben
                if (m > 0)
                {
                    document.Elements.Add(new PageBreakElement(document));
                }

                // The first matrix's YearMonth stands for the whole group; when its Year is not
                // positive, CreateReportHeader prints the period's start and end dates instead.
                CreateReportHeader(document, description, byMonth[m].First().YearMonth, byMonth[m].Key);

                // Inserts a blank text line between consecutive tables of one month, but not
                // before the first table of the month.
                var needNewLine = false;
                // nach allen Rapporten gruppieren und für jeden Rapport eine Tabelle mit den jeweiligen Kontrakten ausgeben
                foreach (var rapportMatrix in byMonth[m]
                             .OrderBy(a => a.Contract.ContractType.Rapport)
                             .ThenBy(m => m.Contract.Person.KeyName)
                             .GroupBy(r => r.Contract.ContractType.Rapport))
                {
                    if (needNewLine)
                    {
                        document.Elements.Add(new TextElement(document, "\n"));
                    }
                    else
                    {
                        needNewLine = true;
                    }

                    // Despite its name this is the grouping key, the report definition
                    // (ts_DataRapport) whose column list every matrix in the group shares.
                    var rpManager = rapportMatrix.Key;
                    // A column is shown if it is visible for at least one contract in the group,
                    // so all rows of one table share the same column set.
                    var visibleCols = new HashSet<ts_DataRapportColumn>();
                    foreach (var x in rapportMatrix)
                    {
                        for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                        {
                            if (x.IsVisible(r) && !visibleCols.Contains(rpManager.RapportColumns[r]))
                            {
                                visibleCols.Add(rpManager.RapportColumns[r]);
                            }
                        }
                    }
                    bool omitPayoutLine = false;
                    // The 51 subtracted is the sum of the fixed widths 18 + 23 + 10 set below.
                    // Example: for a paper width of 191, no signature column and 10 visible
                    // columns, (191 - 51) / 10 = 14.
                    double colWith = (document.GetPaperWith() - 51 -
                                      (m_settings.AddSignatureColumn ? m_settings.SignatureColumnWidth : 0)) /
                                     visibleCols.Count;
                    // Wider columns are capped at 19, and the flag adds one extra table column,
                    // keeping a table with few columns from stretching them across the page.
                    if (colWith > 20)
                    {
                        colWith = 19;
                        omitPayoutLine = true;
                    }

                    // Column count is visible columns + 3 fixed ones + 1 when there is a positive
                    // signature width or the cap applied; '>' binds before '|', which binds before
                    // '?:'. Example: 8 visible, no signature, no cap gives 11 columns. The table
                    // starts with one header row.
                    var table = new TableElement(document,
                        visibleCols.Count + 3 + ((m_settings.AddSignatureColumn ? m_settings.SignatureColumnWidth : 0) >
                                                 0 | omitPayoutLine
                                 ? 1
                                 : 0), 1)
                    {
                        Format = {Font = DefaultReportFonts.DefaultTableFont}
                    };
                    TsDocumentTools.SetDefaultBorder(table);
                    // These three widths must stay in step with the 51 subtracted in the width
                    // calculation above.
                    table.Cols[0].ColWidth = 18; //Persnr.
                    table.Rows[0].Cells[0].Text = Resources.RapportMonthSumPrint_PersonalNoText;
                    table.Cols[1].ColWidth = 23;
                    table.Rows[0].Cells[1].Text = Resources.RapportMonthSumPrint_PersonalNameText;
                    table.Cols[2].ColWidth = 10;
                    table.Rows[0].Cells[2].Text = Resources.RapportMonthSumPrint_KindText;
                    table.Rows[0].Format.BackColor = Color.LightGray;

                    // With the example width of 14 headers stay horizontal; with 20 visible
                    // columns the width becomes 7 and headers are rotated. A capped width of 19
                    // never rotates.
                    if (colWith < 10)
                    {
                        //schmale Spalten -> vertikale Schrift
                        table.Rows[0].SetRowHeight(25, HeightRule.AtLeast);
                        table.Rows[0].TextAngle = 90;
                    }

                    // rp counts only visible columns, so header cells are placed contiguously from
                    // index 3 in column-definition order. The value loops below walk the columns
                    // in the same order, so headers and values line up.
                    int rp = 0;
                    foreach (var col in rpManager.RapportColumns)
                    {
                        if (visibleCols.Contains(col))
                        {
                            // Header text is HeaderText1, then the wage type number when one is
                            // set, then HeaderText2 after a line break.
                            table.Rows[0].Cells[3 + rp].Text = col.HeaderText1;
                            if (col.WageType != null)
                            {
                                table.Rows[0].Cells[3 + rp].Text =
                                    table.Rows[0].Cells[3 + rp].Text.AddWithSpace(col.WageType.Number);
                            }

                            table.Rows[0].Cells[3 + rp].Text =
                                table.Rows[0].Cells[3 + rp].Text.Add(col.HeaderText2, "\n");
                            table.Cols[3 + rp].ColWidth = colWith;
                            rp++;
                        }
                    }

                    // Called after all column widths are assigned.
                    TsDocumentTools.ExtendLAstColToPaperWith(table);


                    // Row 0 is the header; rowIndex always points at the row the next AddNewRow
                    // creates.
                    int rowIndex = 1;
                    // These arrays are indexed by report column index, not by visible position, so
                    // hidden columns keep 0 and are simply never printed.
                    var sum = new double[rpManager.RapportColumns.Count];
                    var payOutSum = new double[rpManager.RapportColumns.Count];
                    var transferSum = new double[rpManager.RapportColumns.Count];

                    // Counts contracts from 1 to alternate row colours: the first contract is
                    // white, the second light gray, and so on.
                    int rapportmatrixCount = 0;
                    foreach (var rapportmatrix in rapportMatrix)
                    {
                        //Daten
                        table.AddNewRow();
                        rapportmatrixCount++;
                        //Personal identifizieren mit ausgabe in den Zeilen
                        var row = table.Rows[rowIndex];
                        row.Cells[0].Text = rapportmatrix.Contract.Person.PersonnelNo;
                        row.Cells[0].Format.VerticalAlignment = VAlign.Top;
                        m_cellFormat.SetValueAndFormatCell(rapportmatrix.Contract.Person.ToString("I"), true,
                            row.Cells[1], null,
                            HAlign.Right, VAlign.Top, GetContractColor(rapportmatrixCount));
                        row.Cells[0].Format.BackColor = GetContractColor(rapportmatrixCount);
                        // Spaltenbeschrieung für Plan-Std.
                        row.Cells[2].Text = Resources.RapportMonthSumPrint_CreateTsDocument_ValueCaption;
                        row.Format.BackColor = GetContractColor(rapportmatrixCount);

                        //Ausgabe der SOLL-Std. je Spalte
                        int v = 0;
                        // The helper returns true for a hidden column; v is advanced only for
                        // visible ones so values land under their headers.
                        for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                        {
                            if (!SetColumnOutputValues(settings, visibleCols, rpManager, r, rapportmatrix, sum, row, v))
                            {
                                v++;
                            }
                        }

                        //neue Zeile für Auszahlungen
                        rowIndex++;
                        if (settings.ShowPayoutRows)
                        {
                            table.AddNewRow();
                            if (!settings.RepeatNames)
                            {
                                //der Zellenovergriff wird um 1 vergrößert, da die Zeile mit den Personalnamen
                                //und -nr. erhalten bleiben soll. Die neue Zeile bekommt keine Personalname.
                                row.Cells[0].RowSpan += 1;
                                row.Cells[1].RowSpan += 1;
                            }

                            var rowPayOuts = table.Rows[rowIndex];

                            rowPayOuts.Cells[0].Text = rapportmatrix.Contract.Person.PersonnelNo;
                            m_cellFormat.SetValueAndFormatCell(rapportmatrix.Contract.Person.ToString("I"), true,
                                rowPayOuts.Cells[1], null,
                                HAlign.Right, VAlign.Top, GetContractColor(rapportmatrixCount));
                            // Kind label marking this as the payout row of the same contract.
                            rowPayOuts.Cells[2].Text = Resources.RapportMonthSumPrint_PayoutCaption;

                            v = 0;
                            rowPayOuts.Format.BackColor = GetContractColor(rapportmatrixCount);
                            //Ausgabe der Auszahlzeit wenn vorhanden je Spalte
                            for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                            {
                                // Payout values accumulate in payOutSum, separate from the plan
                                // sums.
                                if (!SetColumnPayoutValues(visibleCols, rpManager, r, rapportmatrix, payOutSum,
                                        rowPayOuts, v))
                                {
                                    v++;
                                }
                            }

                            rowIndex++;
                        }

                        //neue Zeile für Übertrag
                        if (settings.ShowTransferRows)
                        {
                            table.AddNewRow();
                            if (!settings.RepeatNames)
                            {
                                //der Zellenovergriff wird um 1 vergrößert, da die Zeile mit den Personalnamen
                                //und -nr. erhalten bleiben soll. Die neue Zeile bekommt keine Personalname.
                                row.Cells[0].RowSpan += 1;
                                row.Cells[1].RowSpan += 1;
                            }

                            var rowTransfer = table.Rows[rowIndex];

                            rowTransfer.Cells[0].Text = rapportmatrix.Contract.Person.PersonnelNo;
                            m_cellFormat.SetValueAndFormatCell(rapportmatrix.Contract.Person.ToString("I"), true,
                                rowTransfer.Cells[1], null,
                                HAlign.Right, VAlign.Top, GetContractColor(rapportmatrixCount));
                            // Kind label marking this as the transfer row of the same contract.
                            rowTransfer.Cells[2].Text = Resources.RapportMonthSumPrint_CreateTsDocument_TransferCaption;

                            v = 0;
                            rowTransfer.Format.BackColor = GetContractColor(rapportmatrixCount);
                            for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                            {
                                // Transfer values accumulate in transferSum.
                                if (!SetColumnTransferValues(visibleCols, rpManager, r, rapportmatrix, transferSum,
                                        rowTransfer, v))
                                {
                                    v++;
                                }
                            }

                            rowIndex++;
                        }
                    }

                    //Summenzeile
                    table.AddNewRow();

                    // The label goes into cell 0; totals use the same visible-column order as the
                    // header.
                    var sumRow = table.Rows[rowIndex];
                    sumRow.Cells[0].Text = Resources.RapportMonthSumPrint_CreateDocument_Sum;
                    sumRow.Format.BackColor = Color.DarkGray;
                    rp = 0;
                    for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                    {
                        if (visibleCols.Contains(rpManager.RapportColumns[r]))
                        {
                            SetValueAndFormatCell(sum[r], sumRow.Cells[3 + rp]);
                            rp++;
                        }
                    }

                    if (settings.ShowPayoutRows)
                    {
                        //Auszahlung
                        rowIndex++;
                        table.AddNewRow();
                        var sumRowPayOuts = table.Rows[rowIndex];
                        // Label is a fixed text, and ColSpan 2 lets it stretch over the number and
                        // name columns.
                        sumRowPayOuts.Cells[0].Text = "Summe Auszahlen";
                        sumRowPayOuts.Cells[0].ColSpan = 2;
                        sumRowPayOuts.Format.BackColor = Color.LightSlateGray;
                        rp = 0;
                        for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                        {
                            if (visibleCols.Contains(rpManager.RapportColumns[r]))
                            {
                                SetValueAndFormatCell(payOutSum[r], sumRowPayOuts.Cells[3 + rp]);
                                rp++;
                            }
                        }
                    }

                    if (settings.ShowTransferRows)
                    {
                        //Transfer
                        rowIndex++;
                        table.AddNewRow();
                        var sumRowTransfer = table.Rows[rowIndex];
                        // Fixed label spanning the number and name columns, like the payout total.
                        sumRowTransfer.Cells[0].Text = "Summe Übertrag";
                        sumRowTransfer.Cells[0].ColSpan = 2;
                        sumRowTransfer.Format.BackColor = Color.LightGray;
                        rp = 0;
                        for (int r = 0; r < rpManager.RapportColumns.Count; r++)
                        {
                            if (visibleCols.Contains(rpManager.RapportColumns[r]))
                            {
                                SetValueAndFormatCell(transferSum[r], sumRowTransfer.Cells[3 + rp]);
                                rp++;
                            }
                        }
                    }

                    // The table is added only after all rows are filled, so it follows the header
                    // and any blank separator lines in the document.
                    document.Elements.Add(table);
                }

                // Called once per month section, after that month's tables.
                document.SetDefaultFooter();
            }

            return document;
        }

        /// <summary>
        /// Odd counts give white, even counts light gray; e.g. 1 gives white and 2 gives LightGray.
        /// </summary>
        static Color GetContractColor(int contractcount)
        {
            if (contractcount % 2 == 0)
            {
                return Color.LightGray;
            }
            else
            {
                return Color.White;
            }
        }

        /// <summary>
        /// Returns true without writing when column rp is hidden, so the caller does not advance
        /// col. Otherwise it writes the output value to cell 3 + col, adds it to sum[rp] and
        /// returns false. When neither payout nor transfer rows are shown, it also appends
        /// bracketed payout, correction and transfer notes to that cell, so the information is not
        /// lost.
        /// </summary>
        bool SetColumnOutputValues(RapportMonthSumPrintSettings settings, HashSet<ts_DataRapportColumn> visibleCols,
            ts_DataRapport rapport, int rp, RapportMatrix matrix, double[] sum, RowElement row, int col)
        {
            if (!visibleCols.Contains(rapport.RapportColumns[rp]))
            {
                return true;
            }

            var val = matrix.GetColumnOutputValue(rp);
            sum[rp] += val;
            SetValueAndFormatCell(val, row.Cells[3 + col]);

            //wollen wir die Aus- und Einzahlungen als Zusatztext?
            if (!settings.ShowPayoutRows && !settings.ShowTransferRows)
            {
                var tmValues = matrix.GetTimeAccountValues(rp);
                if (tmValues != null)
                {
                    //Sind Auszahlungen vorhanden?
                    var payOuts = tmValues.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOut).ToList();
                    // Shown only when the net payout is non-zero, but printed as the sum of
                    // absolute values. Example: entries -3 and -1.5 print 4.5; entries +2 and -2
                    // net to 0 and print nothing.
                    if (payOuts.Count > 0)
                    {
                        var payOutVal = payOuts.Sum(a => a.DataValue);
                        if (payOutVal != 0.0)
                        {
                            var absPayOutVal = payOuts.Sum(a => Math.Abs(a.DataValue));
                            if (absPayOutVal != 0)
                            {
                                row.Cells[3 + col].Text =
                                    row.Cells[3 + col].Text.AddWithBrackets(Resources
                                        .RapportMonthSumPrint_PayColCaption + ":" + absPayOutVal.ToString("0.0#"));
                            }
                        }
                    }

                    //Sind Korrekturen vorhanden?
                    var correction = tmValues.FirstOrDefault(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.Correction);
                    if (correction != null)
                    {
                        if (correction.DataValue != 0)
                        {
                            row.Cells[3 + col].Text = row.Cells[3 + col].Text.AddWithBrackets(Resources
                                .RapportMonthSumPrint_CorrectionColCaption + ":" + correction.DataValue
                                .ToString("0.0#"));
                        }
                    }

                    //Sind Übertragszeiten vorhanden?
                    var transferOutputs = tmValues.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.Transfer || a.ZmType == ts_DataTimeAccountMonthValue.eZmType.TransferInNextMonth).ToList();
                    if (transferOutputs.Count > 0)
                    {
                        var transferVal = transferOutputs.Sum(a => a.DataValue);
                        if (transferVal != 0.0)
                        {
                            var transferOutputVal = transferOutputs.Sum(a => a.DataValue);
                            row.Cells[3 + col].Text = row.Cells[3 + col].Text
                                .AddWithBrackets(Resources.RapportMonthSumPrint_CreateTsDocument_TransferColCaption +
                                                 ":" + transferOutputVal.ToString("0.0#"));
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same hidden-column contract as SetColumnOutputValues. The default is the payout after
        /// factor plus the payout before factor. If the time account has any PayOutIvm or PayOut
        /// entries, or manual PayOutCorrection entries, their sum replaces it. Example: factor
        /// values 2 and 1 give 3, but a single PayOut entry of 4 gives 4.
        /// </summary>
        bool SetColumnPayoutValues(HashSet<ts_DataRapportColumn> visibleCols, ts_DataRapport rapport, int rp,
            RapportMatrix matrix, double[] sum, RowElement row, int col)
        {
            if (!visibleCols.Contains(rapport.RapportColumns[rp]))
            {
                return true;
            }

            var tmValues = matrix.GetTimeAccountValues(rp);
            var payOuts = tmValues?.Where(n =>
                    n.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutIvm
                    || n.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOut
                    || (n.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutCorrection && n.IsManualEntry))
                .ToList();
            var val = matrix.GetPayOutAfterFactorValue(rp) + matrix.GetPayOutBeforeFactorValue(rp);
            // With no time-account values payOuts is null, the lifted comparison is false and the
            // factor-based value is kept.
            if (payOuts?.Count > 0)
            {
                val = payOuts.Sum(n => n.DataValue);
            }

            sum[rp] += val;
            SetValueAndFormatCell(val, row.Cells[3 + col]);
            return false;
        }

        /// <summary>
        /// Same hidden-column contract as the other helpers. Only manually entered Transfer entries
        /// override the default, which is the transfer from the other time account, or 0 when that
        /// value is null.
        /// </summary>
        bool SetColumnTransferValues(HashSet<ts_DataRapportColumn> visibleCols, ts_DataRapport rapport, int rp,
            RapportMatrix matrix, double[] sum, RowElement row, int col)
        {
            if (!visibleCols.Contains(rapport.RapportColumns[rp]))
            {
                return true;
            }

            var tmValues = matrix.GetTimeAccountValues(rp);
            var transfers = tmValues?.Where(n => n.ZmType == ts_DataTimeAccountMonthValue.eZmType.Transfer && n.IsManualEntry)
                .ToList();
            var val = matrix.GetColumnTransferOtherTimeAccountValue(rp) ?? 0;
            if (transfers?.Count > 0)
            {
                val = transfers.Sum(n => n.DataValue);
            }

            sum[rp] += val;
            SetValueAndFormatCell(val, row.Cells[3 + col]);
            return false;
        }

        /// <summary>
        /// The title is the caption plus the selection description. The second text is "year
        /// month-name" for a real month, or the period's start and end short dates when Year is not
        /// positive.
        /// </summary>
        void CreateReportHeader(TsDocument document, string descriptionOfSelection, YearMonth yearMonth, Zeitraum period)
        {
            TsDocumentTools.AddHeader(document, Caption + ": " + descriptionOfSelection,
                (yearMonth.Year > 0 ? yearMonth.Year.ToString() : period.Start.ToShortDateString()) + " " +
                (yearMonth.Year > 0 ? yearMonth.GetMonthName() : period.End.ToShortDateString()));
        }

        /// <summary>
        /// Public wrapper around the shared formatter; every sum cell is written through it.
        /// </summary>
        public void SetValueAndFormatCell(double value, CellElement cell)
        {
            m_cellFormat.SetValueAndFormatCell(value, cell);
        }

        /// <summary>
        /// Throws an ApplicationException made of two resource messages when no template is given.
        /// Otherwise it merges the matrices into the Excel template and saves to outputPath + "." +
        /// extension; the template stream is disposed after saving.
        /// </summary>
        private void MergeWorkbook(IList<RapportMatrix> matrixes, string outputPath, string extension, ts_DataTemplate template)
        {
            if (template == null)
            {
                throw new ApplicationException(Resources.RapportExtraPayPerCostUnit_NoTemplateForRapportSet +
                                               Environment.NewLine +
                                               Resources.RapportExtraPayPerCostUnit_SetTemplateInMasterdata);
            }
            m_rapportConverter = new RapportConverter(matrixes);
            using (var stream = Dependency.Resolve<IDocumentOutputService>().GetTemplateStream(template, true))
            {
                var merger = new ExcelFieldMerger(m_rapportConverter, stream);
                var workbook = merger.MergeFile();

                // Datei speichern
                workbook.Save(outputPath + "." + extension);
            }
        }

        /// <summary>
        /// Loads the Aspose license before any Word document is opened. A missing template and a
        /// failing template load (tsDataVorlagenException) both surface as ApplicationException;
        /// the original exception is kept as inner. The mail merge uses the data source name
        /// "Rapport", and the save format is derived from the extension.
        /// </summary>
        private void MergeWordDoc(IList<RapportMatrix> matrixes, string outputPath, string extension, ts_DataTemplate template)
        {
            AsposeTools.LoadLicense();
            if (template == null)
            {
                throw new ApplicationException(Resources.RapportExtraPayPerCostUnit_NoTemplateForRapportSet +
                                               Environment.NewLine +
                                               Resources.RapportExtraPayPerCostUnit_SetTemplateInMasterdata);
            }
            m_rapportConverter = new RapportConverter(matrixes);

            Aspose.Words.Document document;
            try
            {
                document = new Aspose.Words.Document(Dependency.Resolve<IDocumentOutputService>().GetTemplateStream(template, true));
            }
            catch (tsDataVorlagenException exception)
            {
                throw new ApplicationException(exception.Message, exception);
            }

            WordTools.ExecuteMailMerge(document, new FieldConverterDataSource(m_rapportConverter, "Rapport"));

            document.Save(outputPath + "." + extension, WordTools.GetFormatByExtension(extension));
        }

        /// <summary>
        /// The report data is computed before the format is checked. Xls and Word merge into the
        /// template and return true; Rtf and any other format return false without writing a file.
        /// </summary>
        public bool Export(ts_FileTools.FileFormat format, ReportPeriod period, IList<ts_DataContract> contracts, string outputPath, string extension, ts_DataTemplate template)
        {
            var rapportManager = new RapportManager(
                period,
                contracts,
                Dependency.Resolve<IFormulaInformationRepository>(),
                Dependency.Resolve<IActivityDepartmentInformationService>(),
                Dependency.Resolve<IShiftService>());

            switch (format)
            {
                case ts_FileTools.FileFormat.Xls:
                    MergeWorkbook(rapportManager.Rapporte, outputPath, extension, template);
                    return true;
                case ts_FileTools.FileFormat.Word:
                    MergeWordDoc(rapportManager.Rapporte, outputPath, extension, template);
                    return true;
                case ts_FileTools.FileFormat.Rtf:
                default:
                    return false;
            }
        }
    }
}
