/*
 * Builds a portrait A4 document with one table row per person holding a fee contract in the chosen
 * season, comparing that contract's fee entries against its limit. CreateDocument runs the steps
 * in a fixed order: it stores the settings, InitializeDocument creates a fresh document with
 * margins and footer, and CreateBody writes the caption, calls LoadData to configure a
 * CastFeeManager, then asks CreateTable for a sized table and fills it. The three fields carry
 * state between these steps, so the private methods only work in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// PrintExtraFeeDocumentBuilder
    /// </summary>
    public class PrintExtraFeeDocumentBuilder
    {
        #region Constants

        /// <summary>
        /// Column indices 0 to 8; lastCol must stay equal to the highest index, since CreateTable
        /// sizes the table as lastCol + 1 and both formatting loops treat every column from Cfee to
        /// lastCol as numeric.
        /// </summary>
        private const int Cname = 0;
        private const int Cfee = 1;
        private const int Climit = 2;
        private const int CcountVst = 3;
        private const int ClimitBefore = 4;
        private const int CCountBonusPref = 5;
        private const int CCountMinusPerf = 6;
        private const int CCountBonusFee = 7;
        private const int CCountMinusFee = 8;
        /// <summary>
        /// Standard .NET numeric format with group separators and two decimals in the current
        /// culture.
        /// </summary>
        private const string currencyFormat = "N2";
        private const int lastCol = 8;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Each CreateDocument call replaces m_document, so a document returned earlier is not
        /// written to again.
        /// </summary>
        private TsDocument m_document;
        private PrintExtraFeeSettings m_settings;
        private CastFeeManager m_cfm;

        #endregion Fields

        #region IReportBuilder

        /// <summary>
        /// Creates the document
        /// </summary>
        /// <param name="settings">Die Settings</param>
        /// <returns>The Document</returns>
        public TsDocument CreateDocument(PrintExtraFeeSettings settings)
        {
            // Stored first because CreateBody and LoadData read the settings only through this
            // field.
            m_settings = settings;
            InitializeDocument();
            CreateBody();
            return m_document;
        }

        #endregion IReportBuilder

        #region Document

        private void InitializeDocument()
        {
            m_document = new TsDocument { OneLinePerTextElement = false };
            m_document.PageMargins.Bottom = 8.0;
            m_document.PageMargins.Top = 8.0;
            m_document.PageMargins.Right = 8.0;
            m_document.PageMargins.Left = 8.0;
            m_document.PaperKind = PaperKind.A4;
            m_document.Landscape = false;

            // The footer comes from the IDocumentBuilder resolved from the dependency container,
            // so one must be registered before a document is built.
            Dependency.Resolve<IDocumentBuilder>().SetFooterDefault(m_document);
        }

        #endregion Document

        #region Data

        private void LoadData()
        {
            // Both nullable settings, owner groups and contract types, are handed to the manager
            // as they are, and maturity cost types are limited to FeeContract.
            m_cfm = new CastFeeManager(m_settings.Season.Period, m_settings.OwnerGroups)
            {
                ContractTypesFilter = m_settings.ContractTypes,
                ShowZeroFeeCast = true,
                MaturityCostTypeFilter = new HashSet<MaturityCostType>(new[] { MaturityCostType.FeeContract }),
                WithBonusFees = false
            };
        }

        #endregion Data

        #region Body

        private void CreateBody()
        {
            var caption = string.Format(Properties.Resources.PrintExtraFeeDocumentBuilder_CreateBody_BonusForOverPerformance, m_settings.OwnerGroupsCaption.AddWithSpace(m_settings.Season.Name));
            m_document.Elements.Add(new TextElement(m_document, caption));
            // ContractTypes may be null; then the subtitle listing the type names is omitted.
            if (m_settings.ContractTypes != null)
            {
                m_document.Elements.Add(new TextElement(m_document, m_settings.ContractTypes.JoinToString(", ", n => n.Name)));
            }

            LoadData();
            // Fees without a contract are dropped and the rest grouped per contract; indexing a
            // lookup with a contract that has no fees yields an empty sequence, so
            // bonusFees[contract] below never fails.
            var bonusFees = m_cfm.GetCastFees().Where(n => n.Contract != null).ToLookup(n => n.Contract);
            // Keeps contracts with at least one salaried FeeContract rule overlapping the season
            // with a nonzero NumberUnpaid; the First call below repeats this condition, and the
            // two must stay identical or First throws for a contract kept here.
            var contracts = m_cfm.Contracts.Where(c => c.ContractSalaryRules.Any(n =>
                                                        n.CostType == MaturityCostType.FeeContract &&
                                                       n.HasSalary &&
                                                       m_settings.Season.Period.OverlapsWith(n.EffectivPeriod) &&
                                                       n.NumberUnpaid != 0)).ToList();
            TableElement table = CreateTable(contracts.Count + 1, out TsFormat numberFormat);
            int rowNo = 0;
            foreach (var contract in contracts.OrderBy(n => n.PersonName))
            {
                rowNo++;
                table.Rows[rowNo].Cells[Cname].Text = contract.PersonName;
                // If several rules match, the first in list order supplies both the limit and the
                // fee.
                var rule = contract.ContractSalaryRules.First(n =>
                    n.CostType == MaturityCostType.FeeContract && n.HasSalary &&
                    m_settings.Season.Period.OverlapsWith(n.EffectivPeriod) && n.NumberUnpaid != 0);

                var limit = rule.NumberUnpaid;
                // A negative limit leaves the cell blank, and since count is never negative the
                // count < limit branch then writes no shortfall either.
                if (limit >= 0)
                {
                    table.Rows[rowNo].Cells[Climit].Value = limit;
                }

                table.Rows[rowNo].Cells[Cfee].Value = rule.SalaryValue.Value;
                var fees = bonusFees[contract].ToList();
                var count = fees.Count;
                table.Rows[rowNo].Cells[CcountVst].Value = count;
                // Only entries with a positive Fee count as over-performance; zero or negative
                // entries still count in count.
                var countPref = fees.Count(n => n.Fee > 0);

                if (countPref != 0)
                {
                    table.Rows[rowNo].Cells[CCountBonusPref].Value = countPref;
                }

                // Shortfall against the limit: with limit 10, 7 entries and a fee of 150, the row
                // shows 3 missing performances and 3 × 150 = 450. A count at or above the limit
                // leaves both cells blank.
                if (count < limit)
                {
                    table.Rows[rowNo].Cells[CCountMinusPerf].Value = limit - count;
                    table.Rows[rowNo].Cells[CCountMinusFee].Value = (limit - count) * rule.SalaryValue.Value;
                }

                // The summed fees are narrowed to float; a total of zero leaves the cell blank
                // rather than showing 0.00.
                var value = (float)fees.Sum(n => n.Fee);
                if (value != 0)
                {
                    table.Rows[rowNo].Cells[CCountBonusFee].Value = value;
                }
                for (int col = Cfee; col <= lastCol; col++)
                {
                    table.Rows[rowNo].Cells[col].Format = numberFormat;
                }
            }
            m_document.Elements.Add(table);
        }

        #endregion  Body

        #region  Functions

        private TableElement CreateTable(int rows, out TsFormat numberFormat)
        {
            var border = new TsBorder();
            border.SetForAllDefault();
            var stdFormat = new TsFormat { Font = ts_evt.DefaultFontTable, Border = border };
            var stdFormatBold = (TsFormat)stdFormat.Clone();
            stdFormatBold.Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold);
            // Column count comes from lastCol.
            var table = new TableElement(m_document, lastCol + 1, rows) { Format = stdFormat };
            table.Format.Border.SetForAllDefault();
            table.DefaultColWidth = 18;
            table.Cols[Cname].ColWidth = 45;
            table.Rows[0].Format = stdFormatBold;
            table.Cols[CCountBonusFee].ColWidth = 20;
            table.Cols[CCountMinusFee].ColWidth = 20;
            // Cloned after the border is set, so number cells keep the table font and border and
            // differ only in right alignment; it goes back through the out parameter so CreateBody
            // can apply it per cell.
            numberFormat = (TsFormat)table.Format.Clone();
            numberFormat.HorizontalAlignment = HAlign.Right;
            table.Cols[Cfee].FormatString = currencyFormat;
            table.Cols[CCountBonusFee].FormatString = currencyFormat;
            table.Cols[CCountMinusFee].FormatString = currencyFormat;
            table.Rows[0].Cells[Cname].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_Name;
            table.Rows[0].Cells[Cfee].Text = string.Format(Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_Fee, CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
            table.Rows[0].Cells[Climit].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_Limit;
            table.Rows[0].Cells[CcountVst].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_PerfCount;
            table.Rows[0].Cells[ClimitBefore].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_Übert_previous_year;
            table.Rows[0].Cells[CCountBonusPref].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_OverPerfCount;
            table.Rows[0].Cells[CCountMinusPerf].Text = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_MinusPerfCount;
            table.Rows[0].Cells[CCountBonusFee].Text = string.Format(Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_OverPerfValue, CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
            table.Rows[0].Cells[CCountMinusFee].Text = string.Format(Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_MinusPerfValue, CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);

            // Every column from Cfee to lastCol, counts and limit included, gets a sum row,
            // labelled through the name column's SumHeader.
            for (int col = Cfee; col <= lastCol; col++)
            {
                table.Cols[col].Format = numberFormat;
                table.Cols[col].WithSum = true;
            }

            table.Cols[Cname].SumHeader = Properties.Resources.PrintExtraFeeDocumentBuilder_CreateTable_Sum;
            return table;
        }
        #endregion
    }
}
