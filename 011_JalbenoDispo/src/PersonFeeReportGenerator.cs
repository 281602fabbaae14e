/*
 * Builds a fee report document: a title header, then a six-column table with one block of rows per
 * person, then a bold grand-total row. Cast fee items are grouped by their contract's person and
 * merged with that person's cast entries. Persons who have only fee items are added after the
 * cast-derived entries. Within a person block, fee items that share a fee value form one row, and
 * cast entries that no fee item lists form one extra row with zero fee. Filtered production fees
 * follow as separate per-person blocks, with one row per production.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Dispo
{
    public class PersonFeeReportGenerator
    {
        /// <summary>
        /// Column positions in the six-column table built by CreateTableElement; every cell access
        /// goes through these indexes.
        /// </summary>
        private const int PersonColIndex = 0;
        private const int ProduktionColIndex = 1;
        private const int CountColIndex = 2;
        private const int FeeColIndex = 3;
        private const int SumColIndex = 4;
        private const int TotalSumColIndex = 5;

        /// <summary>
        /// Supplies the background color of the header row.
        /// </summary>
        private readonly Jalbeno.Core.IColorService m_colorService;

        #region ctor

        public PersonFeeReportGenerator(Jalbeno.Core.IColorService colorService)
        {
            m_colorService = colorService;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Creates a fresh document on each call and adds the title header before the table, so the
        /// header comes first in the element list.
        /// </summary>
        public TsDocument CreateDocument(IEnumerable<FeeCastItems> castFees, IList<FeeProductionItems> productionFee, IEnumerable<ts_DataCast> cast)
        {
            var document = new TsDocument();
            var header = new HeaderElement(document);
            header.Left.Add(new TextElement(document, Properties.Resources.PersonFeeReportGenerator_CreateDocument));

            document.Elements.Add(header);

            CreateTable(document, castFees, productionFee, cast);

            return document;
        }

        #endregion

        #region Create Document

        private void CreateTable(TsDocument document, IEnumerable<FeeCastItems> castFees, IList<FeeProductionItems> productionFee, IEnumerable<ts_DataCast> cast)
        {
            var table = CreateTableElement(document);

            // Maps each person to their fee items; later lookups against this dictionary rely on
            // ts_DataPerson equality matching across castFees and cast.
            var feeDictionary = castFees.GroupBy(c => c.Contract.Person).ToDictionary(c => c.Key, c => c.ToList());

            // Persons taken from cast are sorted by last name. Each gets its cast list plus its
            // fee list, or null fees when TryGetValue finds none, which PersonFeeReportData turns
            // into an empty list.
            var dataDict = cast.GroupBy(c => c.Person)
                .OrderBy(p => p.Key.LastName)
                .ToDictionary(c => c.Key, c =>
                {
                    var fees = feeDictionary.TryGetValue(c.Key, out var feeData);
                    return new PersonFeeReportData(c.ToList(), feeData);
                });

            //Füge alle anderen personen hinzu (z.B. festangestellte)
            feeDictionary.ForEach(fc =>
            {
                // Adds only persons not already in dataDict, so someone present in both sources
                // keeps a single entry. The cast list passed here is null and becomes empty.
                if (!dataDict.TryGetValue(fc.Key, out _))
                    dataDict.Add(fc.Key, new PersonFeeReportData(null, fc.Value));
            });

            // Keeps production fee items whose account settings are FeeAndSalarySettings with
            // maturity cost type Production or Both and whose engagement has a role; other
            // settings types fail the cast and drop out. The query is deferred, so it is evaluated
            // again in FillTable and AddSumRow.
            var productionFeesGroup = productionFee.Where(n =>
                    (n.Account.Settings as FeeAndSalarySettings)?.MaturityCostType.EqualsAny(MaturityCostType.Production, MaturityCostType.Both) == true &&
                    n.ContractEngagement?.Role != null)
                .GroupBy(n => n.Contract.Person);

            // Rows are appended in this order: cast blocks, then production blocks, then the sum
            // row last.
            FillTable(table, dataDict, productionFeesGroup);
            AddSumRow(table, dataDict, productionFeesGroup);
        }

        private void AddSumRow(TableElement table, Dictionary<ts_DataPerson, PersonFeeReportData> groupedCast, IEnumerable<IGrouping<ts_DataPerson, FeeProductionItems>> productionFeesGroup)
        {
            var row = table.AddNewRow();

            row.Cells[PersonColIndex].Text = Properties.Resources.PersonFeeReportGenerator_AddSumRow_Sum;

            // The grand total is casts times fee for every cast fee item, plus the fee of every
            // filtered production item. Example: items 3×50 and 2×80 with production fees of 100
            // give 150+160+100 = 410. Unassigned cast entries add nothing.
            SetNumValue(row, TotalSumColIndex, groupedCast.Sum(f => f.Value.Fees.Sum(n => n.Casts.Count * n.Fee)) + productionFeesGroup.Sum(n => n.Sum(nn => nn.Fee)));

            FormatBigBoldRow(row);
            // Bolds the grand-total cell through its own format as well as through the row format.
            row.Cells[TotalSumColIndex].Format = row.Cells[TotalSumColIndex].Format.Clone(FontStyle.Bold);
        }

        /// <summary>
        /// Replaces the row format with a bold clone rather than changing it in place.
        /// </summary>
        private static void FormatBigBoldRow(RowElement row)
        {
            row.Format = row.Format.Clone(FontStyle.Bold);
        }

        private void FillTable(TableElement table, Dictionary<ts_DataPerson, PersonFeeReportData> groupedCast, IEnumerable<IGrouping<ts_DataPerson, FeeProductionItems>> productionFeesGroup)
        {
            #region FeeCast

            // Each person gets one row per distinct fee value and, if needed, one row for cast
            // entries that do not appear in any fee item's Casts.
            foreach (var castGroup in groupedCast)
            {
                //Gruppiere Einsätze nach Fee-Wert
                var feeGroupList = castGroup.Value.Fees.GroupBy(c => c.Fee).ToList();
                //Nicht einem Fee zugewiesene Einsätze
                var notFeeGroup = castGroup.Value.Cast.Where(c => !castGroup.Value.Fees.Any(f => f.Casts.Contains(c))).ToList();

                // rowsFilled counts this person's rows and becomes the row span of the person cell
                // and total cell on the block's first row.
                var rowsFilled = 0; //Anzahl an Reihen, bei denen die Gage befüllt wurde
                bool firstRow = true;
                RowElement firstFeeRow = null;

                foreach (var feeGroup in feeGroupList)
                {
                    var row = table.AddNewRow();
                    FormatRow(row, firstRow);

                    if (firstRow)
                    {
                        firstRow = false;
                        firstFeeRow = row;
                    }

                    FillRow(row, feeGroup);
                    rowsFilled++;
                }

                // Unassigned entries get a single row. firstRow is not reset here because no later
                // row of this person follows.
                if (notFeeGroup.Count > 0)
                {
                    var row = table.AddNewRow();
                    FormatRow(row, firstRow);
                    if (firstRow)
                        firstFeeRow = row;

                    FillRow(row, notFeeGroup);
                    rowsFilled++;
                }

                if (firstFeeRow != null)
                {
                    firstFeeRow.Cells[PersonColIndex].RowSpan = rowsFilled;
                    firstFeeRow.Cells[TotalSumColIndex].RowSpan = rowsFilled;
                }

                //Einzelsumme setzen
                var row4 = table.Rows[table.Rows.Count - 1];
                // The person's total goes into the last row added for that person. It sums casts
                // times fee value over fee groups only. Example: fee 50 with 5 casts and fee 80
                // with 2 casts give 250+160 = 410.
                SetNumValue(row4, TotalSumColIndex, feeGroupList.Sum(f => f.Sum(fc => fc.Casts.Count) * f.Key));
                row4.Cells[TotalSumColIndex].Format.VerticalAlignment = VAlign.Middle;
                // Builds a new bold Font from the cell's current font.
                row4.Cells[TotalSumColIndex].Format.Font = new Font(row4.Cells[TotalSumColIndex].Format.Font, FontStyle.Bold);
            }

            #endregion

            #region FeeProduction

            // Each production-fee person gets a separate block, even if they already appeared in
            // the cast section.
            foreach (var productionFees in productionFeesGroup)
            {
                var rowsFilled = 0;
                bool firstRow = true;
                RowElement firstFeeRow = null;

                // One row per production, with the summed fee in the Sum column; the Count and Fee
                // columns are not filled for these rows.
                foreach (var production in productionFees.GroupBy(n => n.Production))
                {
                    var row = table.AddNewRow();
                    FormatRow(row, firstRow);

                    if (firstRow)
                    {
                        firstRow = false;
                        firstFeeRow = row;
                    }

                    row.Cells[PersonColIndex].Text = productionFees.Key.Fullname;
                    row.Cells[ProduktionColIndex].Text = production.Key.Title;
                    SetNumValue(row, SumColIndex, production.Sum(f => f.Fee));

                    rowsFilled++;
                }

                if (firstFeeRow != null)
                {
                    firstFeeRow.Cells[PersonColIndex].RowSpan = rowsFilled;
                    firstFeeRow.Cells[TotalSumColIndex].RowSpan = rowsFilled;
                }

                //Einzelsumme setzen
                var row4 = table.Rows[table.Rows.Count - 1];
                // The person's total is the sum of all their filtered production fees.
                SetNumValue(row4, TotalSumColIndex, productionFees.Sum(f => f.Fee));
                row4.Cells[TotalSumColIndex].Format.VerticalAlignment = VAlign.Middle;
                row4.Cells[TotalSumColIndex].Format.Font = new Font(row4.Cells[TotalSumColIndex].Format.Font, FontStyle.Bold);
            }

            #endregion
        }

        /// <summary>
        /// The top border is removed on every row of a person except the first, and the bottom
        /// border on all of them, so a person's rows read as one block. The first row keeps the
        /// inherited top border, which separates it from the previous block.
        /// </summary>
        private static void FormatRow(RowElement row, bool first)
        {
            //Format erben, da man für die erste Zeile keine Top-Border will
            row.Format = (TsFormat)row.Format.Clone();
            if (!first)
            {
                row.Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.None;
                row.Format.Border.Top.Width = 0.2;
            }

            row.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.None;
            row.Format.Border.Bottom.Width = 0.2;
        }

        /// <summary>
        /// Used for cast entries without a fee item. Person names and activity titles are joined
        /// with commas, Count is the number of distinct activities, and Fee and Sum are 0.
        /// </summary>
        private void FillRow(RowElement row, List<ts_DataCast> cast)
        {
            row.Cells[PersonColIndex].Text = cast.JoinToString(", ", f => f.Person.Fullname);
            row.Cells[ProduktionColIndex].Text = cast.JoinToString(", ", f => f.Activity.Title);

            //Anzahl Produktionen
            SetNumValue(row, CountColIndex, cast.Select(c => c.Activity).Distinct().Count());

            SetNumValue(row, FeeColIndex, 0);
            SetNumValue(row, SumColIndex, 0);
        }

        /// <summary>
        /// Fills the row for one fee value. Names and titles of all fee items with that fee are
        /// joined, Count is their total casts, and Sum is casts times fee. Example: items with 3
        /// and 2 casts at fee 50 give Count 5 and Sum 250.
        /// </summary>
        private void FillRow(RowElement row, IGrouping<double, FeeCastItems> feeGroup)
        {
            row.Cells[PersonColIndex].Text = feeGroup.JoinToString(", ", f => f.Name);
            row.Cells[ProduktionColIndex].Text = feeGroup.JoinToString(", ", f => f.Title);

            //Anzahl Produktionen
            SetNumValue(row, CountColIndex, feeGroup.Sum(f => f.Casts.Count));

            SetNumValue(row, FeeColIndex, feeGroup.Key); //Fee
            SetNumValue(row, SumColIndex, feeGroup.Sum(f => f.Casts.Count) * feeGroup.Key); //Einzelsumme
        }

        /// <summary>
        /// Stores the raw value and formats it with "N0": a whole number with group separators, so
        /// 2500 shows as 2,500 under an English culture.
        /// </summary>
        private void SetNumValue(RowElement row, int colIndex, object value)
        {
            row.Cells[colIndex].Value = value;
            row.Cells[colIndex].Format.HorizontalAlignment = HAlign.Right;
            row.Cells[colIndex].FormatString = "N0";
        }

        /// <summary>
        /// The table starts with 6 columns and 1 row, the header; every other row is appended later
        /// through AddNewRow.
        /// </summary>
        private TableElement CreateTableElement(TsDocument document)
        {
            var table = new TableElement(document, 6, 1); //6 Spalten
            table.Format.Border.SetForAll(TsBorder.TsBorderStyle.Solid, Color.Black, 0.2);
            document.Elements.Add(table);

            //Kopfzeile
            var header = table.Rows[0];
            FormatBigBoldRow(header);
            // The header background uses the system color registered for weekends.
            header.Format.BackColor = m_colorService.GetSystemColor(Jalbeno.Core.SystemColorType.Weekend);
            header.Cells[PersonColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_PersonCaption;
            header.Cells[ProduktionColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_ProductionCaption;
            header.Cells[CountColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_PerformanceCountCaption;
            header.Cells[FeeColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_PerformanceFeeCaption;
            header.Cells[SumColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_FeeTotalCaption;
            header.Cells[TotalSumColIndex].Text = Properties.Resources.PersonFeeReportGenerator_CreateTableElement_TotalCaption;

            //Spaltenbreite
            table.Cols[PersonColIndex].ColWidth = 45;
            table.Cols[ProduktionColIndex].ColWidth = 80;
            table.Cols[CountColIndex].ColWidth = 7;
            table.Cols[FeeColIndex].ColWidth = 20;
            table.Cols[SumColIndex].ColWidth = 20;
            table.Cols[TotalSumColIndex].ColWidth = 20;

            return table;
        }

        #endregion
    }
}
