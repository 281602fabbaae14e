/*
 * Builds a working-time report over a set of contracts, with one data block per configured sum
 * type or time account. CreateDocument stores the parameter and settings in fields. For each sum
 * type it works out the period and its sum periods (weeks or months), loads the period sums and
 * the carried-forward values, and collects them. It then either fills a mail-merge template (one
 * converter for a single sum type, a region converter for several) or draws a landscape table
 * grouped by department, with contract rows, department subtotals and grand totals. The private
 * builders read m_parameter and m_settings, so they rely on CreateDocument having set these first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.Print {

  /// <summary>
  /// Keeps the settings and parameter of the latest CreateDocument call in fields. Every private
  /// builder reads them instead of taking them as arguments.
  /// </summary>
  public class WorkingTimeReportBuilder {

    /// <summary>
    /// Used only to load the template into mail-merge documents through SetTemplate.
    /// </summary>
    private readonly IDocumentOutputService m_dos;
    /// <summary>
    /// Assigned at the start of CreateDocument. Read by every builder that runs after it.
    /// </summary>
    private WorkingTimeReportSettings m_settings;
    private RalviViaDocumentParameter m_parameter;

    public WorkingTimeReportBuilder(IDocumentOutputService dos) {
      m_dos = dos;
    }

    /// <summary>
    /// Also appended to the no-data text of the empty document.
    /// </summary>
    public static string Caption => Properties.Resources.WorkingTimeMonthReport_ReportName;

    /// <summary>
    /// One entry per sum type, in settings order. NumberFormat is empty for day-unit time accounts
    /// and "N2" otherwise. Forward holds the values already filtered by LoadForwards.
    /// </summary>
    private class WorkingTimeMonthTimeAccountData {
      public MonatsSummen MonthSumData { get; set; }
      public List<ts_DataTimeAccountMonthValue> Forward { get; set; }
      public string NumberFormat { get; set; }
      public SumTypeAccount SumTypeAccount { get; set; }
    }

    /// <summary>
    /// Excel output always gets the table layout, even when a template is set. isExcel also moves
    /// the caption from the page header into a first table row.
    /// </summary>
    public TsDocument CreateDocument(RalviViaDocumentParameter parameter, WorkingTimeReportSettings settings, bool isExcel) {
      m_settings = settings;
      m_parameter = parameter;

      // Leaving early here also keeps CreateDefaultDocument from indexing workingTimeData[0] on an
      // empty list.
      if (parameter.Contracts.Count == 0 || m_settings.SumTyps.Length == 0) return CreateEmptyDocument();
      // Joins the sum type names and appends the period type. For example, sum types "A" and "B"
      // give "A, B" followed by the converted SumPeriod text.
      var sumTypesAsString = m_settings.SumTyps.JoinToString(", ", n => n.Name).AddWithSpace(m_settings.SumPeriod.ConvertToString());
      string realMonthInfo = null;
      var workingTimeData = new List<WorkingTimeMonthTimeAccountData>(m_settings.SumTyps.Length);
      foreach (var typeAccount in m_settings.SumTyps) {

        // A weekly sum period forces month-week mode for every sum type. Otherwise the time
        // account decides, and a sum type without a time account stays in calendar-month mode.
        var isMonthWeekPeriod = false;
        if (m_settings.SumPeriod == SumPeriodType.Weekly) {
          isMonthWeekPeriod = true;
        } else if (typeAccount.TimeAccount != null) {
          isMonthWeekPeriod = typeAccount.TimeAccount.IsMonthWeekPeriod;
        }


        Zeitraum period;
        IList<YearMonth> months;
        List<IWorkingTimeMonthSumPeriod> periods;

        // For a month selection, GetPeriod may return a range that differs from the calendar
        // months when month-week mode is on. realMonthInfo keeps that range for the caption, and a
        // later sum type in the loop overwrites it.
        if (parameter.Period.IsPeriodMonth) {
          period = parameter.Period.PeriodMonth.GetPeriod(isMonthWeekPeriod);
          months = parameter.Period.PeriodMonth.GetMonthList();
          periods = GetSumPeriods(period, months, m_settings.SumPeriod);
          if (isMonthWeekPeriod) {
            realMonthInfo = period.ToString();
          }
        } else {
          // A free date range derives its month list from the range itself. The range is used
          // unchanged whatever isMonthWeekPeriod is.
          period = parameter.Period.Period;
          months = new PeriodMonth(period).GetMonthList();
          periods = GetSumPeriods(period, months, m_settings.SumPeriod);
        }
        var sumData = new WorkingTimeMonthReportData(periods, period, parameter.Contracts, typeAccount.SumType, typeAccount.TimeAccount, isMonthWeekPeriod);
        // months[0] is the first month of the selection. LoadForwards uses it when the account
        // takes forwards only from the first month.
        var forward = LoadForwards(months[0], typeAccount, m_settings.SumPeriod, period);

        var dataFromDB = sumData.Getdata();
        var numberFormat = typeAccount?.TimeAccount?.Unit == ts_DataTimeAccount.zkEinheit.zkTag ? string.Empty : "N2";

        workingTimeData.Add(new WorkingTimeMonthTimeAccountData { MonthSumData = dataFromDB, Forward = forward, NumberFormat = numberFormat, SumTypeAccount = typeAccount });
      }

      // A single sum type uses the flat contract converter. Several sum types need the region
      // converter, so one contract can list every sum type.
      if (m_settings.Template != null && !isExcel) {
        if (m_settings.SumTyps.Count() == 1) {
          var data = workingTimeData[0];
          return CreateMailMergedDocument(data.SumTypeAccount, parameter.Period.Period, data.Forward, data.MonthSumData);
        }

        return CreateMailMergedDocumentWithRegions(parameter.Period.Period, workingTimeData);
      }

      return CreateDefaultDocument(sumTypesAsString, parameter.Period.ToString(), realMonthInfo, workingTimeData, isExcel);
    }

    /// <summary>
    /// Builds one converter entry per sum type and contract, then groups them by contract. For
    /// example, 2 contracts and 3 sum types give 6 entries in 2 groups of 3, each group in settings
    /// order.
    /// </summary>
    private TsDocument CreateMailMergedDocumentWithRegions(Zeitraum period, IList<WorkingTimeMonthTimeAccountData> workingTimeData) {

      var document = new TsDocument {
                                      UsePaperKindFromTemplate = true,
                                      UseLandscapeFromTemplate = true,
                                      UseMarginsFromTemplate = true,
                                      UseTemplateFont = true,
                                      MailMergeOptions = new TsDocumentMailMergeOptions()
                                    };


      var contractConverterData = new List<WorkingTimeMonthReportConverterData>();
      foreach (var data in workingTimeData) {
        // All entries receive the whole Period of the parameter, not the month-week range computed
        // in CreateDocument.
        var converterData = m_parameter.Contracts.Select(contract => new WorkingTimeMonthReportConverterData(data.SumTypeAccount, period, contract, data.Forward, data.MonthSumData));
        contractConverterData.AddRange(converterData);
      }

      var converter = new TimeAccountMonthReportConverter(new TimeAccountMonthReportData(contractConverterData.GroupBy(n => n.Contract)
                                                                                                               .Select(n =>
                                                                                                                         new TimeAccountMonthContractConverterData(n.Key, n.ToList()))));
      document.SetTemplate(m_dos, m_settings.Template);
      // Replaces the empty options from the initializer. It turns on child conversion so the
      // template's regions are filled per sum type.
      document.MailMergeOptions = new TsDocumentMailMergeOptions {
                                                                   MailMergeChildConverter = true,
                                                                   FieldConverter = converter
                                                                 };
      return document;
    }

    /// <summary>
    /// Weekly mode splits the whole period into one-week pieces, each shown as a calendar week. Any
    /// other mode makes one sum period per month in the list.
    /// </summary>
    private static List<IWorkingTimeMonthSumPeriod> GetSumPeriods(Zeitraum period, IList<YearMonth> months, SumPeriodType sumPeriod) {
      if (sumPeriod == SumPeriodType.Weekly) {
        return period.SplitByWeeks(1).Select(p => new CalendarWeekWorkingTimeMonthSumPeriod(p)).ToList<IWorkingTimeMonthSumPeriod>();
      } else {
        return months.Select(ym => new YearMonthWorkingTimeMonthSumPeriod(ym)).ToList<IWorkingTimeMonthSumPeriod>();
      }
    }

    /// <summary>
    /// Each contract gets one converter entry. Grouping by contract therefore gives one-element
    /// groups unless a contract occurs twice in the parameter.
    /// </summary>
    private TsDocument CreateMailMergedDocument(SumTypeAccount sumType, Zeitraum period, List<ts_DataTimeAccountMonthValue> forwards, MonatsSummen monthSums) {
      var document = new TsDocument {
                                      UsePaperKindFromTemplate = true,
                                      UseLandscapeFromTemplate = true,
                                      UseMarginsFromTemplate = true,
                                      UseTemplateFont = true,
                                      MailMergeOptions = new TsDocumentMailMergeOptions()
                                    };
      document.SetTemplate(m_dos, m_settings.Template);
      var repoter = m_parameter.Contracts.Select(contract => new WorkingTimeMonthReportConverterData(sumType, period, contract, forwards, monthSums));
      document.MailMergeOptions.FieldConverter = new TimeAccountMonthContractConverter(repoter.GroupBy(n => n.Contract).Select(n => new TimeAccountMonthContractConverterData(n.Key, n.ToList())));

      return document;
    }

    /// <summary>
    /// Column layout: column 0 holds the name, then an optional forward column, then an optional
    /// sum type name column, then one column per sum period, then the sum column. With forwards and
    /// 2 sum types columOffset is 3, so 12 months give 16 columns.
    /// </summary>
    private TsDocument CreateDefaultDocument(string caption, string periodCaption, string realPeriodCaption, IList<WorkingTimeMonthTimeAccountData> workingTimeData, bool isExcel) {
      // The header and all period loops use the first entry's sum periods. Each entry's own
      // periods are indexed with the same counter.
      var sumPeriods = workingTimeData[0].MonthSumData.Months.ToList();

      // Forward values of any sum type switch on the forward column for all of them. Rows of sum
      // types without forwards leave it blank.
      var hasForwards = workingTimeData.SelectMany(n => n.Forward).Any() ? 1 : 0;
      var hasSumTypeAccounts = workingTimeData.Count > 1 ? 1 : 0;
      var columOffset = 1 + hasSumTypeAccounts + hasForwards;

      var document = new TsDocument {Landscape = true};
      if (!isExcel) {
        document.AddPageHeader(
                               caption.AddWithBrackets(realPeriodCaption),
                               periodCaption);
      }

      var table = new TableElement(document, columOffset + sumPeriods.Count + 1, 1) {Format = {Font = DefaultReportFonts.DefaultTableFont}};
      table.SetDefaultBorder();

      // Splits the paper width left after the 35-wide name column evenly over the remaining
      // columns. For example, width 277 with 12 periods and offset 3 gives (277 - 35) / 15.
      var colWidth = (document.GetPaperWith() - 35) / (sumPeriods.Count + columOffset);
      table.Cols[0].ColWidth = 35;
      table.Cols[sumPeriods.Count + columOffset].ColWidth = colWidth;
      var actRow = 0;
      table.Rows[actRow].Format.BackColor = Color.LightGray;

      if (hasForwards > 0) {
        table.Rows[actRow].Cells[hasForwards].Text = Properties.Resources.WorkingTimeMonthReport_CarriedForwardCaption;
        table.Rows[actRow].Cells[hasForwards].Format.HorizontalAlignment = HAlign.right;
        table.Rows[actRow].Cells[hasForwards].Format.Font = DefaultReportFonts.DefaultTableHeaderFont;
        table.Cols[hasForwards].ColWidth = colWidth;
      }

      if (hasSumTypeAccounts > 0) {
        // The header cell above the sum type names stays empty. Only its format and width are set.
        table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Text = "";
        table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Format.HorizontalAlignment = HAlign.right;
        table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Format.Font = DefaultReportFonts.DefaultTableHeaderFont;
        table.Cols[hasForwards + hasSumTypeAccounts].ColWidth = colWidth;
      }

      for (int i = 0; i < sumPeriods.Count; i++) {
        var shortName = sumPeriods[i].GetPeriodShortName();
        // Short names that parse as numbers, such as week numbers, are stored as numeric values.
        // Others stay text.
        if (double.TryParse(shortName, out var n))
        {
          table.Rows[actRow].Cells[i + columOffset].Value = n;
        }
        else
        {
          table.Rows[actRow].Cells[i + columOffset].Text = shortName;
        }
        table.Rows[actRow].Cells[i + columOffset].Format.HorizontalAlignment = HAlign.right;
        table.Rows[actRow].Cells[i + columOffset].Format.Font = DefaultReportFonts.DefaultTableHeaderFont;
        table.Cols[i + columOffset].ColWidth = colWidth;
      }

      table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Text = Properties.Resources.WorkingTimeMonthReport_SumColCaption;
      table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Format.HorizontalAlignment = HAlign.right;
      table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Format.Font = DefaultReportFonts.DefaultTableHeaderFont;

      // Grand-total accumulators, indexed by sum type position and period index. They are filled
      // from the department subtotals further down.
      double[] sumRowForward = new double[workingTimeData.Count];
      double[,] sums = new double[workingTimeData.Count, sumPeriods.Count];

      bool hasCorrection = false;

      // Groups contracts by the department valid in the report period. Contracts without a
      // department are dropped from the rows and from all totals.
      foreach (var department in m_parameter.Contracts.GroupBy(cd => cd.GetContractDepartment(m_parameter.Period.Period)?.WorkArea.Department).Where(n => n.Key != null)) {
        actRow++;
        table.AddNewRow();
        table.Rows[actRow].Cells[0].Text = department.Key.Name;
        table.Rows[actRow].Cells[0].Format.Font = DefaultReportFonts.DefaultBoldFont;
        table.Rows[actRow].Cells[0].ColSpan = columOffset + sumPeriods.Count + 1;
        table.Rows[actRow].Format.BackColor = Color.LightGray;

        // Per-department subtotals, added into the grand totals once the department's summary rows
        // are written.
        double[] sumRowForwardNew = new double[workingTimeData.Count];
        double[,] sumsNew = new double[workingTimeData.Count, sumPeriods.Count];
        // Toggles before each contract, so the first contract is not shaded and every second one
        // is. Shading is applied only when there are several sum types.
        bool odd = true;
        foreach (var contract in department) {
          int dataIndex = 0;
          odd = !odd;

          foreach (var data in workingTimeData) {

            actRow++;
            table.AddNewRow();
            table.Rows[actRow].Cells[0].Text = contract.PersonName;
            if (workingTimeData.Count > 1) {
              if (odd) {
                table.Rows[actRow].Format.BackColor = Color.FromArgb(255, 240, 240, 240);
              }

              table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Value = data.SumTypeAccount.Name;
            }

            // The row sum starts at the contract's forward and then adds each period total. For
            // example, forward 5 and periods 8 and -2 end at 11 in the sum column.
            double forwardValue = 0;
            if (data.Forward.Count > 0) {
              forwardValue = GetContractForwardAndEntitlementSum(data.Forward, contract);
              table.Rows[actRow].Cells[hasForwards].Format.HorizontalAlignment = HAlign.center;
              table.Rows[actRow].Cells[hasForwards].Value = forwardValue;
              table.Rows[actRow].Cells[hasForwards].FormatString = data.NumberFormat;
              sumRowForwardNew[dataIndex] += forwardValue;
            }
            var i = 0;
            foreach (var sumPeriod in workingTimeData[dataIndex].MonthSumData.Months) {
              var dataAndCorrection = data.MonthSumData.Get(contract, sumPeriod);
              // A zero total leaves the cell blank and adds nothing. A non-zero correction turns
              // the value red and triggers the footnote below the table.
              if (dataAndCorrection.Total != 0) {
                forwardValue += dataAndCorrection.Total;
                sumsNew[dataIndex, i] += dataAndCorrection.Total;
                table.Rows[actRow].Cells[i + columOffset].Format.HorizontalAlignment = HAlign.center;
                table.Rows[actRow].Cells[i + columOffset].Value = dataAndCorrection.Total;
                table.Rows[actRow].Cells[i + columOffset].FormatString = data.NumberFormat;
                if (dataAndCorrection.Correction != 0) {
                  table.Rows[actRow].Cells[i + columOffset].Format.ForeColor = Color.Tomato;
                  hasCorrection = true;
                }
              }

              i++;
            }
            table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Format.HorizontalAlignment = HAlign.center;
            table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Value = forwardValue;
            table.Rows[actRow].Cells[sumPeriods.Count + columOffset].FormatString = data.NumberFormat;
            dataIndex++;

          }
          // Merges the name cell over the contract's rows, one per sum type. actRow - Count + 1 is
          // the first of those rows.
          if (workingTimeData.Count > 1) {
            table.Rows[actRow - workingTimeData.Count + 1].Cells[0].RowSpan = workingTimeData.Count;
          }

        }

        // Department summary: one row per sum type, in the same order as the contract rows.
        var dataIndexSummary = 0;
        foreach (var data in workingTimeData) {
          actRow++;
          table.AddNewRow();
          table.Rows[actRow].Format.BackColor = Color.LightGray;
          table.Rows[actRow].Cells[0].Text = Properties.Resources.WorkingTimeMonthReport_SumRowCaption + department.Key.Name;
          if (workingTimeData.Count > 1) {
            table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Value = data.SumTypeAccount.Name;
          }


          if (data.Forward.Count > 0) {
            table.Rows[actRow].Cells[hasForwards].Format.HorizontalAlignment = HAlign.center;
            table.Rows[actRow].Cells[hasForwards].Value = sumRowForwardNew[dataIndexSummary];
            table.Rows[actRow].Cells[hasForwards].FormatString = data.NumberFormat;
            sumRowForward[dataIndexSummary] += sumRowForwardNew[dataIndexSummary];
          }

          // Subtotal row sum = forward subtotal + every period subtotal, which matches the sum of
          // the contract row sums.
          double sumPeriodValues = sumRowForwardNew[dataIndexSummary];
          int i = 0;
          foreach (var sumPeriod in workingTimeData[0].MonthSumData.Months) {
            // Adds each department's period subtotal to the grand totals here, while the row is
            // written.
            sums[dataIndexSummary, i] += sumsNew[dataIndexSummary, i];
            sumPeriodValues += sumsNew[dataIndexSummary, i];
            table.Rows[actRow].Cells[i + columOffset].Format.HorizontalAlignment = HAlign.center;
            table.Rows[actRow].Cells[i + columOffset].Value = sumsNew[dataIndexSummary, i];
            table.Rows[actRow].Cells[i + columOffset].FormatString = data.NumberFormat;
            i++;
          }

          table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Format.HorizontalAlignment = HAlign.center;
          table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Value = sumPeriodValues;
          table.Rows[actRow].Cells[sumPeriods.Count + columOffset].FormatString = data.NumberFormat;
          dataIndexSummary++;
        }

        // The RowSpan covers only the last department's summary rows, which are the most recent
        // rows.
        if (workingTimeData.Count > 1) {
          table.Rows[actRow - workingTimeData.Count + 1].Cells[0].RowSpan = workingTimeData.Count;
        }
      }

      // Grand-total rows, one per sum type, built only from departments that have a department
      // key.
      var dataIndexTotal = 0;
      foreach (var data in workingTimeData) {
        actRow++;
        table.AddNewRow();
        table.Rows[actRow].Cells[0].Text = Properties.Resources.WorkingTimeMonthReport_TotalSumRowCaption;
        table.Rows[actRow].Format.BackColor = Color.LightGray;
        if (workingTimeData.Count > 1) {
          table.Rows[actRow].Cells[hasForwards + hasSumTypeAccounts].Value = data.SumTypeAccount.Name;
        }

        double totalSumPeriodValues = 0;
        if (data.Forward.Count > 0) {
          table.Rows[actRow].Cells[hasForwards].Format.HorizontalAlignment = HAlign.center;
          table.Rows[actRow].Cells[hasForwards].Value = sumRowForward[dataIndexTotal];
          table.Rows[actRow].Cells[hasForwards].FormatString = data.NumberFormat;
          totalSumPeriodValues += sumRowForward[dataIndexTotal];
        }
        var i = 0;
        foreach (var sumPeriod in workingTimeData[0].MonthSumData.Months) {
          totalSumPeriodValues += sums[dataIndexTotal, i];
          table.Rows[actRow].Cells[i + columOffset].Format.HorizontalAlignment = HAlign.center;
          table.Rows[actRow].Cells[i + columOffset].Value = sums[dataIndexTotal, i];
          table.Rows[actRow].Cells[i + columOffset].FormatString = data.NumberFormat;
          i++;
        }

        table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Format.HorizontalAlignment = HAlign.center;
        table.Rows[actRow].Cells[sumPeriods.Count + columOffset].Value = totalSumPeriodValues;
        table.Rows[actRow].Cells[sumPeriods.Count + columOffset].FormatString = data.NumberFormat;
        dataIndexTotal++;
      }

      // Merges the total caption over the grand-total rows of all sum types.
      if (workingTimeData.Count > 1) {
        table.Rows[actRow - workingTimeData.Count + 1].Cells[0].RowSpan = workingTimeData.Count;
      }

      // Excel has no page header, so a one-row table with matching column widths carries the
      // caption and period. It is added before the main table.
      if (isExcel) {
        TableElement excelTable = new TableElement(document, ((ElementCollection)table.Cols).Count, 1) {Format = {Font = DefaultReportFonts.DefaultTableFont}};
        for (int i = 0; i < ((ElementCollection)table.Cols).Count; i++)
        {
          excelTable.Cols[i].ColWidth = table.Cols[i].ColWidth;
        }
        excelTable.Rows[0].Cells[0].Text = caption.AddWithSpace(periodCaption).AddWithBrackets(realPeriodCaption);
        excelTable.Rows[0].Cells[0].Format.Font = DefaultReportFonts.DefaultHeaderFont;
        excelTable.Rows[0].Cells[0].ColSpan = ((ElementCollection)excelTable.Cols).Count;
        document.Elements.Add(excelTable);
      }

      document.Elements.Add(table);
      // The note explains the red values and appears only if at least one shown total has a
      // correction.
      if (hasCorrection) {
        document.Elements.Add(new TextElement(document, Properties.Resources.WorkingTimeMonthReport_RedMeensCorrection) { Format = new TsFormat { ForeColor = Color.Tomato } });
      }

      document.SetDefaultFooter();

      return document;
    }

    /// <summary>
    /// Returns an empty list when the sum type has no time account. This hides the forward column
    /// unless another sum type has forwards.
    /// </summary>
    private List<ts_DataTimeAccountMonthValue> LoadForwards(YearMonth firstMonth, SumTypeAccount account, SumPeriodType sumPeriod, Zeitraum period) {
      if (account.TimeAccount == null) return new List<ts_DataTimeAccountMonthValue>();
      // Loads overtime and vacation entitlement month values for the selected contracts and this
      // one time account, using the month selection of the parameter.
      IEnumerable<ts_DataTimeAccountMonthValue> forwards = new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection, m_parameter.Period.PeriodMonth, m_parameter.Contracts, [account.TimeAccount],
                                                        [ts_DataTimeAccountMonthValue.eZmType.ZmUeberstunden, ts_DataTimeAccountMonthValue.eZmType.ZmUrlaubsAnspruch]);
      // With ForwardsOnlyFromFirstMonth, only values of the first month remain. Otherwise values
      // of every loaded month are kept.
      forwards = forwards.Where(n => (!account.ForwardsOnlyFromFirstMonth || n.YearMonth == firstMonth) &&
                                     (n.ZmType == ts_DataTimeAccountMonthValue.eZmType.ZmUrlaubsAnspruch || n.ZmType == ts_DataTimeAccountMonthValue.eZmType.ZmUeberstunden));
      if (sumPeriod == SumPeriodType.Weekly) {
        // In weekly mode, overtime values must take effect inside the period. Entitlement values
        // are kept only when they take effect exactly on the period start.
        forwards = forwards.Where(n => n.ZmType != ts_DataTimeAccountMonthValue.eZmType.ZmUrlaubsAnspruch ? period.ContainsDate(n.EffektivDate) : period.Start == n.EffektivDate);
      }
      return forwards.ToList();
    }

    private TsDocument CreateEmptyDocument() {
      var document = new TsDocument {Landscape = true};
      // Used when there are no contracts or no sum types. The text is the no-data message followed
      // by the report name.
      document.Elements.Add(new TextElement(document, Properties.Resources.C1Helper_NoDataForText + Caption));

      return document;
    }

    /// <summary>
    /// Adds all of a contract's forward entries together, overtime and entitlement alike. A
    /// contract without entries gives 0.
    /// </summary>
    private double GetContractForwardAndEntitlementSum(IEnumerable<ts_DataTimeAccountMonthValue> forwards, ts_DataContract contract) {
      return forwards.Where(n => n.ContractId == contract.ContractId).Sum(n => n.DataValue);
    }

  }

}
